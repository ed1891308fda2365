namespace MailXaminerCommonHelper
{
   /// <summary>
   /// Holds no members, so any instance returned by the parser carries no header values.
   /// </summary>
   public class HeaderDetails
    {
        #region PROPERTIES

        #endregion
    }
}
