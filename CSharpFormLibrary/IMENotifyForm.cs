/*
 * Shows a message in a padded, bordered label and, after each text change, resizes the borderless
 * window to the label's preferred size; Clear shrinks it to an empty frame.
 */
namespace CSharpFormLibrary {
  /// <summary>
  /// A one-line message.
  /// </summary>
  public class IMENotifyForm : IMEForm {
    private readonly System.Windows.Forms.Label message = new System.Windows.Forms.Label();

    public IMENotifyForm() {
      message.AutoSize = true;
      message.Padding = new System.Windows.Forms.Padding(4);
      message.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      Controls.Add(message);
      ClientSize = message.PreferredSize;
    }

    public void SetString(string text) {
      message.Text = text;
      ClientSize = message.PreferredSize;
    }

    public void Clear() {
      SetString("");
    }
  }
}
