/*
 * Plans and runs a one-way folder sync on a background worker, reporting to a SyncForm through
 * Invoke. InitilizeSync is the entry point: it sums the source tree with GetDirectorySize, walks
 * the target with CalcFlexibleObjects to sort each target file into deletable, replaceable or
 * ignorable lists, checks free disk space, can show the affected files and ask to proceed, and
 * then calls ProcessSync. ProcessSync removes old target entries through MoveDeleteOldFiles,
 * copies source files with CopyFiles and shows a report built from the lists. The lists and size
 * totals filled during planning drive the later space checks, progress bars and report, and
 * AllIsWell is one shared flag that any phase can clear to stop every later phase. The static
 * SyncSettings must hold loaded settings before InitilizeSync runs, since every phase reads it.
 */
using Microsoft.Win32.SafeHandles;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Windows.Forms;
using System.Management;
using System.Xml.Serialization;

namespace SuperSync
{
    /// <summary>
    /// One instance carries the state of one planning and sync run; nothing in this class clears
    /// the lists, counters or AllIsWell, so values left by an earlier call on the same instance
    /// would carry over into the next.
    /// </summary>
    public class Sync
    {
        /// <summary>
        /// When true, InitilizeSync first shows an ExtendForm dialog modally on the UI thread and
        /// then goes on with the sync however the dialog was closed.
        /// </summary>
        public static bool Expired = false;

        /// <summary>
        /// Collects the lines shown after an access failure: the first failing folder creates a
        /// three-entry array (header, blank line, path) and each later one appends one more path,
        /// which is how InitilizeSync tells one denied folder from several.
        /// </summary>
        public BoardMessage AccessExceptionMessage = new BoardMessage();

        /// <summary>
        /// Target files and folders with no source counterpart; CalcFlexibleObjects adds each
        /// folder's contents ahead of the folder itself, and MoveDeleteOldFiles works through them
        /// in that order.
        /// </summary>
        public List<SyncObjects> DeletableObjectList = new List<SyncObjects>();
        /// <summary>
        /// Target files that CopyFiles will overwrite when OverwriteDiffSizefiles is on; CopyFiles
        /// looks paths up here case-insensitively through IsReplacableObject.
        /// </summary>
        public List<SyncObjects> ReplacableObjectList = new List<SyncObjects>();
        /// <summary>
        /// Target files left as they are; they appear only in the review window and the report.
        /// </summary>
        public List<SyncObjects> IgnorableObjectList = new List<SyncObjects>();
        /// <summary>
        /// Deletable entries that were in use or could not be removed or moved; ProcessSync drops
        /// them from DeletableObjectList before building the report, so the report lists only
        /// entries that were handled.
        /// </summary>
        public List<SyncObjects> BusyObjectsList = new List<SyncObjects>();

        /// <summary>
        /// Number of files seen by GetDirectorySize; after planning it holds the source file count,
        /// which sets the copy progress bar maximum and the percentage in the window title.
        /// </summary>
        public int FilesCounter = 0;
        /// <summary>
        /// Running byte total filled by GetDirectorySize; the method only ever adds to it, so
        /// callers read it and reset it to zero after each measured tree.
        /// </summary>
        public long DirectorySize = 0;

        /// <summary>
        /// Bytes of target files that stay in place, counted as reusable space in the free-space
        /// check when not overwriting everything.
        /// </summary>
        public long IgnorableObjectsSize = 0;
        /// <summary>
        /// Bytes of target files that will be deleted, moved or replaced; used as space the sync
        /// frees on the target and as the room needed on the review folder's drive.
        /// </summary>
        public long FlexibleObjectsSize = 0;

        /// <summary>
        /// Shared success flag, cleared on access denial, cancellation during planning, or an Abort
        /// answer in a file-in-use prompt; it is checked before recursing and before each later
        /// phase so that one failure stops the rest of the run.
        /// </summary>
        public bool AllIsWell = true;

        /// <summary>
        /// Static settings read by every phase; InitilizeSync dereferences them without a null
        /// check, so they must be assigned before it runs.
        /// </summary>
        public static Settings SyncSettings;

        /// <summary>
        /// Next value for the active progress bar; it starts at 1 so the bar shows 1 after the
        /// first item. It is incremented inside Invoke on the UI thread, and Invoke waits for that
        /// call to finish, so the worker sees each increment before its next item.
        /// </summary>
        public int ProgressCounter = 1;

        /// <summary>
        /// Win32 error code for a sharing violation, which FileInUse treats as the one sign that
        /// another process holds the file.
        /// </summary>
        private const int ERROR_SHARING_VIOLATION = 32;

        /// <summary>
        /// Direct call to the Win32 CreateFile so FileInUse can read the raw last error;
        /// SetLastError makes Marshal.GetLastWin32Error meaningful after the call. The .NET enums
        /// are passed as the Win32 access, share, disposition and flag values.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern SafeFileHandle CreateFile
        (
          string lpFileName,
          FileSystemRights dwDesiredAccess,
          FileShare dwShareMode,
          IntPtr securityAttrs,
          FileMode dwCreationDisposition,
          FileOptions dwFlagsAndAttributes,
          IntPtr hTemplateFile
        );

        /// <summary>
        /// Loads Settings by XML deserialization from the per-user local application data folder;
        /// returns null when the file does not exist, and lets a deserialization exception
        /// propagate after the reader is closed.
        /// </summary>
        public static Settings ReadSettings()
        {
            Settings SettingsData;
            // Plain concatenation with no separator added, so any separator must come from
            // AppInfo.ConfigFile.
            string SettingsPath = Application.LocalUserAppDataPath + AppInfo.ConfigFile;

            if (File.Exists(SettingsPath))
            {
                XmlSerializer Deserializer = new XmlSerializer(typeof(Settings));
                TextReader reader = new StreamReader(SettingsPath);
                // The finally closes the reader whether or not Deserialize throws.
                try
                {
                    SettingsData = (Settings)Deserializer.Deserialize(reader);
                }
                finally
                {
                    reader.Close();
                }
            }
            else
            {
                SettingsData = null;
            }

            return (SettingsData);
        }
        /// <summary>
        /// Adds the byte length of every file under path to DirectorySize and counts each into
        /// FilesCounter, depth first. A denied folder is recorded in AccessExceptionMessage and
        /// clears AllIsWell; after that no deeper folders are entered, but sibling calls already
        /// queued in a parent loop still try their own files, so several denied folders can be
        /// collected in one run.
        /// </summary>
        private void GetDirectorySize(string path, SyncForm MainSyncForm, DoWorkEventArgs e)
        {
            // Cancellation is tested once per folder, so a cancelled run stops at the next folder
            // rather than part way through a file list.
            if (MainSyncForm.SyncProcess.CancellationPending)
            {
                AbortMessage(MainSyncForm);
                AllIsWell = false;
                e.Cancel = true;
                return;
            }

            // Substring match on the whole lowercased path, so these system folders and everything
            // below them are skipped, as is any path that merely contains the names.
            if (!path.ToLower().Contains("$RECYCLE.BIN".ToLower()) && !path.ToLower().Contains("System Volume Information".ToLower()))
            {
                try
                {
                    foreach (string FilePath in Directory.GetFiles(path))
                    {
                        FileInfo NewFile = new FileInfo(FilePath);
                        // Example: files of 100 and 250 bytes raise DirectorySize by 350 and
                        // FilesCounter by 2.
                        DirectorySize = DirectorySize + NewFile.Length;
                        FilesCounter++;
                    }
                }
                catch (UnauthorizedAccessException Ex)
                {
                    AllIsWell = false;

                    // Null means this is the first denied folder of the run, so the array starts
                    // with the source-path header and a blank line.
                    if (AccessExceptionMessage.MessageArray == null)
                    {
                        // Three entries on first creation; InitilizeSync relies on this count when
                        // choosing its status text.
                        AccessExceptionMessage.MessageArray = new string[] { "SuperSync could not access below folder(s). Sync process was aborted due to insufficient access of the selected source path.", Environment.NewLine, path };
                    }
                    else
                    {
                        // Arrays do not grow, so a resized copy gets the new path in its last slot
                        // and is then stored back through the property.
                        string[] MessageLines = AccessExceptionMessage.MessageArray;
                        Array.Resize(ref MessageLines, MessageLines.Length + 1);
                        MessageLines[MessageLines.Length - 1] = path;
                        AccessExceptionMessage.MessageArray = MessageLines;
                    }

                    // Label updates go through Invoke because this code runs on the worker thread.
                    MainSyncForm.Invoke((MethodInvoker)(() =>
                    {
                        MainSyncForm.ActionLabel.Text = "Access Denied";
                        MainSyncForm.ActionLabel.ForeColor = Color.Red;

                        MainSyncForm.MessageStripStatusLabel.Text = Ex.Message;
                        MainSyncForm.MessageStripStatusLabel.ForeColor = Color.Red;
                    }));
                }
                finally
                {
                    // Recursion sits in finally so it follows both the normal path and the
                    // access-denied path; the AllIsWell test is what stops descent once a denial
                    // or cancellation has happened.
                    if (AllIsWell)
                    {
                        foreach (string subdir in Directory.GetDirectories(path))
                        {
                            GetDirectorySize(subdir, MainSyncForm, e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the target tree beside the source tree and sorts each target file. No same-named
        /// source file makes it deletable; with ReplaceDiffSizeFiles on, a differing length or an
        /// older target write time makes it replaceable. A remaining match is byte-compared when
        /// CompareFiles is on and kept or replaced by the result; every other match is ignorable.
        /// Sizes go into FlexibleObjectsSize for deletable and replaceable files and into
        /// IgnorableObjectsSize for kept ones. Target subfolders with no source counterpart are
        /// added as deletable after their contents.
        /// </summary>
        private void CalcFlexibleObjects(string SourcePath, string TargetPath, bool ReplaceDiffSizeFiles, bool CompareFiles, SyncForm MainSyncForm, DoWorkEventArgs e)
        {
            if (MainSyncForm.SyncProcess.CancellationPending)
            {
                AbortMessage(MainSyncForm);
                AllIsWell = false;
                e.Cancel = true;
                return;
            }

            // A target folder that does not exist yet, such as a root folder still to be created,
            // gives nothing to classify.
            if (Directory.Exists(TargetPath))
            {
                if (!TargetPath.ToLower().Contains("$RECYCLE.BIN".ToLower()) && !TargetPath.ToLower().Contains("System Volume Information".ToLower()))
                {
                    try
                    {
                        // Cancellation is also tested per file here, since a byte comparison can
                        // make a single folder slow.
                        foreach (string TargetFileName in Directory.GetFiles(TargetPath))
                        {
                            if (MainSyncForm.SyncProcess.CancellationPending)
                            {
                                AbortMessage(MainSyncForm);
                                AllIsWell = false;
                                e.Cancel = true;
                                return;
                            }

                            FileInfo CurrentTargetFile = new FileInfo(TargetFileName);

                            // The counterpart is looked up by file name only, inside the matching
                            // source folder.
                            string SourceFile = SourcePath + "\\" + CurrentTargetFile.Name;


                            if (File.Exists(SourceFile))
                            {
                                if (ReplaceDiffSizeFiles)
                                {
                                    FileInfo CurrentSourceFile = new FileInfo(SourceFile);

                                    // Example: a 100-byte target with a 120-byte source is
                                    // replaceable whatever the dates; two 100-byte files are
                                    // replaceable only if the target was last written before the
                                    // source.
                                    if (CurrentTargetFile.Length != CurrentSourceFile.Length || (File.GetLastWriteTime(CurrentTargetFile.FullName) < File.GetLastWriteTime(CurrentSourceFile.FullName)))
                                    {
                                        FlexibleObjectsSize = FlexibleObjectsSize + CurrentTargetFile.Length;

                                        SyncObjects NewTargetFileItem = new SyncObjects();
                                        NewTargetFileItem.SyncObject = CurrentTargetFile.FullName;

                                        ReplacableObjectList.Add(NewTargetFileItem);
                                    }
                                    else
                                    {
                                        // Reached only when lengths are equal and the target is
                                        // not older, so a byte comparison is the remaining way to
                                        // find a difference.
                                        if (CompareFiles)
                                        {
                                            MainSyncForm.Invoke((MethodInvoker)(() =>
                                            {
                                                MainSyncForm.ActionLabel.Text = "Comparing " + ChkFixStrLength(CurrentSourceFile.FullName);

                                                // Shrinks the status font to fit the long comparison
                                                // text; the abort handlers set it back to 10.
                                                MainSyncForm.MessageStripStatusLabel.Font = new Font(MainSyncForm.MessageStripStatusLabel.Font.FontFamily, (float)9.0);
                                                MainSyncForm.MessageStripStatusLabel.Text = "With File " + ChkFixStrLength(CurrentTargetFile.FullName);
                                            }));

                                            bool SkipCheck = false;

                                            // Any answer other than Abort or Ignore is a retry and
                                            // tests the file again; Abort ends the whole run,
                                            // Ignore skips the byte comparison and keeps the
                                            // target.
                                            while (FileInUse(CurrentSourceFile.FullName))
                                            {
                                                DialogResult CurrentResult = MessageBox.Show("File in use." + "\n" + CurrentSourceFile.FullName + "\n" + "Please close file and retry.", "File In Use", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                                                if (CurrentResult == DialogResult.Abort)
                                                {
                                                    AllIsWell = false;
                                                    // Setting e.Cancel marks the background work as
                                                    // cancelled, and clearing AllIsWell stops the
                                                    // caller's loops and InitilizeSync's later phases.
                                                    e.Cancel = true;

                                                    MainSyncForm.Invoke((MethodInvoker)(() =>
                                                    {
                                                        MainSyncForm.ActionLabel.Text = "";

                                                        MainSyncForm.MessageStripStatusLabel.Text = "Sync Aborted";
                                                        MainSyncForm.MessageStripStatusLabel.ForeColor = Color.Red;
                                                        MainSyncForm.MessageStripStatusLabel.Font = new Font(MainSyncForm.MessageStripStatusLabel.Font.FontFamily, (float)10.0);
                                                    }));

                                                    // Buttons are re-enabled here because the run ends
                                                    // on this path, and InitilizeSync re-enables them on
                                                    // a failed plan only after an access denial.
                                                    EnableButtons(MainSyncForm);

                                                    return;
                                                }
                                                else if (CurrentResult == DialogResult.Ignore)
                                                {
                                                    SkipCheck = true;

                                                    break;
                                                }
                                            }

                                            // The same prompt for the target file; an Ignore on
                                            // the source has already set SkipCheck, but this loop
                                            // still runs and can still abort.
                                            while (FileInUse(CurrentTargetFile.FullName))
                                            {
                                                DialogResult CurrentResult = MessageBox.Show("File in use." + "\n" + CurrentTargetFile.FullName + "\n" + "Please close file and retry.", "File In Use", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                                                if (CurrentResult == DialogResult.Abort)
                                                {
                                                    AllIsWell = false;
                                                    e.Cancel = true;

                                                    MainSyncForm.Invoke((MethodInvoker)(() =>
                                                    {
                                                        MainSyncForm.ActionLabel.Text = "";

                                                        MainSyncForm.MessageStripStatusLabel.Text = "Sync Aborted";
                                                        MainSyncForm.MessageStripStatusLabel.ForeColor = Color.Red;
                                                        MainSyncForm.MessageStripStatusLabel.Font = new Font(MainSyncForm.MessageStripStatusLabel.Font.FontFamily, (float)10.0);
                                                    }));

                                                    EnableButtons(MainSyncForm);

                                                    return;
                                                }
                                                else if (CurrentResult == DialogResult.Ignore)
                                                {
                                                    SkipCheck = true;

                                                    break;
                                                }
                                            }


                                            // Lengths are equal at this point, so twice the source
                                            // length is the combined size of the two arrays
                                            // IdenticalFiles reads into memory.
                                            ulong DoubleFileSizeOfSourceFile = Convert.ToUInt64(CurrentSourceFile.Length * 2);

                                            // Example: a pair of 300000000-byte files gives
                                            // 600000000, above 536870912, so the pair is kept
                                            // without comparison; files of 268435456 bytes or less
                                            // are compared.
                                            if (SkipCheck || (DoubleFileSizeOfSourceFile > 536870912))
                                            {
                                                IgnorableObjectsSize = IgnorableObjectsSize + CurrentTargetFile.Length;

                                                SyncObjects NewTargetFileItem = new SyncObjects();
                                                NewTargetFileItem.SyncObject = CurrentTargetFile.FullName;

                                                IgnorableObjectList.Add(NewTargetFileItem);
                                            }
                                            else if (IdenticalFiles(CurrentSourceFile.FullName, CurrentTargetFile.FullName))
                                            {
                                                IgnorableObjectsSize = IgnorableObjectsSize + CurrentTargetFile.Length;

                                                SyncObjects NewTargetFileItem = new SyncObjects();
                                                NewTargetFileItem.SyncObject = CurrentTargetFile.FullName;

                                                IgnorableObjectList.Add(NewTargetFileItem);
                                            }
                                            else
                                            {
                                                // A byte difference with equal length and date order
                                                // still schedules the target for replacement.
                                                FlexibleObjectsSize = FlexibleObjectsSize + CurrentTargetFile.Length;

                                                SyncObjects NewTargetFileItem = new SyncObjects();
                                                NewTargetFileItem.SyncObject = CurrentTargetFile.FullName;

                                                ReplacableObjectList.Add(NewTargetFileItem);
                                            }
                                        }
                                        else
                                        {
                                            // With comparison off, equal length and a target not
                                            // older than the source count as unchanged.
                                            IgnorableObjectsSize = IgnorableObjectsSize + CurrentTargetFile.Length;

                                            SyncObjects NewTargetFileItem = new SyncObjects();
                                            NewTargetFileItem.SyncObject = CurrentTargetFile.FullName;

                                            IgnorableObjectList.Add(NewTargetFileItem);
                                        }
                                    }
                                }
                                else
                                {
                                    // With ReplaceDiffSizeFiles off every target file with a
                                    // source counterpart is kept; InitilizeSync always passes
                                    // false here when OverwriteAllFiles is set.
                                    IgnorableObjectsSize = IgnorableObjectsSize + CurrentTargetFile.Length;

                                    SyncObjects NewTargetFileItem = new SyncObjects();
                                    NewTargetFileItem.SyncObject = CurrentTargetFile.FullName;

                                    IgnorableObjectList.Add(NewTargetFileItem);
                                }
                            }
                            else
                            {
                                // No same-named source file: the target file is scheduled for
                                // removal and its size counted as space that will be freed.
                                FlexibleObjectsSize = FlexibleObjectsSize + CurrentTargetFile.Length;

                                SyncObjects NewTargetFileItem = new SyncObjects();
                                NewTargetFileItem.SyncObject = CurrentTargetFile.FullName;

                                DeletableObjectList.Add(NewTargetFileItem);
                            }
                        }
                    }
                    catch (UnauthorizedAccessException Ex)
                    {
                        AllIsWell = false;

                        // Same accumulation as in GetDirectorySize, with a target-path header when
                        // this is the first denial of the run.
                        if (AccessExceptionMessage.MessageArray == null)
                        {
                            AccessExceptionMessage.MessageArray = new string[] { "SuperSync could not access below folder(s). Sync process was aborted due to insufficient access of the selected target path.", Environment.NewLine, TargetPath };
                        }
                        else
                        {
                            string[] MessageLines = AccessExceptionMessage.MessageArray;
                            Array.Resize(ref MessageLines, MessageLines.Length + 1);
                            MessageLines[MessageLines.Length - 1] = TargetPath;
                            AccessExceptionMessage.MessageArray = MessageLines;
                        }

                        MainSyncForm.Invoke((MethodInvoker)(() =>
                        {
                            MainSyncForm.ActionLabel.Text = "Access Denied";
                            MainSyncForm.ActionLabel.ForeColor = Color.Red;

                            MainSyncForm.MessageStripStatusLabel.Text = Ex.Message;
                            MainSyncForm.MessageStripStatusLabel.ForeColor = Color.Red;
                        }));
                    }
                    finally
                    {
                        // As in GetDirectorySize, descent happens in finally and only while
                        // AllIsWell holds.
                        if (AllIsWell)
                        {
                            foreach (string SubTargetDir in Directory.GetDirectories(TargetPath))
                            {
                                // e.Cancel is tested per subfolder so that an Abort answered
                                // deeper down stops the remaining siblings; system folders are
                                // skipped as in the other walks.
                                if (!e.Cancel && !SubTargetDir.ToLower().Contains("$RECYCLE.BIN".ToLower()) && !SubTargetDir.ToLower().Contains("System Volume Information".ToLower()))
                                {
                                    // The source counterpart is formed by replacing the target
                                    // prefix with the source path plus a separator.
                                    string SubSourceDir = SubTargetDir.Replace(TargetPath, SourcePath + "\\");

                                    // Recursing before the existence test below puts a missing
                                    // folder's files and subfolders into DeletableObjectList ahead
                                    // of the folder itself; MoveDeleteOldFiles relies on this when
                                    // it deletes folders only once they are empty.
                                    CalcFlexibleObjects(SubSourceDir, SubTargetDir, ReplaceDiffSizeFiles, CompareFiles, MainSyncForm, e);

                                    if (!Directory.Exists(SubTargetDir.Replace(TargetPath, SourcePath + "\\")))
                                    {
                                        SyncObjects CurrentTargetDirItem = new SyncObjects();
                                        CurrentTargetDirItem.SyncObject = SubTargetDir;

                                        DeletableObjectList.Add(CurrentTargetDirItem);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Entry point run on the background worker. It measures the source, plans target changes,
        /// checks space by one of two rules chosen by OverwriteAllFiles, shows the review list and
        /// a confirmation when ReviewDeletingFiles is on and something would be deleted or
        /// replaced, and runs ProcessSync. When planning failed it shows the collected denied
        /// folders if an access denial caused the failure.
        /// </summary>
        public void InitilizeSync(string SourcePath, string TargetPath, SyncForm MainSyncForm, DoWorkEventArgs e)
        {
            // Check if application is expired.
            if (Sync.Expired == true)
            {
                MainSyncForm.Invoke((MethodInvoker)(() =>
                {
                    ExtendForm ExtendDialog = new ExtendForm();
                    ExtendDialog.ShowDialog(MainSyncForm);
                }));
            }

            DirectoryInfo SourceDirectoryInfo = new DirectoryInfo(SourcePath);

            DirectoryInfo TargetDirectoryInfo = new DirectoryInfo(TargetPath);
            // Drive of the target, used for every free-space test below; its string form is the
            // drive root compared against other roots.
            DriveInfo TargetRootInfo = new DriveInfo(TargetDirectoryInfo.Root.ToString());

            MainSyncForm.Invoke((MethodInvoker)(() =>
            {
                MainSyncForm.MessageStripStatusLabel.Text = "Calculating required disk space for sync ...";

                if (MainSyncForm.ForeColor != Color.Indigo)
                {
                    MainSyncForm.MessageStripStatusLabel.ForeColor = Color.Indigo;
                }
            }));

            // Get the size of the source directory
            GetDirectorySize(SourcePath, MainSyncForm, e);
            // Captured before the reset because DirectorySize is reused to measure the target in
            // the overwrite branch.
            long TotalFilesSize = DirectorySize;

            // Reset the total size counter so that it doesn't add the sizes after this function.
            DirectorySize = 0;

            // Setting up variables which contain target path, overwriteall, overwritediffsize, compare definitions in case 
            // they are changed due to the creation of the root folder. 
            string TargetPathWithRoot = TargetPath;

            // Local copies of the two settings, so a hard overwrite run can turn them off below
            // without changing the stored settings.
            bool PrimaryOverwrite = SyncSettings.OverwriteDiffSizefiles;
            bool PrimaryCompare = SyncSettings.CompareFiles;

            if (SyncSettings.OverwriteAllFiles && PrimaryOverwrite)
            {
                // Since we are running a hard sync, overwirtediff and compare files checks are unneccessary.
                PrimaryOverwrite = false;
                PrimaryCompare = false;
            }


            // Mirrors CreateRootFolder so the planned target paths match the folder CopyFiles will
            // write to. Example: source D:\Photos with target E:\Backup nests into
            // E:\Backup\Photos because the names differ; with target E:\Photos it does not nest; a
            // source that is itself a drive root never nests.
            if (SyncSettings.CreateRootFolder && Directory.GetDirectoryRoot(SourcePath) != SourcePath)
            {
                if (Directory.GetDirectoryRoot(TargetPath).ToLower() == TargetPath.ToLower() || SourceDirectoryInfo.Name != TargetDirectoryInfo.Name)
                {
                    TargetPathWithRoot = TargetPathWithRoot + "\\" + SourceDirectoryInfo.Name;
                }
            }

            // Calculate all other objects that are NOT in source directory. 
            CalcFlexibleObjects(SourcePath, TargetPathWithRoot, PrimaryOverwrite, PrimaryCompare, MainSyncForm, e);

            // AllIsWell is false here after an access denial, a cancellation or an Abort answer
            // during planning.
            if (AllIsWell)
            {

                // Hard overwrite: every source file is copied, so the whole existing target is
                // counted as space that can be reused.
                if (SyncSettings.OverwriteAllFiles == true)
                {
                    // GetDirectorySize also counts target files into FilesCounter, so the source
                    // count is saved and restored to keep the copy progress total right.
                    int SourceFilesCounter = FilesCounter;
                    GetDirectorySize(TargetPath, MainSyncForm, e);
                    long TotalOldFilesSize = DirectorySize;

                    // Reset counters
                    DirectorySize = 0;
                    FilesCounter = SourceFilesCounter;

                    // The review folder is checked only when it is on a different drive than the
                    // target; HasReviewFolderSufficientSpace itself shows an error box if the
                    // folder is missing.
                    if (SyncSettings.MoveDeletedFiles && Directory.GetDirectoryRoot(SyncSettings.DeletedFilesFolder) != TargetRootInfo.ToString() && !HasReviewFolderSufficientSpace(SyncSettings.DeletedFilesFolder, TargetPath))
                    {
                        MainSyncForm.Invoke((MethodInvoker)(() =>
                        {
                            MainSyncForm.ActionLabel.Text = "";

                            MainSyncForm.MessageStripStatusLabel.Text = "Insufficient disk space on 'deleted files review folder drive'. Please check settings.";
                            MainSyncForm.MessageStripStatusLabel.ForeColor = Color.Red;
                        }));

                        EnableButtons(MainSyncForm);
                    }
                    else if (TargetRootInfo.AvailableFreeSpace + TotalOldFilesSize < TotalFilesSize)
                    {
                        MainSyncForm.Invoke((MethodInvoker)(() =>
                        {
                            MainSyncForm.ActionLabel.Text = "";

                            MainSyncForm.MessageStripStatusLabel.Text = "Insufficient disk space on target drive for sync.";
                            MainSyncForm.MessageStripStatusLabel.ForeColor = Color.Red;
                        }));

                        EnableButtons(MainSyncForm);
                    }
                    else
                    {
                        MainSyncForm.Invoke((MethodInvoker)(() =>
                        {
                            MainSyncForm.ActionLabel.Text = "";

                            MainSyncForm.MessageStripStatusLabel.Text = "Ready for sync.";
                            MainSyncForm.MessageStripStatusLabel.ForeColor = Color.Green;
                        }));

                        // The review window and confirmation appear only when something would be
                        // deleted or replaced; otherwise the sync starts at once.
                        if (SyncSettings.ReviewDeletingFiles && (DeletableObjectList.Count > 0 || ReplacableObjectList.Count > 0))
                        {
                            // ShowDeletableObjects blocks until the review window closes, so the
                            // confirmation box appears after it.
                            ShowDeletableObjects(MainSyncForm);

                            MessageBoxButtons CurrentButtons = MessageBoxButtons.YesNo;

                            if (MessageBox.Show("Proceed Sync?", "Proceed Sync?", CurrentButtons, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // ProcessSync gets the unrooted TargetPath and applies the root
                                // folder itself through CreateRootFolder.
                                ProcessSync(MainSyncForm, SyncSettings, SourcePath, TargetPath, e);

                                EnableButtons(MainSyncForm);
                            }
                            else
                            {
                                MainSyncForm.Invoke((MethodInvoker)(() =>
                                {
                                    MainSyncForm.MessageStripStatusLabel.Text = "Sync Aborted";
                                    MainSyncForm.MessageStripStatusLabel.ForeColor = Color.Red;
                                }));

                                EnableButtons(MainSyncForm);
                            }
                        }
                        else
                        {
                            ProcessSync(MainSyncForm, SyncSettings, SourcePath, TargetPath, e);

                            EnableButtons(MainSyncForm);
                        }
                    }
                }
                else
                {
                    // && binds tighter than ||, so this reads as (recycling and free space below
                    // the source size) or (moving to a review folder on the target drive and free
                    // space below the source size); in both cases removed files still take space
                    // on the target drive.
                    if (SyncSettings.RecycleFiles && TargetRootInfo.AvailableFreeSpace < TotalFilesSize || SyncSettings.MoveDeletedFiles && Directory.GetDirectoryRoot(SyncSettings.DeletedFilesFolder).ToLower() == TargetRootInfo.ToString().ToLower() && TargetRootInfo.AvailableFreeSpace < TotalFilesSize)
                    {
                        MainSyncForm.Invoke((MethodInvoker)(() =>
                        {
                            MainSyncForm.ActionLabel.Text = "";

                            MainSyncForm.MessageStripStatusLabel.Text = "Insufficient disk space on target drive for sync.";
                            MainSyncForm.MessageStripStatusLabel.ForeColor = Color.Red;
                        }));

                        EnableButtons(MainSyncForm);
                    }
                    else if (SyncSettings.MoveDeletedFiles && !HasReviewFolderSufficientSpace(SyncSettings.DeletedFilesFolder, TargetPath))
                    {
                        MainSyncForm.Invoke((MethodInvoker)(() =>
                        {
                            MainSyncForm.ActionLabel.Text = "";

                            MainSyncForm.MessageStripStatusLabel.Text = "Insufficient disk space on 'deleted files review folder drive'. Please review settings.";
                            MainSyncForm.MessageStripStatusLabel.ForeColor = Color.Red;
                        }));

                        EnableButtons(MainSyncForm);
                    }
                    else if (TargetRootInfo.AvailableFreeSpace + FlexibleObjectsSize + IgnorableObjectsSize < TotalFilesSize)
                    {
                        MainSyncForm.Invoke((MethodInvoker)(() =>
                        {
                            MainSyncForm.ActionLabel.Text = "";

                            MainSyncForm.MessageStripStatusLabel.Text = "Insufficient disk space on target drive for sync.";
                            MainSyncForm.MessageStripStatusLabel.ForeColor = Color.Red;
                        }));

                        EnableButtons(MainSyncForm);
                    }
                    else
                    {
                        MainSyncForm.Invoke((MethodInvoker)(() =>
                        {
                            MainSyncForm.ActionLabel.Text = "";

                            MainSyncForm.MessageStripStatusLabel.Text = "Ready for sync.";
                            MainSyncForm.MessageStripStatusLabel.ForeColor = Color.Green;
                        }));

                        if (SyncSettings.ReviewDeletingFiles && (DeletableObjectList.Count > 0 || ReplacableObjectList.Count > 0))
                        {
                            ShowDeletableObjects(MainSyncForm);

                            MessageBoxButtons CurrentButtons = MessageBoxButtons.YesNo;

                            // A No answer leaves the target untouched, since no file has been
                            // changed during planning.
                            if (MessageBox.Show("Proceed Sync?", "Proceed Sync?", CurrentButtons, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                ProcessSync(MainSyncForm, SyncSettings, SourcePath, TargetPath, e);

                                EnableButtons(MainSyncForm);
                            }
                            else
                            {
                                MainSyncForm.Invoke((MethodInvoker)(() =>
                                {
                                    MainSyncForm.MessageStripStatusLabel.Text = "Sync Aborted";
                                    MainSyncForm.MessageStripStatusLabel.ForeColor = Color.Red;
                                }));

                                EnableButtons(MainSyncForm);
                            }
                        }
                        else
                        {
                            ProcessSync(MainSyncForm, SyncSettings, SourcePath, TargetPath, e);

                            EnableButtons(MainSyncForm);
                        }
                    }
                }

                // Clears any leftover action text after ProcessSync or a refused space check.
                if (MainSyncForm.ActionLabel.Text != "")
                {
                    MainSyncForm.Invoke((MethodInvoker)(() =>
                    {
                        MainSyncForm.ActionLabel.Text = "";
                    }));
                }
            }
            else
            {
                // Red action text is set only by the access-denied handlers, so this branch shows
                // details only for access failures; otherwise nothing is shown here.
                if (MainSyncForm.ActionLabel.ForeColor == Color.Red)
                {
                    MainSyncForm.Invoke((MethodInvoker)(() =>
                    {
                        MainSyncForm.ActionLabel.ForeColor = Color.Indigo;
                        MainSyncForm.ActionLabel.Text = "";

                        // The first denied folder creates a three-entry array, so more than three
                        // entries means more than one folder was denied.
                        if (AccessExceptionMessage.MessageArray.Length > 3)
                        {
                            MainSyncForm.MessageStripStatusLabel.Text = "Access to some folder(s) were denied.";
                        }
                        else
                        {
                            MainSyncForm.MessageStripStatusLabel.Text = "Access to the folder was denied.";
                        }
                    }));

                    // Append a blank line and a hint to the current output.
                    string[] MessageLines = AccessExceptionMessage.MessageArray;
                    Array.Resize(ref MessageLines, MessageLines.Length + 2);
                    MessageLines[MessageLines.Length - 2] = Environment.NewLine;
                    MessageLines[MessageLines.Length - 1] = "Try running the application in administrator mode.";
                    AccessExceptionMessage.MessageArray = MessageLines;

                    // The board lists the header, every denied folder and the hint; ShowDialog
                    // runs through Invoke so the form on the UI thread owns it.
                    MessageBoard DetailStringMessageBox = new MessageBoard();
                    DetailStringMessageBox.Text = "Error";
                    DetailStringMessageBox.MessageBoxTextBoard.Lines = AccessExceptionMessage.MessageArray;
                    DetailStringMessageBox.MessageBoxTextBoard.ForeColor = Color.Maroon;

                    MainSyncForm.Invoke((MethodInvoker)(() =>
                    {
                        DetailStringMessageBox.ShowDialog(MainSyncForm);
                    }));

                    EnableButtons(MainSyncForm);
                }
            }
        }

        /// <summary>
        /// Returns false when the review folder does not exist, after telling the user in a message
        /// box, or when it sits on a different drive than the target and that drive has less free
        /// space than FlexibleObjectsSize. A review folder on the target's own drive always passes,
        /// since the space test is skipped there.
        /// </summary>
        private bool HasReviewFolderSufficientSpace(string ReviewFolder, string TargetPath)
        {
            bool SufficientSpace = true;
            if (Directory.Exists(ReviewFolder))
            {
                DriveInfo DeletedFilesFolderDriveInfo = new DriveInfo(ReviewFolder);

                // Example: 1 GB free on the review drive with 2 GB of files to remove or replace
                // fails the check.
                if (DeletedFilesFolderDriveInfo.ToString() != Directory.GetDirectoryRoot(TargetPath) && (DeletedFilesFolderDriveInfo.AvailableFreeSpace < FlexibleObjectsSize))
                {
                    SufficientSpace = false;
                }
            }
            else
            {
                MessageBox.Show("The mapped 'deleted files folder' does not exist. Please review folder in settings.", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SufficientSpace = false;
            }

            return (SufficientSpace);
        }

        /// <summary>
        /// Runs the two change phases in order: removal of DeletableObjectList entries, then
        /// copying, then the report. The removal bar counts deletable entries and the copy bar
        /// counts source files. An Abort answer during removal skips copying entirely; cancellation
        /// during copying skips the completion message and the report.
        /// </summary>
        private void ProcessSync(SyncForm MainSyncForm, Settings SyncSettings, string SourcePath, string TargetPath, DoWorkEventArgs e)
        {
            MainSyncForm.Invoke((MethodInvoker)(() =>
            {
                MainSyncForm.SyncProgress.Minimum = 0;
                // One step per deletable entry; entries skipped as busy do not advance it.
                MainSyncForm.SyncProgress.Maximum = DeletableObjectList.Count;
                MainSyncForm.SyncProgress.Value = 0;

                MainSyncForm.MessageStripStatusLabel.Visible = false;
                MainSyncForm.SyncProgress.Visible = true;
            }));

            // Removal uses the unrooted TargetPath, so review-folder paths built from it include
            // any root folder name.
            MoveDeleteOldFiles(SyncSettings, MainSyncForm, TargetPath);

            if (AllIsWell)
            {
                // Reset so the copy bar starts again from 1.
                ProgressCounter = 1;

                MainSyncForm.Invoke((MethodInvoker)(() =>
                {
                    MainSyncForm.SyncProgress.Minimum = 0;
                    MainSyncForm.SyncProgress.Value = 0;
                    // FilesCounter holds the source file count from planning, matching the one
                    // step CopyFiles makes per source file.
                    MainSyncForm.SyncProgress.Maximum = FilesCounter;

                    MainSyncForm.ActionLabel.Text = "Copying Files...";
                }));

                List<SyncObjects> CopiedObjectList = new List<SyncObjects>();

                // The root folder is applied only for copying, after removal has finished.
                if (SyncSettings.CreateRootFolder)
                {
                    TargetPath = CreateRootFolder(SourcePath, TargetPath);
                }

                CopyFiles(SourcePath, TargetPath, SyncSettings, MainSyncForm, CopiedObjectList, e);

                // Check for cancelation from copy.
                if (!MainSyncForm.SyncProcess.CancellationPending)
                {
                    MainSyncForm.Invoke((MethodInvoker)(() =>
                    {
                        MainSyncForm.Text = "SuperSync";

                        MainSyncForm.ActionLabel.Text = "";

                        MainSyncForm.SyncProgress.Visible = false;
                        MainSyncForm.MessageStripStatusLabel.Visible = true;

                        // AllIsWell can be false here only after an Abort answer in a file-in-use
                        // prompt during copying.
                        if (AllIsWell)
                        {
                            MainSyncForm.MessageStripStatusLabel.Text = "Sync Complete";
                            MainSyncForm.MessageStripStatusLabel.ForeColor = Color.Green;
                        }
                        else
                        {
                            MainSyncForm.MessageStripStatusLabel.Text = "Sync Aborted";
                            MainSyncForm.MessageStripStatusLabel.ForeColor = Color.Red;
                        }

                    }));

                    if (SyncSettings.GenerateSyncReport)
                    {
                        // Remove all busy objects from the deletable list since they are already handled and have a message prepared.
                        foreach (SyncObjects CurrentBusyObject in BusyObjectsList)
                        {
                            // Busy entries are the same instances that were taken from
                            // DeletableObjectList, so each removal drops the matching entry.
                            DeletableObjectList.Remove(CurrentBusyObject);
                        }

                        // How many lines extra do we need ?
                        short ExtraLines = 0;

                        // One heading line per non-empty section, so the array is sized exactly to
                        // headings plus entries. Example: 2 deleted, 5 copied and 0 ignored give 2
                        // + 5 + 0 + 2 = 9 slots.
                        if (DeletableObjectList.Count > 0) ExtraLines++;
                        if (CopiedObjectList.Count > 0) ExtraLines++;
                        if (IgnorableObjectList.Count > 0) ExtraLines++;

                        string[] ReportFiles = new string[DeletableObjectList.Count + CopiedObjectList.Count + IgnorableObjectList.Count + ExtraLines];

                        int ReportFilesCounter = 0;

                        if (DeletableObjectList.Count > 0)
                        {
                            // The heading follows the same priority as MoveDeleteOldFiles:
                            // recycling before moving, and deleting as the fallback.
                            if (SyncSettings.RecycleFiles)
                            {
                                ReportFiles[ReportFilesCounter] = "The below listed old files were sent to recycle bin from target location." + "\n";
                            }
                            else if (SyncSettings.MoveDeletedFiles)
                            {
                                ReportFiles[ReportFilesCounter] = "The below listed old files were moved to '" + SyncSettings.DeletedFilesFolder + "' from target location." + "\n";
                            }
                            else
                            {
                                ReportFiles[ReportFilesCounter] = "The below listed old files were deleted from target location." + "\n";
                            }

                            ReportFilesCounter++;

                            foreach (SyncObjects CurrentDeletableObject in DeletableObjectList)
                            {
                                ReportFiles[ReportFilesCounter] = CurrentDeletableObject.SyncObject;
                                ReportFilesCounter++;
                            }

                            // The last entry of a section gets two extra line breaks to leave
                            // space before the next heading; the ignored section comes last and
                            // gets none.
                            ReportFiles[ReportFilesCounter - 1] = ReportFiles[ReportFilesCounter - 1] + "\n" + "\n";
                        }

                        if (CopiedObjectList.Count > 0)
                        {
                            ReportFiles[ReportFilesCounter] = "The below listed files were updated in target location." + "\n";
                            ReportFilesCounter++;

                            foreach (SyncObjects CurrentCopiedObject in CopiedObjectList)
                            {
                                ReportFiles[ReportFilesCounter] = CurrentCopiedObject.SyncObject;
                                ReportFilesCounter++;
                            }

                            ReportFiles[ReportFilesCounter - 1] = ReportFiles[ReportFilesCounter - 1] + "\n" + "\n";
                        }

                        if (IgnorableObjectList.Count > 0)
                        {
                            ReportFiles[ReportFilesCounter] = "The below listed files were ignored in target location." + "\n";
                            ReportFilesCounter++;

                            foreach (SyncObjects CurrentIgnoredObject in IgnorableObjectList)
                            {
                                ReportFiles[ReportFilesCounter] = CurrentIgnoredObject.SyncObject;
                                ReportFilesCounter++;
                            }
                        }

                        // Shown whenever reporting is on, even when every section is empty and the
                        // array has no lines.
                        GenerateSyncReport(ReportFiles, MainSyncForm);
                    }
                }

            }
            else
            {
                // Cleanup if Access denied during handling.
                MainSyncForm.Invoke((MethodInvoker)(() =>
                {
                    MainSyncForm.ActionLabel.Text = "";

                    MainSyncForm.SyncProgress.Visible = false;
                    MainSyncForm.MessageStripStatusLabel.Visible = true;

                    MainSyncForm.MessageStripStatusLabel.Text = "Sync Aborted";
                    MainSyncForm.MessageStripStatusLabel.ForeColor = Color.Red;
                }));
            }
        }

        /// <summary>
        /// Returns the folder CopyFiles should write into and creates the nested folder when
        /// needed, using the same rule as InitilizeSync: nest under the source folder's name unless
        /// the source is a drive root, or the target has the same folder name and is not itself a
        /// drive root. An existing nested folder is reused.
        /// </summary>
        private string CreateRootFolder(string SourcePath, string TargetPath)
        {
            DirectoryInfo SourceDirectoryInfo = new DirectoryInfo(SourcePath);
            DirectoryInfo TargetDirectoryInfo = new DirectoryInfo(TargetPath);

            if (Directory.GetDirectoryRoot(SourcePath) != SourcePath)
            {
                if (Directory.GetDirectoryRoot(TargetPath).ToLower() == TargetPath.ToLower() || SourceDirectoryInfo.Name != TargetDirectoryInfo.Name)
                {
                    if (!Directory.Exists(TargetPath + "\\" + SourceDirectoryInfo.Name))
                    {
                        Directory.CreateDirectory(TargetPath + "\\" + SourceDirectoryInfo.Name);
                    }

                    return (TargetPath + "\\" + SourceDirectoryInfo.Name);
                }
            }

            return (TargetPath);
        }

        /// <summary>
        /// Removes each DeletableObjectList entry from the target in one of three ways chosen by
        /// settings: Recycle Bin, move to the review folder, or permanent delete. In every mode a
        /// file in use brings up Abort, Retry or Ignore; Abort clears AllIsWell and returns at
        /// once, Ignore leaves the entry in place and records it in BusyObjectsList. A failed
        /// removal is shown and recorded the same way, and the loop carries on.
        /// </summary>
        private void MoveDeleteOldFiles(Settings SyncSettings, SyncForm MainSyncForm, string TargetPath)
        {
            if (AllIsWell)
            {
                if (SyncSettings.RecycleFiles)
                {
                    MainSyncForm.Invoke((MethodInvoker)(() =>
                    {
                        MainSyncForm.ActionLabel.Text = "Moving old files from target location to Recycle Bin.";
                    }));

                    foreach (SyncObjects CurrentDeletableObject in DeletableObjectList)
                    {
                        // Retry loops; Ignore falls through to the second FileInUse test below,
                        // which sends the still-busy entry to BusyObjectsList.
                        while (FileInUse(CurrentDeletableObject.SyncObject))
                        {
                            DialogResult CurrentResult = MessageBox.Show("Please close file and retry." + "\n" + CurrentDeletableObject.SyncObject, "File in Use", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                            if (CurrentResult == DialogResult.Abort)
                            {
                                AllIsWell = false;

                                return;
                            }
                            else if (CurrentResult == DialogResult.Ignore)
                            {
                                break;
                            }
                        }

                        if (!FileInUse(CurrentDeletableObject.SyncObject))
                        {
                            if (Directory.Exists(CurrentDeletableObject.SyncObject))
                            {
                                try
                                {
                                    // Recycles the whole folder; its deletable contents came
                                    // earlier in the list and have already been recycled.
                                    Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(CurrentDeletableObject.SyncObject, UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                                }
                                catch (Exception Ex)
                                {
                                    BusyObjectsList.Add(CurrentDeletableObject);

                                    MessageBox.Show("Could not delete " + CurrentDeletableObject.SyncObject + "\n" + Ex.Message, "Access Denied", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            else if (File.Exists(CurrentDeletableObject.SyncObject))
                            {
                                try
                                {
                                    // UIOption.OnlyErrorDialogs lets the shell show its own dialog
                                    // only when an error occurs.
                                    FileSystem.DeleteFile(CurrentDeletableObject.SyncObject, UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                                }
                                catch (Exception Ex)
                                {
                                    BusyObjectsList.Add(CurrentDeletableObject);
                                    MessageBox.Show("Could not delete " + CurrentDeletableObject.SyncObject + "\n" + Ex.Message, "Access Denied", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }

                            // Progress advances for each entry that was free at the check, whether
                            // or not its removal then succeeded.
                            MainSyncForm.Invoke((MethodInvoker)(() =>
                            {
                                MainSyncForm.SyncProgress.Value = ProgressCounter;
                                ProgressCounter++;
                            }));
                        }
                        else
                        {
                            BusyObjectsList.Add(CurrentDeletableObject);
                        }
                    }
                }
                else if (SyncSettings.MoveDeletedFiles)
                {
                    MainSyncForm.Invoke((MethodInvoker)(() =>
                    {
                        MainSyncForm.ActionLabel.Text = "Moving old files from target location to deleted files review folder.";
                    }));

                    foreach (SyncObjects CurrentDeletableObject in DeletableObjectList)
                    {
                        while (FileInUse(CurrentDeletableObject.SyncObject))
                        {
                            DialogResult CurrentResult = MessageBox.Show("Please close file and retry." + "\n" + CurrentDeletableObject.SyncObject, "File in Use", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                            if (CurrentResult == DialogResult.Abort)
                            {
                                AllIsWell = false;

                                return;
                            }
                            else if (CurrentResult == DialogResult.Ignore)
                            {
                                break;
                            }
                        }

                        // Example for the relative path below: TargetPath E:\Backup and entry
                        // E:\Backup\Photos\old.jpg give \Photos\old.jpg, keeping the leading
                        // separator and the root folder name.
                        if (!FileInUse(CurrentDeletableObject.SyncObject))
                        {
                            // Root drive has already been replaced, so we use this to crate it on deleted files folder.
                            string RelativePath = CurrentDeletableObject.SyncObject.Remove(0, TargetPath.Length);

                            // A folder entry gets its mirror created in the review folder even if
                            // it ends up empty, and is deleted from the target only when nothing
                            // is left in it; otherwise it is recorded as busy.
                            if (Directory.Exists(CurrentDeletableObject.SyncObject))
                            {
                                // Create the folder structure on review folder. 
                                string BackupFolder = SyncSettings.DeletedFilesFolder + "\\" + RelativePath;
                                if (!Directory.Exists(BackupFolder))
                                {
                                    Directory.CreateDirectory(BackupFolder);
                                }

                                // Directory should be empty as we only move files into review folder and update the dirinfo old list with parent folder if not.
                                if (Directory.GetFiles(CurrentDeletableObject.SyncObject).Length == 0 && Directory.GetDirectories(CurrentDeletableObject.SyncObject).Length == 0)
                                {
                                    try
                                    {
                                        // The directory should be empty beforehand. Use delete function instead of move.
                                        Directory.Delete(CurrentDeletableObject.SyncObject);
                                    }
                                    catch (Exception Ex)
                                    {
                                        BusyObjectsList.Add(CurrentDeletableObject);

                                        MessageBox.Show("Could not delete '" + CurrentDeletableObject.SyncObject + "'\n" + Ex.Message, "Access Denied", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                else
                                {
                                    BusyObjectsList.Add(CurrentDeletableObject);
                                }
                            }
                            else if (File.Exists(CurrentDeletableObject.SyncObject))
                            {
                                // Extract the file name from this string so that we can remove it to get the backup folder directory and send it there.
                                // I am getting the target root as well since the parent folder objects are based the old target path too. Later on we would like to add a new 
                                // parent to the full path rather than in the middle. This is a compromise for that.
                                string[] TempStringSplit = RelativePath.Split('\\', Path.DirectorySeparatorChar);

                                // The last segment is the file name; cutting it from RelativePath
                                // leaves the folder part with its trailing separator, so
                                // FileReviewFolder plus FileName forms the destination path.
                                string FileName = TempStringSplit[TempStringSplit.Length - 1];
                                string FileReviewFolder = SyncSettings.DeletedFilesFolder + "\\" + RelativePath.Substring(0, RelativePath.Length - FileName.Length);

                                // Check if the review folder already has the source folder created. 
                                if (!Directory.Exists(FileReviewFolder))
                                {
                                    Directory.CreateDirectory(FileReviewFolder);
                                }

                                // Name clash in the review folder: the counter starts at 2 and
                                // rises until a free name is found, so old.jpg becomes old
                                // (2).jpg, then old (3).jpg.
                                if (File.Exists(FileReviewFolder + FileName))
                                {
                                    int file_counter = 2;

                                    FileInfo fi = new FileInfo(FileReviewFolder + FileName);

                                    // Built from the full path of the clashing file, so FileName
                                    // now holds a complete destination path that File.Move uses as
                                    // it is.
                                    FileName = fi.FullName.Substring(0, fi.FullName.Length - fi.Extension.Length) + " (" + file_counter + ")" + fi.Extension;

                                    while (File.Exists(FileName))
                                    {
                                        // Count until we get a free location.
                                        file_counter++;

                                        FileName = fi.FullName.Substring(0, fi.FullName.Length - fi.Extension.Length) + " (" + file_counter + ")" + fi.Extension;
                                    }

                                    try
                                    {
                                        File.Move(CurrentDeletableObject.SyncObject, FileName);
                                    }
                                    catch (Exception Ex)
                                    {
                                        BusyObjectsList.Add(CurrentDeletableObject);

                                        MessageBox.Show("Could not move '" + CurrentDeletableObject.SyncObject + "'\n" + Ex.Message, "Access Denied", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                else
                                {
                                    // Move the file into the review folder.
                                    try
                                    {
                                        File.Move(CurrentDeletableObject.SyncObject, FileReviewFolder + FileName);
                                    }
                                    catch (Exception Ex)
                                    {
                                        BusyObjectsList.Add(CurrentDeletableObject);

                                        MessageBox.Show("Could not move '" + CurrentDeletableObject.SyncObject + "'\n" + Ex.Message, "Access Denied", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                            }

                            MainSyncForm.Invoke((MethodInvoker)(() =>
                            {
                                MainSyncForm.SyncProgress.Value = ProgressCounter;
                                ProgressCounter++;
                            }));
                        }
                        else
                        {
                            BusyObjectsList.Add(CurrentDeletableObject);
                        }
                    }
                }
                else
                {
                    MainSyncForm.Invoke((MethodInvoker)(() =>
                    {
                        MainSyncForm.ActionLabel.Text = "Deleting old files from target location.";
                    }));

                    foreach (SyncObjects CurrentDeletableObject in DeletableObjectList)
                    {
                        while (FileInUse(CurrentDeletableObject.SyncObject))
                        {
                            DialogResult CurrentResult = MessageBox.Show("Please close file and retry." + "\n" + CurrentDeletableObject.SyncObject, "File in Use", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                            if (CurrentResult == DialogResult.Abort)
                            {
                                AllIsWell = false;

                                return;
                            }
                            else if (CurrentResult == DialogResult.Ignore)
                            {
                                break;
                            }
                        }

                        if (!FileInUse(CurrentDeletableObject.SyncObject))
                        {
                            MainSyncForm.Invoke((MethodInvoker)(() =>
                            {
                                MainSyncForm.ActionLabel.Text = "Deleting " + ChkFixStrLength(CurrentDeletableObject.SyncObject);
                            }));

                            // Folders are deleted only when empty, relying on their contents
                            // having been deleted earlier in the list.
                            if (Directory.Exists(CurrentDeletableObject.SyncObject))
                            {
                                // Directory should be empty as we only move files into review folder and update the dirinfo old list with parent folder if not.
                                if (Directory.GetFiles(CurrentDeletableObject.SyncObject).Length == 0 && Directory.GetDirectories(CurrentDeletableObject.SyncObject).Length == 0)
                                {
                                    try
                                    {
                                        // The directory should be empty beforehand. Use delete function instead of move.
                                        Directory.Delete(CurrentDeletableObject.SyncObject);
                                    }
                                    catch (Exception Ex)
                                    {
                                        BusyObjectsList.Add(CurrentDeletableObject);

                                        MessageBox.Show("Could not delete '" + CurrentDeletableObject.SyncObject + "'\n" + Ex.Message, "Access Denied", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                else
                                {
                                    BusyObjectsList.Add(CurrentDeletableObject);
                                }
                            }
                            else if (File.Exists(CurrentDeletableObject.SyncObject))
                            {
                                // The ReadOnly attribute is cleared first because File.Delete
                                // refuses read-only files.
                                FileAttributes Attributes = File.GetAttributes(CurrentDeletableObject.SyncObject);
                                if ((Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                                {
                                    Attributes = Attributes & ~FileAttributes.ReadOnly;
                                    File.SetAttributes(CurrentDeletableObject.SyncObject, Attributes);
                                }

                                try
                                {
                                    File.Delete(CurrentDeletableObject.SyncObject);
                                }
                                catch (Exception Ex)
                                {
                                    BusyObjectsList.Add(CurrentDeletableObject);

                                    MessageBox.Show("Could not delete '" + CurrentDeletableObject.SyncObject + "'\n" + Ex.Message, "Access Denied", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }

                            MainSyncForm.Invoke((MethodInvoker)(() =>
                            {
                                MainSyncForm.SyncProgress.Value = ProgressCounter;
                                ProgressCounter++;
                            }));
                        }
                        else
                        {
                            BusyObjectsList.Add(CurrentDeletableObject);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the source tree into TargetPath depth first, creating each target subfolder
        /// before recursing. OverwriteAllFiles copies every file; OverwriteDiffSizefiles copies
        /// over an existing target only if it is in ReplacableObjectList; otherwise only files
        /// missing on the target are copied. Large files go through FileCopy.CopyTo with a per-file
        /// percentage bar, others through FileInfo.CopyTo. Every source file, copied or not,
        /// advances the overall progress and title percentage.
        /// </summary>
        private void CopyFiles(string SourcePath, string TargetPath, Settings SyncSettings, SyncForm MainSyncForm, List<SyncObjects> CopiedObjectList, DoWorkEventArgs e)
        {
            // Cancellation here leaves AllIsWell true; ProcessSync tests CancellationPending
            // itself after this returns.
            if (MainSyncForm.SyncProcess.CancellationPending)
            {
                AbortMessage(MainSyncForm);
                e.Cancel = true;
                return;
            }

            if (AllIsWell)
            {
                if (!SourcePath.ToLower().Contains("$RECYCLE.BIN".ToLower()) && !SourcePath.ToLower().Contains("System Volume Information".ToLower()))
                {
                    // The files of this folder are handled before any of its subfolders.
                    string[] SourceFiles = Directory.GetFiles(SourcePath);
                    for (int i = 0; i < SourceFiles.Length; i++)
                    {
                        string SourceFile = SourceFiles[i];

                        if (MainSyncForm.SyncProcess.CancellationPending)
                        {
                            AbortMessage(MainSyncForm);
                            e.Cancel = true;
                            return;
                        }

                        FileInfo SourceFileInfo = new FileInfo(SourceFile);
                        // The target path is built by swapping the source prefix for the target
                        // prefix in the file path. A drive root source such as D:\ is swapped
                        // without its separator, so D:\a.txt becomes E:\T\a.txt.
                        FileInfo TargetFileInfo = new FileInfo(SourceFile.Replace(SourcePath.TrimEnd('\\'), TargetPath));

                        // Drive of the target folder, tested so that Removable targets switch to
                        // the progress copy at a lower size.
                        DriveInfo TargetFileDriveInfo = new DriveInfo(TargetPath);

                        if (SyncSettings.OverwriteAllFiles)
                        {
                            MainSyncForm.Invoke((MethodInvoker)(() =>
                            {
                                MainSyncForm.ActionLabel.Text = "Copying: " + ChkFixStrLength(SourceFile);
                            }));

                            while (FileInUse(SourceFile))
                            {
                                DialogResult CurrentResult = MessageBox.Show("Please close file and retry." + "\n" + SourceFile, "File in Use", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                                if (CurrentResult == DialogResult.Abort)
                                {
                                    // Abort returns from this folder only; any remaining subfolder
                                    // calls in a parent then find AllIsWell false and do nothing.
                                    AllIsWell = false;

                                    return;
                                }
                                else if (CurrentResult == DialogResult.Ignore)
                                {
                                    break;
                                }
                            }

                            if (!FileInUse(SourceFile))
                            {
                                // Example: a 60000000-byte file takes the progress copy on a
                                // Removable drive but a plain copy elsewhere; above 104857600
                                // bytes every drive uses the progress copy.
                                if ((SourceFileInfo.Length > 52428800 && TargetFileDriveInfo.DriveType == DriveType.Removable) || (SourceFileInfo.Length > 104857600))
                                {
                                    if (TargetFileInfo.Exists)
                                    {
                                        try
                                        {
                                            // The existing target is deleted before the progress
                                            // copy; a failed delete is reported and the copy still
                                            // runs.
                                            TargetFileInfo.Delete();
                                        }
                                        catch (Exception Ex)
                                        {
                                            MessageBox.Show("Could not delete '" + TargetFileInfo.FullName + "'\n" + Ex.Message, "Access Denied", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }

                                    MainSyncForm.FileCopyProgressBar.Invoke((MethodInvoker)(() =>
                                    {
                                        MainSyncForm.FileCopyProgressBar.Minimum = 0;
                                        MainSyncForm.FileCopyProgressBar.Maximum = 100;

                                        MainSyncForm.FileCopyProgressBar.Visible = true;
                                        MainSyncForm.FileCopyProgressBar.Value = 0;
                                    }));

                                    // The callback receives a percentage and forwards it to the
                                    // per-file bar through Invoke.
                                    FileCopy.CopyTo(SourceFileInfo, TargetFileInfo, percCounter =>
                                    {
                                        MainSyncForm.Invoke((MethodInvoker)(() =>
                                        {
                                            MainSyncForm.FileCopyProgressBar.Value = percCounter;
                                        }));
                                    });

                                    // The per-file bar is hidden again after each large file.
                                    MainSyncForm.FileCopyProgressBar.Invoke((MethodInvoker)(() =>
                                    {
                                        MainSyncForm.FileCopyProgressBar.Visible = false;
                                    }));
                                }
                                else
                                {
                                    // Overwrite is passed as true because the target may already
                                    // exist in this mode.
                                    SourceFileInfo.CopyTo(TargetFileInfo.FullName, true);
                                }

                                // Copied targets are recorded only when a report will be shown.
                                if (SyncSettings.GenerateSyncReport)
                                {
                                    SyncObjects NewCopiedObject = new SyncObjects();
                                    NewCopiedObject.SyncObject = TargetFileInfo.FullName;

                                    CopiedObjectList.Add(NewCopiedObject);
                                }
                            }

                        }
                        else
                        {
                            // Existing target files not in ReplacableObjectList are left alone in
                            // this mode.
                            if (SyncSettings.OverwriteDiffSizefiles && TargetFileInfo.Exists)
                            {
                                SyncObjects CurrentSyncObject = new SyncObjects();
                                CurrentSyncObject.SyncObject = TargetFileInfo.FullName;

                                // IsReplacableObject compares full target paths, so the plan and
                                // this path must be built the same way, root folder included.
                                if (IsReplacableObject(CurrentSyncObject))
                                {
                                    MainSyncForm.Invoke((MethodInvoker)(() =>
                                    {
                                        MainSyncForm.ActionLabel.Text = "Copying: " + ChkFixStrLength(SourceFile);
                                    }));

                                    while (FileInUse(SourceFile))
                                    {
                                        DialogResult CurrentResult = MessageBox.Show("Please close file and retry." + "\n" + SourceFile, "File in Use", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                                        if (CurrentResult == DialogResult.Abort)
                                        {
                                            AllIsWell = false;

                                            return;
                                        }
                                        else if (CurrentResult == DialogResult.Ignore)
                                        {
                                            break;
                                        }
                                    }

                                    if (!FileInUse(SourceFile))
                                    {
                                        if ((SourceFileInfo.Length > 52428800 && TargetFileDriveInfo.DriveType == DriveType.Removable) || (SourceFileInfo.Length > 104857600))
                                        {
                                            if (TargetFileInfo.Exists)
                                            {
                                                try
                                                {
                                                    TargetFileInfo.Delete();
                                                }
                                                catch (Exception Ex)
                                                {
                                                    MessageBox.Show("Could not delete '" + TargetFileInfo.FullName + "'\n" + Ex.Message, "Access Denied", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                }
                                            }

                                            MainSyncForm.FileCopyProgressBar.Invoke((MethodInvoker)(() =>
                                            {
                                                MainSyncForm.FileCopyProgressBar.Minimum = 0;
                                                MainSyncForm.FileCopyProgressBar.Maximum = 100;

                                                MainSyncForm.FileCopyProgressBar.Visible = true;
                                                MainSyncForm.FileCopyProgressBar.Value = 0;

                                            }));

                                            FileCopy.CopyTo(SourceFileInfo, TargetFileInfo, percCounter =>
                                            {
                                                MainSyncForm.Invoke((MethodInvoker)(() =>
                                                {
                                                    MainSyncForm.FileCopyProgressBar.Value = percCounter;
                                                }));
                                            });

                                            MainSyncForm.FileCopyProgressBar.Invoke((MethodInvoker)(() =>
                                            {
                                                MainSyncForm.FileCopyProgressBar.Visible = false;
                                            }));
                                        }
                                        else
                                        {
                                            SourceFileInfo.CopyTo(TargetFileInfo.FullName, true);
                                        }

                                        if (SyncSettings.GenerateSyncReport)
                                        {
                                            SyncObjects NewCopiedObject = new SyncObjects();
                                            NewCopiedObject.SyncObject = TargetFileInfo.FullName;

                                            CopiedObjectList.Add(NewCopiedObject);
                                        }
                                    }
                                }

                            }
                            else if (!TargetFileInfo.Exists)
                            {
                                MainSyncForm.Invoke((MethodInvoker)(() =>
                                {
                                    MainSyncForm.ActionLabel.Text = "Copying: " + ChkFixStrLength(SourceFile);
                                }));

                                while (FileInUse(SourceFile))
                                {
                                    DialogResult CurrentResult = MessageBox.Show("Please close file and retry." + "\n" + SourceFile, "File in Use", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                                    if (CurrentResult == DialogResult.Abort)
                                    {
                                        AllIsWell = false;

                                        return;
                                    }
                                    else if (CurrentResult == DialogResult.Ignore)
                                    {
                                        break;
                                    }
                                }

                                if (!FileInUse(SourceFile))
                                {
                                    if ((SourceFileInfo.Length > 52428800 && TargetFileDriveInfo.DriveType == DriveType.Removable) || (SourceFileInfo.Length > 104857600))
                                    {
                                        MainSyncForm.FileCopyProgressBar.Invoke((MethodInvoker)(() =>
                                        {
                                            MainSyncForm.FileCopyProgressBar.Minimum = 0;
                                            MainSyncForm.FileCopyProgressBar.Maximum = 100;

                                            MainSyncForm.FileCopyProgressBar.Visible = true;
                                            MainSyncForm.FileCopyProgressBar.Value = 0;

                                        }));

                                        FileCopy.CopyTo(SourceFileInfo, TargetFileInfo, percCounter =>
                                        {
                                            MainSyncForm.Invoke((MethodInvoker)(() =>
                                            {
                                                MainSyncForm.FileCopyProgressBar.Value = percCounter;
                                            }));
                                        });

                                        MainSyncForm.FileCopyProgressBar.Invoke((MethodInvoker)(() =>
                                        {
                                            MainSyncForm.FileCopyProgressBar.Visible = false;
                                        }));
                                    }
                                    else
                                    {
                                        // No overwrite flag, since the target was just found
                                        // missing.
                                        SourceFileInfo.CopyTo(TargetFileInfo.FullName);
                                    }

                                    if (SyncSettings.GenerateSyncReport)
                                    {
                                        SyncObjects NewCopiedObject = new SyncObjects();
                                        NewCopiedObject.SyncObject = TargetFileInfo.FullName;

                                        CopiedObjectList.Add(NewCopiedObject);
                                    }
                                }
                            }
                        }

                        // Runs for every source file, including skipped and busy ones, so the
                        // counter reaches FilesCounter once all files have been visited.
                        MainSyncForm.Invoke((MethodInvoker)(() =>
                        {
                            // Example: item 3 of 8 gives 37.5, which Math.Round on a decimal
                            // rounds to the even value 38; the title changes only once the value
                            // is above zero.
                            decimal CopiedProgress = Math.Round(Convert.ToDecimal(ProgressCounter) / Convert.ToDecimal(FilesCounter) * 100);

                            if (CopiedProgress > 0)
                            {
                                MainSyncForm.Text = "SuperSync - " + CopiedProgress + "% Complete";
                            }

                            MainSyncForm.SyncProgress.Value = ProgressCounter;
                            ProgressCounter++;

                        }));
                    }
                }

                // Subfolders are created on the target even if they end up holding nothing.
                foreach (string SubSourceDir in Directory.GetDirectories(SourcePath))
                {
                    if (!SubSourceDir.ToLower().Contains("$RECYCLE.BIN".ToLower()) && !SubSourceDir.ToLower().Contains("System Volume Information".ToLower()))
                    {
                        // Same prefix swap as for files, so subfolder paths stay in step with file
                        // paths.
                        string SubTargetDir = SubSourceDir.Replace(SourcePath.TrimEnd('\\'), TargetPath);

                        if (!Directory.Exists(SubTargetDir))
                        {
                            Directory.CreateDirectory(SubTargetDir);
                        }

                        CopyFiles(SubSourceDir, SubTargetDir, SyncSettings, MainSyncForm, CopiedObjectList, e);
                    }
                }
            }
        }


        /// <summary>
        /// Linear, case-insensitive search of ReplacableObjectList by full path, run once for each
        /// existing target file in the OverwriteDiffSizefiles mode.
        /// </summary>
        private bool IsReplacableObject(SyncObjects CurrentSyncObject)
        {
            foreach (SyncObjects ReplacableObject in ReplacableObjectList)
            {
                if (ReplacableObject.SyncObject.ToLower() == CurrentSyncObject.SyncObject.ToLower())
                {
                    return (true);
                }
            }

            return (false);
        }

        /// <summary>
        /// Reads both files whole and compares them byte by byte; returns false on different
        /// lengths or at the first differing byte. Any exception, such as a read failure, returns
        /// true, which CalcFlexibleObjects treats as a reason to keep the target.
        /// </summary>
        private bool IdenticalFiles(string SourceFilePath, string TargetFilePath)
        {
            try
            {
                // This could take for ever!
                byte[] SourceBytes = File.ReadAllBytes(SourceFilePath);
                byte[] TargetBytes = File.ReadAllBytes(TargetFilePath);
                if (SourceBytes.Length == TargetBytes.Length)
                {
                    for (int i = 0; i < SourceBytes.Length; i++)
                    {
                        if (SourceBytes[i] != TargetBytes[i])
                        {
                            return false;
                        }
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // We can not read files that are larger because of low memory. We are going to ignore them.
                return (true);
            }
        }

        /// <summary>
        /// Asks Windows for modify access while letting others only write; the file counts as in
        /// use only when the open fails with a sharing violation. Success or any other failure
        /// gives false.
        /// </summary>
        private bool FileInUse(string fileName)
        {
            bool Inuse = false;

            SafeFileHandle Handle = CreateFile(fileName, FileSystemRights.Modify, FileShare.Write, IntPtr.Zero, FileMode.OpenOrCreate, FileOptions.None, IntPtr.Zero);

            //check if handle is invalid and if so, check whether we have a sharing violation
            if (Handle.IsInvalid && Marshal.GetLastWin32Error() == ERROR_SHARING_VIOLATION)
            {
                Inuse = true;
            }

            // SafeHandle accepts Close on an invalid handle, so the handle is closed on both
            // outcomes.
            Handle.Close();
            return Inuse;
        }

        /// <summary>
        /// Builds the review text: a fixed first line, then a deletable section whose heading
        /// matches the removal mode, then a replaceable section, and shows it modally on the UI
        /// thread. The array holds one line per entry plus one per heading, so it is filled
        /// exactly.
        /// </summary>
        private void ShowDeletableObjects(SyncForm MainSyncForm)
        {
            short ExtraLines = 1; // We will add one line about the sync proccess.
            if (DeletableObjectList.Count > 0) ExtraLines++;
            if (ReplacableObjectList.Count > 0) ExtraLines++;

            string[] FolderArray = new string[DeletableObjectList.Count + ReplacableObjectList.Count + ExtraLines];

            int pointer = 0;

            FolderArray[pointer] = "Sync will proceed with a confirmation once this window is closed." + "\n";
            pointer++;

            if (DeletableObjectList.Count > 0)
            {
                if (SyncSettings.RecycleFiles)
                {
                    FolderArray[pointer] = "The below listed target files will be sent to recycle-bin during sync. Please review." + "\n";
                }
                else if (SyncSettings.MoveDeletedFiles)
                {
                    FolderArray[pointer] = "The below listed target files will be moved to deleted files review folder during sync. Please review." + "\n";
                }
                else
                {
                    FolderArray[pointer] = "The below listed target files will be deleted during sync. Please review." + "\n";
                }

                pointer++;

                foreach (SyncObjects CurrentDeletableFile in DeletableObjectList)
                {
                    FolderArray[pointer] = CurrentDeletableFile.SyncObject;
                    pointer++;
                }
                // Two extra line breaks after the last deletable entry separate it from the
                // replaceable section.
                FolderArray[pointer-1] = FolderArray[pointer-1] + "\n"+"\n";
            }

            if (ReplacableObjectList.Count > 0)
            {
                FolderArray[pointer] = "The below listed target files will be replaced during sync. Please review." + "\n";
                pointer++;

                foreach (SyncObjects CurrentReplacableObject in ReplacableObjectList)
                {
                    FolderArray[pointer] = CurrentReplacableObject.SyncObject;
                    pointer++;
                }
            }


            MessageBoard DetailStringMessageBox = new MessageBoard();
            DetailStringMessageBox.MessageBoxTextBoard.Lines = FolderArray;
            DetailStringMessageBox.Text = "Review Affected Files";

            MainSyncForm.Invoke((MethodInvoker)(() =>
            {
                DetailStringMessageBox.ShowDialog(MainSyncForm);
            }));
        }

        /// <summary>
        /// Shortens a path for the status labels to about 70 characters. The first stage keeps a
        /// head of 64 minus the last segment's length, then "...\" and the last segment. Example:
        /// an 80-character path ending in report.txt keeps 54 head characters, giving 54 + 4 + 10 =
        /// 68. When that is still over 70, the second stage below cuts the path to 63 characters
        /// and inserts an ellipsis, giving 70.
        /// </summary>
        private string ChkFixStrLength(string FilePath)
        {
            if (FilePath.Length > 70)
            {
                string[] TempString = FilePath.Split('\\');

                int AllowedLength = 64 - TempString[TempString.Length - 1].Length;

                if (AllowedLength <= 0)
                {
                    // A last segment of 64 characters or more leaves no room, so the head is cut
                    // to 3 characters and the result goes to the second stage.
                    AllowedLength = 3;
                }

                // Remove keeps the first AllowedLength characters, so the head may end in the
                // middle of a folder name.
                string TempPath = FilePath.Remove(AllowedLength) + "...\\" + TempString[TempString.Length - 1];

                if (TempPath.Length > 70)
                {
                    // Split on periods to find the text after the last one, which the branches
                    // below treat as the extension.
                    TempString = FilePath.Split('.');

                    // When the last period-separated piece is longer than the one before it, the
                    // path is simply cut to 63 characters and "...\..." appended, 70 characters in
                    // all.
                    if (TempString.Length > 1 && TempString[TempString.Length - 1].Length > TempString[TempString.Length - 2].Length)
                    {
                        // The file name has a proper extension, with periods in the source path.
                        while (FilePath.Length > 63)
                        {
                            FilePath = FilePath.Remove(FilePath.Length - 1, 1);
                        }

                        FilePath = FilePath + "...\\" + "...";
                    }
                    else
                    {
                        // Otherwise characters are removed one at a time just before a tail of 4
                        // plus extension-length characters, so the end of the name and its
                        // extension survive; with no period the tail is 4 characters.
                        while (FilePath.Length > 63)
                        {
                            if (TempString.Length > 1)
                            {
                                FilePath = FilePath.Remove((FilePath.Length - 4) - TempString[TempString.Length - 1].Length, 1);
                            }
                            else
                            {
                                FilePath = FilePath.Remove(FilePath.Length - 4, 1);
                            }
                        }

                        // Segregate the extension from the original string, then remove the cahracters. Then an ellipsis and then put back the remainig extension.
                        if (TempString.Length > 1)
                        {
                            // Splits at the same tail and puts "...\..." in front of it, giving 63
                            // + 7 = 70 characters.
                            FilePath = FilePath.Remove((FilePath.Length - 4) - TempString[TempString.Length - 1].Length) + "...\\" + "..." + FilePath.Substring(FilePath.Length - 4 - TempString[TempString.Length - 1].Length);
                        }
                        else
                        {
                            FilePath = FilePath.Remove(FilePath.Length - 4) + "...\\" + "..." + FilePath.Substring(FilePath.Length - 4);
                        }
                    }
                }
                else
                {
                    FilePath = TempPath;
                }
            }

            return (FilePath);
        }

        /// <summary>
        /// Restores the buttons and their images through Invoke, since callers run on the worker
        /// thread.
        /// </summary>
        internal void EnableButtons(SyncForm MainSyncForm)
        {
            MainSyncForm.Invoke((MethodInvoker)(() =>
            {
                MainSyncForm.SettingsMenu.Enabled = true;

                MainSyncForm.SourceButton.Enabled = true;
                MainSyncForm.SourceButton.BackgroundImage = Properties.Resources.SourceButton;

                MainSyncForm.TargetButton.Enabled = true;
                MainSyncForm.TargetButton.BackgroundImage = Properties.Resources.TargetButton;

                MainSyncForm.SyncButton.Enabled = true;
                MainSyncForm.SyncButton.BackgroundImage = Properties.Resources.SyncButton;
            }));
        }

        /// <summary>
        /// Shows the lines as a modal Sync Report board owned by the form; Invoke waits for the
        /// call, so the worker waits until the board is closed.
        /// </summary>
        public void GenerateSyncReport(string[] ReportFiles, SyncForm MainSyncForm)
        {
            MessageBoard DetailStringMessageBox = new MessageBoard();
            DetailStringMessageBox.MessageBoxTextBoard.Lines = ReportFiles;
            DetailStringMessageBox.Text = "Sync Report";

            MainSyncForm.Invoke((MethodInvoker)(() =>
            {
                DetailStringMessageBox.ShowDialog(MainSyncForm);
            }));
        }

        /// <summary>
        /// Puts the form into its aborting state: clears the action text, shows Aborting Sync in
        /// red at size 10 and hides the progress bar. The text test keeps repeated calls during one
        /// cancellation from creating a new font each time.
        /// </summary>
        private void AbortMessage(SyncForm MainSyncForm)
        {
            MainSyncForm.Invoke((MethodInvoker)(() =>
            {
                if (MainSyncForm.ActionLabel.Text != "")
                {
                    MainSyncForm.ActionLabel.Text = "";
                }

                if (MainSyncForm.MessageStripStatusLabel.Text != "Aborting Sync")
                {
                    MainSyncForm.MessageStripStatusLabel.Text = "Aborting Sync";
                    MainSyncForm.MessageStripStatusLabel.ForeColor = Color.Red;
                    MainSyncForm.MessageStripStatusLabel.Font = new Font(MainSyncForm.MessageStripStatusLabel.Font.FontFamily, (float)10.0);
                }

                if (MainSyncForm.SyncProgress.Visible)
                {
                    MainSyncForm.SyncProgress.Visible = false;
                }

                MainSyncForm.MessageStripStatusLabel.Visible = true;
            }));
        }
    }
}
