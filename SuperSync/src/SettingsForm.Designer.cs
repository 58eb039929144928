namespace SuperSync
{
    partial class SettingsForm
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
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.SettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.chkCompareFiles = new System.Windows.Forms.CheckBox();
            this.chkAllowSameDrive = new System.Windows.Forms.CheckBox();
            this.chkCreateFolder = new System.Windows.Forms.CheckBox();
            this.chkReviewDeletingFiles = new System.Windows.Forms.CheckBox();
            this.chkAllowRemovableSource = new System.Windows.Forms.CheckBox();
            this.chkAllowFixedTarget = new System.Windows.Forms.CheckBox();
            this.lblReviewFolderPath = new System.Windows.Forms.Label();
            this.chkMoveDeletedFiles = new System.Windows.Forms.CheckBox();
            this.chkOverwriteDiffSizeFiles = new System.Windows.Forms.CheckBox();
            this.chkSyncReport = new System.Windows.Forms.CheckBox();
            this.chkRecycle = new System.Windows.Forms.CheckBox();
            this.chkOverWrite = new System.Windows.Forms.CheckBox();
            this.SaveSettingsButton = new System.Windows.Forms.Button();
            this.CancelSettingsButton = new System.Windows.Forms.Button();
            this.btnDefault = new System.Windows.Forms.Button();
            this.SettingsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // SettingsGroupBox
            // 
            this.SettingsGroupBox.Controls.Add(this.chkCompareFiles);
            this.SettingsGroupBox.Controls.Add(this.chkAllowSameDrive);
            this.SettingsGroupBox.Controls.Add(this.chkCreateFolder);
            this.SettingsGroupBox.Controls.Add(this.chkReviewDeletingFiles);
            this.SettingsGroupBox.Controls.Add(this.chkAllowRemovableSource);
            this.SettingsGroupBox.Controls.Add(this.chkAllowFixedTarget);
            this.SettingsGroupBox.Controls.Add(this.lblReviewFolderPath);
            this.SettingsGroupBox.Controls.Add(this.chkMoveDeletedFiles);
            this.SettingsGroupBox.Controls.Add(this.chkOverwriteDiffSizeFiles);
            this.SettingsGroupBox.Controls.Add(this.chkSyncReport);
            this.SettingsGroupBox.Controls.Add(this.chkRecycle);
            this.SettingsGroupBox.Controls.Add(this.chkOverWrite);
            this.SettingsGroupBox.Location = new System.Drawing.Point(12, 12);
            this.SettingsGroupBox.Name = "SettingsGroupBox";
            this.SettingsGroupBox.Size = new System.Drawing.Size(563, 346);
            this.SettingsGroupBox.TabIndex = 0;
            this.SettingsGroupBox.TabStop = false;
            this.SettingsGroupBox.Text = "Settings";
            // 
            // chkCompareFiles
            // 
            this.chkCompareFiles.AutoSize = true;
            this.chkCompareFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkCompareFiles.Location = new System.Drawing.Point(7, 75);
            this.chkCompareFiles.Name = "chkCompareFiles";
            this.chkCompareFiles.Size = new System.Drawing.Size(373, 22);
            this.chkCompareFiles.TabIndex = 11;
            this.chkCompareFiles.Text = "Compare and replace existing files finding difference.";
            this.chkCompareFiles.UseVisualStyleBackColor = true;
            this.chkCompareFiles.MouseHover += new System.EventHandler(this.chkCompareFiles_Mousehover);
            // 
            // chkAllowSameDrive
            // 
            this.chkAllowSameDrive.AutoSize = true;
            this.chkAllowSameDrive.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAllowSameDrive.Location = new System.Drawing.Point(7, 282);
            this.chkAllowSameDrive.Name = "chkAllowSameDrive";
            this.chkAllowSameDrive.Size = new System.Drawing.Size(430, 22);
            this.chkAllowSameDrive.TabIndex = 10;
            this.chkAllowSameDrive.Text = "Allow same drive for source and target. (Not Recommended)";
            this.chkAllowSameDrive.UseVisualStyleBackColor = true;
            this.chkAllowSameDrive.MouseHover += new System.EventHandler(this.chkAllowSameDrive_Mousehover);
            // 
            // chkCreateFolder
            // 
            this.chkCreateFolder.AutoSize = true;
            this.chkCreateFolder.Checked = true;
            this.chkCreateFolder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCreateFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkCreateFolder.Location = new System.Drawing.Point(7, 22);
            this.chkCreateFolder.Name = "chkCreateFolder";
            this.chkCreateFolder.Size = new System.Drawing.Size(366, 22);
            this.chkCreateFolder.TabIndex = 9;
            this.chkCreateFolder.Text = "Sync creating selected root folder in target location.";
            this.chkCreateFolder.UseVisualStyleBackColor = true;
            this.chkCreateFolder.MouseHover += new System.EventHandler(this.chkCreateFolder_Mousehover);
            // 
            // chkReviewDeletingFiles
            // 
            this.chkReviewDeletingFiles.AutoSize = true;
            this.chkReviewDeletingFiles.Checked = true;
            this.chkReviewDeletingFiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkReviewDeletingFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkReviewDeletingFiles.Location = new System.Drawing.Point(7, 182);
            this.chkReviewDeletingFiles.Name = "chkReviewDeletingFiles";
            this.chkReviewDeletingFiles.Size = new System.Drawing.Size(501, 22);
            this.chkReviewDeletingFiles.TabIndex = 8;
            this.chkReviewDeletingFiles.Text = "Review the files being deleted or replaced before sync. (Recommended)";
            this.chkReviewDeletingFiles.UseVisualStyleBackColor = true;
            this.chkReviewDeletingFiles.MouseHover += new System.EventHandler(this.chkReviewDeletingFiles_Mousehover);
            // 
            // chkAllowRemovableSource
            // 
            this.chkAllowRemovableSource.AutoSize = true;
            this.chkAllowRemovableSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAllowRemovableSource.Location = new System.Drawing.Point(7, 257);
            this.chkAllowRemovableSource.Name = "chkAllowRemovableSource";
            this.chkAllowRemovableSource.Size = new System.Drawing.Size(455, 22);
            this.chkAllowRemovableSource.TabIndex = 7;
            this.chkAllowRemovableSource.Text = "Allow selecting removable drive for source. (Not Recommended)";
            this.chkAllowRemovableSource.UseVisualStyleBackColor = true;
            this.chkAllowRemovableSource.MouseHover += new System.EventHandler(this.chkAllowRemovableSource_Mousehover);
            // 
            // chkAllowFixedTarget
            // 
            this.chkAllowFixedTarget.AutoSize = true;
            this.chkAllowFixedTarget.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAllowFixedTarget.Location = new System.Drawing.Point(7, 232);
            this.chkAllowFixedTarget.Name = "chkAllowFixedTarget";
            this.chkAllowFixedTarget.Size = new System.Drawing.Size(407, 22);
            this.chkAllowFixedTarget.TabIndex = 6;
            this.chkAllowFixedTarget.Text = "Allow selecting fixed drive for target. (Not Recommended)";
            this.chkAllowFixedTarget.UseVisualStyleBackColor = true;
            this.chkAllowFixedTarget.MouseHover += new System.EventHandler(this.chkAllowFixedTarget_Mousehover);
            // 
            // lblReviewFolderPath
            // 
            this.lblReviewFolderPath.AutoSize = true;
            this.lblReviewFolderPath.Location = new System.Drawing.Point(7, 307);
            this.lblReviewFolderPath.Name = "lblReviewFolderPath";
            this.lblReviewFolderPath.Size = new System.Drawing.Size(212, 17);
            this.lblReviewFolderPath.TabIndex = 5;
            this.lblReviewFolderPath.Text = "Deleted files would be moved to:";
            this.lblReviewFolderPath.Visible = false;
            this.lblReviewFolderPath.MouseHover += new System.EventHandler(this.lblReviewFolderPath_Mousehover);
            // 
            // chkMoveDeletedFiles
            // 
            this.chkMoveDeletedFiles.AutoSize = true;
            this.chkMoveDeletedFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkMoveDeletedFiles.Location = new System.Drawing.Point(7, 157);
            this.chkMoveDeletedFiles.Name = "chkMoveDeletedFiles";
            this.chkMoveDeletedFiles.Size = new System.Drawing.Size(431, 22);
            this.chkMoveDeletedFiles.TabIndex = 4;
            this.chkMoveDeletedFiles.Text = "Move deleted files to temp folder for review. (Recommended)";
            this.chkMoveDeletedFiles.UseVisualStyleBackColor = true;
            this.chkMoveDeletedFiles.CheckedChanged += new System.EventHandler(this.chkMoveDeletedFiles_CheckedChanged);
            this.chkMoveDeletedFiles.MouseHover += new System.EventHandler(this.chkMoveDeletedFiles_Mousehover);
            // 
            // chkOverwriteDiffSizeFiles
            // 
            this.chkOverwriteDiffSizeFiles.AutoSize = true;
            this.chkOverwriteDiffSizeFiles.Checked = true;
            this.chkOverwriteDiffSizeFiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOverwriteDiffSizeFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkOverwriteDiffSizeFiles.Location = new System.Drawing.Point(7, 47);
            this.chkOverwriteDiffSizeFiles.Name = "chkOverwriteDiffSizeFiles";
            this.chkOverwriteDiffSizeFiles.Size = new System.Drawing.Size(475, 22);
            this.chkOverwriteDiffSizeFiles.TabIndex = 3;
            this.chkOverwriteDiffSizeFiles.Text = "Overwrite existing files with size or date difference. (Recommended)";
            this.chkOverwriteDiffSizeFiles.UseVisualStyleBackColor = true;
            this.chkOverwriteDiffSizeFiles.CheckedChanged += new System.EventHandler(this.chkOverwriteDiffSizeFile_CheckedChanged);
            this.chkOverwriteDiffSizeFiles.MouseHover += new System.EventHandler(this.chkOverwriteDiffSizeFile_Mousehover);
            // 
            // chkSyncReport
            // 
            this.chkSyncReport.AutoSize = true;
            this.chkSyncReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkSyncReport.Location = new System.Drawing.Point(7, 207);
            this.chkSyncReport.Name = "chkSyncReport";
            this.chkSyncReport.Size = new System.Drawing.Size(241, 22);
            this.chkSyncReport.TabIndex = 2;
            this.chkSyncReport.Text = "Generate sync report post sync.";
            this.chkSyncReport.UseVisualStyleBackColor = true;
            this.chkSyncReport.MouseHover += new System.EventHandler(this.chkSyncReport_Mousehover);
            // 
            // chkRecycle
            // 
            this.chkRecycle.AutoSize = true;
            this.chkRecycle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkRecycle.Location = new System.Drawing.Point(7, 132);
            this.chkRecycle.Name = "chkRecycle";
            this.chkRecycle.Size = new System.Drawing.Size(243, 22);
            this.chkRecycle.TabIndex = 1;
            this.chkRecycle.Text = "Move deleted files to recycle bin.";
            this.chkRecycle.UseVisualStyleBackColor = true;
            this.chkRecycle.CheckedChanged += new System.EventHandler(this.chkRecycle_CheckedChanged);
            this.chkRecycle.MouseHover += new System.EventHandler(this.chkRecycle_Mousehover);
            // 
            // chkOverWrite
            // 
            this.chkOverWrite.AutoSize = true;
            this.chkOverWrite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkOverWrite.Location = new System.Drawing.Point(7, 104);
            this.chkOverWrite.Name = "chkOverWrite";
            this.chkOverWrite.Size = new System.Drawing.Size(258, 22);
            this.chkOverWrite.TabIndex = 0;
            this.chkOverWrite.Text = "Overwrite all existing files. (Slower)";
            this.chkOverWrite.UseVisualStyleBackColor = true;
            this.chkOverWrite.CheckedChanged += new System.EventHandler(this.chkOverWrite_CheckedChanged);
            this.chkOverWrite.MouseHover += new System.EventHandler(this.chkOverwrite_Mousehover);
            // 
            // SaveSettingsButton
            // 
            this.SaveSettingsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SaveSettingsButton.Location = new System.Drawing.Point(391, 364);
            this.SaveSettingsButton.Name = "SaveSettingsButton";
            this.SaveSettingsButton.Size = new System.Drawing.Size(90, 33);
            this.SaveSettingsButton.TabIndex = 1;
            this.SaveSettingsButton.Text = "Save";
            this.SaveSettingsButton.UseVisualStyleBackColor = true;
            this.SaveSettingsButton.Click += new System.EventHandler(this.SaveSettingsButton_Click);
            // 
            // CancelSettingsButton
            // 
            this.CancelSettingsButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelSettingsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CancelSettingsButton.Location = new System.Drawing.Point(485, 364);
            this.CancelSettingsButton.Name = "CancelSettingsButton";
            this.CancelSettingsButton.Size = new System.Drawing.Size(90, 33);
            this.CancelSettingsButton.TabIndex = 2;
            this.CancelSettingsButton.Text = "Cancel";
            this.CancelSettingsButton.UseVisualStyleBackColor = true;
            this.CancelSettingsButton.Click += new System.EventHandler(this.CancelSettingsButton_Click);
            // 
            // btnDefault
            // 
            this.btnDefault.Location = new System.Drawing.Point(12, 364);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(90, 33);
            this.btnDefault.TabIndex = 3;
            this.btnDefault.Text = "Default";
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(603, 451);
            this.ControlBox = false;
            this.Controls.Add(this.btnDefault);
            this.Controls.Add(this.CancelSettingsButton);
            this.Controls.Add(this.SaveSettingsButton);
            this.Controls.Add(this.SettingsGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "SettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.SettingsGroupBox.ResumeLayout(false);
            this.SettingsGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox SettingsGroupBox;
        private System.Windows.Forms.Button SaveSettingsButton;
        private System.Windows.Forms.Button CancelSettingsButton;
        private System.Windows.Forms.CheckBox chkRecycle;
        private System.Windows.Forms.CheckBox chkOverWrite;
        private System.Windows.Forms.CheckBox chkSyncReport;
        private System.Windows.Forms.CheckBox chkOverwriteDiffSizeFiles;
        private System.Windows.Forms.CheckBox chkMoveDeletedFiles;
        private System.Windows.Forms.Label lblReviewFolderPath;
        private System.Windows.Forms.Button btnDefault;
        private System.Windows.Forms.CheckBox chkAllowFixedTarget;
        private System.Windows.Forms.CheckBox chkAllowRemovableSource;
        private System.Windows.Forms.CheckBox chkReviewDeletingFiles;
        private System.Windows.Forms.CheckBox chkCreateFolder;
        private System.Windows.Forms.CheckBox chkAllowSameDrive;
        private System.Windows.Forms.CheckBox chkCompareFiles;
    }
}
