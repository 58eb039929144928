/*
 * Runs the main Krypton window for folder-pair synchronization. It lists the configured folder
 * pairs in a two-level tree, with categories at the top and pairs beneath them. For a selected
 * pair it sends the left folder's file list to the pair's server, shows the file actions the
 * server returns in a grid so the user can untick some, and runs the accepted actions on a worker
 * thread. Progress and error callbacks from that thread are marshalled back onto the UI thread,
 * where they drive the status bar and a shared progress dialog. Batch runs put tree nodes into
 * BatchQueue and chain them: StartBatch fetches and accepts one pair, and a monitor thread waits
 * for the worker to finish before starting the next index. Adding, editing and deleting pairs
 * saves the configuration and updates the tree through the folder-pair event, and on delete or
 * edit the pair's history file on the server is removed or updated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using Balloon.NET;
using ComponentFactory.Krypton.Toolkit;
using Microsoft.Samples.AppUpdater;
using SuperSyncServerInterface;


namespace SuperSync
{
    /// <summary>
    /// The main form. The UI thread and the worker and monitor threads share its fields, so every
    /// method that touches controls first checks InvokeRequired and re-invokes itself on the UI
    /// thread.
    /// </summary>
    public class SuperSyncMain : ComponentFactory.Krypton.Toolkit.KryptonForm
    {

        /// <summary>
        /// Holds the saved folder pairs. Every add, edit or delete below calls Serialize right
        /// after changing it, so the stored configuration stays in step with the tree.
        /// </summary>
        SuperSync.ClientConfiguration.SuperSyncConfig _config = new SuperSync.ClientConfiguration.SuperSyncConfig();

        private delegate void VoidHandler();

        /// <summary>
        /// Has the same signature as the client helper's FileCopyUpdateEvent, so the progress
        /// handler can re-invoke itself through Invoke with the same five arguments.
        /// </summary>
        private delegate void ProcessCopyUpdateEventCallback(int copiedFiles, string currentFile, FileActions action, long bytesCopied, long fileLength);
        /// <summary>
        /// Runs the accepted file actions and raises progress callbacks. Its StopSync flag is
        /// shared: cancel sets it, and the batch queue builders and BatchMonitor read it to stop
        /// early.
        /// </summary>
        SuperSyncClientHelper _clientHelper = new SuperSyncClientHelper();

        /// <summary>
        /// Left panel width saved when the panel collapses to its header strip, and restored when
        /// it expands again.
        /// </summary>
        private int _widthLeftRight = 0;
        /// <summary>
        /// Server-suggested actions for the selected pair. Its Count is the divisor for the
        /// progress percentage, and it is set to null after completion, after cancel and when a
        /// different pair is selected. The accept handler finds entries by the text in grid column
        /// 2, which DisplayChangedFiles fills with FullName, so that lookup needs the keys to match
        /// that text.
        /// </summary>
        private SortedList<string, SuperFileSystemInfo> _changedFiles = null;
        /// <summary>
        /// Captured when changes are accepted, so the worker thread reads the pair from here
        /// instead of from the tree view.
        /// </summary>
        private SuperSync.ClientConfiguration.SuperSyncFolderPair _selectedFolderPair = null;
        /// <summary>
        /// Thread running StartSyncCopy. BatchMonitor polls IsAlive on it to learn when one batch
        /// item has finished.
        /// </summary>
        private Thread _workerThread = null;
        /// <summary>
        /// When an update names a different file from this one, the per-file byte count and start
        /// time are reset.
        /// </summary>
        private string _lastCurrentFile = "";
        private delegate void SetTextCallback(string text);
        private string _lastStatusString = "";
        private Thread _batchThread = null;
        /// <summary>
        /// Set when changes are accepted. The elapsed time and the average transfer rate are both
        /// measured from it.
        /// </summary>
        private DateTime _startTime;
        private long _totalBytesCopied = 0;
        private float _averageTransferRate = 0;
        /// <summary>
        /// Bytes of the current file only, summed from progress deltas. It gives the per-file byte
        /// display and the per-file rate.
        /// </summary>
        private long _currentFileBytesCopied = 0;
        private DateTime _currentFileCopyDate;
        /// <summary>
        /// Backing field of Batch. While it is true, errors are collected in _batchErrors instead
        /// of shown in message boxes, and balloon help is suppressed.
        /// </summary>
        private bool _batch = false;
        /// <summary>
        /// Window title saved the first time batch mode is entered, so it can be put back when
        /// batch mode ends.
        /// </summary>
        private string _batchTitle = null;
        private string _batchFolder = "";
        /// <summary>
        /// Transparent marks "border colour not yet captured". The real active border colour
        /// replaces it the first time batch mode is entered.
        /// </summary>
        private Color _batchColor = Color.Transparent;
        /// <summary>
        /// Error text collected while Batch is true. StartBatch shows it in one modal window before
        /// moving to the next queued pair, then empties it.
        /// </summary>
        private StringBuilder _batchErrors;
        private delegate void BatchHandler(int i);
        private int _currentBatchIndex = 0;
        /// <summary>
        /// A single progress dialog reused by every run. ChangeAllControlStatus shows it when
        /// controls are disabled and hides it when they are enabled again.
        /// </summary>
        private SyncProgress _progressDialog = new SyncProgress();

        /// <summary>
        /// Pipe-separated folder-pair names that RunBatch queues. It is read only when BatchGroups
        /// is empty.
        /// </summary>
        public string BatchFolders = "";
        /// <summary>
        /// Pipe-separated category names. When both this and BatchFolders are set, RunBatch uses
        /// this one.
        /// </summary>
        public string BatchGroups = "";
        /// <summary>
        /// Folder nodes to sync in order. Each builder adds them with keys 0, 1, 2 and so on, so
        /// key i is also position i in Values.
        /// </summary>
        private SortedList<int, TreeNode> BatchQueue = new SortedList<int, TreeNode>();


        //Balloon help member ***
        BalloonHelp _balloonHelp;
        //End of Balloon help member ***

        private delegate void SyncErrorsHandler(SortedList<string, Exception> errors);
        /// <summary>
        /// Signature of the folder-pair change event. It carries the action and the pair to show in
        /// the tree.
        /// </summary>
        private delegate void FolderPairHandler(FolderPairAction action, SuperSync.ClientConfiguration.SuperSyncFolderPair folder);
        /// <summary>
        /// Only Add and Update change the tree in tvFolders_FolderPairChange. Remove and Run fall
        /// through with no effect there.
        /// </summary>
        private enum FolderPairAction { Add, Remove, Update, Run };

        /// <summary>
        /// Raised after a pair is added or edited and saved. The constructor wires it to
        /// tvFolders_FolderPairChange.
        /// </summary>
        private event FolderPairHandler _folderPairEvent;

        /// <summary>
        /// Raised from the worker thread when sync actions return errors. Its handler moves to the
        /// UI thread before building the error window.
        /// </summary>
        private event SyncErrorsHandler _synErrorsEvent;
        /// <summary>
        /// Wires the form before it is first shown. The tree has to exist before RefreshFolderList
        /// fills it, and the grid columns have to exist before any change list is shown.
        /// </summary>
        public SuperSyncMain()
        {
            InitializeComponent();
            // Subscribed before RefreshFolderList runs, although that method calls the handler
            // directly rather than through the event.
            _folderPairEvent += new FolderPairHandler(tvFolders_FolderPairChange);
            RefreshFolderList();
            SetupDataGridActionList();
            _clientHelper.FileCopyUpdateEvent += new SuperSyncClientHelper.FileCopyUpdateHandler(_clientHelper_FileCopyUpdateEvent);
            _synErrorsEvent += new SyncErrorsHandler(SuperSyncMain__synErrorsEvent);
            // Appends the assembly version to the designer title. The Batch setter later saves
            // this combined text as the title to restore.
            Version v = this.GetType().Assembly.GetName().Version;
            this.Text += " " + v.ToString();
            tvFolders.ContextMenuStrip = tvContextMenu;
            // Cancel in the progress dialog goes through the same confirmation path as the form's
            // own Cancel button.
            _progressDialog.CancelClicked += new EventHandler(_progressDialog_CancelClicked);
        }

        void _progressDialog_CancelClicked(object sender, EventArgs e)
        {
            btnCancelCopy_Click(sender, e);
        }
        /// <summary>
        /// Runs on the UI thread when the Batch setter was called from another thread. It
        /// re-applies the value already stored in _batch.
        /// </summary>
        private void SetBatch()
        {
            this.Batch = _batch;
        }
        /// <summary>
        /// Switches the window into or out of batch appearance. Entering saves the title and border
        /// colour once, then shows a red border and a banner title. Leaving restores both, but only
        /// if they were saved. For example, with the title "Super Sync Client" plus a version, the
        /// banner title wraps that text between two "***** RUNNING IN BATCH MODE *****" markers.
        /// </summary>
        public bool Batch
        {
            set
            {
                // The value is stored before marshalling, because SetBatch reads _batch on the UI
                // thread to apply it.
                _batch = value;
                if (this.InvokeRequired)
                {
                    this.Invoke(new VoidHandler(SetBatch));
                    return;
                }
                else if (_batch)
                {
                    // Only the first entry into batch mode captures the colour. Later entries
                    // would otherwise save the red border as the colour to restore.
                    if (_batchColor == Color.Transparent)
                    {
                        _batchColor = this.StateActive.Border.Color1;
                    }
                    // Same rule for the title: the first capture is kept, so a second entry into
                    // batch mode does not save the banner text as the title.
                    if (_batchTitle == null)
                    {
                        _batchTitle = this.Text;
                    }
                    this.Text = " ***** RUNNING IN BATCH MODE *****" + _batchTitle + " ***** RUNNING IN BATCH MODE *****";
                    this.StateActive.Border.Color1 = Color.Red;
                }
                else
                {
                    if (_batchTitle != null)
                    {
                        this.Text = _batchTitle;
                        this.StateActive.Border.Color1 = _batchColor;
                    }
                }
            }
            get
            {
                return _batch;
            }


        }

        /// <summary>
        /// Builds BatchQueue from the tree and starts the chain at index 0. With BatchGroups "A|B",
        /// every pair whose Category is A or B is queued. With BatchFolders "X", only pairs named X
        /// are queued. With both empty, every pair under every category is queued, in tree order.
        /// </summary>
        public void RunBatch()
        {

            bool useGroups = false;
            bool useFolders = false;
            string[] groups = null;
            string[] folders = null;
            // A fresh error buffer for this run. StartBatch reads its Length before each item.
            _batchErrors = new StringBuilder();

            if (this.BatchGroups != null && this.BatchGroups.Length > 0)
            {
                useGroups = true;
                groups = this.BatchGroups.Split(new char[] { '|' });
            }
            else if (this.BatchFolders != null && this.BatchFolders.Length > 0)
            {
                useFolders = true;
                folders = this.BatchFolders.Split(new char[] { '|' });
            }
            try
            {
                // Clears any earlier cancel, so a stop left over from a previous run does not end
                // this queue at once.
                _clientHelper.StopSync = false;
                bool run = false;
                BatchQueue.Clear();
                int j = 0;
                foreach (TreeNode group in tvFolders.Nodes)
                {
                    foreach (TreeNode folder in group.Nodes)
                    {
                        // Reset for each folder node, so a match on one pair does not carry over
                        // to the next.
                        run = false;
                        if (useFolders && !useGroups)
                        {
                            for (int i = 0; i < folders.Length; i++)
                            {
                                if (folder.Name.Equals(folders[i]))
                                {
                                    run = true;
                                    break;
                                }
                            }
                        }
                        if (useGroups && !useFolders)
                        {

                            for (int i = 0; i < groups.Length; i++)
                            {
                                // Folder nodes carry their SuperSyncFolderPair in Tag, and groups
                                // are matched against its Category, not against the parent node's
                                // text.
                                if (((SuperSync.ClientConfiguration.SuperSyncFolderPair)folder.Tag).Category.Equals(groups[i]))
                                {
                                    run = true;
                                    break;
                                }
                            }
                        }

                        // && binds tighter than ||, so a node is queued when no filter was given
                        // or when it matched the active filter.
                        if (useGroups == false && useFolders == false || run == true)
                        {
                            if (_clientHelper.StopSync == true)
                            {
                                break;
                            }
                            // j++ keeps the keys contiguous from 0, which the index lookup in
                            // StartBatch depends on.
                            BatchQueue.Add(j++, folder);
                        }
                    }
                    if (_clientHelper.StopSync == true)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Outside batch mode the error is shown at once. In batch mode it is kept with the
                // current folder name and shown when StartBatch next runs.
                if (!Batch)
                {
                    MessageBox.Show(this, e.Message + Environment.NewLine + e.StackTrace, "ERROR!",
                                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    _batchErrors.Append("ERROR while processing ");
                    _batchErrors.AppendLine(_batchFolder);
                    _batchErrors.AppendLine(e.Message);
                    _batchErrors.AppendLine(e.StackTrace);
                    _batchErrors.AppendLine("");
                    _batchErrors.AppendLine("=========================================");
                    _batchErrors.AppendLine("");
                }
                SetStatus("ERROR!");
            }
            // The chain starts at 0 even when the queue is empty. StartBatch then finds no key 0,
            // shows any collected errors and stops.
            _currentBatchIndex = 0;
            StartBatch(_currentBatchIndex);
        }

        /// <summary>
        /// Runs one step of a batch. On the UI thread it first shows and clears the collected
        /// errors. If index i is queued, it selects that node, fetches its changes, accepts all of
        /// them at once, and starts a monitor thread that calls back here with i + 1 when the
        /// worker ends. When i is past the last key, the chain stops here.
        /// </summary>
        private void StartBatch(int i)
        {
            if (this.InvokeRequired)
            {
                BatchHandler d = new BatchHandler(StartBatch);
                this.Invoke(d, new object[] { i });
                return;
            }
            if (_batchErrors.Length > 0)
            {
                SyncErrors errorWindow = new SyncErrors();
                errorWindow.AddError(_batchErrors.ToString());
                errorWindow.ShowDialog();
                // Setting Length to 0 empties the buffer, so each error is shown only once.
                _batchErrors.Length = 0;
            }

            // Keys run from 0 upward without gaps, so a key test for i also guarantees that
            // Values[i] exists.
            if ((BatchQueue.Keys as IList<int>).Contains(i))
            {
                // Changing the selection raises AfterSelect, which clears the grid and
                // _changedFiles, so the fetch below starts from an empty list.
                tvFolders.SelectedNode = BatchQueue.Values[i];
                _batchFolder = tvFolders.SelectedNode.Text;
                // Called directly with a null EventArgs, so on a folder node this fetches the
                // changes and fills the grid synchronously on the UI thread.
                toolStripBtnSync_Click(this, null);
                // Every grid row is still ticked, so every suggested action is accepted. If the
                // fetch found nothing, the grid is empty and StartSyncCopy takes its "No selected
                // files" branch, ends quickly, and the monitor moves on.
                btnAcceptChanges_Click(this, null);
                // The wait runs off the UI thread, so the window keeps processing the progress
                // callbacks that the worker sends through Invoke.
                _batchThread = new Thread(new ThreadStart(BatchMonitor));
                _batchThread.Start();
            }


        }

        /// <summary>
        /// Waits for the current worker thread to end, then starts the next queued item unless a
        /// cancel set StopSync. Batch is forced to true while it waits and set back to its earlier
        /// value when it leaves.
        /// </summary>
        private void BatchMonitor()
        {
            // StartSyncCopy locks the same object. Monitor.Wait below releases that lock during
            // each wait of up to 500 ms, so the worker is not blocked by this thread.
            lock (this)
            {
                bool wasBatch = this.Batch;
                this.Batch = true;
                try
                {
                    while (_workerThread.IsAlive)
                    {
                        Monitor.Wait(this, 500);
                    }
                    // A cancel ends the chain here. Later queue entries are not started.
                    if (_clientHelper.StopSync == true)
                    {
                        return;
                    }
                    _currentBatchIndex++;

                    // StartBatch re-invokes itself on the UI thread, so the next item is already
                    // started before this thread's finally block restores Batch.
                    StartBatch(_currentBatchIndex);


                }
                catch { }
                finally
                {
                    this.Batch = wasBatch;
                }
            }
        }

        /// <summary>
        /// Turns the per-file error list into one text and shows it in a non-modal window owned by
        /// the form. Each entry gives the file key, the exception message, three extra hints when
        /// the exception is an IOException, and a separator line.
        /// </summary>
        void SuperSyncMain__synErrorsEvent(SortedList<string, Exception> errors)
        {
            if (this.InvokeRequired)
            {
                SyncErrorsHandler d = new SyncErrorsHandler(SuperSyncMain__synErrorsEvent);
                // StartSyncCopy raises this event on the worker thread, and the window has to be
                // created on the UI thread.
                this.Invoke(d, new object[] { errors });
                return;
            }
            SyncErrors se = new SyncErrors();
            StringBuilder sb = new StringBuilder(1000);
            Exception ex = null;
            for (int i = 0; i < errors.Count; i++)
            {
                sb.Append("File: ");
                sb.Append(errors.Keys[i]);
                sb.Append(Environment.NewLine);
                sb.Append("Error: ");
                ex = errors.Values[i];
                sb.Append(ex.Message);
                sb.Append(Environment.NewLine);
                // The hints are added only for IOException and its subclasses. Other exceptions
                // get just their message.
                if (ex is System.IO.IOException)
                {
                    sb.Append("Possible Solution 1: Make sure the file is not being used by another program by closing all programs that might have this file open and try again.");
                    sb.Append(Environment.NewLine);
                    sb.Append("Possible Solution 2: Check if anyone else has the file open and ask them to close it and try again.");
                    sb.Append(Environment.NewLine);
                    sb.Append("Possible Solution 3: Make sure you have the right access privileges to the file. If in doubt ask your systems and network administrator.");
                    sb.Append(Environment.NewLine);
                }
                sb.Append("————————————————————————————————————————————");
                sb.Append(Environment.NewLine);
            }
            se.AddError(sb.ToString());
            se.Show(this);
        }
        /// <summary>
        /// Receives progress from the client helper and updates the status bar, the progress dialog
        /// and the rate heading. It returns early unless the progress dialog is visible. When
        /// copiedFiles reaches the size of the change list, it resets the UI and drops the list.
        /// </summary>
        private void _clientHelper_FileCopyUpdateEvent(int copiedFiles, string currentFile, FileActions action, long bytesCopied, long fileLength)
        {
            if (this.InvokeRequired)
            {
                ProcessCopyUpdateEventCallback d = new ProcessCopyUpdateEventCallback(_clientHelper_FileCopyUpdateEvent);
                // Invoke blocks the worker until the UI thread has finished this update, so the
                // counters below are changed only on the UI thread.
                this.Invoke(d, new object[] { copiedFiles, currentFile, action, bytesCopied, fileLength });
                return;
            }
            // ChangeAllControlStatus(true) hides the dialog after a completion or a cancel, so
            // updates arriving later are dropped before anything reads the nulled _changedFiles.
            if (!_progressDialog.Visible)
            {
                return;
            }
            string currAction;
            if (currentFile != null)
            {
                // A different file name starts a new per-file measurement. Repeated updates for
                // the same file add to the byte count.
                if (!currentFile.Equals(_lastCurrentFile))
                {
                    _currentFileBytesCopied = 0;
                    _currentFileCopyDate = DateTime.Now;
                    _lastCurrentFile = currentFile;
                }
                switch (action)
                {
                    case FileActions.AttributesChangeLeft:
                        currAction = "Attribute Change Left: " + currentFile;
                        break;
                    case FileActions.AttributesChangeRight:
                        currAction = "Attribute Change Right: " + currentFile;
                        break;
                    case FileActions.CopyToLeft:
                        currAction = "Copy to Left: " + currentFile;
                        break;
                    case FileActions.CopyToRight:
                        currAction = "Copy to Right: " + currentFile;
                        break;
                    case FileActions.DeleteBoth:
                        currAction = "Delete from Both: " + currentFile;
                        break;
                    case FileActions.DeleteLeft:
                        currAction = "Delete from Left: " + currentFile;
                        break;
                    case FileActions.DeleteRight:
                        currAction = "Delete from Right: " + currentFile;
                        break;
                    default:
                        currAction = "Processing: " + currentFile;
                        break;
                }
                // Keeps the status text short. A 200-character action becomes its first 150
                // characters plus "...", which is 153 in total.
                if (currAction.Length > 150)
                {
                    currAction = currAction.Substring(0, 150) + "...";
                }
                SetStatus(currAction);
                _progressDialog.CurrentAction.Text = currAction;
                this.statusStrip1.Refresh();
            }
            TimeSpan ts = DateTime.Now - _startTime;
            // The fields are not zero-padded, so 1 hour, 5 minutes and 3 seconds shows as "1:5:3".
            _progressDialog.TotalTimeElapsed.Text = ts.Hours + ":" + ts.Minutes + ":" + ts.Seconds;
            // This is a percentage of files, not of bytes. Three of twelve files gives 3/12*100 =
            // 25. It divides by the list size, which StartSyncCopy checks is above zero before any
            // actions run.
            pbSyncProgress.Value = (int)(((float)copiedFiles / (float)_changedFiles.Count) * 100);
            _progressDialog.TotalProgressBar.Value = pbSyncProgress.Value;
            _progressDialog.TotalFileCount.Text = copiedFiles.ToString() + " of " + _changedFiles.Count.ToString();
            // bytesCopied is added to both running totals, so each callback is expected to report
            // only the bytes since its previous call.
            _totalBytesCopied += bytesCopied;
            _currentFileBytesCopied += bytesCopied;
            if (_currentFileBytesCopied > 0)
            {
                // A file with nothing counted yet shows "N/A" instead of "0 of length".
                _progressDialog.CurrentBytes.Text = _currentFileBytesCopied.ToString() + " of " + fileLength;
            }
            else
            {
                _progressDialog.CurrentBytes.Text = "N/A";
            }
            // The limits are 2^30, 2^20 and 2^10, and each test is strictly greater than.
            // 5,242,880 bytes shows as "5.00 MB", and exactly 1024 bytes falls through to "1024
            // B".
            if (_totalBytesCopied > 1073741824)
            {
                _progressDialog.TotalBytesProcessed.Text = ((float)_totalBytesCopied / 1073741824).ToString("0.00") + " GB";
            }
            else if (_totalBytesCopied > 1048576)
            {
                _progressDialog.TotalBytesProcessed.Text = ((float)_totalBytesCopied / 1048576).ToString("0.00") + " MB";
            }
            else if (_totalBytesCopied > 1024)
            {
                _progressDialog.TotalBytesProcessed.Text = ((float)_totalBytesCopied / 1024).ToString("0.00") + " KB";
            }
            else
            {
                _progressDialog.TotalBytesProcessed.Text = _totalBytesCopied + " B";
            }
            if (_totalBytesCopied > 0)
            {
                ts = DateTime.Now - _startTime;
                double milliseconds = ts.TotalMilliseconds;
                // Guards the division below against a zero elapsed time.
                if (milliseconds > 0)
                {
                    // Average KB per second since the run started. 2,048,000 bytes after 4,000 ms
                    // gives 2000 KB / 4 s = 500.00.
                    _averageTransferRate = (float)(_totalBytesCopied / 1024d / (milliseconds / 1000));
                    // The current rate uses only this file's bytes and the time since its first
                    // update, so it can differ a lot from the average.
                    _progressDialog.CurrentTransferRate.Text =
                        ((float)(_currentFileBytesCopied / 1024d / ((DateTime.Now - _currentFileCopyDate).TotalMilliseconds / 1000))).ToString("0.00") + " KB/sec";
                    // The average is written into the action list header, and the dialog copies
                    // that same text.
                    actionListHeaderGroup.ValuesSecondary.Heading = _averageTransferRate.ToString("0.00") + " KB/sec";
                    _progressDialog.TotalAverageTransferRate.Text = actionListHeaderGroup.ValuesSecondary.Heading;
                }
            }
            else
            {
                _progressDialog.CurrentTransferRate.Text = "N/A";
                _progressDialog.TotalAverageTransferRate.Text = "N/A";
            }
            // Completion is found by count. Equality re-enables the controls, which also hides the
            // dialog, and clears the grid and the list, so the next selection starts fresh.
            if (copiedFiles == _changedFiles.Count)
            {
                pbSyncProgress.Value = 0;
                SetStatus("Synchronization process completed");
                this.statusStrip1.Refresh();
                ChangeAllControlStatus(true);
                gridActionList.Rows.Clear();
                _changedFiles = null;
            }
            actionListHeaderGroup.Refresh();
        }

        /// <summary>
        /// Adds the four grid columns in a fixed order. Index 0 is the tick box, which the accept
        /// handler casts to bool. Index 2 holds the text used to look the entry up in
        /// _changedFiles.
        /// </summary>
        private void SetupDataGridActionList()
        {
            gridActionList.Columns.Insert(0, new DataGridViewCheckBoxColumn());
            gridActionList.Columns.Insert(1, new DataGridViewTextBoxColumn());
            gridActionList.Columns.Insert(2, new DataGridViewTextBoxColumn());
            gridActionList.Columns.Insert(3, new DataGridViewTextBoxColumn());

            gridActionList.ColumnHeadersDefaultCellStyle.BackColor = Color.LightGray;
            gridActionList.RowHeadersVisible = false;
            gridActionList.Columns[0].Name = "Inc";
            gridActionList.Columns[0].Width = 30;
            // Declares the tick box column as bool, the type btnAcceptChanges_Click casts each
            // cell to.
            gridActionList.Columns[0].ValueType = typeof(bool);
            gridActionList.Columns[0].ReadOnly = false;

            gridActionList.Columns[1].Name = "Action";
            gridActionList.Columns[1].Width = 50;
            gridActionList.Columns[1].ReadOnly = true;
            gridActionList.Columns[2].Name = "File / Folder";
            gridActionList.Columns[2].Width = 500;
            gridActionList.Columns[2].ReadOnly = true;
            gridActionList.Columns[3].Name = "Name";
            gridActionList.Columns[3].Width = 100;
            gridActionList.Columns[3].ReadOnly = true;

        }

        /// <summary>
        /// Rebuilds the tree from the saved configuration through the same Add path used for new
        /// pairs, so categories are created as they are first met.
        /// </summary>
        private void RefreshFolderList()
        {
            tvFolders.Nodes.Clear();
            foreach (SuperSync.ClientConfiguration.SuperSyncFolderPair f in _config.Folders.Values)
            {
                tvFolders_FolderPairChange(FolderPairAction.Add, f);
            }
        }


        /// <summary>
        /// Keeps the two-level tree in step with the configuration. Category nodes are keyed by
        /// category name and have no Tag. Folder nodes are keyed by pair name and carry the pair in
        /// Tag. Add reuses an existing category and skips a name already present under it. Update
        /// moves the pair to its new category and replaces the node, so Tag points at the new pair
        /// object.
        /// </summary>
        private void tvFolders_FolderPairChange(FolderPairAction action, SuperSync.ClientConfiguration.SuperSyncFolderPair folder)
        {
            TreeNode t = null;
            switch (action)
            {
                case FolderPairAction.Add:
                    if (!tvFolders.Nodes.ContainsKey(folder.Category))
                    {
                        t = tvFolders.Nodes.Add(folder.Category, folder.Category);
                    }
                    else
                    {
                        t = tvFolders.Nodes[tvFolders.Nodes.IndexOfKey(folder.Category)];
                    }
                    // If a pair with the same name already sits in this category, it is not added
                    // again, and the first node keeps its Tag.
                    if (!t.Nodes.ContainsKey(folder.Name))
                    {
                        TreeNode t1 = t.Nodes.Add(folder.Name, folder.Name);
                        t1.Tag = folder;
                    }
                    break;
                case FolderPairAction.Update:
                    // Find(name, true) searches every level. The Tag test skips category nodes
                    // that happen to share the pair's name.
                    foreach (TreeNode old in tvFolders.Nodes.Find(folder.Name, true))
                    {
                        // Only copies under a different category are removed here. A copy under
                        // the target category is replaced below.
                        if (old.Tag != null && old.Parent.Name != folder.Category)
                        {
                            TreeNode parentTn = old.Parent;
                            old.Remove();
                            // An emptied category would be left as an empty top-level node, so it
                            // is removed with its last pair.
                            if (parentTn.Nodes.Count < 1)
                            {
                                parentTn.Remove();
                            }
                        }
                    }
                    if (!tvFolders.Nodes.ContainsKey(folder.Category))
                    {
                        t = tvFolders.Nodes.Add(folder.Category, folder.Category);
                    }
                    else
                    {
                        t = tvFolders.Nodes[tvFolders.Nodes.IndexOfKey(folder.Category)];
                    }
                    // Removing and adding again makes the node carry the edited pair, so later
                    // syncs read the new folders and server.
                    if (t.Nodes.ContainsKey(folder.Name))
                    {
                        t.Nodes[t.Nodes.IndexOfKey(folder.Name)].Remove();
                    }
                    TreeNode updated = t.Nodes.Add(folder.Name, folder.Name);
                    updated.Tag = folder;
                    break;
                // No tree change is made for these actions. Deletion removes its own nodes in
                // tvFolders_KeyUp.
                case FolderPairAction.Remove:
                    break;
                case FolderPairAction.Run:
                    break;
                default:
                    break;
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Toggles the left tree panel between a narrow, fixed header strip and a resizable panel.
        /// Collapsing saves the current width, moves the header to the right edge and shows a right
        /// arrow. Expanding restores the saved width, a 100-pixel minimum, the top header and a
        /// left arrow.
        /// </summary>
        private void buttonSpecLeftRight_Click(object sender, EventArgs e)
        {
            // Layout is suspended so the several split-container changes are applied in one pass.
            kryptonSplitContainerVertical.SuspendLayout();
            if (kryptonSplitContainerVertical.FixedPanel == FixedPanel.None)
            {
                kryptonSplitContainerVertical.FixedPanel = FixedPanel.Panel1;
                kryptonSplitContainerVertical.IsSplitterFixed = true;
                // Saved before the splitter moves, because expanding puts the splitter back at
                // this width.
                _widthLeftRight = kryptonHeaderGroupLeft.Width;
                int h = kryptonHeaderGroupLeft.PreferredSize.Height;
                h = 38;
                kryptonSplitContainerVertical.Panel1MinSize = h;
                kryptonSplitContainerVertical.SplitterDistance = h;
                kryptonHeaderGroupLeft.HeaderPositionPrimary = VisualOrientation.Right;
                kryptonHeaderGroupLeft.ButtonSpecs[0].Edge = PaletteRelativeEdgeAlign.Near;
                kryptonHeaderGroupLeft.ButtonSpecs[0].Type = PaletteButtonSpecStyle.ArrowRight;
            }
            else
            {
                kryptonSplitContainerVertical.FixedPanel = FixedPanel.None;
                kryptonSplitContainerVertical.IsSplitterFixed = false;
                kryptonSplitContainerVertical.Panel1MinSize = 100;
                kryptonSplitContainerVertical.SplitterDistance = _widthLeftRight;
                kryptonHeaderGroupLeft.HeaderPositionPrimary = VisualOrientation.Top;
                kryptonHeaderGroupLeft.ButtonSpecs[0].Edge = PaletteRelativeEdgeAlign.Far;
                kryptonHeaderGroupLeft.ButtonSpecs[0].Type = PaletteButtonSpecStyle.ArrowLeft;
            }
            kryptonSplitContainerVertical.ResumeLayout();
        }

        private void aboutSuperSyncToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutSuperSync about = new AboutSuperSync();
            about.ShowDialog();
        }

        /// <summary>
        /// Shows the new-pair dialog. On OK it copies every field into a new pair, adds it to the
        /// configuration, saves it and raises Add so the tree shows it without a full rebuild. The
        /// dialog is closed whether or not OK was chosen.
        /// </summary>
        private void toolStripBtnNewFolder_Click(object sender, EventArgs e)
        {
            NewSyncFolder n = new NewSyncFolder();
            DialogResult r = n.ShowDialog();
            if (r == DialogResult.OK)
            {
                SuperSync.ClientConfiguration.SuperSyncFolderPair f = new SuperSync.ClientConfiguration.SuperSyncFolderPair();
                f.Name = n.SuperSyncFolderName;
                f.LeftFolder = n.LeftFolder;
                f.RightFolder = n.RightFolder;
                f.Port = n.Port;
                f.Server = n.Server;
                f.BackupDays = n.BackupDays;
                f.BackupDeleted = n.BackupDeleted;
                f.BackupFolder = n.BackupFolder;
                f.Batch = n.Batch;
                f.Category = n.Category;
                f.Excludes = n.Excludes;
                _config.Add(f);
                _config.Serialize();
                // The null test avoids invoking an event that has no subscribers. The constructor
                // normally attaches one.
                if (_folderPairEvent != null)
                {
                    this._folderPairEvent.Invoke(FolderPairAction.Add, f);
                }
            }
            n.Close();
        }

        /// <summary>
        /// After a confirmation that defaults to No, it sets StopSync for the client helper and the
        /// batch loops. It then pauses the UI thread for 500 ms before re-enabling the controls and
        /// dropping the change list.
        /// </summary>
        private void btnCancelCopy_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Are you sure you want to cancel the current synchronization process?",
                "Cancel confirmation",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                _clientHelper.StopSync = true;
                System.Threading.Thread.Sleep(500);
                ChangeAllControlStatus(true);
                gridActionList.Rows.Clear();
                _changedFiles = null;
            }
        }

        /// <summary>
        /// Has two paths. A folder node (Tag set, no children) gets its changes from the server and
        /// shown in the grid. A category node (no parent) queues its child pairs and runs them as a
        /// batch after a warning. Any other selection, or no selection, does nothing.
        /// </summary>
        private void toolStripBtnSync_Click(object sender, EventArgs e)
        {
            TreeNode lastTn = tvFolders.SelectedNode;
            try
            {
                tvFolders.SelectedNode = lastTn;

                // Only tree leaves with a Tag count as folder pairs. Category nodes have children
                // and no Tag.
                if (tvFolders.SelectedNode != null && tvFolders.SelectedNode.Tag != null && tvFolders.SelectedNode.Nodes.Count == 0)
                {
                    SuperSync.ClientConfiguration.SuperSyncFolderPair f = tvFolders.SelectedNode.Tag as SuperSync.ClientConfiguration.SuperSyncFolderPair;
                    SetStatus("Sync run started for " + f.Name);
                    // Both paths are turned into UNC form before use, and the server receives
                    // these UNC strings.
                    string leftUnc = SuperSync.Networking.ShareCollection.PathToUnc(f.LeftFolder);
                    string rightUnc = SuperSync.Networking.ShareCollection.PathToUnc(f.RightFolder);
                    SetStatus("Connecting to " + f.Server);

                    // Gets a remoting proxy for the pair's own server and port. Each pair can
                    // point at a different server.
                    ISuperSync s = SuperSyncClientHelper.SetupClientRemoting(f.Server, f.Port);
                    SetStatus("Recursing local folder " + f.LeftFolder);
                    // The local listing runs on the UI thread. SetStatus repaints the form before
                    // each step, so the user sees which step is running.
                    SortedList<string, SuperFileSystemInfo> localSynFiles = FileHelper.RecurseDirGetSuperFiles(leftUnc);
                    // A null listing is replaced with an empty list, so the server still gets a
                    // well-formed request.
                    if (localSynFiles == null)
                    {
                        localSynFiles = new SortedList<string, SuperFileSystemInfo>();
                    }
                    if (localSynFiles != null)
                    {
                        SetStatus("Calling server to retrieve folder changes needing sync");
                        // The request is the local list turned into a byte array and zipped. The
                        // reply is zipped bytes that unzip back into a sorted list of the
                        // suggested actions.
                        byte[] ret = s.GetSyncFileChanges(leftUnc,
                            ZipHelper.Zip(ZipHelper.SortedListToByteArray(localSynFiles)),
                            rightUnc);
                        // A null reply ends the fetch with an explanatory status. The grid stays
                        // empty and Accept stays disabled.
                        if (ret == null)
                        {
                            SetStatus("SERVER RETURNED NULL. Make sure you have logged in to your Windows domain and your account is authenticated and not running off a cached copy.");
                            return;
                        }
                        _changedFiles = ZipHelper.SortedListFromByteArray(ZipHelper.Unzip(ret));
                        SetStatus("List changes for user to confirm before starting the synchronization process");
                        // No suggested actions means the pair is already in sync, so nothing is
                        // shown and Accept stays disabled.
                        if (_changedFiles == null || _changedFiles.Count < 1)
                        {
                            SetStatus("Nothing to do. Folders are synchronized.");
                            return;
                        }
                        DisplayChangedFiles();
                        // Accept is enabled only after the grid holds rows, because
                        // btnAcceptChanges_Click walks the grid against _changedFiles.
                        btnAcceptChanges.Enabled = true;
                        ShowBalloonHelp(btnAcceptChanges,
                            "Click on this button to accpet the changes suggested",
                            "Clicking on the Accept button will start the synchronization process, " +
                            Environment.NewLine +
                            "copying files, deleting files, and changing file attributes." +
                            Environment.NewLine +
                            "It will also create directories and deletes them if listed.",
                            SystemIcons.Information);
                    }
                }
                else if (tvFolders.SelectedNode != null && tvFolders.SelectedNode.Parent == null && MessageBox.Show(this, "WARNING: This synchronization action "+
                    "will run without prompting for confirmation on any of the " +
                    "child files or folders to be synchronized." +
                    Environment.NewLine + "Do you wish to proceed?", "WARNING!",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // Category path: a fresh error buffer, then only the direct children of this
                    // category are queued, with keys from 0.
                    _batchErrors = new StringBuilder();
                    try
                    {
                        _clientHelper.StopSync = false;
                        BatchQueue.Clear();
                        int i = 0;
                        foreach (TreeNode t in tvFolders.SelectedNode.Nodes)
                        {
                            if (_clientHelper.StopSync == true)
                            {
                                break;
                            }
                            BatchQueue.Add(i++, t);
                            if (_clientHelper.StopSync == true)
                            {
                                break;
                            }
                        }
                        _currentBatchIndex = 0;
                        // Starts the same chain used by RunBatch and Synchronize All, beginning
                        // with the first child.
                        StartBatch(_currentBatchIndex);
                    }
                    catch (Exception ex)
                    {
                        if (!Batch)
                        {
                            MessageBox.Show(this, ex.Message + Environment.NewLine + ex.StackTrace, "ERROR!",
                                                         MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            _batchErrors.Append("ERROR while processing ");
                            _batchErrors.AppendLine(_batchFolder);
                            _batchErrors.AppendLine(ex.Message);
                            _batchErrors.AppendLine(ex.StackTrace);
                            _batchErrors.AppendLine("");
                            _batchErrors.AppendLine("=========================================");
                            _batchErrors.AppendLine("");
                        }
                        SetStatus("ERROR!");
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from either path land here. Outside batch mode they are shown, and in
                // batch mode they are kept for StartBatch to show.
                if (!Batch)
                {
                    MessageBox.Show(this, ex.Message + Environment.NewLine + ex.StackTrace, "ERROR!",
                                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    _batchErrors.Append("ERROR while processing ");
                    _batchErrors.AppendLine(_batchFolder);
                    _batchErrors.AppendLine(ex.Message);
                    _batchErrors.AppendLine(ex.StackTrace);
                    _batchErrors.AppendLine("");
                    _batchErrors.AppendLine("=========================================");
                    _batchErrors.AppendLine("");
                }
                SetStatus("ERROR!");
            }
        }

        /// <summary>
        /// Fills the grid with one ticked row per suggested action, in list order. Each known
        /// action gets a label whose two-letter prefix names it (CL, CR, DB, DL, DR, AL, AR), plus
        /// the full path and the name. An action outside these cases still gets a ticked row, with
        /// empty text cells.
        /// </summary>
        private void DisplayChangedFiles()
        {
            SuperSync.ClientConfiguration.SuperSyncFolderPair f = tvFolders.SelectedNode.Tag as SuperSync.ClientConfiguration.SuperSyncFolderPair;
            gridActionList.Rows.Clear();
            int r = 0;
            // When no list is loaded the grid stays cleared. A null list leaves an empty grid.
            if (_changedFiles == null)
            {
                return;
            }
            foreach (SuperFileSystemInfo v in _changedFiles.Values)
            {
                r = gridActionList.Rows.Add();
                // Every row starts ticked, so accepting without changes runs every suggested
                // action.
                gridActionList.Rows[r].Cells[0].Value = true;
                switch (v.Action)
                {
                    case FileActions.CopyToLeft:
                        gridActionList.Rows[r].Cells[1].Value = "CL - copy to left folder";
                        gridActionList.Rows[r].Cells[2].Value = v.FullName;
                        gridActionList.Rows[r].Cells[3].Value = v.Name;
                        break;
                    case FileActions.CopyToRight:
                        gridActionList.Rows[r].Cells[1].Value = "CR - copy to right folder";
                        gridActionList.Rows[r].Cells[2].Value = v.FullName;
                        gridActionList.Rows[r].Cells[3].Value = v.Name;
                        break;
                    case FileActions.DeleteBoth:
                        gridActionList.Rows[r].Cells[1].Value = "DB - delete from both folders";
                        gridActionList.Rows[r].Cells[2].Value = v.FullName;
                        gridActionList.Rows[r].Cells[3].Value = v.Name;
                        break;
                    case FileActions.DeleteLeft:
                        gridActionList.Rows[r].Cells[1].Value = "DL - delete from left folder";
                        gridActionList.Rows[r].Cells[2].Value = v.FullName;
                        gridActionList.Rows[r].Cells[3].Value = v.Name;
                        break;
                    case FileActions.DeleteRight:
                        gridActionList.Rows[r].Cells[1].Value = "DR - delete from right folder";
                        gridActionList.Rows[r].Cells[2].Value = v.FullName;
                        gridActionList.Rows[r].Cells[3].Value = v.Name;
                        break;
                    case FileActions.AttributesChangeLeft:
                        gridActionList.Rows[r].Cells[1].Value = "AL - change left folder attributes";
                        gridActionList.Rows[r].Cells[2].Value = v.FullName;
                        gridActionList.Rows[r].Cells[3].Value = v.Name;
                        break;
                    case FileActions.AttributesChangeRight:
                        gridActionList.Rows[r].Cells[1].Value = "AR - change right folder attributes";
                        gridActionList.Rows[r].Cells[2].Value = v.FullName;
                        gridActionList.Rows[r].Cells[3].Value = v.Name;
                        break;
                    default:
                        break;
                }

            }
        }
        /// <summary>
        /// Marks every unticked row's entry in _changedFiles as FileActions.None. It then records
        /// the start time, resets the byte total, captures the selected pair and starts
        /// StartSyncCopy on a new thread. The controls are disabled last, which shows the progress
        /// dialog.
        /// </summary>
        private void btnAcceptChanges_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in gridActionList.Rows)
            {
                // The tick cell holds a bool, set to true by DisplayChangedFiles and toggled by
                // the user, so the cast expects a bool value.
                if (!(bool)row.Cells[0].Value)
                {
                    // The path text in column 2 is used as the key into _changedFiles. The entry
                    // stays in the list, so copiedFiles can still reach its Count.
                    _changedFiles.Values[_changedFiles.IndexOfKey(row.Cells[2].Value as string)].Action = FileActions.None;
                }
            }
            SetStatus("Start synchronization process");
            _startTime = DateTime.Now;
            _totalBytesCopied = 0;
            // Read here on the UI thread, because the worker must not touch the tree view.
            _selectedFolderPair = tvFolders.SelectedNode.Tag as SuperSync.ClientConfiguration.SuperSyncFolderPair;
            // Repaints before the worker starts, so the status text set above is visible.
            this.Refresh();
            _workerThread = new Thread(new ThreadStart(StartSyncCopy));
            _workerThread.Start();
            // This call shows the progress dialog. Progress callbacks that arrive before it is
            // visible are dropped by the progress handler.
            ChangeAllControlStatus(false);
        }

        private delegate void ChangeStatusCallback(bool value);

        /// <summary>
        /// Locks or unlocks the form around a sync run. It toggles the menu, the toolbar, the tree
        /// and the details panel, and hides the grid while disabled. Enabling hides the progress
        /// dialog, and disabling shows it owned by the form if it is not already visible.
        /// </summary>
        private void ChangeAllControlStatus(bool enabled)
        {
            if (this.InvokeRequired)
            {
                ChangeStatusCallback d = new ChangeStatusCallback(ChangeAllControlStatus);
                this.Invoke(d, new object[] { enabled });
                return;
            }
            menuStrip1.Enabled = enabled;
            toolStrip1.Enabled = enabled;

            tvFolders.Enabled = enabled;
            // Accept is changed only when there are changes to accept. Otherwise it keeps whatever
            // state it had.
            if (_changedFiles != null && _changedFiles.Count > 0)
            {
                btnAcceptChanges.Enabled = enabled;
            }

            gridActionList.Visible = enabled;
            selectedFolderPairsHeaderGroup.Enabled = enabled;
            if (enabled)
            {
                _progressDialog.Hide();
            }
            else
            {
                if (!_progressDialog.Visible)
                {
                    _progressDialog.Show(this);
                }
            }
        }

        /// <summary>
        /// Writes the status label on the UI thread and then repaints the whole form. Several
        /// callers run long remote calls on the UI thread, and the repaint lets the text appear
        /// before those calls block.
        /// </summary>
        private void SetStatus(string text)
        {
            if (this.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetStatus);
                this.Invoke(d, new object[] { text });
                return;
            }
            else
            {
                if (!_lastStatusString.Equals(text))
                {
                    lblStatus.Text = text;
                    this.Refresh();
                }
            }
        }
        /// <summary>
        /// Worker thread body for one accepted change list. It runs the actions through the client
        /// helper, which returns errors per file and fills newMD5s. Unless the run was cancelled,
        /// it rescans the left folder, removes the paths held in newMD5s, and sends the remaining
        /// list to the server as the pair's history. Errors are raised as an event in the finally
        /// block.
        /// </summary>
        private void StartSyncCopy()
        {
            // Locking this allows one StartSyncCopy at a time, and BatchMonitor's Monitor.Wait on
            // the same object works with this lock.
            lock (this)
            {
                SortedList<string, Exception> errors = null;
                try
                {
                    // Needs a loaded, non-empty list and a captured pair. Without them it reports
                    // that nothing was selected and re-enables the form.
                    if (_changedFiles != null && _changedFiles.Count > 0 && _selectedFolderPair != null)
                    {

                        Dictionary<string, string> newMD5s = new Dictionary<string, string>();
                        ISuperSync s = SuperSyncClientHelper.SetupClientRemoting(_selectedFolderPair.Server, _selectedFolderPair.Port);
                        // newMD5s is passed by reference and filled by the helper. Its values are
                        // used below as full paths to leave out of the saved history.
                        errors = _clientHelper.ExecuteSyncActions(_changedFiles,
                            SuperSync.Networking.ShareCollection.PathToUnc(_selectedFolderPair.LeftFolder),
                            SuperSync.Networking.ShareCollection.PathToUnc(_selectedFolderPair.RightFolder),
                            _selectedFolderPair.BackupDeleted, _selectedFolderPair.BackupFolder,
                            _selectedFolderPair.BackupDays, ref newMD5s);
                        // A cancelled run does not save history, so the server's record for this
                        // pair is not changed.
                        if (_clientHelper.StopSync == false)
                        {
                            SortedList<string, SuperFileSystemInfo> newList = FileHelper.RecurseDirGetSuperFiles(SuperSync.Networking.ShareCollection.PathToUnc(_selectedFolderPair.LeftFolder));
                            string localName = _selectedFolderPair.LeftFolder;
                            // The trailing backslash is removed so the prefix length is the same
                            // either way. "C:\Data\" becomes "C:\Data", so toIndex is 8, and
                            // "C:\Data\sub\a.txt".Substring(8) gives "sub\a.txt", which is matched
                            // against the keys of newList.
                            if (localName.EndsWith(@"\"))
                            {
                                localName = localName.Substring(0, localName.Length - 1);
                            }
                            int toIndex = localName.Length + 1;
                            foreach (string d in newMD5s.Values)
                            {
                                if (newList.ContainsKey(d.Substring(toIndex)))
                                {
                                    newList.Remove(d.Substring(toIndex));
                                }
                            }
                            // The history is stored on the server under the right folder's UNC
                            // path, zipped the same way as the change request, together with the
                            // left folder as typed.
                            s.SaveHistoryFile(SuperSync.Networking.ShareCollection.PathToUnc(_selectedFolderPair.RightFolder),
                                ZipHelper.Zip(ZipHelper.SortedListToByteArray(newList)), _selectedFolderPair.LeftFolder);
                        }
                    }
                    else
                    {
                        SetStatus("No selected files or no selected folder pair detected. Sync aborted.");
                        ChangeAllControlStatus(true);
                    }
                }
                catch (Exception ex)
                {
                    if (!Batch)
                    {
                        // Shown without an owner window, from this worker thread.
                        MessageBox.Show(null, ex.Message + Environment.NewLine + ex.StackTrace, "ERROR!",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        _batchErrors.Append("ERROR while processing ");
                        _batchErrors.AppendLine(_batchFolder);
                        _batchErrors.AppendLine(ex.Message);
                        _batchErrors.AppendLine(ex.StackTrace);
                        _batchErrors.AppendLine("");
                        _batchErrors.AppendLine("=========================================");
                        _batchErrors.AppendLine("");
                    }
                    // Completion in the progress handler never comes after an exception, so the
                    // form is re-enabled here instead.
                    ChangeAllControlStatus(true);
                }
                finally
                {
                    // Runs even after an exception, so per-file errors collected before the
                    // failure are still reported, through the handler that marshals to the UI
                    // thread.
                    if (errors != null && errors.Count > 0)
                    {
                        _synErrorsEvent(errors);
                    }
                }
            }
        }

        private void lblClientOptions_LinkClicked(object sender, EventArgs e)
        {
            MessageBox.Show(this, "Not implmeneted!", "Not implemented!",
                MessageBoxButtons.OK);
        }

        private void lblServerOptions_LinkClicked(object sender, EventArgs e)
        {
            MessageBox.Show(this, "Not implmeneted!", "Not implemented!",
                MessageBoxButtons.OK);
        }

        /// <summary>
        /// Opens a help page with shell execute, so the system's default handler for web addresses
        /// opens it.
        /// </summary>
        private void contextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.ProcessStartInfo sInfo = new System.Diagnostics.ProcessStartInfo("http://www.sync-docs.example/CategoryView,category,Technical,Software,SuperSync,Help.aspx");
            sInfo.UseShellExecute = true;
            System.Diagnostics.Process.Start(sInfo);
        }

        private void howDoIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.ProcessStartInfo sInfo = new System.Diagnostics.ProcessStartInfo("http://www.sync-docs.example/CategoryView,category,Technical,Software,SuperSync,How%20To.aspx");
            sInfo.UseShellExecute = true;
            System.Diagnostics.Process.Start(sInfo);
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, "Not implmeneted!", "Not implemented!",
                MessageBoxButtons.OK);
        }

        /// <summary>
        /// Synchronize All: after a warning that defaults to No, it queues every folder node under
        /// every category, in tree order, and starts the batch chain at index 0.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "WARNING: This synchronization action will " +
                    "run without prompting for confirmation on any of the files " +
                    "or folders to be synchronized." +
                    Environment.NewLine + "Do you wish to proceed?", "WARNING!",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, 
                    MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                _batchErrors = new StringBuilder();
                try
                {
                    _clientHelper.StopSync = false;
                    BatchQueue.Clear();

                    int i = 0;
                    // Only the second level is queued. Category nodes are walked but never queued
                    // themselves.
                    foreach (TreeNode t in tvFolders.Nodes)
                    {
                        foreach (TreeNode ct in t.Nodes)
                        {
                            if (_clientHelper.StopSync == true)
                            {
                                break;
                            }
                            BatchQueue.Add(i++, ct);
                        }
                        if (_clientHelper.StopSync == true)
                        {
                            break;
                        }
                    }
                    _currentBatchIndex = 0;
                    StartBatch(_currentBatchIndex);
                }
                catch (Exception ex)
                {
                    if (!Batch)
                    {
                        MessageBox.Show(this, ex.Message + Environment.NewLine + ex.StackTrace, "ERROR!",
                                                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        _batchErrors.Append("ERROR while processing ");
                        _batchErrors.AppendLine(_batchFolder);
                        _batchErrors.AppendLine(ex.Message);
                        _batchErrors.AppendLine(ex.StackTrace);
                        _batchErrors.AppendLine("");
                        _batchErrors.AppendLine("=========================================");
                        _batchErrors.AppendLine("");
                    }
                    SetStatus("ERROR!");
                }
            }

        }

        /// <summary>
        /// Runs when a folder node is selected. It shows the pair's two folders, drops any change
        /// list loaded for the earlier pair, disables Accept, clears the grid and shows balloon
        /// help for the Synchronize button. Selecting a category node (Tag null) changes none of
        /// this.
        /// </summary>
        private void tvFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (tvFolders.SelectedNode != null && tvFolders.SelectedNode.Tag != null)
            {
                SuperSync.ClientConfiguration.SuperSyncFolderPair f = tvFolders.SelectedNode.Tag as SuperSync.ClientConfiguration.SuperSyncFolderPair;
                lblLocalFolder.Text = f.LeftFolder;
                lblServerFolder.Text = f.RightFolder;
                _changedFiles = null;
                btnAcceptChanges.Enabled = false;
                gridActionList.Rows.Clear();
                ShowBalloonHelp(toolStrip1,
                                "Click on this button to start synchronizing",
                                "Clicking on the Synchronize button parses your left folder" +
                                Environment.NewLine +
                                "for files and then submits them to the server for comparison." +
                                Environment.NewLine +
                                "A list of file actions or changes required will be returned" +
                                Environment.NewLine +
                                "from the server for you to evaluate before Accepting" +
                                Environment.NewLine +
                                "those changes for processing.",
                                SystemIcons.Information);
                // Moves the balloon to just inside the toolbar: the form's left edge plus the
                // toolbar's offset plus 20 pixels.
                _balloonHelp.Left = this.Left + toolStrip1.Left + 20;


            }
        }

        /// <summary>
        /// Deletes a folder pair on the Delete key after a confirmation that defaults to No. It
        /// first asks the pair's server to delete its history file, then removes the pair from the
        /// configuration, saves it and removes the node, along with the category if that empties
        /// it. If the server call fails, the user can still choose to remove the pair locally.
        /// </summary>
        private void tvFolders_KeyUp(object sender, KeyEventArgs e)
        {
            if (tvFolders.SelectedNode != null && tvFolders.SelectedNode.Tag != null && e.KeyCode == Keys.Delete)
            {
                if (e.KeyCode != Keys.Shift && e.KeyCode != Keys.Control && e.KeyCode != Keys.Alt)
                {
                    if (MessageBox.Show(this, "Are you sure you want to delete " + tvFolders.SelectedNode.Text, "Confirm Delete",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        try
                        {
                            SuperSync.ClientConfiguration.SuperSyncFolderPair pair = tvFolders.SelectedNode.Tag as SuperSync.ClientConfiguration.SuperSyncFolderPair;
                            ISuperSync s = SuperSyncClientHelper.SetupClientRemoting(pair.Server, pair.Port);
                            s.DeleteHistoryFile(SuperSync.Networking.ShareCollection.PathToUnc(pair.RightFolder));
                            // The node's Text is the pair name given when it was added, so the
                            // configuration entry is removed by that name.
                            _config.Remove(tvFolders.SelectedNode.Text);
                            _config.Serialize();
                            TreeNode parentTn = tvFolders.SelectedNode.Parent;
                            tvFolders.SelectedNode.Remove();
                            // The parent category is removed once its last pair is gone, the same
                            // as in the Update path of tvFolders_FolderPairChange.
                            if (parentTn != null && parentTn.Nodes.Count < 1)
                            {
                                parentTn.Remove();
                            }
                        }
                        catch (Exception ex)
                        {
                            if (MessageBox.Show(this, "There was an error while trying to remove the remote folder history file." + 
                                Environment.NewLine +
                                Environment.NewLine + 
                                "Do you still want to delete the sync folder? If you choose YES, you will have to " +
                                "remove the history file from the server manually. Refer to the help file for more detail." +
                                Environment.NewLine +
                                ex.Message,
                                "Error!",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            {
                                // Same local removal as the success path. Only the server cleanup
                                // was skipped.
                                _config.Remove(tvFolders.SelectedNode.Text);
                                _config.Serialize();
                                TreeNode parentTn = tvFolders.SelectedNode.Parent;
                                tvFolders.SelectedNode.Remove();
                                if (parentTn != null && parentTn.Nodes.Count < 1)
                                {
                                    parentTn.Remove();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Edits a folder pair. The dialog is filled from the pair in the node's Tag, and on OK the
        /// server history is handled before the new values are saved. If the dialog asks for it,
        /// the history file under the old right folder on the old server is deleted. If it asks for
        /// an update, the new server is told the new right folder and the new and old left folders.
        /// A category node, with no Tag, is ignored.
        /// </summary>
        private void tvFolders_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                if (e.Node.Tag != null)
                {
                    NewSyncFolder n = new NewSyncFolder();
                    SuperSync.ClientConfiguration.SuperSyncFolderPair pair = e.Node.Tag as SuperSync.ClientConfiguration.SuperSyncFolderPair;
                    n.SuperSyncFolderName = pair.Name;
                    n.LeftFolder = pair.LeftFolder;
                    n.RightFolder = pair.RightFolder;
                    n.Port = pair.Port;
                    n.Server = pair.Server;
                    n.BackupDays = pair.BackupDays;
                    n.BackupDeleted = pair.BackupDeleted;
                    n.BackupFolder = pair.BackupFolder;
                    n.Batch = pair.Batch;
                    n.Category = pair.Category;
                    n.Excludes = pair.Excludes;

                    DialogResult r = n.ShowDialog();
                    if (r == DialogResult.OK)
                    {
                        try
                        {
                            if (n.DeleteSuperSyncUserFileOnServerFromOldDir)
                            {

                                // Uses the pair's old server and port, because the history file
                                // being removed was saved under the old settings.
                                ISuperSync s = SuperSyncClientHelper.SetupClientRemoting(pair.Server, pair.Port);
                                s.DeleteHistoryFile(SuperSync.Networking.ShareCollection.PathToUnc(pair.RightFolder));
                            }
                            if (n.UpdateSuperSyncUserFileOnServer)
                            {
                                // Uses the values from the dialog, because the history has to be
                                // updated where the edited pair will sync from now on.
                                ISuperSync newS = SuperSyncClientHelper.SetupClientRemoting(n.Server, n.Port);
                                newS.UpdateHistoryFile(SuperSync.Networking.ShareCollection.PathToUnc(n.RightFolder),
                                    n.LeftFolder, pair.LeftFolder);
                            }
                        }
                        catch (Exception ex)
                        {
                            if (MessageBox.Show(this, "There was an error while trying to remove the remote folder history file or update it." +
                                Environment.NewLine +
                                Environment.NewLine +
                                "Do you still want to accept the changes? If you choose YES, you will have to " +
                                "remove the history file from the server manually before running Synch on that pair. Refer to the help file for more detail." +
                                Environment.NewLine +
                                ex.Message,
                                "Error!",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            {
                                // Choosing No drops the edit completely. The configuration and the
                                // tree stay as they were.
                                n.Close();
                                return;
                            }
                        }
                        // A new pair object is built from the dialog and passed to Edit. The
                        // Update event then replaces the tree node so its Tag holds this object.
                        SuperSync.ClientConfiguration.SuperSyncFolderPair f = new SuperSync.ClientConfiguration.SuperSyncFolderPair();
                        f.Name = n.SuperSyncFolderName;
                        f.LeftFolder = n.LeftFolder;
                        f.RightFolder = n.RightFolder;
                        f.Port = n.Port;
                        f.Server = n.Server;
                        f.BackupDays = n.BackupDays;
                        f.BackupDeleted = n.BackupDeleted;
                        f.BackupFolder = n.BackupFolder;
                        f.Batch = n.Batch;
                        f.Category = n.Category;
                        f.Excludes = n.Excludes;
                        _config.Edit(f);
                        _config.Serialize();
                        if (_folderPairEvent != null)
                        {
                            this._folderPairEvent.Invoke(FolderPairAction.Update, f);
                        }
                    }
                    n.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message + Environment.NewLine + ex.StackTrace, "ERROR!",
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                SetStatus("ERROR!");
            }
        }

        /// <summary>
        /// Runs when the updater finishes. After a successful update, answering Yes sets
        /// Program.returnCode to 2 and closes the form. A failed update only shows a message.
        /// </summary>
        private void superSyncUpdater_OnUpdateComplete(object sender, UpdateCompleteEventArgs e)
        {
            if (e.UpdateSucceeded)
            {
                string message = "A SuperSync update was completed." + Environment.NewLine +
                    "Do you want to start using the new udpate now?";
                if (MessageBox.Show(message, "SuperSync Update Complete", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Program.returnCode = 2;
                    Close();
                }
            }
            else
            {
                string message = "An attempt to udpate SuperSync failed.  This applicaiton will attempt to update itself the next time it is run.";
                MessageBox.Show(message);
            }

        }

        /// <summary>
        /// The menu reuses the Delete key handler with a synthetic Delete key, so both paths share
        /// the confirmation and the server cleanup.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tvFolders_KeyUp(this, new KeyEventArgs(Keys.Delete));
        }

        /// <summary>
        /// The menu reuses the double-click editor on the selected node, with a mouse event that
        /// has no button and no clicks.
        /// </summary>
        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tvFolders_NodeMouseDoubleClick(this, new TreeNodeMouseClickEventArgs(tvFolders.SelectedNode, MouseButtons.None, 0, 0, 0));
        }

        /// <summary>
        /// Checks for updates on demand. Both poll intervals are set to 10 for the check and
        /// restored from the saved values in finally, even if the check throws. If an update is
        /// found, the download is started and the user is told it runs in the background.
        /// </summary>
        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int initial = superSyncUpdater.Poller.InitialPollInterval;
            int poll = superSyncUpdater.Poller.PollInterval;
            try
            {
                superSyncUpdater.Poller.InitialPollInterval = 10;
                superSyncUpdater.Poller.PollInterval = 10;
                // Initialize is called only once per updater. Later menu clicks skip it.
                if (!superSyncUpdater.IsInitialized)
                {
                    superSyncUpdater.Initialize();
                }
                if (superSyncUpdater.CheckForUpdates())
                {
                    // This call will run in a background thread...
                    // Even though the updater would normally download updates immediately,
                    // because we are calling CheckForUpdates first, we need to manually
                    // initiate the download here...
                    superSyncUpdater.DownloadUpdate();
                    MessageBox.Show(this, "Download will run in a background thread and you will be prompted " +
                        "to restart the application when it is done. Please wait...",
                         "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message + Environment.NewLine + ex.StackTrace, "ERROR!",
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                SetStatus("ERROR!");
            }
            finally
            {
                superSyncUpdater.Poller.InitialPollInterval = initial;
                superSyncUpdater.Poller.PollInterval = poll;
            }
        }

        /// <summary>
        /// A new balloon object is made for each hint. _balloonHelp then refers to the latest one,
        /// which callers reposition after showing it.
        /// </summary>
        void RecreateBalloon(object sender, EventArgs e)
        {
            _balloonHelp = new BalloonHelp();
        }

        /// <summary>
        /// Shows one balloon hint anchored to a control. In batch mode it returns at once, so
        /// unattended runs show no hints. Any error while showing is reported in a message box
        /// instead of being passed on.
        /// </summary>
        private void ShowBalloonHelp(Control anchor, string caption, string content, Icon icon)
        {
            if (Batch)
            {
                return;
            }
            try
            {
                RecreateBalloon(this, EventArgs.Empty);
                _balloonHelp.Caption = caption;
                _balloonHelp.Content = content;
                _balloonHelp.Icon = icon;
                _balloonHelp.ShowCloseButton = true;

                _balloonHelp.ShowBalloon(anchor);
                // The quadrant is set after ShowBalloon has been called on the anchor.
                _balloonHelp.Quadrant = BalloonWindow.BallonQuadrant.TopLeft;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.ToString());
            }
        }

        /// <summary>
        /// On first display, the hint points at the tree when folder pairs exist, and otherwise at
        /// the toolbar's New Folder button.
        /// </summary>
        private void SuperSyncMain_Shown(object sender, EventArgs e)
        {
            if (this.tvFolders.Nodes.Count > 0)
            {
                ShowBalloonHelp(tvFolders, "Select a folder pair", "Select a folder pair from this list to start synchronizing.",
                    SystemIcons.Information);
            }
            else
            {
                ShowBalloonHelp(toolStrip1, "Create New SuperSync Folder Pair", "Click here to create a new folder pair to be synchronized. Folder pairs can be grouped for easier manageability.",
                    SystemIcons.Information);
                // Shifts the balloon along the toolbar by the widths of its first four items minus
                // 100. With the designer widths of 140, 162, 6 and 213, that is the form's left
                // edge plus 421.
                _balloonHelp.Left = this.Left + toolStrip1.Items[0].Width + toolStrip1.Items[1].Width + toolStrip1.Items[2].Width + toolStrip1.Items[3].Width - 100;

            }

        }


        /// <summary>
        /// Disposes the designer's component container, which holds the Krypton manager, the
        /// updater and the context menu, and then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            try
            {
                base.Dispose(disposing);
            }
            catch (Exception)
            {
            }
        }


        #region Windows Form Designer generated code

        private ComponentFactory.Krypton.Toolkit.KryptonManager kryptonManager1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem howDoIToolStripMenuItem;
        private ToolStripMenuItem contextToolStripMenuItem;
        private ToolStripMenuItem aboutSuperSyncToolStripMenuItem;
        private ToolStripContainer toolStripContainer1;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripBtnSync;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripBtnNewFolder;
        private ToolStripSeparator toolStripSeparator2;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel lblStatus;
        /// <summary>
        /// The status bar progress bar. The progress handler sets it to the percentage of files
        /// done, and the dialog's total bar copies it.
        /// </summary>
        private ToolStripProgressBar pbSyncProgress;
        private KryptonSplitContainer kryptonSplitContainerVertical;
        private KryptonHeaderGroup kryptonHeaderGroupLeft;
        private ButtonSpecHeaderGroup buttonSpecLeftRight;
        private KryptonSplitContainer kryptonSplitContainerHorizontal;
        private KryptonHeaderGroup selectedFolderPairsHeaderGroup;
        private KryptonPanel kryptonPanel1;
        private PictureBox pictureBox1;
        private KryptonHeader kryptonHeader1;
        private KryptonHeaderGroup actionListHeaderGroup;
        private KryptonPanel kryptonPanel2;
        private PictureBox pictureBox2;
        private KryptonHeader kryptonHeader2;
        private KryptonLabel lblServerFolder;
        private KryptonLinkLabel lblServerOptions;
        private KryptonLinkLabel lblClientOptions;
        private KryptonLabel lblLocalFolder;
        /// <summary>
        /// The action list. Its columns are added in code by SetupDataGridActionList, not by the
        /// designer.
        /// </summary>
        private DataGridView gridActionList;
        private KryptonPanel kryptonPanel3;
        private KryptonButton btnAcceptChanges;
        private ToolStripButton toolStripButton1;
        private KryptonButton btnCancelCopy;
        /// <summary>
        /// Two-level tree: categories at the top, folder pairs with their SuperSyncFolderPair Tag
        /// beneath them. The batch queue builders and the edit and delete handlers all rely on this
        /// shape.
        /// </summary>
        private TreeView tvFolders;
        /// <summary>
        /// Update component with a designer poll interval of 1200 and version-based change
        /// detection. The manual update check changes its intervals for a moment, then restores
        /// them.
        /// </summary>
        private Microsoft.Samples.AppUpdater.AppUpdater superSyncUpdater;
        private ContextMenuStrip tvContextMenu;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        /// <summary>
        /// Container for the non-visual components. Dispose releases it when the form is disposed.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SuperSyncMain));
            this.kryptonManager1 = new ComponentFactory.Krypton.Toolkit.KryptonManager(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.howDoIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutSuperSyncToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripBtnSync = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnNewFolder = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.pbSyncProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.kryptonSplitContainerVertical = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonHeaderGroupLeft = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.buttonSpecLeftRight = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.tvFolders = new System.Windows.Forms.TreeView();
            this.kryptonSplitContainerHorizontal = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.selectedFolderPairsHeaderGroup = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonPanel2 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.lblServerFolder = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblServerOptions = new ComponentFactory.Krypton.Toolkit.KryptonLinkLabel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.kryptonHeader2 = new ComponentFactory.Krypton.Toolkit.KryptonHeader();
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.lblClientOptions = new ComponentFactory.Krypton.Toolkit.KryptonLinkLabel();
            this.lblLocalFolder = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.kryptonHeader1 = new ComponentFactory.Krypton.Toolkit.KryptonHeader();
            this.actionListHeaderGroup = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.gridActionList = new System.Windows.Forms.DataGridView();
            this.kryptonPanel3 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.btnCancelCopy = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnAcceptChanges = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.superSyncUpdater = new Microsoft.Samples.AppUpdater.AppUpdater(this.components);
            this.tvContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerVertical)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerVertical.Panel1)).BeginInit();
            this.kryptonSplitContainerVertical.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerVertical.Panel2)).BeginInit();
            this.kryptonSplitContainerVertical.Panel2.SuspendLayout();
            this.kryptonSplitContainerVertical.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroupLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroupLeft.Panel)).BeginInit();
            this.kryptonHeaderGroupLeft.Panel.SuspendLayout();
            this.kryptonHeaderGroupLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerHorizontal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerHorizontal.Panel1)).BeginInit();
            this.kryptonSplitContainerHorizontal.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerHorizontal.Panel2)).BeginInit();
            this.kryptonSplitContainerHorizontal.Panel2.SuspendLayout();
            this.kryptonSplitContainerHorizontal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selectedFolderPairsHeaderGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedFolderPairsHeaderGroup.Panel)).BeginInit();
            this.selectedFolderPairsHeaderGroup.Panel.SuspendLayout();
            this.selectedFolderPairsHeaderGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).BeginInit();
            this.kryptonPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblServerFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblServerOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeader2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblClientOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLocalFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeader1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionListHeaderGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionListHeaderGroup.Panel)).BeginInit();
            this.actionListHeaderGroup.Panel.SuspendLayout();
            this.actionListHeaderGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridActionList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel3)).BeginInit();
            this.kryptonPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelCopy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAcceptChanges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.superSyncUpdater)).BeginInit();
            this.tvContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonManager1
            // 
            this.kryptonManager1.GlobalPaletteMode = ComponentFactory.Krypton.Toolkit.PaletteModeManager.Office2007Silver;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Font = new System.Drawing.Font("Segoe UI", 8.400001F);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1016, 28);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(44, 24);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(102, 24);
            this.exitToolStripMenuItem.Text = "&Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(57, 24);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(130, 24);
            this.optionsToolStripMenuItem.Text = "&Options";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.howDoIToolStripMenuItem,
            this.contextToolStripMenuItem,
            this.toolStripMenuItem2,
            this.checkForUpdatesToolStripMenuItem,
            this.toolStripMenuItem1,
            this.aboutSuperSyncToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(53, 24);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // howDoIToolStripMenuItem
            // 
            this.howDoIToolStripMenuItem.Name = "howDoIToolStripMenuItem";
            this.howDoIToolStripMenuItem.Size = new System.Drawing.Size(208, 24);
            this.howDoIToolStripMenuItem.Text = "&How Do I ...";
            this.howDoIToolStripMenuItem.Click += new System.EventHandler(this.howDoIToolStripMenuItem_Click);
            // 
            // contextToolStripMenuItem
            // 
            this.contextToolStripMenuItem.Name = "contextToolStripMenuItem";
            this.contextToolStripMenuItem.Size = new System.Drawing.Size(208, 24);
            this.contextToolStripMenuItem.Text = "&Super Sync Help ...";
            this.contextToolStripMenuItem.Click += new System.EventHandler(this.contextToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(205, 6);
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(208, 24);
            this.checkForUpdatesToolStripMenuItem.Text = "&Check for Updates";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(205, 6);
            // 
            // aboutSuperSyncToolStripMenuItem
            // 
            this.aboutSuperSyncToolStripMenuItem.Name = "aboutSuperSyncToolStripMenuItem";
            this.aboutSuperSyncToolStripMenuItem.Size = new System.Drawing.Size(208, 24);
            this.aboutSuperSyncToolStripMenuItem.Text = "&About Super Sync ...";
            this.aboutSuperSyncToolStripMenuItem.Click += new System.EventHandler(this.aboutSuperSyncToolStripMenuItem_Click);
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1016, 0);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 28);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(1016, 54);
            this.toolStripContainer1.TabIndex = 1;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Font = new System.Drawing.Font("Segoe UI", 8.400001F);
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(48, 48);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripBtnSync,
            this.toolStripButton1,
            this.toolStripSeparator1,
            this.toolStripBtnNewFolder,
            this.toolStripSeparator2});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(539, 55);
            this.toolStrip1.TabIndex = 0;
            // 
            // toolStripBtnSync
            // 
            this.toolStripBtnSync.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnSync.Image")));
            this.toolStripBtnSync.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnSync.Name = "toolStripBtnSync";
            this.toolStripBtnSync.Size = new System.Drawing.Size(140, 52);
            this.toolStripBtnSync.Text = "Synchronize";
            this.toolStripBtnSync.Click += new System.EventHandler(this.toolStripBtnSync_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(162, 52);
            this.toolStripButton1.Text = "Synchronize All";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 55);
            // 
            // toolStripBtnNewFolder
            // 
            this.toolStripBtnNewFolder.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnNewFolder.Image")));
            this.toolStripBtnNewFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnNewFolder.Name = "toolStripBtnNewFolder";
            this.toolStripBtnNewFolder.Size = new System.Drawing.Size(213, 52);
            this.toolStripBtnNewFolder.Text = "New Super Sync Folder";
            this.toolStripBtnNewFolder.Click += new System.EventHandler(this.toolStripBtnNewFolder_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 55);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pbSyncProgress,
            this.lblStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 705);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1016, 23);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // pbSyncProgress
            // 
            this.pbSyncProgress.Name = "pbSyncProgress";
            this.pbSyncProgress.Size = new System.Drawing.Size(300, 17);
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(100, 18);
            this.lblStatus.Text = "Status text ...";
            // 
            // kryptonSplitContainerVertical
            // 
            this.kryptonSplitContainerVertical.Cursor = System.Windows.Forms.Cursors.Default;
            this.kryptonSplitContainerVertical.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonSplitContainerVertical.Location = new System.Drawing.Point(0, 82);
            this.kryptonSplitContainerVertical.Name = "kryptonSplitContainerVertical";
            // 
            // kryptonSplitContainerVertical.Panel1
            // 
            this.kryptonSplitContainerVertical.Panel1.Controls.Add(this.kryptonHeaderGroupLeft);
            // 
            // kryptonSplitContainerVertical.Panel2
            // 
            this.kryptonSplitContainerVertical.Panel2.Controls.Add(this.kryptonSplitContainerHorizontal);
            this.kryptonSplitContainerVertical.Size = new System.Drawing.Size(1016, 623);
            this.kryptonSplitContainerVertical.SplitterDistance = 304;
            this.kryptonSplitContainerVertical.TabIndex = 3;
            // 
            // kryptonHeaderGroupLeft
            // 
            this.kryptonHeaderGroupLeft.AutoCollapseArrow = false;
            this.kryptonHeaderGroupLeft.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.buttonSpecLeftRight});
            this.kryptonHeaderGroupLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonHeaderGroupLeft.HeaderPositionSecondary = ComponentFactory.Krypton.Toolkit.VisualOrientation.Top;
            this.kryptonHeaderGroupLeft.Location = new System.Drawing.Point(0, 0);
            this.kryptonHeaderGroupLeft.Name = "kryptonHeaderGroupLeft";
            // 
            // kryptonHeaderGroupLeft.Panel
            // 
            this.kryptonHeaderGroupLeft.Panel.Controls.Add(this.tvFolders);
            this.kryptonHeaderGroupLeft.Size = new System.Drawing.Size(304, 623);
            this.kryptonHeaderGroupLeft.TabIndex = 0;
            this.kryptonHeaderGroupLeft.ValuesPrimary.Heading = "Super Sync Folders";
            this.kryptonHeaderGroupLeft.ValuesPrimary.Image = null;
            this.kryptonHeaderGroupLeft.ValuesPrimary.ImageTransparentColor = System.Drawing.Color.White;
            this.kryptonHeaderGroupLeft.ValuesSecondary.Heading = "User defined sync folders";
            // 
            // buttonSpecLeftRight
            // 
            this.buttonSpecLeftRight.Type = ComponentFactory.Krypton.Toolkit.PaletteButtonSpecStyle.ArrowLeft;
            this.buttonSpecLeftRight.UniqueName = "14BF370CF0154C8814BF370CF0154C88";
            this.buttonSpecLeftRight.Click += new System.EventHandler(this.buttonSpecLeftRight_Click);
            // 
            // tvFolders
            // 
            this.tvFolders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvFolders.Location = new System.Drawing.Point(0, 0);
            this.tvFolders.Name = "tvFolders";
            this.tvFolders.Size = new System.Drawing.Size(302, 562);
            this.tvFolders.TabIndex = 0;
            this.tvFolders.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvFolders_NodeMouseDoubleClick);
            this.tvFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvFolders_AfterSelect);
            this.tvFolders.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tvFolders_KeyUp);
            // 
            // kryptonSplitContainerHorizontal
            // 
            this.kryptonSplitContainerHorizontal.Cursor = System.Windows.Forms.Cursors.Default;
            this.kryptonSplitContainerHorizontal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonSplitContainerHorizontal.Location = new System.Drawing.Point(0, 0);
            this.kryptonSplitContainerHorizontal.Name = "kryptonSplitContainerHorizontal";
            this.kryptonSplitContainerHorizontal.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // kryptonSplitContainerHorizontal.Panel1
            // 
            this.kryptonSplitContainerHorizontal.Panel1.Controls.Add(this.selectedFolderPairsHeaderGroup);
            // 
            // kryptonSplitContainerHorizontal.Panel2
            // 
            this.kryptonSplitContainerHorizontal.Panel2.Controls.Add(this.actionListHeaderGroup);
            this.kryptonSplitContainerHorizontal.Size = new System.Drawing.Size(707, 623);
            this.kryptonSplitContainerHorizontal.SplitterDistance = 235;
            this.kryptonSplitContainerHorizontal.TabIndex = 0;
            // 
            // selectedFolderPairsHeaderGroup
            // 
            this.selectedFolderPairsHeaderGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectedFolderPairsHeaderGroup.HeaderVisibleSecondary = false;
            this.selectedFolderPairsHeaderGroup.Location = new System.Drawing.Point(0, 0);
            this.selectedFolderPairsHeaderGroup.Name = "selectedFolderPairsHeaderGroup";
            // 
            // selectedFolderPairsHeaderGroup.Panel
            // 
            this.selectedFolderPairsHeaderGroup.Panel.Controls.Add(this.kryptonPanel2);
            this.selectedFolderPairsHeaderGroup.Panel.Controls.Add(this.kryptonHeader2);
            this.selectedFolderPairsHeaderGroup.Panel.Controls.Add(this.kryptonPanel1);
            this.selectedFolderPairsHeaderGroup.Panel.Controls.Add(this.kryptonHeader1);
            this.selectedFolderPairsHeaderGroup.Size = new System.Drawing.Size(707, 235);
            this.selectedFolderPairsHeaderGroup.TabIndex = 2;
            this.selectedFolderPairsHeaderGroup.ValuesPrimary.Heading = "Selected Super Sync Folder";
            this.selectedFolderPairsHeaderGroup.ValuesPrimary.Image = null;
            // 
            // kryptonPanel2
            // 
            this.kryptonPanel2.Controls.Add(this.lblServerFolder);
            this.kryptonPanel2.Controls.Add(this.lblServerOptions);
            this.kryptonPanel2.Controls.Add(this.pictureBox2);
            this.kryptonPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel2.Location = new System.Drawing.Point(0, 125);
            this.kryptonPanel2.Name = "kryptonPanel2";
            this.kryptonPanel2.Size = new System.Drawing.Size(705, 73);
            this.kryptonPanel2.TabIndex = 3;
            // 
            // lblServerFolder
            // 
            this.lblServerFolder.Location = new System.Drawing.Point(80, 10);
            this.lblServerFolder.Name = "lblServerFolder";
            this.lblServerFolder.Size = new System.Drawing.Size(95, 23);
            this.lblServerFolder.TabIndex = 4;
            this.lblServerFolder.Values.Text = "Server Folder";
            // 
            // lblServerOptions
            // 
            this.lblServerOptions.Location = new System.Drawing.Point(619, 47);
            this.lblServerOptions.Name = "lblServerOptions";
            this.lblServerOptions.Size = new System.Drawing.Size(75, 23);
            this.lblServerOptions.TabIndex = 3;
            this.lblServerOptions.Values.Text = "Options ...";
            this.lblServerOptions.LinkClicked += new System.EventHandler(this.lblServerOptions_LinkClicked);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.White;
            this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(10, 10);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(54, 55);
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // kryptonHeader2
            // 
            this.kryptonHeader2.Dock = System.Windows.Forms.DockStyle.Top;
            this.kryptonHeader2.HeaderStyle = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeader2.Location = new System.Drawing.Point(0, 100);
            this.kryptonHeader2.Name = "kryptonHeader2";
            this.kryptonHeader2.Size = new System.Drawing.Size(705, 25);
            this.kryptonHeader2.TabIndex = 2;
            this.kryptonHeader2.Values.Description = "Folder on remote or attached server";
            this.kryptonHeader2.Values.Heading = "SERVER FOLDER";
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.lblClientOptions);
            this.kryptonPanel1.Controls.Add(this.lblLocalFolder);
            this.kryptonPanel1.Controls.Add(this.pictureBox1);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 25);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new System.Drawing.Size(705, 75);
            this.kryptonPanel1.TabIndex = 1;
            // 
            // lblClientOptions
            // 
            this.lblClientOptions.Location = new System.Drawing.Point(619, 49);
            this.lblClientOptions.Name = "lblClientOptions";
            this.lblClientOptions.Size = new System.Drawing.Size(75, 23);
            this.lblClientOptions.TabIndex = 2;
            this.lblClientOptions.Values.Text = "Options ...";
            this.lblClientOptions.LinkClicked += new System.EventHandler(this.lblClientOptions_LinkClicked);
            // 
            // lblLocalFolder
            // 
            this.lblLocalFolder.Location = new System.Drawing.Point(80, 14);
            this.lblLocalFolder.Name = "lblLocalFolder";
            this.lblLocalFolder.Size = new System.Drawing.Size(88, 23);
            this.lblLocalFolder.TabIndex = 1;
            this.lblLocalFolder.Values.Text = "Local Folder";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.PaleTurquoise;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(10, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(54, 55);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // kryptonHeader1
            // 
            this.kryptonHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.kryptonHeader1.HeaderStyle = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeader1.Location = new System.Drawing.Point(0, 0);
            this.kryptonHeader1.Name = "kryptonHeader1";
            this.kryptonHeader1.Size = new System.Drawing.Size(705, 25);
            this.kryptonHeader1.TabIndex = 0;
            this.kryptonHeader1.Values.Description = "Folder on local computer";
            this.kryptonHeader1.Values.Heading = "LOCAL FOLDER";
            // 
            // actionListHeaderGroup
            // 
            this.actionListHeaderGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.actionListHeaderGroup.Location = new System.Drawing.Point(0, 0);
            this.actionListHeaderGroup.Name = "actionListHeaderGroup";
            // 
            // actionListHeaderGroup.Panel
            // 
            this.actionListHeaderGroup.Panel.Controls.Add(this.gridActionList);
            this.actionListHeaderGroup.Panel.Controls.Add(this.kryptonPanel3);
            this.actionListHeaderGroup.Size = new System.Drawing.Size(707, 383);
            this.actionListHeaderGroup.TabIndex = 4;
            this.actionListHeaderGroup.ValuesPrimary.Heading = "Super Sync Action List";
            this.actionListHeaderGroup.ValuesPrimary.Image = null;
            this.actionListHeaderGroup.ValuesSecondary.Heading = "Estimated transfer rate";
            // 
            // gridActionList
            // 
            this.gridActionList.AllowUserToAddRows = false;
            this.gridActionList.AllowUserToDeleteRows = false;
            this.gridActionList.BackgroundColor = System.Drawing.Color.LightSteelBlue;
            this.gridActionList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridActionList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridActionList.Location = new System.Drawing.Point(0, 0);
            this.gridActionList.MultiSelect = false;
            this.gridActionList.Name = "gridActionList";
            this.gridActionList.RowTemplate.Height = 24;
            this.gridActionList.Size = new System.Drawing.Size(705, 282);
            this.gridActionList.TabIndex = 1;
            // 
            // kryptonPanel3
            // 
            this.kryptonPanel3.Controls.Add(this.btnCancelCopy);
            this.kryptonPanel3.Controls.Add(this.btnAcceptChanges);
            this.kryptonPanel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.kryptonPanel3.Location = new System.Drawing.Point(0, 282);
            this.kryptonPanel3.Name = "kryptonPanel3";
            this.kryptonPanel3.Padding = new System.Windows.Forms.Padding(5);
            this.kryptonPanel3.Size = new System.Drawing.Size(705, 40);
            this.kryptonPanel3.TabIndex = 0;
            // 
            // btnCancelCopy
            // 
            this.btnCancelCopy.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnCancelCopy.Location = new System.Drawing.Point(5, 5);
            this.btnCancelCopy.Name = "btnCancelCopy";
            this.btnCancelCopy.Size = new System.Drawing.Size(167, 30);
            this.btnCancelCopy.TabIndex = 2;
            this.btnCancelCopy.Values.Text = "&Cancel";
            this.btnCancelCopy.Click += new System.EventHandler(this.btnCancelCopy_Click);
            // 
            // btnAcceptChanges
            // 
            this.btnAcceptChanges.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnAcceptChanges.Enabled = false;
            this.btnAcceptChanges.Location = new System.Drawing.Point(533, 5);
            this.btnAcceptChanges.Name = "btnAcceptChanges";
            this.btnAcceptChanges.Size = new System.Drawing.Size(167, 30);
            this.btnAcceptChanges.TabIndex = 1;
            this.btnAcceptChanges.Values.Text = "&Accept Changes";
            this.btnAcceptChanges.Click += new System.EventHandler(this.btnAcceptChanges_Click);
            // 
            // superSyncUpdater
            // 
            this.superSyncUpdater.AutoFileLoad = true;
            this.superSyncUpdater.ChangeDetectionMode = Microsoft.Samples.AppUpdater.ChangeDetectionModes.VersionBased;
            this.superSyncUpdater.Downloader.UpdateRetryAttempts = 3;
            this.superSyncUpdater.Poller.PollInterval = 1200;
            this.superSyncUpdater.UpdateUrl = "https://www.sync-docs.example/supersync/update/supersyncversion.xml";
            this.superSyncUpdater.OnUpdateComplete += new Microsoft.Samples.AppUpdater.AppUpdater.UpdateCompleteEventHandler(this.superSyncUpdater_OnUpdateComplete);
            // 
            // tvContextMenu
            // 
            this.tvContextMenu.Font = new System.Drawing.Font("Segoe UI", 8.400001F);
            this.tvContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.tvContextMenu.Name = "tvContextMenu";
            this.tvContextMenu.Size = new System.Drawing.Size(123, 52);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(122, 24);
            this.editToolStripMenuItem.Text = "&Edit...";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(122, 24);
            this.deleteToolStripMenuItem.Text = "&Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // SuperSyncMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 728);
            this.Controls.Add(this.kryptonSplitContainerVertical);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "SuperSyncMain";
            this.Text = "Super Sync Client";
            this.WindowActive = true;
            this.Shown += new System.EventHandler(this.SuperSyncMain_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerVertical.Panel1)).EndInit();
            this.kryptonSplitContainerVertical.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerVertical.Panel2)).EndInit();
            this.kryptonSplitContainerVertical.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerVertical)).EndInit();
            this.kryptonSplitContainerVertical.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroupLeft.Panel)).EndInit();
            this.kryptonHeaderGroupLeft.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroupLeft)).EndInit();
            this.kryptonHeaderGroupLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerHorizontal.Panel1)).EndInit();
            this.kryptonSplitContainerHorizontal.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerHorizontal.Panel2)).EndInit();
            this.kryptonSplitContainerHorizontal.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerHorizontal)).EndInit();
            this.kryptonSplitContainerHorizontal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.selectedFolderPairsHeaderGroup.Panel)).EndInit();
            this.selectedFolderPairsHeaderGroup.Panel.ResumeLayout(false);
            this.selectedFolderPairsHeaderGroup.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selectedFolderPairsHeaderGroup)).EndInit();
            this.selectedFolderPairsHeaderGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).EndInit();
            this.kryptonPanel2.ResumeLayout(false);
            this.kryptonPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblServerFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblServerOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeader2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblClientOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLocalFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeader1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionListHeaderGroup.Panel)).EndInit();
            this.actionListHeaderGroup.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.actionListHeaderGroup)).EndInit();
            this.actionListHeaderGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridActionList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel3)).EndInit();
            this.kryptonPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelCopy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAcceptChanges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.superSyncUpdater)).EndInit();
            this.tvContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }

}
