// Stands in for the Krypton Toolkit's KryptonPanel, KryptonLabel, KryptonLinkLabel and KryptonButton, on their WinForms counterparts.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    // Values.Text is the control's Text.
    public class TextValues
    {
        private readonly Control _owner;

        internal TextValues(Control owner)
        {
            _owner = owner;
        }

        public string Text
        {
            get { return _owner.Text; }
            set { _owner.Text = value; }
        }
    }

    public class KryptonPanel : Panel, ISupportInitialize
    {
        public override Color BackColor
        {
            get { return Palette.PanelBack; }
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    public class KryptonLabel : Label, ISupportInitialize
    {
        public KryptonLabel()
        {
            AutoSize = true;
            Values = new TextValues(this);
        }

        /// <summary>
        /// In this stub, Values only forwards Text to the control; the toolkit's label and button
        /// values also hold extra text and images.
        /// </summary>
        public TextValues Values { get; private set; }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    public class KryptonLinkLabel : KryptonLabel
    {
        public KryptonLinkLabel()
        {
            ForeColor = Color.Blue;
            Cursor = Cursors.Hand;
            Font = new Font(Font, FontStyle.Underline);
        }

        public event EventHandler LinkClicked;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (LinkClicked != null)
            {
                LinkClicked(this, e);
            }
        }
    }

    public class KryptonButton : Button, ISupportInitialize
    {
        public KryptonButton()
        {
            Values = new TextValues(this);
        }

        public TextValues Values { get; private set; }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
