/*
 * Holds the interface images as static fields, created once when Res is first used. Whole images
 * come straight from Properties.Resources, like the recent_normal and recent_hover pair below. The
 * rest are cut from strips with Tool.CutImage, where each strip holds two frames side by side: the
 * _n frame at x 0 and the _h frame one frame width to the right, matching the normal and hover
 * pairs named in the resources. Tool.CutImage returns null if a cut fails and returns the whole
 * strip if the offset lies outside it, so a field can hold either.
 */
using System.Drawing;

namespace HandyProcess
{
    public class Res
    {
        public static Image Recent_n = Properties.Resources.recent_normal;
        public static Image Recent_h = Properties.Resources.recent_hover;
        public static Image All_n = Properties.Resources.all_normal;
        public static Image All_h = Properties.Resources.all_hover;
        public static Image Safebox_n = Properties.Resources.safebox_normal;
        public static Image Safebox_h = Properties.Resources.safebox_hover;
        public static Image Myshare_n = Properties.Resources.myshare_normal;
        public static Image Myshare_h = Properties.Resources.myshare_hover;
        public static Image Recycle_n = Properties.Resources.recycle_normal;
        public static Image Recycle_h = Properties.Resources.recycle_hover;
        public static Image ImgType = Properties.Resources.ImgType;
        public static Image RarType = Properties.Resources.RarType;
        /// <summary>
        /// 20×20 frames; the second frame starts at x 20.
        /// </summary>
        public static Image Download_n = Tool.CutImage(Properties.Resources.download, 0, 0, 20, 20);
        public static Image Download_h = Tool.CutImage(Properties.Resources.download, 20, 0, 20, 20);
        public static Image Upload_n = Tool.CutImage(Properties.Resources.upload, 0, 0, 20, 20);
        public static Image Upload_h = Tool.CutImage(Properties.Resources.upload, 20, 0, 20, 20);
        public static Image Createdir_n = Tool.CutImage(Properties.Resources.createdir, 0, 0, 20, 20);
        public static Image Createdir_h = Tool.CutImage(Properties.Resources.createdir, 20, 0, 20, 20);
        public static Image Createshare_n = Tool.CutImage(Properties.Resources.createshare, 0, 0, 20, 20);
        public static Image Createshare_h = Tool.CutImage(Properties.Resources.createshare, 20, 0, 20, 20);
        public static Image Clear_n = Tool.CutImage(Properties.Resources.clear, 0, 0, 20, 20);
        public static Image Clear_h = Tool.CutImage(Properties.Resources.clear, 20, 0, 20, 20);
        public static Image Openfolder_n = Tool.CutImage(Properties.Resources.openfolder, 0, 0, 20, 20);
        public static Image Openfolder_h = Tool.CutImage(Properties.Resources.openfolder, 20, 0, 20, 20);
        public static Image Delete_n = Tool.CutImage(Properties.Resources.delete, 0, 0, 20, 20);
        public static Image Delete_h = Tool.CutImage(Properties.Resources.delete, 20, 0, 20, 20);
        public static Image More_n = Tool.CutImage(Properties.Resources.more, 0, 0, 20, 20);
        public static Image More_h = Tool.CutImage(Properties.Resources.more, 20, 0, 20, 20);
        /// <summary>
        /// Arrow frames are 20 wide and 32 tall.
        /// </summary>
        public static Image Arrow_n = Tool.CutImage(Properties.Resources.arrow, 0, 0, 20, 32);
        public static Image Arrow_h = Tool.CutImage(Properties.Resources.arrow, 20, 0, 20, 32);
        /// <summary>
        /// 16×16 frames; the second frame starts at x 16.
        /// </summary>
        public static Image Back_n = Tool.CutImage(Properties.Resources.back, 0, 0, 16, 16);
        public static Image Back_h = Tool.CutImage(Properties.Resources.back, 16, 0, 16, 16);
        public static Image Forward_n = Tool.CutImage(Properties.Resources.forward, 0, 0, 16, 16);
        public static Image Forward_h = Tool.CutImage(Properties.Resources.forward, 16, 0, 16, 16);
        public static Image Drop_n = Tool.CutImage(Properties.Resources.drop, 0, 0, 16, 16);
        public static Image Drop_h = Tool.CutImage(Properties.Resources.drop, 16, 0, 16, 16);
        /// <summary>
        /// Frames are 16 wide and 20 tall.
        /// </summary>
        public static Image Refresh_n = Tool.CutImage(Properties.Resources.refresh, 0, 0, 16, 20);
        public static Image Refresh_h = Tool.CutImage(Properties.Resources.refresh, 16, 0, 16, 20);
        public static Image Drop_right_n = Tool.CutImage(Properties.Resources.drop_right, 0, 0, 16, 16);
        public static Image Drop_right_h = Tool.CutImage(Properties.Resources.drop_right, 16, 0, 16, 16);
        public static Image Search_n = Tool.CutImage(Properties.Resources.search, 0, 0, 16, 20);
        public static Image Search_h = Tool.CutImage(Properties.Resources.search, 16, 0, 16, 20);
        public static Image List_n = Tool.CutImage(Properties.Resources.list, 0, 0, 16, 20);
        public static Image List_h = Tool.CutImage(Properties.Resources.list, 16, 0, 16, 20);
        public static Image Sort_n = Tool.CutImage(Properties.Resources.sort, 0, 0, 16, 20);
        public static Image Sort_h = Tool.CutImage(Properties.Resources.sort, 16, 0, 16, 20);
        public static Image Apps = Properties.Resources.Apps;
        public static Image KeyType = Properties.Resources.KeyType;
        public static Image MixFileType = Properties.Resources.MixFileType;
        /// <summary>
        /// Loading is the whole resource named logining, not a cut frame.
        /// </summary>
        public static Image Loading = Properties.Resources.logining;
    }
}
