/// <summary>
/// Exercises the module's start and shutdown bookkeeping: the counters and progress states left by
/// first use, the process-wide and per-domain exit lists, the domain unload that runs registered
/// exits once, the cleanup that undoes a failed start, and turning a method token into a callable
/// entry point. The tests read and change static state that they share with the module, which is
/// why they sit in the "module" collection with parallel runs turned off.
/// </summary>
[Xunit.Collection("module")]
public unsafe class ModuleStartTests {
  /// <summary>
  /// Counts calls to CountExit; it is reset to 0 before exits are registered.
  /// </summary>
  private static int exits;

  private static void CountExit() {
    exits++;
  }

  /// <summary>
  /// Registered as an exit so that cleanup itself fails, and the cleanup error must be reported
  /// together with the start error.
  /// </summary>
  private static void ThrowingExit() {
    throw new System.InvalidOperationException("cleanup");
  }

  [Xunit.Fact]
  public void StartsOnFirstUseAndUnloadsOnce() {
    Xunit.Assert.Equal(1, Module1.domainInitialized);
    Xunit.Assert.Equal(1, Module1.domainCount);
    Xunit.Assert.True(Module1.processInitialized);
    Xunit.Assert.Equal(CrtImplementationDetails.Progress.State.Initialized, Module1.initializedVtables);
    Xunit.Assert.Equal(CrtImplementationDetails.Progress.State.Initialized, Module1.initializedPerProcess);
    Xunit.Assert.Equal(CrtImplementationDetails.Progress.State.Initialized, Module1.initializedPerAppDomain);
    // Start-up leaves one entry on each exit list, so end minus begin is 1 element.
    Xunit.Assert.Equal(1L, Module1.__onexitend_m - Module1.__onexitbegin_m);
    Xunit.Assert.Equal(1L, Module1.__onexitend_app_domain - Module1.__onexitbegin_app_domain);
    fixed (CrtImplementationDetails.AppDomainRoot *root = &Module1.currentDomainHandle) {
      Xunit.Assert.Same(System.AppDomain.CurrentDomain, ((System.Runtime.InteropServices.GCHandle)Module1.ToHandle(root)).Target);
      // Makes sure a loader exists, so the unload below has singletons to clear.
      Module1.GetLoaderInstance();
      exits = 0;
      Module1._atexit_m(&CountExit);
      Module1._atexit_m_appdomain(&CountExit);
      // Unloading runs both lists, so one CountExit on each gives 2; it also frees the domain
      // handle, which is why ToHandle then returns null.
      Module1.DomainUnload(null, System.EventArgs.Empty);
      Xunit.Assert.Equal(2, exits);
      Xunit.Assert.Null(Module1.ToHandle(root));
    }
    Xunit.Assert.True(Module1.loaderInstance == null && Module1.dictionaryInstance == null);
    Xunit.Assert.Equal(0, Module1.domainCount);
    Xunit.Assert.False(Module1.processInitialized);
    // A second unload finds nothing left to run, so exits stays at 2.
    Module1.DomainUnload(null, System.EventArgs.Empty);
    Xunit.Assert.Equal(2, exits);
  }

  [Xunit.Fact]
  public void FailedStartIsUndoneAndReported() {
    // The per-domain exit list is saved here and restored in finally, because
    // _initatexit_app_domain below replaces it with a new list.
    System.IntPtr *begin = Module1.__onexitbegin_app_domain;
    System.IntPtr *end = Module1.__onexitend_app_domain;
    uint size = Module1.__exit_list_size_app_domain;
    CrtImplementationDetails.LanguageSupport languageSupport;
    Module1.ConstructLanguageSupport(&languageSupport);
    try {
      int domains = Module1.domainCount;
      System.Exception original = new System.Exception("start");
      exits = 0;
      // Imitates a started domain: a raised count and a fresh exit list with one entry, so that
      // CleanupOnFailure has something to undo.
      System.Threading.Interlocked.Increment(ref Module1.domainCount);
      Module1._initatexit_app_domain();
      Module1._atexit_m_appdomain(&CountExit);
      // With no failing exit, cleanup returns normally after running CountExit once and lowering
      // the count to its old value.
      Module1.CleanupOnFailure(&languageSupport, original);
      Xunit.Assert.Equal(domains, Module1.domainCount);
      Xunit.Assert.Equal(1, exits);

      System.Threading.Interlocked.Increment(ref Module1.domainCount);
      Module1._initatexit_app_domain();
      Module1._atexit_m_appdomain(&ThrowingExit);
      ModuleLoadException thrown = null;
      try {
        // When an exit throws, the ModuleLoadException carries the start error as InnerException
        // and the cleanup error as NestedException.
        Module1.CleanupOnFailure(&languageSupport, original);
      } catch (ModuleLoadException ex) {
        thrown = ex;
      }
      Xunit.Assert.Same(original, thrown.InnerException);
      Xunit.Assert.Equal("cleanup", thrown.NestedException.Message);
      Xunit.Assert.Equal(domains, Module1.domainCount);

      // The second message replaces the first, so the thrown exception reports the last step that
      // was set.
      Module1.SetHandleMessage((gcroot *)&languageSupport, "first step");
      Module1.SetHandleMessage((gcroot *)&languageSupport, "last step");
      try {
        Module1.ThrowModuleLoadException(Module1.GetHandleMessage((gcroot *)&languageSupport), original);
      } catch (ModuleLoadException ex) {
        thrown = ex;
      }
      Xunit.Assert.Equal("last step", thrown.Message);
      Xunit.Assert.Same(original, thrown.InnerException);
    } finally {
      Module1.DestroyLanguageSupport(&languageSupport);
      Module1.__onexitbegin_app_domain = begin;
      Module1.__onexitend_app_domain = end;
      Module1.__exit_list_size_app_domain = size;
    }
  }

  [Xunit.Fact]
  public void ResolvesThisModulesTokensAndIsSafeWithReasonsUnset() {
    // The metadata token of a method in this module is passed where a function pointer goes, and
    // comes back as that method's callable entry point.
    int token = typeof(Module1).GetMethod("HasPerProcess", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).MetadataToken;
    delegate*<void*> entry = Module1.ResolveFunctionPointer((delegate*<void*>)(void *)token);
    Xunit.Assert.True(((delegate*<bool>)entry)());
    Xunit.Assert.True(Module1.IsSafeForManagedCode());
  }
}
