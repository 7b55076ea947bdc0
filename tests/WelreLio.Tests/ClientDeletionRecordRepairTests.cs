using System;
using WelreLio.Client.Database.Repair;
using WelreLio.Core.Model;
using Xunit;

namespace WelreLio.Tests
{
    // Repair of deletion records: an attachment that is still in the brain while a deletion record (tombstone) stands for
    // it gets the record removed, is marked for the next sync and saved, and one repair is logged for it; an attachment
    // without such a record, and one that is itself deleted, are left alone.
    public class ClientDeletionRecordRepairTests
    {
        [Fact]
        public void LiveAttachmentWithADeletionRecord_LosesTheRecord_AndIsMarkedForSync()
        {
            var context = new RepairContext();
            var attachment = new Attachment { Id = Guid.NewGuid(), Name = "report.pdf" };
            var untouched = new Attachment { Id = Guid.NewGuid(), Name = "notes.txt" };
            var deleted = new Attachment { Id = Guid.NewGuid(), Name = "old.png" };
            context.Repository.Save(attachment, false, false);
            context.Repository.Save(untouched, false, false);
            context.Repository.Save(new Tombstone { Id = attachment.Id }, false, false);
            context.Repository.Save(deleted, false, false);
            context.Repository.Delete(deleted);
            context.Repository.Save(new Tombstone { Id = deleted.Id }, false, false);

            var fixer = new AttachmentDeletionRecordFixer();
            fixer.Fix(context, attachment);
            fixer.Fix(context, untouched);
            fixer.Fix(context, deleted);

            Assert.Null(context.Repository.Find<Tombstone>(attachment.Id));
            Assert.NotNull(attachment.SyncUpdateDateTime);
            Assert.Null(untouched.SyncUpdateDateTime);
            Assert.NotNull(context.Repository.Find<Tombstone>(deleted.Id));
            Assert.Null(deleted.SyncUpdateDateTime);
            Assert.Same(attachment, Assert.Single(context.RepairLog).Attachment);
        }
    }
}
