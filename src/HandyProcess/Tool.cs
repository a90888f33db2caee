/*
 * Helpers for images and control trees. CutImage copies a rectangle of an image into a new 32-bit
 * ARGB bitmap, and GetControls collects every descendant control of a given type.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace HandyProcess
{
    public static class Tool
    {
        ///<summary> 
        /// 裁剪图片 
        ///</summary> 
        ///<param name="img">图片</param> 
        ///<param name="x">x</param> 
        ///<param name="y">y</param> 
        ///<param name="width">宽度</param> 
        ///<param name="heigth">高度</param> 
        ///<returns></returns>
        public static Image CutImage(Image img, int x, int y, int width, int heigth)
        { 
            int imageWidth = img.Width;
            int imageHeight = img.Height;
            // If the offset is outside the image, the source image itself is returned, not a copy.
            if (x >= imageWidth || y >= imageHeight)
            {
                return img;
            }

            // The size is clamped to the image. For example, with a 40-pixel-wide strip, x 30 and
            // width 20, the width becomes 10.
            if (x + width > imageWidth)
            {
                width = (imageWidth - x);
            }
            if (y + heigth > imageHeight)
            {
                heigth = (imageHeight - y);
            }
            
            try
            {
                // The ARGB format keeps transparency, and the caller owns the new bitmap.
                Bitmap bitmapImage = new Bitmap(width, heigth, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                using (Graphics graphic = Graphics.FromImage(bitmapImage))
                {
                    graphic.DrawImage(img, new Rectangle(0, 0, width, heigth), new Rectangle(x, y, width, heigth), GraphicsUnit.Pixel);
                }
                return bitmapImage;
            }
            catch { }
            // Any exception during the cut returns null.
            return null;
        }

        private static void GetControls<T>(Control c, ref List<T> list) where T : Control
        {
            foreach (Control control in c.Controls)
            {
                T t = control as T;
                if (t != null)
                {
                    list.Add(t);
                }
                // Recurses into every child, matching or not, so nested controls are found
                // depth-first with each parent before its children. The starting control itself is
                // never added.
                GetControls<T>(control, ref list);
            }
        }

        public static List<T> GetControls<T>(Control c) where T : Control
        {
            List<T> list = new List<T>();
            GetControls<T>(c, ref list);
            return list;
        }
    }
}
