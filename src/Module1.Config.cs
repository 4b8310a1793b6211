/// <summary>
/// The constructors of the config, the dictionary and the loader, and the two instances that
/// GetDictionaryInstance and GetLoaderInstance keep.
/// </summary>
internal partial class Module1 {
  internal static unsafe AVDictionary *dictionaryInstance;
  internal static unsafe AVLoader *loaderInstance;
  /// <summary>
  /// The folder of the module's files, under the Windows directory and under the user's
  /// application data, as CSharpWidgetDemo's path named it.
  /// </summary>
  internal const string ProgramFolder = "OpenVanilla";

  /// <summary>
  /// The config's constructor. The Windows directory comes from WINDIR, which Windows sets as well.
  /// The user dir is created when it does not exist.
  /// </summary>
  internal static unsafe AVConfig *ConstructConfig(AVConfig *config) {
    string separator = System.IO.Path.DirectorySeparatorChar.ToString();
    string baseDir = System.Environment.GetEnvironmentVariable("WINDIR") + separator + ProgramFolder + separator;
    string userDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + separator + ProgramFolder + separator;
    System.IO.Directory.CreateDirectory(userDir);
    std.@string.Assign((std.@string *)config, baseDir);
    std.@string.Assign((std.@string *)((byte *)config + 28), baseDir + "Modules" + separator);
    std.@string.Assign((std.@string *)((byte *)config + 56), userDir);
    return config;
  }

  /// <summary>
  /// The config's destructor: destroys its three strings.
  /// </summary>
  internal static unsafe void DestroyConfig(AVConfig *config) {
    DestroyString((std.@string *)config);
    DestroyString((std.@string *)((byte *)config + 28));
    DestroyString((std.@string *)((byte *)config + 56));
  }

  /// <summary>
  /// Makes a config as _SetUserDir does: the memory is freed when the constructor throws.
  /// </summary>
  internal static unsafe AVConfig *NewConfig() {
    AVConfig *memory = (AVConfig *)@new(84u);
    try {
      return memory != null ? ConstructConfig(memory) : null;
    } catch {
      delete(memory);
      throw;
    }
  }

  /// <summary>
  /// The dictionary's constructor: its path as a std::string at its start, and the flag of
  /// SetDictionaryFlag cleared.
  /// </summary>
  internal static unsafe AVDictionary *ConstructDictionary(AVDictionary *dictionary, System.SByte *path) {
    std.@string.Assign((std.@string *)dictionary, new string(path));
    SetDictionaryFlag(dictionary, false);
    return dictionary;
  }

  /// <summary>
  /// The loader's constructor: its own config, then the dictionary of that config's user dir, are
  /// its first two pointers.
  /// </summary>
  internal static unsafe AVLoader *ConstructLoader(AVLoader *loader) {
    AVConfig *config = NewConfig();
    ((void **)loader)[0] = config;
    ((void **)loader)[1] = GetDictionaryInstance(GetUserDir(config));
    return loader;
  }
}
