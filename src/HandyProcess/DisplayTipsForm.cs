/*
 * Semi-transparent tip popup. DisplayTips measures the text, sizes the window to fit it, places it
 * within a region and paints the text onto a background bitmap. Once loaded, a timer counts ticks
 * and closes the form after ten of them. The fields bmp and g are reused as scratch drawing
 * objects by every DisplayTips call. Calling DisplayTips again resets the tick count, which
 * restarts the countdown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HandyProcess
{
    public class DisplayTipsForm : BaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timerShow;

        public DisplayTipsForm()
        {
            this.InitializeComponent();
            this.TopMost = true;
            this.ShowInTaskbar = false;
            this.BorderColor = Color.Transparent;
            this.InnerBorderColor = Color.Transparent;
            this.StartPosition = FormStartPosition.Manual;
            this.DuiBackgroundRender.RenderBorders = false;
        }
        /// <summary>
        /// 显示半透明提示
        /// </summary>
        /// <param name="content">内容</param>
        /// <param name="rect">显示位置区域</param>
        /// <param name="font">内容字体</param>
        /// <param name="foreColor">内容颜色</param>
        /// <param name="alpha">内容颜色透明度(0-255)</param>
        /// <param name="middle">是否居中显示</param>
        /// <param name="frame">是否显示窗框</param>
        public void DisplayTips(string content, Rectangle rect = default, Font font = null, Color foreColor = default, int alpha = 255, bool middle = false, bool frame = true)
        {
            // An empty string returns at once and leaves the form unchanged; a null content throws
            // because Length is read.
            if (content.Length <= 0)
                return;
            if (font == null)
                font = tipsFont;
            if (foreColor == default)
                foreColor = Color.White;
            var width = 50;
            var height = 50;
            // This first bitmap only supplies a Graphics for measuring the text; the bitmap that
            // is kept is made once the size is known.
            bmp = new Bitmap(width, height);
            using (g = Graphics.FromImage(bmp))
            {
                var size = g.MeasureString(content, font);
                // Padding of 10 and 5 pixels keeps the text clear of the frame drawn below.
                width = Convert.ToInt32(size.Width) + 10;
                height = Convert.ToInt32(size.Height) + 5;
                g.Dispose();
            }
            bmp.Dispose();
            bmp = new Bitmap(width, height);
            this.ClientSize = new Size(width, height);
            if (rect == default)
                rect = Screen.PrimaryScreen.WorkingArea;
            // When middle is true the tip is centred in rect. Otherwise the centred top offset is
            // halved, divided by 3 and multiplied by 5 in integer steps. For a rect height of 1000
            // and a tip height of 50: 950/2=475, 475/3=158, 158*5=790, which puts the tip low in
            // the region.
            if (middle)
                this.Location = new Point(rect.Location.X + (rect.Width - width) / 2, rect.Location.Y + (rect.Height - height) / 2);
            else
                this.Location = new Point(rect.Location.X + (rect.Width - width) / 2, rect.Location.Y + (rect.Height - height) / 2 / 3 * 5);
            using (g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                g.Clear(Color.Transparent);
                if (frame)
                {
                    // The frame lays a near-invisible white fill (alpha 1) over the whole area,
                    // then a translucent black panel inset one pixel and a light grey outline
                    // inset two.
                    using (var white = new SolidBrush(Color.FromArgb(1, Color.White)))
                    using (var black = new SolidBrush(Color.FromArgb(120, Color.Black)))
                    using (var pen = new Pen(Color.FromArgb(224, 224, 224)))
                    {
                        g.FillRectangle(white, this.ClientRectangle);
                        g.FillRectangle(black, 1, 1, width - 2, height - 2);
                        g.DrawRectangle(pen, 2, 2, width - 4, height - 4);
                    }
                }
                using (var sf = new StringFormat()
                {
                    Alignment = StringAlignment.Center,
                })
                using (var brush = new SolidBrush(Color.FromArgb(alpha, foreColor)))
                {
                    rect = new Rectangle(0, 3, width, height);
                    g.DrawString(content, font, brush, rect, sf);
                }
                g.Dispose();
            }
            // A copy becomes the background, so the working bitmap can be disposed straight away;
            // the copy of an earlier call is disposed as it is replaced.
            this.BackgroundImage?.Dispose();
            this.BackgroundImage = (Bitmap)bmp.Clone();
            bmp.Dispose();
            this.Refresh();
            this.tickCount = 0;
        }
        private void DisplayTipsForm_Load(object sender, EventArgs e)
        {
            // Load replaces the designer's 1000 ms interval with 100 ms, so with closeTicks 10 the
            // form closes about one second after loading.
            this.timerShow.Interval = 100;
            this.timerShow.Enabled = true;
        }
        int tickCount = 0;
        private Bitmap bmp;
        private Graphics g;
        // The font of calls that give none, made once for all of them.
        static readonly Font tipsFont = new Font("微软雅黑", 24);
        readonly int closeTicks = 10;
        private void TimerShow_Tick(object sender, EventArgs e)
        {
            // DoEvents lets pending window messages run on each tick.
            System.Windows.Forms.Application.DoEvents();
            this.tickCount += 1;
            if (this.tickCount >= this.closeTicks)
            {
                this.timerShow.Enabled = false;
                this.tickCount = 0;
                this.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerShow = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.timerShow.Interval = 1000;
            this.timerShow.Tick += new EventHandler(this.TimerShow_Tick);
            this.ActiveFocus = false;
            this.BackColor = Color.Transparent;
            this.BackgroundImageLayout = ImageLayout.Center;
            this.CaptionBackColors = new Color[0];
            this.CaptionHeight = 4;
            this.CaptionShowMode = DSkin.TextShowModes.None;
            this.ClientSize = new Size(300, 100);
            this.CloseBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.CloseBox.NormalColor = Color.White;
            this.ControlBox = false;
            this.DrawIcon = false;
            this.MaxBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.MaxBox.NormalColor = Color.White;
            this.MaxBox.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            this.MinBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.MinBox.NormalColor = Color.White;
            this.MinBox.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            this.Name = "DisplayTipsForm";
            this.NormalBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.NormalBox.NormalColor = Color.White;
            this.NormalBox.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ShowSystemButtons = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "";
            this.Load += new EventHandler(this.DisplayTipsForm_Load);
            this.ResumeLayout(false);
        }
    }
}
