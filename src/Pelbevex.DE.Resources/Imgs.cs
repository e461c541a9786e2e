/*
 * Lazily created singleton holding four ImageLists filled with blank 32-bit bitmaps of fixed size
 * and count, so any index within a list's count resolves to an image. Through the nested class,
 * the instance is built on the first read of Instance.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Pelbevex.DE.Resources
{
    /// <summary>
    /// 程序用到的图片列表；原图标不在源码中，每个序号放一张空白占位图
    /// </summary>
    public sealed class Imgs
    {
        /// <summary>
        /// The count fixes the valid indexes: 94 images here means 0 to 93.
        /// </summary>
        private ImageList imageList16 = Create(16, 94);
        private ImageList imageList24 = Create(24, 4);
        private ImageList imageList32 = Create(32, 12);
        private ImageList imageListTaskGrid = Create(16, 3);

        private Imgs()
        {
        }

        public static Imgs Instance
        {
            get { return Nested.instance; }
        }

        public ImageList ImageList16 { get { return imageList16; } }
        public ImageList ImageList24 { get { return imageList24; } }
        public ImageList ImageList32 { get { return imageList32; } }
        public ImageList ImageListTaskGrid { get { return imageListTaskGrid; } }

        private static ImageList Create(int size, int count)
        {
            ImageList list = new ImageList();
            list.ColorDepth = ColorDepth.Depth32Bit;
            list.ImageSize = new Size(size, size);
            for (int i = 0; i < count; i++)
            {
                list.Images.Add(new Bitmap(size, size));
            }
            return list;
        }

        private class Nested
        {
            /// <summary>
            /// An explicit static constructor keeps Nested from being marked beforefieldinit, so
            /// instance is created only on first access.
            /// </summary>
            static Nested()
            {
            }

            internal static readonly Imgs instance = new Imgs();
        }
    }
}
