using System;
using System.Windows.Forms;

internal static class Program
{
	/// <summary>
	/// With one argument, a .bmp file, the camera window shows the picture that the camera hands
	/// over; with none, the backup tool starts.
	/// </summary>
	[STAThread]
	private static void Main(string[] args)
	{
		if (args.Length == 1)
		{
			Application.Run(new ImageViewerForm(TwainCamera.Acquire(args[0])));
		}
		else
		{
			Application.Run(new SqlBackupForm());
		}
	}
}
