// Stand-in for the C++/CLI runtime calls a mixed module's startup code makes: the exceptions it
// throws when the module fails to load, and the registration for the domain's unload events.
internal class ModuleLoadException : System.Exception {
  /// <summary>
  /// The exception thrown while cleaning up after the failure that InnerException holds, if any.
  /// </summary>
  internal readonly System.Exception NestedException;

  internal ModuleLoadException(string message, System.Exception innerException, System.Exception nestedException) : base(message, innerException) {
    NestedException = nestedException;
  }
}

internal partial class Module1 {
  internal static void ThrowModuleLoadException(System.String message, System.Exception innerException) {
    throw new ModuleLoadException(message, innerException, null);
  }

  /// <summary>
  /// The first failure stays the inner exception; the one the cleanup threw is kept beside it.
  /// </summary>
  internal static void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException) {
    throw new ModuleLoadException("The C++ module failed to load, and the cleanup after the failure failed too.\n", innerException, nestedException);
  }

  /// <summary>
  /// A process with one domain never raises DomainUnload for it, so ProcessExit is the unload there.
  /// </summary>
  internal static void RegisterModuleUninitializer(System.EventHandler handler) {
    System.AppDomain.CurrentDomain.DomainUnload += handler;
    System.AppDomain.CurrentDomain.ProcessExit += handler;
  }
}
