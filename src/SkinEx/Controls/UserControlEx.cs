/*
 * A base user control with the usual designer container and disposal. It turns off automatic
 * scaling so its contents keep their designed pixel sizes.
 */
using DSkin.Controls;

namespace SkinEx.Controls
{
    public class UserControlEx : DSkinUserControl
    {
        private System.ComponentModel.IContainer components = null;

        public UserControlEx()
        {
            InitializeComponent();
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        }

        /// <summary>
        /// Releases the designer components only on an explicit dispose, not during finalization,
        /// then lets the base control clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UserControlEx
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "UserControlEx";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
