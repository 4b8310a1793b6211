// Stand-in for the native input method that loads OVIMEUI and drives its windows: it calls the
// module's functions in the order an input method does while the user types, then exits.
internal static class ImeHost {
  [System.STAThread]
  internal static unsafe int Main(string[] args) {
    // A lone --demo argument opens the widget demo and exits with 0 without building the loader.
    if (args.Length == 1 && args[0] == "--demo") {
      Module1.CSharpWidgetDemo();
      return 0;
    }
    // The first five arguments are required and seconds defaults to 5; caret and seconds must
    // parse as integers or int.Parse throws.
    if (args.Length < 5) {
      System.Console.Error.WriteLine("usage: ImeHost.exe <composition> <caret> <candidates> <notify> <modules> [seconds]");
      System.Console.Error.WriteLine("       ImeHost.exe --demo");
      return 2;
    }
    int caret = int.Parse(args[1]);
    // Split keeps empty entries, so even an empty list yields one entry, and modules[0], the shown
    // module name, always exists.
    string[] modules = args[4].Split(',');
    int seconds = args.Length > 5 ? int.Parse(args[5]) : 5;
    // One buffer, refilled by each Assign before the call it is passed to.
    std.wstring text;

    // The loader makes the config, which it keeps first, and the dictionary.
    AVLoader *loader = Module1.GetLoaderInstance();
    // ConstructLoader stores the loader's config pointer as its first field, so one dereference
    // reads it.
    AVConfig *config = *(AVConfig **)loader;

    Module1._ClearStatusMenuModString();
    foreach (string module in modules) {
      Module1._SetStatusMenuModString(std.wstring.Assign(&text, module));
    }
    Module1._SetStatusModString(std.wstring.Assign(&text, modules[0]));
    Module1._SetStatusChiEng(true);
    Module1._SetStatusSimpifiedOrTraditional(true);
    Module1._SetUserDir();
    Module1._MoveStatusPage(20, 400);
    Module1._ShowStatusPage();

    Module1._ClearCompPage();
    Module1._SetCompString(std.wstring.Assign(&text, args[0]));
    // The highlight covers [0, caret) and the caret sits at its end: composition abc with caret 2
    // marks ab.
    Module1._SetCompMarkFrom(0);
    Module1._SetCompMarkTo(caret);
    Module1._SetCompCaretPosX(caret);
    Module1._MoveCompPage(100, 100);
    Module1._ShowCompPage();
    int caretX = Module1._GetCaretPosX();
    int height = Module1._GetHeight();

    Module1._ClearCandPage();
    Module1._SetCandString(std.wstring.Assign(&text, args[2]));
    // Places the candidates under the caret: caretX 30 and height 24 put them at 130,124.
    Module1._MoveCandPage(100 + caretX, 100 + height);
    Module1._ShowCandPage();

    Module1._SetNotifyString(std.wstring.Assign(&text, args[3]));
    Module1.UIMoveNotifyWindow(400, 100);
    Module1._ShowNotifyPage();

    System.Console.WriteLine("base dir: " + new string(Module1.GetBaseDir(config)));
    System.Console.WriteLine("module dir: " + new string(Module1.GetModuleDir(config)));
    System.Console.WriteLine("user dir: " + new string(Module1.GetUserDir(config)));
    System.Console.WriteLine("caret x: " + caretX);
    System.Console.WriteLine("composition height: " + height);
    System.Console.WriteLine("candidates at: " + (100 + caretX) + "," + (100 + height));
    System.Console.WriteLine("selected module: " + Module1._GetStatusSelectedModuleIndex());

    System.DateTime end = System.DateTime.Now.AddSeconds(seconds);
    // Nothing calls Application.Run here, so messages are pumped by hand every 20 ms until the
    // time runs out.
    while (System.DateTime.Now < end) {
      System.Windows.Forms.Application.DoEvents();
      System.Threading.Thread.Sleep(20);
    }
    Module1._HideStatusPage();
    Module1._HideCompPage();
    Module1._HideCandPage();
    Module1._HideNotifyPage();
    Module1._EndCandPage();
    Module1._EndNotifyPage();
    return 0;
  }
}
