/*
 * Drives a tray form that runs one SQL Server command for the selected database and a file path,
 * either on a button click or when the clock matches the chosen day item and time.
 * SqlBackupForm_Load fills the controls from an INI file in the executable's folder through
 * GetPrivateProfileString, passing each value through SettingsCipher.Decrypt, and buttonSave_Click
 * writes the schedule-section values back through SettingsCipher.Encrypt. A one-second
 * timerSchedule checks the clock; on a match it stops itself, starts timerCooldown and calls
 * BackupDatabase, and timerCooldown restarts timerSchedule about two minutes later. BackupDatabase
 * reports each outcome in comboBoxLog, a tray balloon and, if checkBoxShowMessage is ticked, a
 * MessageForm.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Data.SqlClient;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.Win32;

public sealed class SqlBackupForm : Form
{
    /// <summary>
    /// Set by the first timerSchedule tick, so the form is hidden only once, about a second after
    /// start; later hiding and showing go through buttonHide_Click and notifyIcon_Click.
    /// </summary>
    private bool hiddenOnStart;
    /// <summary>
    /// Counts timerCooldown ticks since the cooldown began; timerCooldown_Tick resets it and
    /// restarts the schedule once it reaches 120.
    /// </summary>
    private int cooldownTicks;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.GroupBox groupBoxBackup;
    private System.Windows.Forms.ComboBox comboBoxDatabase;
    private System.Windows.Forms.Label labelDatabase;
    private System.Windows.Forms.OpenFileDialog openFileDialog;
    private System.Windows.Forms.TextBox textBoxBackupPath;
    private System.Windows.Forms.Label labelBackupPath;
    private System.Windows.Forms.Button buttonBrowse;
    private System.Windows.Forms.SaveFileDialog saveFileDialog;
    private System.Windows.Forms.Button buttonBackupNow;
    private System.Windows.Forms.GroupBox groupBoxConnection;
    private System.Windows.Forms.TextBox textBoxPassword;
    private System.Windows.Forms.Label labelPassword;
    private System.Windows.Forms.TextBox textBoxUser;
    private System.Windows.Forms.Label labelUser;
    private System.Windows.Forms.TextBox textBoxServer;
    private System.Windows.Forms.CheckBox checkBoxStartup;
    private System.Windows.Forms.ComboBox comboBoxDay;
    private System.Windows.Forms.MaskedTextBox maskedTextBoxTime;
    private System.Windows.Forms.Label labelInfo;
    private System.Windows.Forms.Label labelSchedule;
    /// <summary>
    /// Enabled from the start with a 1000 ms interval, so the schedule check runs once per second
    /// on the UI thread.
    /// </summary>
    private System.Windows.Forms.Timer timerSchedule;
    /// <summary>
    /// Starts disabled with a 1000 ms interval and runs only while timerSchedule is stopped after a
    /// scheduled run.
    /// </summary>
    private System.Windows.Forms.Timer timerCooldown;
    private System.Windows.Forms.ComboBox comboBoxLog;
    private System.Windows.Forms.Label labelLog;
    private System.Windows.Forms.NotifyIcon notifyIcon;
    private System.Windows.Forms.ContextMenuStrip contextMenuTray;
    private System.Windows.Forms.ToolStripMenuItem menuItemHide;
    private System.Windows.Forms.ToolStripMenuItem menuItemRestart;
    private System.Windows.Forms.ToolStripMenuItem menuItemExit;
    private System.Windows.Forms.Button buttonHide;
    private System.Windows.Forms.Button buttonSave;
    private System.Windows.Forms.ProgressBar progressBar;
    private System.Windows.Forms.Label labelServer;
    private System.Windows.Forms.CheckBox checkBoxAppendDate;
    private System.Windows.Forms.PictureBox pictureBoxLogo;
    private System.Windows.Forms.CheckBox checkBoxShowMessage;

    /// <summary>
    /// Arguments follow the Win32 order: section, key, value, INI file path. The return value is
    /// never checked.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
    private static extern long WritePrivateProfileString(string p0, string p1, string p2, string p3);

    /// <summary>
    /// Arguments follow the Win32 order: section, key, default, destination buffer, buffer size in
    /// characters, INI file path. SqlBackupForm_Load passes a 255-character buffer, so longer
    /// stored values come back cut short.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
    private static extern int GetPrivateProfileString(string p0, string p1, string p2, StringBuilder p3, int p4, string p5);

    public SqlBackupForm()
    {
        this.InitializeComponent();
    }

    private void SqlBackupForm_Load(object sender, System.EventArgs e)
    {
        try
        {
            // Gives the day list a selection before any stored value is applied, so
            // comboBoxDay.SelectedItem is not null when the timer or Save reads it.
            comboBoxDay.SelectedIndex = 0;
            StringBuilder serverBuffer = new StringBuilder(255);
            // Every read uses the same INI path, formed from Application.StartupPath plus a fixed
            // suffix, with an empty default, so a missing key yields an empty string before it
            // reaches SettingsCipher.Decrypt.
            GetPrivateProfileString(StringTable.ex(1552722922), StringTable.ex(1552722939), string.Empty, serverBuffer, 255, System.Windows.Forms.Application.StartupPath + StringTable.ex(1552722446));
            textBoxServer.Text = SettingsCipher.Decrypt(serverBuffer.ToString(), string.Empty);

            StringBuilder databaseBuffer = new StringBuilder(255);
            GetPrivateProfileString(StringTable.ex(1552722922), StringTable.ex(1552722451), string.Empty, databaseBuffer, 255, System.Windows.Forms.Application.StartupPath + StringTable.ex(1552722446));
            // The database list only ever gets this single item, and selecting index 0 makes it
            // the value that buttonBackupNow_Click and the timer pass to BackupDatabase.
            comboBoxDatabase.Items.Add(SettingsCipher.Decrypt(databaseBuffer.ToString(), string.Empty));
            comboBoxDatabase.SelectedIndex = 0;

            StringBuilder userBuffer = new StringBuilder(255);
            GetPrivateProfileString(StringTable.ex(1552722922), StringTable.ex(1552722474), string.Empty, userBuffer, 255, System.Windows.Forms.Application.StartupPath + StringTable.ex(1552722446));
            textBoxUser.Text = SettingsCipher.Decrypt(userBuffer.ToString(), string.Empty);

            StringBuilder passwordBuffer = new StringBuilder(255);
            GetPrivateProfileString(StringTable.ex(1552722922), StringTable.ex(1552722493), string.Empty, passwordBuffer, 255, System.Windows.Forms.Application.StartupPath + StringTable.ex(1552722446));
            textBoxPassword.Text = SettingsCipher.Decrypt(passwordBuffer.ToString(), string.Empty);

            StringBuilder pathBuffer = new StringBuilder(255);
            // From here on, the reads use the second section. Its six keys are the only ones
            // buttonSave_Click writes; the server, database, user and password keys above are read
            // here but never written by this form.
            GetPrivateProfileString(StringTable.ex(1552722480), StringTable.ex(1552722496), string.Empty, pathBuffer, 255, System.Windows.Forms.Application.StartupPath + StringTable.ex(1552722446));
            textBoxBackupPath.Text = SettingsCipher.Decrypt(pathBuffer.ToString(), string.Empty);

            StringBuilder dayBuffer = new StringBuilder(255);
            GetPrivateProfileString(StringTable.ex(1552722480), StringTable.ex(1552722542), string.Empty, dayBuffer, 255, System.Windows.Forms.Application.StartupPath + StringTable.ex(1552722446));
            comboBoxDay.SelectedItem = SettingsCipher.Decrypt(dayBuffer.ToString(), string.Empty);

            StringBuilder timeBuffer = new StringBuilder(255);
            GetPrivateProfileString(StringTable.ex(1552722480), StringTable.ex(1552722528), string.Empty, timeBuffer, 255, System.Windows.Forms.Application.StartupPath + StringTable.ex(1552722446));
            maskedTextBoxTime.Text = SettingsCipher.Decrypt(timeBuffer.ToString(), string.Empty);

            StringBuilder appendDateBuffer = new StringBuilder(255);
            GetPrivateProfileString(StringTable.ex(1552722480), StringTable.ex(1552722574), string.Empty, appendDateBuffer, 255, System.Windows.Forms.Application.StartupPath + StringTable.ex(1552722446));
            // Convert.ToBoolean accepts only the strings "True" and "False", ignoring case. Any
            // other text throws, and the catch then skips every setting below this line.
            checkBoxAppendDate.Checked = Convert.ToBoolean(SettingsCipher.Decrypt(appendDateBuffer.ToString(), string.Empty));

            StringBuilder showMessageBuffer = new StringBuilder(255);
            GetPrivateProfileString(StringTable.ex(1552722480), StringTable.ex(1552722580), string.Empty, showMessageBuffer, 255, System.Windows.Forms.Application.StartupPath + StringTable.ex(1552722446));
            checkBoxShowMessage.Checked = Convert.ToBoolean(SettingsCipher.Decrypt(showMessageBuffer.ToString(), string.Empty));

            StringBuilder startupBuffer = new StringBuilder(255);
            GetPrivateProfileString(StringTable.ex(1552722480), StringTable.ex(1552722623), string.Empty, startupBuffer, 255, System.Windows.Forms.Application.StartupPath + StringTable.ex(1552722446));
            // If this turns the box on, CheckedChanged fires and SetStartup(true) rewrites the
            // registry value during load. A stored false leaves the box unchanged, so no event
            // fires.
            checkBoxStartup.Checked = Convert.ToBoolean(SettingsCipher.Decrypt(startupBuffer.ToString(), string.Empty));
        }
        catch (Exception ex)
        {
            // A failed read leaves the controls set so far in place and the remaining ones at
            // their designer defaults.
            ErrorLogger.LogError(ex.Message + System.Environment.NewLine + ex.StackTrace.ToString(), Text, System.DateTime.Now.ToString());
        }
    }

    private void buttonSave_Click(object sender, System.EventArgs e)
    {
        try
        {
            WritePrivateProfileString(StringTable.ex(1552722480), StringTable.ex(1552722496), SettingsCipher.Encrypt(textBoxBackupPath.Text, string.Empty), System.Windows.Forms.Application.StartupPath + StringTable.ex(1552722446));
            // Throws NullReferenceException if the day list has no selection. The catch logs it,
            // and the keys after this line are not written.
            WritePrivateProfileString(StringTable.ex(1552722480), StringTable.ex(1552722542), SettingsCipher.Encrypt(comboBoxDay.SelectedItem.ToString(), string.Empty), System.Windows.Forms.Application.StartupPath + StringTable.ex(1552722446));
            WritePrivateProfileString(StringTable.ex(1552722480), StringTable.ex(1552722528), SettingsCipher.Encrypt(maskedTextBoxTime.Text, string.Empty), System.Windows.Forms.Application.StartupPath + StringTable.ex(1552722446));
            WritePrivateProfileString(StringTable.ex(1552722480), StringTable.ex(1552722574), SettingsCipher.Encrypt(checkBoxAppendDate.Checked.ToString(), string.Empty), System.Windows.Forms.Application.StartupPath + StringTable.ex(1552722446));
            WritePrivateProfileString(StringTable.ex(1552722480), StringTable.ex(1552722580), SettingsCipher.Encrypt(checkBoxShowMessage.Checked.ToString(), string.Empty), System.Windows.Forms.Application.StartupPath + StringTable.ex(1552722446));
            WritePrivateProfileString(StringTable.ex(1552722480), StringTable.ex(1552722623), SettingsCipher.Encrypt(checkBoxStartup.Checked.ToString(), string.Empty), System.Windows.Forms.Application.StartupPath + StringTable.ex(1552722446));
            // Reached only when all six writes return without throwing. The Win32 results are not
            // checked.
            MessageBox.Show(StringTable.ex(1552722609), StringTable.ex(1552722686), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex.Message + System.Environment.NewLine + ex.StackTrace.ToString(), Text, System.DateTime.Now.ToString());
        }
    }

    /// <summary>
    /// Doubles each single quote so the value can sit inside a single-quoted SQL literal; for
    /// example O'Neil becomes O''Neil. A null input is returned as null.
    /// </summary>
    private static string EscapeSqlLiteral(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    /// <summary>
    /// Runs synchronously on the UI thread, so the form and both timers stay idle until the command
    /// finishes or fails.
    /// </summary>
    private void BackupDatabase(string database, string user, string password, string server, string backupPath)
    {
        try
        {
            using SqlConnection connection = new SqlConnection(StringTable.ex(1552722183) + server + StringTable.ex(1552722196) + database + StringTable.ex(1552722236) + user + StringTable.ex(1552722257) + password);
            // A failure to open throws straight into the catch below, which logs it and shows the
            // failure balloon.
            connection.Open();
            if (checkBoxAppendDate.Checked)
            {
                FileInfo backupFile = new FileInfo(backupPath);
                // Rebuilds the path from the file's directory, the short date with dots turned
                // into underscores, the short time with one substring removed, and the original
                // file name. The directory and name are escaped separately, and the result is
                // wrapped in the same prefix and suffix as the plain branch below.
                backupPath = StringTable.ex(1552722272) + EscapeSqlLiteral(Convert.ToString(backupFile.Directory)) + StringTable.ex(1552722289) +
                            System.DateTime.Now.ToShortDateString().Replace('.', '_') + StringTable.ex(1552722313)
                            + System.DateTime.Now.ToShortTimeString().Replace(StringTable.ex(1552722305), string.Empty) + StringTable.ex(1552722313)
                            + EscapeSqlLiteral(backupFile.Name) + StringTable.ex(1552722329);
            }
            else
            {
                // The typed path is escaped and wrapped as it is, so the command writes to exactly
                // the chosen file.
                backupPath = StringTable.ex(1552722272) + EscapeSqlLiteral(backupPath) + StringTable.ex(1552722329);
            }
            // comboBoxDatabase.Text goes into the command three times. backupPath already has its
            // own prefix, suffix and escaping from the branches above.
            string commandText = StringTable.ex(1552722321) + comboBoxDatabase.Text + StringTable.ex(1552722362) + backupPath +
                        StringTable.ex(1552722383) + comboBoxDatabase.Text + StringTable.ex(1552722413) + comboBoxDatabase.Text +
                        StringTable.ex(1552721932);
            int result = 0;
            using SqlCommand command = new SqlCommand(commandText, connection);
            // A CommandTimeout of 0 removes the ADO.NET time limit, so a long run blocks the UI
            // thread for as long as it takes.
            command.CommandTimeout = 0;
            if (connection.State == ConnectionState.Open)
            {
                // If the connection is not open, result stays 0 and the run is reported as failed
                // below.
                result = command.ExecuteNonQuery();
            }
            // Only -1 is treated as success. ExecuteNonQuery returns -1 for statements that are
            // not INSERT, UPDATE or DELETE, and any other count goes to the failure branch.
            if (result == -1)
            {
                comboBoxLog.Items.Add(StringTable.ex(1552721923) +
                    System.DateTime.Now.ToShortDateString() +
                    StringTable.ex(1552722889) +
                    System.DateTime.Now.ToShortTimeString());
                // Fills the bar on success; timerCooldown_Tick sets it back to 0 when the cooldown
                // ends, but a manual run leaves it full.
                progressBar.Value = 100;
                // Selects the newest entry so the log combo box shows the latest outcome without
                // being opened.
                comboBoxLog.SelectedIndex = comboBoxLog.Items.Count - 1;
                // Makes sure the tray icon is visible before showing the 10-second balloon,
                // because a hidden icon cannot show one.
                notifyIcon.Visible = true;
                notifyIcon.ShowBalloonTip(10000, StringTable.ex(1552721952), StringTable.ex(1552721985) +
                        System.Environment.NewLine + StringTable.ex(1552722052), ToolTipIcon.Info);
                // SuccessMessageBox
                if (checkBoxShowMessage.Checked == true)
                {
                    MessageForm successForm = new MessageForm();
                    successForm.Show();
                }
            }
            else
            {
                // The failure entry uses the same date and time layout as the success entry, with
                // a different leading text.
                comboBoxLog.Items.Add(StringTable.ex(1552722105) + System.DateTime.Now.ToShortDateString() +
                    StringTable.ex(1552722889) + System.DateTime.Now.ToShortTimeString());
                comboBoxLog.SelectedIndex = comboBoxLog.Items.Count - 1;
                // logger
                ErrorLogger.LogError(StringTable.ex(1552722156) +
                    System.Environment.NewLine + StringTable.ex(1552723735),
                    Text, System.DateTime.Now.ToString());
                notifyIcon.Visible = true;
                notifyIcon.ShowBalloonTip(10000, StringTable.ex(1552723781), StringTable.ex(1552723836) +
                        System.Environment.NewLine + StringTable.ex(1552723873),
                        ToolTipIcon.Error);
                //Failed message
                if (checkBoxShowMessage.Checked == true)
                {
                    MessageForm failedForm = new MessageForm();
                    failedForm.messageLabel.Text = StringTable.ex(1552723930) + System.Environment.NewLine +
                        System.Environment.NewLine + StringTable.ex(1552723481);
                    failedForm.messageLabel.ForeColor = Color.Red;
                    failedForm.Show();
                }
            }
            // The using declarations still dispose the command and connection when the method
            // returns; this Close only ends the connection earlier.
            connection.Close();
        }
        catch (Exception ex)
        {
            // Any exception from building the path, opening the connection or running the command
            // ends up here and gets the same log entry, balloon and optional red MessageForm as
            // the failed-result branch, plus the exception text in ErrorLogger.
            comboBoxLog.Items.Add(StringTable.ex(1552722105) + System.DateTime.Now.ToShortDateString() +
                    StringTable.ex(1552722889) +
                    System.DateTime.Now.ToShortTimeString());
            comboBoxLog.SelectedIndex = comboBoxLog.Items.Count - 1;
            ErrorLogger.LogError(ex.Message + System.Environment.NewLine + ex.StackTrace.ToString(), Text, System.DateTime.Now.ToString());
            notifyIcon.Visible = true;
            notifyIcon.ShowBalloonTip(10000, StringTable.ex(1552723781), StringTable.ex(1552723836) +
                    System.Environment.NewLine + StringTable.ex(1552723873),
                    ToolTipIcon.Error);
            //Failed message
            if (checkBoxShowMessage.Checked == true)
            {
                MessageForm errorForm = new MessageForm();
                errorForm.messageLabel.Text = StringTable.ex(1552723930) + System.Environment.NewLine +
                    System.Environment.NewLine + StringTable.ex(1552723481);
                errorForm.messageLabel.ForeColor = Color.Red;
                errorForm.Show();
            }
        }
    }

    private void buttonBrowse_Click(object sender, System.EventArgs e)
    {
        try
        {
            // On cancel the backup path is left as it was.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxBackupPath.Text = saveFileDialog.FileName;
            }
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex.Message + System.Environment.NewLine + ex.StackTrace.ToString(), Text, System.DateTime.Now.ToString());
        }
    }

    private void buttonBackupNow_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Only checks that the path is not empty; server, user, password and the database
            // selection are passed on unchecked.
            if (textBoxBackupPath.Text.Length > 0)
            {
                BackupDatabase(comboBoxDatabase.SelectedItem.ToString(), textBoxUser.Text, textBoxPassword.Text, textBoxServer.Text, textBoxBackupPath.Text);
            }
            else
            {
                MessageBox.Show(StringTable.ex(1552723554), StringTable.ex(1552723639), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex.Message + System.Environment.NewLine + ex.StackTrace.ToString(), Text, System.DateTime.Now.ToString());
        }
    }

    private void SetStartup(bool enable)
    {
        try
        {
            if (enable == true)
            {
                using RegistryKey runKey = Registry.CurrentUser.OpenSubKey(StringTable.ex(1552723659), true);
                // Stores the full executable path under a fixed value name, and enabling again
                // simply overwrites it.
                runKey.SetValue(StringTable.ex(1552723703), System.Windows.Forms.Application.ExecutablePath.ToString());
            }
            else if (enable == false)
            {
                using RegistryKey runKey = Registry.CurrentUser.OpenSubKey(StringTable.ex(1552723659), true);
                // RegistryKey.DeleteValue(string) throws ArgumentException when the value is
                // missing, for example when the box is cleared without having been enabled. The
                // catch logs it.
                runKey.DeleteValue(StringTable.ex(1552723703));
            }
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex.Message + System.Environment.NewLine + ex.StackTrace.ToString(), Text, System.DateTime.Now.ToString());
        }
    }

    private void checkBoxStartup_CheckedChanged(object sender, System.EventArgs e)
    {
        try
        {
            //startup Değişkeni
            if (checkBoxStartup.Checked)
            {
                SetStartup(true);
            }
            else if (!checkBoxStartup.Checked)
            {
                SetStartup(false);
            }
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex.Message + System.Environment.NewLine + ex.StackTrace.ToString(), Text, System.DateTime.Now.ToString());
        }
    }

    private void timerSchedule_Tick(object sender, System.EventArgs e)
    {
        try
        {
            // Runs on the first tick only. Hiding here rather than in Load lets the form finish
            // loading and show for about a second first.
            if (hiddenOnStart == false)
            {
                Visible = false;
                hiddenOnStart = true;
            }
            // Formats the current date with a fixed pattern and compares it with the selected day
            // item as text, so the match depends on the current culture producing the same text as
            // the list item.
            if (System.DateTime.Now.ToString(StringTable.ex(1552723200)) == comboBoxDay.SelectedItem.ToString())
            {
                // ShortTimeString is compared as text with the masked box. When its format has no
                // seconds field it stays equal across many one-second ticks, so stopping
                // timerSchedule before the backup keeps one scheduled time from starting several
                // runs.
                if (System.DateTime.Now.ToShortTimeString() == maskedTextBoxTime.Text)
                {
                    timerSchedule.Stop();
                    timerCooldown.Start();
                    BackupDatabase(comboBoxDatabase.SelectedItem.ToString(), textBoxUser.Text, textBoxPassword.Text, textBoxServer.Text, textBoxBackupPath.Text);
                }
            }
            // Compares against the second item of comboBoxDay's list. It is checked independently
            // of the day test above, so that item fires whenever the time matches.
            if (StringTable.ex(1552723221) == comboBoxDay.SelectedItem.ToString())
            {
                // Her Gün Al
                if (System.DateTime.Now.ToShortTimeString() == maskedTextBoxTime.Text)
                {
                    timerSchedule.Stop();
                    timerCooldown.Start();
                    BackupDatabase(comboBoxDatabase.SelectedItem.ToString(), textBoxUser.Text, textBoxPassword.Text, textBoxServer.Text, textBoxBackupPath.Text);
                }
            }
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex.Message + System.Environment.NewLine + ex.StackTrace.ToString(), Text, System.DateTime.Now.ToString());
        }
    }

    /// <summary>
    /// Timer ticks are handled only after BackupDatabase returns, since both run on the UI thread.
    /// The count therefore measures time after the run. Trace: from 0, the 121st tick sees 120,
    /// stops this timer and restarts the schedule, and the increment below leaves 1, so the next
    /// cooldown takes 120 ticks.
    /// </summary>
    private void timerCooldown_Tick(object sender, System.EventArgs e)
    {
        try
        {
            if (cooldownTicks >= 120)
            {
                cooldownTicks = 0;
                timerCooldown.Stop();
                timerSchedule.Start();
                // Clears the bar that a successful run filled, in time for the next scheduled run.
                progressBar.Value = 0;
            }
            cooldownTicks++;
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex.Message + System.Environment.NewLine + ex.StackTrace.ToString(), Text, System.DateTime.Now.ToString());
        }
    }

    private void menuItemHide_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Passing nulls is fine because buttonHide_Click ignores both arguments.
            buttonHide_Click(null, null);
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex.Message + System.Environment.NewLine + ex.StackTrace.ToString(), Text, System.DateTime.Now.ToString());
        }
    }

    private void menuItemRestart_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Starts the new process before calling Application.Exit, so the exit still happens
            // even though the new instance is already running.
            Process.Start(System.Windows.Forms.Application.StartupPath + StringTable.ex(1552723239));
            System.Windows.Forms.Application.Exit();
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex.Message + System.Environment.NewLine + ex.StackTrace.ToString(), Text, System.DateTime.Now.ToString());
        }
    }

    private void menuItemExit_Click(object sender, System.EventArgs e)
    {
        try
        {
            System.Windows.Forms.Application.Exit();
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex.Message + System.Environment.NewLine + ex.StackTrace.ToString(), Text, System.DateTime.Now.ToString());
        }
    }

    private void buttonHide_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Hides the form only. The tray icon stays visible, and notifyIcon_Click shows the
            // form again; the timers keep running either way.
            Visible = false;
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex.Message + System.Environment.NewLine + ex.StackTrace.ToString(), Text, System.DateTime.Now.ToString());
        }
    }

    private void notifyIcon_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Any click on the tray icon, including the one that opens the context menu, makes the
            // form visible again.
            Visible = true;
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex.Message + System.Environment.NewLine + ex.StackTrace.ToString(), Text, System.DateTime.Now.ToString());
        }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // components holds only the timers, tray icon and context menu that were built with it;
        // the other controls are released through the form's own Controls collection by
        // base.Dispose.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlBackupForm));
        this.groupBoxBackup = new System.Windows.Forms.GroupBox();
        this.checkBoxShowMessage = new System.Windows.Forms.CheckBox();
        this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
        this.checkBoxAppendDate = new System.Windows.Forms.CheckBox();
        this.buttonBackupNow = new System.Windows.Forms.Button();
        this.buttonBrowse = new System.Windows.Forms.Button();
        this.textBoxBackupPath = new System.Windows.Forms.TextBox();
        this.labelBackupPath = new System.Windows.Forms.Label();
        this.comboBoxDatabase = new System.Windows.Forms.ComboBox();
        this.labelDatabase = new System.Windows.Forms.Label();
        this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
        this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
        this.groupBoxConnection = new System.Windows.Forms.GroupBox();
        this.labelServer = new System.Windows.Forms.Label();
        this.labelSchedule = new System.Windows.Forms.Label();
        this.comboBoxDay = new System.Windows.Forms.ComboBox();
        this.textBoxPassword = new System.Windows.Forms.TextBox();
        this.maskedTextBoxTime = new System.Windows.Forms.MaskedTextBox();
        this.labelPassword = new System.Windows.Forms.Label();
        this.textBoxUser = new System.Windows.Forms.TextBox();
        this.labelUser = new System.Windows.Forms.Label();
        this.textBoxServer = new System.Windows.Forms.TextBox();
        this.labelInfo = new System.Windows.Forms.Label();
        this.checkBoxStartup = new System.Windows.Forms.CheckBox();
        this.progressBar = new System.Windows.Forms.ProgressBar();
        this.timerSchedule = new System.Windows.Forms.Timer(this.components);
        this.timerCooldown = new System.Windows.Forms.Timer(this.components);
        this.comboBoxLog = new System.Windows.Forms.ComboBox();
        this.labelLog = new System.Windows.Forms.Label();
        this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
        this.contextMenuTray = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.menuItemHide = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemRestart = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemExit = new System.Windows.Forms.ToolStripMenuItem();
        this.buttonHide = new System.Windows.Forms.Button();
        this.buttonSave = new System.Windows.Forms.Button();
        this.groupBoxBackup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
        this.groupBoxConnection.SuspendLayout();
        this.contextMenuTray.SuspendLayout();
        this.SuspendLayout();
        // 
        // groupBoxBackup
        // 
        this.groupBoxBackup.BackColor = System.Drawing.Color.Transparent;
        this.groupBoxBackup.Controls.Add(this.checkBoxShowMessage);
        this.groupBoxBackup.Controls.Add(this.pictureBoxLogo);
        this.groupBoxBackup.Controls.Add(this.checkBoxAppendDate);
        this.groupBoxBackup.Controls.Add(this.buttonBackupNow);
        this.groupBoxBackup.Controls.Add(this.buttonBrowse);
        this.groupBoxBackup.Controls.Add(this.textBoxBackupPath);
        this.groupBoxBackup.Controls.Add(this.labelBackupPath);
        this.groupBoxBackup.Location = new System.Drawing.Point(315, 12);
        this.groupBoxBackup.Name = StringTable.ex(1552723275);
        this.groupBoxBackup.Size = new System.Drawing.Size(422, 158);
        this.groupBoxBackup.TabIndex = 0;
        this.groupBoxBackup.TabStop = false;
        this.groupBoxBackup.Text = StringTable.ex(1552723291);
        // 
        // checkBoxShowMessage
        // 
        this.checkBoxShowMessage.AutoSize = true;
        this.checkBoxShowMessage.Location = new System.Drawing.Point(10, 123);
        this.checkBoxShowMessage.Name = StringTable.ex(1552723330);
        this.checkBoxShowMessage.Size = new System.Drawing.Size(177, 21);
        this.checkBoxShowMessage.TabIndex = 9;
        this.checkBoxShowMessage.Text = StringTable.ex(1552723363);
        this.checkBoxShowMessage.UseVisualStyleBackColor = true;
        // 
        // pictureBoxLogo
        // 
        this.pictureBoxLogo.Image = ImageResources.Logo();
        this.pictureBoxLogo.Location = new System.Drawing.Point(10, 18);
        this.pictureBoxLogo.Name = StringTable.ex(1552723408);
        this.pictureBoxLogo.Size = new System.Drawing.Size(98, 86);
        this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pictureBoxLogo.TabIndex = 8;
        this.pictureBoxLogo.TabStop = false;
        // 
        // checkBoxAppendDate
        // 
        this.checkBoxAppendDate.AutoSize = true;
        this.checkBoxAppendDate.Location = new System.Drawing.Point(125, 87);
        this.checkBoxAppendDate.Name = StringTable.ex(1552723454);
        this.checkBoxAppendDate.Size = new System.Drawing.Size(190, 21);
        this.checkBoxAppendDate.TabIndex = 7;
        this.checkBoxAppendDate.Text = StringTable.ex(1552722950);
        this.checkBoxAppendDate.UseVisualStyleBackColor = true;
        // 
        // buttonBackupNow
        // 
        this.buttonBackupNow.Location = new System.Drawing.Point(256, 118);
        this.buttonBackupNow.Name = StringTable.ex(1552723023);
        this.buttonBackupNow.Size = new System.Drawing.Size(162, 26);
        this.buttonBackupNow.TabIndex = 3;
        this.buttonBackupNow.Text = StringTable.ex(1552723037);
        this.buttonBackupNow.UseVisualStyleBackColor = true;
        this.buttonBackupNow.Click += new System.EventHandler(this.buttonBackupNow_Click);
        // 
        // buttonBrowse
        // 
        this.buttonBrowse.Location = new System.Drawing.Point(362, 47);
        this.buttonBrowse.Name = StringTable.ex(1552723058);
        this.buttonBrowse.Size = new System.Drawing.Size(56, 26);
        this.buttonBrowse.TabIndex = 3;
        this.buttonBrowse.Text = StringTable.ex(1552723101);
        this.buttonBrowse.UseVisualStyleBackColor = true;
        this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
        // 
        // textBoxBackupPath
        // 
        this.textBoxBackupPath.Location = new System.Drawing.Point(125, 50);
        this.textBoxBackupPath.Name = StringTable.ex(1552723089);
        this.textBoxBackupPath.Size = new System.Drawing.Size(234, 22);
        this.textBoxBackupPath.TabIndex = 2;
        // 
        // labelBackupPath
        // 
        this.labelBackupPath.AutoSize = true;
        this.labelBackupPath.Location = new System.Drawing.Point(122, 23);
        this.labelBackupPath.Name = StringTable.ex(1552723132);
        this.labelBackupPath.Size = new System.Drawing.Size(80, 17);
        this.labelBackupPath.TabIndex = 0;
        this.labelBackupPath.Text = StringTable.ex(1552723144);
        // 
        // comboBoxDatabase
        // 
        this.comboBoxDatabase.DisplayMember = StringTable.ex(1552723159);
        this.comboBoxDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxDatabase.FormattingEnabled = true;
        this.comboBoxDatabase.Location = new System.Drawing.Point(98, 45);
        this.comboBoxDatabase.Name = StringTable.ex(1552723180);
        this.comboBoxDatabase.Size = new System.Drawing.Size(184, 24);
        this.comboBoxDatabase.TabIndex = 1;
        this.comboBoxDatabase.ValueMember = StringTable.ex(1552723194);
        // 
        // labelDatabase
        // 
        this.labelDatabase.AutoSize = true;
        this.labelDatabase.Location = new System.Drawing.Point(6, 49);
        this.labelDatabase.Name = StringTable.ex(1552723185);
        this.labelDatabase.Size = new System.Drawing.Size(72, 17);
        this.labelDatabase.TabIndex = 0;
        this.labelDatabase.Text = StringTable.ex(1552720645);
        // 
        // openFileDialog
        // 
        this.openFileDialog.DefaultExt = StringTable.ex(1552720682);
        this.openFileDialog.Filter = StringTable.ex(1552720737);
        this.openFileDialog.Title = StringTable.ex(1552720801);
        // 
        // saveFileDialog
        // 
        this.saveFileDialog.DefaultExt = StringTable.ex(1552720682);
        this.saveFileDialog.Filter = StringTable.ex(1552720737);
        this.saveFileDialog.Title = StringTable.ex(1552720840);
        // 
        // groupBoxConnection
        // 
        this.groupBoxConnection.BackColor = System.Drawing.Color.Transparent;
        this.groupBoxConnection.Controls.Add(this.labelServer);
        this.groupBoxConnection.Controls.Add(this.labelSchedule);
        this.groupBoxConnection.Controls.Add(this.comboBoxDay);
        this.groupBoxConnection.Controls.Add(this.textBoxPassword);
        this.groupBoxConnection.Controls.Add(this.maskedTextBoxTime);
        this.groupBoxConnection.Controls.Add(this.labelPassword);
        this.groupBoxConnection.Controls.Add(this.textBoxUser);
        this.groupBoxConnection.Controls.Add(this.labelUser);
        this.groupBoxConnection.Controls.Add(this.textBoxServer);
        this.groupBoxConnection.Controls.Add(this.comboBoxDatabase);
        this.groupBoxConnection.Controls.Add(this.labelDatabase);
        this.groupBoxConnection.Location = new System.Drawing.Point(12, 11);
        this.groupBoxConnection.Name = StringTable.ex(1552720868);
        this.groupBoxConnection.Size = new System.Drawing.Size(297, 159);
        this.groupBoxConnection.TabIndex = 4;
        this.groupBoxConnection.TabStop = false;
        this.groupBoxConnection.Text = StringTable.ex(1552720884);
        // 
        // labelServer
        // 
        this.labelServer.AutoSize = true;
        this.labelServer.Location = new System.Drawing.Point(6, 24);
        this.labelServer.Name = StringTable.ex(1552720431);
        this.labelServer.Size = new System.Drawing.Size(56, 17);
        this.labelServer.TabIndex = 22;
        this.labelServer.Text = StringTable.ex(1552720418);
        // 
        // labelSchedule
        // 
        this.labelSchedule.AutoSize = true;
        this.labelSchedule.Location = new System.Drawing.Point(6, 125);
        this.labelSchedule.Name = StringTable.ex(1552720437);
        this.labelSchedule.Size = new System.Drawing.Size(84, 17);
        this.labelSchedule.TabIndex = 19;
        this.labelSchedule.Text = StringTable.ex(1552720456);
        // 
        // comboBoxDay
        // 
        this.comboBoxDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxDay.FormattingEnabled = true;
        this.comboBoxDay.Items.AddRange(new object[] {
            StringTable.ex(1552720470),
            StringTable.ex(1552723221),
            StringTable.ex(1552720509),
            StringTable.ex(1552720525),
            StringTable.ex(1552720542),
            StringTable.ex(1552720551),
            StringTable.ex(1552720560),
            StringTable.ex(1552720581),
            StringTable.ex(1552720597)});
        this.comboBoxDay.Location = new System.Drawing.Point(98, 122);
        this.comboBoxDay.Name = StringTable.ex(1552720617);
        this.comboBoxDay.Size = new System.Drawing.Size(125, 24);
        this.comboBoxDay.TabIndex = 9;
        // 
        // textBoxPassword
        // 
        this.textBoxPassword.Location = new System.Drawing.Point(98, 97);
        this.textBoxPassword.Name = StringTable.ex(1552720141);
        this.textBoxPassword.PasswordChar = '*';
        this.textBoxPassword.Size = new System.Drawing.Size(184, 22);
        this.textBoxPassword.TabIndex = 5;
        // 
        // maskedTextBoxTime
        // 
        this.maskedTextBoxTime.Location = new System.Drawing.Point(229, 123);
        this.maskedTextBoxTime.Mask = StringTable.ex(1552720153);
        this.maskedTextBoxTime.Name = StringTable.ex(1552720173);
        this.maskedTextBoxTime.Size = new System.Drawing.Size(53, 22);
        this.maskedTextBoxTime.TabIndex = 10;
        this.maskedTextBoxTime.Text = StringTable.ex(1552720204);
        this.maskedTextBoxTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.maskedTextBoxTime.ValidatingType = typeof(System.DateTime);
        // 
        // labelPassword
        // 
        this.labelPassword.AutoSize = true;
        this.labelPassword.Location = new System.Drawing.Point(6, 99);
        this.labelPassword.Name = StringTable.ex(1552720193);
        this.labelPassword.Size = new System.Drawing.Size(49, 17);
        this.labelPassword.TabIndex = 4;
        this.labelPassword.Text = StringTable.ex(1552720212);
        // 
        // textBoxUser
        // 
        this.textBoxUser.Location = new System.Drawing.Point(98, 72);
        this.textBoxUser.Name = StringTable.ex(1552720231);
        this.textBoxUser.Size = new System.Drawing.Size(184, 22);
        this.textBoxUser.TabIndex = 3;
        // 
        // labelUser
        // 
        this.labelUser.AutoSize = true;
        this.labelUser.Location = new System.Drawing.Point(6, 76);
        this.labelUser.Name = StringTable.ex(1552720243);
        this.labelUser.Size = new System.Drawing.Size(60, 17);
        this.labelUser.TabIndex = 2;
        this.labelUser.Text = StringTable.ex(1552720262);
        // 
        // textBoxServer
        // 
        this.textBoxServer.Location = new System.Drawing.Point(98, 20);
        this.textBoxServer.Name = StringTable.ex(1552720301);
        this.textBoxServer.Size = new System.Drawing.Size(184, 22);
        this.textBoxServer.TabIndex = 1;
        // 
        // labelInfo
        // 
        this.labelInfo.Location = new System.Drawing.Point(12, 179);
        this.labelInfo.Name = StringTable.ex(1552720313);
        this.labelInfo.Size = new System.Drawing.Size(725, 42);
        this.labelInfo.TabIndex = 21;
        this.labelInfo.Text = StringTable.ex(1552720332);
        // 
        // checkBoxStartup
        // 
        this.checkBoxStartup.AutoSize = true;
        this.checkBoxStartup.Location = new System.Drawing.Point(12, 260);
        this.checkBoxStartup.Name = StringTable.ex(1552721670);
        this.checkBoxStartup.Size = new System.Drawing.Size(329, 21);
        this.checkBoxStartup.TabIndex = 18;
        this.checkBoxStartup.Text = StringTable.ex(1552721680);
        this.checkBoxStartup.UseVisualStyleBackColor = true;
        this.checkBoxStartup.CheckedChanged += new System.EventHandler(this.checkBoxStartup_CheckedChanged);
        // 
        // progressBar
        // 
        this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.progressBar.Location = new System.Drawing.Point(0, 288);
        this.progressBar.Name = StringTable.ex(1552721801);
        this.progressBar.Size = new System.Drawing.Size(745, 7);
        this.progressBar.TabIndex = 20;
        // 
        // timerSchedule
        // 
        this.timerSchedule.Enabled = true;
        this.timerSchedule.Interval = 1000;
        this.timerSchedule.Tick += new System.EventHandler(this.timerSchedule_Tick);
        // 
        // timerCooldown
        // 
        this.timerCooldown.Interval = 1000;
        this.timerCooldown.Tick += new System.EventHandler(this.timerCooldown_Tick);
        // 
        // comboBoxLog
        // 
        this.comboBoxLog.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxLog.FormattingEnabled = true;
        this.comboBoxLog.Location = new System.Drawing.Point(74, 224);
        this.comboBoxLog.Name = StringTable.ex(1552721819);
        this.comboBoxLog.Size = new System.Drawing.Size(663, 24);
        this.comboBoxLog.TabIndex = 21;
        // 
        // labelLog
        // 
        this.labelLog.AutoSize = true;
        this.labelLog.Location = new System.Drawing.Point(9, 227);
        this.labelLog.Name = StringTable.ex(1552721828);
        this.labelLog.Size = new System.Drawing.Size(56, 17);
        this.labelLog.TabIndex = 22;
        this.labelLog.Text = StringTable.ex(1552721847);
        // 
        // notifyIcon
        // 
        this.notifyIcon.BalloonTipText = StringTable.ex(1552721856);
        this.notifyIcon.BalloonTipTitle = StringTable.ex(1552721909);
        this.notifyIcon.ContextMenuStrip = this.contextMenuTray;
        this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.ex(1552721446))));
        this.notifyIcon.Text = StringTable.ex(1552721487);
        this.notifyIcon.Visible = true;
        this.notifyIcon.Click += new System.EventHandler(this.notifyIcon_Click);
        // 
        // contextMenuTray
        // 
        this.contextMenuTray.ImageScalingSize = new System.Drawing.Size(20, 20);
        this.contextMenuTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemHide,
            this.menuItemRestart,
            this.menuItemExit});
        this.contextMenuTray.Name = StringTable.ex(1552721558);
        this.contextMenuTray.Size = new System.Drawing.Size(186, 76);
        // 
        // menuItemHide
        // 
        this.menuItemHide.BackColor = System.Drawing.Color.WhiteSmoke;
        this.menuItemHide.Name = StringTable.ex(1552721596);
        this.menuItemHide.Size = new System.Drawing.Size(185, 24);
        this.menuItemHide.Text = StringTable.ex(1552721629);
        this.menuItemHide.Click += new System.EventHandler(this.menuItemHide_Click);
        // 
        // menuItemRestart
        // 
        this.menuItemRestart.BackColor = System.Drawing.Color.WhiteSmoke;
        this.menuItemRestart.Name = StringTable.ex(1552721656);
        this.menuItemRestart.Size = new System.Drawing.Size(185, 24);
        this.menuItemRestart.Text = StringTable.ex(1552721171);
        this.menuItemRestart.Click += new System.EventHandler(this.menuItemRestart_Click);
        // 
        // menuItemExit
        // 
        this.menuItemExit.BackColor = System.Drawing.Color.WhiteSmoke;
        this.menuItemExit.Name = StringTable.ex(1552721200);
        this.menuItemExit.Size = new System.Drawing.Size(185, 24);
        this.menuItemExit.Text = StringTable.ex(1552721235);
        this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
        // 
        // buttonHide
        // 
        this.buttonHide.BackColor = System.Drawing.Color.LightBlue;
        this.buttonHide.Location = new System.Drawing.Point(559, 256);
        this.buttonHide.Name = StringTable.ex(1552721250);
        this.buttonHide.Size = new System.Drawing.Size(86, 26);
        this.buttonHide.TabIndex = 24;
        this.buttonHide.Text = StringTable.ex(1552721264);
        this.buttonHide.UseVisualStyleBackColor = false;
        this.buttonHide.Click += new System.EventHandler(this.buttonHide_Click);
        // 
        // buttonSave
        // 
        this.buttonSave.BackColor = System.Drawing.Color.YellowGreen;
        this.buttonSave.Location = new System.Drawing.Point(651, 256);
        this.buttonSave.Name = StringTable.ex(1552721284);
        this.buttonSave.Size = new System.Drawing.Size(86, 26);
        this.buttonSave.TabIndex = 25;
        this.buttonSave.Text = StringTable.ex(1552721297);
        this.buttonSave.UseVisualStyleBackColor = false;
        this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
        // 
        // SqlBackupForm
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
        this.BackColor = System.Drawing.Color.WhiteSmoke;
        this.ClientSize = new System.Drawing.Size(745, 295);
        this.Controls.Add(this.labelInfo);
        this.Controls.Add(this.buttonSave);
        this.Controls.Add(this.labelLog);
        this.Controls.Add(this.buttonHide);
        this.Controls.Add(this.comboBoxLog);
        this.Controls.Add(this.checkBoxStartup);
        this.Controls.Add(this.progressBar);
        this.Controls.Add(this.groupBoxBackup);
        this.Controls.Add(this.groupBoxConnection);
        this.Font = new System.Drawing.Font(StringTable.ex(1552721356), 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.ex(1552721361))));
        this.MaximizeBox = false;
        this.Name = StringTable.ex(1552721376);
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = StringTable.ex(1552720908);
        this.TopMost = true;
        this.Load += new System.EventHandler(this.SqlBackupForm_Load);
        this.groupBoxBackup.ResumeLayout(false);
        this.groupBoxBackup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
        this.groupBoxConnection.ResumeLayout(false);
        this.groupBoxConnection.PerformLayout();
        this.contextMenuTray.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
