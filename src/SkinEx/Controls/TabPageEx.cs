/*
 * A tab page whose only change is a 10-point default font.
 */
using System.Drawing;
using DSkin.Controls;

namespace SkinEx.Controls
{
    public class TabPageEx:DSkinTabPage
    {
        public TabPageEx()
        {
            this.Font=new Font("微软雅黑",10f);
        }
    }
}
