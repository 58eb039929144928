// Stands in for the Krypton Toolkit's KryptonManager: sets the palette that every Krypton control here paints with.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Setting GlobalPaletteMode stores the mode statically and invalidates each open form with its
    /// children; the Palette colours ignore the mode.
    /// </summary>
    public enum PaletteModeManager { Office2007Silver }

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

    // Colours of the global palette.
    internal static class Palette
    {
        internal static PaletteModeManager Mode;
        static readonly Color[] primary = { Color.FromArgb(248, 248, 250), Color.FromArgb(200, 205, 213) };
        static readonly Color[] secondary = { Color.FromArgb(242, 244, 247), Color.FromArgb(219, 223, 229) };

        internal static Color PanelBack { get { return Color.FromArgb(234, 236, 241); } }
        internal static Color Border { get { return Color.FromArgb(155, 160, 167); } }
        internal static Color HeaderText { get { return Color.FromArgb(50, 55, 62); } }

        internal static Color HeaderBack(bool isPrimary, int end)
        {
            return (isPrimary ? primary : secondary)[end];
        }
    }
}
