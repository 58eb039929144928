/*
 * Snapshots a folder tree for syncing and keeps that snapshot as a history file in the destination
 * folder. RecurseDirGetFiles walks every file and folder below a root, skips files ending in
 * .supersync, and keys each entry by its path relative to the root. RecurseDirGetSuperFiles copies
 * each entry's metadata into serializable SuperFileSystemInfo objects. SavePreviousDirFiles
 * serializes and gzips such a list into destFullPath, and LoadPreviousDirFiles undoes both steps.
 * UpdatePreviousDirFiles loads a list, rebases its stored full paths and saves it again.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SuperSyncServerInterface
{
    public static class FileHelper
    {
        static readonly char[] Separators = { '\\', '/' };

        /// <summary>
        /// Cuts rootPath's length off fullName, then trims slashes from both ends, so fullName must
        /// begin with rootPath. Example: root "C:\Data\" trims to "C:\Data" (7 chars), so
        /// "C:\Data\Sub\a.txt" becomes "\Sub\a.txt" and then "Sub\a.txt".
        /// </summary>
        internal static string RelativeName(string rootPath, string fullName)
        {
            return fullName.Substring(rootPath.TrimEnd(Separators).Length).Trim(Separators);
        }

        // every file and folder below root, keyed by relative path, history files left out
        public static SortedList<string, FileSystemInfo> RecurseDirGetFiles(string root)
        {
            SortedList<string, FileSystemInfo> list = new SortedList<string, FileSystemInfo>();
            DirectoryInfo rootDir = new DirectoryInfo(root);
            // Files and folders at all depths come back together. The filter drops only files, so
            // a folder named "x.supersync" is still listed.
            foreach (FileSystemInfo info in rootDir.GetFileSystemInfos("*", SearchOption.AllDirectories))
                if (!(info is FileInfo && info.Name.EndsWith(".supersync", StringComparison.OrdinalIgnoreCase)))
                    list.Add(RelativeName(rootDir.FullName, info.FullName), info);
            return list;
        }

        public static SortedList<string, SuperFileSystemInfo> RecurseDirGetSuperFiles(string root)
        {
            SortedList<string, SuperFileSystemInfo> list = new SortedList<string, SuperFileSystemInfo>();
            foreach (KeyValuePair<string, FileSystemInfo> entry in RecurseDirGetFiles(root))
            {
                FileSystemInfo info = entry.Value;
                SuperFileSystemInfo s = new SuperFileSystemInfo();
                s.Attributes = info.Attributes;
                s.CreationTimeUtc = info.CreationTimeUtc;
                s.LastAccessTimeUtc = info.LastAccessTimeUtc;
                s.LastWriteTimeUtc = info.LastWriteTimeUtc;
                s.Extension = info.Extension;
                s.FullName = info.FullName;
                s.Name = info.Name;
                // Folders have no length of their own and are stored as 0.
                s.Length = info is FileInfo ? ((FileInfo)info).Length : 0;
                list.Add(entry.Key, s);
            }
            return list;
        }

        public static void SavePreviousDirFiles(string destFullPath, string fileName, SortedList<string, SuperFileSystemInfo> list)
        {
            // The list is serialized first and gzipped second, and any existing file of that name
            // is overwritten; LoadPreviousDirFiles reads it back in the reverse order.
            File.WriteAllBytes(destFullPath + Path.DirectorySeparatorChar + fileName, ZipHelper.Zip(ZipHelper.SortedListToByteArray(list)));
        }

        public static SortedList<string, SuperFileSystemInfo> LoadPreviousDirFiles(string sourceFullPath, string destFullPath, string fileName)
        {
            string path = destFullPath + Path.DirectorySeparatorChar + fileName;
            // A missing history file gives null, not an empty list, so callers must treat null as
            // having no previous snapshot.
            if (!File.Exists(path))
                return null;
            return ZipHelper.SortedListFromByteArray(ZipHelper.Unzip(File.ReadAllBytes(path)));
        }

        // moves the history's FullNames from oldSourcePath to sourcePath
        public static void UpdatePreviousDirFiles(string sourcePath, string destFullPath, string fileName, string oldSourcePath)
        {
            SortedList<string, SuperFileSystemInfo> list = LoadPreviousDirFiles(oldSourcePath, destFullPath, fileName);
            // With no history file, nothing is rewritten and no file is created.
            if (list == null)
                return;
            foreach (SuperFileSystemInfo info in list.Values)
                info.FullName = sourcePath.TrimEnd(Separators) + info.FullName.Substring(oldSourcePath.TrimEnd(Separators).Length);
            SavePreviousDirFiles(destFullPath, fileName, list);
        }
    }
}
