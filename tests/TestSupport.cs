using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using HandyProcess;
using HandyToolkit;
using Xunit;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace HandyProcess.Tests
{
    /// <summary> Drives the program's forms the way a user would, from inside the tests. </summary>
    internal static class Ui
    {
        /// <summary>
        /// Runs the action; each modal form that opens meanwhile (and the ManagerForm that Program runs) is handed to
        /// <paramref name="answer"/> (which may fill it in and click), or else closed with <paramref name="result"/>.
        /// Answers run after the timer's tick has returned: Mono gives no tick while one runs, so a message opened by
        /// an answer would never close. Returns the texts each form showed, with the text Mono's plain MessageBox draws.
        /// </summary>
        public static List<string> Dialogs(Action action, DialogResult result = DialogResult.OK, Action<Form> answer = null)
        {
            var seen = new List<string>();
            var handled = new HashSet<Form>();
            Exception failure = null;
            var timer = new Timer { Interval = 30 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!(form.Modal || form is ManagerForm) || !form.Visible || handled.Contains(form))
                        continue;
                    handled.Add(form);
                    var drawn = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form);
                    seen.Add(form.Text + "|" + string.Join("|", Texts(form)) + drawn);
                    form.BeginInvoke(new Action(() =>
                    {
                        try { answer?.Invoke(form); }
                        catch (Exception ex) { failure = failure ?? ex; }
                        if (!form.IsDisposed && form.Visible)
                        {
                            form.DialogResult = result;
                            form.Close();
                        }
                    }));
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            Rethrow(failure);
            return seen;
        }

        /// <summary> Mono drops what an invoked answer throws and leaves its form open, so answers keep their failure for the test. </summary>
        public static void Rethrow(Exception failure)
        {
            if (failure != null)
                throw new InvalidOperationException("An answer failed: " + failure.Message, failure);
        }

        /// <summary> The texts of a control and all its children. </summary>
        public static IEnumerable<string> Texts(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (!string.IsNullOrEmpty(child.Text))
                    yield return child.Text;
                foreach (string text in Texts(child))
                    yield return text;
            }
        }

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        public static void Call(object owner, string name, params object[] args) =>
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);

        /// <summary> Clicks a handler the way its button would. </summary>
        public static void Click(object owner, string handler) => Call(owner, handler, owner, EventArgs.Empty);
    }

    /// <summary> Gives each test a fresh WorkData.db beside the program, as a first start would. </summary>
    public abstract class FreshDatabase : OpenForms
    {
        protected FreshDatabase()
        {
            DataManager.Instance = null;
            File.Delete(FileHelpers.GetAbsolutePath("WorkData.db"));
        }
    }

    /// <summary>
    /// Gives the whole test process a silent sound device before any test runs: each message box plays a system
    /// sound, and without a sound card Mono's player keeps a processor core busy for each one, slowing every later test.
    /// </summary>
    internal static class SilentSound
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Install()
        {
            string path = Path.Combine(Path.GetTempPath(), "HandyProcess.Tests.alsa.conf");
            File.WriteAllText(path, "pcm.!default { type null }\n");
            Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", path);
        }
    }

    /// <summary> Input as WinForms delivers it, for the tests of the screens and controls. </summary>
    internal static class Input
    {
        /// <summary> Calls a control's protected On… method, chosen by the type of its argument. </summary>
        public static void Raise(Control control, string method, EventArgs e) =>
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });

        /// <summary> A left click at a point of the control: move, down, up, click. </summary>
        public static void Click(Control control, Point p)
        {
            var e = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
            foreach (string method in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                Raise(control, method, e);
        }

        /// <summary> Lets the message loop run until the condition holds or the time is up. </summary>
        public static bool Pump(Func<bool> done, int milliseconds = 20000)
        {
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        /// <summary> Runs show; the first modal form it opens is handed to act once, and only a failing act closes it. </summary>
        public static T Answer<T>(Func<T> show, Action<Form> act)
        {
            Exception failure = null;
            var timer = new Timer { Interval = 30 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                if (form == null)
                    return;
                timer.Stop();
                form.BeginInvoke(new Action(() =>
                {
                    try { act(form); }
                    catch (Exception ex)
                    {
                        failure = ex;
                        form.Close();
                    }
                }));
            };
            timer.Start();
            T shown;
            try { shown = show(); }
            finally { timer.Dispose(); }
            Ui.Rethrow(failure);
            return shown;
        }

        /// <summary> A shown host form, as a caller supplies. </summary>
        public static Form Host(params Control[] controls)
        {
            var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(20, 20), Size = new Size(900, 700) };
            form.Controls.AddRange(controls);
            form.Show();
            Application.DoEvents();
            return form;
        }
    }

    /// <summary> Closes what a test left open. </summary>
    public abstract class OpenForms : IDisposable
    {
        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
        }
    }
}
