/*
 * Property grid that recolours itself for a named visual style. PaintStyle picks a background
 * colour and a second colour for the command area, grid lines and help pane. Names without the
 * skin prefix get a fixed pair of greys.
 */
using System.Drawing;
using System.Windows.Forms;
using Pelbevex.DE.IBase;

namespace Pelbevex.DE.ICode {
    public class PropertyGridEx : PropertyGrid {

        private Color colorCaption;
        private Color colorOther;
        public PropertyGridEx() { }

        /// <summary>
        /// Public and static, so changing it alters the prefix test in PaintStyle for every grid.
        /// The skin names compared there still spell out the literal prefix.
        /// </summary>
        public static string SkinMask = "Skin: ";

        public void PaintStyle(string styleName) {
            // A blank name is replaced by the name of PaintStyles.Default and then goes through
            // the same tests. A null name throws at Trim.
            if (styleName.Trim().Length == 0) {
                styleName = PaintStyles.Default.ToString();
            }

            // A prefixed name that matches none of the seven skins keeps the colours from the
            // previous call, or the empty default Color on the first call.
            if (styleName.IndexOf(SkinMask) > -1) {
                // Each comparison uses the trimmed, case-sensitive name, so "Skin: Coffee "
                // matches but "skin: coffee" does not.
                if (styleName.Trim() == "Skin: Caramel") {
                    colorCaption = Color.FromArgb(236, 230, 216);
                    colorOther = Color.FromArgb(239, 236, 225);
                }
                if (styleName.Trim() == "Skin: The Asphalt World") {
                    colorCaption = Color.FromArgb(206, 206, 206);
                    colorOther = Color.FromArgb(238, 238, 238);
                }
                if (styleName.Trim() == "Skin: Liquid Sky") {
                    colorCaption = Color.FromArgb(122, 195, 238);
                    colorOther = Color.FromArgb(199, 234, 255);
                }
                if (styleName.Trim() == "Skin: Coffee") {
                    colorCaption = Color.FromArgb(231, 224, 208);
                    colorOther = Color.FromArgb(234, 229, 218);
                }
                if (styleName.Trim() == "Skin: Stardust") {
                    colorCaption = Color.FromArgb(169, 182, 218);
                    colorOther = Color.FromArgb(203, 212, 233);
                }
                if (styleName.Trim() == "Skin: Glass Oceans") {
                    colorCaption = Color.FromArgb(22, 165, 245);
                    colorOther = Color.FromArgb(68, 186, 243);
                }
                if (styleName.Trim() == "Skin: Money Twins") {
                    colorCaption = Color.FromArgb(136, 176, 228);
                    colorOther = Color.FromArgb(161, 198, 237);
                }
            }
            else {
                colorCaption = Color.FromArgb(212, 208, 200);
                colorOther = Color.FromArgb(218, 215, 208);
            }
            this.BackColor = colorCaption;
            CommandsBackColor = colorOther;
            LineColor = colorOther;
            HelpBackColor = colorOther;
        }
    }
}
