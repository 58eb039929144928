/*
 * Remote sync contract: compare a serialized source list against a destination, and save, delete
 * or rebase that destination's history file.
 */
using System;

namespace SuperSyncServerInterface
{
    public interface ISuperSync
    {
        byte[] GetSyncFileChanges(string sourceFullPath, byte[] sourceList, string destFullPath);
        void SaveHistoryFile(string destFullPath, byte[] list, string sourcePath);
        void DeleteHistoryFile(string destFullPath);
        void UpdateHistoryFile(string destFullPath, string sourcePath, string oldSourcePath);
    }
}
