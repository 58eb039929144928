namespace SuperSync.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx: the placeholder images and the agreement text.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("SuperSync.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap Lightning_S { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Lightning_S"); } }

        internal static global::System.Drawing.Bitmap SourceButton { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SourceButton"); } }

        internal static global::System.Drawing.Bitmap TargetButton { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TargetButton"); } }

        internal static global::System.Drawing.Bitmap SyncButton { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SyncButton"); } }

        internal static global::System.Drawing.Bitmap DisabledSourceButton { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("DisabledSourceButton"); } }

        internal static global::System.Drawing.Bitmap DisabledTargetButton { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("DisabledTargetButton"); } }

        internal static global::System.Drawing.Bitmap DisabledSyncButton { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("DisabledSyncButton"); } }

        internal static string Agreement { get { return ResourceManager.GetString("Agreement"); } }
    }
}
