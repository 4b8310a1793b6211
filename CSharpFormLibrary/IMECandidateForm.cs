namespace CSharpFormLibrary {
  /// <summary>
  /// The candidates, one list entry each, in one column or, expanded, in several.
  /// </summary>
  public class IMECandidateForm : IMEForm {
    private readonly System.Windows.Forms.ListBox list = new System.Windows.Forms.ListBox();

    public IMECandidateForm() {
      list.Dock = System.Windows.Forms.DockStyle.Fill;
      list.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      list.IntegralHeight = false;
      Controls.Add(list);
    }

    /// <summary>
    /// The candidates are separated by spaces.
    /// </summary>
    public void SetString(string candidates) {
      list.Items.Clear();
      list.Items.AddRange(candidates.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries));
      Fit();
    }

    public void Clear() {
      list.Items.Clear();
      Fit();
    }

    public void Expand() {
      list.MultiColumn = !list.MultiColumn;
      Fit();
    }

    /// <summary>
    /// One column holds every entry; expanded, the entries fill a square of columns.
    /// </summary>
    private void Fit() {
      int width = 0;
      foreach (object item in list.Items) {
        width = System.Math.Max(width, System.Windows.Forms.TextRenderer.MeasureText(item.ToString(), list.Font).Width);
      }
      int count = System.Math.Max(1, list.Items.Count);
      int rows = list.MultiColumn ? (int)System.Math.Ceiling(System.Math.Sqrt(count)) : count;
      int columns = (count + rows - 1) / rows;
      list.ColumnWidth = width + 8;
      ClientSize = new System.Drawing.Size(columns * list.ColumnWidth + 2, rows * list.ItemHeight + 4);
    }
  }
}
