using System;
using Newtonsoft.Json;
using WelreLio.Sync;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreSyncMessageTests
    {
        // A sync message carries a random key sealed with the brain password; after the trip as JSON only the
        // same password opens it.
        [Fact]
        public void SyncMessageKey_OpensOnlyWithItsPassword()
        {
            var sent = new SyncMessage("2026-12-13", "correct horse");
            var received = JsonConvert.DeserializeObject<SyncMessage>(JsonConvert.SerializeObject(sent));

            Assert.True(received.IsPasswordValid("correct horse"));
            Assert.Equal(32, received.DecryptKey("correct horse").Length);
            Assert.False(received.IsPasswordValid("wrong horse"));
            Assert.ThrowsAny<Exception>(() => received.DecryptKey("wrong horse"));
        }
    }
}
