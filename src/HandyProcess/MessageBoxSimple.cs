/*
 * A modal dialog that shows a title and a message with one to three styled buttons. The
 * constructor picks which buttons appear from a MessageBoxButtons value. It gives each visible
 * button a DialogResult, so clicking that button ends ShowDialog with that result. Ctrl+C copies
 * the title and message to the clipboard. The button setup must come after InitializeComponent,
 * because the buttons do not exist until it runs and it would otherwise reset their text and
 * results to the designer defaults.
 */
using DSkin;
using DSkin.Controls;
using DSkin.DirectUI;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HandyProcess
{
  public class MessageBoxSimple : BaseForm
  {
    /// <summary>
    /// Records the button set passed to the constructor; the parameterless constructor leaves it at
    /// OK, the enum's zero value.
    /// </summary>
    public MessageBoxButtons Buttons;
    private System.ComponentModel.IContainer components;
    private DuiBaseControl duiBaseControl1;
    private DSkinButton dButton1;
    private DSkinLabel dLabelContent;
    private DSkinButton dButton3;
    private DSkinButton dButton2;

    /// <summary>
    /// Keeps the designer state: all three buttons visible, with their designer text and results.
    /// </summary>
    public MessageBoxSimple()
    {
      InitializeComponent();
    }

    public MessageBoxSimple(string content, string title, MessageBoxButtons buttons)
    {
      InitializeComponent();
      Buttons = buttons;
      Text = title;
      dLabelContent.Text = content;
      // dButton1 sits left (x 77), dButton2 center (x 142) and dButton3 right (x 204). OK shows
      // only the centered dButton2, two-button sets use the left and right buttons, and
      // three-button sets use all of them. The first choice is blue and the second, when colored,
      // is orange.
      switch (buttons)
      {
        case MessageBoxButtons.OK:
          dButton1.Visible = false;
          dButton2.Visible = true;
          dButton3.Visible = false;
          dButton2.Text = global::HandyProcess.Properties.Resources.MessageBoxButtons_OK;
          // dButton2 has Retry as its designer default, so OK must be assigned here or clicking it
          // would return Retry.
          dButton2.DialogResult = DialogResult.OK;
          dButton2.BaseColor = Color.FromArgb(35, 159, 253);
          dButton2.ButtonBorderColor = Color.FromArgb(35, 159, 253);
          break;
        case MessageBoxButtons.OKCancel:
          dButton1.Visible = true;
          dButton2.Visible = false;
          dButton3.Visible = true;
          dButton1.Text = global::HandyProcess.Properties.Resources.MessageBoxButtons_OK;
          dButton1.DialogResult = DialogResult.OK;
          dButton1.BaseColor = Color.FromArgb(35, 159, 253);
          dButton1.ButtonBorderColor = Color.FromArgb(35, 159, 253);
          dButton3.Text = global::HandyProcess.Properties.Resources.MessageBoxButtons_Cancel;
          // dButton3 already defaults to Cancel, but setting it again keeps each case independent
          // of the designer.
          dButton3.DialogResult = DialogResult.Cancel;
          break;
        case MessageBoxButtons.RetryCancel:
          dButton1.Visible = true;
          dButton2.Visible = false;
          dButton3.Visible = true;
          dButton1.Text = global::HandyProcess.Properties.Resources.MessageBoxButtons_Retry;
          dButton1.DialogResult = DialogResult.Retry;
          dButton1.BaseColor = Color.FromArgb(255, 128, 0);
          dButton1.ButtonBorderColor = Color.FromArgb(255, 128, 0);
          dButton3.Text = global::HandyProcess.Properties.Resources.MessageBoxButtons_Cancel;
          dButton3.DialogResult = DialogResult.Cancel;
          break;
        case MessageBoxButtons.YesNo:
          dButton1.Visible = true;
          dButton2.Visible = false;
          dButton3.Visible = true;
          dButton1.Text = global::HandyProcess.Properties.Resources.MessageBoxButtons_Yes;
          dButton1.DialogResult = DialogResult.Yes;
          dButton1.BaseColor = Color.FromArgb(35, 159, 253);
          dButton1.ButtonBorderColor = Color.FromArgb(35, 159, 253);
          dButton3.Text = global::HandyProcess.Properties.Resources.MessageBoxButtons_No;
          dButton3.DialogResult = DialogResult.No;
          break;
        case MessageBoxButtons.AbortRetryIgnore:
          dButton1.Visible = true;
          dButton2.Visible = true;
          dButton3.Visible = true;
          dButton1.Text = global::HandyProcess.Properties.Resources.MessageBoxButtons_Abort;
          dButton1.DialogResult = DialogResult.Abort;
          dButton1.BaseColor = Color.FromArgb(35, 159, 253);
          dButton1.ButtonBorderColor = Color.FromArgb(35, 159, 253);
          dButton2.Text = global::HandyProcess.Properties.Resources.MessageBoxButtons_Retry;
          dButton2.DialogResult = DialogResult.Retry;
          dButton2.BaseColor = Color.FromArgb(255, 128, 0);
          dButton2.ButtonBorderColor = Color.FromArgb(255, 128, 0);
          dButton3.Text = global::HandyProcess.Properties.Resources.MessageBoxButtons_Ignore;
          dButton3.DialogResult = DialogResult.Ignore;
          break;
        case MessageBoxButtons.YesNoCancel:
          dButton1.Visible = true;
          dButton2.Visible = true;
          dButton3.Visible = true;
          dButton1.Text = global::HandyProcess.Properties.Resources.MessageBoxButtons_Yes;
          dButton1.DialogResult = DialogResult.Yes;
          dButton1.BaseColor = Color.FromArgb(35, 159, 253);
          dButton1.ButtonBorderColor = Color.FromArgb(35, 159, 253);
          dButton2.Text = global::HandyProcess.Properties.Resources.MessageBoxButtons_No;
          dButton2.DialogResult = DialogResult.No;
          dButton2.BaseColor = Color.FromArgb(255, 128, 0);
          dButton2.ButtonBorderColor = Color.FromArgb(255, 128, 0);
          dButton3.Text = global::HandyProcess.Properties.Resources.MessageBoxButtons_Cancel;
          dButton3.DialogResult = DialogResult.Cancel;
          break;
      }
      // Plays the same exclamation sound for every button set.
      System.Media.SystemSounds.Exclamation.Play();
    }

    /// <summary>
    /// KeyPreview is set in the designer, so this sees Ctrl+C even when a button has focus.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
      base.OnKeyDown(e);
      if (e.Control && e.KeyCode == Keys.C)
      {
        try
        {
          // Clipboard calls can throw, for example when another process holds the clipboard. Such
          // errors are only written to the console, so the dialog stays open.
          Clipboard.Clear();
          Clipboard.SetText(Text + "\r\n" + dLabelContent.Text);
        }
        catch (Exception ex)
        {
          Console.WriteLine(ex.Message);
        }
      }
    }

    /// <summary>
    /// Releases designer components, then lets the base form dispose its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: a 358x231 client area, a 332x43 band docked at the top of the DirectUI
    /// layer, the message label below it, and the buttons anchored to the bottom.
    /// </summary>
    private void InitializeComponent()
    {
            this.duiBaseControl1 = new DSkin.DirectUI.DuiBaseControl();
            this.dButton1 = new DSkin.Controls.DSkinButton();
            this.dLabelContent = new DSkin.Controls.DSkinLabel();
            this.dButton3 = new DSkin.Controls.DSkinButton();
            this.dButton2 = new DSkin.Controls.DSkinButton();
            this.SuspendLayout();
            // 
            // duiBaseControl1
            // 
            this.duiBaseControl1.AutoSize = false;
            this.duiBaseControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.duiBaseControl1.Borders.BottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.duiBaseControl1.DesignModeCanMove = false;
            this.duiBaseControl1.DesignModeCanResize = false;
            this.duiBaseControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.duiBaseControl1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.duiBaseControl1.Location = new System.Drawing.Point(13, 13);
            this.duiBaseControl1.Margin = new System.Windows.Forms.Padding(13, 13, 13, 13);
            this.duiBaseControl1.Name = "duiBaseControl1";
            this.duiBaseControl1.Size = new System.Drawing.Size(332, 43);
            this.duiBaseControl1.Virtualization = true;
            // 
            // dButton1
            // 
            this.dButton1.AdaptImage = true;
            this.dButton1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.dButton1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(159)))), ((int)(((byte)(253)))));
            this.dButton1.ButtonBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(159)))), ((int)(((byte)(253)))));
            this.dButton1.ButtonBorderWidth = 1;
            this.dButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.dButton1.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dButton1.ForeColor = System.Drawing.Color.White;
            this.dButton1.HoverColor = System.Drawing.Color.Empty;
            this.dButton1.HoverImage = null;
            this.dButton1.Location = new System.Drawing.Point(77, 176);
            this.dButton1.Name = "dButton1";
            this.dButton1.NormalImage = null;
            this.dButton1.PressColor = System.Drawing.Color.Empty;
            this.dButton1.PressedImage = null;
            this.dButton1.Radius = 5;
            this.dButton1.ShowButtonBorder = true;
            this.dButton1.Size = new System.Drawing.Size(80, 32);
            this.dButton1.TabIndex = 7;
            this.dButton1.Text = "确认";
            this.dButton1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButton1.TextPadding = 0;
            // 
            // dLabelContent
            // 
            this.dLabelContent.AutoEllipsis = true;
            this.dLabelContent.AutoSize = false;
            this.dLabelContent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.dLabelContent.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dLabelContent.Location = new System.Drawing.Point(12, 57);
            this.dLabelContent.Name = "dLabelContent";
            this.dLabelContent.Size = new System.Drawing.Size(333, 104);
            this.dLabelContent.TabIndex = 8;
            this.dLabelContent.Text = "dSkinLabel1";
            this.dLabelContent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dButton3
            // 
            this.dButton3.AdaptImage = true;
            this.dButton3.ButtonBorderColor = System.Drawing.Color.LightGray;
            this.dButton3.ButtonBorderWidth = 1;
            this.dButton3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.dButton3.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dButton3.ForeColor = System.Drawing.Color.DimGray;
            this.dButton3.HoverColor = System.Drawing.Color.Empty;
            this.dButton3.HoverImage = null;
            this.dButton3.Location = new System.Drawing.Point(204, 176);
            this.dButton3.Name = "dButton3";
            this.dButton3.NormalImage = null;
            this.dButton3.PressColor = System.Drawing.Color.Empty;
            this.dButton3.PressedImage = null;
            this.dButton3.Radius = 5;
            this.dButton3.ShowButtonBorder = true;
            this.dButton3.Size = new System.Drawing.Size(80, 32);
            this.dButton3.TabIndex = 9;
            this.dButton3.Text = "取消";
            this.dButton3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButton3.TextPadding = 0;
            // 
            // dButton2
            // 
            this.dButton2.AdaptImage = true;
            this.dButton2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.dButton2.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.dButton2.ButtonBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.dButton2.ButtonBorderWidth = 1;
            this.dButton2.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.dButton2.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dButton2.ForeColor = System.Drawing.Color.White;
            this.dButton2.HoverColor = System.Drawing.Color.Empty;
            this.dButton2.HoverImage = null;
            this.dButton2.Location = new System.Drawing.Point(142, 176);
            this.dButton2.Name = "dButton2";
            this.dButton2.NormalImage = null;
            this.dButton2.PressColor = System.Drawing.Color.Empty;
            this.dButton2.PressedImage = null;
            this.dButton2.Radius = 5;
            this.dButton2.ShowButtonBorder = true;
            this.dButton2.Size = new System.Drawing.Size(80, 32);
            this.dButton2.TabIndex = 7;
            this.dButton2.Text = "重试";
            this.dButton2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButton2.TextPadding = 0;
            // 
            // MessageBoxSimple
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::HandyProcess.Properties.Resources.MessageBoxForm_BackgroundImage;
            this.CaptionColor = System.Drawing.Color.Black;
            this.CaptionFont = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.CaptionHeight = 50;
            this.CaptionOffset = new System.Drawing.Point(15, 17);
            this.CaptionShowMode = DSkin.TextShowModes.Text;
            this.ClientSize = new System.Drawing.Size(358, 231);
            this.CloseBox.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(5)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.CloseBox.NormalColor = System.Drawing.Color.Gray;
            this.ControlBox = false;
            this.Controls.Add(this.dButton3);
            this.Controls.Add(this.dLabelContent);
            this.Controls.Add(this.dButton2);
            this.Controls.Add(this.dButton1);
            this.DUIControls.Add(this.duiBaseControl1);
            this.KeyPreview = true;
            this.MaxBox.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(5)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MaxBox.NormalColor = System.Drawing.Color.Gray;
            this.MaxBox.PressBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(10)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MinBox.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(5)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MinBox.NormalColor = System.Drawing.Color.Gray;
            this.MinBox.PressBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(10)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MinimizeBox = false;
            this.Name = "MessageBoxForm";
            this.NormalBox.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(5)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.NormalBox.NormalColor = System.Drawing.Color.Gray;
            this.NormalBox.PressBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(10)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.SudokuDrawBackImage = true;
            this.SudokuPartitionWidth = new System.Windows.Forms.Padding(18);
            this.SystemButtonsOffset = new System.Drawing.Point(20, 18);
            this.Text = "MessageBoxForm";
            this.ResumeLayout(false);

    }
  }
}
