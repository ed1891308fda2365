/*
 * Immutable value pairing a folder identifier with a zip entry offset, both set only through the
 * constructor.
 */
using TORTEZA.SysMessagingItems;
using System.Xml.XPath;
namespace TORTEZA.OLMReader
{ 
    public struct FolderEntryForQuickScan
    {
        public FolderID FolderId { get; }
        public ZipEntryOffset ZipEntryOffset { get; }

        /// <summary>
        /// Stores both arguments as given, without any checks.
        /// </summary>
        public FolderEntryForQuickScan(FolderID folderId, ZipEntryOffset zipEntryOffset)
        {
            FolderId = folderId;
            ZipEntryOffset = zipEntryOffset;
        }
    }
}
