using System;
using System.Windows.Forms;

namespace SuperSync
{
    static class Program
    {
        /// <summary>
        /// The splash hands over to the next form, and the app ends through the Application.Exit
        /// calls of the forms, so the loop runs without a main form.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            new SplashForm().Show();
            Application.Run();
        }
    }
}
