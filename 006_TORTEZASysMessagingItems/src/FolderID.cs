namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Identifies a mail folder; nothing in these parts reads a member of it yet.
    /// </summary>
    public class FolderID
    {
    }
}
