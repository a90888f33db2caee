// Stand-in for the DSkin skin library (a plain WinForms replacement): the skinned form.
// The window keeps the standard frame; caption, shadow and animation settings are only stored.
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using DSkin.DirectUI;

namespace DSkin.Forms
{
    public enum MoveModes { None, Form }

    public class DSkinForm : Form
    {
        public DSkinForm()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            // DirectUI elements lie under the ordinary controls; the first added docks outermost.
            DUIControls = new DuiControlCollection(
                c =>
                {
                    Controls.Add(c);
                    int count = DUIControls.Count;
                    if (count > 1)
                    {
                        Controls.SetChildIndex(c, Controls.GetChildIndex(DUIControls[count - 2]));
                    }
                },
                c => Controls.Remove(c));
        }

        // A zoom-in entrance effect; the stand-in shows the window without animating it.
        public class EmphasisOnZoomEffect
        {
            public EmphasisOnZoomEffect(double coefficient)
            {
            }
        }

        public class FormAnimation
        {
            public object Effect { get; set; }
        }

        // A colour with alpha is laid over white, so the window stays readable without layered windows.
        public override Color BackColor
        {
            get => base.BackColor;
            set => base.BackColor = value.IsEmpty ? value : SkinPaint.Opaque(value, null);
        }

        public bool CanResize
        {
            get => FormBorderStyle != FormBorderStyle.FixedSingle;
            set => FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
        }

        public DuiControlCollection DUIControls { get; }
        public BackgroundRender DuiBackgroundRender { get; } = new BackgroundRender();
        public FormAnimation Animation { get; } = new FormAnimation();
        public MoveModes MoveMode { get; set; }
        public int Radius { get; set; }
        public SystemButton CloseBox { get; } = new SystemButton();
        public SystemButton MaxBox { get; } = new SystemButton();
        public SystemButton MinBox { get; } = new SystemButton();
        public SystemButton NormalBox { get; } = new SystemButton();
        public bool ActiveFocus { get; set; }
        public Color BorderColor { get; set; }
        public Color InnerBorderColor { get; set; }
        public Color[] CaptionBackColors { get; set; }
        public bool CaptionCenter { get; set; }
        public Color CaptionColor { get; set; }
        public Font CaptionFont { get; set; }
        public int CaptionHeight { get; set; }
        public Point CaptionOffset { get; set; }
        public TextShowModes CaptionShowMode { get; set; }
        public TextRenderingHint CaptionTextRender { get; set; }
        public bool DoubleClickMaximized { get; set; }
        public bool DragChangeBackImage { get; set; }
        public bool DrawIcon { get; set; }
        public bool EnableAnimation { get; set; }
        public int HaloSize { get; set; }
        public Rectangle IconRectangle { get; set; }
        public bool IsLayeredWindowForm { get; set; }
        public Color ShadowColor { get; set; }
        public bool ShowSystemButtons { get; set; }
        public bool SudokuDrawBackImage { get; set; }
        public Padding SudokuPartitionWidth { get; set; }
        public Point SystemButtonsOffset { get; set; }

        // Drags the window while the left button stays down.
        public void MoveForm()
        {
            SkinMove.Begin(this);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (MoveMode == MoveModes.Form && e.Button == MouseButtons.Left)
            {
                SkinMove.Begin(this);
            }
        }
    }
}
