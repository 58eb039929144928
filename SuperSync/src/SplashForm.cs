/*
 * Shows a borderless, topmost splash window and runs the app's startup step once it has first
 * painted. The first paint raises StartUpEvent, whose handler calls Subscription.Wait, asks a new
 * Subscription for the next window, then either shows that window and closes the splash or waits
 * again and exits the application. WriteActionText lets callers update a status line kept centred
 * across the form. The constructor also creates a faint overlay form that follows the splash's
 * size and location.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace SuperSync
{
    public class SplashForm : Form
    {

        private IContainer components;

        public delegate void StartUpHandler();

        public event SplashForm.StartUpHandler StartUpEvent;

        public Form NextForm;

        /// <summary>
        /// False until the first paint sets it; OnPaint reads it so startup runs only once.
        /// </summary>
        private bool FormReady;

        private PictureBox SplashLogo;

        private Label LogoLabel;

        /// <summary>
        /// Public and auto-sized, so its width follows its text, which WriteActionText uses to
        /// centre it.
        /// </summary>
        public Label ActionLabel;

        public SplashForm()
        {
            this.InitializeComponent();
            // This is subscribed here so the event is never null when OnPaint raises it.
            this.StartUpEvent += new SplashForm.StartUpHandler(this.StartUpRoutine);
            // A borderless overlay at 0.2 opacity follows the splash's size and position. It is
            // owned by the splash once loaded and closes with it.
            Form overlay = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                BackColor = this.BackColor,
                Opacity = 0.2,
                StartPosition = FormStartPosition.Manual,
                Size = this.Size,
                Location = this.Location,
                TopMost = false,
                ShowInTaskbar = false
            };
            base.Resize += delegate (object sender, EventArgs e)
            {
                overlay.Size = this.Size;
            };
            base.LocationChanged += delegate (object sender, EventArgs e)
            {
                overlay.Location = this.Location;
            };
            base.Load += delegate (object sender, EventArgs e)
            {
                overlay.Show(this);
            };
            base.FormClosed += delegate (object sender, FormClosedEventArgs e)
            {
                overlay.Close();
            };
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Startup runs from the first paint so the splash is on screen before it starts. The
            // flag stops later repaints from running it again.
            if (!this.FormReady)
            {
                this.FormReady = true;
                this.StartUpEvent();
            }
            base.OnPaint(e);
        }

        public void StartUpRoutine()
        {
            Subscription.Wait(1);
            this.CheckSubscription();
            // A null next form means the check returned no window, so the app exits after the
            // wait.
            bool flag = this.NextForm != null;
            if (flag)
            {
                // The next form is shown before the splash closes, so a window stays on screen
                // throughout the switch.
                this.NextForm.Show();
                base.Close();
            }
            else
            {
                Subscription.Wait(1);
                Application.Exit();
            }
        }

        private void CheckSubscription()
        {
            Subscription subscription = new Subscription();
            // The splash passes itself, so the check can reach its public members such as
            // WriteActionText.
            this.NextForm = subscription.CheckSubscriptionLocal(this);
        }

        public void WriteActionText(string ActionText)
        {
            this.ActionLabel.Text = ActionText;
            // Text is set first so the auto-sized label reports its new width. For example, a form
            // 682 wide and a label 102 wide give Left = 341 - 51 = 290.
            this.ActionLabel.Left = base.Width / 2 - this.ActionLabel.Width / 2;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// TransparencyKey equals BackColor, so areas painted in the form's own background colour
        /// show through. The overlay is built after this call and copies that colour.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SplashForm));
            this.LogoLabel = new Label();
            this.SplashLogo = new PictureBox();
            this.ActionLabel = new Label();
            ((ISupportInitialize)this.SplashLogo).BeginInit();
            base.SuspendLayout();
            this.LogoLabel.AutoSize = true;
            this.LogoLabel.BackColor = Color.Transparent;
            this.LogoLabel.FlatStyle = FlatStyle.Popup;
            this.LogoLabel.Font = new Font("Microsoft Sans Serif", 40.2f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0);
            this.LogoLabel.ForeColor = Color.FromArgb(255, 128, 0);
            this.LogoLabel.Location = new Point(288, 191);
            this.LogoLabel.Name = "LogoLabel";
            this.LogoLabel.Size = new Size(375, 78);
            this.LogoLabel.TabIndex = 1;
            this.LogoLabel.Text = "SuperSync";
            this.LogoLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.SplashLogo.BackgroundImage = Properties.Resources.Lightning_S;
            this.SplashLogo.BackgroundImageLayout = ImageLayout.Zoom;
            this.SplashLogo.Dock = DockStyle.Left;
            this.SplashLogo.Location = new Point(0, 0);
            this.SplashLogo.Name = "SplashLogo";
            this.SplashLogo.Size = new Size(326, 453);
            this.SplashLogo.TabIndex = 0;
            this.SplashLogo.TabStop = false;
            this.ActionLabel.AutoSize = true;
            this.ActionLabel.BackColor = Color.FromArgb(255, 224, 192);
            this.ActionLabel.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ActionLabel.ForeColor = Color.Purple;
            this.ActionLabel.Location = new Point(38, 428);
            this.ActionLabel.Name = "ActionLabel";
            this.ActionLabel.Size = new Size(102, 20);
            this.ActionLabel.TabIndex = 2;
            base.AutoScaleDimensions = new SizeF(8f, 16f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(255, 255, 192);
            this.BackgroundImageLayout = ImageLayout.Zoom;
            base.ClientSize = new Size(682, 453);
            base.ControlBox = false;
            base.Controls.Add(this.ActionLabel);
            base.Controls.Add(this.LogoLabel);
            base.Controls.Add(this.SplashLogo);
            this.DoubleBuffered = true;
            base.FormBorderStyle = FormBorderStyle.None;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "SplashForm";
            base.SizeGripStyle = SizeGripStyle.Hide;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SuperSync";
            base.TopMost = true;
            base.TransparencyKey = Color.FromArgb(255, 255, 192);
            ((ISupportInitialize)this.SplashLogo).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
