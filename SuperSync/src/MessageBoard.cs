/*
 * A Windows Forms window that shows text in a read-only rich text box and closes on Escape. If its
 * caption is "Sync Report" when it loads, the box is undocked, a save button appears, and both are
 * repositioned whenever the window resizes. Saving runs a file dialog on a separate STA thread and
 * hands the actual write back to the UI thread.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Threading;

namespace SuperSync
{
    public class MessageBoard : Form
    {

        private IContainer components;

        public RichTextBox MessageBoxTextBoard;

        private Button SaveButton;

        public MessageBoard()
        {
            this.InitializeComponent();
        }

        private void MessageBoard_Resize(object sender, EventArgs e)
        {
            if (this.Text == "Sync Report")
            {
                // Offsets keep the button near the bottom-right corner; for a 700-pixel-high form
                // its top lands at 619.
                this.SaveButton.Top = (base.Height - 81);
                this.SaveButton.Left = (base.Width - 110);
                this.MessageBoxTextBoard.Width = (base.Width - 15);
                this.MessageBoxTextBoard.Height = (base.Height - 90);
            }
        }

        public void MessageBoard_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Escape is character 27. KeyPreview, set in InitializeComponent, lets the form see
            // keys before the focused text box does.
            if (e.KeyChar == '\u001b')
            {
                base.Close();
            }
        }

        private void MessageBoard_Load(object sender, EventArgs e)
        {
            // The caption is checked only once, at load, so callers must set Text before showing
            // the form. The Resize handler is attached for every caption but acts only in report
            // mode.
            if (this.Text == "Sync Report")
            {
                this.MessageBoxTextBoard.Dock = DockStyle.None;
                this.MessageBoxTextBoard.Height = (base.Height - 90);
                this.SaveButton.Visible = true;
            }
            base.Resize += new EventHandler(this.MessageBoard_Resize);
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            Thread t = new Thread(new ThreadStart(this.SaveSyncReport));
            // SaveFileDialog requires a single-threaded apartment.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        private void SaveSyncReport()
        {
            SaveFileDialog SaveReport = new SaveFileDialog
            {
                DefaultExt = "txt",
                Title = "Save Sync Report",
                Filter = "Text Files (*.txt)|*.txt",
                FileName = "Sync Report.txt"
            };
            if (SaveReport.ShowDialog() == DialogResult.OK)
            {
                // SaveFile touches the text box, which belongs to the UI thread, so the call goes
                // through Invoke and blocks until the UI thread finishes it.
                base.Invoke(new Action(delegate
                {
                    this.MessageBoxTextBoard.SaveFile(SaveReport.FileName, RichTextBoxStreamType.PlainText);
                }));
                Thread.CurrentThread.Abort();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MessageBoard));
            this.MessageBoxTextBoard = new RichTextBox();
            this.SaveButton = new Button();
            base.SuspendLayout();
            this.MessageBoxTextBoard.Dock = DockStyle.Fill;
            this.MessageBoxTextBoard.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.MessageBoxTextBoard.Location = new Point(0, 0);
            this.MessageBoxTextBoard.Margin = new Padding(10);
            this.MessageBoxTextBoard.Name = "MessageBoxTextBoard";
            this.MessageBoxTextBoard.ReadOnly = true;
            this.MessageBoxTextBoard.Size = new Size(660, 414);
            this.MessageBoxTextBoard.TabIndex = 0;
            this.MessageBoxTextBoard.Text = "";
            this.SaveButton.Location = new Point(535, 362);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new Size(100, 40);
            this.SaveButton.TabIndex = 1;
            this.SaveButton.Text = "Save Report";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Visible = false;
            this.SaveButton.Click += new EventHandler(this.SaveButton_Click);
            base.AutoScaleDimensions = new SizeF(8f, 16f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(660, 414);
            base.Controls.Add(this.SaveButton);
            base.Controls.Add(this.MessageBoxTextBoard);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.KeyPreview = true;
            base.Name = "MessageBoard";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Message Board";
            base.Load += new EventHandler(this.MessageBoard_Load);
            base.KeyPress += new KeyPressEventHandler(this.MessageBoard_KeyPress);
            base.ResumeLayout(false);
        }
    }
}
