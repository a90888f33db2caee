/*
 * Gives every ButtonEx the same flat look when it is constructed: a 10-point ClearType font,
 * square corners, no border, an 85 by 35 size, a blue fill and a darker blue when pressed.
 */
using System.Drawing;
using System.Drawing.Text;
using DSkin.Controls;

namespace SkinEx.Controls
{
    public class ButtonEx:DSkinButton
    {
        public ButtonEx()
        {
            this.Font=new Font("微软雅黑",10f);
            base.TextRenderMode=TextRenderingHint.ClearTypeGridFit;
            //设置为纯色
            this.IsPureColor = true;
            //不显示按钮边框
            this.ShowButtonBorder = false;
            //设置圆角大小
            this.Radius = 0;
            // The background renderer keeps its own radius and border settings, so they are
            // cleared here as well as on the control itself.
            base.DuiBackgroundRender.Radius = 0;
            base.DuiBackgroundRender.RenderBorders = false;
            base.DuiBackgroundRender.BorderColor = Color.DodgerBlue;
            //修改button大小
            this.Size = new Size(85, 35);
            //文字颜色
            this.BaseColor = ColorTranslator.FromHtml("28,157,233");
            //文本颜色
            this.ForeColor = Color.Black;
            //按下颜色
            this.PressColor = ColorTranslator.FromHtml("19,125,188");
        }
    }
} 
