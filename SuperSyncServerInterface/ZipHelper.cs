/*
 * Turns sync lists into bytes and back. BinaryFormatter serializes a SortedList of
 * SuperFileSystemInfo, and gzip compresses or expands byte arrays. FileHelper chains
 * serialize-then-zip to write history files and unzip-then-deserialize to read them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;

namespace SuperSyncServerInterface
{
    public static class ZipHelper
    {
        public static byte[] Zip(byte[] bytes)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // The GZipStream has to be disposed before ToArray, because only then does it
                // write its last block and footer. Disposing it also closes ms, and ToArray still
                // works on a closed MemoryStream.
                using (GZipStream gz = new GZipStream(ms, CompressionMode.Compress))
                    gz.Write(bytes, 0, bytes.Length);
                return ms.ToArray();
            }
        }

        public static byte[] Unzip(byte[] bytes)
        {
            using (GZipStream gz = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress))
            using (MemoryStream ms = new MemoryStream())
            {
                gz.CopyTo(ms);
                return ms.ToArray();
            }
        }

        public static byte[] SortedListToByteArray(SortedList<string, SuperFileSystemInfo> list)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, list);
                return ms.ToArray();
            }
        }

        public static SortedList<string, SuperFileSystemInfo> SortedListFromByteArray(byte[] bytes)
        {
            using (MemoryStream ms = new MemoryStream(bytes))
                return (SortedList<string, SuperFileSystemInfo>)new BinaryFormatter().Deserialize(ms);
        }

        // keys each entry by its FullName relative to rootPath
        public static SortedList<string, SuperFileSystemInfo> SortedListFromByteArray(byte[] bytes, string rootPath)
        {
            SortedList<string, SuperFileSystemInfo> list = new SortedList<string, SuperFileSystemInfo>();
            // Re-keys each entry by its path relative to rootPath, so lists from different roots
            // share keys; for example, "C:\Src\a.txt" under "C:\Src" becomes "a.txt". Add throws
            // if two entries map to the same key.
            foreach (SuperFileSystemInfo info in SortedListFromByteArray(bytes).Values)
                list.Add(FileHelper.RelativeName(rootPath, info.FullName), info);
            return list;
        }
    }
}
