/*
 * Static entry points for transient UI, sharing state through static fields. ShowTips reuses one
 * lazily created tips form and positions it over a target control's bounds, running the work on
 * that control's thread. ShowPictrues closes any gallery still held before it opens a new one.
 * Show returns the modal result of either the animated or the simple message box.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using DSkin.Controls;

namespace HandyProcess
{
    public class MessageBoxTips
    {
        #region 字段
        /// <summary>
        /// The one tips form shared by every ShowTips call; read it through Entity, never directly.
        /// </summary>
        static DisplayTipsForm entity;

        /// <summary>
        /// The most recent gallery, kept so the next ShowPictrues can close it.
        /// </summary>
        public static PictureBrowseForm BorwsePictrue;
        #endregion

        #region 属性
        /// <summary>
        /// Builds a new form when none exists or when the last one was disposed, for example after
        /// it was closed.
        /// </summary>
        static DisplayTipsForm Entity
        {
            get
            {
                if (entity == null || entity.IsDisposed)
                {
                    entity = new DisplayTipsForm();
                }
                return entity;
            }
        }
        #endregion

        #region 显示Tips文本
        public static void ShowTips(string content, Control control = null, Font font = null, Color color = default, int alpha = 200, bool middle = false, bool frame = true)
        {
            if (control == null)
            {
                // With no control given, falls back to the second open form; with one or none
                // open, the centered path below is used.
                control = Application.OpenForms.Count > 1 ? Application.OpenForms[1] : null;
            }
            if (control != null && control.IsDisposed)
            {
                return;
            }

            if (control != null)
            {
                // Invoke blocks until the lambda runs on the thread that owns the control, so
                // callers on worker threads are supported.
                control.Invoke(new Action(() =>
                {
                    Entity.Text = content;
                    Entity.StartPosition = FormStartPosition.Manual;
                    // Location is relative to the parent for child controls, so their bounds are
                    // turned into screen coordinates; a top-level form's are already.
                    var displayRect = control.Parent?.RectangleToScreen(control.Bounds) ?? control.Bounds;
                    Entity.DisplayTips(content, displayRect, font, color, alpha, middle, frame);
                    // Skipping Show when the form is already visible lets repeated calls update
                    // the text in place.
                    if (!Entity.Visible && !Entity.IsDisposed)
                    {
                        Entity.Show(control);
                    }
                }));
            }
            else
            {
                // This path runs on the calling thread and never calls DisplayTips, so only the
                // text is set.
                Entity.Text = content;
                Entity.StartPosition = FormStartPosition.CenterScreen;
                if (!Entity.Visible && !Entity.IsDisposed)
                {
                    Entity.Show(control);
                }
            }
        }
        #endregion

        #region 展示图片集
        /// <summary>
        /// 展示图片集
        /// </summary>
        /// <param name="images">图片集</param>
        /// <param name="index">显示的索引</param>
        public static void ShowPictrues(List<Image> images, int index)
        {
            //防止上一个窗体不小心没关闭，内存释放了一次
            if (BorwsePictrue != null)
            {
                if (!BorwsePictrue.IsDisposed)
                {
                    BorwsePictrue.Close();
                }
            }
            // Only the upper bound is clamped: 5 images with index 9 gives 4.
            BorwsePictrue = new PictureBrowseForm(images, index > images.Count - 1 ? images.Count - 1 : index);
            BorwsePictrue.Show();
        }
        #endregion

        #region 模态弹窗
        /// <param name="content">显示的文本内容.</param>
        /// <param name="title">标题.</param>
        /// <param name="buttons">按钮类型.</param>
        public static DialogResult Show(string content, string title = "消 息", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Asterisk, double coefficient = -1)
        {
            if (coefficient > 0)
            {
                // A positive coefficient chooses the effect box; the default -1 and zero fall
                // through.
                using (var box = new MessageBoxEffect(content,  title, buttons, icon, coefficient))
                    return box.ShowDialog();
            }
            else
            {
                // The simple box takes no icon, so the icon parameter is not used here.
                using (var box = new MessageBoxSimple(content,  title, buttons))
                    return box.ShowDialog();
            }
        }
        #endregion
    }
}
