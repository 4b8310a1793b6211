namespace CSharpFormLibrary {
  /// <summary>
  /// What the four input-method windows share: no border, above other windows, not in the taskbar,
  /// and shown without taking the focus from the window being typed in.
  /// </summary>
  public class IMEForm : System.Windows.Forms.Form {
    public IMEForm() {
      FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      TopMost = true;
      ShowInTaskbar = false;
      StartPosition = System.Windows.Forms.FormStartPosition.Manual;
    }

    protected override bool ShowWithoutActivation {
      get { return true; }
    }

    public void ShowNoActive() {
      Show();
    }

    public void DisposeForm() {
      Dispose();
    }
  }
}
