/*
 * An editable grid cell that accepts only digits and backspace as typed input.
 */
using System.Windows.Forms;

namespace HandyProcess
{
    public class GridListEditable : DSkin.Controls.EditableTemplate
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Setting Handled consumes every other character, so '-' and '.' are dropped while '7'
            // gets through.
            if (e.KeyChar == (char)Keys.Back)
            {
                // 退格键
            }
            else if (e.KeyChar >= '0' && e.KeyChar <= '9')
            {
                // 数字键0-9
            }
            else
            {
                // 其他，取消键盘事件响应
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }
}
