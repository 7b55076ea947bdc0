using System;
using WelreLio.Client.Database.Repair;
using WelreLio.Core.Model;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_____xxxx___x___x____.___x__xx____xx__x_x__x__;
using Xunit;

namespace WelreLio.Tests
{
    // Repair of deletion records: an attachment that is still in the brain while a deletion record (tombstone) stands for
    // it gets the record removed, is marked for the next sync and saved, and one repair is logged for it; an attachment
    // without such a record is left alone.
    public class ClientDeletionRecordRepairTests
    {
        [Fact]
        public void LiveAttachmentWithADeletionRecord_LosesTheRecord_AndIsMarkedForSync()
        {
            var context = new RepairContext();
            var attachment = new Attachment { Id = Guid.NewGuid(), Name = "report.pdf" };
            var untouched = new Attachment { Id = Guid.NewGuid(), Name = "notes.txt" };
            context.Repository.Save(attachment, false, false);
            context.Repository.Save(untouched, false, false);
            context.Repository.Save(new Tombstone { Id = attachment.Id }, false, false);

            var fixer = new AttachmentDeletionRecordFixer();
            fixer.Fix(context, attachment);
            fixer.Fix(context, untouched);

            Assert.Null(context.Repository.Find<Tombstone>(attachment.Id));
            Assert.NotNull(attachment.SyncUpdateDateTime);
            Assert.Null(untouched.SyncUpdateDateTime);
            Assert.Same(attachment, Assert.Single(context.RepairLog).Attachment);
        }

        // The restore handlers of the scrambled repair folder (a copy of the fixer above): a file that is still in the
        // brain while a deletion record stands for it loses the record and is marked for sync, with one repair logged; a
        // file that is itself deleted keeps its record and is not touched.
        [Fact]
        public void FileWithADeletionRecord_IsRestored_ButADeletedFileIsLeftAlone()
        {
            var context = new RepairContext();
            var live = new Attachment { Id = Guid.NewGuid(), Name = "scan.png" };
            var deleted = new Attachment { Id = Guid.NewGuid(), Name = "old.png" };
            context.Repository.Save(live, false, false);
            context.Repository.Save(new Tombstone { Id = live.Id }, false, false);
            context.Repository.Save(deleted, false, false);
            context.Repository.Delete(deleted);
            context.Repository.Save(new Tombstone { Id = deleted.Id }, false, false);

            var handler = new FileRestoreHandler();
            handler.Fix(context, live);
            handler.Fix(context, deleted);

            Assert.Null(context.Repository.Find<Tombstone>(live.Id));
            Assert.NotNull(live.SyncUpdateDateTime);
            Assert.NotNull(context.Repository.Find<Tombstone>(deleted.Id));
            Assert.Null(deleted.SyncUpdateDateTime);
            Assert.Same(live, Assert.Single(context.RepairLog).Attachment);
        }
    }
}
