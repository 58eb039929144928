using System;
using System.IO;

namespace SuperSync
{
    public static class FileCopy
    {
        /// <summary>
        /// Copies in chunks and reports the percentage done, from 0 to 100. The copy keeps the
        /// source's last write time, as FileInfo.CopyTo does.
        /// </summary>
        public static void CopyTo(FileInfo source, FileInfo target, Action<int> percent)
        {
            CopyTo(source, target, (done, bytes) => percent(done));
        }

        /// <summary>
        /// The same copy, reporting with the percentage the bytes of each chunk written (0 at the start and for an empty file).
        /// </summary>
        public static void CopyTo(FileInfo source, FileInfo target, Action<int, long> percent)
        {
            byte[] buffer = new byte[1048576];
            long copied = 0;
            percent(0, 0);
            using (FileStream reader = source.OpenRead())
            using (FileStream writer = new FileStream(target.FullName, FileMode.Create, FileAccess.Write))
            {
                int read;
                while ((read = reader.Read(buffer, 0, buffer.Length)) > 0)
                {
                    writer.Write(buffer, 0, read);
                    copied += read;
                    percent((int)(copied * 100 / Math.Max(reader.Length, 1)), read);
                }
            }
            if (copied == 0)
            {
                percent(100, 0);
            }
            File.SetLastWriteTimeUtc(target.FullName, source.LastWriteTimeUtc);
        }
    }
}
