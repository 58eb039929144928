namespace SuperSync
{
    partial class SubscriptionForm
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
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::SuperSync.SubscriptionForm));
            this.LogoBox = new global::System.Windows.Forms.PictureBox();
            this.GroupBox = new global::System.Windows.Forms.GroupBox();
            this.ActionLabel = new global::System.Windows.Forms.Label();
            this.txtReferralEmails = new global::System.Windows.Forms.TextBox();
            this.ReferButton = new global::System.Windows.Forms.Button();
            this.lblRefer = new global::System.Windows.Forms.Label();
            this.lblSubscriptionValidity = new global::System.Windows.Forms.Label();
            this.StartButton = new global::System.Windows.Forms.Button();
            this.btnCheckSubscription = new global::System.Windows.Forms.Button();
            this.ExtendLink = new global::System.Windows.Forms.LinkLabel();
            this.Timer = new global::System.Windows.Forms.Label();
            ((global::System.ComponentModel.ISupportInitialize)(this.LogoBox)).BeginInit();
            this.GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // LogoBox
            // 
            this.LogoBox.BackgroundImage = global::SuperSync.Properties.Resources.Lightning_S;
            this.LogoBox.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Zoom;
            this.LogoBox.Dock = global::System.Windows.Forms.DockStyle.Left;
            this.LogoBox.Location = new global::System.Drawing.Point(0, 0);
            this.LogoBox.Name = "LogoBox";
            this.LogoBox.Size = new global::System.Drawing.Size(183, 273);
            this.LogoBox.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.LogoBox.TabIndex = 0;
            this.LogoBox.TabStop = false;
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.ActionLabel);
            this.GroupBox.Controls.Add(this.txtReferralEmails);
            this.GroupBox.Controls.Add(this.ReferButton);
            this.GroupBox.Controls.Add(this.lblRefer);
            this.GroupBox.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupBox.Location = new global::System.Drawing.Point(192, 49);
            this.GroupBox.Name = "GroupBox";
            this.GroupBox.Size = new global::System.Drawing.Size(736, 173);
            this.GroupBox.TabIndex = 1;
            this.GroupBox.TabStop = false;
            // 
            // ActionLabel
            // 
            this.ActionLabel.AutoSize = true;
            this.ActionLabel.Location = new global::System.Drawing.Point(6, 152);
            this.ActionLabel.Name = "ActionLabel";
            this.ActionLabel.Size = new global::System.Drawing.Size(670, 18);
            this.ActionLabel.TabIndex = 3;
            this.ActionLabel.Text = "Your subscription will be extended as your referred persons subscribes SuperSync" +
    " from your referral.";
            // 
            // txtReferralEmails
            // 
            this.txtReferralEmails.Location = new global::System.Drawing.Point(6, 66);
            this.txtReferralEmails.Multiline = true;
            this.txtReferralEmails.Name = "txtReferralEmails";
            this.txtReferralEmails.Size = new global::System.Drawing.Size(642, 83);
            this.txtReferralEmails.TabIndex = 1;
            this.txtReferralEmails.TextChanged += new global::System.EventHandler(this.txtReferralEmails_TextChanged);
            // 
            // ReferButton
            // 
            this.ReferButton.Location = new global::System.Drawing.Point(654, 66);
            this.ReferButton.Name = "ReferButton";
            this.ReferButton.Size = new global::System.Drawing.Size(76, 30);
            this.ReferButton.TabIndex = 2;
            this.ReferButton.Text = "Refer";
            this.ReferButton.UseVisualStyleBackColor = true;
            this.ReferButton.Click += new global::System.EventHandler(this.ReferButton_Click);
            // 
            // lblRefer
            // 
            this.lblRefer.AutoSize = true;
            this.lblRefer.Location = new global::System.Drawing.Point(6, 20);
            this.lblRefer.Name = "lblRefer";
            this.lblRefer.Size = new global::System.Drawing.Size(507, 36);
            this.lblRefer.TabIndex = 0;
            this.lblRefer.Text = "Refer SuperSync to your family / friends and get 30 days FREE subscription." + "\r\nEnter email addresses separated by commas [ , ]";
            // 
            // lblSubscriptionValidity
            // 
            this.lblSubscriptionValidity.AutoSize = true;
            this.lblSubscriptionValidity.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubscriptionValidity.Location = new global::System.Drawing.Point(189, 9);
            this.lblSubscriptionValidity.Name = "lblSubscriptionValidity";
            this.lblSubscriptionValidity.Size = new global::System.Drawing.Size(215, 18);
            this.lblSubscriptionValidity.TabIndex = 2;
            this.lblSubscriptionValidity.Text = "SuperSync Subscription Validity";
            // 
            // StartButton
            // 
            this.StartButton.Location = new global::System.Drawing.Point(758, 228);
            this.StartButton.Name = "StartButton";
            this.StartButton.Size = new global::System.Drawing.Size(170, 35);
            this.StartButton.TabIndex = 4;
            this.StartButton.Text = "Start SuperSync";
            this.StartButton.UseVisualStyleBackColor = true;
            this.StartButton.Visible = false;
            this.StartButton.Click += new global::System.EventHandler(this.StartButton_Click);
            // 
            // btnCheckSubscription
            // 
            this.btnCheckSubscription.Location = new global::System.Drawing.Point(675, 9);
            this.btnCheckSubscription.Name = "btnCheckSubscription";
            this.btnCheckSubscription.Size = new global::System.Drawing.Size(253, 30);
            this.btnCheckSubscription.TabIndex = 5;
            this.btnCheckSubscription.Text = "Refresh Subscription";
            this.btnCheckSubscription.UseVisualStyleBackColor = true;
            this.btnCheckSubscription.Click += new global::System.EventHandler(this.btnCheckSubscription_Click);
            // 
            // ExtendLink
            // 
            this.ExtendLink.AutoSize = true;
            this.ExtendLink.Location = new global::System.Drawing.Point(198, 237);
            this.ExtendLink.Name = "ExtendLink";
            this.ExtendLink.Size = new global::System.Drawing.Size(133, 17);
            this.ExtendLink.TabIndex = 6;
            this.ExtendLink.TabStop = true;
            this.ExtendLink.Text = "Extend Subscription";
            this.ExtendLink.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ExtendLink_LinkClicked);
            // 
            // Timer
            // 
            this.Timer.AutoSize = true;
            this.Timer.Location = new global::System.Drawing.Point(679, 237);
            this.Timer.Name = "Timer";
            this.Timer.Size = new global::System.Drawing.Size(73, 17);
            this.Timer.TabIndex = 7;
            this.Timer.Text = "Start In 60";
            this.Timer.Visible = false;
            // 
            // SubscriptionForm
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(940, 273);
            this.Controls.Add(this.Timer);
            this.Controls.Add(this.ExtendLink);
            this.Controls.Add(this.btnCheckSubscription);
            this.Controls.Add(this.StartButton);
            this.Controls.Add(this.lblSubscriptionValidity);
            this.Controls.Add(this.GroupBox);
            this.Controls.Add(this.LogoBox);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "SubscriptionForm";
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SuperSync Subscription";
            this.FormClosed += new global::System.Windows.Forms.FormClosedEventHandler(this.SubscriptionForm_Close);
            this.Load += new global::System.EventHandler(this.SubscriptionForm_Load);
            this.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.SubscriptionForm_ESC);
            ((global::System.ComponentModel.ISupportInitialize)(this.LogoBox)).EndInit();
            this.GroupBox.ResumeLayout(false);
            this.GroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private global::System.Windows.Forms.PictureBox LogoBox;
        private global::System.Windows.Forms.GroupBox GroupBox;
        private global::System.Windows.Forms.Label lblRefer;
        private global::System.Windows.Forms.TextBox txtReferralEmails;
        private global::System.Windows.Forms.Button ReferButton;
        private global::System.Windows.Forms.Label lblSubscriptionValidity;
        private global::System.Windows.Forms.Label ActionLabel;
        private global::System.Windows.Forms.Button StartButton;
        private global::System.Windows.Forms.Button btnCheckSubscription;
        private global::System.Windows.Forms.LinkLabel ExtendLink;
        private global::System.Windows.Forms.Label Timer;
    }
}
