/*
 * Runs whole syncs through the main form on folders under a new temporary root. Write lays out
 * files, Open shows the form with the given settings and drops Source and Target onto its panels,
 * and RunSync clicks Sync and waits until the run is no longer busy. The settings object passed to
 * Open is the one the form reads through Sync.SyncSettings, so a test changes it between runs to
 * turn on review, reports, content comparison, moving or recycling. Results are read from the
 * files, the status text, and the review or report lines captured from the boards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SuperSync.Tests
{
    public class SyncTests
    {
        /// <summary>
        /// Each test instance gets its own random folder under the temp path.
        /// </summary>
        readonly string Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        string Write(string relativePath, string text)
        {
            string path = Path.Combine(Root, relativePath);
            // Missing parent folders are created first, so deep paths such as "Source/sub/b.txt"
            // can be written in one call.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        internal static void Drop(SyncForm form, string panel, string folder)
        {
            // Wraps one folder path as FileDrop data and calls the handler named after the panel,
            // for example "SourcePanel_OnDrop".
            Ui.Call(form, panel + "_OnDrop", form, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { folder }), 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link));
        }

        SyncForm Open(Settings settings, string source = "Source", string target = "Target")
        {
            Directory.CreateDirectory(Path.Combine(Root, source));
            Directory.CreateDirectory(Path.Combine(Root, target));
            SyncForm form = new SyncForm();
            form.Show();
            // The settings are assigned before the drops because each drop checks the folder pair
            // against them.
            Sync.SyncSettings = settings;
            Drop(form, "SourcePanel", Path.Combine(Root, source));
            Drop(form, "TargetPanel", Path.Combine(Root, target));
            return form;
        }

        static void RunSync(SyncForm form)
        {
            form.SyncButton.PerformClick();
            Assert.True(Ui.Until(() => !form.SyncProcess.IsBusy));
            Ui.Check();
        }

        static Settings OneDisk()
        {
            // All test folders are on the same disk under the temp path, so the same drive and a
            // fixed target must be allowed; review is off so runs do not stop to ask.
            return new Settings { AllowSameDrive = true, AllowFixedTargetDrive = true, ReviewDeletingFiles = false };
        }

        [Fact]
        public void SyncCopiesIntoTheSourceFolderThenReplacesChangedAndDeletesStaleFiles()
        {
            Write("Source/a.txt", "first");
            Write("Source/sub/b.txt", "kept");
            Settings settings = OneDisk();
            using (SyncForm form = Open(settings))
            {
                RunSync(form);
                // The source's files land in Target/Source, a folder named after the source,
                // including subfolders.
                Assert.Equal("first", File.ReadAllText(Path.Combine(Root, "Target/Source/a.txt")));
                Assert.Equal("kept", File.ReadAllText(Path.Combine(Root, "Target/Source/sub/b.txt")));
                Assert.Equal("Sync Complete", form.MessageStripStatusLabel.Text);
                Assert.True(form.SourceButton.Enabled && form.TargetButton.Enabled && form.SyncButton.Enabled && form.SettingsMenu.Enabled);

                // a.txt is dated a minute ahead so it is newer than the target copy even when both
                // are written within the same second.
                File.SetLastWriteTime(Write("Source/a.txt", "second"), DateTime.Now.AddMinutes(1));
                string stale = Write("Target/Source/stale.txt", "old");
                // This changes the same object the form uses, so the next run reviews deletions
                // and writes a report.
                settings.ReviewDeletingFiles = true;
                settings.GenerateSyncReport = true;
                string[] review = null;
                // The review board must list both the stale file and a.txt; answering No then
                // leaves both untouched and the run ends as aborted.
                Ui.When("Review Affected Files", b => { review = ((MessageBoard)b).MessageBoxTextBoard.Lines; b.Close(); });
                Ui.When("Proceed Sync?", m => Ui.Click(m, "No"));
                RunSync(form);
                Assert.Contains(stale, review);
                Assert.Contains(Path.Combine(Root, "Target/Source/a.txt"), review);
                Assert.True(File.Exists(stale));
                Assert.Equal("first", File.ReadAllText(Path.Combine(Root, "Target/Source/a.txt")));
                Assert.Equal("Sync Aborted", form.MessageStripStatusLabel.Text);

                string[] report = null;
                Ui.When("Review Affected Files", b => b.Close());
                // This time the answer is Yes, so the stale file is deleted, a.txt is updated, and
                // the report is captured.
                Ui.When("Proceed Sync?", m => Ui.Click(m, "Yes"));
                Ui.When("Sync Report", b => { report = ((MessageBoard)b).MessageBoxTextBoard.Lines; b.Close(); });
                RunSync(form);
                Assert.False(File.Exists(stale));
                Assert.Equal("second", File.ReadAllText(Path.Combine(Root, "Target/Source/a.txt")));
                string text = string.Join("\n", report);
                // Each report section is a heading line, a blank line, then its paths: stale.txt
                // deleted, a.txt updated, and the unchanged sub/b.txt ignored.
                Assert.Contains("were deleted from target location.\n\n" + stale, text);
                Assert.Contains("were updated in target location.\n\n" + Path.Combine(Root, "Target/Source/a.txt"), text);
                Assert.Contains("were ignored in target location.\n\n" + Path.Combine(Root, "Target/Source/sub/b.txt"), text);
                Assert.Equal("Sync Complete", form.MessageStripStatusLabel.Text);
            }
        }
            [Fact]
        public void StaleTargetFilesGoToTheReviewFolderOrTheRecycleBin()
        {
            Write("Source/a.txt", "a");
            string stale = Write("Target/Source/stale.txt", "old");
            // notes has no extension and also exists in Review with other content, which forces a
            // name clash.
            string plain = Write("Target/Source/notes", "new");
            Write("Review/Source/notes", "earlier");
            Settings settings = OneDisk();
            settings.MoveDeletedFiles = true;
            // Deleted files are moved below Review, keeping the source folder name as a subfolder.
            settings.DeletedFilesFolder = Path.Combine(Root, "Review");
            using (SyncForm form = Open(settings))
            {
                RunSync(form);
                Assert.False(File.Exists(stale));
                Assert.Equal("old", File.ReadAllText(Path.Combine(Root, "Review/Source/stale.txt")));
                Assert.False(File.Exists(plain));
                Assert.Equal("earlier", File.ReadAllText(Path.Combine(Root, "Review/Source/notes")));
                // Because of the clash, the moved file gets the name "notes (2)" and the earlier
                // notes is kept.
                Assert.Equal("new", File.ReadAllText(Path.Combine(Root, "Review/Source/notes (2)")));

                Write("Target/Source/stale.txt", "again");
                // The second run recycles instead of moving; the test only checks that the file is
                // gone from the target.
                settings.MoveDeletedFiles = false;
                settings.RecycleFiles = true;
                RunSync(form);
                Assert.False(File.Exists(stale));
                Assert.Equal("Sync Complete", form.MessageStripStatusLabel.Text);
            }
        }

        [Fact]
        public void CompareFilesReplacesSameSizeAndDateFilesWithOtherContentAndIgnoresIdenticalOnes()
        {
            DateTime written = DateTime.Now.AddHours(-1);
            // Both pairs share size and write time; same.txt matches in content and diff.txt does
            // not.
            foreach (string file in new[] { Write("Source/same.txt", "abc"), Write("Source/diff.txt", "abc"), Write("Target/Source/same.txt", "abc"), Write("Target/Source/diff.txt", "xyz") })
            {
                File.SetLastWriteTime(file, written);
            }
            Settings settings = OneDisk();
            // With CompareFiles on, the contents are compared, so diff.txt is replaced and
            // same.txt is listed as ignored.
            settings.CompareFiles = true;
            settings.GenerateSyncReport = true;
            string report = null;
            // The capture is set up before Open, and the report text is checked after the form is
            // disposed.
            Ui.When("Sync Report", b => { report = string.Join("\n", ((MessageBoard)b).MessageBoxTextBoard.Lines); b.Close(); });
            using (SyncForm form = Open(settings))
            {
                RunSync(form);
            }
            Assert.Equal("abc", File.ReadAllText(Path.Combine(Root, "Target/Source/diff.txt")));
            Assert.Contains("were updated in target location.\n\n" + Path.Combine(Root, "Target/Source/diff.txt"), report);
            Assert.Contains("were ignored in target location.\n\n" + Path.Combine(Root, "Target/Source/same.txt"), report);
        }

        [Fact]
        public void PathRulesRejectNestedSameAndDisallowedTargetsAndARemovedSource()
        {
            Directory.CreateDirectory(Path.Combine(Root, "Target"));
            // Here the target lies inside the source.
            using (SyncForm form = Open(OneDisk(), "Source", "Source/Inner"))
            {
                Assert.Equal("The source and target directory could not be within each other.", form.MessageStripStatusLabel.Text);
                Drop(form, "TargetPanel", Path.Combine(Root, "Source"));
                Assert.Equal("The source and target directory could not be same.", form.MessageStripStatusLabel.Text);
                // Each rule is checked when the target is dropped, and the status text names the
                // rule that failed.
                Sync.SyncSettings.AllowSameDrive = false;
                Drop(form, "TargetPanel", Path.Combine(Root, "Target"));
                Assert.Equal("The source and target drives should not be same.", form.MessageStripStatusLabel.Text);
                Sync.SyncSettings.AllowSameDrive = true;
                Sync.SyncSettings.AllowFixedTargetDrive = false;
                Drop(form, "TargetPanel", Path.Combine(Root, "Target"));
                // With AllowFixedTargetDrive false, a target on a fixed disk is refused and Sync
                // stays hidden.
                Assert.Equal("The target drive is not a removable drive, which is not recommended. Please check settings.", form.MessageStripStatusLabel.Text);
                Assert.False(form.SyncButton.Visible);

                Sync.SyncSettings.AllowFixedTargetDrive = true;
                Drop(form, "TargetPanel", Path.Combine(Root, "Target"));
                Assert.True(form.SyncButton.Visible);
                // The source is removed after a valid pair is set, so the missing folder is caught
                // only when Sync is clicked.
                Directory.Delete(Path.Combine(Root, "Source"), true);
                form.SyncButton.PerformClick();
                Assert.Equal("Source directory does not exist.", form.MessageStripStatusLabel.Text);
            }
        }

        [Fact]
        public void ASourceFileLockedByAnotherProcessIsAskedAboutIgnoreGoesOnAndCancelDeletesNothing()
        {
            string locked = Write("Source/locked.txt", "busy");
            Write("Source/free.txt", "free");
            // flock -F keeps a lock on locked.txt while sleep 60 runs; the half-second pause gives
            // it time to take the lock.
            System.Diagnostics.Process holder = System.Diagnostics.Process.Start("flock", "-F \"" + locked + "\" sleep 60");
            try
            {
                System.Threading.Thread.Sleep(500);
                string prompt = null;
                // Keeps the prompt's first label text, or the window's string if it has no label,
                // then answers Ignore so the sync goes on.
                Ui.When("File in Use", m => { prompt = Ui.All(m).OfType<Label>().Select(l => l.Text).FirstOrDefault() ?? m.ToString(); Ui.Click(m, "Ignore"); });
                using (SyncForm form = Open(OneDisk()))
                {
                    RunSync(form);
                    Assert.Equal("Sync Complete", form.MessageStripStatusLabel.Text);
                    Assert.NotNull(prompt);
                    Assert.True(File.Exists(Path.Combine(Root, "Target/Source/free.txt")));
                    // The ignored file is not copied, while the free one is.
                    Assert.False(File.Exists(Path.Combine(Root, "Target/Source/locked.txt")));

                    // The sync is cancelled (as closing the window does) while the compare waits on the prompt.
                    DateTime written = DateTime.Now.AddHours(-1);
                    // With equal size and time on both copies and CompareFiles on, the run has to
                    // read the locked source to compare, which raises the prompt.
                    File.SetLastWriteTime(locked, written);
                    File.SetLastWriteTime(Write("Target/Source/locked.txt", "busy"), written);
                    string old = Write("Target/Source/gone/old.txt", "old");
                    Sync.SyncSettings.CompareFiles = true;
                    Sync.SyncSettings.RecycleFiles = true;
                    // This prompt's title is "File In Use"; the run is cancelled while it waits,
                    // then Ignore releases it.
                    Ui.When("File In Use", m => { form.SyncProcess.CancelAsync(); Ui.Click(m, "Ignore"); });
                    RunSync(form);
                    Assert.Equal("Sync Aborted", form.MessageStripStatusLabel.Text);
                    // The target-only old.txt remains after the cancelled run, even though
                    // recycling is on.
                    Assert.True(File.Exists(old));
                }
            }
            finally
            {
                // Ends the lock holder even when an assertion failed.
                holder.Kill();
            }
        }

        [Fact]
        public void AnExpiredSubscriptionWaitsForTheCountdownBeforeTheSyncRuns()
        {
            Write("Source/a.txt", "a");
            // Static flag, reset in finally so later tests run without the expired state.
            Sync.Expired = true;
            try
            {
                bool startShownAtFirst = true;
                // Records whether Start was visible when the subscription window first appeared;
                // it must begin hidden.
                Ui.When("SuperSync Subscription", f => startShownAtFirst = Ui.Field<Button>(f, "StartButton").Visible, 10);
                // Clicks Start Sync only once the countdown has made the button visible.
                Ui.When("SuperSync Subscription", f => Ui.Click(f, "Start Sync"), 90, f => Ui.Field<Button>(f, "StartButton").Visible);
                using (SyncForm form = Open(OneDisk()))
                {
                    RunSync(form);
                    Assert.Equal("Sync Complete", form.MessageStripStatusLabel.Text);
                }
                Assert.False(startShownAtFirst);
                // After the wait, the sync runs and copies a.txt.
                Assert.True(File.Exists(Path.Combine(Root, "Target/Source/a.txt")));
            }
            finally
            {
                Sync.Expired = false;
            }
        }
    }
}
