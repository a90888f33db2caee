/*
 * A check box with a 9-point ClearType font and a blue check mark that turns silver when disabled.
 * The box has a silver outline, no disabled outline and transparent backgrounds in every state.
 */
using System.Drawing;
using System.Drawing.Text;
using DSkin.DirectUI;

namespace ICPSystem.Controls
{
    /// <summary>
    /// CheckBox扩展
    /// </summary>
    public class DuiCheckBoxEx : DuiCheckBox
    {
        public DuiCheckBoxEx()
        {
            //文本颜色
            this.Font=new Font("微软雅黑",9f);
            this.TextRenderingHint=TextRenderingHint.ClearTypeGridFit;
            //对勾颜色
            this.CheckFlagColor=Color.DodgerBlue;
            //箱子无效时对勾颜色
            this.CheckFlagColorDisabled=Color.Silver;
            //对勾箱子无效时背景颜色
            this.CheckRectBackColorDisabled=Color.Transparent;
            //对勾箱子经过时背景颜色
            this.CheckRectBackColorHighLight=Color.Transparent;
            //对勾箱子常规背景颜色
            this.CheckRectBackColorNormal=Color.Transparent;
            //对勾箱子按下背景颜色
            this.CheckRectBackColorPressed=Color.Transparent;
            //对勾箱子常规边框颜色
            this.CheckRectColor=Color.Silver;
            //对勾箱子无效边框颜色
            this.CheckRectColorDisabled=Color.Transparent;
        }
    }
}
