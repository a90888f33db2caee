/*
 * Busy overlay that runs work on a thread-pool task while a spinner and title cover the calling
 * window. Both ShowDialog calls use the lazily created shared Instance. Each sets the title, shows
 * the overlay owned by the given control or the main window, awaits the work and shows any
 * exception's message in a warning box on the control's thread, or the overlay's without one. It then closes the overlay and
 * drops the instance, so the next call builds a fresh one. When owned, the overlay takes the
 * owner's size and position, and dragging it moves the owner along.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace HandyProcess
{
    /// <summary>
    /// 耗时操作显示窗口
    /// </summary>
    public class LoadingForm : BaseForm
    {
        /// <summary>
        /// Set only by a mouse press that allows dragging and cleared on release; it gates the
        /// owner-following in OnLocationChanged.
        /// </summary>
        bool IsMouseDown = false;
        private System.ComponentModel.IContainer components = null;
        private DSkin.Controls.DSkinProgressIndicator DSkProgressIndicator;
        private DSkin.Controls.DSkinLabel dLabelTitle;
        /// <summary>
        /// 构造函数
        /// </summary>
        LoadingForm()
        {
            // The constructor is private, so forms come only from Instance. Presses on the
            // indicator are routed into the form's drag logic.
            this.InitializeComponent();
            this.DSkProgressIndicator.MouseDown += DSkProgressIndicator_MouseDown;
        }

        protected override void OnLoad(EventArgs e)
        {
            if (this.Owner != null)
            {
                // Matching the owner's size and location makes the overlay cover the whole owner
                // window; without an owner it keeps its designed size and sets Radius to 30
                // instead.
                this.Size = this.Owner.Size;
                this.Location = this.Owner.Location;
            }
            else
            {
                this.Radius = 30;
            }
            this.BackColor = ColorTranslator.FromHtml("100,64,64,64");
            // The indicator is centred and the title spans the full width just under it. With
            // height 252 and a 93-pixel indicator, the label top is 126+46=172.
            this.DSkProgressIndicator.Location = new Point(this.Width / 2 - this.DSkProgressIndicator.Width / 2, this.Height / 2 - this.DSkProgressIndicator.Height / 2);
            this.dLabelTitle.Location = new Point(0, this.Height / 2 + this.DSkProgressIndicator.Height / 2);
            this.dLabelTitle.Width = this.Width;
            base.OnLoad(e);
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            // Moving the owner to the overlay's location keeps the owner underneath the overlay
            // while it is dragged.
            if (this.IsMouseDown && this.Owner != null)
                this.Owner.Location = this.Location;
            base.OnLocationChanged(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (this.Owner != null)
            {
                // Dragging is switched off when the owner is maximized and when there is no owner.
                if (this.Owner.WindowState == FormWindowState.Maximized)
                {
                    this.MoveMode = DSkin.Forms.MoveModes.None;
                    this.IsMouseDown = false;
                }
                else
                {
                    this.MoveMode = DSkin.Forms.MoveModes.Form;
                    this.IsMouseDown = true;
                }
            }
            else
            {
                this.MoveMode = DSkin.Forms.MoveModes.None;
                this.IsMouseDown = false;
            }
            base.OnMouseDown(e);

        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.IsMouseDown = false;
            base.OnMouseUp(e);
        }
        private void DSkProgressIndicator_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
            // Presses on the indicator do not reach the form's own handler, so they are forwarded
            // here and the move is started through MoveForm.
            if (IsMouseDown)
                this.MoveForm();
        }

        private static LoadingForm instance;


        /// <summary>
        /// 居中显示
        /// </summary>
        public static async Task ShowDialog(Action action, string title, Control control = null)
        {
            // Control.FromHandle returns null unless the main window handle belongs to a control
            // in this process; the exception handler later invokes on this control, or on the
            // overlay when there is none.
            control = control ?? Control.FromHandle(Process.GetCurrentProcess().MainWindowHandle);
            try
            {
                Instance.dLabelTitle.Text = title;
                Instance.Show(control);
                // The await resumes on the calling context, so when the call starts on the UI
                // thread, the closing in finally runs on it too.
                await Task.Run(action);
            }
            catch (Exception ex)
            {
                (control ?? Instance).Invoke(new Action(() =>
                {
                    MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }));
            }
            finally
            {
                if (LoadingForm.Instance != null)
                {
                    if (!LoadingForm.Instance.IsDisposed)
                    {
                        Instance.Close();
                    }
                    instance = null;
                }
            }
            (control as Form)?.Activate();
        }
        //实例
        public static LoadingForm Instance
        {
            get
            {
                // Closing a modeless form disposes it, so a disposed instance is replaced just
                // like a missing one.
                if (instance == null || instance.IsDisposed)
                {
                    instance = new LoadingForm();
                }
                return instance;
            }
        }
        /// <summary>
        /// 等待执行,并返回结果
        /// </summary>
        public static async Task<T> ShowDialog<T>(Func<T> func, string title, Control control = null)
        {
            // Result stays default(T) when func throws, so the caller receives, for example, null
            // or 0 after the warning box.
            var Result = default(T);
            control = control ?? Control.FromHandle(Process.GetCurrentProcess().MainWindowHandle);
            try
            {
                Instance.dLabelTitle.Text = title;
                Instance.Show(control);
                Result = await Task.Run(func);
            }
            catch (Exception ex)
            {
                (control ?? Instance).Invoke(new Action(() =>
                {
                    MessageBox.Show(ex.Message, "", MessageBoxButtons.OK,  MessageBoxIcon.Warning);
                }));
            }
            finally
            {
                if (LoadingForm.Instance != null)
                {
                    if (!LoadingForm.Instance.IsDisposed)
                    {
                        Instance.Close();
                    }
                    instance = null;
                }
            }
            (control as Form)?.Activate();
            return Result;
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
            this.DSkProgressIndicator = new DSkin.Controls.DSkinProgressIndicator();
            this.dLabelTitle = new DSkin.Controls.DSkinLabel();
            this.SuspendLayout();
            this.DSkProgressIndicator.AutoStart = true;
            this.DSkProgressIndicator.Font = new Font("微软雅黑", 10F);
            this.DSkProgressIndicator.Location = new Point(147, 80);
            this.DSkProgressIndicator.Name = "dProgressIndicator";
            this.DSkProgressIndicator.Percentage = 0F;
            this.DSkProgressIndicator.Size = new Size(93, 93);
            this.DSkProgressIndicator.TabIndex = 0;
            this.DSkProgressIndicator.Text = "加载中，请稍后……";
            this.dLabelTitle.AutoSize = false;
            this.dLabelTitle.EffectColor = Color.Transparent;
            this.dLabelTitle.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dLabelTitle.ForeColor = Color.Black;
            this.dLabelTitle.Location = new Point(0, 179);
            this.dLabelTitle.Name = "dLabelTitle";
            this.dLabelTitle.Size = new Size(387, 25);
            this.dLabelTitle.TabIndex = 2;
            this.dLabelTitle.Text = "加载中，请稍后……";
            this.dLabelTitle.TextAlign = ContentAlignment.MiddleCenter;
            this.dLabelTitle.TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.AutoScaleDimensions = new SizeF(8F, 20F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CaptionBackColors = new Color[0];
            this.ClientSize = new Size(387, 252);
            this.CloseBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.CloseBox.NormalColor = Color.White;
            this.ControlBox = false;
            this.Controls.Add(this.dLabelTitle);
            this.Controls.Add(this.DSkProgressIndicator);
            this.MaxBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.MaxBox.NormalColor = Color.White;
            this.MaxBox.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            this.MinBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.MinBox.NormalColor = Color.White;
            this.MinBox.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            this.Name = "LoadingForm";
            this.NormalBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.NormalBox.NormalColor = Color.White;
            this.NormalBox.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
