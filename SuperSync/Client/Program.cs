using System;
using System.Windows.Forms;

namespace SuperSync
{
    static class Program
    {
        // 2 asks the caller to start the client again (after an update).
        public static int returnCode = 0;

        /// <summary>
        /// Arguments groups=A|B, folders=X|Y or all run those folder pairs once the window is shown.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // As on .NET Framework, an error in a handler is shown and the window goes on.
            Application.ThreadException += delegate (object sender, System.Threading.ThreadExceptionEventArgs e)
            {
                MessageBox.Show(e.Exception.Message, "ERROR!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            };
            SuperSyncMain main = new SuperSyncMain();
            bool batch = false;
            foreach (string arg in args)
            {
                if (arg.StartsWith("groups=", StringComparison.OrdinalIgnoreCase))
                {
                    main.BatchGroups = arg.Substring(7);
                    batch = true;
                }
                else if (arg.StartsWith("folders=", StringComparison.OrdinalIgnoreCase))
                {
                    main.BatchFolders = arg.Substring(8);
                    batch = true;
                }
                else if (arg.Equals("all", StringComparison.OrdinalIgnoreCase))
                {
                    batch = true;
                }
            }
            if (batch)
            {
                main.Shown += delegate { main.BeginInvoke(new MethodInvoker(main.RunBatch)); };
            }
            Application.Run(main);
            return returnCode;
        }
    }
}
