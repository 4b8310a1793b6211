namespace CSharpFormLibrary {
  /// <summary>
  /// The text being composed, with its caret and its marked range [from, to) drawn highlighted. A
  /// caret or mark past the text's end counts as its end.
  /// </summary>
  public class IMECompForm : IMEForm {
    private const System.Windows.Forms.TextFormatFlags Flags = System.Windows.Forms.TextFormatFlags.NoPadding;
    private string text = "";
    private int caret;
    private int markFrom;
    private int markTo;

    public IMECompForm() {
      BackColor = System.Drawing.SystemColors.Window;
      Fit();
    }

    public void SetString(string composition) {
      text = composition;
      Fit();
    }

    public void SetCaretPosX(int position) {
      caret = position;
      Invalidate();
    }

    public void SetMarkFrom(int position) {
      markFrom = position;
      Invalidate();
    }

    public void SetMarkTo(int position) {
      markTo = position;
      Invalidate();
    }

    public void Clear() {
      text = "";
      caret = 0;
      markFrom = 0;
      markTo = 0;
      Fit();
    }

    /// <summary>
    /// The caret's x in pixels: the width of the text before it.
    /// </summary>
    public int GetCaretPosX() {
      return X(caret);
    }

    public int GetHeight() {
      return Height;
    }

    private int X(int position) {
      string before = text.Substring(0, System.Math.Min(position, text.Length));
      return before.Length == 0 ? 0 : System.Windows.Forms.TextRenderer.MeasureText(before, Font, System.Drawing.Size.Empty, Flags).Width;
    }

    private void Fit() {
      ClientSize = new System.Drawing.Size(X(text.Length) + 4, Font.Height + 4);
      Invalidate();
    }

    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
      int from = X(markFrom);
      int to = X(markTo);
      if (to > from) {
        e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Highlight, from, 0, to - from, ClientSize.Height);
      }
      System.Windows.Forms.TextRenderer.DrawText(e.Graphics, text, Font, new System.Drawing.Point(0, 2), ForeColor, Flags);
      int caretX = GetCaretPosX();
      e.Graphics.DrawLine(System.Drawing.SystemPens.WindowText, caretX, 0, caretX, ClientSize.Height);
    }
  }
}
