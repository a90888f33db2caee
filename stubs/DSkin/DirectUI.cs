// Stand-in for the DSkin skin library (a plain WinForms replacement): the DirectUI elements.
// An element put on a form, list box or grid is a real control; an element added to another
// element's Controls is drawn by it and gets its mouse events from it (they also bubble up to it).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace DSkin.DirectUI
{
    /// <summary>
    /// Stands in for the DirectUI elements on top of WinForms Control. An element added to another
    /// element's Controls gets no window: the collection calls the owner's ChildAdded and
    /// ChildRemoved, and the real control at the root draws each nested element in PaintForeground.
    /// It clips to each visible child's bounds and translates to its origin before drawing it.
    /// Repaint climbs duiParent so that only that real control is invalidated. Mouse input reaches
    /// only the real control: ChainAt picks the last-added visible child under the point at each
    /// level, hover enter and leave are worked out by comparing the new chain with hoverChain, and
    /// a press goes to the innermost element. MouseUp and MouseClick are then raised on that
    /// element and on each ancestor, with coordinates made local by Local. The label, text box,
    /// button, check box and picture box mainly supply PaintContent, and the check box toggles in
    /// ElementClicked.
    /// </summary>
    public enum ButtonStyles { Radius, Flat }

    public enum TextEffects { Forme }

    public class DuiMouseEventArgs : MouseEventArgs
    {
        internal DuiMouseEventArgs(MouseEventArgs e)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
        }
    }

    public class AcceptTaskEventArgs : EventArgs
    {
        internal AcceptTaskEventArgs(string taskName, object data)
        {
            TaskName = taskName;
            Data = data;
        }

        public string TaskName { get; }

        public object Data { get; }
    }

    // An ordered set of elements; its owner decides where an added element is shown.
    public class DuiControlCollection
    {
        internal readonly List<DuiBaseControl> List = new List<DuiBaseControl>();
        private readonly Action<DuiBaseControl> added;
        private readonly Action<DuiBaseControl> removed;

        internal DuiControlCollection(Action<DuiBaseControl> added, Action<DuiBaseControl> removed)
        {
            this.added = added;
            this.removed = removed;
        }

        public int Count => List.Count;

        public DuiBaseControl this[int index] => List[index];

        public void Add(DuiBaseControl item)
        {
            List.Add(item);
            added(item);
        }

        public void RemoveAt(int index)
        {
            DuiBaseControl item = List[index];
            List.RemoveAt(index);
            removed(item);
        }

        public void Clear()
        {
            while (List.Count > 0)
            {
                RemoveAt(List.Count - 1);
            }
        }

        public DuiBaseControl Find(Predicate<DuiBaseControl> match)
        {
            return List.Find(match);
        }
    }

    public class DuiBaseControl : Control
    {
        private List<DuiBaseControl> hoverChain = new List<DuiBaseControl>();
        private DuiBaseControl pressTarget;
        private DuiBaseControl duiParent;
        internal bool Hovered;
        internal bool Pressed;

        public DuiBaseControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            base.BackColor = Color.Transparent;
            Controls = new DuiControlCollection(ChildAdded, ChildRemoved);
            TextChanged += (s, e) => Repaint();
            ForeColorChanged += (s, e) => Repaint();
            FontChanged += (s, e) => Repaint();
            BackColorChanged += (s, e) => Repaint();
            BackgroundImageChanged += (s, e) => Repaint();
            LocationChanged += (s, e) => duiParent?.Repaint();
            VisibleChanged += (s, e) => duiParent?.ChildResized();
            SizeChanged += (s, e) => duiParent?.ChildResized();
        }

        public new event EventHandler<DuiMouseEventArgs> MouseUp;

        public new event EventHandler<DuiMouseEventArgs> MouseClick;

        public new event EventHandler<MouseEventArgs> MouseEnter;

        // The child elements, drawn by this element in the order they were added.
        public new DuiControlCollection Controls { get; }

        public Borders Borders { get; } = new Borders();
        public bool DesignModeCanMove { get; set; }
        public bool DesignModeCanResize { get; set; }
        public bool Virtualization { get; set; }

        public override Color BackColor
        {
            get => base.BackColor;
            set => base.BackColor = value.IsEmpty ? Color.Transparent : value;
        }

        // Redraws the element: a nested element redraws the real control it lives in.
        internal void Repaint()
        {
            if (duiParent != null)
            {
                duiParent.Repaint();
            }
            else
            {
                Invalidate();
            }
        }

        internal virtual void ChildAdded(DuiBaseControl child)
        {
            child.duiParent = this;
            Repaint();
        }

        internal virtual void ChildRemoved(DuiBaseControl child)
        {
            child.duiParent = null;
            hoverChain.Remove(child);
            pressTarget = pressTarget == child ? null : pressTarget;
            Repaint();
        }

        // A child was shown, hidden or resized.
        internal virtual void ChildResized()
        {
            Repaint();
        }

        internal virtual void PaintContent(Graphics g)
        {
        }

        internal virtual void ElementClicked()
        {
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            SkinPaint.SiblingsBehind(this, e.Graphics);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PaintForeground(e.Graphics);
        }

        // Draws the whole element (background, content, children, borders) at the origin of g.
        internal void PaintElement(Graphics g)
        {
            using (var b = new SolidBrush(BackColor))
            {
                g.FillRectangle(b, 0, 0, Width, Height);
            }
            SkinPaint.Image(g, BackgroundImage, new Rectangle(0, 0, Width, Height), BackgroundImageLayout);
            PaintForeground(g);
        }

        private void PaintForeground(Graphics g)
        {
            PaintContent(g);
            Rectangle clip = Rectangle.Ceiling(g.ClipBounds);
            foreach (DuiBaseControl child in Controls.List)
            {
                if (child.Visible && child.Bounds.IntersectsWith(clip))
                {
                    GraphicsState state = g.Save();
                    g.SetClip(child.Bounds, CombineMode.Intersect);
                    g.TranslateTransform(child.Left, child.Top);
                    child.PaintElement(g);
                    g.Restore(state);
                }
            }
            Borders.Draw(g, new Rectangle(0, 0, Width, Height));
        }

        // The nested elements under a point, outermost first.
        private List<DuiBaseControl> ChainAt(Point p)
        {
            var chain = new List<DuiBaseControl>();
            for (DuiBaseControl current = this, hit; current != null; current = hit)
            {
                hit = current.Controls.List.FindLast(c => c.Visible && c.Bounds.Contains(p));
                if (hit != null)
                {
                    chain.Add(hit);
                    p.Offset(-hit.Left, -hit.Top);
                }
            }
            return chain;
        }

        private static DuiMouseEventArgs Local(DuiBaseControl element, MouseEventArgs e)
        {
            int x = e.X, y = e.Y;
            for (DuiBaseControl c = element; c.duiParent != null; c = c.duiParent)
            {
                x -= c.Left;
                y -= c.Top;
            }
            return new DuiMouseEventArgs(new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta));
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Point p = PointToClient(Cursor.Position);
            OnMouseEnter(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
        }

        protected virtual void OnMouseEnter(MouseEventArgs e)
        {
            Hovered = true;
            Repaint();
            MouseEnter?.Invoke(this, e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            for (int i = hoverChain.Count - 1; i >= 0; i--)
            {
                hoverChain[i].OnMouseLeave(EventArgs.Empty);
            }
            hoverChain.Clear();
            Hovered = Pressed = false;
            Repaint();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            List<DuiBaseControl> chain = ChainAt(e.Location);
            for (int i = hoverChain.Count - 1; i >= 0; i--)
            {
                if (!chain.Contains(hoverChain[i]))
                {
                    hoverChain[i].OnMouseLeave(EventArgs.Empty);
                }
            }
            foreach (DuiBaseControl c in chain)
            {
                if (!hoverChain.Contains(c))
                {
                    c.OnMouseEnter(Local(c, e));
                }
            }
            hoverChain = chain;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            List<DuiBaseControl> chain = ChainAt(e.Location);
            pressTarget = chain.Count > 0 ? chain[chain.Count - 1] : this;
            pressTarget.Pressed = true;
            Repaint();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            DuiBaseControl target = pressTarget ?? this;
            target.Pressed = false;
            Repaint();
            for (DuiBaseControl c = target; c != null; c = c.duiParent)
            {
                c.MouseUp?.Invoke(c, Local(c, e));
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            (pressTarget ?? this).ElementClicked();
            for (DuiBaseControl c = pressTarget ?? this; c != null; c = c.duiParent)
            {
                c.MouseClick?.Invoke(c, Local(c, e));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Controls.List.ForEach(c => c.Dispose());
            }
            base.Dispose(disposing);
        }
    }

    public class DuiLabel : DuiBaseControl
    {
        public ContentAlignment TextAlign { get; set; } = ContentAlignment.TopLeft;

        public int TextPadding { get; set; }

        public TextRenderingHint TextRenderMode { get; set; } = TextRenderingHint.AntiAliasGridFit;

        internal override void PaintContent(Graphics g)
        {
            var r = new RectangleF(TextPadding, TextPadding, Width - 2 * TextPadding, Height - 2 * TextPadding);
            SkinPaint.Text(g, Text, Font, ForeColor, r, TextAlign, TextRenderMode);
        }
    }

    // Shows its text, wrapped when multiline; AutoHeight makes the element as tall as the text.
    public class DuiTextBox : DuiBaseControl
    {
        private bool multiline;
        private bool autoHeight;

        public DuiTextBox()
        {
            TextChanged += (s, e) => FitHeight();
            FontChanged += (s, e) => FitHeight();
            SizeChanged += (s, e) => FitHeight();
        }

        public bool Multiline { get => multiline; set { multiline = value; FitHeight(); } }

        public bool AutoHeight { get => autoHeight; set { autoHeight = value; FitHeight(); } }

        public bool ReadOnly { get; set; }

        public TextRenderingHint TextRenderMode { get; set; } = TextRenderingHint.AntiAliasGridFit;

        private void FitHeight()
        {
            if (autoHeight)
            {
                Height = (int)Math.Ceiling(SkinPaint.Measure(Text, Font, multiline ? Math.Max(Width, 1) : int.MaxValue).Height) + 4;
            }
        }

        internal override void PaintContent(Graphics g)
        {
            SkinPaint.Text(g, Text, Font, ForeColor, new RectangleF(0, 2, Width, Height - 2), ContentAlignment.TopLeft,
                TextRenderMode, multiline);
        }
    }

    // A button drawn in BaseColor (lighter on hover, darker when pressed), with an optional image.
    public class DuiButton : DuiBaseControl
    {
        private bool isSelected;

        public DuiButton()
        {
            ForeColor = Color.White;
            Size = new Size(75, 26);
        }

        public Image Image { get; set; }

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    OnIsSelectedChanged(EventArgs.Empty);
                }
            }
        }

        public ButtonStyles ButtonStyle { get; set; }
        public Color BaseColor { get; set; } = Color.FromArgb(35, 159, 253);
        public Color HoverColor { get; set; }
        public Color PressColor { get; set; }
        public Color ButtonBorderColor { get; set; } = Color.Transparent;
        public int Radius { get; set; } = 4;
        public bool ShowButtonBorder { get; set; }
        public bool IsPureColor { get; set; }
        public bool AdaptImage { get; set; }
        public BackgroundRender BackgroundRender { get; } = new BackgroundRender();
        public ContentAlignment TextAlign { get; set; } = ContentAlignment.MiddleCenter;
        public TextRenderingHint TextRenderMode { get; set; } = TextRenderingHint.AntiAliasGridFit;

        protected virtual void OnIsSelectedChanged(EventArgs e)
        {
            Repaint();
        }

        internal override void PaintContent(Graphics g)
        {
            SkinPaint.ButtonFace(g, Size, ButtonStyle == ButtonStyles.Flat ? 0 : Radius,
                SkinPaint.StateFill(BaseColor, Pressed, Hovered, PressColor, HoverColor),
                ShowButtonBorder ? ButtonBorderColor : Color.Transparent, 1, BackgroundRender, Image, 0, Text, Font, ForeColor,
                TextAlign, TextRenderMode);
        }
    }

    public class DuiCheckBox : DuiBaseControl
    {
        private bool isChecked;

        public TextRenderingHint TextRenderingHint { get; set; } = TextRenderingHint.AntiAliasGridFit;
        public Color CheckFlagColor { get; set; } = Color.DodgerBlue;
        public Color CheckFlagColorDisabled { get; set; } = Color.Silver;
        public Color CheckRectBackColorDisabled { get; set; }
        public Color CheckRectBackColorHighLight { get; set; }
        public Color CheckRectBackColorNormal { get; set; }
        public Color CheckRectBackColorPressed { get; set; }
        public Color CheckRectColor { get; set; } = Color.Gray;
        public Color CheckRectColorDisabled { get; set; }

        internal override void ElementClicked()
        {
            isChecked = !isChecked;
            Repaint();
        }

        internal override void PaintContent(Graphics g)
        {
            int size = Math.Min(14, Height - 2);
            var box = new Rectangle(1, (Height - size) / 2, size, size);
            Color back = !Enabled ? CheckRectBackColorDisabled : Pressed ? CheckRectBackColorPressed
                : Hovered ? CheckRectBackColorHighLight : CheckRectBackColorNormal;
            SkinPaint.Button(g, box, 0, back, Enabled ? CheckRectColor : CheckRectColorDisabled, 1);
            if (isChecked)
            {
                SkinPaint.Button(g, Rectangle.Inflate(box, -3, -3), 0, Enabled ? CheckFlagColor : CheckFlagColorDisabled, Color.Empty, 0);
            }
            var r = new RectangleF(box.Right + 4, 0, Width - box.Right - 4, Height);
            SkinPaint.Text(g, Text, Font, ForeColor, r, ContentAlignment.MiddleLeft, TextRenderingHint, false);
        }
    }

    public class DuiPictureBox : DuiBaseControl
    {
        private Image image;
        private PictureBoxSizeMode sizeMode;

        public Image Image { get => image; set { image = value; FitImage(); } }

        public PictureBoxSizeMode SizeMode { get => sizeMode; set { sizeMode = value; FitImage(); } }

        private void FitImage()
        {
            if (sizeMode == PictureBoxSizeMode.AutoSize && image != null)
            {
                Size = image.Size;
            }
            Repaint();
        }

        internal override void PaintContent(Graphics g)
        {
            ImageLayout layout = sizeMode == PictureBoxSizeMode.StretchImage ? ImageLayout.Stretch
                : sizeMode == PictureBoxSizeMode.Zoom ? ImageLayout.Zoom
                : sizeMode == PictureBoxSizeMode.CenterImage ? ImageLayout.Center : ImageLayout.None;
            SkinPaint.Image(g, image, new Rectangle(0, 0, Width, Height), layout);
        }
    }
}
