// Stands in for the Krypton Toolkit's KryptonHeaderGroup and its ButtonSpecHeaderGroup: a bordered group with a primary
// and a secondary header around a content Panel; button specs are buttons on the primary header.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// The toolkit offers many more button spec styles, such as close, context and up or down
    /// arrows; here only left and right arrows exist, each drawn as a filled triangle.
    /// </summary>
    public enum PaletteButtonSpecStyle { ArrowLeft, ArrowRight }

    public enum PaletteRelativeEdgeAlign { Near, Far }

    /// <summary>
    /// A Button here; in the toolkit, a button spec is a component rather than a control, and the
    /// header draws it.
    /// </summary>
    public class ButtonSpecHeaderGroup : Button
    {
        private PaletteButtonSpecStyle _type;
        private PaletteRelativeEdgeAlign _edge = PaletteRelativeEdgeAlign.Far;

        public string UniqueName { get; set; }

        public PaletteButtonSpecStyle Type
        {
            get { return _type; }
            set { _type = value; Invalidate(); }
        }

        public PaletteRelativeEdgeAlign Edge
        {
            get { return _edge; }
            set
            {
                _edge = value;
                if (Parent != null)
                {
                    Parent.PerformLayout();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            float l = Width * 0.35f, r = Width * 0.65f, tip = _type == PaletteButtonSpecStyle.ArrowLeft ? l : r, back = tip == l ? r : l;
            e.Graphics.FillPolygon(Brushes.Black, new[] { new PointF(back, Height * 0.25f), new PointF(back, Height * 0.75f), new PointF(tip, Height * 0.5f) });
        }
    }

    public class ButtonSpecCollection : Collection<ButtonSpecHeaderGroup>
    {
        private readonly KryptonHeaderGroup _owner;

        internal ButtonSpecCollection(KryptonHeaderGroup owner)
        {
            _owner = owner;
        }

        public void AddRange(ButtonSpecHeaderGroup[] specs)
        {
            foreach (ButtonSpecHeaderGroup s in specs)
            {
                Add(s);
            }
        }

        protected override void InsertItem(int index, ButtonSpecHeaderGroup item)
        {
            base.InsertItem(index, item);
            _owner.AddSpec(item);
        }
    }

    public class KryptonHeaderGroup : System.Windows.Forms.Panel, ISupportInitialize
    {
        private readonly KryptonHeader _primary = new KryptonHeader();
        private readonly KryptonHeader _secondary = new KryptonHeader { HeaderStyle = HeaderStyle.Secondary };
        private VisualOrientation _positionPrimary = VisualOrientation.Top, _positionSecondary = VisualOrientation.Bottom;
        private bool _visibleSecondary = true, _collapsed;

        public KryptonHeaderGroup()
        {
            Panel = new KryptonPanel { Dock = DockStyle.Fill };
            ButtonSpecs = new ButtonSpecCollection(this);
            AutoCollapseArrow = true;
            Padding = new Padding(1);
            Controls.AddRange(new Control[] { Panel, _secondary, _primary });
            PlaceHeaders();
        }

        public KryptonPanel Panel { get; private set; }

        public ButtonSpecCollection ButtonSpecs { get; private set; }

        public HeaderValues ValuesPrimary { get { return _primary.Values; } }

        public HeaderValues ValuesSecondary { get { return _secondary.Values; } }

        // An arrow button spec hides or shows the content (and the secondary header).
        public bool AutoCollapseArrow { get; set; }

        public VisualOrientation HeaderPositionPrimary
        {
            get { return _positionPrimary; }
            set { _positionPrimary = value; PlaceHeaders(); }
        }

        public VisualOrientation HeaderPositionSecondary
        {
            get { return _positionSecondary; }
            set { _positionSecondary = value; PlaceHeaders(); }
        }

        public bool HeaderVisibleSecondary
        {
            get { return _visibleSecondary; }
            set { _visibleSecondary = value; _secondary.Visible = value && !_collapsed; }
        }

        internal void AddSpec(ButtonSpecHeaderGroup spec)
        {
            _primary.Controls.Add(spec);
            spec.Click += delegate
            {
                if (AutoCollapseArrow)
                {
                    _collapsed = !_collapsed;
                    Panel.Visible = !_collapsed;
                    _secondary.Visible = _visibleSecondary && !_collapsed;
                }
            };
        }

        private void PlaceHeaders()
        {
            Place(_primary, _positionPrimary, Font.Height + 10);
            Place(_secondary, _positionSecondary, Font.Height + 6);
        }

        private static void Place(KryptonHeader h, VisualOrientation o, int size)
        {
            h.Orientation = o;
            h.Dock = o == VisualOrientation.Top ? DockStyle.Top : o == VisualOrientation.Bottom ? DockStyle.Bottom : DockStyle.Right;
            h.Size = new Size(size, size);
            h.PerformLayout();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            PlaceHeaders();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen p = new Pen(Palette.Border))
            {
                e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
            }
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
