/*
 * A tab item whose image, background and text colour switch between two configurable sets
 * depending on whether it is selected. The constructor fixes a borderless, square 80 by 80 look,
 * with the icon offset 10 pixels down and the caption padded 40 pixels below the top. The
 * selection swap runs at the start of every paint, so the Selected and Normaled properties are the
 * values that actually get drawn.
 */
using System.Drawing;

namespace HandyProcess
{
    public class CustomTabItem : DSkin.Controls.DSkinTabItem
    {
        /// <summary>
        /// 初始化一个 <see cref="CustomTabItem"/> 类的新实例。
        /// </summary>
        public CustomTabItem()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 初始化容器。
        /// </summary>
        private void InitializeComponent()
        {
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.BackgroundRender.BorderColor = System.Drawing.Color.Transparent;
            this.BackgroundRender.BorderWidth = 0;
            this.BaseColor = System.Drawing.Color.Empty;
            this.Borders.AllWidth = 0;
            this.Borders.BottomWidth = 0;
            this.Borders.LeftWidth = 0;
            this.Borders.RightWidth = 0;
            this.Borders.TopWidth = 0;
            this.ButtonBorderColor = System.Drawing.Color.Empty;
            this.ButtonBorderWidth = 0;
            this.EffectColor = System.Drawing.Color.Transparent;
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ForeColor = System.Drawing.Color.White;
            this.HoverColor = System.Drawing.Color.Empty;
            this.ImageOffset = new System.Drawing.Point(0, 10);
            this.ImageSize = new System.Drawing.Size(30, 30);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "CustomTabItem";
            this.PressColor = System.Drawing.Color.Empty;
            this.Radius = 0;
            this.RoundStyle = DSkin.Common.RoundStyle.None;
            this.ShowBorder = false;
            this.ShowButtonBorder = true;
            this.Size = new System.Drawing.Size(80, 80);
            this.Tag = "display";
            this.Text = "显示";
            this.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.TextInnerPadding = new System.Windows.Forms.Padding(0, 40, 0, 0);
        }

        /// <summary>
        /// 开始绘制。
        /// </summary>
        /// <param name="e">System.EventArgs</param>
        protected override void OnStartPaint(System.EventArgs e)
        {
            // Because this runs before each paint, any BackColor, ForeColor or Image set directly
            // on the item is replaced here; change the Selected or Normaled properties instead.
            if (this.Selected)
            {
                // If SelectedImage was never set, the item paints with no image while selected.
                this.Image = SelectedImage;
                this.BackColor = SelectedBackColor;
                this.ForeColor = SelectedForeColor;
            }
            else
            {
                this.BackColor = NormaledBackColor;
                this.ForeColor = NormaledForeColor;
                // The same holds for NormaledImage while the item is not selected.
                this.Image = NormaledImage;
            }
            // The base paint runs last so it draws with the colours and image just chosen.
            base.OnStartPaint(e);
        }

        /// <summary>
        /// 获取或设置选项选中时显示的图片。
        /// </summary>
        [System.ComponentModel.Category("Customs")]
        [System.ComponentModel.Description("选项选中时显示的图片。")]
        public System.Drawing.Image SelectedImage { get; set; }

        /// <summary>
        /// 获取或设置选项选中时显示的背景颜色。
        /// </summary>
        [System.ComponentModel.Category("Customs")]
        [System.ComponentModel.Description("选项选中时显示的背景颜色。")]
        public Color SelectedBackColor { get; set; } = Color.FromArgb(160, 255, 255, 255);

        /// <summary>
        /// 获取或设置选项未选中时显示的背景颜色。
        /// </summary>
        [System.ComponentModel.Category("Customs")]
        [System.ComponentModel.Description("选项未选中时显示的背景颜色。")]
        public Color NormaledBackColor { get; set; } = Color.FromArgb(180, 0, 0, 0);

        /// <summary>
        /// 获取或设置选项选中时显示的字体颜色。
        /// </summary>
        [System.ComponentModel.Category("Customs")]
        [System.ComponentModel.Description("选项选中时显示的字体颜色。")]
        public Color SelectedForeColor { get; set; } = Color.FromArgb(255, 0, 51, 102);

        /// <summary>
        /// 获取或设置选项未选中时显示的字体颜色。
        /// </summary>
        [System.ComponentModel.Category("Customs")]
        [System.ComponentModel.Description("选项未选中时显示的字体颜色。")]
        public Color NormaledForeColor { get; set; } = Color.FromArgb(160, 255, 255, 255);

        /// <summary>
        /// 获取或设置选项未选中时显示的图片。
        /// </summary>
        [System.ComponentModel.Category("Customs")]
        [System.ComponentModel.Description("选项未选中时显示的图片。")]
        public System.Drawing.Image NormaledImage { get; set; }
    }
}
