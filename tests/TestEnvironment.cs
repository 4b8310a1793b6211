[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Points WINDIR and XDG_CONFIG_HOME at temporary folders before any test runs, with the form
/// library in the program folder under WINDIR, where the module looks for it.
/// </summary>
public class TestEnvironment : System.IDisposable {
  public readonly string Root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "OVIMEUI.Tests." + System.Guid.NewGuid().ToString("N"));
  public readonly string WindowsDir;
  public readonly string ConfigHome;

  public TestEnvironment() {
    WindowsDir = System.IO.Path.Combine(Root, "windows");
    ConfigHome = System.IO.Path.Combine(Root, "config");
    string programDir = System.IO.Path.Combine(WindowsDir, Module1.ProgramFolder);
    System.IO.Directory.CreateDirectory(programDir);
    System.IO.File.Copy(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "CSharpFormLibrary.dll"), System.IO.Path.Combine(programDir, "CSharpFormLibrary.dll"));
    System.Environment.SetEnvironmentVariable("WINDIR", WindowsDir);
    System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigHome);
  }

  public void Dispose() {
    System.IO.Directory.Delete(Root, true);
  }
}

[Xunit.CollectionDefinition("module")]
public class ModuleCollection : Xunit.ICollectionFixture<TestEnvironment> {
}
