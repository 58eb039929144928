/*
 * Defines the serializable metadata snapshot of a file or folder that sync lists carry, along with
 * the action and comparison result assigned to it.
 */
using System;
using System.IO;

namespace SuperSyncServerInterface
{
    public enum FileActions
    {
        None,
        CopyToLeft,
        CopyToRight,
        DeleteLeft,
        DeleteRight,
        DeleteBoth,
        AttributesChangeLeft,
        AttributesChangeRight,
        /// <summary>
        /// The members from here on are aliases, not new values. Unchanged is 0, like None; the
        /// newer-than members equal CopyToRight or CopyToLeft; the deleted ones equal DeleteLeft or
        /// DeleteRight. ToString on such a value may give either name.
        /// </summary>
        Unchanged = None,
        SourceNewerThanPrevious = CopyToRight,
        SourceDirectoryNewerThanPrevious = CopyToRight,
        PreviousNewerThanSource = CopyToLeft,
        PreviousDirectoryNewerThanSource = CopyToLeft,
        DeletedSource = DeleteLeft,
        DeletedDestination = DeleteRight
    }

    public enum ComparisonResult
    {
        DoesNotExistInSource,
        DoesNotExistInDestination,
        SourceLastWriteTimeIsNewer,
        DestinationLastWriteTimeIsNewer
    }

    /// <summary>
    /// BinaryFormatter in ZipHelper needs this attribute. It stores the properties' hidden backing
    /// fields by name, so renaming a property breaks reading history files written before the
    /// rename.
    /// </summary>
    [Serializable]
    public class SuperFileSystemInfo
    {
        public FileActions Action { get; set; }
        public ComparisonResult Comparision { get; set; }
        public FileAttributes Attributes { get; set; }
        public DateTime CreationTimeUtc { get; set; }
        public DateTime LastAccessTimeUtc { get; set; }
        public DateTime LastWriteTimeUtc { get; set; }
        public string Extension { get; set; }
        public string FullName { get; set; }
        public string Name { get; set; }
        public long Length { get; set; }
    }
}
