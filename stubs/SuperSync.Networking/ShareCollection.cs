// Stands in for the Windows share lookup (ShareCollection.PathToUnc): no local folder is shared on this machine, so a
// path maps to its full path.
using System.IO;

namespace SuperSync.Networking
{
    public static class ShareCollection
    {
        public static string PathToUnc(string path)
        {
            return Path.GetFullPath(path);
        }
    }
}
