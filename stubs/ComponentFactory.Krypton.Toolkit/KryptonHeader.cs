// Stands in for the Krypton Toolkit's KryptonHeader: a bar that paints its image, heading and description, and holds
// the header group's button specs.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// The toolkit's HeaderStyle has more styles than Primary and Secondary; this stub knows only
    /// these two.
    /// </summary>
    public enum HeaderStyle { Primary, Secondary }

    // Where a header sits on its group; on the Right it is drawn top to bottom.
    public enum VisualOrientation { Top, Bottom, Right }

    public class HeaderValues
    {
        private readonly Control _owner;
        private string _heading = "", _description = "";
        private Image _image;
        private Color _imageTransparentColor;

        internal HeaderValues(Control owner)
        {
            _owner = owner;
        }

        public string Heading { get { return _heading; } set { _heading = value; _owner.Invalidate(); } }

        public string Description { get { return _description; } set { _description = value; _owner.Invalidate(); } }

        public Image Image { get { return _image; } set { _image = value; _owner.Invalidate(); } }

        public Color ImageTransparentColor { get { return _imageTransparentColor; } set { _imageTransparentColor = value; _owner.Invalidate(); } }
    }

    public class KryptonHeader : Control, ISupportInitialize
    {
        private HeaderStyle _headerStyle;
        private int _textStart;
        /// <summary>
        /// This stub's VisualOrientation has no Left, which the toolkit's enum has.
        /// </summary>
        internal VisualOrientation Orientation;

        public KryptonHeader()
        {
            Values = new HeaderValues(this);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public HeaderValues Values { get; private set; }

        public HeaderStyle HeaderStyle
        {
            get { return _headerStyle; }
            set { _headerStyle = value; Invalidate(); }
        }

        // Button specs sit square at the header's near (left/top) or far (right/bottom) end; the text starts after the near ones.
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            bool vertical = Orientation == VisualOrientation.Right;
            int s = Math.Max((vertical ? Width : Height) - 6, 1);
            int near = 3, far = (vertical ? Height : Width) - 3;
            // Button specs are laid out here as child controls, whereas the toolkit's header draws
            // its button specs itself.
            foreach (ButtonSpecHeaderGroup spec in Controls)
            {
                int p = spec.Edge == PaletteRelativeEdgeAlign.Near ? near : far - s;
                if (spec.Edge == PaletteRelativeEdgeAlign.Near)
                {
                    near += s + 2;
                }
                else
                {
                    far -= s + 2;
                }
                spec.Bounds = vertical ? new Rectangle(3, p, s, s) : new Rectangle(p, 3, s, s);
            }
            _textStart = near + 2;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Width < 1 || Height < 1)
            {
                return;
            }
            bool primary = _headerStyle == HeaderStyle.Primary;
            bool vertical = Orientation == VisualOrientation.Right;
            Graphics g = e.Graphics;
            using (Brush b = new LinearGradientBrush(ClientRectangle, Palette.HeaderBack(primary, 0), Palette.HeaderBack(primary, 1), vertical ? 0f : 90f))
            {
                g.FillRectangle(b, ClientRectangle);
            }
            if (vertical)
            {
                g.TranslateTransform(Width, 0);
                g.RotateTransform(90);
            }
            int thick = vertical ? Width : Height, x = _textStart;
            if (Values.Image != null)
            {
                Image img = Values.Image;
                using (ImageAttributes a = new ImageAttributes())
                {
                    if (!Values.ImageTransparentColor.IsEmpty)
                    {
                        a.SetColorKey(Values.ImageTransparentColor, Values.ImageTransparentColor);
                    }
                    g.DrawImage(img, new Rectangle(x, (thick - img.Height) / 2, img.Width, img.Height), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, a);
                }
                x += img.Width + 4;
            }
            using (Font bold = new Font(Font, primary ? FontStyle.Bold : FontStyle.Regular))
            using (Brush t = new SolidBrush(Palette.HeaderText))
            {
                SizeF h = g.MeasureString(Values.Heading, bold);
                g.DrawString(Values.Heading, bold, t, x, (thick - h.Height) / 2);
                if (!string.IsNullOrEmpty(Values.Description))
                {
                    g.DrawString(Values.Description, Font, t, x + h.Width + 8, (thick - Font.GetHeight(g)) / 2);
                }
            }
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
