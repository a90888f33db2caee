namespace HandyProcess
{
    partial class MessageBoxEffect
    {
        private System.ComponentModel.IContainer components = null;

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
            this.dPanelBottom = new DSkin.Controls.DSkinPanel();
            this.dButton1 = new DSkin.Controls.DSkinButton();
            this.dButton2 = new DSkin.Controls.DSkinButton();
            this.dButton3 = new DSkin.Controls.DSkinButton();
            this.dLabelContent = new DSkin.Controls.DSkinLabel();
            this.dLabelTitle = new DSkin.Controls.DSkinLabel();
            this.dPictureBox = new DSkin.Controls.DSkinPictureBox();
            this.dPanelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // dPanelBottom
            // 
            this.dPanelBottom.BackColor = System.Drawing.Color.Transparent;
            this.dPanelBottom.Controls.Add(this.dButton1);
            this.dPanelBottom.Controls.Add(this.dButton2);
            this.dPanelBottom.Controls.Add(this.dButton3);
            this.dPanelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dPanelBottom.Location = new System.Drawing.Point(19, 272);
            this.dPanelBottom.Name = "dPanelBottom";
            this.dPanelBottom.RightBottom = null;
            this.dPanelBottom.Size = new System.Drawing.Size(526, 72);
            this.dPanelBottom.TabIndex = 28;
            this.dPanelBottom.Text = "dSkinPanel1";
            this.dPanelBottom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MoveForm);
            // 
            // dButton1
            // 
            this.dButton1.AdaptImage = true;
            this.dButton1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.dButton1.BaseColor = System.Drawing.Color.DodgerBlue;
            this.dButton1.ButtonBorderColor = System.Drawing.Color.Transparent;
            this.dButton1.ButtonBorderWidth = 1;
            this.dButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.dButton1.EffectValue = 2;
            this.dButton1.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.dButton1.ForeColor = System.Drawing.Color.White;
            this.dButton1.HoverColor = System.Drawing.Color.Empty;
            this.dButton1.HoverImage = null;
            this.dButton1.Location = new System.Drawing.Point(102, 23);
            this.dButton1.Name = "dButton1";
            this.dButton1.NormalImage = null;
            this.dButton1.PressColor = System.Drawing.Color.Empty;
            this.dButton1.PressedImage = null;
            this.dButton1.Radius = 10;
            this.dButton1.ShowButtonBorder = true;
            this.dButton1.Size = new System.Drawing.Size(105, 37);
            this.dButton1.TabIndex = 20;
            this.dButton1.Text = "确定";
            this.dButton1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButton1.TextEffect = DSkin.DirectUI.TextEffects.Forme;
            this.dButton1.TextPadding = 0;
            this.dButton1.TextRenderMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // 
            // dButton2
            // 
            this.dButton2.AdaptImage = true;
            this.dButton2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.dButton2.BaseColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.dButton2.ButtonBorderColor = System.Drawing.Color.Transparent;
            this.dButton2.ButtonBorderWidth = 1;
            this.dButton2.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.dButton2.EffectValue = 2;
            this.dButton2.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.dButton2.ForeColor = System.Drawing.Color.White;
            this.dButton2.HoverColor = System.Drawing.Color.Empty;
            this.dButton2.HoverImage = null;
            this.dButton2.Location = new System.Drawing.Point(213, 23);
            this.dButton2.Name = "dButton2";
            this.dButton2.NormalImage = null;
            this.dButton2.PressColor = System.Drawing.Color.Empty;
            this.dButton2.PressedImage = null;
            this.dButton2.Radius = 10;
            this.dButton2.ShowButtonBorder = true;
            this.dButton2.Size = new System.Drawing.Size(105, 37);
            this.dButton2.TabIndex = 18;
            this.dButton2.Text = "重试";
            this.dButton2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButton2.TextEffect = DSkin.DirectUI.TextEffects.Forme;
            this.dButton2.TextPadding = 0;
            this.dButton2.TextRenderMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // 
            // dButton3
            // 
            this.dButton3.AdaptImage = true;
            this.dButton3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.dButton3.BaseColor = System.Drawing.Color.Silver;
            this.dButton3.ButtonBorderColor = System.Drawing.Color.Transparent;
            this.dButton3.ButtonBorderWidth = 1;
            this.dButton3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.dButton3.EffectValue = 2;
            this.dButton3.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.dButton3.ForeColor = System.Drawing.Color.Black;
            this.dButton3.HoverColor = System.Drawing.Color.Empty;
            this.dButton3.HoverImage = null;
            this.dButton3.Location = new System.Drawing.Point(324, 23);
            this.dButton3.Name = "dButton3";
            this.dButton3.NormalImage = null;
            this.dButton3.PressColor = System.Drawing.Color.Empty;
            this.dButton3.PressedImage = null;
            this.dButton3.Radius = 10;
            this.dButton3.ShowButtonBorder = true;
            this.dButton3.Size = new System.Drawing.Size(105, 37);
            this.dButton3.TabIndex = 18;
            this.dButton3.Text = "取消";
            this.dButton3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButton3.TextEffect = DSkin.DirectUI.TextEffects.Forme;
            this.dButton3.TextPadding = 0;
            this.dButton3.TextRenderMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // 
            // dLabelContent
            // 
            this.dLabelContent.AutoSize = false;
            this.dLabelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dLabelContent.EffectValue = 2;
            this.dLabelContent.Enabled = false;
            this.dLabelContent.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.dLabelContent.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.dLabelContent.Location = new System.Drawing.Point(19, 168);
            this.dLabelContent.Name = "dLabelContent";
            this.dLabelContent.Size = new System.Drawing.Size(526, 104);
            this.dLabelContent.TabIndex = 25;
            this.dLabelContent.Text = "提示消息";
            this.dLabelContent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dLabelContent.TextEffect = DSkin.DirectUI.TextEffects.Forme;
            this.dLabelContent.TextRenderMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // 
            // dLabelTitle
            // 
            this.dLabelTitle.AutoSize = false;
            this.dLabelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.dLabelTitle.EffectValue = 2;
            this.dLabelTitle.Enabled = false;
            this.dLabelTitle.Font = new System.Drawing.Font("微软雅黑", 18F);
            this.dLabelTitle.ForeColor = System.Drawing.Color.Black;
            this.dLabelTitle.Location = new System.Drawing.Point(19, 117);
            this.dLabelTitle.Name = "dLabelTitle";
            this.dLabelTitle.Size = new System.Drawing.Size(526, 51);
            this.dLabelTitle.TabIndex = 27;
            this.dLabelTitle.Text = "消息";
            this.dLabelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dLabelTitle.TextEffect = DSkin.DirectUI.TextEffects.Forme;
            this.dLabelTitle.TextRenderMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // 
            // dPictureBox
            // 
            this.dPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.dPictureBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.dPictureBox.Enabled = false;
            this.dPictureBox.Image = null;
            this.dPictureBox.Images = null;
            this.dPictureBox.Location = new System.Drawing.Point(19, 19);
            this.dPictureBox.Name = "dPictureBox";
            this.dPictureBox.Size = new System.Drawing.Size(526, 98);
            this.dPictureBox.TabIndex = 26;
            this.dPictureBox.Text = "dPictureBox";
            // 
            // MessageBoxEffect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::HandyProcess.Properties.Resources.Tips_ZoomMsgBG;
            this.CaptionHeight = 4;
            this.CaptionOffset = new System.Drawing.Point(0, -50);
            this.ClientSize = new System.Drawing.Size(564, 363);
            this.CloseBox.HoverBackColor = System.Drawing.Color.FromArgb(20, 5, 0, 0);
            this.CloseBox.NormalColor = System.Drawing.Color.Gray;
            this.Controls.Add(this.dLabelContent);
            this.Controls.Add(this.dLabelTitle);
            this.Controls.Add(this.dPictureBox);
            this.Controls.Add(this.dPanelBottom);
            this.IconRectangle = new System.Drawing.Rectangle(5, -55, 16, 16);
            this.MaxBox.HoverBackColor = System.Drawing.Color.FromArgb(20, 5, 0, 0);
            this.MaxBox.NormalColor = System.Drawing.Color.Gray;
            this.MaxBox.PressBackColor = System.Drawing.Color.FromArgb(80, 10, 0, 0);
            this.MinBox.HoverBackColor = System.Drawing.Color.FromArgb(20, 5, 0, 0);
            this.MinBox.NormalColor = System.Drawing.Color.Gray;
            this.MinBox.PressBackColor = System.Drawing.Color.FromArgb(80, 10, 0, 0);
            this.Name = "MessageBoxForm";
            this.NormalBox.HoverBackColor = System.Drawing.Color.FromArgb(20, 5, 0, 0);
            this.NormalBox.NormalColor = System.Drawing.Color.Gray;
            this.NormalBox.PressBackColor = System.Drawing.Color.FromArgb(80, 10, 0, 0);
            this.Padding = new System.Windows.Forms.Padding(15);
            this.ShowSystemButtons = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.SudokuDrawBackImage = true;
            this.SudokuPartitionWidth = new System.Windows.Forms.Padding(35);
            this.Text = "Message";
            this.dPanelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DSkin.Controls.DSkinPanel dPanelBottom;
        private DSkin.Controls.DSkinButton dButton1;
        private DSkin.Controls.DSkinButton dButton2;
        private DSkin.Controls.DSkinButton dButton3;
        private DSkin.Controls.DSkinLabel dLabelContent;
        private DSkin.Controls.DSkinLabel dLabelTitle;
        private DSkin.Controls.DSkinPictureBox dPictureBox;
    }
}
