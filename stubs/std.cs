// Stand-in for the C++ standard library's strings and exceptions (std::string, std::wstring,
// std::exception, std::logic_error) that the native module links in. A string keeps the address of
// a zero-terminated copy of its text, in unmanaged memory, in its first bytes; nc and nx (c_str)
// return that address, and na (std::string's destructor) frees that copy.
namespace std {
  [System.Runtime.CompilerServices.NativeCppClass]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 28)]
  internal struct o {
    /// <summary>
    /// Makes the string at this address hold the text, encoded as new string(sbyte*) decodes it.
    /// </summary>
    internal static unsafe o *Assign(o *self, string text) {
      *(System.IntPtr *)self = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(text);
      return self;
    }
  }

  [System.Runtime.CompilerServices.NativeCppClass]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 28)]
  internal struct p {
    internal static unsafe p *Assign(p *self, string text) {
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
  internal static unsafe void na(std.o *p0) {
    System.Runtime.InteropServices.Marshal.FreeHGlobal(*(System.IntPtr *)p0);
  }

  internal static unsafe System.SByte *nc(std.o *p0) {
    return *(System.SByte **)p0;
  }

  internal static unsafe System.Char *nx(std.p *p0) {
    return *(System.Char **)p0;
  }
}
