/// <summary>
/// What the startup and unload code of Module1.cs calls: the module's constructor, the steps of its
/// start, and the process and domain exit lists.
/// </summary>
internal partial class Module1 {
  /// <summary>
  /// The domains that have started the module.
  /// </summary>
  internal static System.Int32 domainCount;
  /// <summary>
  /// processInitialized: the per-process step has run. nativeInitialized: the native step has run.
  /// nativeInitializedFromConstructor: the native step ran from the module's start, so _cexit is
  /// owed at the last unload.
  /// </summary>
  internal static System.Boolean processInitialized;
  internal static System.Boolean nativeInitialized;
  internal static System.Boolean nativeInitializedFromConstructor;
  /// <summary>
  /// The process exit list: its first slot, the slot after its last entry, and its size (see
  /// AppendExit).
  /// </summary>
  internal static unsafe System.IntPtr* __onexitbegin_m;
  internal static unsafe System.IntPtr* __onexitend_m;
  internal static System.UInt32 __exit_list_size;
  internal static __enative_startup_state __native_startup_state;
  internal static System.UInt32 __native_dllmain_reason = uint.MaxValue;
  internal static System.UInt32 __native_vcclrit_reason = uint.MaxValue;
  /// <summary>
  /// The lock of both exit lists. CreateExitListLock creates it.
  /// </summary>
  internal static object exitListLock;

  /// <summary>
  /// The module starts on its first use, whoever the caller is.
  /// </summary>
  static unsafe Module1() {
    CrtImplementationDetails.LanguageSupport languageSupport;
    ConstructLanguageSupport(&languageSupport);
    try {
      Initialize(&languageSupport);
    } finally {
      DestroyLanguageSupport(&languageSupport);
    }
  }

  /// <summary>
  /// This module has per-process work: the process exit list and what RegisterModuleExit puts on it.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static bool HasPerProcess() {
    return true;
  }

  /// <summary>
  /// This module has no native initializers.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static bool HasNative() {
    return false;
  }

  /// <summary>
  /// The steps of Initialize. Each step sets the message that a failure in it reports before it does
  /// any work.
  /// </summary>
  internal static unsafe void RunStartupSteps(CrtImplementationDetails.LanguageSupport *languageSupport) {
    ResetDomainInitialized();
    ResetDomainUninitialized();
    ResetIsDefaultDomain();
    ResetInitializedPerProcess();
    ResetInitializedNative();
    ResetInitializedPerAppDomain();
    ResetInitializedVtables();
    isDefaultDomain = System.AppDomain.CurrentDomain.IsDefaultAppDomain();
    SetHandleMessage((gcroot *)languageSupport, "The C++ module failed to load during vtable initialization.\n");
    initializedVtables = CrtImplementationDetails.Progress.State.Started;
    // This module has no vtables to fix up.
    initializedVtables = CrtImplementationDetails.Progress.State.Initialized;
    if (NeedsInitialization()) {
      InitializeDefaultAppDomain(languageSupport);
    }
    if (HasNative()) {
      SetHandleMessage((gcroot *)languageSupport, "The C++ module failed to load during native initialization.\n");
      initializedNative = CrtImplementationDetails.Progress.State.Started;
      __native_startup_state = __enative_startup_state.__initialized;
      nativeInitialized = true;
      nativeInitializedFromConstructor = true;
      initializedNative = CrtImplementationDetails.Progress.State.Initialized;
    }
    if (HasPerProcess() && !processInitialized) {
      SetHandleMessage((gcroot *)languageSupport, "The C++ module failed to load during process initialization.\n");
      initializedPerProcess = CrtImplementationDetails.Progress.State.Started;
      _initatexit_m();
      RegisterModuleExit();
      processInitialized = true;
      initializedPerProcess = CrtImplementationDetails.Progress.State.Initialized;
    }
    SetHandleMessage((gcroot *)languageSupport, "The C++ module failed to load during appdomain initialization.\n");
    initializedPerAppDomain = CrtImplementationDetails.Progress.State.Started;
    _initatexit_app_domain();
    RegisterAppDomainExit();
    fixed (CrtImplementationDetails.AppDomainRoot *root = &currentDomainHandle) {
      CreateHandle((gcroot *)root);
      System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ToHandle(root);
      handle.Target = System.AppDomain.CurrentDomain;
    }
    initializedPerAppDomain = CrtImplementationDetails.Progress.State.Initialized;
    domainInitialized = 1;
    InitializeUninitializer(languageSupport);
  }

  /// <summary>
  /// This process has one domain, the default one, so there is no separate work to do there.
  /// </summary>
  internal static unsafe void InitializeInDefaultDomain() {
    DoNothing(null);
  }

  internal static unsafe void UninitializeInDefaultDomain() {
    UninitializeDefaultDomain(null);
  }

  [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static bool ExitListLockExists() {
    return exitListLock != null;
  }

  internal static void CreateExitListLock() {
    System.Threading.Interlocked.CompareExchange(ref exitListLock, new object(), null);
  }

  internal static unsafe void _atexit_m(delegate*<void> function) {
    AppendExit(ref __onexitbegin_m, ref __onexitend_m, ref __exit_list_size, function);
  }

  internal static unsafe void _atexit_m_appdomain(delegate*<void> function) {
    AppendExit(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain, function);
  }

  /// <summary>
  /// A list's block holds size * 4 bytes, as _initatexit_m lays it out; a slot takes a pointer's
  /// size, so a 64-bit process fits half as many entries. A full block doubles; one that a run of
  /// the list emptied starts again at 32.
  /// </summary>
  internal static unsafe void AppendExit(ref System.IntPtr *begin, ref System.IntPtr *end, ref System.UInt32 size, delegate*<void> function) {
    lock (exitListLock) {
      long used = (byte *)end - (byte *)begin;
      if (used + sizeof(System.IntPtr) > size * 4L) {
        size = System.Math.Max(size * 2u, 32u);
        begin = (System.IntPtr *)System.Runtime.InteropServices.Marshal.ReAllocHGlobal((System.IntPtr)begin, (System.IntPtr)(size * 4L)).ToPointer();
        end = (System.IntPtr *)((byte *)begin + used);
      }
      *end++ = (System.IntPtr)(void *)function;
    }
  }

  internal static unsafe void _exit_callback() {
    RunExits(ref __onexitbegin_m, ref __onexitend_m, ref __exit_list_size);
  }

  internal static unsafe void _app_exit_callback() {
    RunExits(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain);
  }

  /// <summary>
  /// The list leaves its fields before anything runs, so a second call finds it empty. Its functions
  /// run newest first, and its block is freed even when one of them throws.
  /// </summary>
  internal static unsafe void RunExits(ref System.IntPtr *begin, ref System.IntPtr *end, ref System.UInt32 size) {
    System.IntPtr *first, last;
    lock (exitListLock) {
      first = begin;
      last = end;
      begin = null;
      end = null;
      size = 0u;
    }
    try {
      while (last > first) {
        ((delegate*<void>)(void *)*--last)();
      }
    } finally {
      System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)first);
    }
  }

  /// <summary>
  /// The process exit function: frees the loader and the dictionary.
  /// </summary>
  internal static unsafe void FreeInstances() {
    delete(loaderInstance);
    loaderInstance = null;
    delete(dictionaryInstance);
    dictionaryInstance = null;
  }

  /// <summary>
  /// The domain exit function: frees the handle to this domain, so ToHandle on it gives null again.
  /// </summary>
  internal static unsafe void FreeDomainHandle() {
    fixed (CrtImplementationDetails.AppDomainRoot *root = &currentDomainHandle) {
      FreeHandle((gcroot *)root);
    }
  }
}
