using System;
using Newtonsoft.Json;
using WelreLio.Core.Model;
using WelreLio.Core.Responses;
using WelreLio.Sync.Responses;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreDataExchangeTests
    {
        // The sync server's reply to a push lists each accessor of the brain with its access level, as the client
        // then stores it (ClientBrainAccessEntry.AccessType); a reply without the list leaves it null.
        [Fact]
        public void SyncReply_CarriesTheAccessorsAccessLevels()
        {
            Guid owner = Guid.NewGuid();
            Guid reader = Guid.NewGuid();
            string json = "{\"DidServerWriteChanges\":true,\"Accessors\":{\"" + owner + "\":3,\"" + reader + "\":1}}";

            SyncServerToClientResponse reply = JsonConvert.DeserializeObject<SyncServerToClientResponse>(json);

            Assert.True(reply.DidServerWriteChanges);
            Assert.Equal(AccessType.Owner, reply.Accessors[owner]);
            Assert.Equal(AccessType.Read, reply.Accessors[reader]);
            Assert.Null(JsonConvert.DeserializeObject<SyncServerToClientResponse>("{\"DidServerWriteChanges\":false}").Accessors);
        }

        // Asked whether a brain may sync, the server answers without error either way: a refusal carries
        // CanSync false and the reason the client shows.
        [Fact]
        public void SyncCheck_RefusalIsAnAnswerWithItsReason()
        {
            CanSyncResult refused = JsonConvert.DeserializeObject<CanSyncResult>(JsonConvert.SerializeObject(CanSyncResult.Fail(SyncFailReason.QuotaExceeded)));

            Assert.True(refused.IsSuccess());
            Assert.False(refused.CanSync);
            Assert.Equal(SyncFailReason.QuotaExceeded, refused.FailReason);
            Assert.True(CanSyncResult.Success().CanSync);
        }
    }
}
