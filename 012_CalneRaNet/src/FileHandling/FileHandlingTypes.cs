using System;

namespace CalneRaNet.FileHandling
{
    /// <summary>
    /// Koji se datum datoteke prikazuje u FireExploreru.
    /// </summary>
    public enum FireExplorerDateField
    {
        Created,
        Modified
    }

    /// <summary>
    /// Spremište metapodataka datoteka, po putanji i vremenu zadnje izmjene datoteke.
    /// </summary>
    internal interface IMetadataCache
    {
        FileMetaData GetCached(string filePath);
        DateTime GetLastModified(string filePath);
        void Store(string filePath, FileMetaData metadata, DateTime fileLastModified);
    }
}
