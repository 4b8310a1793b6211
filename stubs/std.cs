// Stand-in for the C++ standard library's strings and exceptions (std::string, std::wstring,
// std::exception, std::logic_error) that the native module links in. A string keeps the address of
// a zero-terminated copy of its text, in unmanaged memory, in its first bytes; c_str returns that
// address, and DestroyString (std::string's destructor) frees that copy.
namespace std {
  [System.Runtime.CompilerServices.NativeCppClass]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 28)]
  internal struct @string {
    /// <summary>
    /// Makes the string at this address hold the text, encoded as new string(sbyte*) decodes it.
    /// </summary>
    internal static unsafe @string *Assign(@string *self, string text) {
      *(System.IntPtr *)self = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(text);
      return self;
    }
  }

  [System.Runtime.CompilerServices.NativeCppClass]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 28)]
  internal struct wstring {
    internal static unsafe wstring *Assign(wstring *self, string text) {
      *(System.IntPtr *)self = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(text);
      return self;
    }
  }

  [System.Runtime.CompilerServices.NativeCppClass]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 12)]
  internal struct exception {
  }

  [System.Runtime.CompilerServices.NativeCppClass]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 40)]
  internal struct logic_error {
  }
}

internal partial class Module1 {
  internal static unsafe void DestroyString(std.@string *self) {
    System.Runtime.InteropServices.Marshal.FreeHGlobal(*(System.IntPtr *)self);
  }

  internal static unsafe System.SByte *c_str(std.@string *self) {
    return *(System.SByte **)self;
  }

  internal static unsafe System.Char *c_str(std.wstring *self) {
    return *(System.Char **)self;
  }
}
