using System;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Stand-in for the TWAIN camera, a device that can't be had here. It reads a .bmp file and hands
/// over its DIB (the file less its 14-byte file header) in a global memory block, as the device
/// does; the camera window takes the handle over and frees it.
/// </summary>
internal static class TwainCamera
{
	public static IntPtr Acquire(string bmpPath)
	{
		byte[] file = File.ReadAllBytes(bmpPath);
		IntPtr handle = NativeMemory.GlobalAlloc(66, file.Length - 14);
		Marshal.Copy(file, 14, NativeMemory.GlobalLock(handle), file.Length - 14);
		NativeMemory.GlobalUnlock(handle);
		return handle;
	}
}
