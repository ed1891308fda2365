/*
 * Signs a user in interactively through an MSAL public client, using the client ID and scopes from
 * AuthConfig, and keeps the access token in AuthToken. IsAdminUser relies on that token, so
 * Authenticate must run first. It sends the token as a bearer header to Microsoft Graph and pages
 * through the user's memberships looking for an administrator role. Async calls are blocked on, so
 * both methods stay synchronous. A static assembly-resolve handler loads missing dependencies from
 * a SysCloudAuth folder beside the executing assembly.
 */
using Microsoft.Graph;
using Microsoft.Identity.Client;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading.Tasks;

namespace PrinoVex.Cloud.Authenticator
{
	public class O365Authenticator : IAuthenticator
	{
		private readonly AuthConfig _authConfig;

		public string AuthToken { get; private set; }

		public O365Authenticator(AuthConfig AuthConfig)
		{
			_authConfig = AuthConfig ?? throw new ArgumentNullException("AuthConfig");
		}

		public string Authenticate()
		{
			PublicClientApplicationOptions options = new PublicClientApplicationOptions
			{
				ClientId = _authConfig.ClientID
			};
			IPublicClientApplication pca = PublicClientApplicationBuilder.CreateWithApplicationOptions(options).WithRedirectUri("http://localhost").Build();
			AuthenticationResult authResult = null;
			// Blocks until the interactive sign-in ends; a failure or cancellation surfaces here
			// as an AggregateException.
			Task.Run(delegate
			{
				authResult = pca.AcquireTokenInteractive(_authConfig.Scopes).ExecuteAsync().Result;
			}).Wait();
			AuthToken = authResult.AccessToken;
			return AuthToken;
		}

		public bool IsAdminUser()
		{
			// Removing before adding keeps one handler, however many calls and instances there are.
			AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
			AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
			GraphServiceClient graphClient = GetGraphServiceClient(AuthToken);
			var userMemberOfRequest = graphClient.Me.MemberOf.Request();
			// Every page of memberships is read until an admin role is found.
			while (userMemberOfRequest != null)
			{
				var userMemberOfPage = Task.Run(() => userMemberOfRequest.GetAsync()).Result;
				// Because && binds tighter than ||, a role named "Global Administrator" in any
				// letter case matches on its own. "Company Administrator" also needs the
				// directoryRole OData type.
				if (userMemberOfPage.Where(delegate (DirectoryObject membership)
				{
					return membership is DirectoryRole;
				}).Cast<DirectoryRole>()
					.ToList()
					.FirstOrDefault((DirectoryRole role) => (role.ODataType.Equals("#microsoft.graph.directoryRole") && role.DisplayName.ToUpper().Equals("COMPANY ADMINISTRATOR")) || role.DisplayName.ToUpper().Equals("GLOBAL ADMINISTRATOR")) != null)
				{
					return true;
				}
				// The last page has no next request, which ends the loop and returns false.
				userMemberOfRequest = userMemberOfPage.NextPageRequest;
			}
			return false;
		}

		private GraphServiceClient GetGraphServiceClient(string AuthToken)
		{
			return new GraphServiceClient("https://graph.microsoft.com/v1.0", new DelegateAuthenticationProvider(delegate (HttpRequestMessage requestMessage)
			{
				requestMessage.Headers.Authorization = new AuthenticationHeaderValue("bearer", AuthToken);
				return Task.CompletedTask;
			}), null);
		}

		private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			if (args.Name.Contains(".resources"))
			{
				return null;
			}
			// Reuses an already loaded assembly with the exact requested full name instead of
			// loading a second copy.
			Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault((Assembly a) => a.FullName == args.Name);
			if (assembly != null)
			{
				return assembly;
			}
			// For example, "Microsoft.Graph, Version=..." becomes "Microsoft.Graph.dll"; LoadFrom
			// throws if that file is absent.
			string assemblyName = args.Name.Split(',')[0] + ".dll";
			string parentDirectory = Path.Combine(Directory.GetParent(Assembly.GetExecutingAssembly().Location).ToString(), "SysCloudAuth");
			string assemblyFullPath = Path.Combine(parentDirectory, assemblyName);
			return Assembly.LoadFrom(assemblyFullPath);
		}
	}
}
