using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace HandyProcess
{
    /// <summary>
    /// 图片浏览窗体(左右方向键或单击切换图片)
    /// </summary>
    public class PictureBrowseForm : BaseForm
    {
        private readonly List<Image> images;
        private readonly PictureBox pictureBox;
        private int index;

        public PictureBrowseForm(List<Image> images, int index)
        {
            this.images = images;
            this.ClientSize = new Size(800, 600);
            this.KeyPreview = true;
            this.pictureBox = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
            this.pictureBox.MouseClick += (s, e) => this.ShowPicture(this.index + (e.X < this.pictureBox.Width / 2 ? -1 : 1));
            this.Controls.Add(this.pictureBox);
            this.ShowPicture(index);
        }

        private void ShowPicture(int value)
        {
            if (value < 0 || value >= this.images.Count)
                return;
            this.index = value;
            this.pictureBox.Image = this.images[value];
            this.Text = $"{value + 1}/{this.images.Count}";
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Left)
                this.ShowPicture(this.index - 1);
            else if (e.KeyCode == Keys.Right)
                this.ShowPicture(this.index + 1);
            else if (e.KeyCode == Keys.Escape)
                this.Close();
        }
    }
}
