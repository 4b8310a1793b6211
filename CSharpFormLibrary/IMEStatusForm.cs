namespace CSharpFormLibrary {
  /// <summary>
  /// The current module's name, which opens the menu of modules when clicked, and whether the input
  /// is Chinese or English and traditional or simplified.
  /// </summary>
  public class IMEStatusForm : IMEForm {
    private readonly System.Windows.Forms.Label module = new System.Windows.Forms.Label();
    private readonly System.Windows.Forms.Label chiEng = new System.Windows.Forms.Label();
    private readonly System.Windows.Forms.Label simplifiedOrTraditional = new System.Windows.Forms.Label();
    private readonly System.Windows.Forms.ContextMenuStrip menu = new System.Windows.Forms.ContextMenuStrip();
    private int selectedModuleIndex = -1;

    /// <summary>
    /// The folders SetDir was given.
    /// </summary>
    public string BaseDir { get; private set; }
    public string UserDir { get; private set; }
    public string ModuleDir { get; private set; }

    public IMEStatusForm() {
      System.Windows.Forms.FlowLayoutPanel panel = new System.Windows.Forms.FlowLayoutPanel();
      panel.AutoSize = true;
      panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      foreach (System.Windows.Forms.Label label in new[] { module, chiEng, simplifiedOrTraditional }) {
        label.AutoSize = true;
        panel.Controls.Add(label);
      }
      module.ContextMenuStrip = menu;
      module.Click += delegate { menu.Show(module, 0, module.Height); };
      panel.SizeChanged += delegate { ClientSize = panel.Size; };
      Controls.Add(panel);
    }

    public void SetModString(string name) {
      module.Text = name;
    }

    public void SetChiEng(bool inChinese) {
      chiEng.Text = inChinese ? "中" : "英";
    }

    public void SetSimpifiedOrTraditional(bool isTraditional) {
      simplifiedOrTraditional.Text = isTraditional ? "繁" : "簡";
    }

    public void ClearMenuModString() {
      menu.Items.Clear();
    }

    /// <summary>
    /// Adds a module to the menu; choosing it makes GetSelectedModuleIndex return its place there.
    /// </summary>
    public void SetMenuModString(string name) {
      int index = menu.Items.Count;
      menu.Items.Add(name, null, delegate { selectedModuleIndex = index; });
    }

    public int GetSelectedModuleIndex() {
      return selectedModuleIndex;
    }

    public void SetDir(string baseDir, string userDir, string moduleDir) {
      BaseDir = baseDir;
      UserDir = userDir;
      ModuleDir = moduleDir;
    }
  }
}
