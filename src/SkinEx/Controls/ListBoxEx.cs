/*
 * Sets up a list box with smooth wheel scrolling and a rounded, transparent scroll bar that widens
 * on hover. It also hides the borders and allows one selected item at a time.
 */
using System.Drawing;
using System.Windows.Forms;
using DSkin.Controls;

namespace SkinEx.Controls
{
    public class ListBoxEx : DSkinListBox
    {
        public ListBoxEx()
        {
            //支持平滑滚轮
            this.SmoothScroll = true;
            //设置滚动条为圆形圆角
            this.InnerScrollBar.Fillet = true;
            //设置滚动条颜色为透明
            this.InnerScrollBar.BackColor = Color.Transparent;

            //允许鼠标悬浮滚动条自动变宽
            this.EnabledFloat = true;
            //设置统一边框颜色
            this.Borders.AllColor= Color.Transparent;
            //设置多选
            this.MultiSelect = true;

            //设置选择模式
            this.SelectionMode = SelectionModes.One;
        }
    }
}
