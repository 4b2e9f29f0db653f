using System;

namespace CalneRaNet.FileHandling
{
    /// <summary>
    /// Which file date FireExplorer shows.
    /// </summary>
    public enum FireExplorerDateField
    {
        Created,
        Modified
    }

    /// <summary>
    /// Store of file metadata, by path and the file's last modification time.
    /// </summary>
    internal interface IMetadataCache
    {
        FileMetaData GetCached(string filePath);
        DateTime GetLastModified(string filePath);
        void Store(string filePath, FileMetaData metadata, DateTime fileLastModified);
    }
}
