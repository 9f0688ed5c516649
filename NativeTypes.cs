using System;
using System.Runtime.InteropServices;

/// <summary>
/// BITMAPINFOHEADER, the header at the start of a DIB.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal sealed class ImageHeader
{
	/// <summary>
	/// Size of this header in bytes. Nine ints and two shorts make 40, and Pack = 2 adds no padding
	/// because the two shorts sit next to each other.
	/// </summary>
	public int biSize;

	public int biWidth;

	/// <summary>
	/// In a DIB, a positive height means the rows are stored bottom-up and a negative one means
	/// top-down.
	/// </summary>
	public int biHeight;

	public short biPlanes;

	public short biBitCount;

	public int biCompression;

	public int biSizeImage;

	public int biXPelsPerMeter;

	public int biYPelsPerMeter;

	public int biClrUsed;

	public int biClrImportant;
}

internal enum PixelFormatCode : short
{
}

internal sealed class NativeMemory
{
	[DllImport("kernel32.dll", EntryPoint = "GlobalAlloc", ExactSpelling = true)] internal static extern IntPtr GlobalAlloc(int flags, int size);
	[DllImport("kernel32.dll", EntryPoint = "GlobalLock", ExactSpelling = true)] internal static extern IntPtr GlobalLock(IntPtr handle);
	[DllImport("kernel32.dll", EntryPoint = "GlobalUnlock", ExactSpelling = true)] internal static extern bool GlobalUnlock(IntPtr handle);
	[DllImport("kernel32.dll", EntryPoint = "GlobalFree", ExactSpelling = true)] internal static extern IntPtr GlobalFree(IntPtr handle);
}
