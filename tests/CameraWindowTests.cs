using System;
using System.Drawing;
using System.IO;
using System.Text;
using Xunit;

public class CameraWindowTests
{
    [Fact]
    public void PaintsThePictureWhereItLiesAndTheRestBlack()
    {
        using (ImageViewerForm form = new ImageViewerForm(TwainCamera.Acquire(TestFiles.WriteBmp(300, 200, 8))))
        {
            form.Show();
            using (Bitmap shot = new Bitmap(form.Width, form.Height))
            {
                form.DrawToBitmap(shot, new Rectangle(Point.Empty, shot.Size));
                // the buttons cover x 12 to 167
                for (int y = 0; y < 200; y += 3)
                {
                    // Sampling every third pixel from x 180 keeps clear of the buttons.
                    for (int x = 180; x < 300; x += 3)
                    {
                        Assert.Equal(TestFiles.Pixel(x, y, 8).ToArgb(), shot.GetPixel(x, y).ToArgb());
                    }
                }
                // Both points lie outside the 300 by 200 picture: one to its right, one below it.
                Assert.Equal(Color.Black.ToArgb(), shot.GetPixel(400, 100).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), shot.GetPixel(250, 300).ToArgb());
            }
        }
    }

    [Fact]
    public void BitsPointerSkipsTheColourTableOfAn8BitPictureOnly()
    {
        foreach (short bitCount in new short[] { 8, 24 })
        {
            using (ImageViewerForm form = new ImageViewerForm(TwainCamera.Acquire(TestFiles.WriteBmp(4, 2, bitCount))))
            {
                long dib = (long)TestFiles.Field<IntPtr>(form, "dibPointer");
                // The 40-byte info header comes first. An 8-bit picture then carries 256 four-byte
                // colour entries, so its bits start at dib + 1064. A 24-bit picture has no table,
                // so its bits start at dib + 40.
                Assert.Equal(dib + 40 + (bitCount == 8 ? 256 * 4 : 0), (long)TestFiles.Field<IntPtr>(form, "bitsPointer"));
            }
        }
    }

    [Fact]
    public void PageProcessorMenuItemClosesTheWindow()
    {
        ImageViewerForm form = new ImageViewerForm(TwainCamera.Acquire(TestFiles.WriteBmp(64, 48, 24)));
        form.Show();
        // This is the third item of the first menu.
        form.Menu.MenuItems[0].MenuItems[2].PerformClick();
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void ConnectionStringIsBuiltFromTheIniFile()
    {
        // A fresh file keeps keys from earlier tests out of the result.
        File.Delete(TestFiles.IniPath);
        // "User Id" is written twice. The second write replaces the first, so the string must
        // carry "clerk". The key "Datasource" becomes "Data Source=".
        string[] keys = { "Datasource", "127.0.0.1,1433", "Initial Catalog", "cards", "User Id", "sa", "Password", "pw", "User Id", "clerk" };
        for (int i = 0; i < keys.Length; i += 2)
        {
            TestFiles.Call(typeof(ConnectionSettings), null, "WritePrivateProfileString", "DataBaseConnection", keys[i], keys[i + 1], TestFiles.IniPath);
        }
        Assert.Equal("Data Source=127.0.0.1,1433;Initial Catalog=cards;User Id=clerk;Password=pw", ConnectionSettings.GetConnectionString());
    }

    [Fact]
    public void CapturedPictureFileOpensAsTheSamePicture()
    {
        using (ImageViewerForm form = new ImageViewerForm(TwainCamera.Acquire(TestFiles.WriteBmp(30, 20, 24))))
        using (Bitmap picture = new Bitmap(ImagePathResolver.WriteTempBitmap("capture test", TestFiles.Field<IntPtr>(form, "dibPointer"), TestFiles.Field<IntPtr>(form, "bitsPointer"))))
        {
            Assert.Equal(new Size(30, 20), picture.Size);
            for (int y = 0; y < 20; y++)
            {
                for (int x = 0; x < 30; x++)
                {
                    Assert.Equal(TestFiles.Pixel(x, y, 24).ToArgb(), picture.GetPixel(x, y).ToArgb());
                }
            }
        }
    }

    [Fact]
    public void ErrorLogStartsAnewPastAMillionBytes()
    {
        // 1,000,001 bytes is just past the limit, so the first entry starts a new log. The second
        // checks that writing then appends.
        File.WriteAllText(TestFiles.ErrorLogPath, new string('x', 1000001));
        ErrorLogger.LogError("first", "tag", "today");
        ErrorLogger.LogError("second", "tag", "today");
        string log = File.ReadAllText(TestFiles.ErrorLogPath);
        Assert.DoesNotContain("xxx", log);
        Assert.Contains("Message: first", log);
        Assert.Contains("Message: second", log);
    }
}
