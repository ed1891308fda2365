/*
 * Checks how AuthConfig's fluent setters derive DomainName from an address and which empty inputs
 * raise ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using PrinoVex.Cloud.Authenticator;
using Xunit;

namespace Security.Tests
{
    public class AuthConfigTests
    {
        [Fact]
        public void SetUserEmailAddress_TakesTheDomainAfterTheLastAtOnlyWhenAsked()
        {
            AuthConfig config = new AuthConfig()
                .SetClientID("client")
                .SetScopes(new List<string> { "User.Read" })
                .SetUserEmailAddress("first@part@example.com", true)
                .Build();

            Assert.Equal("example.com", config.DomainName);
            // The address is stored whole, even though it contains more than one '@'.
            Assert.Equal("first@part@example.com", config.UserEmailAddress);
            // With no '@' at all, the whole string becomes the domain.
            Assert.Equal("localhost", new AuthConfig().SetUserEmailAddress("localhost", true).DomainName);
            // Without the true flag, a domain set earlier is left as it is.
            Assert.Equal("corp.example.com", new AuthConfig().SetDomainName("corp.example.com").SetUserEmailAddress("user@mail.example.com").DomainName);
        }

        [Fact]
        public void EmptyValuesThrowArgumentNullException()
        {
            AuthConfig config = new AuthConfig();

            // "user@" leaves an empty domain, reported under the DomainName parameter. The next
            // line shows the address is checked before it is stored.
            Assert.Equal("DomainName", Assert.Throws<ArgumentNullException>(() => config.SetUserEmailAddress("user@", true)).ParamName);
            Assert.Null(config.UserEmailAddress);
            Assert.Throws<ArgumentNullException>(() => config.SetUserEmailAddress(""));
            Assert.Throws<ArgumentNullException>(() => config.SetClientID(""));
            Assert.Throws<ArgumentNullException>(() => config.SetDomainName(""));
            Assert.Throws<ArgumentNullException>(() => config.SetScopes(null));
        }
    }
}
