using WelreLio.Client;
using Xunit;

namespace WelreLio.Tests
{
    // The server request of the remote client (Client/RemoteRequest.cs): a download carries its parameters (as JSON text)
    // in the query string of a URL joined with one slash; adding a file turns it into a post, whose URL has no query.
    public class ClientRemoteRequestTests
    {
        [Fact]
        public void Download_PutsParametersInTheQuery_AndAFileMakesItAPost()
        {
            var request = new RemoteRequest("http://localhost/api/", "/ServerLogic/GetBrainThumbnail", RemoteRequestType.Download)
                .WithParameter("brainId", 7);

            Assert.Equal("http://localhost/api/ServerLogic/GetBrainThumbnail?brainId=7", request.Url);

            request.WithFile("a.png", new byte[] { 1 }, 1);

            Assert.Equal(RemoteRequestType.Post, request.RequestType);
            Assert.Equal("http://localhost/api/ServerLogic/GetBrainThumbnail", request.Url);
        }
    }
}
