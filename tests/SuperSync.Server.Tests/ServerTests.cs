/*
 * Starts one sync server for the class on a free loopback port and calls it through the remoting
 * proxy the client uses, checking which file actions it returns for two folders. Each test builds
 * its folders under its own temporary root with Dir. It sends the left listing in the zipped,
 * sorted form List produces, and Changes turns the reply into a name-to-action map. The history
 * test saves, moves and deletes a history file so that deletions can be told apart from new files.
 * The rights test calls the core object in this process under a different principal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;
using System.Text;
using System.Threading;
using SuperSyncServerInterface;
using Xunit;

namespace SuperSync
{
    public class ServerTests : IDisposable
    {
        /// <summary>
        /// The static initializer runs Start once, so every test in the class talks to the same
        /// server on the same port.
        /// </summary>
        static readonly ISuperSync Server = Start();
        /// <summary>
        /// Every file Dir writes gets this fixed UTC stamp, so same-named files on both sides match
        /// in time as well as in size and content.
        /// </summary>
        static readonly DateTime T = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own root, and
        /// Dispose removes it afterwards.
        /// </summary>
        readonly string _root = Path.Combine(Path.GetTempPath(), "sst" + Guid.NewGuid().ToString("N"));

        static ISuperSync Start()
        {
            // Port 0 lets the OS pick an unused port; the listener is stopped right away so the
            // server can bind that port itself.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            // Makes the thread principal a Windows principal, which the rights test later swaps
            // for another identity.
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
            SuperSyncServerHelper.StartServer(port);
            // GetObject only builds a remoting proxy for this URL; the server is first contacted
            // on the first method call.
            return (ISuperSync)Activator.GetObject(typeof(ISuperSync), "tcp://127.0.0.1:" + port + "/SuperSync");
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// Each file's content is its own name, for example file "b" holds the text "b", so
        /// same-named files on two sides are equal in size.
        /// </summary>
        string Dir(string name, params string[] files)
        {
            string dir = Path.Combine(_root, name);
            Directory.CreateDirectory(dir);
            foreach (string f in files)
            {
                File.WriteAllText(Path.Combine(dir, f), f);
                File.SetLastWriteTimeUtc(Path.Combine(dir, f), T);
            }
            return dir;
        }

        static byte[] List(string left)
        {
            // Encodes the listing the way the client's request does: scan the folder, turn the
            // sorted list into bytes, then zip them.
            return ZipHelper.Zip(ZipHelper.SortedListToByteArray(FileHelper.RecurseDirGetSuperFiles(left)));
        }

        // the client's call and its reading of the reply (SuperSyncMain.toolStripBtnSync_Click)
        static Dictionary<string, FileActions> Changes(string left, string right)
        {
            byte[] ret = Server.GetSyncFileChanges(left, List(left), right);
            // A null reply passes through as null; the first test expects this when the right
            // folder does not exist.
            if (ret == null)
                return null;
            Dictionary<string, FileActions> changes = new Dictionary<string, FileActions>();
            // Dictionary.Add throws on a duplicate key, so a reply that lists one path twice fails
            // the test.
            foreach (KeyValuePair<string, SuperFileSystemInfo> e in ZipHelper.SortedListFromByteArray(ZipHelper.Unzip(ret)))
                changes.Add(e.Key, e.Value.Action);
            return changes;
        }

        /// <summary>
        /// Arguments alternate between name and action; for example ("a", CopyToRight) yields one
        /// entry.
        /// </summary>
        static Dictionary<string, FileActions> Expect(params object[] pairs)
        {
            Dictionary<string, FileActions> d = new Dictionary<string, FileActions>();
            for (int i = 0; i < pairs.Length; i += 2)
                d.Add((string)pairs[i], (FileActions)pairs[i + 1]);
            return d;
        }

        [Fact]
        public void NewAndNewerFilesAreCopiedToTheOtherSide()
        {
            string left = Dir("left", "a", "b", "c", "same"), right = Dir("right", "b", "c", "d", "same");
            File.SetLastWriteTimeUtc(Path.Combine(left, "b"), T.AddHours(1));
            File.SetLastWriteTimeUtc(Path.Combine(right, "c"), T.AddHours(1));
            // Traced: a is only on the left, so CopyToRight; b is an hour newer on the left, so
            // CopyToRight; c is newer on the right, so CopyToLeft; d is only on the right, so
            // CopyToLeft; "same" is identical on both sides and does not appear.
            Assert.Equal(Expect("a", FileActions.CopyToRight, "b", FileActions.CopyToRight, "c", FileActions.CopyToLeft, "d", FileActions.CopyToLeft), Changes(left, right));
            Assert.Null(Changes(left, Path.Combine(_root, "missing")));
        }

        [Fact]
        public void HistoryTurnsDeletionsIntoDeletesUntilItIsRemoved()
        {
            string left = Dir("left", "x", "y", "z", "w"), right = Dir("right", "x", "y", "z", "w");
            // The history records all four files as they were while both sides matched.
            Server.SaveHistoryFile(right, List(left), left);
            File.Delete(Path.Combine(left, "x"));
            File.Delete(Path.Combine(right, "y"));
            File.Delete(Path.Combine(left, "z"));
            File.Delete(Path.Combine(right, "z"));
            // x is gone only from the left, so it is deleted on the right; y is gone only from the
            // right, so it is deleted on the left; z is gone from both, so it needs None; w is
            // unchanged and absent.
            Dictionary<string, FileActions> deletes = Expect("x", FileActions.DeleteRight, "y", FileActions.DeleteLeft, "z", FileActions.None);
            Assert.Equal(deletes, Changes(left, right));

            string moved = Dir("moved-left", "y", "w");
            // Points the saved history at the new left folder (holding y and w), which must yield
            // the same actions as before.
            Server.UpdateHistoryFile(right, moved, left);
            Assert.Equal(deletes, Changes(moved, right));

            Server.DeleteHistoryFile(right);
            // Without history the lone copies count as new again: x exists only on the right and y
            // only on the left.
            Assert.Equal(Expect("x", FileActions.CopyToLeft, "y", FileActions.CopyToRight), Changes(left, right));
            // the legacy history file name is the standard CRC-32 of the user name
            Assert.Equal(0xCBF43926u, new Crc32().ComputeChecksum(Encoding.ASCII.GetBytes("123456789")));
        }

        [Fact]
        public void TheFoldersAreReadAndWrittenWithTheCallersRights()
        {
            string left = Dir("left", "a"), right = Dir("right", "a"), hidden = Dir("hidden", "a");
            // Mode 700 leaves the hidden folder open only to its owner, the account running the
            // tests.
            Process.Start(new ProcessStartInfo("chmod", "700 \"" + hidden + "\"") { UseShellExecute = false }).WaitForExit();
            // The core is created directly, without the proxy, so its calls run on this thread
            // under the principal set below; the true argument allows a non-public constructor.
            ISuperSync core = (ISuperSync)Activator.CreateInstance(typeof(SuperSync.Server.SuperSyncCore), true);
            // The current principal is kept here so the finally block can restore it for the rest
            // of the tests.
            IPrincipal server = Thread.CurrentPrincipal;
            Thread.CurrentPrincipal = new WindowsPrincipal(new WindowsIdentity("nobody"));
            try
            {
                Assert.Throws<UnauthorizedAccessException>(() => core.SaveHistoryFile(right, List(left), left));
                Assert.Throws<UnauthorizedAccessException>(() => core.GetSyncFileChanges(left, List(left), hidden));
            }
            finally
            {
                Thread.CurrentPrincipal = server;
            }
            // The refused save must leave no history file for nobody in the right folder.
            Assert.False(File.Exists(Path.Combine(right, "nobody.supersync")));
        }
    }
}
