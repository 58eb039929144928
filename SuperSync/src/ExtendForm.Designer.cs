namespace SuperSync
{
    partial class ExtendForm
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
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::SuperSync.ExtendForm));
            this.LogoBox = new global::System.Windows.Forms.PictureBox();
            this.label1 = new global::System.Windows.Forms.Label();
            this.ExtendLink = new global::System.Windows.Forms.LinkLabel();
            this.WaitLabel = new global::System.Windows.Forms.Label();
            this.StartButton = new global::System.Windows.Forms.Button();
            ((global::System.ComponentModel.ISupportInitialize)(this.LogoBox)).BeginInit();
            this.SuspendLayout();
            // 
            // LogoBox
            // 
            this.LogoBox.Dock = global::System.Windows.Forms.DockStyle.Left;
            this.LogoBox.Image = global::SuperSync.Properties.Resources.Lightning_S;
            this.LogoBox.Location = new global::System.Drawing.Point(0, 0);
            this.LogoBox.Name = "LogoBox";
            this.LogoBox.Size = new global::System.Drawing.Size(75, 135);
            this.LogoBox.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.LogoBox.TabIndex = 0;
            this.LogoBox.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = global::System.Drawing.Color.DarkRed;
            this.label1.Location = new global::System.Drawing.Point(81, 38);
            this.label1.Name = "label1";
            this.label1.Size = new global::System.Drawing.Size(272, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = "Your SuperSync subscription has expired.";
            // 
            // ExtendLink
            // 
            this.ExtendLink.AutoSize = true;
            this.ExtendLink.Location = new global::System.Drawing.Point(359, 38);
            this.ExtendLink.Name = "ExtendLink";
            this.ExtendLink.Size = new global::System.Drawing.Size(133, 17);
            this.ExtendLink.TabIndex = 2;
            this.ExtendLink.TabStop = true;
            this.ExtendLink.Text = "Extend Subscription";
            this.ExtendLink.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ExtendLink_LinkClicked);
            // 
            // WaitLabel
            // 
            this.WaitLabel.AutoSize = true;
            this.WaitLabel.Location = new global::System.Drawing.Point(498, 38);
            this.WaitLabel.Name = "WaitLabel";
            this.WaitLabel.Size = new global::System.Drawing.Size(151, 17);
            this.WaitLabel.TabIndex = 3;
            this.WaitLabel.Text = "| Start in 30 second(s).";
            // 
            // StartButton
            // 
            this.StartButton.Location = new global::System.Drawing.Point(509, 36);
            this.StartButton.Name = "StartButton";
            this.StartButton.Size = new global::System.Drawing.Size(139, 23);
            this.StartButton.TabIndex = 4;
            this.StartButton.Text = "Start Sync";
            this.StartButton.UseVisualStyleBackColor = true;
            this.StartButton.Visible = false;
            this.StartButton.Click += new global::System.EventHandler(this.StartButton_Click);
            // 
            // ExtendForm
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(701, 135);
            this.ControlBox = false;
            this.Controls.Add(this.StartButton);
            this.Controls.Add(this.WaitLabel);
            this.Controls.Add(this.ExtendLink);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LogoBox);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ExtendForm";
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SuperSync Subscription";
            this.Load += new global::System.EventHandler(this.ExtendForm_Load);
            ((global::System.ComponentModel.ISupportInitialize)(this.LogoBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private global::System.Windows.Forms.PictureBox LogoBox;
        private global::System.Windows.Forms.Label label1;
        private global::System.Windows.Forms.LinkLabel ExtendLink;
        private global::System.Windows.Forms.Label WaitLabel;
        private global::System.Windows.Forms.Button StartButton;
    }
}
