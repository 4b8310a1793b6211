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
  internal static void of(System.String p0, System.Exception p1) {
    throw new ModuleLoadException(p0, p1, null);
  }

  /// <summary>
  /// The first failure stays the inner exception; the one the cleanup threw is kept beside it.
  /// </summary>
  internal static void oh(System.Exception p0, System.Exception p1) {
    throw new ModuleLoadException("The C++ module failed to load, and the cleanup after the failure failed too.\n", p0, p1);
  }

  /// <summary>
  /// A process with one domain never raises DomainUnload for it, so ProcessExit is the unload there.
  /// </summary>
  internal static void oi(System.EventHandler p0) {
    System.AppDomain.CurrentDomain.DomainUnload += p0;
    System.AppDomain.CurrentDomain.ProcessExit += p0;
  }
}
