/*
 * Fixed Exchange Web Services and Microsoft Graph endpoints, each split into a base address and a
 * path or version.
 */
namespace PrinoVex.Cloud.Authenticator
{
	public class Constants
	{
		public const string ServerEWSResource = "https://outlook.office365.com/";

		public const string ServerEWSResourceVersion = "/EWS/Exchange.asmx";

		public const string ServerGraphResource = "https://graph.microsoft.com";

		public const string ServerGraphResourceVersion = "v1.0";
	}
}
