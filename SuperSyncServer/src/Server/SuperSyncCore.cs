/*
 * Serves folder synchronization requests from remote clients under each caller's Windows identity.
 * A client sends a zipped, serialized listing of its source tree. GetSyncFileChanges compares that
 * listing with the destination directory on this machine and with the caller's saved history, and
 * returns a zipped list of per-path actions. The history file sits in the destination directory
 * and is named after the caller: SaveHistoryFile writes it, UpdateHistoryFile adjusts it,
 * DeleteHistoryFile removes it, and GetSyncFileChanges reads it. PartitionImageBackup hands its
 * arguments to a worker thread through instance fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Security;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Collections;
using SuperSyncServerInterface;
using System.Xml.Serialization;
using System.Runtime.Remoting.Lifetime;

namespace SuperSync.Server
{
    /// <summary>
    /// Deriving from MarshalByRefObject makes remote clients call this object through a proxy, so
    /// every method runs here under the caller's remoting principal.
    /// </summary>
    public class SuperSyncCore : MarshalByRefObject, ISuperSync
    {
        /// <summary>
        /// The text "SuperSync Server " plus the assembly's four-part version, built in the
        /// constructor and used as the event log source name.
        /// </summary>
        string _version;
        /// <summary>
        /// The partition imaging worker, which is checked to refuse a second concurrent run.
        /// </summary>
        Thread _partitionImageWorkerThread;

        /// <summary>
        /// Written by PartitionImageBackup before the worker starts, so the worker can read them.
        /// </summary>
        string _partitionSource;
        string _partitionDestFullPath;
        bool _partitionImageStop;

        SuperSyncCore()
        {
            Version version = this.GetType().Assembly.GetName().Version;
            _version = "SuperSync Server " + version.ToString();
        }

        /// <summary>
        /// Writes to the console first, so a message is still shown when the event log write fails.
        /// A failed write, for example an unregistered source or no permission, is printed and
        /// swallowed, so logging never throws into the calling method.
        /// </summary>
        private void LogMessage(EventLogEntryType logLevel,  string msg)
        {
            Console.WriteLine(msg);
           try
           {
                EventLog.WriteEntry(_version,  msg, logLevel);
           }
           catch (Exception ec)
           {
               Console.WriteLine(ec.ToString());
           }
        }
       
        /// <summary>
        /// Works under the caller's Windows identity when there is one; otherwise it runs as the
        /// server process.
        /// </summary>
        public void UpdateHistoryFile(string destFullPath,  string sourcePath,  string oldSourcePath)
        {
            string identityDotSuperSync = System.Threading.Thread.CurrentPrincipal.Identity.Name.Replace('\\', '.') + ".supersync";
            System.Security.Principal.WindowsIdentity identity = System.Threading.Thread.CurrentPrincipal.Identity as System.Security.Principal.WindowsIdentity;
            // C# allows using on a null resource and then skips Dispose. When an impersonation
            // context exists, disposing it reverts the thread to the process identity.
            using (identity != null ? identity.Impersonate() : null)
            {
                FileHelper.UpdatePreviousDirFiles(sourcePath, destFullPath, identityDotSuperSync, oldSourcePath);
            }
        }

        /// <summary>
        /// Builds the same identity-based name as the other history methods, so it removes the file
        /// that SaveHistoryFile wrote. File.Delete does not throw when the file is missing.
        /// </summary>
        public void DeleteHistoryFile(string destFullPath)
        {
            string identityDotSuperSync = System.Threading.Thread.CurrentPrincipal.Identity.Name.Replace('\\', '.') + ".supersync";
            System.Security.Principal.WindowsIdentity identity = System.Threading.Thread.CurrentPrincipal.Identity as System.Security.Principal.WindowsIdentity;
            using (identity != null ? identity.Impersonate() : null)
            {
                File.Delete(destFullPath + Path.DirectorySeparatorChar + identityDotSuperSync);
            }
        }

        /// <summary>
        /// Does nothing and returns silently unless the caller is an authenticated Windows
        /// identity. Errors are logged and rethrown.
        /// </summary>
        public void SaveHistoryFile(string destFullPath,  byte[] superFileSystemInfo,  string sourcePath)
        {
            System.Security.Principal.WindowsIdentity identity = System.Threading.Thread.CurrentPrincipal.Identity as System.Security.Principal.WindowsIdentity;

            if (identity != null)
                if (identity.IsAuthenticated)
                {

                    using (identity.Impersonate())
                    {
                        try
                        {
                            // Removes one trailing backslash, so the directory and file name join
                            // with exactly one separator, as in GetSyncFileChanges.
                            if (destFullPath.EndsWith("\\"))
                            {
                                destFullPath = destFullPath.Substring(0,  destFullPath.Length - 1);
                            }
                            string identityDotSuperSync = System.Threading.Thread.CurrentPrincipal.Identity.Name.Replace('\\',  '.') + ".supersync";
                            // Unzips the client bytes, then deserializes them into a list keyed
                            // like the listing used in GetSyncFileChanges.
                            SortedList<string,  SuperFileSystemInfo> sourceSuperList = ZipHelper.SortedListFromByteArray(ZipHelper.Unzip(superFileSystemInfo), sourcePath);
                            FileHelper.SavePreviousDirFiles(destFullPath, identityDotSuperSync, sourceSuperList);
                        }
                        catch (Exception exc)
                        {
                            LogMessage(EventLogEntryType.Error, exc.Message + Environment.NewLine + exc.StackTrace);
                            throw exc;
                        }
                    }
                 }
        }

        /// <summary>
        /// Returns null unless the caller is an authenticated Windows identity and the destination
        /// directory exists. Otherwise it fills one list keyed by relative path in four passes and
        /// returns it serialized and zipped. The passes are: history entries missing at the
        /// destination, history entries missing from the source, source entries compared by last
        /// write time, and destination entries unknown to the source.
        /// </summary>
        public byte[] GetSyncFileChanges(string sourceFullPath,  byte[] sourceSuperFileSystemInfoBytes, string destFullPath)
        {
            System.Security.Principal.WindowsIdentity identity = System.Threading.Thread.CurrentPrincipal.Identity as System.Security.Principal.WindowsIdentity;

            if (identity != null)
                if (identity.IsAuthenticated)
                {

                    using (identity.Impersonate())
                    {
                        try
                        {

                            // Trimming one trailing backslash from both roots lets the "+ 1"
                            // lengths below skip exactly one separator.
                            if (sourceFullPath.EndsWith("\\"))
                            {
                                sourceFullPath = sourceFullPath.Substring(0,  sourceFullPath.Length - 1);
                            }
                            if (destFullPath.EndsWith("\\"))
                            {
                                destFullPath = destFullPath.Substring(0,  destFullPath.Length - 1);
                            }

                            // A null deserialization result is treated as an empty source listing,
                            // so every later lookup sees no source files.
                            SortedList<string,  SuperFileSystemInfo> sourceSuperList = ZipHelper.SortedListFromByteArray(ZipHelper.Unzip(sourceSuperFileSystemInfoBytes), sourceFullPath);
                            if (sourceSuperList == null)
                            {
                                sourceSuperList = new SortedList<string,  SuperFileSystemInfo>();
                            }

                            // 100 is only the starting capacity; the list grows as entries are
                            // added.
                            SortedList<string,  SuperFileSystemInfo> compareList = new SortedList<string,  SuperFileSystemInfo>(100);

                            DirectoryInfo destDir = new DirectoryInfo(destFullPath);
                            if (destDir.Exists)
                            {
                                // The lookups below use relative names as keys, so this list must
                                // be keyed by paths relative to destFullPath, with no leading or
                                // trailing separator.
                                SortedList<string,  FileSystemInfo> destFiles = FileHelper.RecurseDirGetFiles(destFullPath);
                                Crc32 crc32 = new Crc32();
                                UTF32Encoding enc = new UTF32Encoding();
                                // Example: sourceFullPath "C:\src" has length 6, so
                                // sourceFullPathLen is 7 and "C:\src\a\b.txt" yields "a\b.txt".
                                // The directory entry "C:\src\a\" has length 9, and Substring(7, 9
                                // - 7 - 1) yields "a".
                                int destFullPathLen = destFullPath.Length + 1;
                                int sourceFullPathLen = sourceFullPath.Length + 1;

                                // Computes a second possible history name: the CRC32 of the UTF-32
                                // bytes of the identity name.
                                string checksumName = crc32.ComputeChecksum(enc.GetBytes(System.Threading.Thread.CurrentPrincipal.Identity.Name)).ToString() + ".supersync";
                                string identityDotSuperSync = System.Threading.Thread.CurrentPrincipal.Identity.Name.Replace('\\',  '.') + ".supersync";

                                // A history file stored under the checksum name is renamed to the
                                // identity-based name before loading, so the load below finds it.
                                // If both files exist, File.Move throws, and the call is logged
                                // and rethrown.
                                if (File.Exists(destFullPath + Path.DirectorySeparatorChar + checksumName))
                                {
                                    File.Move(destFullPath + Path.DirectorySeparatorChar + checksumName,  destFullPath + Path.DirectorySeparatorChar + identityDotSuperSync);
                                }

                                // load this user previous history directory, compare, replay changes.
                                SortedList<string,  SuperFileSystemInfo> previousFiles = FileHelper.LoadPreviousDirFiles(sourceFullPath,  destFullPath, identityDotSuperSync);

                                string relativeName = null;
                                // When there is no history, this pass and the next are skipped;
                                // only the source and destination comparisons produce entries.
                                if (previousFiles != null)
                                {
                                    foreach (SuperFileSystemInfo fsInfo in previousFiles.Values)
                                    {
                                        // History FullName values are cut with the source root
                                        // length, so they must begin with sourceFullPath and a
                                        // separator.
                                        if (fsInfo.FullName.EndsWith("\\"))
                                        {
                                            relativeName = fsInfo.FullName.Substring(sourceFullPathLen,  fsInfo.FullName.Length - sourceFullPathLen - 1);
                                        }
                                        else
                                        {
                                            relativeName = fsInfo.FullName.Substring(sourceFullPathLen);
                                        }
                                       
                                        // The ContainsKey check before Add matters because
                                        // SortedList.Add throws on a duplicate key. A repeated
                                        // relative name is marked Unchanged instead.
                                        if (!destFiles.ContainsKey(relativeName))
                                        {
                                            // this file was in the source and no longer exists.
                                            if (compareList.ContainsKey(relativeName))
                                            {
                                                //already added to delete list, another sync was made.
                                                SuperFileSystemInfo superFSInfo = compareList.Values[compareList.IndexOfKey(relativeName)];
                                                // The entry stays in the returned list, with its
                                                // action reset.
                                                superFSInfo.Action = FileActions.Unchanged;
                                            }
                                            else
                                            {
                                                // has been deleted from source since last sync, delete off dest.
                                                SuperFileSystemInfo sfsInfo = new SuperFileSystemInfo();
                                                // The entry is built from the history metadata,
                                                // keyed and named by the relative path.
                                                sfsInfo.Action = FileActions.DeletedSource;
                                                sfsInfo.Attributes = fsInfo.Attributes;
                                                sfsInfo.Comparision = ComparisonResult.DoesNotExistInDestination;
                                                sfsInfo.CreationTimeUtc = fsInfo.CreationTimeUtc;
                                                sfsInfo.Extension = fsInfo.Extension;
                                                sfsInfo.FullName = relativeName;
                                                sfsInfo.LastAccessTimeUtc = fsInfo.LastAccessTimeUtc;
                                                sfsInfo.LastWriteTimeUtc = fsInfo.LastWriteTimeUtc;
                                                sfsInfo.Length = fsInfo.Length;
                                                sfsInfo.Name = fsInfo.Name;

                                                compareList.Add(sfsInfo.FullName,  sfsInfo);
                                            }
                                        }
                                    }
                                }

                                // deleted on dest, need to replay on source the new file.
                                if (previousFiles != null)
                                {
                                    foreach (SuperFileSystemInfo fsInfo in previousFiles.Values)
                                    {
                                        if (fsInfo.FullName.EndsWith("\\"))
                                        {
                                            relativeName = fsInfo.FullName.Substring(sourceFullPathLen,  fsInfo.FullName.Length - sourceFullPathLen - 1);
                                        }
                                        else
                                        {
                                            relativeName = fsInfo.FullName.Substring(sourceFullPathLen);
                                        }

                                        // This pass checks the same history against the client's
                                        // source listing rather than the destination.
                                        if (!sourceSuperList.ContainsKey(relativeName))
                                        {
                                            if (compareList.ContainsKey(relativeName))
                                            {
                                                //already added to delete list, another sync was made.
                                                SuperFileSystemInfo superFSInfo = compareList.Values[compareList.IndexOfKey(relativeName)];
                                                // Trace: a file in history but missing from both
                                                // destination and source gets DeletedSource in the
                                                // first pass, then Unchanged here, so neither side
                                                // acts on it.
                                                superFSInfo.Action = FileActions.Unchanged;                                                
                                            }
                                            else
                                            {
                                                // has been deleted from dest since last sync, make available to delete on source.
                                                SuperFileSystemInfo sfsInfo = new SuperFileSystemInfo();
                                                // Marks a path that existed at the last sync and is
                                                // now absent from the source listing.
                                                sfsInfo.Action = FileActions.DeletedDestination;
                                                sfsInfo.Attributes = fsInfo.Attributes;
                                                sfsInfo.Comparision = ComparisonResult.DoesNotExistInSource;
                                                sfsInfo.CreationTimeUtc = fsInfo.CreationTimeUtc;
                                                sfsInfo.Extension = fsInfo.Extension;
                                                sfsInfo.FullName = relativeName;
                                                sfsInfo.LastAccessTimeUtc = fsInfo.LastAccessTimeUtc;
                                                sfsInfo.LastWriteTimeUtc = fsInfo.LastWriteTimeUtc;
                                                sfsInfo.Length = fsInfo.Length;
                                                sfsInfo.Name = fsInfo.Name;

                                                compareList.Add(sfsInfo.FullName,  sfsInfo);
                                            }
                                        }
                                    }
                                }

                                // compare the dest files to the previous synced versions
                                foreach (SuperFileSystemInfo superFSInfo in sourceSuperList.Values)
                                {
                                    if (superFSInfo.FullName.EndsWith("\\"))
                                    {
                                        relativeName = superFSInfo.FullName.Substring(sourceFullPathLen,  superFSInfo.FullName.Length - sourceFullPathLen - 1);
                                    }
                                    else
                                    {
                                        relativeName = superFSInfo.FullName.Substring(sourceFullPathLen);
                                    }                                    
                                    
                                    // Only paths present on both sides reach the time comparison.
                                    // Neither earlier pass can have added them, since those passes
                                    // add only paths missing from one side, so the Adds below
                                    // cannot collide.
                                    if (destFiles.ContainsKey(relativeName))
                                    {
                                        FileSystemInfo foundFSInfo = destFiles.Values[destFiles.IndexOfKey(relativeName)];
                                        // A strictly newer source time reports the source
                                        // metadata, including Length. A strictly newer destination
                                        // time reports the destination metadata without Length,
                                        // which FileSystemInfo does not provide. Equal times
                                        // produce no entry.
                                        if (superFSInfo.LastWriteTimeUtc > foundFSInfo.LastWriteTimeUtc)
                                        {
                                            SuperFileSystemInfo sfsInfo = new SuperFileSystemInfo();
                                            // The directory check here uses the source attributes,
                                            // while the other branch uses the destination
                                            // attributes.
                                            if ((superFSInfo.Attributes & FileAttributes.Directory) != 0)
                                            {
                                                sfsInfo.Action = FileActions.SourceDirectoryNewerThanPrevious;
                                            }
                                            else
                                            {
                                                sfsInfo.Action = FileActions.SourceNewerThanPrevious;
                                            }                                            
                                            sfsInfo.Attributes = superFSInfo.Attributes;
                                            sfsInfo.Comparision = ComparisonResult.SourceLastWriteTimeIsNewer;
                                            sfsInfo.CreationTimeUtc = superFSInfo.CreationTimeUtc;
                                            sfsInfo.Extension = superFSInfo.Extension;
                                            sfsInfo.FullName = relativeName;
                                            sfsInfo.LastAccessTimeUtc = superFSInfo.LastAccessTimeUtc;
                                            sfsInfo.LastWriteTimeUtc = superFSInfo.LastWriteTimeUtc;
                                            sfsInfo.Length = superFSInfo.Length;
                                            sfsInfo.Name = superFSInfo.Name;
                                            compareList.Add(relativeName,  sfsInfo);
                                        }
                                        else if (superFSInfo.LastWriteTimeUtc < foundFSInfo.LastWriteTimeUtc)
                                        {
                                            SuperFileSystemInfo sfsInfo = new SuperFileSystemInfo();
                                            if ((foundFSInfo.Attributes & FileAttributes.Directory) != 0)
                                            {
                                                sfsInfo.Action = FileActions.PreviousDirectoryNewerThanSource;
                                            }
                                            else
                                            {
                                                sfsInfo.Action = FileActions.PreviousNewerThanSource;
                                            }                                            
                                            sfsInfo.Attributes = foundFSInfo.Attributes;
                                            sfsInfo.Comparision = ComparisonResult.DestinationLastWriteTimeIsNewer;
                                            sfsInfo.CreationTimeUtc = foundFSInfo.CreationTimeUtc;
                                            sfsInfo.Extension = foundFSInfo.Extension;
                                            sfsInfo.FullName = relativeName;
                                            sfsInfo.LastAccessTimeUtc = foundFSInfo.LastAccessTimeUtc;
                                            sfsInfo.LastWriteTimeUtc = foundFSInfo.LastWriteTimeUtc;
                                            sfsInfo.Name = foundFSInfo.Name;
                                            compareList.Add(relativeName,  sfsInfo);
                                        } //else its the same file, do nothing.
                                    }
                                    else if (!compareList.ContainsKey(relativeName))
                                    {
                                        SuperFileSystemInfo sfsInfo = new SuperFileSystemInfo();
                                        // A source path with no destination copy and no history
                                        // entry is reported as newer, with the comparison result
                                        // DoesNotExistInDestination.
                                        sfsInfo.Action = FileActions.SourceNewerThanPrevious;
                                        sfsInfo.Attributes = superFSInfo.Attributes;
                                        sfsInfo.Comparision = ComparisonResult.DoesNotExistInDestination;
                                        sfsInfo.CreationTimeUtc = superFSInfo.CreationTimeUtc;
                                        sfsInfo.Extension = superFSInfo.Extension;
                                        sfsInfo.FullName = relativeName;
                                        sfsInfo.LastAccessTimeUtc = superFSInfo.LastAccessTimeUtc;
                                        sfsInfo.LastWriteTimeUtc = superFSInfo.LastWriteTimeUtc;
                                        sfsInfo.Length = superFSInfo.Length;
                                        sfsInfo.Name = superFSInfo.Name;
                                        compareList.Add(relativeName,  sfsInfo);
                                    }
                                }

                                // what if its added on the external site? we need to also pack this up and replicate new files as well.
                                foreach (FileSystemInfo destFSInfo in destFiles.Values)
                                {
                                    if (destFSInfo.FullName.EndsWith("\\"))
                                    {
                                        relativeName = destFSInfo.FullName.Substring(destFullPathLen,  destFSInfo.FullName.Length - destFullPathLen - 1);
                                    }
                                    else
                                    {
                                        relativeName = destFSInfo.FullName.Substring(destFullPathLen);
                                    }

                                    // A destination path absent from the source is added only if
                                    // it is not already listed. For example, a file created at the
                                    // destination since the last sync is in neither the history
                                    // nor the source, so it is added here.
                                    if (!sourceSuperList.ContainsKey(relativeName) && !compareList.ContainsKey(relativeName))
                                    {
                                        SuperFileSystemInfo sfsInfo = new SuperFileSystemInfo();
                                        sfsInfo.Action = FileActions.PreviousNewerThanSource;
                                        sfsInfo.Attributes = destFSInfo.Attributes;
                                        sfsInfo.Comparision = ComparisonResult.DoesNotExistInSource;
                                        sfsInfo.CreationTimeUtc = destFSInfo.CreationTimeUtc;
                                        sfsInfo.Extension = destFSInfo.Extension;
                                        sfsInfo.FullName = relativeName;
                                        sfsInfo.LastAccessTimeUtc = destFSInfo.LastAccessTimeUtc;
                                        sfsInfo.LastWriteTimeUtc = destFSInfo.LastWriteTimeUtc;
                                        sfsInfo.Name = destFSInfo.Name;
                                        compareList.Add(relativeName,  sfsInfo);
                                    }
                                }                               

                                // Serializing and then zipping mirrors the unzip and deserialize
                                // steps applied to the client input.
                                return ZipHelper.Zip(ZipHelper.SortedListToByteArray(compareList));
                            }
                            else
                            {
                                // A missing destination directory produces null rather than an
                                // empty list, so callers must handle null.
                                return null;
                            }
                        }
                        catch (Exception exc)
                        {
                            // Errors are written to the console and the event log before being
                            // rethrown to the remote caller.
                            LogMessage(EventLogEntryType.Error, exc.Message + Environment.NewLine + exc.StackTrace);
                            throw exc;
                        }
                    }
                }   
            // Reached only when the caller is not an authenticated Windows identity.
            return null;
        }

        public void AppendImage(string destFullPath,  byte[] imageBytes)
        {
        }

        /// <summary>
        /// Returns right after starting the worker and does not wait for it. A second call while
        /// this instance's worker is alive throws.
        /// </summary>
        public void PartitionImageBackup(string sourcePartition,  string destFullPath)
        {
            if (_partitionImageWorkerThread != null && _partitionImageWorkerThread.IsAlive)
                throw new Exception("Partition imaging process already running. Cannot run until the first run is finished or stopped.");

            // The stop flag and both paths are set before Start, so the new thread reads the
            // values for this run.
            _partitionImageStop = false;
            _partitionSource = sourcePartition;
            _partitionDestFullPath = destFullPath;
            _partitionImageWorkerThread = new Thread(StartPartitionImageBackup);
            _partitionImageWorkerThread.Start();
        }

        void StartPartitionImageBackup()
        {
        }
    }
}
