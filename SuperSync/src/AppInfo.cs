using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;

namespace SuperSync
{
    /// <summary>
    /// Product-wide names and addresses. The file names begin with a directory separator because
    /// callers append them to Application.LocalUserAppDataPath.
    /// </summary>
    public static class AppInfo
    {
        public static readonly string ConfigFile = Path.DirectorySeparatorChar + "SuperSyncSettings.xml";

        public static readonly string SubscriptionFile = Path.DirectorySeparatorChar + "SuperSync.subscription";

        /// <summary>
        /// The vendor's subscription database.
        /// </summary>
        public const string MainConnection = "Data Source=db.vendor.example;Initial Catalog=SuperSync;Integrated Security=True";

        /// <summary>
        /// The vendor's web site, which also serves the mailer and the latest version number.
        /// </summary>
        public const string Domain = "http://vendor.example";

        public const string SuperEmail = "support@vendor.example";

        /// <summary>
        /// Asks the vendor site for the latest version and offers the download when it is newer
        /// than the running assembly.
        /// </summary>
        public static void VersionCheck()
        {
            try
            {
                string strLatest = new WebClient().DownloadString(Domain + "/SuperSync/Version").Trim();
                Version runningVersion = Assembly.GetExecutingAssembly().GetName().Version;
                if (new Version(strLatest) > runningVersion)
                {
                    if (MessageBox.Show("SuperSync " + strLatest + " is available. You are running " + runningVersion + "." + Environment.NewLine + "Download the new version now?", "SuperSync Update", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        System.Diagnostics.Process.Start(Domain + "/SuperSync/Download");
                    }
                }
            }
            catch (Exception)
            {
                // No answer from the site leaves the running version in use.
            }
        }
    }
}
