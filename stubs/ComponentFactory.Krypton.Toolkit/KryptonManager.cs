// Stands in for the Krypton Toolkit's KryptonManager: sets the palette that every Krypton control here paints with.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public enum PaletteModeManager { Office2007Blue, Office2007Silver }

    public class KryptonManager : Component
    {
        public KryptonManager(IContainer container)
        {
            container.Add(this);
        }

        public PaletteModeManager GlobalPaletteMode
        {
            get { return Palette.Mode; }
            set
            {
                Palette.Mode = value;
                foreach (Form f in Application.OpenForms)
                {
                    f.Invalidate(true);
                }
            }
        }
    }

    // Colours of the global palette, each pair Blue then Silver.
    internal static class Palette
    {
        internal static PaletteModeManager Mode;
        static readonly Color[] panel = { Color.FromArgb(191, 219, 255), Color.FromArgb(234, 236, 241) };
        static readonly Color[] border = { Color.FromArgb(101, 147, 207), Color.FromArgb(155, 160, 167) };
        static readonly Color[] text = { Color.FromArgb(21, 66, 139), Color.FromArgb(50, 55, 62) };
        static readonly Color[] primary = { Color.FromArgb(227, 239, 255), Color.FromArgb(175, 210, 255), Color.FromArgb(248, 248, 250), Color.FromArgb(200, 205, 213) };
        static readonly Color[] secondary = { Color.FromArgb(214, 232, 255), Color.FromArgb(194, 218, 252), Color.FromArgb(242, 244, 247), Color.FromArgb(219, 223, 229) };

        internal static Color PanelBack { get { return panel[(int)Mode]; } }
        internal static Color Border { get { return border[(int)Mode]; } }
        internal static Color HeaderText { get { return text[(int)Mode]; } }

        internal static Color HeaderBack(bool isPrimary, int end)
        {
            return (isPrimary ? primary : secondary)[(int)Mode * 2 + end];
        }
    }
}
