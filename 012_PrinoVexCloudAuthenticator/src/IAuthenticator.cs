/*
 * Contract to obtain an access token and report administrator status.
 */
namespace PrinoVex.Cloud.Authenticator
{
	public interface IAuthenticator
	{
		string Authenticate();

		bool IsAdminUser();
	}
}
