// Stands in for the Krypton Toolkit's KryptonForm: a Form framed in the border colour of its active state.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public class KryptonForm : Form
    {
        private bool _windowActive;

        public KryptonForm()
        {
            StateActive = new PaletteForm(this);
            Padding = new Padding(3);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public PaletteForm StateActive { get; private set; }

        public bool WindowActive
        {
            get { return _windowActive; }
            set { _windowActive = value; Invalidate(); }
        }

        protected override void OnActivated(EventArgs e)
        {
            WindowActive = true;
            base.OnActivated(e);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            WindowActive = false;
            base.OnDeactivate(e);
        }

        /// <summary>
        /// Paints the border inside the client area, below the normal Windows title bar; the
        /// toolkit's KryptonForm draws its own caption and border in place of the system chrome.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Color c = StateActive.Border.Color1.IsEmpty ? Palette.Border : StateActive.Border.Color1;
            using (Pen p = new Pen(WindowActive ? c : ControlPaint.Light(c), 3))
            {
                e.Graphics.DrawRectangle(p, 1, 1, ClientSize.Width - 3, ClientSize.Height - 3);
            }
        }
    }

    public class PaletteForm
    {
        internal PaletteForm(Control owner)
        {
            Border = new PaletteBorder(owner);
        }

        public PaletteBorder Border { get; private set; }
    }

    // Color1 empty: the palette's border colour.
    public class PaletteBorder
    {
        private readonly Control _owner;
        private Color _color1;

        internal PaletteBorder(Control owner)
        {
            _owner = owner;
        }

        public Color Color1
        {
            get { return _color1; }
            set { _color1 = value; _owner.Invalidate(); }
        }
    }
}
