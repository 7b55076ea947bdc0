using System;
using System.Net.Http;
using System.Threading.Tasks;
using WelreLio.Client;
using Xunit;

namespace WelreLio.Tests
{
    // The client's API request (Client/ApiRequest.cs): in the body its parameters travel as one JSON object whose values
    // are themselves JSON text, and the request is dated and signed; adding a file moves a query request to the body.
    // (The multipart form of a request with files is blocked: its part media type is a hidden string.)
    public class ClientApiRequestTests
    {
        [Fact]
        public async Task BodyParameters_GoAsOneJsonObject_AndAFileMovesAQueryRequestToTheBody()
        {
            var credentials = new ClientCredentials { Secret = "s" };
            var plain = new ApiRequest("http://localhost/api/", "/brains/", ParameterMode.Body).AddParameter("name", "Home");

            HttpRequestMessage message = await plain.CreateRequestAsync(credentials, false);

            Assert.Equal("{\"name\":\"\\\"Home\\\"\"}", await message.Content.ReadAsStringAsync());
            Assert.NotNull(message.Headers.Date);
            Assert.False(string.IsNullOrEmpty(message.Headers.Authorization.Parameter));

            var withFile = new ApiRequest("http://localhost/api/", "/brains/", ParameterMode.Query).AddParameter("name", "Home");
            withFile.AddFile("a.txt", new byte[] { 1, 2, 3 }, 3);

            Assert.Equal(ParameterMode.Body, withFile.Mode);
        }
    }
}
