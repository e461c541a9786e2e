using System.Drawing;

namespace Pelbevex.DE.DEAdjuvant.Properties
{
    /// <summary>
    /// 程序的图标与图片资源（空白的占位图）
    /// </summary>
    internal static class Resources
    {
        private static Icon icon;

        private static Icon BlankIcon
        {
            get
            {
                if (icon == null)
                {
                    using (Bitmap bitmap = new Bitmap(32, 32))
                    {
                        // The bitmap can be disposed at once because the icon wraps the separate
                        // handle created by GetHicon.
                        icon = Icon.FromHandle(bitmap.GetHicon());
                    }
                }
                return icon;
            }
        }

        internal static Icon DE
        {
            get { return BlankIcon; }
        }

        internal static Icon DE_Error
        {
            get { return BlankIcon; }
        }

        internal static Icon DE_Close
        {
            get { return BlankIcon; }
        }

        internal static Bitmap 关于
        {
            get { return new Bitmap(400, 260); }
        }

        internal static Bitmap tooltip
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
