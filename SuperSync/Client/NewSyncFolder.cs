using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SuperSync
{
    /// <summary>
    /// The folder pair dialog. A pair that is edited keeps its name; the values it opened with tell what changed.
    /// </summary>
    public class NewSyncFolder : Form
    {
        private TextBox txtName, txtCategory, txtLeftFolder, txtServer, txtRightFolder, txtBackupFolder, txtExcludes;
        private NumericUpDown numPort, numBackupDays;
        private CheckBox chkBackupDeleted, chkBatch;
        private bool _editing;
        private string _oldLeft, _oldRight, _oldServer;
        private int _oldPort;
        private int _row = 12;

        public NewSyncFolder()
        {
            txtName = AddRow("Name:", new TextBox());
            txtCategory = AddRow("Category:", new TextBox { Text = "General" });
            txtLeftFolder = AddRow("Local folder:", new TextBox(), 260);
            AddBrowse(txtLeftFolder);
            txtServer = AddRow("Server:", new TextBox());
            numPort = AddRow("Port:", new NumericUpDown { Minimum = 1, Maximum = 65535, Value = 9000 });
            txtRightFolder = AddRow("Server folder:", new TextBox());
            chkBackupDeleted = AddRow("", new CheckBox { Text = "Back up deleted files" });
            txtBackupFolder = AddRow("Backup folder:", new TextBox(), 260);
            AddBrowse(txtBackupFolder);
            numBackupDays = AddRow("Keep backups (days):", new NumericUpDown { Minimum = 0, Maximum = 3650, Value = 30 });
            chkBatch = AddRow("", new CheckBox { Text = "Run in batch" });
            txtExcludes = AddRow("Excludes:", new TextBox());
            Button ok = new Button { Text = "OK", Location = new Point(274, _row + 8), Size = new Size(75, 26) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(355, _row + 8), Size = new Size(75, 26) };
            ok.Click += new EventHandler(ok_Click);
            Controls.AddRange(new Control[] { ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(444, _row + 46);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Super Sync Folder Pair";
        }

        private T AddRow<T>(string label, T field, int width = 290) where T : Control
        {
            Controls.Add(new Label { Text = label, Location = new Point(12, _row + 3), Size = new Size(125, 20) });
            field.Location = new Point(140, _row);
            field.Width = width;
            Controls.Add(field);
            _row += 28;
            return field;
        }

        private void AddBrowse(TextBox box)
        {
            Button b = new Button { Text = "...", Location = new Point(box.Right + 4, box.Top - 1), Size = new Size(26, 24) };
            b.Click += delegate
            {
                using (FolderBrowserDialog d = new FolderBrowserDialog { SelectedPath = box.Text })
                {
                    if (d.ShowDialog(this) == DialogResult.OK)
                    {
                        box.Text = d.SelectedPath;
                    }
                }
            };
            Controls.Add(b);
        }

        protected override void OnLoad(EventArgs e)
        {
            _editing = txtName.Text.Length > 0;
            txtName.ReadOnly = _editing;
            _oldLeft = LeftFolder;
            _oldRight = RightFolder;
            _oldServer = Server;
            _oldPort = Port;
            base.OnLoad(e);
        }

        private void ok_Click(object sender, EventArgs e)
        {
            string missing = SuperSyncFolderName.Length == 0 ? "a name" : LeftFolder.Length == 0 ? "the local folder" :
                Server.Length == 0 ? "the server" : RightFolder.Length == 0 ? "the server folder" :
                BackupDeleted && BackupFolder.Length == 0 ? "the backup folder" : null;
            if (missing != null)
            {
                MessageBox.Show(this, "Please enter " + missing + ".", "Invalid Folder Pair", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (!_editing && new SuperSync.ClientConfiguration.SuperSyncConfig().Folders.ContainsKey(SuperSyncFolderName))
            {
                MessageBox.Show(this, "A folder pair named " + SuperSyncFolderName + " exists already.", "Invalid Folder Pair", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
        }

        // A full path without a trailing separator.
        private static string FullPath(string path)
        {
            path = path.Trim();
            if (path.Length == 0)
            {
                return path;
            }
            path = Path.GetFullPath(path);
            return path.Length > Path.GetPathRoot(path).Length ? path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) : path;
        }

        public string SuperSyncFolderName
        {
            get { return txtName.Text.Trim(); }
            set { txtName.Text = value; }
        }

        public string Category
        {
            get { return txtCategory.Text.Trim(); }
            set { txtCategory.Text = value; }
        }

        public string LeftFolder
        {
            get { return FullPath(txtLeftFolder.Text); }
            set { txtLeftFolder.Text = value; }
        }

        public string RightFolder
        {
            get { return FullPath(txtRightFolder.Text); }
            set { txtRightFolder.Text = value; }
        }

        public string Server
        {
            get { return txtServer.Text.Trim(); }
            set { txtServer.Text = value; }
        }

        public int Port
        {
            get { return (int)numPort.Value; }
            set { numPort.Value = value; }
        }

        public bool BackupDeleted
        {
            get { return chkBackupDeleted.Checked; }
            set { chkBackupDeleted.Checked = value; }
        }

        public string BackupFolder
        {
            get { return FullPath(txtBackupFolder.Text); }
            set { txtBackupFolder.Text = value; }
        }

        public int BackupDays
        {
            get { return (int)numBackupDays.Value; }
            set { numBackupDays.Value = value; }
        }

        public bool Batch
        {
            get { return chkBatch.Checked; }
            set { chkBatch.Checked = value; }
        }

        public string Excludes
        {
            get { return txtExcludes.Text; }
            set { txtExcludes.Text = value; }
        }

        public bool DeleteSuperSyncUserFileOnServerFromOldDir
        {
            get { return _editing && (Server != _oldServer || Port != _oldPort || RightFolder != _oldRight); }
        }

        public bool UpdateSuperSyncUserFileOnServer
        {
            get { return _editing && LeftFolder != _oldLeft; }
        }
    }
}
