namespace MailXaminerCommonUtility
{
    /// <summary>
    /// One hop of a message: the server it left, the server that received it, and when.
    /// </summary>
    public class EmailIPDetails
    {
        public string SourceIP { get; set; }

        public string DestinationIP { get; set; }

        public string Time { get; set; }
    }
}
