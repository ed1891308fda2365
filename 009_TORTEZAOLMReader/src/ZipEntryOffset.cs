namespace TORTEZA.OLMReader
{
    /// <summary>
    /// Position of an entry inside the archive; nothing in these parts reads a member of it yet.
    /// </summary>
    public class ZipEntryOffset
    {
    }
}
