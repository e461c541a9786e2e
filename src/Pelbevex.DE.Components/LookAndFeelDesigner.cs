/*
 * Keeps one process-wide DevExpress default look-and-feel object and sets its style from a style
 * name. The single instance is built lazily and applies the configured paint style when it is
 * created. SetPaintStyle can be called again later to change the style.
 */
namespace Pelbevex.DE.Components
{
    using DevExpress.LookAndFeel;
    using Pelbevex.DE.Configuration;
    using System;

    /// <summary>
    /// 界面风格设计
    /// </summary>
    public sealed class LookAndFeelDesigner
    {
        /// <summary>
        /// The shared look-and-feel component; it is created once in the constructor and only
        /// exposed read-only.
        /// </summary>
        private DefaultLookAndFeel defaultLookAndFeelObj = null;

        /// <summary>
        /// The constructor is private, so Instance is the only way to get the designer; XP theming
        /// is turned off before the configured style is applied.
        /// </summary>
        private LookAndFeelDesigner()
        {
            defaultLookAndFeelObj = new DefaultLookAndFeel();
            defaultLookAndFeelObj.LookAndFeel.UseWindowsXPTheme = false;
            this.SetPaintStyle(ConfigManager.PaintStyle);
        }

        #region 公共属性
        public static LookAndFeelDesigner Instance
        {
            get { return Nested.instance; }
        }

        public DefaultLookAndFeel DefaultLookAndFeelObj
        {
            get { return defaultLookAndFeelObj; }
        }
        #endregion

        /// <summary>
        /// 根据名字改变界面风格
        /// </summary>
        /// <param name="paintStyleName"></param>
        public void SetPaintStyle(string paintStyleName)
        {
            // A blank or whitespace-only name falls back to Office2003, and a null name throws at
            // Trim. A name that matches none of the branches below leaves the current style
            // untouched.
            if (paintStyleName.Trim() == "")
            {
                paintStyleName = PaintStyles.Office2003.ToString();
            }

            // A name containing the skin marker has every occurrence of the marker removed, and
            // the remaining text is used as the skin name.
            if (paintStyleName.IndexOf(Configs.SkinMask) > -1)
            {   //Skin风格
                paintStyleName = paintStyleName.Replace(Configs.SkinMask, "");
                defaultLookAndFeelObj.LookAndFeel.SkinName = paintStyleName;
                defaultLookAndFeelObj.LookAndFeel.Style = LookAndFeelStyle.Skin;
            }
            else if (paintStyleName == PaintStyles.WindowsXP.ToString() || paintStyleName == PaintStyles.Office2000.ToString())
            {
                defaultLookAndFeelObj.LookAndFeel.Style = LookAndFeelStyle.Style3D;
            }
            else if (paintStyleName == PaintStyles.OfficeXP.ToString())
            {
                defaultLookAndFeelObj.LookAndFeel.Style = LookAndFeelStyle.UltraFlat;
            }
            else if (paintStyleName == PaintStyles.Office2003.ToString())
            {
                defaultLookAndFeelObj.LookAndFeel.Style = LookAndFeelStyle.Office2003;
            }
        }

        private class Nested
        {
            /// <summary>
            /// The empty static constructor stops the runtime from initializing instance early, so
            /// the designer is built on the first access to Instance.
            /// </summary>
            static Nested()
            {
            }

            internal static readonly LookAndFeelDesigner instance = new LookAndFeelDesigner();
        }
    }
}
