using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class BackupToolTests
{
    [Fact]
    public void CipherRoundTripsAndTheEmptyStringDecryptsToEmpty()
    {
        string encrypted = SettingsCipher.Encrypt("/var/backups/cards.bak", string.Empty);
        // The ciphertext must not show the plain path's words.
        Assert.DoesNotContain("cards", encrypted);
        Assert.Equal("/var/backups/cards.bak", SettingsCipher.Decrypt(encrypted, string.Empty));
        // An empty ciphertext must come back as an empty string rather than throw, so an unset
        // setting reads as an empty path.
        Assert.Equal(string.Empty, SettingsCipher.Decrypt(string.Empty, string.Empty));
    }

    [Fact]
    public void BackupNowWithAPathReachesTheFailureBranch()
    {
        using (SqlBackupForm form = new SqlBackupForm())
        {
            form.Show();
            TestFiles.Field<TextBox>(form, "textBoxBackupPath").Text = "/var/backups/cards.bak";
            ComboBox log = TestFiles.Field<ComboBox>(form, "comboBoxLog");
            // Deleting the log first means the check below proves this click wrote it.
            File.Delete(TestFiles.ErrorLogPath);
            TestFiles.Field<Button>(form, "buttonBackupNow").PerformClick();
            Assert.Equal(1, log.Items.Count);
            Assert.True(File.Exists(TestFiles.ErrorLogPath));
            // Mono's NotifyIcon does not join the form's container, so the form's Dispose leaves it
            // and its balloon; left to its finalizer, it would close the balloon after the display
            // connection is gone, and the runner would end with an error.
            TestFiles.Field<NotifyIcon>(form, "notifyIcon").Dispose();
        }
    }

    [Fact]
    public void BrowseCancelledKeepsTheBackupPath()
    {
        using (SqlBackupForm form = new SqlBackupForm())
        {
            form.Show();
            TextBox path = TestFiles.Field<TextBox>(form, "textBoxBackupPath");
            path.Text = "/var/backups/cards.bak";
            // Exactly one dialog must open during the click, and the path must survive it.
            Assert.Single(TestFiles.AnswerDialogs("DialogForm", () => TestFiles.Field<Button>(form, "buttonBrowse").PerformClick()));
            Assert.Equal("/var/backups/cards.bak", path.Text);
        }
    }

    [Fact]
    public void CooldownRestartsTheScheduleAfter120Ticks()
    {
        using (SqlBackupForm form = new SqlBackupForm())
        {
            Timer schedule = TestFiles.Field<Timer>(form, "timerSchedule");
            ProgressBar progress = TestFiles.Field<ProgressBar>(form, "progressBar");
            // The schedule is stopped, so only the cooldown can turn it back on.
            schedule.Stop();
            // Starting at 100 makes the reset to 0 after the cooldown visible.
            progress.Value = 100;
            // 120 ticks must leave the schedule off. Only the 121st restarts it and clears the
            // bar.
            for (int tick = 0; tick < 120; tick++)
            {
                TestFiles.Call(typeof(SqlBackupForm), form, "timerCooldown_Tick", null, EventArgs.Empty);
            }
            Assert.False(schedule.Enabled);
            TestFiles.Call(typeof(SqlBackupForm), form, "timerCooldown_Tick", null, EventArgs.Empty);
            Assert.True(schedule.Enabled);
            Assert.Equal(0, progress.Value);
        }
    }
}
