/*
 * Styles a tab control with a 10-point ClearType font and transparent tabs in the normal and hover
 * states. The selected tab is blue, the overflow list text is white and the borders are invisible.
 */
using System.Drawing;
using System.Drawing.Text;
using DSkin.Controls;

namespace SkinEx.Controls
{
    public class TabControlEx : DSkinTabControl
    {
        public TabControlEx()
        {
            this.Font=new Font("微软雅黑",10f);
            this.TextRenderMode=TextRenderingHint.ClearTypeGridFit;
            //常规背景色
            this.NormalBackColors = new Color[] { Color.Transparent };
            //悬浮颜色
            this.HoverBackColors = new Color[] { Color.Transparent };
            //选择色
            this.SelectedBackColors = new Color[] { Color.DodgerBlue };
            //下三角列表的文字颜色
            this.PageDownTxtColor = Color.White;
            //设置统一边框颜色
            this.Borders.AllColor= Color.Transparent;
        }
    }
}
