using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The camera window against the SQL Server stand-in, started here on a free port.
/// </summary>
public class StorageTests
{
    private static readonly string data = Path.Combine(Path.GetTempPath(), "EveClone.Tests.data");
    /// <summary>
    /// Port 0 lets the system pick a free port. Being static, one stub serves every test in this
    /// class.
    /// </summary>
    private static readonly int port = ((IPEndPoint)SqlServerStub.Start(0, data).LocalEndpoint).Port;
    private readonly string table = Path.Combine(data, "ev5");

    public StorageTests()
    {
        // xUnit builds a new instance per test, so each test starts with no rows, and the first
        // stored row is "1".
        if (Directory.Exists(table))
        {
            Directory.Delete(table, true);
        }
    }

    private static ImageViewerForm ShownWindow(string section2, string section1 = "card-7")
    {
        File.WriteAllText(TestFiles.IniPath, "[DataBaseConnection]\nDatasource=127.0.0.1," + port + "\nInitial Catalog=cards\nUser Id=sa\nPassword=pw\n" +
            "[IniFilePath1]\nSection1=" + section1 + "\nSection2=" + section2 + "\nSection3=42\n");
        ImageViewerForm form = new ImageViewerForm(TwainCamera.Acquire(TestFiles.WriteBmp(120, 80, 24)));
        form.Show();
        return form;
    }

    [Fact]
    public void CaptureStoresTheRowAndClosesTheWindow()
    {
        ImageViewerForm form = ShownWindow("0123456789abcdefghijKLMN");
        TestFiles.Field<Button>(form, "captureButton").PerformClick();
        string row = Path.Combine(table, "1");
        using (Image jpeg = Image.FromFile(Path.Combine(row, "security_x12")))
        {
            Assert.Equal(new Size(120, 80), jpeg.Size);
        }
        Assert.Equal("card-7", File.ReadAllText(Path.Combine(row, "security_xq3")));
        // The 24-character Section2 is stored cut to its first 20 characters.
        Assert.Equal("0123456789abcdefghij", File.ReadAllText(Path.Combine(row, "security_z26")));
        Assert.Equal("42", File.ReadAllText(Path.Combine(row, "security_z26_absolutename40")));
        Assert.True(File.Exists(Path.Combine(row, "security_z26_securityname41")));
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void CaptureWithAnEmptySection2AsksForItAndStoresNothing()
    {
        using (ImageViewerForm form = ShownWindow(""))
        {
            // Exactly one message box must appear for an empty Section2.
            Assert.Equal(new[] { "Cmy" }, TestFiles.AnswerDialogs("MessageBoxForm", () => TestFiles.Field<Button>(form, "captureButton").PerformClick()));
            // The table directory never appears, so no row was written.
            Assert.False(Directory.Exists(table));
        }
    }

    [Fact]
    public void SaveStoresThePictureInTheSection2ColumnOfTheCardsRowOnly()
    {
        // Row 1 belongs to card-8, and the next capture makes row 2 for card-7.
        TestFiles.Field<Button>(ShownWindow("front", "card-8"), "captureButton").PerformClick();
        TestFiles.Field<Button>(ShownWindow("front"), "captureButton").PerformClick();
        ImageViewerForm form = ShownWindow("back");
        TestFiles.Field<Button>(form, "saveButton").PerformClick();
        using (Image jpeg = Image.FromFile(Path.Combine(table, "2", "back")))
        {
            Assert.Equal(new Size(120, 80), jpeg.Size);
        }
        // The save must reach only the card-7 row, leaving card-8's row without a "back" column.
        Assert.False(File.Exists(Path.Combine(table, "1", "back")));
        Assert.True(form.IsDisposed);
    }
}
