using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The message shown after a backup when its box is ticked; the failure paths fill messageLabel in red.
/// </summary>
public sealed class MessageForm : Form
{
    public Label messageLabel;

    public MessageForm()
    {
        messageLabel = new Label();
        messageLabel.Dock = DockStyle.Fill;
        messageLabel.TextAlign = ContentAlignment.MiddleCenter;
        Controls.Add(messageLabel);
        ClientSize = new Size(320, 120);
        StartPosition = FormStartPosition.CenterScreen;
        TopMost = true;
    }
}
