/*
 * Holds colon-prefixed string constants naming client request commands, such as indexing,
 * searching, loading a DLL and creating an instance.
 */
namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Const members are implicitly static, so callers read them as ClientRequest.SEARCH without an
    /// instance.
    /// </summary>
    public class ClientRequest
    {
        public const string INDEX = ":INDEX";
        public const string RESET = ":ResetVariables";
        public const string LOAD_DLL = ":LoadDll";
        public const string SEARCH = ":Search";
        public const string CREATE = ":CreateInstance";
        public const string IS_INSTANTIATED = ":IsSearchObjectInstantiated";
        public const string GETLIST_OF_FIELDS = ":GetListOfFieldsForIndexing";
        public const string GETLIST_FROM_XML = ":GetDllNameAndCategoryFromXmlFile";
        public const string PARAMS = ":PARAMS";
    }
}
