using System;
using WelreLio.Client;
using WelreLio.Core.Brains;
using Xunit;

namespace WelreLio.Tests
{
    // A brain as the client lists it (ExtendedBrainInfo): the sync a brain's status predicts.
    public class ClientExtendedBrainInfoTests
    {
        static ExtendedBrainInfo CreateBrain(BrainStatus status)
        {
            return new ExtendedBrainInfo(new BrainHeader { Id = Guid.NewGuid(), Name = "Brain" }, Guid.NewGuid(), null, null, null, null,
                status, true, null, null);
        }

        [Fact]
        public void A_local_brain_is_predicted_to_upload_a_remote_one_to_download_a_synced_one_to_sync()
        {
            Assert.Equal(SyncJobType.Upload, CreateBrain(BrainStatus.Local).PredictedSyncJobType);
            Assert.Equal(SyncJobType.Download, CreateBrain(BrainStatus.Remote).PredictedSyncJobType);
            Assert.Equal(SyncJobType.Sync, CreateBrain(BrainStatus.Synced).PredictedSyncJobType);
        }

        [Fact]
        public void A_brain_of_unknown_status_has_no_predicted_sync()
        {
            Assert.Throws<Exception>(() => CreateBrain(BrainStatus.Unknown).PredictedSyncJobType);
        }
    }
}
