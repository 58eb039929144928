/*
 * Plain data holders: a settings object whose initializers switch three options on and leave the
 * rest false or null, plus one wrapper for a string array and one for a single string.
 */
using System;

namespace SuperSync
{
    // Will hold the program settings
    // Default constructor always encapsulates the default settings
    public class Settings
    {
        public bool CompareFiles { get; set; }

        public bool OverwriteDiffSizefiles { get; set; } = true;

        public bool OverwriteAllFiles { get; set; }

        public bool RecycleFiles { get; set; }

        public bool ReviewDeletingFiles { get; set; } = true;

        public bool CreateRootFolder { get; set; } = true;

        public bool MoveDeletedFiles { get; set; }

        /// <summary>
        /// Has no initializer, so a new Settings holds null here.
        /// </summary>
        public string DeletedFilesFolder { get; set; }

        public bool GenerateSyncReport { get; set; }

        public bool AllowFixedTargetDrive { get; set; }

        public bool AllowRemovableSourceDrive { get; set; }

        public bool AllowSameDrive { get; set; }

    }

    public class BoardMessage
    {
        /// <summary>
        /// Starts null until assigned.
        /// </summary>
        public String[] MessageArray { get; set; }
    }

    public class SyncObjects
    {
        public String SyncObject { get; set; }
    }
}
