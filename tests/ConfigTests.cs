/// <summary>
/// Checks that the loader singleton is made once, with a config whose base, module and user folders
/// come from the WINDIR and XDG_CONFIG_HOME set by the shared TestEnvironment, and that a logic
/// error gives back the message stored in it.
/// </summary>
[Xunit.Collection("module")]
public unsafe class ConfigTests {
  private readonly TestEnvironment environment;

  public ConfigTests(TestEnvironment environment) {
    this.environment = environment;
  }

  [Xunit.Fact]
  public void LoaderIsMadeOnceWithTheConfigsFoldersAndOneDictionary() {
    AVLoader *loader = Module1.GetLoaderInstance();
    Xunit.Assert.True(loader == Module1.GetLoaderInstance());
    // The loader's first pointer-sized field holds its config.
    AVConfig *config = *(AVConfig **)loader;
    string separator = System.IO.Path.DirectorySeparatorChar.ToString();
    string baseDir = environment.WindowsDir + separator + Module1.ProgramFolder + separator;
    string userDir = environment.ConfigHome + separator + Module1.ProgramFolder + separator;
    Xunit.Assert.Equal(baseDir, new string(Module1.GetBaseDir(config)));
    Xunit.Assert.Equal(baseDir + "Modules" + separator, new string(Module1.GetModuleDir(config)));
    Xunit.Assert.Equal(userDir, new string(Module1.GetUserDir(config)));
    Xunit.Assert.True(System.IO.Directory.Exists(userDir));

    AVDictionary *dictionary = ((AVDictionary **)loader)[1];
    // A second request with a different path still returns the loader's dictionary, whose leading
    // string keeps the user folder.
    Xunit.Assert.True(dictionary == Module1.GetDictionaryInstance((sbyte *)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi("/elsewhere/")));
    Xunit.Assert.Equal(userDir, new string(Module1.c_str((std.@string *)dictionary)));
  }

  [Xunit.Fact]
  public void LogicErrorGivesItsMessage() {
    std.logic_error error;
    // The message string is written 12 bytes in, just past the size of the exception base.
    std.@string.Assign((std.@string *)((byte *)&error + 12), "no such module");
    Xunit.Assert.Equal("no such module", new string(Module1.GetLogicErrorMessage(&error)));
  }
}
