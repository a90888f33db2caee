/*
 * A label that defaults to a 10-point ClearType font, black text and middle-left alignment.
 */
using System.Drawing;
using System.Drawing.Text;
using DSkin.DirectUI;

namespace ICPSystem.Controls
{
    /// <summary>
    /// label扩展
    /// </summary>
    public class DuiLabelEx : DuiLabel
    {
        public DuiLabelEx()
        {
            this.TextRenderMode = TextRenderingHint.ClearTypeGridFit;
            this.Font = new Font("微软雅黑", 10f);
            this.TextAlign = ContentAlignment.MiddleLeft;
            this.ForeColor = Color.Black;
        }
    }
}
