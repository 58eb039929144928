/*
 * Lets the user edit the sync options and write them out. On Load the checkboxes are filled from
 * Sync.SyncSettings. On Save a new Settings object is built from the checkboxes, serialized to an
 * XML file, stored back in Sync.SyncSettings, and the main form's current source and target
 * selection is reset. The CheckedChanged handlers keep dependent options consistent: recycling and
 * moving deleted files exclude each other, and overwriting all files disables the size-difference
 * and compare options. The hover handlers attach help tooltips. Every closing path (Cancel,
 * Escape, Save) re-enables the main form's SettingsMenu.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SuperSync
{
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// Main form that opened this dialog. After closing it is used to re-enable its settings
        /// menu, and after saving to clear its source and target selection.
        /// </summary>
        private SyncForm theSyncForm;
        /// <summary>
        /// Folder that deleted target files are moved to. It is set by the folder dialog or from
        /// loaded settings, and is saved only while chkMoveDeletedFiles is checked.
        /// </summary>
        private string ReviewFolderPath;
        public SettingsForm(SyncForm MainSyncForm)
        {
            InitializeComponent();
            // The designer sets KeyPreview to true, so the form sees key presses before the
            // focused control, and Escape closes the dialog from any checkbox.
            KeyPress += new KeyPressEventHandler(SettingsForm_KeyPress);
            theSyncForm = MainSyncForm;
        }

        private void CancelSettingsButton_Click(object sender, EventArgs e)
        {
            // Nothing is saved here; edits made in the dialog are discarded and Sync.SyncSettings
            // keeps its previous value.
            Close();
            theSyncForm.SettingsMenu.Enabled = true;
        }

        /// <summary>
        /// Each hover creates a new ToolTip and binds the text to the checkbox. AutomaticDelay of
        /// 2000 ms gives an InitialDelay of 2000, an AutoPopDelay of 20000 and a ReshowDelay of
        /// 400.
        /// </summary>
        private void chkCreateFolder_Mousehover(object sender, EventArgs e)
        {
            string sMsg = "Checking this option will create root directory folder with same name as the selected source directory folder name during sync,";
            sMsg += "\nif the selected target directory is either drive's root directory or the folder name is different from the selected source directory folder name.";
            sMsg += "\nIf the selected target directory folder name is same as the selected source directory folder name, then this option check will be ignored.";
            ToolTip ttTip = new ToolTip();
            ttTip.AutomaticDelay = 2000;
            ttTip.SetToolTip(chkCreateFolder, sMsg);
        }

        private void chkOverwriteDiffSizeFile_Mousehover(object sender, EventArgs e)
        {
            string sMsg = "Checking this option will check and overwrite those files in the target location, which have same name and extension but differs in size or modified date.";
            sMsg += Environment.NewLine + "This will ensure to sync the older files with new ones from source to destination having same name and extension.";
            ToolTip ttTip = new ToolTip();
            ttTip.AutomaticDelay = 2000;
            ttTip.SetToolTip(chkOverwriteDiffSizeFiles, sMsg);
        }

        private void chkCompareFiles_Mousehover(object sender, EventArgs e)
        {
            // The 500 MB limit appears only in this message text; no size check is made in this
            // form.
            string sMsg = "Checking this option will compare files line by line having same name, extension and size.";
            sMsg += "\nCheck this option for document type (text based) files. Files above 500 MB would not be compared.";
            ToolTip ttTip = new ToolTip();
            // 1500 ms here, so the tip appears sooner and stays for 15000 ms.
            ttTip.AutomaticDelay = 1500;
            ttTip.SetToolTip(chkCompareFiles, sMsg);
        }

        private void chkOverwrite_Mousehover(object sender, EventArgs e)
        {
            string sMsg = "If unchecked then SuperSync will ignore files, which already exists in target location with same name and extension. This makes the sync process faster.";
            sMsg += Environment.NewLine + "Check this option to ensure that all pre-existing files in the target location are updated with new files.";
            sMsg += Environment.NewLine + "Checking this option will make it longer to finish the sync process.";
            ToolTip ttTip = new ToolTip();
            ttTip.AutomaticDelay = 2000;
            ttTip.SetToolTip(chkOverWrite, sMsg);
        }

        private void chkRecycle_Mousehover(object sender, EventArgs e)
        {
            string sMsg = "Those target location files, which does not exist in the source location are deleted.";
            sMsg += Environment.NewLine + "By checking this option, such files will be sent to recycle bin instead of being deleted permanently.";
            sMsg += Environment.NewLine + "This option works with removable USB hard drives only, does not works with pen drive or SD cards.";
            ToolTip ttTip = new ToolTip();
            ttTip.AutomaticDelay = 2000;
            ttTip.SetToolTip(chkRecycle, sMsg);
        }

        private void chkMoveDeletedFiles_Mousehover(object sender, EventArgs e)
        {
            string sMsg = "Those target location files, which does not exist in the source location are deleted.";
            sMsg += Environment.NewLine + "By checking this option, such files would be moved to a selected folder for later review instead.";
            ToolTip ttTip = new ToolTip();
            ttTip.AutomaticDelay = 1500;
            ttTip.SetToolTip(chkMoveDeletedFiles, sMsg);
        }

        /// <summary>
        /// Shows the label's own text, the chosen folder path, as its tooltip. No tooltip is set
        /// while moving deleted files is unchecked, when the label is hidden anyway.
        /// </summary>
        private void lblReviewFolderPath_Mousehover(object sender, EventArgs e)
        {
            string sMsg = "";
            if (chkMoveDeletedFiles.Checked)
            {
                sMsg = lblReviewFolderPath.Text;
                ToolTip ttTip = new ToolTip();
                ttTip.AutomaticDelay = 1500;
                ttTip.SetToolTip(lblReviewFolderPath, sMsg);
            }
        }

        private void chkReviewDeletingFiles_Mousehover(object sender, EventArgs e)
        {
            string sMsg = "Those target location files, which does not exist in the source location are deleted.";
            sMsg += Environment.NewLine + "By checking this option, a list of files will be displayed for your review before you proceed for sync.";
            ToolTip ttTip = new ToolTip();
            ttTip.AutomaticDelay = 1500;
            ttTip.SetToolTip(chkReviewDeletingFiles, sMsg);
        }

        /// <summary>
        /// No AutomaticDelay is set, so the ToolTip default of 500 ms applies.
        /// </summary>
        private void chkSyncReport_Mousehover(object sender, EventArgs e)
        {
            string sMsg = "Generates a detailed sync report with a list of affected files.";
            ToolTip ttTip = new ToolTip();
            ttTip.SetToolTip(chkSyncReport, sMsg);
        }

        private void chkAllowFixedTarget_Mousehover(object sender, EventArgs e)
        {
            string sMsg = "Checking this option will allow to select target directory from a fixed hard drive.";
            ToolTip ttTip = new ToolTip();
            ttTip.SetToolTip(chkAllowFixedTarget, sMsg);
        }
        private void chkAllowRemovableSource_Mousehover(object sender, EventArgs e)
        {
            string sMsg = "Checking this option will allow to select source directory from a removable drive like pend drive.";
            ToolTip ttTip = new ToolTip();
            ttTip.SetToolTip(chkAllowRemovableSource, sMsg);
        }
        private void chkAllowSameDrive_Mousehover(object sender, EventArgs e)
        {
            string sMsg = "Checking this option will allow to select source and target directory from same drive.";
            ToolTip ttTip = new ToolTip();
            ttTip.SetToolTip(chkAllowSameDrive, sMsg);
        }

        /// <summary>
        /// Runs whenever the size-difference option changes. Only when it ends up unchecked while
        /// overwrite-all is also unchecked does it ask for confirmation, with No as the default
        /// button. Otherwise it re-enables the compare option.
        /// </summary>
        private void chkOverwriteDiffSizeFile_CheckedChanged(object sender, EventArgs e)
        {
            if (!chkOverwriteDiffSizeFiles.Checked && !chkOverWrite.Checked)
            {
                string sMsg = "It is recommended to keep this option checked to ensure that the latest files are updated in the target location those have same name and extension ";
                sMsg += "but differs in size or modified date.";
                sMsg += Environment.NewLine + Environment.NewLine + "Are you sure you want to uncheck this option?";
                MessageBoxButtons btn = MessageBoxButtons.YesNo;
                if (MessageBox.Show(sMsg, "Overwrite Existing Files with Size Difference?", btn, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                {
                    // Re-checking raises this handler again. That second pass takes the else
                    // branch and re-enables chkCompareFiles.
                    chkOverwriteDiffSizeFiles.Checked = true;
                    return;
                }
                // With neither overwrite rule active, comparing files is disabled in the dialog.
                // Its Checked value is still saved as it stands.
                chkCompareFiles.Enabled = false;
            }
            else
                chkCompareFiles.Enabled = true;
        }

        /// <summary>
        /// Checking the box opens a folder browser. An existing folder selected with OK is stored,
        /// shown in the label, and turns recycling off. A missing folder or Cancel unchecks the box
        /// again. Unchecking clears and hides the label but keeps ReviewFolderPath.
        /// </summary>
        private void chkMoveDeletedFiles_CheckedChanged(object sender, EventArgs e)
        {
            if (chkMoveDeletedFiles.Checked)
            {
                FolderBrowserDialog theFolderBrowser = new FolderBrowserDialog();
                DialogResult dResult = theFolderBrowser.ShowDialog();
                if (dResult == System.Windows.Forms.DialogResult.OK)
                {
                    if (Directory.Exists(theFolderBrowser.SelectedPath))
                    {
                        ReviewFolderPath = theFolderBrowser.SelectedPath;
                        lblReviewFolderPath.Text = "Deleted files would be moved to:" + Environment.NewLine + theFolderBrowser.SelectedPath;
                        if (!lblReviewFolderPath.Visible)
                            lblReviewFolderPath.Visible = true;
                        if (chkRecycle.Checked)
                            chkRecycle.Checked = false;
                    }
                    else
                    {
                        MessageBox.Show("The selected folder '" + theFolderBrowser.SelectedPath + "' does not exist. Please re-select.", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Setting false re-enters this handler through the else branch, which
                        // clears the label.
                        chkMoveDeletedFiles.Checked = false;
                    }
                }
                else if (dResult == System.Windows.Forms.DialogResult.Cancel)
                    chkMoveDeletedFiles.Checked = false;
            }
            else
            {
                lblReviewFolderPath.Text = "";
                if (lblReviewFolderPath.Visible)
                    lblReviewFolderPath.Visible = false;
            }
        }

        /// <summary>
        /// Other half of the mutual exclusion. Unchecking move-deleted runs its handler's else
        /// branch, hiding the folder label.
        /// </summary>
        private void chkRecycle_CheckedChanged(object sender, EventArgs e)
        {
            if (chkRecycle.Checked && chkMoveDeletedFiles.Checked)
                chkMoveDeletedFiles.Checked = false;
        }

        /// <summary>
        /// When all files are overwritten, the size-difference and compare options do not matter,
        /// so they are disabled. Their Checked values are kept and still saved.
        /// </summary>
        private void chkOverWrite_CheckedChanged(object sender, EventArgs e)
        {
            if (chkOverWrite.Checked)
            {
                chkOverwriteDiffSizeFiles.Enabled = false;
                chkCompareFiles.Enabled = false;
            }
            else
            {
                chkOverwriteDiffSizeFiles.Enabled = true;
                chkCompareFiles.Enabled = true;
            }
        }

        /// <summary>
        /// Copies every checkbox into a fresh Settings, writes it as XML, and makes it the live
        /// settings before closing the dialog.
        /// </summary>
        private void SaveSettingsButton_Click(object sender, EventArgs e)
        {
            Settings SyncSetting = new Settings();
            SyncSetting.CreateRootFolder = chkCreateFolder.Checked;
            SyncSetting.OverwriteDiffSizefiles = chkOverwriteDiffSizeFiles.Checked;
            SyncSetting.CompareFiles = chkCompareFiles.Checked;
            SyncSetting.OverwriteAllFiles = chkOverWrite.Checked;
            SyncSetting.RecycleFiles = chkRecycle.Checked;
            if (chkMoveDeletedFiles.Checked)
            {
                SyncSetting.MoveDeletedFiles = true;
                SyncSetting.DeletedFilesFolder = ReviewFolderPath;
            }
            else
                SyncSetting.MoveDeletedFiles = false;

            SyncSetting.ReviewDeletingFiles = chkReviewDeletingFiles.Checked;
            SyncSetting.GenerateSyncReport = chkSyncReport.Checked;
            SyncSetting.AllowFixedTargetDrive = chkAllowFixedTarget.Checked;
            SyncSetting.AllowRemovableSourceDrive = chkAllowRemovableSource.Checked;
            SyncSetting.AllowSameDrive = chkAllowSameDrive.Checked;

            XmlSerializer writer = new XmlSerializer(typeof(Settings));
            // The path is built by plain string concatenation rather than Path.Combine.
            // StreamWriter creates the file or overwrites an existing one.
            TextWriter Filewriter = new StreamWriter(Application.LocalUserAppDataPath + AppInfo.ConfigFile);
            writer.Serialize(Filewriter, SyncSetting);
            // Closing the writer flushes the serialized XML to disk.
            Filewriter.Close();

            // Replacing the static settings means later sync work sees the new options without
            // rereading the file.
            Sync.SyncSettings = SyncSetting;
            Close();
            theSyncForm.SettingsMenu.Enabled = true;
            // Clears the main form's chosen source and target, disables the target button with its
            // disabled image, hides the sync button and clears the status text. A selection made
            // under the previous options is not carried over.
            if (theSyncForm.SourceLabel.Text != "")
                theSyncForm.SourceLabel.Text = "";
            if (theSyncForm.TargetLabel.Text != "")
                theSyncForm.TargetLabel.Text = "";
            if (theSyncForm.TargetButton.Enabled)
            {
                theSyncForm.TargetButton.Enabled = false;
                theSyncForm.TargetButton.BackgroundImage = Properties.Resources.DisabledTargetButton;
            }
            if (theSyncForm.SyncButton.Visible)
                theSyncForm.SyncButton.Visible = false;
            if (theSyncForm.MessageStripStatusLabel.Text != "")
                theSyncForm.MessageStripStatusLabel.Text = "";
        }

        /// <summary>
        /// Copies Sync.SyncSettings into the checkboxes. If it is null, the designer defaults stay:
        /// create folder, size difference and review deleting files are checked. Handlers with side
        /// effects are detached while setting values, so loading shows no dialog and changes no
        /// other checkbox.
        /// </summary>
        private void SettingsForm_Load(object sender, EventArgs e)
        {
            Settings SyncSetting = Sync.SyncSettings;
            if (SyncSetting != null)
            {
                chkCreateFolder.Checked = SyncSetting.CreateRootFolder;
                if (!SyncSetting.OverwriteDiffSizefiles)
                {
                    // Detached because overwrite-all is still unchecked at this point, and the
                    // handler would ask for confirmation. Compare is then disabled by hand, which
                    // matches what the handler does after Yes.
                    chkOverwriteDiffSizeFiles.CheckedChanged -= new EventHandler(chkOverwriteDiffSizeFile_CheckedChanged);
                    chkOverwriteDiffSizeFiles.Checked = false;
                    chkOverwriteDiffSizeFiles.CheckedChanged += new EventHandler(chkOverwriteDiffSizeFile_CheckedChanged);
                    chkCompareFiles.Enabled = false;
                }
                chkCompareFiles.Checked = SyncSetting.CompareFiles;
                // This handler is not detached. If overwrite-all becomes checked,
                // chkOverWrite_CheckedChanged disables both dependent options. If it stays
                // unchecked, no event fires, and the disabled state set above remains.
                chkOverWrite.Checked = SyncSetting.OverwriteAllFiles;
                if (SyncSetting.RecycleFiles)
                {
                    // Detached on both branches so loading does not run the recycle and
                    // move-deleted exclusion rule.
                    chkRecycle.CheckedChanged -= new EventHandler(chkRecycle_CheckedChanged);
                    chkRecycle.Checked = true;
                    chkRecycle.CheckedChanged += new EventHandler(chkRecycle_CheckedChanged);
                }
                else
                {
                    chkRecycle.CheckedChanged -= new EventHandler(chkRecycle_CheckedChanged);
                    chkRecycle.Checked = false;
                    chkRecycle.CheckedChanged += new EventHandler(chkRecycle_CheckedChanged);
                }
                if (SyncSetting.MoveDeletedFiles)
                {
                    // Detached so the folder browser does not open. The path comes from the saved
                    // settings instead, and no existence check is made.
                    chkMoveDeletedFiles.CheckedChanged -= new EventHandler(chkMoveDeletedFiles_CheckedChanged);
                    chkMoveDeletedFiles.Checked = true;
                    ReviewFolderPath = SyncSetting.DeletedFilesFolder;
                    lblReviewFolderPath.Text = "Deleted files would be moved to:" + Environment.NewLine + SyncSetting.DeletedFilesFolder;
                    chkMoveDeletedFiles.CheckedChanged += new EventHandler(chkMoveDeletedFiles_CheckedChanged);
                    if (!lblReviewFolderPath.Visible)
                        lblReviewFolderPath.Visible = true;
                }
                else
                {
                    chkMoveDeletedFiles.CheckedChanged -= new EventHandler(chkMoveDeletedFiles_CheckedChanged);
                    chkMoveDeletedFiles.Checked = false;
                    chkMoveDeletedFiles.CheckedChanged += new EventHandler(chkMoveDeletedFiles_CheckedChanged);
                }
                chkReviewDeletingFiles.Checked = SyncSetting.ReviewDeletingFiles;
                chkSyncReport.Checked = SyncSetting.GenerateSyncReport;
                chkAllowFixedTarget.Checked = SyncSetting.AllowFixedTargetDrive;
                chkAllowRemovableSource.Checked = SyncSetting.AllowRemovableSourceDrive;
                chkAllowSameDrive.Checked = SyncSetting.AllowSameDrive;
            }
        }

        /// <summary>
        /// Resets each checkbox to the designer defaults without saving; Save is still needed. Each
        /// assignment is guarded, so only real changes raise CheckedChanged. Checking
        /// size-difference re-enables compare through its handler. Unchecking overwrite-all enables
        /// both dependent options. Unchecking move-deleted hides the folder label.
        /// </summary>
        private void btnDefault_Click(object sender, EventArgs e)
        {
            if (!chkCreateFolder.Checked)
                chkCreateFolder.Checked = true;
            if (!chkOverwriteDiffSizeFiles.Checked)
                chkOverwriteDiffSizeFiles.Checked = true;
            if (chkCompareFiles.Checked)
                chkCompareFiles.Checked = false;
            if (chkOverWrite.Checked)
                chkOverWrite.Checked = false;
            if (chkRecycle.Checked)
                chkRecycle.Checked = false;
            if (chkMoveDeletedFiles.Checked)
                chkMoveDeletedFiles.Checked = false;
            if (!chkReviewDeletingFiles.Checked)
                chkReviewDeletingFiles.Checked = true;
            if (chkSyncReport.Checked)
                chkSyncReport.Checked = false;
            if (chkAllowFixedTarget.Checked)
                chkAllowFixedTarget.Checked = false;
            if (chkAllowRemovableSource.Checked)
                chkAllowRemovableSource.Checked = false;
            if (chkAllowSameDrive.Checked)
                chkAllowSameDrive.Checked = false;
        }

        private void SettingsForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 27 is the Escape character. It closes the dialog like Cancel, without saving.
            if (e.KeyChar == 27)
            {
                Close();
                theSyncForm.SettingsMenu.Enabled = true;
            }
        }
    }
}
