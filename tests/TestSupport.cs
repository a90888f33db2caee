using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HandyProcess;
using HandyToolkit;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HandyProcess.Tests
{
    /// <summary> Drives the program's forms the way a user would, from inside the tests. </summary>
    internal static class Ui
    {
        /// <summary>
        /// Runs the action; each modal form that opens meanwhile is handed to <paramref name="answer"/>
        /// (which may fill it in and click), or else closed with <paramref name="result"/>.
        /// Returns the texts each dialog showed.
        /// </summary>
        public static List<string> Dialogs(Action action, DialogResult result = DialogResult.OK, Action<Form> answer = null)
        {
            var seen = new List<string>();
            var handled = new HashSet<Form>();
            var timer = new Timer { Interval = 30 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Modal || !form.Visible || handled.Contains(form))
                        continue;
                    handled.Add(form);
                    seen.Add(form.Text + "|" + string.Join("|", Texts(form)));
                    if (answer != null)
                        answer(form);
                    if (!form.IsDisposed && form.Visible)
                    {
                        form.DialogResult = result;
                        form.Close();
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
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
    public abstract class FreshDatabase : IDisposable
    {
        protected FreshDatabase()
        {
            DataManager.Instance = null;
            File.Delete(FileHelpers.GetAbsolutePath("WorkData.db"));
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
        }
    }
}
