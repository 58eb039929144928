/*
 * Drives the main sync form and its dialogs in this process: it opens windows, sets their
 * controls, clicks through them, and checks what the forms show and what is stored on disk. Stored
 * settings are read back with Sync.ReadSettings to tell which button writes them. One test makes a
 * sync fail on an immutable target file to check the error path, and another checks the referral
 * address rules in the subscription window.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SuperSync.Tests
{
    public class DesktopFormsTests
    {
        static CheckBox Box(Form settings, string name)
        {
            return Ui.Field<CheckBox>(settings, name);
        }

        static void Escape(Form form)
        {
            Ui.Call(form, "OnKeyPress", new KeyPressEventArgs('\u001b'));
        }

        [Fact]
        public void SettingsShowSavedValuesResetToDefaultsAndKeepWhatSaveWrote()
        {
            // Removing the config file makes the new form start from defaults, and showing the
            // form must write the file again.
            File.Delete(Application.LocalUserAppDataPath + AppInfo.ConfigFile);
            using (SyncForm form = new SyncForm())
            {
                form.Show();
                Assert.True(File.Exists(Application.LocalUserAppDataPath + AppInfo.ConfigFile));
                // The target button is enabled only once a source has been chosen.
                SyncTests.Drop(form, "SourcePanel", Path.GetTempPath());
                Assert.True(form.TargetButton.Enabled);

                Ui.When("Settings", s =>
                {
                    // The default state is create-folder and review-deleting checked, with the
                    // sync report unchecked.
                    Assert.True(Box(s, "chkCreateFolder").Checked && Box(s, "chkReviewDeletingFiles").Checked && !Box(s, "chkSyncReport").Checked);
                    Box(s, "chkCreateFolder").Checked = false;
                    Box(s, "chkSyncReport").Checked = true;
                    Box(s, "chkAllowSameDrive").Checked = true;
                    Ui.Click(s, "Save");
                });
                form.SettingsMenu.PerformClick();
                Ui.Check();
                Assert.True(form.SettingsMenu.Enabled);
                // After Save the chosen source is cleared and the target button is disabled again.
                Assert.True(form.SourceLabel.Text == "" && !form.TargetButton.Enabled);
                Settings saved = Sync.ReadSettings();
                // All three changed boxes reach the stored settings.
                Assert.True(!saved.CreateRootFolder && saved.GenerateSyncReport && saved.AllowSameDrive);

                Ui.When("Settings", s =>
                {
                    Assert.True(!Box(s, "chkCreateFolder").Checked && Box(s, "chkSyncReport").Checked);
                    // Default resets only the boxes on screen; closing with Escape afterwards
                    // leaves the stored settings as saved, so GenerateSyncReport stays true.
                    Ui.Click(s, "Default");
                    Assert.True(Box(s, "chkCreateFolder").Checked && !Box(s, "chkSyncReport").Checked && !Box(s, "chkAllowSameDrive").Checked);
                    Escape(s);
                });
                form.SettingsMenu.PerformClick();
                Ui.Check();
                Assert.True(form.SettingsMenu.Enabled);
                Assert.True(Sync.ReadSettings().GenerateSyncReport);

                Ui.When("Settings", s => Ui.Click(s, "Cancel"));
                form.SettingsMenu.PerformClick();
                Ui.Check();
                // Closing with Cancel also leaves the settings menu enabled.
                Assert.True(form.SettingsMenu.Enabled);
            }
        }

        [Fact]
        public void ASourceHoldingTheReviewFolderHidesSyncAndASyncThatThrowsIsReportedWithTheInputsBack()
        {
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // The review folder lies inside the source folder, which the form must refuse as a
            // source.
            Directory.CreateDirectory(Path.Combine(root, "Source/Review"));
            Directory.CreateDirectory(Path.Combine(root, "Other"));
            Directory.CreateDirectory(Path.Combine(root, "Target/Source"));
            File.WriteAllText(Path.Combine(root, "Source/a.txt"), "new text");
            string readOnly = Path.Combine(root, "Target/Source/a.txt");
            File.WriteAllText(readOnly, "old");
            using (SyncForm form = new SyncForm())
            {
                form.Show();
                Sync.SyncSettings = new Settings { AllowSameDrive = true, AllowFixedTargetDrive = true, ReviewDeletingFiles = false, CreateRootFolder = false, MoveDeletedFiles = true, DeletedFilesFolder = Path.Combine(root, "Source/Review") };
                // With the unrelated Other folder as the source, the pair is valid and the Sync
                // button shows.
                SyncTests.Drop(form, "SourcePanel", Path.Combine(root, "Other"));
                SyncTests.Drop(form, "TargetPanel", Path.Combine(root, "Target"));
                Assert.True(form.SyncButton.Visible);
                // Dropping Source, which contains the review folder, hides Sync and shows the
                // conflict message.
                SyncTests.Drop(form, "SourcePanel", Path.Combine(root, "Source"));
                Assert.Equal("Conflict between selected source and deleted files review folder path. Please check settings.", form.MessageStripStatusLabel.Text);
                Assert.False(form.SyncButton.Visible);

                // The target's copy of a.txt cannot be overwritten (immutable even for root).
                Sync.SyncSettings = new Settings { AllowSameDrive = true, AllowFixedTargetDrive = true, ReviewDeletingFiles = false };
                // These settings no longer move deleted files, so the same source now drops
                // without a conflict.
                SyncTests.Drop(form, "SourcePanel", Path.Combine(root, "Source"));
                System.Diagnostics.Process.Start("chattr", "+i \"" + readOnly + "\"").WaitForExit();
                try
                {
                    form.SyncButton.PerformClick();
                    // Waits until the run is no longer busy; DoEvents then lets the form process
                    // pending messages so its end-of-run updates are shown.
                    Assert.True(Ui.Until(() => !form.SyncProcess.IsBusy));
                    Application.DoEvents();
                }
                finally
                {
                    // The flag is cleared in finally so the file can be changed or removed even
                    // when an assertion fails.
                    System.Diagnostics.Process.Start("chattr", "-i \"" + readOnly + "\"").WaitForExit();
                }
                // The error message names the file that could not be written, and every control is
                // enabled again.
                Assert.Contains(readOnly, form.MessageStripStatusLabel.Text);
                Assert.True(form.MessageStripStatusLabel.Visible);
                Assert.True(form.SourceButton.Enabled && form.TargetButton.Enabled && form.SyncButton.Enabled && form.SettingsMenu.Enabled);
                // The failed copy left the target's content as it was.
                Assert.Equal("old", File.ReadAllText(readOnly));
            }
        }

        [Fact]
        public void AboutShowsTheNameAndVersion()
        {
            using (SyncForm form = new SyncForm())
            {
                form.Show();
                string texts = null;
                Ui.When("About SuperSync", a =>
                {
                    // The expected text means the About window holds exactly two labels: the name,
                    // then "Version" followed by the assembly version.
                    texts = string.Join("|", Ui.All(a).OfType<Label>().Select(l => l.Text));
                    Ui.Click(a, "OK");
                });
                form.AboutMenu.PerformClick();
                Ui.Check();
                Assert.Equal("SuperSync|Version " + typeof(SyncForm).Assembly.GetName().Version, texts);
            }
        }

        [Fact]
        public void SubscriptionWindowShowsTheEndDateAndRejectsBadReferrals()
        {
            DateTime end = DateTime.Now.AddDays(30);
            // The end date is stored as text 30 days ahead; the window shows its long date and the
            // day count, "30 day(s)".
            Subscription.SubscriptionInfo = new Subscription.SubscriptionDetails { EndDate = end.ToString() };
            using (SyncForm form = new SyncForm())
            {
                form.Show();
                string[] invalidLines = null;
                Ui.When("SuperSync Subscription", s =>
                {
                    Assert.Equal("SuperSync is subscribed till " + end.ToLongDateString() + " | 30 day(s)", Ui.Field<Label>(s, "lblSubscriptionValidity").Text);
                    TextBox emails = Ui.Field<TextBox>(s, "txtReferralEmails");
                    Label action = Ui.Field<Label>(s, "ActionLabel");

                    emails.Text = "friend@mail";
                    Ui.Click(s, "Refer");
                    // friend@mail is rejected, and the address is named in the action label.
                    Assert.Equal("Invalid email address (friend@mail)", action.Text);

                    // Eleven addresses exceed the limit of ten given in the message.
                    emails.Text = string.Join(",", Enumerable.Repeat("friend@mail.com", 11));
                    Ui.Click(s, "Refer");
                    Assert.Equal("Max 10 email addresses allowed in one go.", action.Text);

                    // The lines of the invalid-address board are captured here before the mixed
                    // list below is submitted.
                    Ui.When("Invalid Emails", b =>
                    {
                        invalidLines = ((MessageBoard)b).MessageBoxTextBoard.Lines;
                        b.Close();
                    });
                    emails.Text = "one@, friend@mail.com; two";
                    Ui.Click(s, "Refer");
                    Assert.Equal("Invalid email addresses.", action.Text);
                    s.Close();
                });
                Ui.Call(form, "SubscriptionMenu_Click", form, EventArgs.Empty);
                Ui.Check();
                // The board's lines were captured inside the dialog callback and are checked here,
                // after the windows have closed.
                Assert.Equal(new[] { "The below email addresses are invalid!", "", "one@", "two" }, invalidLines);
            }
        }

        [Fact]
        public void SyncReportSavesItsLinesToATextFileAndEscapeClosesIt()
        {
            string reportFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".txt");
            MessageBoard board = new MessageBoard { Text = "Sync Report" };
            board.MessageBoxTextBoard.Lines = new[] { "Deleted Files:", "/target/old.txt", "Updated Files:", "/target/new.txt" };
            board.Show();
            Button save = Ui.Field<Button>(board, "SaveButton");
            // A board titled "Sync Report" shows its Save button.
            Assert.True(save.Visible);

            Ui.When("Save Sync Report", d =>
            {
                // The save dialog's file-name box starts as "Sync Report.txt" and is replaced with
                // a temporary path before Save.
                Ui.All(d).OfType<ComboBox>().First(c => c.Text == "Sync Report.txt").Text = reportFile;
                Ui.Click(d, "Save");
            });
            save.PerformClick();
            // Waits until the report file exists and is not empty.
            Assert.True(Ui.Until(() => File.Exists(reportFile) && new FileInfo(reportFile).Length > 0));
            Ui.Check();
            // The saved file holds the board's lines unchanged, one per line.
            Assert.Equal(board.MessageBoxTextBoard.Lines, File.ReadAllLines(reportFile));

            Escape(board);
            // Escape closes the board, which ends up disposed.
            Assert.True(Ui.Until(() => board.IsDisposed));
        }
    }
}
