/*
 * A picture box that shows NormalImage and swaps to HoverImage while the pointer is over it. It
 * starts with no visible border and sizes itself to its image.
 */
using System.Drawing;
using DSkin.DirectUI;

namespace ICPSystem.Controls
{
    /// <summary>
    /// PictureBox扩展
    /// </summary>
    public class DuiPictureBoxEx : DuiPictureBox
    {
        private Image _hoverImage = null;
        private Image _normalImage = null;
        /// <summary>
        /// 悬浮图片
        /// </summary>
        public Image HoverImage
        {
            get => this._hoverImage;
            set=> this._hoverImage=value;
        }
        /// <summary>
        /// 默认图片
        /// </summary>
        public Image NormalImage
        {
            get=>this._normalImage;
            // Setting the normal image shows it immediately.
            set
            {
                this._normalImage=value;
                this.Image=value;
            }
        }

        public DuiPictureBoxEx()
        {
            //默认无边框
            this.Borders.AllColor=Color.Transparent;
            //设置图片自动适应大小
            this.SizeMode=System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            //设置图片拉伸效果
            this.BackgroundImageLayout=System.Windows.Forms.ImageLayout.Zoom;
        }

        /// <summary>
        /// An unset hover image leaves the current image in place.
        /// </summary>
        protected override void OnMouseEnter(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (HoverImage!=null)
            {
                this.Image = HoverImage;
            }
        }
        /// <summary>
        /// The normal image is restored only when one was given, so an image set directly through
        /// Image stays after the pointer leaves.
        /// </summary>
        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            if (NormalImage!=null)
            {
                this.Image = NormalImage;
            }
        }
    }
}
