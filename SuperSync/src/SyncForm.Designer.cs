namespace SuperSync
{
    partial class SyncForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds only designer-created components; the controls are disposed by the
            // base Form.
            if (disposing && (components != null))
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
        public void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncForm));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.HelpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpTopicsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ReportDefectMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.SettingsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.AccountMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.SubscriptionMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ProfileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ReferralMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.DeregisterDeviceMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.SourceButton = new System.Windows.Forms.Button();
            this.TargetButton = new System.Windows.Forms.Button();
            this.SourceLabel = new System.Windows.Forms.Label();
            this.TargetLabel = new System.Windows.Forms.Label();
            this.MessageStatus = new System.Windows.Forms.StatusStrip();
            this.MessageStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.SyncProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.ActionLabel = new System.Windows.Forms.Label();
            this.SyncButton = new System.Windows.Forms.Button();
            this.SyncProcess = new System.ComponentModel.BackgroundWorker();
            this.FileCopyProgressBar = new System.Windows.Forms.ProgressBar();
            this.SourcePanel = new System.Windows.Forms.Panel();
            this.TargetPanel = new System.Windows.Forms.Panel();
            this.menuStrip.SuspendLayout();
            this.MessageStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HelpMenu,
            this.SettingsMenu,
            this.AccountMenu});
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // HelpMenu
            // 
            this.HelpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HelpTopicsMenu,
            this.ReportDefectMenu,
            this.AboutMenu});
            this.HelpMenu.Name = "HelpMenu";
            resources.ApplyResources(this.HelpMenu, "HelpMenu");
            // 
            // HelpTopicsMenu
            // 
            this.HelpTopicsMenu.Name = "HelpTopicsMenu";
            resources.ApplyResources(this.HelpTopicsMenu, "HelpTopicsMenu");
            this.HelpTopicsMenu.Click += new System.EventHandler(this.HelpTopicsMenu_Click);
            // 
            // ReportDefectMenu
            // 
            this.ReportDefectMenu.Name = "ReportDefectMenu";
            resources.ApplyResources(this.ReportDefectMenu, "ReportDefectMenu");
            this.ReportDefectMenu.Click += new System.EventHandler(this.ReportDefectMenu_Click);
            // 
            // AboutMenu
            // 
            this.AboutMenu.Name = "AboutMenu";
            resources.ApplyResources(this.AboutMenu, "AboutMenu");
            this.AboutMenu.Click += new System.EventHandler(this.AboutMenu_Click);
            // 
            // SettingsMenu
            // 
            this.SettingsMenu.Name = "SettingsMenu";
            resources.ApplyResources(this.SettingsMenu, "SettingsMenu");
            this.SettingsMenu.Click += new System.EventHandler(this.SettingsMenu_Click);
            // 
            // AccountMenu
            // 
            this.AccountMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SubscriptionMenu,
            this.ProfileMenu,
            this.ReferralMenu,
            this.DeregisterDeviceMenu});
            this.AccountMenu.Name = "AccountMenu";
            resources.ApplyResources(this.AccountMenu, "AccountMenu");
            // 
            // SubscriptionMenu
            // 
            this.SubscriptionMenu.Name = "SubscriptionMenu";
            resources.ApplyResources(this.SubscriptionMenu, "SubscriptionMenu");
            this.SubscriptionMenu.Click += new System.EventHandler(this.SubscriptionMenu_Click);
            // 
            // ProfileMenu
            // 
            this.ProfileMenu.Name = "ProfileMenu";
            resources.ApplyResources(this.ProfileMenu, "ProfileMenu");
            this.ProfileMenu.Click += new System.EventHandler(this.ProfileMenu_Click);
            // 
            // ReferralMenu
            // 
            this.ReferralMenu.Name = "ReferralMenu";
            resources.ApplyResources(this.ReferralMenu, "ReferralMenu");
            this.ReferralMenu.Click += new System.EventHandler(this.ReferralMenu_Click);
            // 
            // DeregisterDeviceMenu
            // 
            this.DeregisterDeviceMenu.Name = "DeregisterDeviceMenu";
            resources.ApplyResources(this.DeregisterDeviceMenu, "DeregisterDeviceMenu");
            this.DeregisterDeviceMenu.Click += new System.EventHandler(this.DeregisterDeviceMenu_Click);
            // 
            // SourceButton
            // 
            this.SourceButton.BackColor = System.Drawing.Color.Transparent;
            this.SourceButton.BackgroundImage = global::SuperSync.Properties.Resources.SourceButton;
            resources.ApplyResources(this.SourceButton, "SourceButton");
            this.SourceButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SourceButton.FlatAppearance.BorderSize = 0;
            this.SourceButton.ForeColor = System.Drawing.Color.Transparent;
            this.SourceButton.Name = "SourceButton";
            this.SourceButton.UseVisualStyleBackColor = false;
            this.SourceButton.Click += new System.EventHandler(this.SourceButton_Click);
            // 
            // TargetButton
            // 
            this.TargetButton.BackColor = System.Drawing.Color.Transparent;
            this.TargetButton.BackgroundImage = global::SuperSync.Properties.Resources.DisabledTargetButton;
            resources.ApplyResources(this.TargetButton, "TargetButton");
            this.TargetButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.TargetButton.FlatAppearance.BorderSize = 0;
            this.TargetButton.ForeColor = System.Drawing.Color.Transparent;
            this.TargetButton.Name = "TargetButton";
            this.TargetButton.UseVisualStyleBackColor = false;
            this.TargetButton.Click += new System.EventHandler(this.TargetButton_Click);
            // 
            // SourceLabel
            // 
            resources.ApplyResources(this.SourceLabel, "SourceLabel");
            this.SourceLabel.BackColor = System.Drawing.Color.Transparent;
            this.SourceLabel.Name = "SourceLabel";
            // 
            // TargetLabel
            // 
            resources.ApplyResources(this.TargetLabel, "TargetLabel");
            this.TargetLabel.BackColor = System.Drawing.Color.Transparent;
            this.TargetLabel.Name = "TargetLabel";
            // 
            // MessageStatus
            // 
            this.MessageStatus.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.MessageStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MessageStripStatusLabel,
            this.SyncProgress});
            resources.ApplyResources(this.MessageStatus, "MessageStatus");
            this.MessageStatus.Name = "MessageStatus";
            this.MessageStatus.SizingGrip = false;
            // 
            // MessageStripStatusLabel
            // 
            this.MessageStripStatusLabel.Name = "MessageStripStatusLabel";
            resources.ApplyResources(this.MessageStripStatusLabel, "MessageStripStatusLabel");
            // 
            // SyncProgress
            // 
            this.SyncProgress.Name = "SyncProgress";
            resources.ApplyResources(this.SyncProgress, "SyncProgress");
            // 
            // ActionLabel
            // 
            resources.ApplyResources(this.ActionLabel, "ActionLabel");
            this.ActionLabel.BackColor = System.Drawing.Color.Transparent;
            this.ActionLabel.ForeColor = System.Drawing.Color.Indigo;
            this.ActionLabel.Name = "ActionLabel";
            // 
            // SyncButton
            // 
            this.SyncButton.BackColor = System.Drawing.Color.Transparent;
            this.SyncButton.BackgroundImage = global::SuperSync.Properties.Resources.SyncButton;
            resources.ApplyResources(this.SyncButton, "SyncButton");
            this.SyncButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SyncButton.FlatAppearance.BorderSize = 0;
            this.SyncButton.ForeColor = System.Drawing.Color.Transparent;
            this.SyncButton.Name = "SyncButton";
            this.SyncButton.UseVisualStyleBackColor = false;
            this.SyncButton.Click += new System.EventHandler(this.SyncButton_Click);
            // 
            // SyncProcess
            // 
            this.SyncProcess.WorkerSupportsCancellation = true;
            // 
            // FileCopyProgressBar
            // 
            resources.ApplyResources(this.FileCopyProgressBar, "FileCopyProgressBar");
            this.FileCopyProgressBar.Name = "FileCopyProgressBar";
            // 
            // SourcePanel
            // 
            this.SourcePanel.AllowDrop = true;
            this.SourcePanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.SourcePanel, "SourcePanel");
            this.SourcePanel.Name = "SourcePanel";
            this.SourcePanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.SourcePanel_OnDrop);
            this.SourcePanel.DragOver += new System.Windows.Forms.DragEventHandler(this.SourcePanel_DragOver);
            this.SourcePanel.DragLeave += new System.EventHandler(this.SourcePanel_DropCancelled);
            // 
            // TargetPanel
            // 
            this.TargetPanel.AllowDrop = true;
            this.TargetPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.TargetPanel, "TargetPanel");
            this.TargetPanel.Name = "TargetPanel";
            this.TargetPanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.TargetPanel_OnDrop);
            this.TargetPanel.DragOver += new System.Windows.Forms.DragEventHandler(this.TargetPanel_DragOver);
            this.TargetPanel.DragLeave += new System.EventHandler(this.TargetPanel_DropCancelled);
            // 
            // SyncForm
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FileCopyProgressBar);
            this.Controls.Add(this.ActionLabel);
            this.Controls.Add(this.SyncButton);
            this.Controls.Add(this.MessageStatus);
            this.Controls.Add(this.TargetLabel);
            this.Controls.Add(this.SourceLabel);
            this.Controls.Add(this.TargetButton);
            this.Controls.Add(this.SourceButton);
            this.Controls.Add(this.menuStrip);
            this.Controls.Add(this.SourcePanel);
            this.Controls.Add(this.TargetPanel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip;
            this.MaximizeBox = false;
            this.Name = "SyncForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SyncForm_Closing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SyncForm_Closed);
            this.Load += new System.EventHandler(this.SyncForm_Load);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.MessageStatus.ResumeLayout(false);
            this.MessageStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.MenuStrip menuStrip;
        public System.Windows.Forms.Button SourceButton;
        /// <summary>
        /// TargetButton starts with the disabled image; CheckSourcePath swaps it once a valid
        /// source is set.
        /// </summary>
        public System.Windows.Forms.Button TargetButton;
        public System.Windows.Forms.Label SourceLabel;
        public System.Windows.Forms.Label TargetLabel;
        public System.Windows.Forms.StatusStrip MessageStatus;
        public System.Windows.Forms.ToolStripStatusLabel MessageStripStatusLabel;
        public System.Windows.Forms.ToolStripMenuItem SettingsMenu;
        public System.Windows.Forms.Button SyncButton;
        public System.Windows.Forms.ToolStripMenuItem HelpMenu;
        public System.Windows.Forms.ToolStripMenuItem AboutMenu;
        public System.Windows.Forms.Label ActionLabel;
        public System.Windows.Forms.ToolStripProgressBar SyncProgress;
        /// <summary>
        /// InitializeComponent sets WorkerSupportsCancellation to true, which CancelAsync in the
        /// closing handler requires.
        /// </summary>
        public System.ComponentModel.BackgroundWorker SyncProcess;
        public System.Windows.Forms.ProgressBar FileCopyProgressBar;
        /// <summary>
        /// The panels are drop zones with AllowDrop set; their DragLeave handlers clear the
        /// highlight.
        /// </summary>
        private System.Windows.Forms.Panel SourcePanel;
        private System.Windows.Forms.Panel TargetPanel;
        private System.Windows.Forms.ToolStripMenuItem AccountMenu;
        private System.Windows.Forms.ToolStripMenuItem SubscriptionMenu;
        private System.Windows.Forms.ToolStripMenuItem ProfileMenu;
        private System.Windows.Forms.ToolStripMenuItem DeregisterDeviceMenu;
        private System.Windows.Forms.ToolStripMenuItem HelpTopicsMenu;
        private System.Windows.Forms.ToolStripMenuItem ReportDefectMenu;
        private System.Windows.Forms.ToolStripMenuItem ReferralMenu;
    }
}
