namespace CSharpFormLibrary {
  /// <summary>
  /// The widget demo: a line of text and a button that closes the dialog.
  /// </summary>
  public class DemoForm : System.Windows.Forms.Form {
    public DemoForm() {
      Text = "CSharpFormLibrary";
      System.Windows.Forms.Label label = new System.Windows.Forms.Label();
      label.Text = "The form library is loaded.";
      label.AutoSize = true;
      label.Location = new System.Drawing.Point(12, 12);
      System.Windows.Forms.Button close = new System.Windows.Forms.Button();
      close.Text = "OK";
      close.DialogResult = System.Windows.Forms.DialogResult.OK;
      close.Location = new System.Drawing.Point(12, 40);
      Controls.Add(label);
      Controls.Add(close);
      AcceptButton = close;
      ClientSize = new System.Drawing.Size(220, 76);
    }
  }
}
