using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test pictures, the program's own files, and reach into the forms' private parts.
/// </summary>
internal static class TestFiles
{
    public static readonly string IniPath = Application.StartupPath + ".ini";
    public static readonly string ErrorLogPath = Path.Combine(Application.StartupPath, "Error.log");

    /// <summary>
    /// Writes a bottom-up .bmp: 24-bit, or 8-bit with a 256-entry grey table and biClrUsed 0.
    /// </summary>
    public static string WriteBmp(int width, int height, short bitCount)
    {
        int stride = ((width * bitCount + 31) & ~31) >> 3;
        int table = bitCount == 8 ? 256 * 4 : 0;
        string path = Path.Combine(Path.GetTempPath(), "test" + bitCount + "_" + width + "x" + height + ".bmp");
        using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
        {
            writer.Write((short)0x4D42);
            writer.Write(14 + 40 + table + stride * height);
            writer.Write(0);
            writer.Write(14 + 40 + table);
            foreach (int value in new[] { 40, width, height, 1 | bitCount << 16, 0, 0, 0, 0, 0, 0 })
            {
                writer.Write(value);
            }
            for (int i = 0; i < table / 4; i++)
            {
                writer.Write(new byte[] { (byte)i, (byte)i, (byte)i, 0 });
            }
            for (int y = height - 1; y >= 0; y--)
            {
                byte[] row = new byte[stride];
                for (int x = 0; x < width; x++)
                {
                    Color colour = Pixel(x, y, bitCount);
                    if (bitCount == 8)
                    {
                        row[x] = colour.R;
                    }
                    else
                    {
                        row[x * 3] = colour.B;
                        row[x * 3 + 1] = colour.G;
                        row[x * 3 + 2] = colour.R;
                    }
                }
                writer.Write(row);
            }
        }
        return path;
    }

    /// <summary>
    /// The colour of the test picture at (x, y), counted from the top.
    /// </summary>
    public static Color Pixel(int x, int y, short bitCount)
    {
        int value = (x * 7 + y * 3) % 256;
        return bitCount == 8 ? Color.FromArgb(value, value, value) : Color.FromArgb(x % 256, y % 256, value);
    }

    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    public static object Call(Type type, object target, string name, params object[] args)
    {
        return type.GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).Invoke(target, args);
    }

    /// <summary>
    /// Runs action, closing each dialog of type dialogType (Mono's MessageBoxForm, or DialogForm of
    /// a file dialog) that it opens, and returns their captions.
    /// </summary>
    public static List<string> AnswerDialogs(string dialogType, Action action)
    {
        List<string> captions = new List<string>();
        using (Timer timer = new Timer { Interval = 200 })
        {
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(form => form.GetType().Name == dialogType).ToList())
                {
                    captions.Add(box.Text);
                    box.Close();
                }
            };
            timer.Start();
            action();
        }
        return captions;
    }
}
