/*
 * These tests drive the SuperSync client end to end against a real server. A class fixture starts
 * SuperSyncServer.exe under mono on a free loopback port. Each test writes its folder pairs to the
 * shared config file, opens the main window and calls its handlers and fields by name through the
 * Ui helper, handing expected dialogs to Ui.When with their title and a callback that answers
 * them. Sync reads the proposed actions from the grid, Accept carries them out and waits for the
 * worker thread, and Batch does the same for category or all-pair runs. Other tests call
 * ExecuteSyncActions directly, run the client as its own process, or serve update manifests from
 * an HttpListener.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using SuperSync.ClientConfiguration;
using SuperSync.Tests;
using SuperSyncServerInterface;
using Xunit;

namespace SuperSync.Client.Tests
{
    // SuperSyncServer.exe on 127.0.0.1, as a process of its own.
    public class ServerProcess : IDisposable
    {
        public readonly int Port = FreePort();
        readonly Process _server;

        /// <summary>
        /// Binding port 0 makes the system assign an unused loopback port; the number is read back
        /// and the listener released. Besides the server's port, the tests use such a number for a
        /// server that does not answer and for the update listener.
        /// </summary>
        public static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public ServerProcess()
        {
            // The port is the server's only argument, and it is passed after the quoted executable
            // path so a path with spaces stays one argument.
            _server = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SuperSyncServer.exe") + "\" " + Port) { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the server prints its first line, so no test connects before then; the
            // text itself is ignored.
            _server.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            // xUnit disposes the fixture once, after every test of the class, so one server serves
            // them all.
            _server.Kill();
        }
    }

    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own temporary root and its
    /// own main window. The config file path is shared by all tests, so it is deleted before and
    /// after each one.
    /// </summary>
    public class ClientTests : IClassFixture<ServerProcess>, IDisposable
    {
        readonly int _port;
        /// <summary>
        /// A fresh "ssc" plus dashless GUID folder is created with the instance. Dispose deletes it
        /// with all its contents.
        /// </summary>
        readonly string _root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ssc" + Guid.NewGuid().ToString("N"))).FullName;
        SuperSyncMain _main;

        public ClientTests(ServerProcess server)
        {
            _port = server.Port;
            // The config file is deleted before the test, so only pairs written by Open, or by the
            // test itself, exist.
            File.Delete(SuperSyncConfig.ConfigFile);
        }

        public void Dispose()
        {
            if (_main != null && !_main.IsDisposed)
            {
                _main.Dispose();
            }
            File.Delete(SuperSyncConfig.ConfigFile);
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// Creates _root/name and writes each relative path as a file whose text is that path,
        /// creating parent folders first. For example, Dir("L", "sub/b.txt") gives L/sub/b.txt
        /// containing "sub/b.txt". Calling it again on an existing name only adds files, which
        /// later steps rely on when they add gone.txt to L and back.txt to R1.
        /// </summary>
        string Dir(string name, params string[] files)
        {
            string dir = Directory.CreateDirectory(Path.Combine(_root, name)).FullName;
            foreach (string f in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, f)));
                File.WriteAllText(Path.Combine(dir, f), f);
            }
            return dir;
        }

        /// <summary>
        /// Lists every file and folder below dir as sorted relative paths; the +1 drops the
        /// separator. Folders appear as entries of their own, so L holding sub/b.txt gives "sub"
        /// and "sub/b.txt".
        /// </summary>
        static string[] Files(string dir)
        {
            return Directory.GetFileSystemEntries(dir, "*", SearchOption.AllDirectories).Select(f => f.Substring(dir.Length + 1)).OrderBy(f => f).ToArray();
        }

        /// <summary>
        /// A port of 0 means the fixture's server. Any other port points the pair at that port,
        /// such as a FreePort number where nothing listens.
        /// </summary>
        SuperSyncFolderPair Pair(string name, string category, string left, string right, int port = 0)
        {
            return new SuperSyncFolderPair { Name = name, Category = category, LeftFolder = left, RightFolder = right, Server = "127.0.0.1", Port = port == 0 ? _port : port };
        }

        /// <summary>
        /// The pairs are serialized before the window is created, so the new window starts with
        /// them. Only the last window opened is kept in _main for F and Dispose.
        /// </summary>
        SuperSyncMain Open(params SuperSyncFolderPair[] pairs)
        {
            SuperSyncConfig config = new SuperSyncConfig();
            foreach (SuperSyncFolderPair p in pairs)
            {
                config.Add(p);
            }
            config.Serialize();
            _main = new SuperSyncMain();
            _main.Show();
            Ui.Until(() => _main.Visible);
            return _main;
        }

        /// <summary>
        /// Reads the main window's field of that name, which gives the tests its controls, threads
        /// and helper objects.
        /// </summary>
        T F<T>(string name)
        {
            return Ui.Field<T>(_main, name);
        }

        /// <summary>
        /// Joins each top-level node's text with its children's texts in brackets, such as
        /// "Work(Docs,Mail) Home(Photos)". An empty tree gives "".
        /// </summary>
        string Tree()
        {
            return string.Join(" ", F<TreeView>("tvFolders").Nodes.Cast<TreeNode>().Select(c => c.Text + "(" + string.Join(",", c.Nodes.Cast<TreeNode>().Select(n => n.Text)) + ")"));
        }

        /// <summary>
        /// Find matches node keys at every depth, and [0] throws when no node has that key.
        /// </summary>
        void Select(string node)
        {
            TreeView tv = F<TreeView>("tvFolders");
            tv.SelectedNode = tv.Nodes.Find(node, true)[0];
        }

        string Status
        {
            get { return F<ToolStripStatusLabel>("lblStatus").Text; }
        }

        // Synchronize; the proposed actions as "CR a.txt" ...
        string Sync()
        {
            Ui.Call(_main, "toolStripBtnSync_Click", _main, EventArgs.Empty);
            // Each row gives the first two characters of its column 1 action text and its column 2
            // path, which yields the CR, CL, DR and DL codes the tests compare. An empty grid
            // gives "".
            return string.Join(" ", F<DataGridView>("gridActionList").Rows.Cast<DataGridViewRow>().Select(r => ((string)r.Cells[1].Value ?? "-").Substring(0, 2) + " " + r.Cells[2].Value));
        }

        void Uncheck(string file)
        {
            // Column 0 is the row's check box; clearing it leaves that action out of the next
            // Accept. First throws if no row has that path.
            F<DataGridView>("gridActionList").Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[2].Value == file).Cells[0].Value = false;
        }

        void Accept()
        {
            Ui.Call(_main, "btnAcceptChanges_Click", _main, EventArgs.Empty);
            // The handler works on _workerThread, so the test waits for that thread to end and the
            // toolbar to come back before it looks at any file.
            Assert.True(Ui.Until(() => !F<Thread>("_workerThread").IsAlive && F<ToolStrip>("toolStrip1").Enabled));
        }

        void Batch(string menu)
        {
            // A batch run first asks for confirmation in a WARNING! window, which is answered Yes.
            Ui.When("WARNING!", w => Ui.Click(w, "Yes"));
            Ui.Call(_main, menu, _main, EventArgs.Empty);
            // The pause gives the batch thread time to start; without it, the wait below could
            // find no thread alive and return before the run begins.
            Thread.Sleep(1000);
            Assert.True(Ui.Until(() => (F<Thread>("_batchThread") == null || !F<Thread>("_batchThread").IsAlive) && !F<Thread>("_workerThread").IsAlive));
            Ui.Check();
        }

        [Fact]
        public void StartListsTheSavedPairsUnderTheirCategories()
        {
            Open(Pair("Docs", "Work", "/l1", "/r1"), Pair("Photos", "Home", "/l2", "/r2"), Pair("Mail", "Work", "/l3", "/r3"));
            // Categories appear in the order of their first pair, so Mail joins Work even though
            // it was added after Home.
            Assert.Equal("Work(Docs,Mail) Home(Photos)", Tree());
        }

        [Fact]
        public void NewEditAndDeletePairsAreSavedAndAnEmptyNameIsRefused()
        {
            string left = Dir("L", "a.txt"), right = Dir("R"), moved = Dir("L2"), right2 = Dir("R2");
            Open();
            string refused = null;
            Ui.When("Super Sync Folder Pair", n =>
            {
                // The left folder is given with a trailing slash, yet the saved LeftFolder checked
                // below equals the folder without it.
                Ui.Field<TextBox>(n, "txtLeftFolder").Text = left + "/";
                Ui.Field<TextBox>(n, "txtServer").Text = "127.0.0.1";
                Ui.Field<NumericUpDown>(n, "numPort").Value = _port;
                Ui.Field<TextBox>(n, "txtRightFolder").Text = right;
                // This is registered before the first OK, which is pressed with no name yet and
                // must be refused with this message. The name is then filled in and OK pressed
                // again.
                Ui.When("Invalid Folder Pair", m => { refused = Ui.Field<string>(m, "msgbox_text"); Ui.Click(m, "OK"); });
                Ui.Click(n, "OK");
                Ui.Field<TextBox>(n, "txtName").Text = "Docs";
                Ui.Click(n, "OK");
            });
            F<ToolStripButton>("toolStripBtnNewFolder").PerformClick();
            Ui.Check();
            Assert.Equal("Please enter a name.", refused);
            // No category was typed, so the pair is listed under General.
            Assert.Equal("General(Docs)", Tree());
            Assert.Equal(left, new SuperSyncConfig().Folders["Docs"].LeftFolder);

            Select("Docs");
            // The new pair's only file exists on the left alone, so the one proposed action copies
            // it to the right.
            Assert.Equal("CR a.txt", Sync());
            Accept();
            // a new left folder takes the history along: nothing to do for the same files
            File.Copy(Path.Combine(left, "a.txt"), Path.Combine(moved, "a.txt"));
            // The left folder moves to one holding a copy of a.txt, and the category becomes Home.
            Ui.When("Super Sync Folder Pair", n => { Ui.Field<TextBox>(n, "txtLeftFolder").Text = moved; Ui.Field<TextBox>(n, "txtCategory").Text = "Home"; Ui.Click(n, "OK"); });
            Ui.Call(_main, "editToolStripMenuItem_Click", _main, EventArgs.Empty);
            Ui.Check();
            Assert.Equal(moved, new SuperSyncConfig().Folders["Docs"].LeftFolder);
            Assert.Equal("Home(Docs)", Tree());
            Select("Docs");
            // Because the history followed the pair, the copied a.txt matches it and no action is
            // proposed.
            Assert.Equal("", Sync());
            Assert.Equal("Nothing to do. Folders are synchronized.", Status);

            // another server folder: the history in the old one is removed
            Ui.When("Super Sync Folder Pair", n => { Ui.Field<TextBox>(n, "txtRightFolder").Text = right2; Ui.Click(n, "OK"); });
            // A double-click on the selected node opens the same pair dialog as the Edit menu.
            Ui.Call(_main, "tvFolders_NodeMouseDoubleClick", _main, new TreeNodeMouseClickEventArgs(F<TreeView>("tvFolders").SelectedNode, MouseButtons.Left, 2, 0, 0));
            Ui.Check();
            Assert.Equal(right2, new SuperSyncConfig().Folders["Docs"].RightFolder);
            // The old right folder keeps a.txt and nothing else, so no history file is left there.
            Assert.Equal(new[] { "a.txt" }, Files(right));

            Select("Docs");
            Ui.When("Confirm Delete", m => Ui.Click(m, "Yes"));
            // The Delete key on the tree asks Confirm Delete first; Yes removes the pair from both
            // the tree and the config.
            Ui.Call(_main, "tvFolders_KeyUp", F<TreeView>("tvFolders"), new KeyEventArgs(Keys.Delete));
            Ui.Check();
            Assert.Equal("", Tree());
            Assert.Empty(new SuperSyncConfig().Folders);
        }

        [Fact]
        public void SynchronizeCarriesOutTheCheckedActionsAndReportsFailures()
        {
            string left = Dir("L", "a.txt", "sub/b.txt", "sub/deep/c.txt"), right = Dir("R", "r.txt");
            Open(Pair("Docs", "Work", left, right));
            Select("Docs");
            // The actions come in path order, with r.txt between a.txt and sub because it exists
            // on the right only. Each folder has its own CR before its contents.
            Assert.Equal("CR a.txt CL r.txt CR sub CR sub/b.txt CR sub/deep CR sub/deep/c.txt", Sync());
            Uncheck("r.txt");
            Accept();
            // r.txt was unchecked, so it is still missing on the left.
            Assert.Equal(new[] { "a.txt", "sub", "sub/b.txt", "sub/deep", "sub/deep/c.txt" }, Files(left));
            // A copied file keeps its last write time.
            Assert.Equal(File.GetLastWriteTimeUtc(Path.Combine(left, "sub/b.txt")), File.GetLastWriteTimeUtc(Path.Combine(right, "sub/b.txt")));
            // The unchecked action is proposed again on the next run.
            Assert.Equal("CL r.txt", Sync());
            Accept();
            Assert.Equal("", Sync());
            Assert.Equal("Nothing to do. Folders are synchronized.", Status);

            // deletions on either side are carried to the other; the folders stay in step
            File.Delete(Path.Combine(left, "sub/deep/c.txt"));
            Directory.Delete(Path.Combine(left, "sub/deep"));
            File.Delete(Path.Combine(right, "a.txt"));
            // The pause lets the rewritten r.txt get a later write time than the one recorded, so
            // it is copied left (CL) rather than seen as unchanged.
            Thread.Sleep(20);
            File.WriteAllText(Path.Combine(right, "r.txt"), "newer on the right");
            // The left-side deletions become DR entries, and a.txt deleted on the right becomes
            // DL. Sub is proposed again as CR, after its deep subfolder was removed.
            Assert.Equal("DL a.txt CL r.txt CR sub DR sub/deep DR sub/deep/c.txt", Sync());
            Accept();
            Assert.Equal(new[] { "r.txt", "sub", "sub/b.txt" }, Files(left));
            // The right folder also holds history entries ending in .supersync, which have no
            // counterpart on the left.
            Assert.Equal(Files(left), Files(right).Where(f => !f.EndsWith(".supersync")));
            Assert.Equal("newer on the right", File.ReadAllText(Path.Combine(left, "r.txt")));
            Assert.Equal("", Sync());

            // a failing entry ends in the errors window; the rest is done
            Dir("L", "gone.txt", "kept.txt");
            Assert.Equal("CR gone.txt CR kept.txt", Sync());
            // Gone.txt is removed after it was proposed, so copying it fails during Accept while
            // kept.txt is still copied.
            File.Delete(Path.Combine(left, "gone.txt"));
            Accept();
            // The errors window opens on its own after the run, so the test waits for it to
            // appear.
            Assert.True(Ui.Until(() => Ui.Find("Sync Errors") != null));
            Form errors = Ui.Find("Sync Errors");
            // The report starts with the entry's path, then the message of the missing-file error
            // on the next line.
            Assert.StartsWith("File: gone.txt" + Environment.NewLine + "Error: Could not find file", ((MessageBoard)errors).MessageBoxTextBoard.Text);
            errors.Close();
            Assert.True(File.Exists(Path.Combine(right, "kept.txt")));
            // Gone.txt no longer exists on the left and kept.txt was copied, so nothing is left to
            // do.
            Assert.Equal("", Sync());
        }

        [Fact]
        public void CancelStopsTheRunBeforeTheNextEntryAndTheNextRunCarriesOutItsEntries()
        {
            string left = Dir("L", "a.txt", "b.txt", "c.txt"), right = Dir("R");
            Open(Pair("Docs", "Work", left, right));
            SuperSyncClientHelper helper = F<SuperSyncClientHelper>("_clientHelper");
            // The copy callback holds the first file until StopSync is set, for up to 30 seconds.
            // This makes the Cancel and its confirmation land while a.txt is in progress.
            SuperSyncClientHelper.FileCopyUpdateHandler waitForCancel = delegate { Assert.True(SpinWait.SpinUntil(() => helper.StopSync, 30000)); };
            helper.FileCopyUpdateEvent += waitForCancel;
            Ui.When("Sync Progress", p => Ui.Click(p, "Cancel"));
            Ui.When("Cancel confirmation", m => Ui.Click(m, "Yes"));
            Select("Docs");
            Assert.Equal("CR a.txt CR b.txt CR c.txt", Sync());
            Accept();
            Ui.Check();
            // Only the file in progress when Cancel came was copied, and the action grid is
            // emptied.
            Assert.Equal(new[] { "a.txt" }, Files(right));
            Assert.Equal(0, F<DataGridView>("gridActionList").Rows.Count);

            helper.FileCopyUpdateEvent -= waitForCancel;
            // Once the handler is removed, the entries the cancelled run skipped are proposed and
            // carried out normally.
            Assert.Equal("CR b.txt CR c.txt", Sync());
            Accept();
            Assert.Equal(new[] { "a.txt", "b.txt", "c.txt" }, Files(right).Where(f => f.EndsWith(".txt")));
        }

        [Fact]
        public void ACategoryAndAllPairsSyncWithoutPromptsPerPair()
        {
            string l1 = Dir("L1", "1.txt"), l2 = Dir("L2", "2.txt"), l3 = Dir("L3", "3.txt");
            string r1 = Dir("R1"), r2 = Dir("R2"), r3 = Dir("R3");
            // P15's server does not answer: its error is shown once, before the next pair
            Open(Pair("P1", "C", l1, r1), Pair("P15", "C", l1, r1, ServerProcess.FreePort()), Pair("P2", "C", l2, r2), Pair("P3", "D", l3, r3));
            int shown = 0;
            bool counting = true;
            Action<Form> close = null;
            // Each errors window must name P15. After closing it, the handler registers itself
            // again for a later window other than the one just closed, while counting is true, so
            // each new window adds one to shown.
            close = e =>
            {
                shown++;
                Assert.Contains("ERROR while processing P15", ((MessageBoard)e).MessageBoxTextBoard.Text);
                e.Close();
                Ui.When("Sync Errors", close, 60, w => counting && w != e);
            };
            Ui.When("Sync Errors", close);
            // Selecting category C runs P1, P15 and P2 but not P3, which is under D.
            Select("C");
            Batch("toolStripBtnSync_Click");
            // P15's failure gives a single errors window, and P2 after it still syncs.
            Assert.Equal(1, shown);
            Assert.Equal(new[] { "1.txt" }, Files(r1).Where(f => f.EndsWith(".txt")));
            Assert.Equal(new[] { "2.txt" }, Files(r2).Where(f => f.EndsWith(".txt")));
            Assert.Empty(Files(r3));

            Dir("R1", "back.txt");
            // This button runs every pair. Back.txt, added on R1, reaches L1, P3 now syncs, and
            // P15 fails once more.
            Batch("toolStripButton1_Click");
            counting = false;
            Assert.Equal(2, shown);
            Assert.Equal(new[] { "1.txt", "back.txt" }, Files(l1));
            Assert.Equal(new[] { "3.txt" }, Files(r3).Where(f => f.EndsWith(".txt")));
            // Once the batch is over, the window title no longer contains BATCH.
            Assert.DoesNotContain("BATCH", _main.Text);
        }

        [Fact]
        public void CommandLineRunsTheNamedGroupsOrFoldersOrAll()
        {
            string home = Dir("home"), l1 = Dir("L1"), l2 = Dir("L2"), r1 = Dir("R1"), r2 = Dir("R2");
            // The config is written under home, which the child process gets as XDG_DATA_HOME, so
            // the client reads these two pairs.
            string config = Path.Combine(Directory.CreateDirectory(Path.Combine(home, "SuperSync/SuperSync/1.0.0")).FullName, "SuperSyncFolders.xml");
            using (FileStream fs = File.Create(config))
            {
                new XmlSerializer(typeof(List<SuperSyncFolderPair>)).Serialize(fs, new List<SuperSyncFolderPair> { Pair("P1", "G1", l1, r1), Pair("P2", "G2", l2, r2) });
            }
            // each run: its argument and which pairs it syncs
            foreach (string[] run in new[] { new[] { "groups=G1", "P1" }, new[] { "folders=X|P2", "P2" }, new[] { "all", "P1 P2" } })
            {
                // The first three characters of the argument name a file fresh to this run:
                // gro.txt, fol.txt and all.txt.
                string file = run[0].Substring(0, 3) + ".txt";
                Dir("L1", file);
                Dir("L2", file);
                ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(SuperSyncMain).Assembly.Location + "\" " + run[0]) { UseShellExecute = false };
                start.EnvironmentVariables["XDG_DATA_HOME"] = home;
                using (Process client = Process.Start(start))
                {
                    try
                    {
                        // These are the right folders that must receive the file; a single pair
                        // repeats its folder. For example, "P1" gives {r1, r1} and "P1 P2" gives
                        // {r1, r2}.
                        string[] synced = { run[1].Contains("P1") ? r1 : r2, run[1].Contains("P2") ? r2 : r1 };
                        Assert.True(SpinWait.SpinUntil(() => synced.All(r => File.Exists(Path.Combine(r, file))), 60000));
                        // After the expected copies arrive, the test waits two more seconds, so a
                        // pair that should not sync has had time to do so before the checks below.
                        Thread.Sleep(2000);
                        Assert.Equal(run[1].Contains("P1"), File.Exists(Path.Combine(r1, file)));
                        Assert.Equal(run[1].Contains("P2"), File.Exists(Path.Combine(r2, file)));
                    }
                    finally
                    {
                        // The client is killed whether or not the checks pass.
                        client.Kill();
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when GetContext throws HttpListenerException, as it does once web.Stop is
        /// called, which ends the serving thread's loop.
        /// </summary>
        static HttpListenerContext Next(HttpListener web)
        {
            try
            {
                return web.GetContext();
            }
            catch (HttpListenerException)
            {
                return null;
            }
        }

        [Fact]
        public void CheckForUpdatesFindsAndDownloadsANewerVersionOnly()
        {
            // The manifest starts with the client's own version, so the first check must find
            // nothing to update.
            string version = typeof(SuperSyncMain).Assembly.GetName().Version.ToString();
            ManualResetEvent infoAnswered = new ManualResetEvent(false);
            HttpListener web = new HttpListener();
            string url = "http://127.0.0.1:" + ServerProcess.FreePort() + "/";
            web.Prefixes.Add(url);
            web.Start();
            new Thread(() =>
            {
                HttpListenerContext c;
                while ((c = Next(web)) != null)
                {
                    // File requests wait, for at most 30 seconds, until the Info message has been
                    // answered, so the download cannot finish before that answer.
                    if (c.Request.Url.AbsolutePath != "/update.xml")
                    {
                        infoAnswered.WaitOne(30000);
                    }
                    // Version is read on every request, so changing it below changes the manifests
                    // served from then on.
                    byte[] body = Encoding.UTF8.GetBytes(c.Request.Url.AbsolutePath == "/update.xml" ? "<update version=\"" + version + "\"><file url=\"SuperSyncClient.exe\" /></update>" : "new client");
                    c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
            string downloaded = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "9.9.9.9");
            try
            {
                Open();
                F<Microsoft.Samples.AppUpdater.AppUpdater>("superSyncUpdater").UpdateUrl = url + "update.xml";
                ToolStripMenuItem check = F<ToolStripMenuItem>("checkForUpdatesToolStripMenuItem");
                check.PerformClick();
                // The condition never holds, so this only waits out the timeout before checking
                // that no message appeared.
                Ui.Until(() => false, 2);
                Assert.Null(Ui.Find("Info"));
                Assert.Null(Ui.Find("ERROR!"));

                version = "9.9.9.9";
                Ui.When("Info", m => { Ui.Click(m, "OK"); infoAnswered.Set(); });
                Ui.When("SuperSync Update Complete", m => Ui.Click(m, "Yes"));
                check.PerformClick();
                // Answering Yes to the update-complete question closes or hides the main window.
                Assert.True(Ui.Until(() => _main.IsDisposed || !_main.Visible));
                Ui.Check();
                Assert.Equal("new client", File.ReadAllText(Path.Combine(downloaded, "SuperSyncClient.exe")));
                // SuperSync.Program.returnCode is read by reflection and must be 2 after the
                // update was accepted.
                Assert.Equal(2, typeof(SuperSyncMain).Assembly.GetType("SuperSync.Program").GetField("returnCode").GetValue(null));
            }
            finally
            {
                // Stopping the listener makes Next return null, which ends the serving thread.
                web.Stop();
                if (Directory.Exists(downloaded))
                {
                    Directory.Delete(downloaded, true);
                }
            }
        }

        [Fact]
        public void AboutShowsTheVersionAndTheFolderPanelCollapsesAndExpands()
        {
            Open();
            string texts = null;
            Ui.When("About SuperSync", a => { texts = string.Join("|", Ui.All(a).OfType<Label>().Select(l => l.Text)); Ui.Click(a, "OK"); });
            F<ToolStripMenuItem>("aboutSuperSyncToolStripMenuItem").PerformClick();
            Ui.Check();
            // The About labels are joined with "|", and they must be exactly the name and the
            // assembly version.
            Assert.Equal("SuperSync|Version " + typeof(AboutSuperSync).Assembly.GetName().Version, texts);

            SplitContainer split = F<SplitContainer>("kryptonSplitContainerVertical");
            int width = split.SplitterDistance;
            Button arrow = F<Button>("buttonSpecLeftRight");
            arrow.PerformClick();
            // The first click collapses the splitter to 38 and fixes it. The second click restores
            // the earlier distance and frees it again.
            Assert.Equal(38, split.SplitterDistance);
            Assert.True(split.IsSplitterFixed);
            arrow.PerformClick();
            Assert.Equal(width, split.SplitterDistance);
            Assert.False(split.IsSplitterFixed);
        }

        [Fact]
        public void AServerThatDoesNotAnswerGivesTheErrorAndTheWindowStaysUsable()
        {
            string old = Dir("B/20000101000000");
            SuperSyncFolderPair backed = Pair("Backed", "Work", Dir("L2", "b.txt"), Dir("R2"));
            backed.BackupDeleted = true;
            backed.BackupFolder = Path.GetDirectoryName(old);
            // Docs points at a port where nothing listens, so its sync fails with Connection
            // refused.
            Open(Pair("Docs", "Work", Dir("L", "a.txt"), Dir("R"), ServerProcess.FreePort()), backed);
            Select("Docs");
            string message = null;
            Ui.When("ERROR!", m => { message = Ui.Field<string>(m, "msgbox_text"); Ui.Click(m, "OK"); });
            Assert.Equal("", Sync());
            Ui.Check();
            Assert.StartsWith("Connection refused", message);
            Assert.Equal("ERROR!", Status);
            // After the error, the toolbar, the tree and the menu are usable again.
            Assert.True(F<ToolStrip>("toolStrip1").Enabled && F<TreeView>("tvFolders").Enabled && F<MenuStrip>("menuStrip1").Enabled);

            // a run that fails as a whole: an old backup cannot be removed
            Select("Backed");
            Assert.Equal("CR b.txt", Sync());
            message = null;
            Ui.When("ERROR!", m => { message = Ui.Field<string>(m, "msgbox_text"); Ui.Click(m, "OK"); });
            // Chattr +i makes the old backup folder immutable, so removing it fails and the whole
            // run fails. The -i in finally lets Dispose delete _root afterwards.
            Chattr("+i", old);
            try
            {
                Accept();
            }
            finally
            {
                Chattr("-i", old);
            }
            Ui.Check();
            Assert.NotNull(message);
            // The progress dialog is hidden again after the failed run.
            Assert.False(F<Form>("_progressDialog").Visible);
        }

        [Fact]
        public void ExecuteSyncActionsBacksUpDeletionsKeepsFailedAndSkippedEntriesOutOfTheHistoryAndKeepsAFolderWithContent()
        {
            string left = Dir("L", "keep/x.txt", "skip.txt"), right = Dir("R", "old.txt", "keep/x.txt"), backup = Dir("B");
            Directory.CreateDirectory(Path.Combine(backup, "20000101000000"));
            // One backup folder has an old timestamp name and one was made a day ago; only the old
            // one must be removed.
            Directory.CreateDirectory(Path.Combine(backup, DateTime.Now.AddDays(-1).ToString("yyyyMMddHHmmss")));
            SortedList<string, SuperFileSystemInfo> changes = new SortedList<string, SuperFileSystemInfo>();
            foreach (string[] e in new[] { new[] { "keep", "DeleteRight" }, new[] { "keep/x.txt", "None" }, new[] { "missing.txt", "CopyToRight" }, new[] { "old.txt", "DeleteRight" }, new[] { "skip.txt", "None" } })
            {
                // The keys use the platform separator, while FullName keeps "/".
                changes.Add(e[0].Replace('/', Path.DirectorySeparatorChar), new SuperFileSystemInfo { FullName = e[0], Action = (FileActions)Enum.Parse(typeof(FileActions), e[1]), Length = 1 });
            }
            SuperSyncClientHelper helper = new SuperSyncClientHelper();
            List<int> reports = new List<int>();
            helper.FileCopyUpdateEvent += (copied, file, action, bytes, length) => reports.Add(copied);
            Dictionary<string, string> newMD5s = new Dictionary<string, string>();
            SortedList<string, Exception> errors = helper.ExecuteSyncActions(changes, left, right, true, backup, 2, ref newMD5s);

            Assert.Equal(new[] { 1, 2, 2, 3, 4, 5 }, reports);
            // Keep is a DeleteRight on a folder that still holds x.txt, and missing.txt has no
            // source on the left, so these two entries fail while the rest go ahead.
            Assert.Equal(new[] { "keep", "missing.txt" }, errors.Keys);
            Assert.Equal(new[] { "keep", "keep/x.txt", "missing.txt", "skip.txt" }, newMD5s.Keys.OrderBy(k => k));
            // The skipped entry is recorded with its full left path.
            Assert.Equal(Path.Combine(left, "skip.txt"), newMD5s["skip.txt"]);
            // Old.txt is gone from the right, while keep stays because it still has content.
            Assert.Equal(new[] { "keep", "keep/x.txt" }, Files(right));
            string[] kept = Files(backup);
            Assert.Equal(4, kept.Length);
            // The backed-up old.txt still holds the text Dir wrote into it.
            Assert.Equal("old.txt", File.ReadAllText(Path.Combine(backup, kept.Single(f => f.EndsWith("old.txt")))));
            Assert.DoesNotContain("20000101000000", kept);
        }

        static void Chattr(string flag, string path)
        {
            using (Process p = Process.Start(new ProcessStartInfo("chattr", flag + " \"" + path + "\"") { UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
        }

        [Fact]
        public void ExecuteSyncActionsReportsAFileByChunksAndReturnsAFolderWhoseTimeCannotBeSet()
        {
            string left = Dir("L", "sub/n.txt"), right = Dir("R"), rightSub = Dir("R/sub");
            // The file is 2,500,000 bytes of a repeating 0 to 255 pattern, so it is large enough
            // to be copied in chunks and a byte comparison shows any misplaced chunk.
            File.WriteAllBytes(Path.Combine(left, "big.bin"), Enumerable.Range(0, 2500000).Select(b => (byte)b).ToArray());
            Directory.SetLastWriteTimeUtc(Path.Combine(left, "sub"), new DateTime(2000, 1, 1));
            SortedList<string, SuperFileSystemInfo> changes = new SortedList<string, SuperFileSystemInfo>();
            foreach (string e in new[] { "big.bin", "sub", "sub/n.txt" })
            {
                changes.Add(e.Replace('/', Path.DirectorySeparatorChar), new SuperFileSystemInfo { FullName = e, Action = FileActions.CopyToRight, Length = 2500000 });
            }
            SuperSyncClientHelper helper = new SuperSyncClientHelper();
            List<string> reports = new List<string>();
            long bigBytes = 0;
            helper.FileCopyUpdateEvent += (copied, file, action, bytes, length) =>
            {
                reports.Add(copied + " " + file);
                bigBytes += file == "big.bin" ? bytes : 0;
            };
            Dictionary<string, string> newMD5s = new Dictionary<string, string>();
            // R/sub is made immutable, so its write time cannot be set and nothing can be created
            // in it.
            Chattr("+i", rightSub);
            SortedList<string, Exception> errors;
            try
            {
                // This call makes no backup.
                errors = helper.ExecuteSyncActions(changes, left, right, false, null, 0, ref newMD5s);
            }
            finally
            {
                Chattr("-i", rightSub);
            }

            // Big.bin is reported once per chunk with the count still 0, then once with 1 when it
            // is done. Sub and sub/n.txt follow.
            Assert.Equal(new[] { "0 big.bin", "0 big.bin", "0 big.bin", "0 big.bin", "1 big.bin", "2 sub", "2 sub/n.txt", "3 sub/n.txt" }, reports);
            // The byte counts reported for big.bin add up to its full length.
            Assert.Equal(2500000, bigBytes);
            Assert.Equal(File.ReadAllBytes(Path.Combine(left, "big.bin")), File.ReadAllBytes(Path.Combine(right, "big.bin")));
            // Both sub and sub/n.txt fail because R/sub is immutable.
            Assert.Equal(new[] { "sub", "sub/n.txt" }, errors.Keys);
            Assert.Equal(new[] { "sub", "sub/n.txt" }, newMD5s.Keys.OrderBy(k => k));
            Assert.Equal(Path.Combine(left, "sub"), newMD5s["sub"]);
        }
    }
}
