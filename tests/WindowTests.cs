/// <summary>
/// Drives the candidate, composition, notify and status windows through Module1's calls, and checks
/// the forms taken from each form assembly: their text, visibility, position and layout. Each
/// window test sets content, shows, moves, clears and hides its window, and some end by disposing
/// it. The status test also checks that the form's folder properties match the folders built from
/// TestEnvironment. The last test checks that the widget demo returns once its form is closed.
/// </summary>
[Xunit.Collection("module")]
public unsafe class WindowTests {
  private readonly TestEnvironment environment;

  public WindowTests(TestEnvironment environment) {
    this.environment = environment;
  }

  [Xunit.Fact]
  public void CandidateWindow() {
    std.wstring text;
    Module1._ClearCandPage();
    // Space-separated candidates become one list entry each, as the next assertion expects.
    Module1._SetCandString(std.wstring.Assign(&text, "你 妳 擬 尼"));
    System.Windows.Forms.Form form = (System.Windows.Forms.Form)CandFormAssembly.CandidateForm();
    System.Windows.Forms.ListBox list = (System.Windows.Forms.ListBox)form.Controls[0];
    Xunit.Assert.Equal(new object[] { "你", "妳", "擬", "尼" }, System.Linq.Enumerable.Cast<object>(list.Items));
    Module1._ShowCandPage();
    Xunit.Assert.True(form.Visible);
    Module1._MoveCandPage(30, 40);
    Xunit.Assert.Equal(new System.Drawing.Point(30, 40), form.DesktopLocation);
    System.Drawing.Size column = form.Size;
    // The first expand switches the list to multiple columns, making the form wider and shorter;
    // the second expand restores the single-column size saved in column.
    Module1._ExpandCandi();
    Xunit.Assert.True(list.MultiColumn && form.Height < column.Height && form.Width > column.Width);
    Module1._ExpandCandi();
    Xunit.Assert.Equal(column, form.Size);
    Module1._ClearCandPage();
    Xunit.Assert.Empty(list.Items);
    Module1._HideCandPage();
    Xunit.Assert.False(form.Visible);
    // Unlike hiding, ending disposes the form.
    Module1._EndCandPage();
    Xunit.Assert.True(form.IsDisposed);
  }

  [Xunit.Fact]
  public void CompositionWindow() {
    std.wstring text;
    Module1._ClearCompPage();
    Module1._SetCompString(std.wstring.Assign(&text, "你好嗎"));
    // Positions are set in characters and read back in pixels, so position 2 reads further right
    // than position 1.
    Module1._SetCompCaretPosX(1);
    int first = Module1._GetCaretPosX();
    Module1._SetCompCaretPosX(2);
    Xunit.Assert.True(first > 0 && Module1._GetCaretPosX() > first);
    Module1._SetCompCaretPosX(3);
    int end = Module1._GetCaretPosX();
    // 9 is past the three characters of 你好嗎, and the caret stays at the end position read for 3.
    Module1._SetCompCaretPosX(9);
    Xunit.Assert.Equal(end, Module1._GetCaretPosX());
    Xunit.Assert.True(Module1._GetHeight() > 0);
    Module1._SetCompMarkFrom(0);
    Module1._SetCompMarkTo(2);
    System.Windows.Forms.Form form = (System.Windows.Forms.Form)CompFormAssembly.CompForm();
    Module1._MoveCompPage(10, 20);
    Module1._ShowCompPage();
    Xunit.Assert.True(form.Visible);
    Xunit.Assert.Equal(new System.Drawing.Point(10, 20), form.DesktopLocation);
    using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(form.Width, form.Height)) {
      form.DrawToBitmap(picture, new System.Drawing.Rectangle(System.Drawing.Point.Empty, form.Size));
      // first / 2 falls inside the first character, which the 0 to 2 mark covers; end - 2 falls in
      // the third, unmarked character.
      Xunit.Assert.Equal(System.Drawing.SystemColors.Highlight.ToArgb(), picture.GetPixel(first / 2, 1).ToArgb());
      Xunit.Assert.NotEqual(System.Drawing.SystemColors.Highlight.ToArgb(), picture.GetPixel(end - 2, 1).ToArgb());
    }
    Module1._ClearCompPage();
    // Clearing the text puts the caret back at 0.
    Xunit.Assert.Equal(0, Module1._GetCaretPosX());
    Module1._HideCompPage();
    Xunit.Assert.False(form.Visible);
  }

  [Xunit.Fact]
  public void NotifyWindow() {
    std.wstring text;
    Module1._SetNotifyString(std.wstring.Assign(&text, "已切換到倉頡"));
    System.Windows.Forms.Form form = (System.Windows.Forms.Form)NotifyFormAssembly.NotifyForm();
    Xunit.Assert.Equal("已切換到倉頡", form.Controls[0].Text);
    Module1._ShowNotifyPage();
    Xunit.Assert.True(form.Visible);
    Module1.UIMoveNotifyWindow(50, 60);
    Xunit.Assert.Equal(new System.Drawing.Point(50, 60), form.DesktopLocation);
    Module1._ClearNotifyPage();
    Xunit.Assert.Equal("", form.Controls[0].Text);
    Module1._HideNotifyPage();
    Xunit.Assert.False(form.Visible);
    Module1._EndNotifyPage();
    Xunit.Assert.True(form.IsDisposed);
  }

  [Xunit.Fact]
  public void StatusWindow() {
    std.wstring text;
    // Clearing first leaves the menu with exactly the three entries added below, in that order.
    Module1._ClearStatusMenuModString();
    foreach (string module in new[] { "倉頡", "注音", "行列" }) {
      Module1._SetStatusMenuModString(std.wstring.Assign(&text, module));
    }
    System.Windows.Forms.Form form = (System.Windows.Forms.Form)StatusFormAssembly.StatusForm();
    System.Windows.Forms.Control.ControlCollection labels = form.Controls[0].Controls;
    System.Windows.Forms.ContextMenuStrip menu = labels[0].ContextMenuStrip;
    // No entry has been picked yet, so the index is -1; clicking the second item makes it 1.
    Xunit.Assert.Equal(-1, Module1._GetStatusSelectedModuleIndex());
    menu.Items[1].PerformClick();
    Xunit.Assert.Equal(1, Module1._GetStatusSelectedModuleIndex());
    Module1._SetStatusModString(std.wstring.Assign(&text, "注音"));
    Xunit.Assert.Equal("注音", labels[0].Text);
    // Labels 1 and 2 show Chinese or English and traditional or simplified: true, true gives 中繁
    // and false, false gives 英簡.
    Module1._SetStatusChiEng(true);
    Module1._SetStatusSimpifiedOrTraditional(true);
    Xunit.Assert.Equal("中繁", labels[1].Text + labels[2].Text);
    Module1._SetStatusChiEng(false);
    Module1._SetStatusSimpifiedOrTraditional(false);
    Xunit.Assert.Equal("英簡", labels[1].Text + labels[2].Text);
    // After this call, the form's BaseDir, UserDir and ModuleDir equal the folders built from
    // WINDIR and XDG_CONFIG_HOME.
    Module1._SetUserDir();
    string separator = System.IO.Path.DirectorySeparatorChar.ToString();
    string baseDir = environment.WindowsDir + separator + Module1.ProgramFolder + separator;
    System.Type type = StatusFormAssembly.StatusType();
    Xunit.Assert.Equal(baseDir, type.GetProperty("BaseDir").GetValue(form));
    Xunit.Assert.Equal(environment.ConfigHome + separator + Module1.ProgramFolder + separator, type.GetProperty("UserDir").GetValue(form));
    Xunit.Assert.Equal(baseDir + "Modules" + separator, type.GetProperty("ModuleDir").GetValue(form));
    Module1._MoveStatusPage(5, 300);
    Module1._ShowStatusPage();
    Xunit.Assert.True(form.Visible);
    Xunit.Assert.Equal(new System.Drawing.Point(5, 300), form.DesktopLocation);
    // Clearing the module strings also empties the menu that is already open.
    Module1._ClearStatusMenuModString();
    Xunit.Assert.Empty(menu.Items);
    Module1._HideStatusPage();
    Xunit.Assert.False(form.Visible);
  }

  [Xunit.Fact]
  public void WidgetDemoReturnsOnceClosed() {
    System.Windows.Forms.Form shown = null;
    // CSharpWidgetDemo returns only once its demo form is closed, so this timer finds that form
    // among the open forms while the demo runs and clicks its accept button; shown proves the form
    // appeared.
    using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer()) {
      timer.Interval = 100;
      timer.Tick += delegate {
        foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms) {
          if (form.GetType().FullName == "CSharpFormLibrary.DemoForm") {
            shown = form;
            form.AcceptButton.PerformClick();
          }
        }
      };
      timer.Start();
      Module1.CSharpWidgetDemo();
    }
    Xunit.Assert.NotNull(shown);
  }
}
