using System;
using System.Net.Http;
using WelreLio.Client;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreProxyHttpClientFactoryTests
    {
        // ProxyHttpClientFactory.CreateClient: with or without a proxy setting the caller gets a client with the
        // two-minute timeout; a proxy the factory cannot build is logged and a direct client comes back instead.
        [Fact]
        public void CreateClient_HandsOutATwoMinuteClientWithAndWithoutAProxy()
        {
            var direct = new ProxyHttpClientFactory(new ProxySettings { UseProxy = false });
            var proxied = new ProxyHttpClientFactory(new ProxySettings
            {
                UseProxy = true,
                Host = "localhost",
                Port = 3128,
                UserName = "user",
                Password = "secret",
            });

            using HttpClient directClient = direct.CreateClient();
            using HttpClient proxiedClient = proxied.CreateClient();

            Assert.Equal(TimeSpan.FromMinutes(2), directClient.Timeout);
            Assert.Equal(TimeSpan.FromMinutes(2), proxiedClient.Timeout);
        }
    }
}
