using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SuperSync.Tests
{
    /// <summary>
    /// Drives the app's windows from the test: finds a window the app opened (a dialog or a
    /// message box) and acts on it on its own thread.
    /// </summary>
    static class Ui
    {
        static Exception Error;

        /// <summary>
        /// Throws what failed inside a window's action, after the window was closed.
        /// </summary>
        public static void Check()
        {
            Exception error = Error;
            Error = null;
            if (error != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
        }

        public static void Call(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(owner, args);
        }

        /// <summary>
        /// Waits on another thread for a visible window whose title is given (and that is ready),
        /// then runs the action on that window's thread. Returns the thread so a test can wait for it.
        /// </summary>
        public static Thread When(string title, Action<Form> act, int seconds = 60, Func<Form, bool> ready = null)
        {
            Thread watcher = new Thread(() =>
            {
                DateTime until = DateTime.Now.AddSeconds(seconds);
                while (DateTime.Now < until)
                {
                    Form form = Find(title);
                    if (form != null && (ready == null || (bool)form.Invoke(ready, form)))
                    {
                        Thread.Sleep(300);
                        form.Invoke(new Action(() =>
                        {
                            try
                            {
                                act(form);
                            }
                            catch (Exception ex)
                            {
                                Error = ex;
                                form.Close();
                            }
                        }));
                        return;
                    }
                    Thread.Sleep(100);
                }
            });
            watcher.IsBackground = true;
            watcher.Start();
            return watcher;
        }

        public static Form Find(string title)
        {
            try
            {
                return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title && f.Visible && f.IsHandleCreated);
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>
        /// Clicks the button with the given text anywhere in the window, such as a message box's
        /// Yes or Retry.
        /// </summary>
        public static void Click(Control parent, string text)
        {
            Button button = All(parent).OfType<Button>().First(b => b.Text.Replace("&", "") == text);
            button.PerformClick();
        }

        public static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
        }

        /// <summary>
        /// Pumps messages until the condition holds or the time is up.
        /// </summary>
        public static bool Until(Func<bool> condition, int seconds = 60)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > until)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }
    }
}
