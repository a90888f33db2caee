/*
 * The program's resources: the message box button texts, and blank placeholder images in place of
 * the missing art (each the size its callers use or cut).
 */
using System.Drawing;

namespace HandyProcess.Properties
{
    internal static class Resources
    {
        internal static string MessageBoxButtons_OK => "确定";
        internal static string MessageBoxButtons_Cancel => "取消";
        internal static string MessageBoxButtons_Retry => "重试";
        internal static string MessageBoxButtons_Yes => "是";
        internal static string MessageBoxButtons_No => "否";
        internal static string MessageBoxButtons_Abort => "中止";
        internal static string MessageBoxButtons_Ignore => "忽略";

        internal static Bitmap LoginForm_Username => Blank(24, 24);
        internal static Bitmap LoginForm_Password => Blank(24, 24);
        internal static Bitmap MessageBoxForm_BackgroundImage => Blank(400, 200);
        internal static Bitmap Tips_ZoomMsgBG => Blank(564, 363);
        internal static Bitmap Tips_ErrorZoom => Blank(64, 64);
        internal static Bitmap Tips_QuestionZoom => Blank(64, 64);
        internal static Bitmap Tips_WarningZoom => Blank(64, 64);
        internal static Bitmap Tips_InformationZoom => Blank(64, 64);
        internal static Bitmap ListBox_Right => Blank(16, 16);
        internal static Bitmap ListBox_Down => Blank(16, 16);

        internal static Bitmap recent_normal => Blank(20, 20);
        internal static Bitmap recent_hover => Blank(20, 20);
        internal static Bitmap all_normal => Blank(20, 20);
        internal static Bitmap all_hover => Blank(20, 20);
        internal static Bitmap safebox_normal => Blank(20, 20);
        internal static Bitmap safebox_hover => Blank(20, 20);
        internal static Bitmap myshare_normal => Blank(20, 20);
        internal static Bitmap myshare_hover => Blank(20, 20);
        internal static Bitmap recycle_normal => Blank(20, 20);
        internal static Bitmap recycle_hover => Blank(20, 20);
        internal static Bitmap ImgType => Blank(32, 32);
        internal static Bitmap RarType => Blank(32, 32);
        internal static Bitmap Apps => Blank(32, 32);
        internal static Bitmap KeyType => Blank(32, 32);
        internal static Bitmap MixFileType => Blank(32, 32);
        internal static Bitmap logining => Blank(32, 32);
        internal static Bitmap download => Blank(40, 20);
        internal static Bitmap upload => Blank(40, 20);
        internal static Bitmap createdir => Blank(40, 20);
        internal static Bitmap createshare => Blank(40, 20);
        internal static Bitmap clear => Blank(40, 20);
        internal static Bitmap openfolder => Blank(40, 20);
        internal static Bitmap delete => Blank(40, 20);
        internal static Bitmap more => Blank(40, 20);
        internal static Bitmap arrow => Blank(40, 32);
        internal static Bitmap back => Blank(32, 16);
        internal static Bitmap forward => Blank(32, 16);
        internal static Bitmap drop => Blank(32, 16);
        internal static Bitmap drop_right => Blank(32, 16);
        internal static Bitmap refresh => Blank(32, 20);
        internal static Bitmap search => Blank(32, 20);
        internal static Bitmap list => Blank(32, 20);
        internal static Bitmap sort => Blank(32, 20);

        /// <summary> 空白占位图片 </summary>
        private static Bitmap Blank(int width, int height) => new Bitmap(width, height);
    }
}
