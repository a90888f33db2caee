/*
 * Base window for the app's forms. It sets a fixed-size, white, skinned look and the shared icon,
 * and on load centres itself over its owner, or on the screen when it has none.
 */
using HandyModule;
using System.Drawing;
using System.Windows.Forms;

namespace HandyProcess
{
    public class BaseForm : DSkin.Forms.DSkinForm
    {
        private System.ComponentModel.IContainer components = null;

        public BaseForm()
        {
            this.InitializeComponent();
            this.Icon = Helpers.Icon;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (this.Owner == null)
            {
                this.StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                this.StartPosition = FormStartPosition.Manual;
                // Centring over an owner: an owner at (100,100) sized 800x600 with this 408x300
                // form gives (100+400-204, 100+300-150) = (296,250).
                this.Location = new System.Drawing.Point(this.Owner.Location.X + this.Owner.Width / 2 - this.Width / 2, this.Owner.Location.Y + this.Owner.Height / 2 - this.Height / 2);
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
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.CanResize = false;
            this.CaptionBackColors = new Color[] { Color.Transparent };
            this.CaptionColor = Color.White;
            this.CaptionFont = new Font("微软雅黑", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.CaptionTextRender = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.ClientSize = new Size(408, 300);
            this.CloseBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.CloseBox.NormalColor = Color.Gray;
            this.DoubleClickMaximized = false;
            this.DragChangeBackImage = false;
            this.DrawIcon = false;
            this.EnableAnimation = false;
            this.Font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.HaloSize = 0;
            this.Margin = new Padding(4, 5, 4, 5);
            this.MaxBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.MaxBox.NormalColor = Color.Gray;
            this.MaxBox.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            this.MaximizeBox = false;
            this.MinBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.MinBox.NormalColor = Color.Gray;
            this.MinBox.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            this.Name = "BaseForm";
            this.NormalBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.NormalBox.NormalColor = Color.Gray;
            this.NormalBox.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            this.Text = "";
            this.ResumeLayout(false);
        }
    }
}
