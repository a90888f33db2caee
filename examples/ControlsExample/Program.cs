/*
 * Puts each control of SkinEx and ICPSystem on one form. The ICPSystem buttons and picture change their look on
 * hover; a click selects a button, which then shows its pressed look.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DSkin.Forms;
using ICPSystem.Controls;
using SkinEx.Controls;

namespace ControlsExample
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            var form = new DSkinForm { Text = "SkinEx / ICPSystem", ClientSize = new Size(720, 360), BackColor = Color.White };

            // SkinEx: a tab control with two pages; the first holds a panel with a button and a user control with a
            // list box of ICPSystem labels.
            var tabs = new TabControlEx { Location = new Point(10, 10), Size = new Size(400, 340) };
            var page = new TabPageEx { Text = "SkinEx", BackColor = Color.White };
            tabs.TabPages.Add(page);
            tabs.TabPages.Add(new TabPageEx { Text = "TabPageEx" });
            var panel = new PanelEx { Location = new Point(10, 10), Size = new Size(370, 60), BackColor = Color.AliceBlue };
            panel.Borders.AllColor = Color.SteelBlue;
            panel.Controls.Add(new ButtonEx { Text = "ButtonEx", Location = new Point(10, 12) });
            var user = new UserControlEx { Location = new Point(10, 80), Size = new Size(370, 210), BackColor = Color.WhiteSmoke };
            var list = new ListBoxEx { Dock = DockStyle.Fill };
            for (int i = 1; i <= 8; i++)
            {
                list.Items.Add(new DuiLabelEx { Text = "ListBoxEx / DuiLabelEx " + i, Size = new Size(340, 30) });
            }
            user.Controls.Add(list);
            page.Controls.Add(panel);
            page.Controls.Add(user);
            form.Controls.Add(tabs);

            // ICPSystem: two buttons, a check box, a label and a picture, each a DirectUI element of the form.
            for (int i = 0; i < 2; i++)
            {
                var button = new DuiButtonEx
                {
                    Text = "DuiButtonEx " + (i + 1),
                    Location = new Point(430, 20 + i * 50),
                    Size = new Size(150, 35),
                    NormalImage = Square(Color.Gray),
                    HoverImage = Square(Color.DodgerBlue),
                    PressedImage = Square(Color.White),
                    NormalBackColor = Color.White,
                    HoverBackColor = Color.LightSkyBlue,
                    PressedBackColor = Color.DodgerBlue,
                    NormalForeColor = Color.Black,
                    HoverForeColor = Color.Navy,
                    PressedForeColor = Color.White,
                    NormalBorderColor = Color.Silver,
                    HoverBorderColor = Color.DodgerBlue,
                    PressedBorderColor = Color.Navy,
                };
                button.MouseClick += (s, e) => button.IsSelected = !button.IsSelected;
                form.DUIControls.Add(button);
            }
            form.DUIControls.Add(new DuiCheckBoxEx { Text = "DuiCheckBoxEx", Location = new Point(430, 125), Size = new Size(150, 24) });
            form.DUIControls.Add(new DuiLabelEx { Text = "DuiLabelEx", Location = new Point(430, 160), Size = new Size(150, 24) });
            form.DUIControls.Add(new DuiPictureBoxEx { Location = new Point(430, 200), NormalImage = Square(Color.Orange, 64), HoverImage = Square(Color.SeaGreen, 64) });

            Application.Run(form);
        }

        private static Bitmap Square(Color color, int size = 20)
        {
            var bitmap = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(color);
                g.DrawRectangle(Pens.Black, 0, 0, size - 1, size - 1);
            }
            return bitmap;
        }
    }
}
