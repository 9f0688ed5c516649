using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The device connection dialog: shows the header of the image that the device handed over.
/// </summary>
internal sealed class SettingsDialog : Form
{
	public SettingsDialog(ImageHeader header)
	{
		Label headerLabel = new Label();
		headerLabel.Location = new Point(12, 12);
		headerLabel.Size = new Size(260, 80);
		// The raw header values are shown as they are. "\n" splits the label into four lines, and
		// a negative height keeps its sign.
		headerLabel.Text = "Width: " + header.biWidth + "\nHeight: " + header.biHeight + "\nBits per pixel: " + header.biBitCount + "\nImage size: " + header.biSizeImage + " bytes";
		Button okButton = new Button();
		okButton.Location = new Point(197, 100);
		okButton.Text = "OK";
		// Under ShowDialog, clicking OK closes the dialog and returns OK. AcceptButton lets Enter
		// do the same.
		okButton.DialogResult = DialogResult.OK;
		Controls.Add(headerLabel);
		Controls.Add(okButton);
		AcceptButton = okButton;
		ClientSize = new Size(284, 135);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = "ارتباط با دستگاه پردازشگر";
	}
}
