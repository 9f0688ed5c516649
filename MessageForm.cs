using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The message shown after a backup when its box is ticked; the failure paths fill el in red.
/// </summary>
public sealed class MessageForm : Form
{
    public Label el;

    public MessageForm()
    {
        el = new Label();
        el.Dock = DockStyle.Fill;
        el.TextAlign = ContentAlignment.MiddleCenter;
        Controls.Add(el);
        ClientSize = new Size(320, 120);
        StartPosition = FormStartPosition.CenterScreen;
        TopMost = true;
    }
}
