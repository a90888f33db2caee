/*
 * Exercises the message boxes, timed tips, picture browser, loading overlay and
 * connection-settings control by calling them as the program's callers do. Modal calls block, so
 * each check that needs the open window runs inside an answer callback given to Input.Answer or
 * Ui.Dialogs, which stores what it saw in locals that are read after the call returns. Windows
 * that do not block are found through Application.OpenForms and given time with Input.Pump. The
 * ProtocolControl tests share a template folder made by Protocol, and OpenForms disposes whatever
 * each test left open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DSkin.Controls;
using HandyModule;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace HandyProcess.Tests
{
    /// <summary> 消息框、提示、图片浏览、加载遮罩与通讯设置: each called as its callers do. </summary>
    public class ScreensTests : OpenForms
    {
        /// <summary>
        /// Visible buttons ordered left to right, so index 0 is the leftmost; the message box test
        /// relies on this order matching the order of the expected DialogResult values.
        /// </summary>
        private static List<Button> Buttons(Form form) =>
            AllControls(form).OfType<Button>().Where(b => b.Visible).OrderBy(b => b.Left).ToList();

        /// <summary>
        /// Depth-first walk that yields each child before its own descendants; the starting control
        /// itself is not included.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        /// <summary>
        /// Each button set runs twice: a coefficient of -1 expects the plain box type and 1.1 the
        /// effect box type, because the expected type name depends on whether the coefficient is
        /// above zero.
        /// </summary>
        [Theory]
        [InlineData(MessageBoxButtons.OK, -1, "确定", new[] { DialogResult.OK })]
        [InlineData(MessageBoxButtons.OKCancel, -1, "确定|取消", new[] { DialogResult.OK, DialogResult.Cancel })]
        [InlineData(MessageBoxButtons.RetryCancel, -1, "重试|取消", new[] { DialogResult.Retry, DialogResult.Cancel })]
        [InlineData(MessageBoxButtons.YesNo, -1, "是|否", new[] { DialogResult.Yes, DialogResult.No })]
        [InlineData(MessageBoxButtons.AbortRetryIgnore, -1, "中止|重试|忽略", new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore })]
        [InlineData(MessageBoxButtons.YesNoCancel, -1, "是|否|取消", new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel })]
        [InlineData(MessageBoxButtons.OK, 1.1, "确定", new[] { DialogResult.OK })]
        [InlineData(MessageBoxButtons.OKCancel, 1.1, "确定|取消", new[] { DialogResult.OK, DialogResult.Cancel })]
        [InlineData(MessageBoxButtons.RetryCancel, 1.1, "重试|取消", new[] { DialogResult.Retry, DialogResult.Cancel })]
        [InlineData(MessageBoxButtons.YesNo, 1.1, "是|否", new[] { DialogResult.Yes, DialogResult.No })]
        [InlineData(MessageBoxButtons.AbortRetryIgnore, 1.1, "中止|重试|忽略", new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore })]
        [InlineData(MessageBoxButtons.YesNoCancel, 1.1, "是|否|取消", new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel })]
        public void MessageBoxShowsTheSetsButtonsAndReturnsThePressedOne(MessageBoxButtons set, double coefficient, string texts, DialogResult[] results)
        {
            // One modal show per button, so a set of three buttons opens three boxes and presses a
            // different button each time.
            for (int i = 0; i < results.Length; i++)
            {
                string shown = null, type = null;
                // Answer blocks until the box closes. The callback reads the type and the button
                // texts before clicking, because the click closes the form. For YesNo with i = 1,
                // the box shows 是|否, the second button is pressed and No is expected back.
                DialogResult result = Input.Answer(() => MessageBoxTips.Show("内容", "标题", set, MessageBoxIcon.Question, coefficient), form =>
                {
                    type = form.GetType().Name;
                    shown = string.Join("|", Buttons(form).Select(b => b.Text));
                    // The click is what ends the modal call, since Answer only closes the form
                    // itself when the callback throws.
                    Buttons(form)[i].PerformClick();
                });

                Assert.Equal(coefficient > 0 ? "MessageBoxEffect" : "MessageBoxSimple", type);
                Assert.Equal(texts, shown);
                Assert.Equal(results[i], result);
            }
        }

        /// <summary>
        /// Only the effect box (coefficient 1.1) is checked: None should leave the picture box
        /// without a background image, and every other icon listed should give it one.
        /// </summary>
        [Theory]
        [InlineData(MessageBoxIcon.None, false)]
        [InlineData(MessageBoxIcon.Error, true)]
        [InlineData(MessageBoxIcon.Question, true)]
        [InlineData(MessageBoxIcon.Warning, true)]
        [InlineData(MessageBoxIcon.Information, true)]
        public void EffectBoxShowsThePictureOfItsIcon(MessageBoxIcon icon, bool picture)
        {
            Image image = null;
            // The callback reads the private picture box while the box is open, and Dialogs then
            // closes it with OK.
            var dialogs = Ui.Dialogs(() => MessageBoxTips.Show("内容", "标题", MessageBoxButtons.OK, icon, 1.1),
                answer: form => image = Ui.Field<DSkinPictureBox>(form, "dPictureBox").BackgroundImage);

            // Exactly one dialog opened, and its recorded texts hold both strings in this order.
            Assert.Contains("内容|标题", Assert.Single(dialogs));
            Assert.Equal(picture, image != null);
        }

        [Fact]
        public void CtrlCInTheSimpleBoxCopiesTitleAndText()
        {
            // Clearing first means the text compared below can only have come from the key press.
            Clipboard.Clear();
            // The callback raises OnKeyDown with Ctrl+C on the open box, and Dialogs then closes
            // it.
            Ui.Dialogs(() => MessageBoxTips.Show("出错了", "消 息"),
                answer: form => Input.Raise(form, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.C)));

            // The expected clipboard text is the title, then CRLF, then the message.
            Assert.Equal("消 息\r\n出错了", Clipboard.GetText());
        }

        [Fact]
        public void TipsShowOverTheGivenControlAndCloseThemselves()
        {
            // The label sits at (250, 200) inside the 900x700 host, so tips placed over it must
            // meet its screen rectangle and not just the form's corner.
            var target = new Label { Location = new Point(250, 200), Size = new Size(400, 300) };
            Form host = Input.Host(target);

            // ShowTips does not block, so exactly one DisplayTipsForm must already be open once it
            // returns.
            MessageBoxTips.ShowTips("提示内容", target);
            var tips = Application.OpenForms.OfType<DisplayTipsForm>().Single();
            // The condition never holds, so this simply runs the message loop for 300 ms to let
            // the tips show and lay out before they are checked.
            Input.Pump(() => false, 300);

            Assert.True(tips.Visible);
            Assert.Same(host, tips.Owner);
            Assert.Equal("提示内容", tips.Text);
            Assert.NotNull(tips.BackgroundImage);
            Assert.True(tips.Bounds.IntersectsWith(target.RectangleToScreen(target.ClientRectangle)));
            // Waits up to Pump's 20-second default for the tips to dispose themselves.
            Assert.True(Input.Pump(() => tips.IsDisposed), "the tips stay open");
        }

        [Fact]
        public void TipsShownAgainOverAControlInsideAFormMoveToItsPlaceOnTheScreen()
        {
            // The label is at the form's origin while the form is moved to (300, 250), so the
            // label's screen rectangle lies far from its form coordinates and a tips placed by
            // form coordinates would not meet it.
            var target = new Label { Location = new Point(0, 0), Size = new Size(200, 100) };
            Form host = Input.Host(target);
            host.Location = new Point(300, 250);
            // Lets the move take effect before the tips read any positions.
            Application.DoEvents();

            // The first call shows the tips centred over the form; a second while they show places them.
            MessageBoxTips.ShowTips("提示", target);
            MessageBoxTips.ShowTips("再次提示", target);
            // Single also checks that the second call reused the open tips instead of opening
            // another.
            var tips = Application.OpenForms.OfType<DisplayTipsForm>().Single();

            Assert.True(tips.Bounds.IntersectsWith(target.RectangleToScreen(target.ClientRectangle)), $"tips at {tips.Bounds}");
        }

        [Fact]
        public void TipsWithoutAControlShowOverTheSecondOpenForm()
        {
            // Two hosts are open. Tips given no control must take the second one as owner and
            // overlap its bounds.
            Input.Host();
            Form second = Input.Host();
            second.Location = new Point(300, 250);

            MessageBoxTips.ShowTips("第二个窗体");
            var tips = Application.OpenForms.OfType<DisplayTipsForm>().Single();

            Assert.Same(second, tips.Owner);
            Assert.True(tips.Bounds.IntersectsWith(second.Bounds));
            Assert.True(Input.Pump(() => tips.IsDisposed), "the tips stay open");
        }

        [Fact]
        public void PicturesShowFromTheIndexAndASecondCallClosesTheFirst()
        {
            // Three blank images. The title counts from one, so index 1 is expected to show 2/3.
            var images = new List<Image> { new Bitmap(40, 30), new Bitmap(40, 30), new Bitmap(40, 30) };

            MessageBoxTips.ShowPictrues(images, 1);
            // BorwsePictrue is the static that holds the current browser window, and the second
            // call is checked through it.
            PictureBrowseForm first = MessageBoxTips.BorwsePictrue;
            Assert.True(first.Visible);
            Assert.Equal("2/3", first.Text);
            Assert.Same(images[1], AllControls(first).OfType<PictureBox>().Single().Image);

            // Index 9 is past the end. The test expects the last image (3/3) and the earlier
            // window disposed.
            MessageBoxTips.ShowPictrues(images, 9);
            Assert.True(first.IsDisposed);
            Assert.Equal("3/3", MessageBoxTips.BorwsePictrue.Text);
        }

        [Fact]
        public void LoadingCoversTheOwnerWhileTheWorkRunsThenCloses()
        {
            // Gives the test thread the WinForms synchronization context that a program's UI
            // thread would have when ShowDialog is called.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form host = Input.Host();
            // The work blocks on this event for up to 5 seconds, which keeps the overlay open
            // while it is checked.
            var release = new ManualResetEventSlim();

            // ShowDialog returns a task without blocking, so the overlay is found through
            // OpenForms.
            var task = LoadingForm.ShowDialog(() => release.Wait(5000), "正在加载", host);
            LoadingForm overlay = Application.OpenForms.OfType<LoadingForm>().Single();
            Input.Pump(() => false, 200);

            Assert.True(overlay.Visible);
            Assert.Same(host, overlay.Owner);
            // The overlay must cover the host exactly, with the same location and size.
            Assert.Equal(host.Bounds, overlay.Bounds);
            Assert.Contains("正在加载", Ui.Texts(overlay));
            release.Set();
            // Releasing the work should complete the task and dispose the overlay within Pump's
            // 20-second default.
            Assert.True(Input.Pump(() => task.IsCompleted && overlay.IsDisposed), "the overlay stays open");
        }

        [Fact]
        public void LoadingReturnsTheResultOfTheFunction()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form host = Input.Host();

            // A lambda returning 6 * 7 selects the generic overload, so the task is expected to
            // carry 42.
            var task = LoadingForm.ShowDialog(() => 6 * 7, "计算", host);

            Assert.True(Input.Pump(() => task.IsCompleted));
            Assert.Equal(42, task.Result);
            // The overlay has closed by the time the task completes.
            Assert.Empty(Application.OpenForms.OfType<LoadingForm>());
        }

        /// <summary> Without a host the overlay falls back to the main window, which Mono never reports, so it has no owner. </summary>
        [Theory]
        [InlineData(true, true)]
        [InlineData(false, true)]
        [InlineData(false, false)]
        public void LoadingShowsTheMessageOfAThrowAndReturnsTheDefault(bool withHost, bool generic)
        {
            // Covers the generic overload with and without a host, and the Action overload without
            // one.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form host = withHost ? Input.Host() : null;
            System.Threading.Tasks.Task task = null;
            string message = null;

            // Mono's MessageBox draws its text instead of holding it in a control.
            Ui.Dialogs(() =>
            {
                // The work throws, and its message should appear in a message box that Dialogs
                // records and closes.
                task = generic ? LoadingForm.ShowDialog<int>(() => throw new InvalidOperationException("读取失败"), "读取", host)
                    : LoadingForm.ShowDialog(new Action(() => throw new InvalidOperationException("读取失败")), "读取", host);
                // Pumping inside the action keeps Dialogs' timer ticking until the task ends, so
                // the error box is caught and closed.
                Input.Pump(() => task.IsCompleted);
            }, answer: form => message = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form)
                + string.Join("|", Ui.Texts(form)));

            Assert.Contains("读取失败", message);
            // Despite the throw, the task ends RanToCompletion rather than Faulted, and the
            // generic task yields default(int), which is 0.
            Assert.Equal(System.Threading.Tasks.TaskStatus.RanToCompletion, task.Status);
            if (task is System.Threading.Tasks.Task<int> read)
                Assert.Equal(0, read.Result);
            Assert.Empty(Application.OpenForms.OfType<LoadingForm>());
        }

        /// <summary>
        /// Panel names for each settings row. The visible ones are joined in this order and
        /// compared with the expected rows.
        /// </summary>
        private static readonly string[] Rows = { "dPanelIPAddress", "dPanelIPPort", "dPanelComPort", "dPanelBaudrate", "dPanelPrinterName", "dPanelPrinterMode" };

        /// <summary> A ProtocolControl on a shown form, offering every type, with two templates and another file in its folder. </summary>
        private static ProtocolControl Protocol()
        {
            // The folder is resolved beside the program, and Directory.CreateDirectory does
            // nothing when it already exists.
            string folder = Helpers.GetAbsolutePath("ProtocolTemplates");
            Directory.CreateDirectory(folder);
            // Two empty .btw templates and one .txt file, so the PrinterType filter has a file to
            // leave out.
            foreach (string file in new[] { "box.btw", "bag.btw", "notes.txt" })
                File.WriteAllText(Path.Combine(folder, file), "");
            // Every ConnectType is offered, so the type combo can select any of them.
            var control = new ProtocolControl
            {
                Dock = DockStyle.Fill,
                ConnectTypes = (ConnectType[])Enum.GetValues(typeof(ConnectType)),
                PrinterPath = "ProtocolTemplates",
                PrinterType = ".btw",
            };
            // The control is placed on a shown host before use.
            Input.Host(control);
            return control;
        }

        /// <summary>
        /// Reads the items of the private combo named by the argument, as strings.
        /// </summary>
        private static string[] Items(ProtocolControl control, string combo) =>
            Ui.Field<DSkinComboBox>(control, combo).Items.Cast<object>().Select(i => i.ToString()).ToArray();

        /// <summary>
        /// None shows no rows. Each other type shows its two rows, and both tcp types share the
        /// address and port rows.
        /// </summary>
        [Theory]
        [InlineData(ConnectType.None, "")]
        [InlineData(ConnectType.Serial, "dPanelComPort|dPanelBaudrate")]
        [InlineData(ConnectType.tcpClient, "dPanelIPAddress|dPanelIPPort")]
        [InlineData(ConnectType.tcpServer, "dPanelIPAddress|dPanelIPPort")]
        [InlineData(ConnectType.Printer, "dPanelPrinterName|dPanelPrinterMode")]
        public void ProtocolShowsTheRowsOfItsType(ConnectType type, string rows)
        {
            ProtocolControl control = Protocol();

            control.LoadData(new ConnectArgs { Type = type });

            Assert.Equal(rows, string.Join("|", Rows.Where(r => Ui.Field<Control>(control, r).Visible)));
            // The type combo shows the enum value's description, not its name.
            Assert.Equal(type.GetDescription(), Ui.Field<DSkinComboBox>(control, "dComboBoxType").Text);
            if (type == ConnectType.Serial)
            {
                // The serial port list must match the ports the system reports, and the baud list
                // must hold these eight rates in rising order.
                Assert.Equal(SerialPort.GetPortNames(), Items(control, "dComboBoxComPort"));
                Assert.Equal(new[] { "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200" }, Items(control, "dComboBoxBaudrate"));
            }
            if (type == ConnectType.Printer)
            {
                Assert.Equal(HandyModule.Printer.Driver.GetInstallDriver(), Items(control, "dComboBoxPrinterName"));
                // Only the .btw templates are listed, in name order: bag before box.
                Assert.Equal(new[] { "bag.btw", "box.btw" }, Items(control, "dComboBoxPrinterMode"));
            }
        }

        /// <summary>
        /// Each case sets only the fields its type uses, and the rest stay at zero or null.
        /// </summary>
        [Theory]
        [InlineData(ConnectType.Serial, 3, 9600, null, 0, null)]
        [InlineData(ConnectType.tcpClient, 0, 0, "192.168.1.20", 9100, null)]
        [InlineData(ConnectType.Printer, 0, 0, null, 0, "box.btw")]
        public void ProtocolSavesWhatItLoaded(ConnectType type, int port, int baud, string ip, int ipPort, string template)
        {
            ProtocolControl control = Protocol();

            control.LoadData(new ConnectArgs { Type = type, ComPort = port, Baudrate = baud, IPAdress = ip, IPPort = ipPort, PrinterMode = template });
            ConnectArgs saved = control.SaveData();

            Assert.Equal(type, saved.Type);
            Assert.Equal(port, saved.ComPort);
            Assert.Equal(baud, saved.Baudrate);
            // A null address is expected back as an empty string.
            Assert.Equal(ip ?? "", saved.IPAdress);
            Assert.Equal(ipPort, saved.IPPort);
            // The template is saved as a full path in the template folder, not as the bare file
            // name.
            if (template != null)
                Assert.Equal(Path.Combine(Helpers.GetAbsolutePath("ProtocolTemplates"), template), saved.PrinterMode);
        }

        [Fact]
        public void ProtocolRaisesSaveDataOnEachEditAfterLoading()
        {
            ProtocolControl control = Protocol();
            var saved = new List<string>();

            // Each raised event is logged as its type, address and port.
            control.SaveDataEvent += args => saved.Add($"{args.Type} {args.IPAdress} {args.IPPort}");

            control.LoadData(new ConnectArgs { Type = ConnectType.tcpClient, IPAdress = "10.0.0.1", IPPort = 502 });
            // Loading raises nothing; only the later edits do.
            Assert.Empty(saved);

            Ui.Field<DSkinTextBox>(control, "dTextBoxIPAddress").Text = "10.0.0.2";
            Ui.Field<DSkinTextBox>(control, "dTextBoxIPPort").Text = "8080";
            Ui.Field<DSkinComboBox>(control, "dComboBoxType").SelectedValue = ConnectType.tcpServer;

            // One event per edit, each carrying every field as it stands then: the address edit
            // still shows port 502, the port edit shows 8080, and the type change shows tcpServer.
            Assert.Equal(new[] { "tcpClient 10.0.0.2 502", "tcpClient 10.0.0.2 8080", "tcpServer 10.0.0.2 8080" }, saved);
        }

        [Fact]
        public void ProtocolPortTakesTheDigitsOfAPortAndNoMore()
        {
            ProtocolControl control = Protocol();
            control.LoadData(new ConnectArgs { Type = ConnectType.tcpClient, IPAdress = "10.0.0.1", IPPort = 502 });
            var box = Ui.Field<DSkinTextBox>(control, "dTextBoxIPPort");
            box.Focus();
            // With everything selected, the first typed character replaces 502.
            box.SelectAll();

            // Typed as WinForms delivers a key: each character arrives as a WM_CHAR message.
            MethodInfo wndProc = box.GetType().GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            // Twelve digits are sent, but only the first five are expected to stay, so the port
            // reads 12345.
            foreach (char key in "123456789012")
                wndProc.Invoke(box, new object[] { Message.Create(box.Handle, 0x0102, (IntPtr)key, IntPtr.Zero) });

            // SaveData reads the box's text back as the IPPort number.
            Assert.Equal(12345, control.SaveData().IPPort);
            Assert.Equal("12345", box.Text);
        }

        /// <summary>
        /// The address box takes digits, dots and backspace; the port box takes digits and
        /// backspace only.
        /// </summary>
        [Theory]
        [InlineData("dTextBoxIPAddress", '7', true)]
        [InlineData("dTextBoxIPAddress", '.', true)]
        [InlineData("dTextBoxIPAddress", '\b', true)]
        [InlineData("dTextBoxIPAddress", 'a', false)]
        [InlineData("dTextBoxIPAddress", ':', false)]
        [InlineData("dTextBoxIPPort", '7', true)]
        [InlineData("dTextBoxIPPort", '\b', true)]
        [InlineData("dTextBoxIPPort", '.', false)]
        [InlineData("dTextBoxIPPort", '-', false)]
        public void ProtocolAddressTakesDigitsAndDotsAndPortDigits(string box, char key, bool taken)
        {
            ProtocolControl control = Protocol();
            var e = new KeyPressEventArgs(key);

            Input.Raise(Ui.Field<DSkinTextBox>(control, box), "OnKeyPress", e);

            // A key is taken when the handler leaves Handled false.
            Assert.Equal(taken, !e.Handled);
        }
    }
}
