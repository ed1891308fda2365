using System;
using System.Collections.Generic;
using PrinoVex.Cloud.Authenticator;
using Xunit;

namespace Security.Tests
{
    public class AuthConfigTests
    {
        [Fact]
        public void SetUserEmailAddress_TakesTheDomainAfterTheLastAt()
        {
            AuthConfig config = new AuthConfig()
                .SetClientID("client")
                .SetScopes(new List<string> { "User.Read" })
                .SetUserEmailAddress("first@part@example.com")
                .Build();

            Assert.Equal("example.com", config.DomainName);
            Assert.Equal("first@part@example.com", config.UserEmailAddress);
            Assert.Equal("localhost", new AuthConfig().SetUserEmailAddress("localhost").DomainName);
        }

        [Fact]
        public void EmptyValuesThrowArgumentNullException()
        {
            AuthConfig config = new AuthConfig();

            Assert.Equal("DomainName", Assert.Throws<ArgumentNullException>(() => config.SetUserEmailAddress("user@")).ParamName);
            Assert.Null(config.UserEmailAddress);
            Assert.Throws<ArgumentNullException>(() => config.SetUserEmailAddress(""));
            Assert.Throws<ArgumentNullException>(() => config.SetClientID(""));
            Assert.Throws<ArgumentNullException>(() => config.SetDomainName(""));
            Assert.Throws<ArgumentNullException>(() => config.SetScopes(null));
        }
    }
}
