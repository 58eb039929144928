namespace SuperSync
{
    partial class AgreementForm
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
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::SuperSync.AgreementForm));
            this.LogoBox = new global::System.Windows.Forms.PictureBox();
            this.tableLayoutPanel = new global::System.Windows.Forms.TableLayoutPanel();
            this.AgreementBox = new global::System.Windows.Forms.RichTextBox();
            this.RejectButton = new global::System.Windows.Forms.Button();
            this.AcceptButton = new global::System.Windows.Forms.Button();
            ((global::System.ComponentModel.ISupportInitialize)(this.LogoBox)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LogoBox
            // 
            this.LogoBox.BackgroundImage = global::SuperSync.Properties.Resources.Lightning_S;
            this.LogoBox.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Zoom;
            this.LogoBox.Dock = global::System.Windows.Forms.DockStyle.Left;
            this.LogoBox.Location = new global::System.Drawing.Point(0, 0);
            this.LogoBox.Name = "LogoBox";
            this.LogoBox.Size = new global::System.Drawing.Size(195, 523);
            this.LogoBox.TabIndex = 0;
            this.LogoBox.TabStop = false;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.Controls.Add(this.AgreementBox, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.RejectButton, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.AcceptButton, 1, 1);
            this.tableLayoutPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new global::System.Drawing.Point(195, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel.Size = new global::System.Drawing.Size(605, 523);
            this.tableLayoutPanel.TabIndex = 1;
            // 
            // AgreementBox
            // 
            this.tableLayoutPanel.SetColumnSpan(this.AgreementBox, 2);
            this.AgreementBox.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.AgreementBox.Location = new global::System.Drawing.Point(3, 3);
            this.AgreementBox.Name = "AgreementBox";
            this.AgreementBox.ReadOnly = true;
            this.AgreementBox.Size = new global::System.Drawing.Size(599, 467);
            this.AgreementBox.TabIndex = 2;
            this.AgreementBox.Text = "";
            // 
            // RejectButton
            // 
            this.RejectButton.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right)));
            this.RejectButton.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.RejectButton.FlatAppearance.BorderColor = global::System.Drawing.Color.Red;
            this.RejectButton.Location = new global::System.Drawing.Point(199, 476);
            this.RejectButton.Name = "RejectButton";
            this.RejectButton.Size = new global::System.Drawing.Size(100, 40);
            this.RejectButton.TabIndex = 4;
            this.RejectButton.Text = "Reject";
            this.RejectButton.UseVisualStyleBackColor = false;
            this.RejectButton.Click += new global::System.EventHandler(this.CancelButton_Click);
            // 
            // AcceptButton
            // 
            this.AcceptButton.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.AcceptButton.FlatAppearance.BorderColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.AcceptButton.Location = new global::System.Drawing.Point(305, 476);
            this.AcceptButton.Name = "AcceptButton";
            this.AcceptButton.Size = new global::System.Drawing.Size(100, 40);
            this.AcceptButton.TabIndex = 3;
            this.AcceptButton.Text = "Accept";
            this.AcceptButton.UseVisualStyleBackColor = false;
            this.AcceptButton.Click += new global::System.EventHandler(this.AcceptButton_Click);
            // 
            // AgreementForm
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(800, 523);
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.LogoBox);
            this.Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AgreementForm";
            this.SizeGripStyle = global::System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "End User License Agreement";
            this.FormClosed += new global::System.Windows.Forms.FormClosedEventHandler(this.AgreementForm_Close);
            this.Load += new global::System.EventHandler(this.AgreementForm_Load);
            ((global::System.ComponentModel.ISupportInitialize)(this.LogoBox)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private global::System.Windows.Forms.PictureBox LogoBox;
        private global::System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private global::System.Windows.Forms.RichTextBox AgreementBox;
        private global::System.Windows.Forms.Button AcceptButton;
        private global::System.Windows.Forms.Button RejectButton;
    }
}
