/*
 * Lets the user pick a source and a target folder, by dialog or by drag and drop, checks the pair
 * against the saved settings, and runs the sync on a BackgroundWorker. Picking a source runs
 * CheckSourcePath, which may turn the target button on or off and then re-runs CheckTargetPath;
 * the result of CheckTargetPath decides whether the sync button is shown. The chosen paths live
 * only in SourceLabel.Text and TargetLabel.Text, which the worker reads when it starts, and all
 * status and error text goes to MessageStripStatusLabel. Both checks read the shared
 * Sync.SyncSettings, which SyncForm_Load fills, so Load has to run before any path is picked.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Management;

namespace SuperSync
{
    public partial class SyncForm : Form
    {
        public SyncForm()
        {
            InitializeComponent();

            // The designer code wires only UI events, so the worker's DoWork and
            // RunWorkerCompleted handlers are attached here, after InitializeComponent has created
            // SyncProcess.
            SyncProcess.DoWork += new DoWorkEventHandler(SyncProcess_DoWork);
            SyncProcess.RunWorkerCompleted += new RunWorkerCompletedEventHandler(SyncProcess_Complete);
        }

        private void SyncProcess_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread, not the UI thread. A new Sync is built for each run
            // and given the two label paths, this form and the worker's event args. Setting Cancel
            // on those args is what surfaces as e.Cancelled in SyncProcess_Complete.
            Sync Synchronise = new Sync();
            Synchronise.InitilizeSync(SourceLabel.Text, TargetLabel.Text, this, e);
        }

        private void SyncProcess_Complete(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled run only replaces the status text. A run that ended with neither
            // cancellation nor an error passes through both branches without changing anything
            // here.
            if (e.Cancelled)
            {
                MessageStripStatusLabel.Text = "Sync Aborted";
            }
            // An exception thrown by the sync code is shown in the status strip, and the inputs
            // disabled when the sync started are enabled again.
            else if (e.Error != null)
            {
                ActionLabel.Text = "";
                SyncProgress.Visible = false;
                MessageStripStatusLabel.Visible = true;
                MessageStripStatusLabel.Text = e.Error.Message;
                MessageStripStatusLabel.ForeColor = Color.Red;

                new Sync().EnableButtons(this);
            }
        }

        private void SyncForm_Load(object sender, EventArgs e)
        {
            SourceLabel.Text = "";
            TargetLabel.Text = "";
            ActionLabel.Text = "";

            // A second SyncForm is constructed but never shown, only to read the width set by the
            // designer resources, and each button is centred on that width. For example, a
            // 400-wide form and a 120-wide button give Left = 200 − 60 = 140. SyncButton copies
            // TargetButton's Left, so the two line up only while their widths match.
            Form DesignedForm = new SyncForm();
            SourceButton.Left = DesignedForm.Width / 2 - SourceButton.Width / 2;
            TargetButton.Left = DesignedForm.Width / 2 - TargetButton.Width / 2;
            SyncButton.Left = TargetButton.Left;

            // The config path is built by plain concatenation, not Path.Combine, so any separator
            // must come from AppInfo.ConfigFile itself. On first run a default Settings object is
            // stored in Sync.SyncSettings and also written out as XML, so later launches take the
            // read branch.
            if (!File.Exists(Application.LocalUserAppDataPath + AppInfo.ConfigFile))
            {
                Sync.SyncSettings = new Settings();
                XmlSerializer serializer = new XmlSerializer(typeof(Settings));
                TextWriter textWriter = new StreamWriter(Application.LocalUserAppDataPath + AppInfo.ConfigFile);
                serializer.Serialize(textWriter, Sync.SyncSettings);
                textWriter.Close();
            }
            else
            {
                Sync.SyncSettings = Sync.ReadSettings();
            }

            // The version check starts on the thread pool and is not awaited, so Load returns
            // without waiting for it. It is skipped when no connection is found.
            if (Subscription.CheckForInternetConnection())
            {
                Task.Run(() => AppInfo.VersionCheck());                
            }            
        }

        private void SourceButton_Click(object sender, EventArgs e)
        {
            // The path changes only when the dialog returns OK; cancelling leaves the previous
            // path and button state alone. The label is then centred under its button: a button
            // with Left 100 and width 200, and a label 80 wide, give Left 100 + 100 − 40 = 160.
            FolderBrowserDialog profFolderBrowserDialog = new FolderBrowserDialog();
            if (profFolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                SourceLabel.Text = profFolderBrowserDialog.SelectedPath;
                SourceLabel.Left = SourceButton.Left + SourceButton.Width / 2 - SourceLabel.Width / 2;
                CheckSourcePath();
            }
        }
        
        private void TargetButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog profFolderBrowserDialog = new FolderBrowserDialog();
            if (profFolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                TargetLabel.Text = profFolderBrowserDialog.SelectedPath;
                TargetLabel.Left = TargetButton.Left + TargetButton.Width / 2 - TargetLabel.Width / 2;
                // The sync button is shown only when CheckTargetPath accepts the current source
                // and target pair.
                SyncButton.Visible = CheckTargetPath();
            }
        }

        /// <summary>
        /// Validates SourceLabel.Text against the settings. On either failure it shows a red
        /// message, disables the target button and hides the sync button if they are active, and
        /// returns before the target is rechecked.
        /// </summary>
        private void CheckSourcePath()
        {
            DirectoryInfo DirSourceInfo = new DirectoryInfo(SourceLabel.Text);
            DriveInfo SourceDrive = new DriveInfo(DirSourceInfo.Root.ToString());
            Settings RunningSettings = Sync.SyncSettings;

            // && binds tighter than ||, so the test reads as: a non-fixed source drive is refused,
            // and so is a fixed drive that IsExternalDisk reports as USB or external, whenever
            // AllowRemovableSourceDrive is false. With that setting true, every drive type passes.
            if (SourceDrive.DriveType != DriveType.Fixed && RunningSettings.AllowRemovableSourceDrive == false || (SourceDrive.DriveType == DriveType.Fixed && IsExternalDisk(SourceDrive.Name) && RunningSettings.AllowRemovableSourceDrive == false))
            {
                MessageStripStatusLabel.Text = "Could not sync a fixed drive path from any source as this is not recommended. Check settings.";
                MessageStripStatusLabel.ForeColor = Color.Red;

                if (TargetButton.Enabled == true)
                {
                    TargetButton.Enabled = false;
                    TargetButton.BackgroundImage = Properties.Resources.DisabledTargetButton;
                    if (SyncButton.Visible == true)
                        SyncButton.Visible = false;
                }

                return;
            }

            // This rule applies only when the deleted-files folder text contains the source path.
            // Splitting "D:\Photos" on '\' gives the last part "Photos". A drive root such as
            // "D:\" gives an empty last part, which counts as a conflict. So does CreateRootFolder
            // being false, or the deleted folder lying under target\Photos.
            if (RunningSettings.MoveDeletedFiles == true && RunningSettings.DeletedFilesFolder.IndexOf(SourceLabel.Text) != -1)
            {
                string[] SourcePathParts = SourceLabel.Text.Split('\\');
                string SourceDriveFolderName = SourcePathParts[SourcePathParts.Length - 1];
                if (string.IsNullOrEmpty(SourceDriveFolderName) || RunningSettings.CreateRootFolder == false || RunningSettings.DeletedFilesFolder.IndexOf(TargetLabel.Text + "\\" + SourceDriveFolderName) != -1)
                {
                    MessageStripStatusLabel.Text = "Conflict between selected source and deleted files review folder path. Please check settings.";
                    MessageStripStatusLabel.ForeColor = Color.Red;

                    if (TargetButton.Enabled == true)
                    {
                        TargetButton.Enabled = false;
                        TargetButton.BackgroundImage = Properties.Resources.DisabledTargetButton;
                        if (SyncButton.Visible == true)
                            SyncButton.Visible = false;
                    }

                    return;
                }
            }
            else if (TargetButton.Enabled == false)
            {
                // Reached only when the deleted-files rule does not apply. A source that was
                // refused earlier turns the target button back on here, and the old message is
                // cleared.
                TargetButton.Enabled = true;
                TargetButton.BackgroundImage = Properties.Resources.TargetButton;
                if (!string.IsNullOrEmpty(MessageStripStatusLabel.Text))
                    MessageStripStatusLabel.Text = string.Empty;
            }

            // A target that is already chosen is checked again against the new source, because the
            // nesting, same-drive and deleted-folder rules all depend on both paths.
            if (SyncButton.Visible == true || TargetLabel.Text != "")
                SyncButton.Visible = CheckTargetPath();
        }

        /// <summary>
        /// Returns true only when the pair passes every rule. The checks run in a fixed order, and
        /// the first one that fails writes its red message and decides the result. Only the first
        /// four branches force the status label to be visible.
        /// </summary>
        private bool CheckTargetPath()
        {
            bool isGoodPath = false;
            
            DirectoryInfo DirSourceInfo = new DirectoryInfo(SourceLabel.Text);
            DirectoryInfo DirTargetInfo = new DirectoryInfo(TargetLabel.Text);
            Settings RunningSettings = Sync.SyncSettings;

            // IndexOf here is case-sensitive, so these system folders match only when written with
            // this casing. C:\Users is refused only as that exact folder, compared ignoring case,
            // so a subfolder such as C:\Users\me\Backup passes this test.
            if (TargetLabel.Text.IndexOf(@"C:\Program Files") > -1 || TargetLabel.Text.IndexOf(@"C:\Program Files (x86)") > -1 || TargetLabel.Text.IndexOf(@"C:\ProgramData") > -1 || TargetLabel.Text.ToLower() == @"C:\Users".ToLower() || TargetLabel.Text.IndexOf(@"C:\Windows") > -1)
            {
                MessageStripStatusLabel.Text = "SuperSync does not supports selecting Windows system directory in target path.";
                MessageStripStatusLabel.ForeColor = Color.Red;

                if (MessageStripStatusLabel.Visible == false)
                    MessageStripStatusLabel.Visible = true;
            }
            else if (SourceLabel.Text.ToLower() == TargetLabel.Text.ToLower())
            {
                // The comparison ignores case, so "D:\Data" and "d:\data" count as the same
                // folder.
                MessageStripStatusLabel.Text = "The source and target directory could not be same.";
                MessageStripStatusLabel.ForeColor = Color.Red;

                if (MessageStripStatusLabel.Visible == false)
                    MessageStripStatusLabel.Visible = true;
            }
            else if ((SourceLabel.Text + Path.DirectorySeparatorChar).IndexOf(TargetLabel.Text.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar) > -1 || (TargetLabel.Text + Path.DirectorySeparatorChar).IndexOf(SourceLabel.Text.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar) > -1)
            {
                // Each path gets a trailing separator before the containment test, so sibling
                // names that share a prefix are not mistaken for nesting. "D:\Data" against
                // "D:\Data2" compares "D:\Data\" with "D:\Data2\" and passes, while "D:\Data\Sub\"
                // contains "D:\Data\" and is refused.
                MessageStripStatusLabel.Text = "The source and target directory could not be within each other.";
                MessageStripStatusLabel.ForeColor = Color.Red;

                if (MessageStripStatusLabel.Visible == false)
                    MessageStripStatusLabel.Visible = true;
            }
            else if (RunningSettings.AllowSameDrive == false && DirSourceInfo.Root.ToString().ToLower() == DirTargetInfo.Root.ToString().ToLower())
            {
                // Drive roots such as "D:\" are compared ignoring case. The rule is skipped when
                // AllowSameDrive is true.
                MessageStripStatusLabel.Text = "The source and target drives should not be same.";
                MessageStripStatusLabel.ForeColor = Color.Red;
                if (MessageStripStatusLabel.Visible == false)
                    MessageStripStatusLabel.Visible = true;
            }
            else
            {
                // From here on, each failure returns false at once and does not force the status
                // label to be visible.
                DriveInfo TargetDrive = new DriveInfo(DirTargetInfo.Root.ToString());
                // A fixed target is accepted when IsExternalDisk reports it as USB or external, or
                // when AllowFixedTargetDrive is set.
                if (TargetDrive.DriveType == DriveType.Fixed && IsExternalDisk(TargetDrive.Name) == false && RunningSettings.AllowFixedTargetDrive == false)
                {
                    MessageStripStatusLabel.Text = "The target drive is not a removable drive, which is not recommended. Please check settings.";
                    MessageStripStatusLabel.ForeColor = Color.Red;
                    return isGoodPath;
                }

                // With RecycleFiles on, a target of type Removable is refused. Any other target is
                // accepted at once, without the deleted-files check below.
                if (RunningSettings.RecycleFiles == true)
                {
                    if (TargetDrive.DriveType == DriveType.Removable)
                    {
                        MessageStripStatusLabel.Text = "Recycle option does not works with pen drive or SD card. Please change settings.";
                        MessageStripStatusLabel.ForeColor = Color.Red;
                        return isGoodPath;
                    }                    

                    isGoodPath = true;
                    if (!string.IsNullOrEmpty(MessageStripStatusLabel.Text))
                        MessageStripStatusLabel.Text = string.Empty;
                    return isGoodPath;
                }
                
                // This is the same rule as in CheckSourcePath, but it is triggered when the
                // deleted-files folder text contains the target path. The folder name still comes
                // from the source path: with source "D:\Photos" and target "E:\Backup", a deleted
                // folder under "E:\Backup\Photos" is a conflict.
                if (RunningSettings.MoveDeletedFiles == true && RunningSettings.DeletedFilesFolder.IndexOf(TargetLabel.Text) != -1)
                {
                    string[] SourcePathParts = SourceLabel.Text.Split('\\');
                    string SourceDriveFolderName = SourcePathParts[SourcePathParts.Length - 1];
                    if (string.IsNullOrEmpty(SourceDriveFolderName) || RunningSettings.CreateRootFolder == false || RunningSettings.DeletedFilesFolder.IndexOf(TargetLabel.Text + "\\" + SourceDriveFolderName) != -1)
                    {
                        MessageStripStatusLabel.Text = "Conflict between target location and deleted files review folder settings. Please check settings.";
                        MessageStripStatusLabel.ForeColor = Color.Red;
                        return isGoodPath;
                    }

                    isGoodPath = true;
                    if (!string.IsNullOrEmpty(MessageStripStatusLabel.Text))
                        MessageStripStatusLabel.Text = string.Empty;
                    return isGoodPath;
                }                

                // Every rule passed, so any error message left from an earlier check is cleared.
                isGoodPath = true;
                if (!string.IsNullOrEmpty(MessageStripStatusLabel.Text))
                    MessageStripStatusLabel.Text = string.Empty;
            }         
            return isGoodPath;
        }

        private void SyncButton_Click(object sender, EventArgs e)
        {
            // Both folders are checked for existence again at click time, because they were
            // validated earlier, when they were picked.
            if (Directory.Exists(SourceLabel.Text) == true && Directory.Exists(TargetLabel.Text) == true)
            {
                if (MessageStripStatusLabel.Text != "")
                    MessageStripStatusLabel.Text = "";

                // Every input that could change the paths or the settings is disabled before the
                // worker starts, because DoWork reads the label texts on its own thread. The error
                // branch of SyncProcess_Complete turns them back on through Sync.EnableButtons.
                SourceButton.Enabled = false;
                SourceButton.BackgroundImage = Properties.Resources.DisabledSourceButton;

                TargetButton.Enabled = false;
                TargetButton.BackgroundImage = Properties.Resources.DisabledTargetButton;
                
                SyncButton.Enabled = false;
                SyncButton.BackgroundImage = Properties.Resources.DisabledSyncButton;

                SettingsMenu.Enabled = false;
                
                // RunWorkerAsync throws InvalidOperationException if the worker is already busy.
                // The disabled sync button keeps a second click from reaching this line during a
                // run.
                SyncProcess.RunWorkerAsync();
            }
            else
            {
                // The messages go from the widest case to the narrowest: both folders missing,
                // then only the source, then only the target.
                if (Directory.Exists(SourceLabel.Text) == false && Directory.Exists(TargetLabel.Text) == false)
                {
                    MessageStripStatusLabel.Text = "Source and target directory do not exist.";
                    MessageStripStatusLabel.ForeColor = Color.Red;
                }
                else if (Directory.Exists(SourceLabel.Text) == false)
                {
                    MessageStripStatusLabel.Text = "Source directory does not exist.";
                    MessageStripStatusLabel.ForeColor = Color.Red;
                }
                else if (Directory.Exists(TargetLabel.Text) == false)
                {
                    MessageStripStatusLabel.Text = "Target directory does not exist.";
                    MessageStripStatusLabel.ForeColor = Color.Red;
                }
                return;
            }
        }

        /// <summary>
        /// Walks WMI from physical disks to their partitions and then to logical disks, to find the
        /// disk that holds the given drive. The drive counts as external when that disk's MediaType
        /// contains "external" or its InterfaceType contains "usb", ignoring case. Each call
        /// enumerates every disk and partition.
        /// </summary>
        public bool IsExternalDisk(string driveLetter)
        {
            var external = false;
            // A DriveInfo name such as "E:\" becomes "E:", which is the form
            // Win32_LogicalDisk.DeviceID uses.
            driveLetter = driveLetter.TrimEnd(new char[] { '\\' });
            ManagementObjectSearcher driveSearcher = new ManagementObjectSearcher("select DeviceID, MediaType,InterfaceType from Win32_DiskDrive");
            foreach (ManagementObject drive in driveSearcher.Get())
            {
                ManagementObjectSearcher partitionSearcher = new ManagementObjectSearcher("associators of {Win32_DiskDrive.DeviceID='" + drive["DeviceID"] + "'} where AssocClass = Win32_DiskDriveToDiskPartition");
                foreach (ManagementObject partition in partitionSearcher.Get())
                {
                    if (partition != null)
                    {
                        var logicalDiskSearcher = new ManagementObjectSearcher("associators of {Win32_DiskPartition.DeviceID='" + partition["DeviceID"] + "'} where AssocClass= Win32_LogicalDiskToPartition");
                        ManagementObject logicalDisk = null;
                        foreach (ManagementObject d in logicalDiskSearcher.Get())
                        {
                            if (d != null)
                            {
                                // The logical disk is looked up again by Name to read its
                                // DeviceID, and only the first result is used.
                                var ldSearcher = new ManagementObjectSearcher("select DeviceID from Win32_LogicalDisk where Name='" + d["Name"] + "'");
                                var ldCollection = ldSearcher.Get().GetEnumerator();
                                ldCollection.MoveNext();
                                logicalDisk = (ManagementObject)ldCollection.Current;
                                if (driveLetter.ToLowerInvariant().Equals(logicalDisk["DeviceID"].ToString().ToLowerInvariant()))
                                {
                                    // The break leaves only the innermost loop, so the outer loops
                                    // keep running, but nothing resets external once it is true. A
                                    // drive letter that matches no disk returns false.
                                    if (Convert.ToString(drive["MediaType"]).ToLowerInvariant().Contains("external") || drive["InterfaceType"].ToString().ToLowerInvariant().Contains("usb"))
                                    {
                                        external = true;
                                        break;
                                    }
                                }
                            }
                        }

                    }
                }
            }
            return external;
        }

        private void SyncForm_Closing(object sender, FormClosingEventArgs e)
        {
            // Closing during a run asks first, with No as the default button. No cancels the
            // close.
            if (SyncProcess.IsBusy)
            {
                DialogResult result = MessageBox.Show("Abort Sync Process?", "Abort Sync?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);

                switch (result)
                {
                    case DialogResult.Yes:
                        {
                            // CancelAsync only sets CancellationPending, so how soon the loop ends
                            // depends on the sync code checking that flag. Pumping messages lets
                            // RunWorkerCompleted run on this thread before the form closes.
                            SyncProcess.CancelAsync();

                            while (SyncProcess.IsBusy)
                            {
                                Application.DoEvents();
                            }
                            break;
                        }
                    case DialogResult.No:
                        {
                            e.Cancel = true;
                            break;
                        }
                }
            }
        }

        private void SyncForm_Closed(object sender, FormClosedEventArgs e)
        {
            // Closing this window ends the whole application, including any other forms that are
            // open.
            Application.Exit();
        }

        private void AboutMenu_Click(object sender, EventArgs e)
        {
            new AboutSuperSync().ShowDialog();
        }

        private void SettingsMenu_Click(object sender, EventArgs e)
        {
            // The menu item is disabled before the modal settings dialog opens, and SettingsForm
            // is given this form instance.
            SettingsMenu.Enabled = false;

            SettingsForm settingsForm = new SettingsForm(this);
            settingsForm.ShowDialog();
        }

        private void SubscriptionMenu_Click(object sender, EventArgs e)
        {
            new SubscriptionForm().ShowDialog();
        }      
        
        private void DeregisterDeviceMenu_Click(object sender, EventArgs e)
        {
            Subscription.DeregisterDevice();
        } 
        
        private void SourcePanel_DragOver(object sender, DragEventArgs e)
        {
            // Drag feedback is ignored while a sync is running. A faint green tint (alpha 25)
            // marks the panel under the cursor, and the other panel's tint is cleared.
            if (SyncProcess.IsBusy == false)
            {
                e.Effect = DragDropEffects.Link;

                SourcePanel.BackColor = Color.FromArgb(25, Color.Green);
                if (TargetPanel.BackColor == Color.FromArgb(25, Color.Green))
                    TargetPanel.BackColor = Color.Transparent;

            }
        }

        private void TargetPanel_DragOver(object sender, DragEventArgs e)
        {
            if (SyncProcess.IsBusy == false)
            {
                // Without a chosen source the effect stays at its default, so the target panel
                // refuses the drop.
                if(!string.IsNullOrEmpty(SourceLabel.Text))
                { 
                    e.Effect = DragDropEffects.Link;
                    TargetPanel.BackColor = Color.FromArgb(25, Color.Green);
                }

                if (SourcePanel.BackColor == Color.FromArgb(25, Color.Green))
                    SourcePanel.BackColor = Color.Transparent;
            }
        }

        private void SourcePanel_OnDrop(object sender, DragEventArgs e)
        {
            if (SyncProcess.IsBusy == false)
            {
                SourcePanel.BackColor = Color.Transparent;

                if (e.Data.GetDataPresent(DataFormats.FileDrop) == true)
                {
                    // Only the first dropped item is used, and it must be an existing directory;
                    // dropped files are ignored. From there it follows the same steps as the
                    // source button, including centring the label and running CheckSourcePath.
                    var fileDrops = e.Data.GetData(DataFormats.FileDrop) as String[];
                    var dir = fileDrops[0];

                    if (Directory.Exists(dir) == true)
                    {
                        SourceLabel.Text = dir;
                        SourceLabel.Left = SourceButton.Left + SourceButton.Width / 2 - SourceLabel.Width / 2;
                        CheckSourcePath();
                    }
                }
            }
        }

        private void TargetPanel_OnDrop(object sender, DragEventArgs e)
        {
            if (SyncProcess.IsBusy == false)
            {             
                // Works like the source drop but needs a source first, and the result sets
                // SyncButton.Visible in the same way as TargetButton_Click.
                if (!string.IsNullOrEmpty(SourceLabel.Text))
                { 
                    TargetPanel.BackColor = Color.Transparent;

                    if (e.Data.GetDataPresent(DataFormats.FileDrop) == true)
                    {
                        var fileDrops = e.Data.GetData(DataFormats.FileDrop) as String[];
                        var dir = fileDrops[0];

                        if (Directory.Exists(dir) == true)
                        {
                            TargetLabel.Text = dir;
                            TargetLabel.Left = TargetButton.Left + TargetButton.Width / 2 - TargetLabel.Width / 2;
                            SyncButton.Visible = CheckTargetPath();
                        }
                    }
                }
            }
        }

        private void SourcePanel_DropCancelled(object sender, EventArgs e)
        {   
            // DragLeave clears the tint when a drag leaves the panel without dropping.
            SourcePanel.BackColor = Color.Transparent;
        }

        private void TargetPanel_DropCancelled(object sender, EventArgs e)
        {
            TargetPanel.BackColor = Color.Transparent;
        }

        private void ProfileMenu_Click(object sender, EventArgs e)
        {
            // The profile, referral and feedback items differ only in the page name passed to
            // Subscription.GenerateToken.
            Subscription.GenerateToken("Profile.aspx");
        }

        private void HelpTopicsMenu_Click(object sender, EventArgs e)
        {
            DialogResult dialogReturn;
            // Keeps offering Retry while offline, and Cancel leaves the loop. The help page opens
            // in the default handler only if a final check finds a connection, so cancelling opens
            // nothing.
            if( !(Subscription.CheckForInternetConnection()) )
            { 
                while (!Subscription.CheckForInternetConnection())
                {
                    dialogReturn = MessageBox.Show("Please connect to internet!", "Internet Connection Required", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    if (dialogReturn != DialogResult.Retry)
                        break;
                }
            }

            if(Subscription.CheckForInternetConnection())
            {
                System.Diagnostics.Process.Start("http://vendor.example/SuperSync/HelpTopics");
            }
        }

        private void ReferralMenu_Click(object sender, EventArgs e)
        {
            Subscription.GenerateToken("Referrals.aspx");
        }

        private void ReportDefectMenu_Click(object sender, EventArgs e)
        {
            Subscription.GenerateToken("Feedback.aspx");
        }
    }
}
