/*
 * Connects native input-method code to managed windows and to the runtime's module lifetime. Raw
 * memory comes from @new and is built in place by Construct helpers, and delete undoes a failed
 * build. GetDictionaryInstance and GetLoaderInstance cache their results in static fields. The
 * underscore-prefixed page methods turn native strings and numbers into boxed arguments in a list
 * owned by each form holder, then call the form's methods by reflection. Initialize, DomainUnload
 * and CleanupOnFailure keep domainCount balanced, so UninitializeInDefaultDomain runs once, after
 * the last domain's exit callbacks. A message kept behind a GCHandle names whichever startup step
 * failed.
 */
#pragma warning disable 0109
internal partial class Module1 {
  /// <summary>
  /// FixedAddressValueType keeps this field at one address so native code can hold a pointer to it.
  /// DomainUnload changes it from 0 to 1 with Interlocked.Exchange, and only the caller that saw 0
  /// runs the unload body. ResetDomainUninitialized sets it back to 0.
  /// </summary>
  [System.Runtime.CompilerServices.FixedAddressValueType()]
  internal static  System.Int32 domainUninitialized;
  /// <summary>
  /// Startup progress marker of type Progress.State; the only write shown is
  /// ResetInitializedVtables returning it to Uninitialized.
  /// </summary>
  [System.Runtime.CompilerServices.FixedAddressValueType()]
  internal static  CrtImplementationDetails.Progress.State initializedVtables;
  /// <summary>
  /// Cleared to false by ResetIsDefaultDomain; no other write appears here.
  /// </summary>
  [System.Runtime.CompilerServices.FixedAddressValueType()]
  internal static  System.Boolean isDefaultDomain;
  /// <summary>
  /// Progress marker for native setup, reset to Uninitialized by ResetInitializedNative. It is a
  /// separate field from the nativeInitialized flag that NeedsInitialization and
  /// UninitializeDefaultDomain read.
  /// </summary>
  [System.Runtime.CompilerServices.FixedAddressValueType()]
  internal static  CrtImplementationDetails.Progress.State initializedNative;
  /// <summary>
  /// DomainUnload does nothing while this is 0, so an unload that arrives before it is set skips
  /// the exit callbacks and leaves domainCount untouched. ResetDomainInitialized sets it back to 0.
  /// </summary>
  [System.Runtime.CompilerServices.FixedAddressValueType()]
  internal static  System.Int32 domainInitialized;
  /// <summary>
  /// Per-process progress marker, reset by ResetInitializedPerProcess. It is a different field from
  /// the processInitialized flag cleared in UninitializeDefaultDomain.
  /// </summary>
  [System.Runtime.CompilerServices.FixedAddressValueType()]
  internal static  CrtImplementationDetails.Progress.State initializedPerProcess;
  /// <summary>
  /// Per-domain progress marker, reset to Uninitialized by ResetInitializedPerAppDomain.
  /// </summary>
  [System.Runtime.CompilerServices.FixedAddressValueType()]
  internal static  CrtImplementationDetails.Progress.State initializedPerAppDomain;
  /// <summary>
  /// Capacity, in entries, of the per-domain exit list; _initatexit_app_domain sets it to 32 for
  /// each fresh 128-byte block.
  /// </summary>
  [System.Runtime.CompilerServices.FixedAddressValueType()]
  internal static  System.UInt32 __exit_list_size_app_domain;
  /// <summary>
  /// Pinned AppDomainRoot. ToHandle turns a root of this type into its GCHandle, or into null when
  /// the stored value is 0.
  /// </summary>
  [System.Runtime.CompilerServices.FixedAddressValueType()]
  internal static  CrtImplementationDetails.AppDomainRoot currentDomainHandle;
  /// <summary>
  /// Start of the per-domain exit list. _initatexit_app_domain points both this and
  /// __onexitend_app_domain at the same new block, so begin equal to end means the list holds no
  /// entries.
  /// </summary>
  [System.Runtime.CompilerServices.FixedAddressValueType()]
  internal static unsafe System.IntPtr* __onexitbegin_app_domain;
  /// <summary>
  /// Next free slot of the per-domain exit list; it starts equal to __onexitbegin_app_domain.
  /// </summary>
  [System.Runtime.CompilerServices.FixedAddressValueType()]
  internal static unsafe System.IntPtr* __onexitend_app_domain;
  [System.Runtime.InteropServices.DllImportAttribute("msvcp80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe std.@string *mz(std.@string *p0);
  
  [System.Runtime.InteropServices.DllImportAttribute("msvcp80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe std.@string *mz(std.@string *p0, std.@string *p1);
  
  [System.Runtime.InteropServices.DllImportAttribute("msvcp80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe std.@string *nb(std.@string *p0, System.SByte *p1);
  
  /// <summary>
  /// ANSI shell call that writes a folder path into the byte buffer p4 and returns an HRESULT as
  /// Int32, where 0 means success. SetLastError lets callers read the thread's last error through
  /// Marshal.GetLastWin32Error afterwards.
  /// </summary>
  [System.Runtime.InteropServices.DllImportAttribute("shell32.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe System.Int32 SHGetFolderPathA(HWND__ *p0, System.Int32 p1, void *p2, System.UInt32 p3, System.SByte *p4);
  
  [System.Runtime.InteropServices.DllImportAttribute("libc", EntryPoint="free", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe void delete(void *p0);
  
  /// <summary>
  /// ANSI directory creation. It returns nonzero on success and 0 on failure, with the reason left
  /// in the last error.
  /// </summary>
  [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe System.Int32 CreateDirectoryA(System.SByte *p0, _SECURITY_ATTRIBUTES *p1);
  
  [System.Runtime.InteropServices.DllImportAttribute("msvcr80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe void nd(void *p0);
  
  /// <summary>
  /// Copies the Windows folder path into p0, whose capacity p1 is counted in characters. It returns
  /// the length written, the needed size when p1 is too small, or 0 on failure.
  /// </summary>
  [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe System.UInt32 GetWindowsDirectoryA(System.SByte *p0, System.UInt32 p1);
  
  /// <summary>
  /// Runtime file check: returns 0 when the path passes the mode test in p1 and -1 otherwise.
  /// </summary>
  [System.Runtime.InteropServices.DllImportAttribute("msvcr80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe System.Int32 _access(System.SByte *p0, System.Int32 p1);
  
  [System.Runtime.InteropServices.DllImportAttribute("msvcr80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe std.exception *ne(std.exception *p0, std.exception *p1);
  
  [System.Runtime.InteropServices.DllImportAttribute("msvcr80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe void nf(std.exception *p0);
  
  [System.Runtime.InteropServices.DllImportAttribute("msvcp80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe std.@string *mz(std.@string *p0, System.SByte *p1);
  
  [System.Runtime.InteropServices.DllImportAttribute("msvcp80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe std.@string *ng(std.@string *p0, System.SByte *p1);
  
  /// <summary>
  /// Binds malloc, taking a 32-bit byte count and returning raw, unconstructed memory or null.
  /// Callers here test for null before building an object in the block, and they return the block
  /// through delete when construction throws.
  /// </summary>
  [System.Runtime.InteropServices.DllImportAttribute("libc", EntryPoint="malloc", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe void *@new(System.UInt32 p0);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe void nh(TiXmlNode *p0);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe TiXmlNode *ni(TiXmlNode *p0, TiXmlNode *p1);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe TiXmlNode *nj(TiXmlNode *p0, TiXmlNode *p1);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe TiXmlElement *nk(TiXmlNode *p0);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe TiXmlNode *nl(TiXmlNode *p0, TiXmlNode.NodeType p1);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe TiXmlElement *nm(TiXmlElement *p0, System.SByte *p1);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe void nn(TiXmlElement *p0);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe System.SByte *no(TiXmlElement *p0, System.SByte *p1);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe void np(TiXmlElement *p0, System.SByte *p1, System.SByte *p2);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe void nq(TiXmlUnknown *p0, TiXmlUnknown *p1);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe void nr(TiXmlText *p0, TiXmlText *p1);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe TiXmlDocument *ns(TiXmlDocument *p0, System.SByte *p1);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe TiXmlDocument *ns(TiXmlDocument *p0);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static extern  unsafe System.Boolean nt(TiXmlDocument *p0, System.SByte *p1, TiXmlEncoding p2);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static extern  unsafe System.Boolean nt(TiXmlDocument *p0, TiXmlEncoding p1);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static extern  unsafe System.Boolean nu(TiXmlDocument *p0);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe System.SByte *nv(TiXmlDocument *p0, System.SByte *p1, TiXmlParsingData *p2, TiXmlEncoding p3);
  
  /// <summary>
  /// Parses a leading decimal integer from a null-terminated byte string; text with no leading
  /// digits yields 0.
  /// </summary>
  [System.Runtime.InteropServices.DllImportAttribute("msvcr80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe System.Int32 atoi(System.SByte *p0);
  
  /// <summary>
  /// Raises a native C++ exception whose object is p0 and whose type data is described by p1; it
  /// does not return normally.
  /// </summary>
  [System.Runtime.InteropServices.DllImportAttribute("msvcr80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe void _CxxThrowException(void *p0, _s__ThrowInfo *p1);
  
  [System.Runtime.InteropServices.DllImportAttribute("msvcr80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe std.exception *ne(std.exception *p0, System.SByte **p1);
  
  [System.Runtime.InteropServices.DllImportAttribute("msvcr80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe std.exception *ne(std.exception *p0);
  
  /// <summary>
  /// Declared without DllImport, so the runtime binds it to an unmanaged method in this module
  /// rather than to an export of a named DLL. UIShowCandWindow and UIHideCandWindow below are
  /// declared the same way.
  /// </summary>
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe void UICreateCandWindow(HWND__ *p0);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe void UIShowCandWindow();
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe void UIHideCandWindow();
  
  [System.Runtime.InteropServices.DllImportAttribute("msvcp80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe std.wstring *oc(std.wstring *p0, System.Char *p1);
  
  [System.Runtime.InteropServices.DllImportAttribute("msvcp80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe void od(std.wstring *p0);
  
  /// <summary>
  /// Fills the tagRECT at p1 with the window's bounds in screen coordinates and returns 0 on
  /// failure.
  /// </summary>
  [System.Runtime.InteropServices.DllImportAttribute("user32.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe System.Int32 GetWindowRect(HWND__ *p0, tagRECT *p1);
  
  /// <summary>
  /// Selects p1 into the device context and returns the object it replaced, which a caller passes
  /// back later to restore the context.
  /// </summary>
  [System.Runtime.InteropServices.DllImportAttribute("gdi32.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe void *SelectObject(HDC__ *p0, void *p1);
  
  /// <summary>
  /// Wide-character form of the system settings query. p0 picks the setting, p2 is the in or out
  /// buffer, and 0 is returned on failure.
  /// </summary>
  [System.Runtime.InteropServices.DllImportAttribute("user32.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe System.Int32 SystemParametersInfoW(System.UInt32 p0, System.UInt32 p1, void *p2, System.UInt32 p3);
  
  /// <summary>
  /// Returns nonzero only while p0 names an existing window.
  /// </summary>
  [System.Runtime.InteropServices.DllImportAttribute("user32.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe System.Int32 IsWindow(HWND__ *p0);
  
  /// <summary>
  /// The msvcr80 free, from the same library that supplies wcsdup below, so strings returned by
  /// wcsdup can be released through it.
  /// </summary>
  [System.Runtime.InteropServices.DllImportAttribute("msvcr80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe void free(void *p0);
  
  /// <summary>
  /// Duplicates a null-terminated UTF-16 string into newly allocated memory and returns null when
  /// allocation fails.
  /// </summary>
  [System.Runtime.InteropServices.DllImportAttribute("msvcr80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe System.Char *wcsdup(System.Char *p0);
  
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe void *_getFiberPtrId();
  
  /// <summary>
  /// Ends the process after reporting runtime error number p0; control does not come back.
  /// </summary>
  [System.Runtime.InteropServices.DllImportAttribute("msvcr80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  void _amsg_exit(System.Int32 p0);
  
  
  /// <summary>
  /// Seeds the runtime's buffer-overrun check cookie.
  /// </summary>
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  void __security_init_cookie();
  
  /// <summary>
  /// Suspends the calling thread for p0 milliseconds.
  /// </summary>
  [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  void Sleep(System.UInt32 p0);
  
  [System.Runtime.InteropServices.DllImportAttribute("msvcm80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  void of(System.String p0);
  
  [System.Runtime.InteropServices.DllImportAttribute("msvcm80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  void og();
  
  /// <summary>
  /// Runs the runtime's registered exit handlers and flushes its streams without ending the
  /// process. UninitializeDefaultDomain calls it only when nativeInitializedFromConstructor is set.
  /// </summary>
  [System.Runtime.InteropServices.DllImportAttribute("msvcr80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  void _cexit();
  
  /// <summary>
  /// Exception filter used during frame unwinding. Its Int32 result tells the handler search
  /// whether to run the handler, keep searching or resume.
  /// </summary>
  [System.Runtime.InteropServices.DllImportAttribute("msvcr80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  unsafe System.Int32 __FrameUnwindFilter(_EXCEPTION_POINTERS *p0);
  
  /// <summary>
  /// Ends the process through the C++ terminate path.
  /// </summary>
  [System.Runtime.InteropServices.DllImportAttribute("msvcr80.dll", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern  void terminate();

  /// <summary>
  /// Reads the std string stored 12 bytes into the error object and returns its character pointer.
  /// Nothing is copied, so the pointer is usable only while the error and its string live.
  /// </summary>
  internal static unsafe System.SByte *GetLogicErrorMessage(std.logic_error *error) {
    return c_str((std.@string *)((byte *)error + 12));
  }

  /// <summary>
  /// The base folder string sits at the very start of the config. GetModuleDir and GetUserDir read
  /// the strings at 28 and 56 bytes, each 28 bytes after the one before.
  /// </summary>
  internal static unsafe System.SByte *GetBaseDir(AVConfig *config) {
    return c_str((std.@string *)config);
  }

  internal static unsafe System.SByte *GetModuleDir(AVConfig *config) {
    return c_str((std.@string *)((byte *)config + 28));
  }

  /// <summary>
  /// Like the other two readers, this returns a pointer that belongs to the config. _SetUserDir
  /// copies it into a managed string before it frees the config.
  /// </summary>
  internal static unsafe System.SByte *GetUserDir(AVConfig *config) {
    return c_str((std.@string *)((byte *)config + 56));
  }

  internal static unsafe TiXmlDocument *NodeToDocument(TiXmlNode *node) {
    return null;
  }

  internal static unsafe TiXmlElement *NodeToElement(TiXmlNode *node) {
    return null;
  }

  internal static unsafe TiXmlComment *NodeToComment(TiXmlNode *node) {
    return null;
  }

  internal static unsafe TiXmlUnknown *NodeToUnknown(TiXmlNode *node) {
    return null;
  }

  internal static unsafe TiXmlText *NodeToText(TiXmlNode *node) {
    return null;
  }

  internal static unsafe TiXmlDeclaration *NodeToDeclaration(TiXmlNode *node) {
    return null;
  }

  internal static unsafe TiXmlDocument *NodeToDocumentConst(TiXmlNode *node) {
    return null;
  }

  internal static unsafe TiXmlElement *NodeToElementConst(TiXmlNode *node) {
    return null;
  }

  internal static unsafe TiXmlComment *NodeToCommentConst(TiXmlNode *node) {
    return null;
  }

  internal static unsafe TiXmlUnknown *NodeToUnknownConst(TiXmlNode *node) {
    return null;
  }

  internal static unsafe TiXmlText *NodeToTextConst(TiXmlNode *node) {
    return null;
  }

  internal static unsafe TiXmlDeclaration *NodeToDeclarationConst(TiXmlNode *node) {
    return null;
  }

  /// <summary>
  /// These As helpers return their argument unchanged; only the pointer type seen at the call site
  /// differs.
  /// </summary>
  internal static unsafe TiXmlText *TextAsText(TiXmlText *text) {
    return text;
  }

  internal static unsafe TiXmlText *TextAsTextConst(TiXmlText *text) {
    return text;
  }

  internal static unsafe TiXmlUnknown *UnknownAsUnknown(TiXmlUnknown *unknown) {
    return unknown;
  }

  internal static unsafe TiXmlUnknown *UnknownAsUnknownConst(TiXmlUnknown *unknown) {
    return unknown;
  }

  internal static unsafe TiXmlDocument *DocumentAsDocument(TiXmlDocument *document) {
    return document;
  }

  internal static unsafe TiXmlDocument *DocumentAsDocumentConst(TiXmlDocument *document) {
    return document;
  }

  /// <summary>
  /// Creates the instance once and caches it in dictionaryInstance. The path is used only on the first successful
  /// creation and is ignored on later calls.
  /// </summary>
  internal static unsafe AVDictionary *GetDictionaryInstance(System.SByte *path) {
    if (dictionaryInstance == null) {
      // 188 bytes of raw memory are taken for the dictionary, and ConstructDictionary builds the
      // object inside that block, so the size has to cover everything ConstructDictionary writes.
      AVDictionary *memory = (AVDictionary *)@new(188u);
      bool constructed = false;
      AVDictionary *dictionary;
      try {
        // If @new returns null, the instance stays null. dictionaryInstance stays null too, so the next call tries
        // again.
        dictionary = memory != null ? ConstructDictionary(memory, path) : null;
        // Set only after ConstructDictionary returns, so the finally block can tell a thrown
        // construction from a finished one.
        constructed = true;
      } finally {
        // The memory is freed only when construction throws. The exception still propagates and dictionaryInstance
        // is left unset.
        if (!constructed) {
          delete(memory);
        }
      }
      // Reached only when no exception escaped, so the cache never holds a block that delete has
      // already released.
      dictionaryInstance = dictionary;
    }
    return dictionaryInstance;
  }

  /// <summary>
  /// Writes one byte at offset 60 of the dictionary. U1 marshaling on the parameter gives native
  /// callers a one-byte bool that matches this write.
  /// </summary>
  internal static unsafe void SetDictionaryFlag(AVDictionary *dictionary, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool value) {
    *(bool *)((byte *)dictionary + 60) = value;
  }

  /// <summary>
  /// Passes the address of FreeInstances to _atexit_m; nothing is freed at this point.
  /// </summary>
  internal static unsafe void RegisterModuleExit() {
    _atexit_m(&FreeInstances);
  }

  /// <summary>
  /// CandFormAssembly.argCollection is one list reused by every candidate-form call here, so the
  /// clear, fill and ToArray steps must finish before another such call starts. new string reads
  /// the wide text up to its null terminator and copies it, so the native string may change or go
  /// away after that.
  /// </summary>
  internal static unsafe void _SetCandString(std.wstring *candidate) {
    CandFormAssembly.argCollection.Clear();
    CandFormAssembly.argCollection.Add(new string(c_str(candidate)));
    object[] args = CandFormAssembly.argCollection.ToArray();
    // Invoke passes the array as the parameter list of the form's string-setting method; a count
    // or type mismatch makes Invoke throw.
    CandFormAssembly.CandiSetString().Invoke(CandFormAssembly.CandidateForm(), args);
  }

  internal static void _ShowCandPage() {
    // A null argument array fits a target method that takes no parameters.
    CandFormAssembly.CandiShowNoActive().Invoke(CandFormAssembly.CandidateForm(), null);
  }

  /// <summary>
  /// x and y are boxed in that order, which has to match the parameter order of the form's move
  /// method.
  /// </summary>
  internal static void _MoveCandPage(int x, int y) {
    CandFormAssembly.argCollection.Clear();
    CandFormAssembly.argCollection.Add(x);
    CandFormAssembly.argCollection.Add(y);
    object[] args = CandFormAssembly.argCollection.ToArray();
    CandFormAssembly.CandiMove().Invoke(CandFormAssembly.CandidateForm(), args);
  }

  internal static void _HideCandPage() {
    CandFormAssembly.CandiHide().Invoke(CandFormAssembly.CandidateForm(), null);
  }

  internal static void _ClearCandPage() {
    CandFormAssembly.CandiClear().Invoke(CandFormAssembly.CandidateForm(), null);
  }

  internal static void _EndCandPage() {
    // Unlike the other wrappers, this looks up the type and its DisposeForm method by name on each
    // call. If either name is not found, GetType or GetMethod returns null and the next member
    // access throws NullReferenceException.
    System.Type formType = CandFormAssembly.Instance().GetType("CSharpFormLibrary.IMECandidateForm");
    formType.GetMethod("DisposeForm").Invoke(CandFormAssembly.CandidateForm(), null);
  }

  internal static void _ExpandCandi() {
    CandFormAssembly.ExpandCandi().Invoke(CandFormAssembly.CandidateForm(), null);
  }

  /// <summary>
  /// Same pattern as _SetCandString, but on CompFormAssembly's own argument list, so composition
  /// calls leave the candidate list alone.
  /// </summary>
  internal static unsafe void _SetCompString(std.wstring *Comp) {
    CompFormAssembly.argCollection.Clear();
    CompFormAssembly.argCollection.Add(new string(c_str(Comp)));
    object[] args = CompFormAssembly.argCollection.ToArray();
    CompFormAssembly.CompSetString().Invoke(CompFormAssembly.CompForm(), args);
  }

  /// <summary>
  /// Each single-number setter clears the list, boxes x and invokes one method. Because of the
  /// Clear, an argument left over from an earlier call cannot leak into this one.
  /// </summary>
  internal static void _SetCompCaretPosX(int x) {
    CompFormAssembly.argCollection.Clear();
    CompFormAssembly.argCollection.Add(x);
    object[] args = CompFormAssembly.argCollection.ToArray();
    CompFormAssembly.CompCaretPosX().Invoke(CompFormAssembly.CompForm(), args);
  }

  internal static void _SetCompMarkFrom(int x) {
    CompFormAssembly.argCollection.Clear();
    CompFormAssembly.argCollection.Add(x);
    object[] args = CompFormAssembly.argCollection.ToArray();
    CompFormAssembly.CompMarkFrom().Invoke(CompFormAssembly.CompForm(), args);
  }

  internal static void _SetCompMarkTo(int x) {
    CompFormAssembly.argCollection.Clear();
    CompFormAssembly.argCollection.Add(x);
    object[] args = CompFormAssembly.argCollection.ToArray();
    CompFormAssembly.CompMarkTo().Invoke(CompFormAssembly.CompForm(), args);
  }

  internal static void _ShowCompPage() {
    CompFormAssembly.CompShowNoActive().Invoke(CompFormAssembly.CompForm(), null);
  }

  internal static void _MoveCompPage(int x, int y) {
    CompFormAssembly.argCollection.Clear();
    CompFormAssembly.argCollection.Add(x);
    CompFormAssembly.argCollection.Add(y);
    object[] args = CompFormAssembly.argCollection.ToArray();
    CompFormAssembly.CompMove().Invoke(CompFormAssembly.CompForm(), args);
  }

  internal static void _HideCompPage() {
    CompFormAssembly.CompHide().Invoke(CompFormAssembly.CompForm(), null);
  }

  internal static void _ClearCompPage() {
    CompFormAssembly.CompClear().Invoke(CompFormAssembly.CompForm(), null);
  }

  /// <summary>
  /// GetHeight is looked up on each call. Convert.ToInt32 accepts any numeric result the method
  /// returns; a null result becomes 0, and a non-numeric one throws.
  /// </summary>
  internal static int _GetHeight() {
    object height = CompFormAssembly.CompType().GetMethod("GetHeight").Invoke(CompFormAssembly.CompForm(), null);
    return System.Convert.ToInt32(height);
  }

  /// <summary>
  /// Uses the same lookup and conversion as _GetHeight, applied to the form's GetCaretPosX result.
  /// </summary>
  internal static int _GetCaretPosX() {
    object caretPos = CompFormAssembly.CompType().GetMethod("GetCaretPosX").Invoke(CompFormAssembly.CompForm(), null);
    return System.Convert.ToInt32(caretPos);
  }

  /// <summary>
  /// Notify text goes through NotifyFormAssembly's own argument list, separate from the candidate
  /// and composition lists.
  /// </summary>
  internal static unsafe void _SetNotifyString(std.wstring *Notify) {
    NotifyFormAssembly.argCollection.Clear();
    NotifyFormAssembly.argCollection.Add(new string(c_str(Notify)));
    object[] args = NotifyFormAssembly.argCollection.ToArray();
    NotifyFormAssembly.NotifySetString().Invoke(NotifyFormAssembly.NotifyForm(), args);
  }

  internal static void _ShowNotifyPage() {
    NotifyFormAssembly.NotifyShowNoActive().Invoke(NotifyFormAssembly.NotifyForm(), null);
  }

  /// <summary>
  /// UIMoveNotifyWindow forwards to this method unchanged.
  /// </summary>
  internal static void _MoveNotifyPage(int x, int y) {
    NotifyFormAssembly.argCollection.Clear();
    NotifyFormAssembly.argCollection.Add(x);
    NotifyFormAssembly.argCollection.Add(y);
    object[] args = NotifyFormAssembly.argCollection.ToArray();
    NotifyFormAssembly.NotifyMove().Invoke(NotifyFormAssembly.NotifyForm(), args);
  }

  internal static void _HideNotifyPage() {
    NotifyFormAssembly.NotifyHide().Invoke(NotifyFormAssembly.NotifyForm(), null);
  }

  internal static void _ClearNotifyPage() {
    NotifyFormAssembly.NotifyClear().Invoke(NotifyFormAssembly.NotifyForm(), null);
  }

  internal static void _EndNotifyPage() {
    // Mirrors _EndCandPage for the notify form, including the by-name lookups that throw
    // NullReferenceException when a name is missing.
    System.Type formType = NotifyFormAssembly.Instance().GetType("CSharpFormLibrary.IMENotifyForm");
    formType.GetMethod("DisposeForm").Invoke(NotifyFormAssembly.NotifyForm(), null);
  }

  internal static void _ShowStatusPage() {
    StatusFormAssembly.StatusShowNoActive().Invoke(StatusFormAssembly.StatusForm(), null);
  }

  internal static void _MoveStatusPage(int x, int y) {
    StatusFormAssembly.argCollection.Clear();
    StatusFormAssembly.argCollection.Add(x);
    StatusFormAssembly.argCollection.Add(y);
    object[] args = StatusFormAssembly.argCollection.ToArray();
    StatusFormAssembly.StatusMove().Invoke(StatusFormAssembly.StatusForm(), args);
  }

  /// <summary>
  /// inChinese is boxed as a bool. Its U1 marshaling means native callers pass it as one byte.
  /// </summary>
  internal static void _SetStatusChiEng([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool inChinese) {
    StatusFormAssembly.argCollection.Clear();
    StatusFormAssembly.argCollection.Add(inChinese);
    object[] args = StatusFormAssembly.argCollection.ToArray();
    StatusFormAssembly.StatusSetChiEng().Invoke(StatusFormAssembly.StatusForm(), args);
  }

  /// <summary>
  /// Handles its flag the same way as _SetStatusChiEng: a one-byte bool from native callers, boxed
  /// for Invoke.
  /// </summary>
  internal static void _SetStatusSimpifiedOrTraditional([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool isTraditional) {
    StatusFormAssembly.argCollection.Clear();
    StatusFormAssembly.argCollection.Add(isTraditional);
    object[] args = StatusFormAssembly.argCollection.ToArray();
    StatusFormAssembly.StatusSetSimpifiedOrTraditional().Invoke(StatusFormAssembly.StatusForm(), args);
  }

  /// <summary>
  /// The text is copied into a managed string before the call, so the native wstring is no longer
  /// needed afterwards.
  /// </summary>
  internal static unsafe void _SetStatusModString(std.wstring *statusModName) {
    StatusFormAssembly.argCollection.Clear();
    StatusFormAssembly.argCollection.Add(new string(c_str(statusModName)));
    object[] args = StatusFormAssembly.argCollection.ToArray();
    StatusFormAssembly.StatusSetModString().Invoke(StatusFormAssembly.StatusForm(), args);
  }

  internal static void _ClearStatusMenuModString() {
    StatusFormAssembly.StatusClearMenuModString().Invoke(StatusFormAssembly.StatusForm(), null);
  }

  internal static unsafe void _SetStatusMenuModString(std.wstring *statusModName) {
    StatusFormAssembly.argCollection.Clear();
    StatusFormAssembly.argCollection.Add(new string(c_str(statusModName)));
    object[] args = StatusFormAssembly.argCollection.ToArray();
    StatusFormAssembly.StatusSetMenuModString().Invoke(StatusFormAssembly.StatusForm(), args);
  }

  internal static void _HideStatusPage() {
    StatusFormAssembly.StatusHide().Invoke(StatusFormAssembly.StatusForm(), null);
  }

  /// <summary>
  /// The returned index goes through Convert.ToInt32, so a null result also yields 0.
  /// </summary>
  internal static int _GetStatusSelectedModuleIndex() {
    object index = StatusFormAssembly.StatusType().GetMethod("GetSelectedModuleIndex").Invoke(StatusFormAssembly.StatusForm(), null);
    return System.Convert.ToInt32(index);
  }

  internal static unsafe void _SetUserDir() {
    // A temporary config of 84 bytes is built in place only so its three folder strings can be
    // read. Unlike the cached dictionary and loader, this config is not kept.
    AVConfig *memory = (AVConfig *)@new(84u);
    bool constructed = false;
    AVConfig *config;
    try {
      config = memory != null ? ConstructConfig(memory) : null;
      constructed = true;
    } finally {
      if (!constructed) {
        delete(memory);
      }
    }
    // These three pointers point inside the config's strings and stay valid only until
    // DestroyConfig runs.
    System.SByte *baseDir = GetBaseDir(config);
    System.SByte *userDir = GetUserDir(config);
    System.SByte *moduleDir = GetModuleDir(config);
    StatusFormAssembly.argCollection.Clear();
    StatusFormAssembly.argCollection.Add(new string(baseDir));
    StatusFormAssembly.argCollection.Add(new string(userDir));
    StatusFormAssembly.argCollection.Add(new string(moduleDir));
    // The arguments hold copies of the folders, so the config is destroyed and freed here.
    DestroyConfig(config);
    delete(config);
    // The array carries the base, user and module folders in that order to the status form's
    // directory method.
    object[] args = StatusFormAssembly.argCollection.ToArray();
    StatusFormAssembly.StatusSetDir().Invoke(StatusFormAssembly.StatusForm(), args);
  }

  internal static void UIMoveNotifyWindow(int X, int Y) {
    _MoveNotifyPage(X, Y);
  }

  internal static unsafe AVLoader *GetLoaderInstance() {
    // Same lazy pattern as GetDictionaryInstance, with an 80-byte block. A null allocation or
    // result leaves loaderInstance null so the next call retries, and a throwing ConstructLoader
    // frees the block and leaves the cache unset.
    if (loaderInstance == null) {
      AVLoader *memory = (AVLoader *)@new(80u);
      bool constructed = false;
      AVLoader *loader;
      try {
        loader = memory != null ? ConstructLoader(memory) : null;
        constructed = true;
      } finally {
        if (!constructed) {
          delete(memory);
        }
      }
      loaderInstance = loader;
    }
    return loaderInstance;
  }

  internal static void CSharpWidgetDemo() {
    try {
      // The demo form is taken from the assembly that CandFormAssembly.Instance returns.
      System.Reflection.Assembly library = CandFormAssembly.Instance();
      // CreateInstance with ignoreCase true matches the type name in any letter case and returns
      // null if no type matches. The cast passes that null through, and ShowDialog then throws
      // into the catch below.
      System.Windows.Forms.Form demoForm = (System.Windows.Forms.Form)library.CreateInstance("CSharpFormLibrary.DemoForm", true);
      // ShowDialog is modal, so this call blocks until the form closes.
      demoForm.ShowDialog();
    } catch (System.Exception ex) {
      // Errors are only written to the console and not rethrown, so callers cannot tell whether
      // the demo ran.
      System.Console.WriteLine(ex.Message);
    }
  }

  [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static bool IsSafeForManagedCode() {
    // Worked cases: a dllmain reason of uint.MaxValue gives true at once. Otherwise, a vcclrit
    // reason other than uint.MaxValue gives true. Otherwise the result is false for a dllmain
    // reason of 0 or 1, and true for any other value, such as 2.
    if (__native_dllmain_reason == uint.MaxValue) {
      return true;
    }
    if (__native_vcclrit_reason != uint.MaxValue) {
      return true;
    }
    return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
  }

  /// <summary>
  /// Ignores cookie and returns 0, the same shape as UninitializeDefaultDomain. The KeepAlive call
  /// touches only a boxed constant.
  /// </summary>
  internal static unsafe int DoNothing(void *cookie) {
    System.GC.KeepAlive(int.MaxValue);
    return 0;
  }

  [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static bool NeedsInitialization() {
    // True when either side still needs setting up: HasPerProcess holds while processInitialized is unset, or HasNative holds while
    // nativeInitialized is unset and native startup has not begun. Any other startup state, including a start
    // already in progress, makes the second condition false.
    return (HasPerProcess() && !processInitialized) || (HasNative() && !nativeInitialized && __native_startup_state == __enative_startup_state.__uninitialized);
  }

  /// <summary>
  /// Each Reset method below writes one field back to its starting value and does nothing else.
  /// Clearing domainUninitialized lets DomainUnload's once-only exchange succeed again.
  /// </summary>
  internal static void ResetDomainInitialized() {
    domainInitialized = 0;
  }

  internal static void ResetDomainUninitialized() {
    domainUninitialized = 0;
  }

  internal static void ResetIsDefaultDomain() {
    isDefaultDomain = false;
  }

  internal static void ResetInitializedPerProcess() {
    initializedPerProcess = CrtImplementationDetails.Progress.State.Uninitialized;
  }

  internal static void ResetInitializedNative() {
    initializedNative = CrtImplementationDetails.Progress.State.Uninitialized;
  }

  internal static void ResetInitializedPerAppDomain() {
    initializedPerAppDomain = CrtImplementationDetails.Progress.State.Uninitialized;
  }

  internal static void ResetInitializedVtables() {
    initializedVtables = CrtImplementationDetails.Progress.State.Uninitialized;
  }

  /// <summary>
  /// The message is set before InitializeInDefaultDomain runs, so a failure inside InitializeInDefaultDomain is reported with the default-domain
  /// text.
  /// </summary>
  internal static unsafe void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport *languageSupport) {
    SetHandleMessage((gcroot *)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
    InitializeInDefaultDomain();
  }

  [System.Diagnostics.DebuggerStepThrough()]
  internal static unsafe void InitializeUninitializer(CrtImplementationDetails.LanguageSupport *languageSupport) {
    // The message is set before the handler is registered. DomainUnload is the handler passed to
    // RegisterModuleUninitializer.
    SetHandleMessage((gcroot *)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
    RegisterModuleUninitializer(new System.EventHandler(DomainUnload));
  }

  /// <summary>
  /// Runs only the per-domain exit callbacks. The last-domain step through UninitializeInDefaultDomain is left to the
  /// callers, which decide it from domainCount.
  /// </summary>
  internal static void Cleanup() {
    _app_exit_callback();
  }

  /// <summary>
  /// Order matters here. The exit callbacks run while the native state still reads as initialized.
  /// Only after that are the flags cleared. _cexit runs only when nativeInitializedFromConstructor was set, and nativeInitializedFromConstructor is cleared so
  /// it cannot run twice.
  /// </summary>
  internal static unsafe int UninitializeDefaultDomain(void *cookie) {
    _exit_callback();
    processInitialized = false;
    if (nativeInitializedFromConstructor) {
      _cexit();
      // Resetting this state and clearing nativeInitialized lets NeedsInitialization report true again through
      // its second condition.
      __native_startup_state = __enative_startup_state.__uninitialized;
      nativeInitializedFromConstructor = false;
    }
    // nativeInitialized is cleared whether or not _cexit ran, so both paths end with native state
    // marked as not set up.
    nativeInitialized = false;
    return 0;
  }

  [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
  [System.Runtime.ConstrainedExecution.PrePrepareMethod()]
  internal static void DomainUnload(object source, System.EventArgs arguments) {
    // Two conditions guard the body. A domain whose domainInitialized is still 0 never counted
    // itself, so it must not decrement. Interlocked.Exchange returns the old value, so the first
    // call sees 0 and goes on, while a repeat call sees 1 and returns. With two domains counted,
    // the first unload takes domainCount from 2 to 1 and runs only its callbacks. The second takes
    // it to 0 and also tears down the default domain.
    if (domainInitialized != 0 && System.Threading.Interlocked.Exchange(ref domainUninitialized, 1) == 0) {
      // The decrement and its test happen in one atomic call. Only the domain that brings domainCount down
      // to zero gets true here, so UninitializeInDefaultDomain runs exactly once across all domains, and only after that
      // domain's own exit callbacks have run.
      bool lastDomain = System.Threading.Interlocked.Decrement(ref domainCount) == 0;
      _app_exit_callback();
      if (lastDomain) {
        UninitializeInDefaultDomain();
      }
    }
  }

  /// <summary>
  /// Undoes the count taken in Initialize after a failed start, mirroring the unload path above. An
  /// exception thrown during this cleanup does not replace the first failure: both are handed to
  /// ThrowNestedModuleLoadException, original first.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough()]
  [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
  internal static unsafe void CleanupOnFailure(CrtImplementationDetails.LanguageSupport *languageSupport, System.Exception innerException) {
    try {
      // If this was the only counted domain, domainCount goes from 1 to 0, and the default-domain
      // teardown follows Cleanup.
      bool lastDomain = System.Threading.Interlocked.Decrement(ref domainCount) == 0;
      Cleanup();
      if (lastDomain) {
        UninitializeInDefaultDomain();
      }
    } catch (System.Exception ex) {
      ThrowNestedModuleLoadException(innerException, ex);
    } catch {
      // This clause catches thrown objects that are not System.Exception. There is then no cleanup
      // exception object to hand on, so null goes in its place.
      ThrowNestedModuleLoadException(innerException, null);
    }
  }

  /// <summary>
  /// Runs one step of module startup and keeps the count in domainCount in step with it. If any step throws,
  /// the count is undone, and the message and exception are handed on to ThrowModuleLoadException. The message handed on
  /// is the last one set through SetHandleMessage, so each step sets its message before it does any
  /// work.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough()]
  [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
  internal static unsafe void Initialize(CrtImplementationDetails.LanguageSupport *languageSupport) {
    bool counted = false;
    // PrepareConstrainedRegions marks the following try so its catch and finally code is prepared
    // ahead of time and can still run under resource pressure.
    System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
    try {
      SetHandleMessage((gcroot *)languageSupport, "The C++ module failed to load.\n");
      System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
      // The empty try makes the increment run in a finally block, which a thread abort cannot
      // interrupt partway. The increment and counted = true therefore happen together or not at
      // all.
      try {
      } finally {
        System.Threading.Interlocked.Increment(ref domainCount);
        counted = true;
      }
      // RunStartupSteps does the real startup work. Any message it sets through SetHandleMessage
      // replaces the generic one set above.
      RunStartupSteps(languageSupport);
    } catch (System.Exception ex) {
      // Without this check, a failure before the increment would still decrement domainCount and could
      // drive the count below the true number of domains.
      if (counted) {
        CleanupOnFailure(languageSupport, ex);
      }
      // CleanupOnFailure has already run when this throw happens, so domainCount is balanced by
      // the time the load failure leaves Initialize.
      ThrowModuleLoadException(GetHandleMessage((gcroot *)languageSupport), ex);
    } catch {
      if (counted) {
        CleanupOnFailure(languageSupport, null);
      }
      ThrowModuleLoadException(GetHandleMessage((gcroot *)languageSupport), null);
    }
  }

  /// <summary>
  /// The first 4 bytes of LanguageSupport serve as the gcroot holder, so the message handle lives
  /// there from construction until DestroyLanguageSupport.
  /// </summary>
  internal static unsafe CrtImplementationDetails.LanguageSupport *ConstructLanguageSupport(CrtImplementationDetails.LanguageSupport *languageSupport) {
    CreateHandle((gcroot *)languageSupport);
    return languageSupport;
  }

  internal static unsafe void DestroyLanguageSupport(CrtImplementationDetails.LanguageSupport *languageSupport) {
    FreeHandle((gcroot *)languageSupport);
  }

  [System.Diagnostics.DebuggerStepThrough()]
  internal static unsafe gcroot *CreateHandle(gcroot *holder) {
    // Alloc(null) makes a normal handle with no target yet; SetHandleMessage fills it in later.
    // The handle is stored as a 32-bit int at the start of the holder, and every reader turns that
    // int back into an IntPtr.
    System.IntPtr handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
    *(int *)holder = handle.ToInt32();
    return holder;
  }

  [System.Diagnostics.DebuggerStepThrough()]
  internal static unsafe void FreeHandle(gcroot *holder) {
    // Rebuilds the handle from the stored int and frees it, then zeroes the holder so the stored
    // value no longer refers to a freed handle.
    System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int *)holder));
    handle.Free();
    *(int *)holder = 0;
  }

  [System.Diagnostics.DebuggerStepThrough()]
  internal static unsafe gcroot *SetHandleMessage(gcroot *holder, string message) {
    // Replacing Target lets the earlier message be collected; the holder keeps only the newest
    // string.
    System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int *)holder));
    handle.Target = message;
    return holder;
  }

  internal static unsafe string GetHandleMessage(gcroot *holder) {
    // The cast expects Target to be a string or null. A null Target, as right after CreateHandle,
    // gives null.
    System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int *)holder));
    return (string)handle.Target;
  }

  internal static unsafe void RegisterAppDomainExit() {
    // Passes the address of FreeDomainHandle to the per-domain exit registration
    // _atexit_m_appdomain.
    _atexit_m_appdomain(&FreeDomainHandle);
  }

  /// <summary>
  /// ExitListLockExists is checked again after CreateExitListLock, so the result says whether CreateExitListLock actually took effect, not just
  /// that it was called.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough()]
  [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static bool EnsureInitialized() {
    if (!ExitListLockExists()) {
      CreateExitListLock();
    }
    return ExitListLockExists();
  }

  [System.Diagnostics.DebuggerStepThrough()]
  internal static unsafe int _initatexit_m() {
    // Returns 0 when the exit-list lock could not be made, and the list pointers are then left
    // unset; on success it returns 1.
    int result = 0;
    if (EnsureInitialized()) {
      // A 128-byte unmanaged block from AllocHGlobal holds the list. Begin and end start equal,
      // meaning no entries, and __exit_list_size records 32 slots for those 128 bytes.
      System.IntPtr block = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
      __onexitbegin_m = (System.IntPtr*)block.ToPointer();
      __onexitend_m = __onexitbegin_m;
      __exit_list_size = 32u;
      result = 1;
    }
    return result;
  }

  [System.Diagnostics.DebuggerStepThrough()]
  internal static unsafe int _initatexit_app_domain() {
    if (EnsureInitialized()) {
      // Builds the per-domain list the same way, with its own 128-byte block and a size of 32.
      System.IntPtr block = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
      __onexitbegin_app_domain = (System.IntPtr*)block.ToPointer();
      __onexitend_app_domain = __onexitbegin_app_domain;
      __exit_list_size_app_domain = 32u;
    }
    return 1;
  }

  [System.Diagnostics.DebuggerStepThrough()]
  internal static unsafe System.ValueType ToHandle(CrtImplementationDetails.AppDomainRoot *root) {
    // The stored value is read as a 32-bit int. A value of 0 means no handle and yields null; any
    // other value is wrapped as a GCHandle and returned boxed.
    uint value = (uint)*(int *)root;
    if (value != 0u) {
      return System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(value));
    }
    return null;
  }

  /// <summary>
  /// The module that defines CrtImplementationDetails.ThisModule. Tokens given to ResolveFunctionPointer are resolved
  /// against this module.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough()]
  internal static System.ModuleHandle GetThisModuleHandle() {
    return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
  }

  [System.Diagnostics.DebuggerStepThrough()]
  internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken) {
    // The pointer argument carries a metadata method token, not an address. It is cast to int and
    // resolved in this module, and a token that names no method here makes ResolveMethodHandle
    // throw.
    System.ModuleHandle module = GetThisModuleHandle();
    System.RuntimeMethodHandle method = module.ResolveMethodHandle((int)methodToken);
    // GetFunctionPointer gives the entry address of the resolved method, which is returned with
    // the same pointer type the token came in with.
    System.IntPtr pointer = method.GetFunctionPointer();
    return (delegate*<void*>)pointer.ToPointer();
  }
}

#pragma warning restore 0109
