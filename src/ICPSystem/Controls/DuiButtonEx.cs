/*
 * A button that swaps its image, text, back and border colors among normal, hover and pressed
 * sets. The Normal properties apply their value at once, and OnMouseLeave restores them; hover
 * values that are set apply on mouse enter. While IsSelected is true, pressed values win whichever
 * way the pointer moves. When a pressed value is unset, the normal value is used instead, except for the
 * image on enter, which uses the hover image. OnIsSelectedChanged applies the pressed set on
 * selection and reuses OnMouseLeave to return to normal on deselection.
 */
using System.Drawing;

namespace ICPSystem.Controls
{
    /// <summary>
    /// Button扩展
    /// </summary>
    public class DuiButtonEx : DSkin.DirectUI.DuiButton
    {
        //默认Image
        private Image _normalImage = null;

        /// <summary>
        /// 悬浮Image
        /// </summary>
        public Image HoverImage { get; set; }
        /// <summary>
        /// 默认Image
        /// </summary>
        public Image NormalImage
        {
            get=>this._normalImage;
            // Setting the normal image also shows it right away, so the button starts in its
            // normal state.
            set
            {
                base.Image = value;
                this._normalImage = value;
            }
        }
        /// <summary>
        /// 按下Image
        /// </summary>
        public Image PressedImage { get; set; }

        //默认字颜色
        private Color _normalForeColor;
        /// <summary>
        /// 默认字颜色
        /// </summary>
        public Color NormalForeColor
        {
            get => this._normalForeColor;
            set
            {
                this._normalForeColor = value;
                this.ForeColor = value;
            }
        }
        /// <summary>
        /// 悬浮字颜色
        /// </summary>
        public Color HoverForeColor { get; set; }
        /// <summary>
        /// 按下时字体颜色
        /// </summary>
        public Color PressedForeColor { get; set; }

        //默认背景颜色
        private Color _normalBackColor;
        /// <summary>
        /// 默认背景颜色
        /// </summary>
        public Color NormalBackColor
        {
            get => this._normalBackColor;
            set
            {
                this._normalBackColor = value;
                this.BackColor = value;
            }
        }
        /// <summary>
        /// 悬浮背景颜色
        /// </summary>
        public Color HoverBackColor { get; set; }
        /// <summary>
        /// 按下背景颜色
        /// </summary>
        public Color PressedBackColor { get; set; }

        //默认边框颜色
        private Color _normalBorderColor;
        /// <summary>
        /// 默认边框颜色
        /// </summary>
        public Color NormalBorderColor
        {
            get => this._normalBorderColor;
            set
            {
                this._normalBorderColor = value;
                this.BackgroundRender.BorderColor = value;
                // Giving a normal border color also turns border drawing on.
                this.BackgroundRender.RenderBorders = true; 
            }
        }
        /// <summary>
        /// 悬浮边框颜色
        /// </summary>
        public Color HoverBorderColor { get; set; }
        /// <summary>
        /// 按下边框颜色
        /// </summary>
        public Color PressedBorderColor { get; set; }

        public DuiButtonEx()
        {
            this.Font = new Font("微软雅黑", 10f);
            this.TextRenderMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            //设置纯色按钮
            this.IsPureColor = true;
            //不显示默认边框
            this.ShowButtonBorder = false;
            //默认圆角为0
            this.Radius = 0;
            // The background renderer also gets square corners. It draws the border here, since
            // ShowButtonBorder is off.
            this.BackgroundRender.Radius = 0;
            //是否开启边框
            this.BackgroundRender.RenderBorders = true;
            //设置颜色
            this.NormalBorderColor = Color.DodgerBlue;
            //修改Button大小
            this.Size = new Size(85, 35);
            //文字颜色
            this.BaseColor = Color.Transparent;
            //文本颜色
            this.ForeColor = Color.Black;
            //按下颜色
            this.PressColor = Color.Transparent;
            // With the base and press colors transparent, BackColor alone shows the fill, and the
            // state handlers switch it. The back and border defaults are the normal ones that
            // leaving restores.
            this.NormalBackColor = Color.Transparent;
        }

        /// <summary>
        /// A selected button keeps its pressed look on hover; otherwise the hover set applies.
        /// </summary>
        protected override void OnMouseEnter(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (this.IsSelected)
            {
                if (PressedImage != null)
                {
                    base.Image = PressedImage;
                }
                else if (HoverImage != null)
                {
                    base.Image = HoverImage;
                }
                // An unset pressed value falls back to the normal one so the selected look stays
                // complete.
                if (PressedForeColor != Color.Empty)
                {
                    this.ForeColor = PressedForeColor;
                }
                else if (NormalForeColor != Color.Empty)
                {
                    this.ForeColor = NormalForeColor;
                }
                if (PressedBackColor!=Color.Empty)
                {
                    this.BackColor = PressedBackColor;
                }
                else if (NormalBackColor!=Color.Empty)
                {
                    this.BackColor = NormalBackColor;
                }
                if (PressedBorderColor!=Color.Empty)
                {
                    this.BackgroundRender.BorderColor = PressedBorderColor;
                }
                else if (NormalBorderColor!=Color.Empty)
                {
                    this.BackgroundRender.BorderColor = NormalBorderColor;
                }
            }
            else
            {
                // Each hover value applies only when it is given, so an unset one leaves the
                // current value showing.
                if (HoverImage != null)
                {
                    base.Image = HoverImage;
                }
                if (HoverForeColor!=Color.Empty)
                {
                    this.ForeColor = HoverForeColor;
                }
                if (HoverBackColor!=Color.Empty)
                {
                    this.BackColor = HoverBackColor;
                }
                if (HoverBorderColor!=Color.Empty)
                {
                    this.BackgroundRender.BorderColor = HoverBorderColor;
                }
            }
        }

        /// <summary>
        /// Restores the pressed look for a selected button, and the normal set otherwise.
        /// </summary>
        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            if (IsSelected)
            {
                if (PressedImage!=null)
                {
                    base.Image = PressedImage;
                }
                else if (NormalImage!=null)
                {
                    base.Image = NormalImage;
                }
                if (PressedForeColor!=Color.Empty)
                {
                    this.ForeColor = PressedForeColor;
                }
                else if (NormalForeColor!=Color.Empty)
                {
                    this.ForeColor = NormalForeColor;
                }
                if (PressedBackColor!=Color.Empty)
                {
                    this.BackColor = PressedBackColor;
                }
                else if (NormalBackColor!=Color.Empty)
                {
                    this.BackColor = NormalBackColor;
                }
                if (PressedBorderColor!=Color.Empty)
                {
                    this.BackgroundRender.BorderColor = PressedBorderColor;
                }
                else if (NormalBorderColor!=Color.Empty)
                {
                    this.BackgroundRender.BorderColor = NormalBorderColor;
                }
            }
            else
            {
                if (NormalImage!=null)
                {
                    base.Image = NormalImage;
                }
                if (NormalForeColor!=Color.Empty)
                {
                    this.ForeColor = NormalForeColor;
                }
                // The normal back and border colors start as the constructor's defaults, so leaving
                // always has them to restore.
                this.BackColor = NormalBackColor;
                this.BackgroundRender.BorderColor = NormalBorderColor;
            }
        }

        /// <summary>
        /// Applies only the pressed values that are set, leaving the rest as they are. Deselecting
        /// runs OnMouseLeave, which takes any EventArgs, to put back the normal look.
        /// </summary>
        protected override void OnIsSelectedChanged(System.EventArgs e)
        {
            base.OnIsSelectedChanged(e);
            if (this.IsSelected)
            {
                if (PressedImage!=null)
                {
                    base.Image = PressedImage;
                }
                if (PressedForeColor!=Color.Empty)
                {
                    this.ForeColor = PressedForeColor;
                }
                if (PressedBackColor!=Color.Empty)
                {
                    this.BackColor = PressedBackColor;
                }
                if (PressedBorderColor!=Color.Empty)
                {
                    this.BackgroundRender.BorderColor = PressedBorderColor;
                }
            }
            else
            {
                this.OnMouseLeave(e);
            }
        }
    }
}
