using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal static class ImagePathResolver
{
	/// <summary>
	/// Writes the image as a .bmp file named after name in the temp folder and returns its path.
	/// </summary>
	public static string WriteTempBitmap(string name, IntPtr dib, IntPtr bits)
	{
		string path = Path.Combine(Path.GetTempPath(), name + ".bmp");
		WriteBitmap(path, dib, bits);
		return path;
	}

	/// <summary>
	/// Writes BITMAPFILEHEADER, then the header and colour table (from dib up to bits), then the
	/// pixel bits, as they lie in memory.
	/// </summary>
	internal static void WriteBitmap(string path, IntPtr dib, IntPtr bits)
	{
		ImageHeader header = new ImageHeader();
		Marshal.PtrToStructure(dib, header);
		byte[] head = new byte[(long)bits - (long)dib];
		byte[] pixels = new byte[(((header.biWidth * header.biBitCount + 31) & ~31) >> 3) * Math.Abs(header.biHeight)];
		Marshal.Copy(dib, head, 0, head.Length);
		Marshal.Copy(bits, pixels, 0, pixels.Length);
		using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
		{
			writer.Write((short)0x4D42);
			writer.Write(14 + head.Length + pixels.Length);
			writer.Write(0);
			writer.Write(14 + head.Length);
			writer.Write(head);
			writer.Write(pixels);
		}
	}
}

internal static class ImageActions
{
	/// <summary>
	/// Offers name as the file name in a save dialog; on OK the image is written there as a .bmp file.
	/// </summary>
	public static void SaveAs(string name, IntPtr dib, IntPtr bits)
	{
		using (SaveFileDialog saveFileDialog = new SaveFileDialog())
		{
			saveFileDialog.FileName = name;
			saveFileDialog.DefaultExt = "bmp";
			saveFileDialog.Filter = "Bitmap (*.bmp)|*.bmp";
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				ImagePathResolver.WriteBitmap(saveFileDialog.FileName, dib, bits);
			}
		}
	}
}
