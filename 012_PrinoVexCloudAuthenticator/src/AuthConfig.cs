/*
 * Holds the client ID, scopes, user address and domain used for sign-in. The values are set
 * through chained calls that each validate their argument and return the same instance. Build does
 * no checks and returns that instance, so any value never set stays null.
 */
using System;
using System.Collections.Generic;

namespace PrinoVex.Cloud.Authenticator
{
	public class AuthConfig
	{
		public string ClientID { get; private set; }

		public string UserEmailAddress { get; private set; }

		public List<string> Scopes { get; private set; }

		public string DomainName { get; private set; }

		public AuthConfig SetClientID(string ClientID)
		{
			if (string.IsNullOrEmpty(ClientID))
			{
				throw new ArgumentNullException("ClientID");
			}
			this.ClientID = ClientID;
			return this;
		}

		public AuthConfig SetScopes(List<string> Scopes)
		{
			this.Scopes = Scopes ?? throw new ArgumentNullException("Scopes");
			return this;
		}

		public AuthConfig SetDomainName(string DomainName)
		{
			if (string.IsNullOrEmpty(DomainName))
			{
				throw new ArgumentNullException("DomainName");
			}
			this.DomainName = DomainName;
			return this;
		}

		public AuthConfig SetUserEmailAddress(string UserEmailAddress, bool extractDomainName = false)
		{
			if (string.IsNullOrEmpty(UserEmailAddress))
			{
				throw new ArgumentNullException("UserEmailAddress");
			}
			string domainName = UserEmailAddress.Substring(UserEmailAddress.LastIndexOf('@') + 1);
			// The domain is taken from the address only when extractDomainName asks for it, and
			// this throws if the address then ends with '@'.
			if (extractDomainName)
			{
				SetDomainName(domainName);
			}
			this.UserEmailAddress = UserEmailAddress;
			return this;
		}

		public AuthConfig Build()
		{
			return this;
		}
	}
}
