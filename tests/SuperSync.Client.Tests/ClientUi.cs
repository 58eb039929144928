using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SuperSync.Client.Tests
{
    // The few window helpers of tests/SuperSync.Tests/Ui.cs that these tests use.
    static class Ui
    {
        static Exception Error;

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

        // Waits on another thread for a visible window with this title, then acts on it on its thread.
        public static void When(string title, Action<Form> act)
        {
            Thread watcher = new Thread(() =>
            {
                DateTime until = DateTime.Now.AddSeconds(60);
                while (DateTime.Now < until)
                {
                    Form form = Find(title);
                    if (form != null)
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

        public static void Click(Control parent, string text)
        {
            All(parent).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        public static IEnumerable<Control> All(Control parent)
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

        // Pumps messages until the condition holds or the time is up.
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
