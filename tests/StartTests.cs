using System;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheCameraWindowWithAPictureAndTheBackupToolWithout()
    {
        Assert.Equal(typeof(ImageViewerForm), RunStart(TestFiles.WriteBmp(64, 48, 24)));
        Assert.Equal(typeof(SqlBackupForm), RunStart());
    }

    /// <summary>
    /// Runs Program.Main on a thread of its own, closes the first window that it shows itself, and returns its type.
    /// </summary>
    private static Type RunStart(params string[] args)
    {
        Type shown = null;
        Exception error = null;
        Thread thread = new Thread(() =>
        {
            // Exceptions raised in the message loop are kept so the test can fail on them.
            Application.ThreadException += (sender, e) => error = e.Exception;
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    // Only a form owned by this thread can be closed here without Invoke.
                    if (form.Visible && !form.InvokeRequired)
                    {
                        // Unhooking first stops the handler from running again while the form
                        // closes.
                        Application.Idle -= idle;
                        shown = form.GetType();
                        form.Close();
                        break;
                    }
                }
            };
            Application.Idle += idle;
            TestFiles.Call(typeof(Program), null, "Main", new object[] { args });
        });
        // Windows Forms needs a single-threaded apartment thread to show windows and dialogs.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        // The 60-second bound turns a hung message loop into a failure instead of a stuck run.
        Assert.True(thread.Join(60000));
        Assert.Null(error);
        return shown;
    }
}
