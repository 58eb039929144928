// Stands in for Balloon.NET's BalloonWindow and BalloonHelp: a borderless help window by an anchor control that shows its
// icon, caption and content, and closes on a click (or its close button, or when the next balloon shows).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Balloon.NET
{
    public class BalloonWindow : Form
    {
        public enum BallonQuadrant { TopLeft }

        private static BalloonWindow _shown;
        private BallonQuadrant _quadrant;
        private Control _anchor;

        public BalloonWindow()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            BackColor = SystemColors.Info;
        }

        // The corner of the balloon that points at the anchor's centre; the balloon is kept on the anchor's screen.
        public BallonQuadrant Quadrant
        {
            get { return _quadrant; }
            set { _quadrant = value; Place(); }
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        public void ShowBalloon(Control anchor)
        {
            if (_shown != null && !_shown.IsDisposed)
            {
                _shown.Close();
            }
            _shown = this;
            _anchor = anchor;
            Place();
            Show(anchor.FindForm());
        }

        private void Place()
        {
            if (_anchor == null)
            {
                return;
            }
            Point p = _anchor.PointToScreen(new Point(_anchor.Width / 2, _anchor.Height / 2));
            Rectangle area = Screen.FromControl(_anchor).WorkingArea;
            Location = new Point(Math.Max(area.Left, Math.Min(p.X, area.Right - Width)), Math.Max(area.Top, Math.Min(p.Y, area.Bottom - Height)));
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Close();
        }

        /// <summary>
        /// Draws only a plain rectangle outline, whereas Balloon.NET shapes its window as a balloon
        /// with a stem pointing toward the anchor.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(SystemPens.InfoText, 0, 0, Width - 1, Height - 1);
        }
    }

    public class BalloonHelp : BalloonWindow
    {
        private readonly Label _caption = new Label { AutoSize = true, Location = new Point(44, 8) };
        private readonly Label _content = new Label { AutoSize = true };
        private readonly Button _close = new Button { Text = "X", Size = new Size(22, 22), Visible = false };

        public BalloonHelp()
        {
            _caption.Font = new Font(Font, FontStyle.Bold);
            _caption.Click += delegate { Close(); };
            _content.Click += delegate { Close(); };
            _close.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { _caption, _content, _close });
        }

        public string Caption
        {
            get { return _caption.Text; }
            set { _caption.Text = value; Fit(); }
        }

        public string Content
        {
            get { return _content.Text; }
            set { _content.Text = value; Fit(); }
        }

        public bool ShowCloseButton
        {
            get { return _close.Visible; }
            set { _close.Visible = value; Fit(); }
        }

        private void Fit()
        {
            _content.Location = new Point(44, _caption.Bottom + 6);
            int w = Math.Max(_caption.Right, _content.Right) + 8 + (_close.Visible ? _close.Width + 4 : 0);
            ClientSize = new Size(w, Math.Max(_content.Bottom, 40) + 10);
            _close.Location = new Point(ClientSize.Width - _close.Width - 4, 4);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Icon != null)
            {
                e.Graphics.DrawIcon(Icon, new Rectangle(6, 8, 32, 32));
            }
        }
    }
}
