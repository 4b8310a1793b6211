namespace CrtImplementationDetails {
  [System.Runtime.CompilerServices.NativeCppClass]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 1)]
  internal struct Progress {
    internal enum State {
      Uninitialized,
      Started,
      Initialized
    }
  }

  /// <summary>
  /// A gcroot of the current AppDomain: holds the GC handle's value in its four bytes; ToHandle
  /// reads it back.
  /// </summary>
  [System.Runtime.CompilerServices.NativeCppClass]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
  internal struct AppDomainRoot {
  }

  /// <summary>
  /// Its first four bytes are the handle of the startup's failure message (see CreateHandle).
  /// </summary>
  [System.Runtime.CompilerServices.NativeCppClass]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
  internal struct LanguageSupport {
  }

  internal class ThisModule {
  }
}

/// <summary>
/// C++/CLI's gcroot: a GC handle's value in four bytes (see CreateHandle).
/// </summary>
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
internal struct gcroot {
}

internal enum __enative_startup_state {
  __uninitialized,
  __initializing,
  __initialized
}

/// <summary>
/// Three std::string fields, 28 bytes apart: base dir, module dir, user dir.
/// </summary>
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 84)]
internal struct AVConfig {
}

[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 188)]
internal struct AVDictionary {
}

[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 80)]
internal struct AVLoader {
}
