/// <summary>
/// The form library that the four form classes below drive, loaded once from the config's base dir,
/// and what each class keeps of its form: the form, created once, its type, and each method, looked
/// up once by name.
/// </summary>
internal class FormAssembly {
  /// <summary>
  /// Shared by every FormAssembly, so all four forms come from one assembly; it stays null until
  /// Library first succeeds.
  /// </summary>
  internal static System.Reflection.Assembly library;
  internal readonly string typeName;
  /// <summary>
  /// Made by the first Form call and reused after that; Type and Method both call Form, so either
  /// one builds it.
  /// </summary>
  internal object form;
  /// <summary>
  /// MethodInfo by name; a name that GetMethod does not find is stored as null and looked up again
  /// on its next use.
  /// </summary>
  internal readonly System.Collections.Hashtable methods = new System.Collections.Hashtable();

  internal FormAssembly(string typeName) {
    this.typeName = typeName;
  }

  internal static unsafe System.Reflection.Assembly Library() {
    if (library == null) {
      // A temporary config, made only to read the base dir: the string is copied out before
      // DestroyConfig and delete free it.
      AVConfig *config = Module1.NewConfig();
      string baseDir = new string(Module1.GetBaseDir(config));
      Module1.DestroyConfig(config);
      Module1.delete(config);
      // The base dir ends in a separator, as ConstructConfig builds it, so the file name joins
      // directly. If LoadFile throws, library stays null and the next call tries again.
      library = System.Reflection.Assembly.LoadFile(baseDir + "CSharpFormLibrary.dll");
    }
    return library;
  }

  internal object Form() {
    if (form == null) {
      // The true makes the name match ignore case; when no type matches, CreateInstance returns
      // null, form stays null and the next call tries again.
      form = Library().CreateInstance(typeName, true);
    }
    return form;
  }

  internal System.Type Type() {
    return Form().GetType();
  }

  internal System.Reflection.MethodInfo Method(string name) {
    System.Reflection.MethodInfo method = (System.Reflection.MethodInfo)methods[name];
    if (method == null) {
      // Public methods of the form's type, inherited ones included, which is how
      // SetDesktopLocation and Hide from Form and ShowNoActive from IMEForm are found.
      method = Type().GetMethod(name);
      methods[name] = method;
    }
    return method;
  }
}

/// <summary>
/// Each of these four classes wraps one static FormAssembly, so a domain has one form of each kind;
/// the accessors return cached MethodInfo objects to invoke on that form.
/// </summary>
internal static class CandFormAssembly {
  internal static System.Collections.ArrayList argCollection = new System.Collections.ArrayList();
  internal static readonly FormAssembly form = new FormAssembly("CSharpFormLibrary.IMECandidateForm");

  /// <summary>
  /// The same assembly that NotifyFormAssembly.Instance returns.
  /// </summary>
  internal static System.Reflection.Assembly Instance() {
    return FormAssembly.Library();
  }

  internal static object CandidateForm() {
    return form.Form();
  }

  internal static System.Reflection.MethodInfo CandiSetString() {
    return form.Method("SetString");
  }

  internal static System.Reflection.MethodInfo CandiShowNoActive() {
    return form.Method("ShowNoActive");
  }

  internal static System.Reflection.MethodInfo CandiMove() {
    // SetDesktopLocation takes x and y in desktop coordinates.
    return form.Method("SetDesktopLocation");
  }

  internal static System.Reflection.MethodInfo CandiHide() {
    return form.Method("Hide");
  }

  internal static System.Reflection.MethodInfo CandiClear() {
    return form.Method("Clear");
  }

  internal static System.Reflection.MethodInfo ExpandCandi() {
    // Expand toggles between one column and a near-square grid.
    return form.Method("Expand");
  }
}

internal static class CompFormAssembly {
  internal static System.Collections.ArrayList argCollection = new System.Collections.ArrayList();
  internal static readonly FormAssembly form = new FormAssembly("CSharpFormLibrary.IMECompForm");

  internal static object CompForm() {
    return form.Form();
  }

  internal static System.Type CompType() {
    return form.Type();
  }

  internal static System.Reflection.MethodInfo CompSetString() {
    return form.Method("SetString");
  }

  internal static System.Reflection.MethodInfo CompCaretPosX() {
    return form.Method("SetCaretPosX");
  }

  internal static System.Reflection.MethodInfo CompMarkFrom() {
    return form.Method("SetMarkFrom");
  }

  /// <summary>
  /// The mark is [from, to); the form highlights it only when to lies right of from.
  /// </summary>
  internal static System.Reflection.MethodInfo CompMarkTo() {
    return form.Method("SetMarkTo");
  }

  internal static System.Reflection.MethodInfo CompShowNoActive() {
    return form.Method("ShowNoActive");
  }

  internal static System.Reflection.MethodInfo CompMove() {
    return form.Method("SetDesktopLocation");
  }

  internal static System.Reflection.MethodInfo CompHide() {
    return form.Method("Hide");
  }

  internal static System.Reflection.MethodInfo CompClear() {
    return form.Method("Clear");
  }
}

internal static class NotifyFormAssembly {
  internal static System.Collections.ArrayList argCollection = new System.Collections.ArrayList();
  internal static readonly FormAssembly form = new FormAssembly("CSharpFormLibrary.IMENotifyForm");

  internal static System.Reflection.Assembly Instance() {
    return FormAssembly.Library();
  }

  internal static object NotifyForm() {
    return form.Form();
  }

  internal static System.Reflection.MethodInfo NotifySetString() {
    return form.Method("SetString");
  }

  internal static System.Reflection.MethodInfo NotifyShowNoActive() {
    return form.Method("ShowNoActive");
  }

  internal static System.Reflection.MethodInfo NotifyMove() {
    return form.Method("SetDesktopLocation");
  }

  internal static System.Reflection.MethodInfo NotifyHide() {
    return form.Method("Hide");
  }

  internal static System.Reflection.MethodInfo NotifyClear() {
    return form.Method("Clear");
  }
}

internal static class StatusFormAssembly {
  internal static System.Collections.ArrayList argCollection = new System.Collections.ArrayList();
  internal static readonly FormAssembly form = new FormAssembly("CSharpFormLibrary.IMEStatusForm");

  internal static object StatusForm() {
    return form.Form();
  }

  internal static System.Type StatusType() {
    return form.Type();
  }

  internal static System.Reflection.MethodInfo StatusShowNoActive() {
    return form.Method("ShowNoActive");
  }

  internal static System.Reflection.MethodInfo StatusMove() {
    return form.Method("SetDesktopLocation");
  }

  internal static System.Reflection.MethodInfo StatusSetChiEng() {
    return form.Method("SetChiEng");
  }

  internal static System.Reflection.MethodInfo StatusSetSimpifiedOrTraditional() {
    return form.Method("SetSimpifiedOrTraditional");
  }

  internal static System.Reflection.MethodInfo StatusSetModString() {
    return form.Method("SetModString");
  }

  internal static System.Reflection.MethodInfo StatusClearMenuModString() {
    // Clearing first makes the entries that SetMenuModString adds next count from index 0.
    return form.Method("ClearMenuModString");
  }

  internal static System.Reflection.MethodInfo StatusSetMenuModString() {
    // Appends; an entry's index is the menu's item count when it was added.
    return form.Method("SetMenuModString");
  }

  internal static System.Reflection.MethodInfo StatusHide() {
    return form.Method("Hide");
  }

  internal static System.Reflection.MethodInfo StatusSetDir() {
    // SetDir takes the base, user and module dirs in that order and keeps them in BaseDir, UserDir
    // and ModuleDir.
    return form.Method("SetDir");
  }
}
