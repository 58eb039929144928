using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using SuperSyncServerInterface;

namespace SuperSync
{
    public class SuperSyncClientHelper
    {
        public delegate void FileCopyUpdateHandler(int copiedFiles, string currentFile, FileActions action, long bytesCopied, long fileLength);

        public event FileCopyUpdateHandler FileCopyUpdateEvent;

        public bool StopSync = false;

        private static readonly object _channelLock = new object();

        /// <summary>
        /// Proxy for the server's SuperSync object; the process's tcp channel (a client channel, or a server channel
        /// already registered here) carries the calls.
        /// </summary>
        public static ISuperSync SetupClientRemoting(string server, int port)
        {
            lock (_channelLock)
            {
                if (ChannelServices.GetChannel("tcp") == null)
                {
                    ChannelServices.RegisterChannel(new TcpClientChannel(), false);
                }
            }
            return (ISuperSync)Activator.GetObject(typeof(ISuperSync), "tcp://" + server + ":" + port + "/SuperSync");
        }

        /// <summary>
        /// Carries out the changes in order until StopSync, which each run starts cleared. Entries not carried out
        /// (None or failed) go into newMD5s (relative path, full left path); failures are returned by relative path.
        /// A file is reported when its copy starts and after each chunk; each entry is reported once done.
        /// </summary>
        public SortedList<string, Exception> ExecuteSyncActions(SortedList<string, SuperFileSystemInfo> changes, string leftRoot, string rightRoot,
            bool backupDeleted, string backupFolder, int backupDays, ref Dictionary<string, string> newMD5s)
        {
            SortedList<string, Exception> errors = new SortedList<string, Exception>();
            // folders whose last-write time is set from the other side once their contents are done: true = right from left
            SortedList<string, bool> folderTimes = new SortedList<string, bool>();
            // folders to delete once their contents are gone, deepest last
            List<KeyValuePair<string, string>> folderDeletes = new List<KeyValuePair<string, string>>();
            string backupRoot = null;
            StopSync = false;
            if (backupDeleted)
            {
                RemoveOldBackups(backupFolder, backupDays);
                backupRoot = Path.Combine(backupFolder, DateTime.Now.ToString("yyyyMMddHHmmss"));
            }
            for (int i = 0; i < changes.Count && !StopSync; i++)
            {
                string rel = changes.Keys[i];
                SuperFileSystemInfo info = changes.Values[i];
                string left = Path.Combine(leftRoot, rel), right = Path.Combine(rightRoot, rel);
                try
                {
                    switch (info.Action)
                    {
                        case FileActions.CopyToRight:
                            Copy(left, right, i, info);
                            folderTimes[rel] = true;
                            break;
                        case FileActions.CopyToLeft:
                            Copy(right, left, i, info);
                            folderTimes[rel] = false;
                            break;
                        case FileActions.DeleteLeft:
                            Delete(left, backupRoot, "Left", rel, folderDeletes);
                            folderTimes[rel] = false;
                            break;
                        case FileActions.DeleteRight:
                            Delete(right, backupRoot, "Right", rel, folderDeletes);
                            folderTimes[rel] = true;
                            break;
                        case FileActions.DeleteBoth:
                            Delete(left, backupRoot, "Left", rel, folderDeletes);
                            Delete(right, backupRoot, "Right", rel, folderDeletes);
                            break;
                        case FileActions.AttributesChangeLeft:
                            File.SetAttributes(left, info.Attributes);
                            break;
                        case FileActions.AttributesChangeRight:
                            File.SetAttributes(right, info.Attributes);
                            break;
                        default:
                            newMD5s[rel] = left;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    errors[rel] = ex;
                    newMD5s[rel] = left;
                }
                if (i == changes.Count - 1)
                {
                    // the last report (copiedFiles == count) comes once the folders are done too
                    FinishFolders(leftRoot, rightRoot, folderDeletes, folderTimes, errors, newMD5s);
                }
                Raise(i + 1, info, 0);
            }
            return errors;
        }

        private void Raise(int copiedFiles, SuperFileSystemInfo info, long bytes)
        {
            if (FileCopyUpdateEvent != null)
            {
                FileCopyUpdateEvent(copiedFiles, info.FullName, info.Action, bytes, info.Length);
            }
        }

        // A folder is created; a file is overwritten in chunks, each one reported, and keeps the source's attributes
        // and last-write time.
        private void Copy(string from, string to, int copiedFiles, SuperFileSystemInfo info)
        {
            if (Directory.Exists(from))
            {
                Directory.CreateDirectory(to);
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            FileCopy.CopyTo(new FileInfo(from), new FileInfo(to), (percent, bytes) => Raise(copiedFiles, info, bytes));
            File.SetAttributes(to, File.GetAttributes(from));
            SameTime(new FileInfo(from), new FileInfo(to));
        }

        private static void Delete(string path, string backupRoot, string side, string rel, List<KeyValuePair<string, string>> folderDeletes)
        {
            if (Directory.Exists(path))
            {
                folderDeletes.Add(new KeyValuePair<string, string>(rel, path));
            }
            else if (File.Exists(path))
            {
                if (backupRoot != null)
                {
                    string backup = Path.Combine(Path.Combine(backupRoot, side), rel);
                    Directory.CreateDirectory(Path.GetDirectoryName(backup));
                    File.Copy(path, backup, true);
                }
                File.Delete(path);
            }
        }

        private static void FinishFolders(string leftRoot, string rightRoot, List<KeyValuePair<string, string>> folderDeletes,
            SortedList<string, bool> folderTimes, SortedList<string, Exception> errors, Dictionary<string, string> newMD5s)
        {
            for (int i = folderDeletes.Count - 1; i >= 0; i--)
            {
                try
                {
                    Directory.Delete(folderDeletes[i].Value, false);
                }
                catch (Exception ex)
                {
                    errors[folderDeletes[i].Key] = ex;
                    newMD5s[folderDeletes[i].Key] = Path.Combine(leftRoot, folderDeletes[i].Key);
                }
            }
            // a changed entry changes its folder's last-write time on that side, and a copied folder takes its source's
            SortedList<string, bool> folders = new SortedList<string, bool>();
            foreach (KeyValuePair<string, bool> f in folderTimes)
            {
                string parent = Path.GetDirectoryName(f.Key);
                if (!string.IsNullOrEmpty(parent))
                {
                    folders[parent] = f.Value;
                }
            }
            foreach (KeyValuePair<string, bool> f in folderTimes)
            {
                folders[f.Key] = f.Value;
            }
            foreach (KeyValuePair<string, bool> f in folders)
            {
                DirectoryInfo left = new DirectoryInfo(Path.Combine(leftRoot, f.Key)), right = new DirectoryInfo(Path.Combine(rightRoot, f.Key));
                try
                {
                    if (left.Exists && right.Exists)
                    {
                        if (f.Value)
                        {
                            SameTime(left, right);
                        }
                        else
                        {
                            SameTime(right, left);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errors[f.Key] = ex;
                    newMD5s[f.Key] = Path.Combine(leftRoot, f.Key);
                }
            }
        }

        // Gives 'to' the last-write time of 'from'; where the file system keeps it coarser, 'from' takes the kept value.
        private static void SameTime(FileSystemInfo from, FileSystemInfo to)
        {
            if (to.LastWriteTimeUtc != from.LastWriteTimeUtc)
            {
                to.LastWriteTimeUtc = from.LastWriteTimeUtc;
                to.Refresh();
                if (to.LastWriteTimeUtc != from.LastWriteTimeUtc)
                {
                    from.LastWriteTimeUtc = to.LastWriteTimeUtc;
                }
            }
        }

        // Backups are kept in folders named by the time of their run.
        private static void RemoveOldBackups(string backupFolder, int backupDays)
        {
            if (!Directory.Exists(backupFolder))
            {
                return;
            }
            foreach (DirectoryInfo d in new DirectoryInfo(backupFolder).GetDirectories())
            {
                DateTime made;
                if (DateTime.TryParseExact(d.Name, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out made) &&
                    made < DateTime.Now.AddDays(-backupDays))
                {
                    d.Delete(true);
                }
            }
        }
    }
}
