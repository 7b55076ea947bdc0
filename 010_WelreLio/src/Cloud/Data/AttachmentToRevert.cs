/*
 * Records one attachment per user and brain in the AttachmentsToRevert table. Create fills the
 * three Guid fields and takes the row Id from CreateId instead of Guid.NewGuid, so the Id comes
 * from GuidUtility.Create applied to those same values. Configure can store the three Guid columns
 * as strings on top of the shared EntityBase setup.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using WelreLio.Utilities;

using DataEntity = WelreLio.Storage.Entities.EntityBase;

namespace WelreLio.Cloud.Data
{
    [Table("AttachmentsToRevert")]
    public sealed class AttachmentToRevert : DataEntity
    {
        public static void Configure(bool useValueConversions,
          Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            var entityBuilder = modelBuilder.Entity<AttachmentToRevert>();
            DataEntity.Configure<AttachmentToRevert>(useValueConversions,
              entityBuilder);
            if (useValueConversions)
            {
                entityBuilder.Property(item => item.BrainId)
                  .HasConversion<string>();
                entityBuilder.Property(item => item.UserId)
                  .HasConversion<string>();
                entityBuilder.Property(item => item.AttachmentId)
                  .HasConversion<string>();
            }
        }

        public static AttachmentToRevert Create(Guid userId,
          Guid brainId, Guid attachmentId)
        {
            // UserId, BrainId and AttachmentId are copied as given, and the same values also feed
            // CreateId, so the stored fields match the inputs of the Id.
            return new AttachmentToRevert
            {
                Id = CreateId(userId, brainId,
                  attachmentId),
                UserId = userId,
                BrainId = brainId,
                AttachmentId = attachmentId
            };
        }

        /// <summary>
        /// Get the ID that represent a unique ID for this attachment.
        /// </summary>
        public static Guid CreateId(Guid userId, Guid brainId,
          Guid attachmentId)
        {
            // The format string joins the two Guids' default 36-character forms with no separator,
            // giving a 72-character name. userId is passed separately as the first argument.
            return GuidUtility.Create(userId,
              string.Format("{0}{1}", brainId, attachmentId));
        }


        [Column("UserId")]
        public Guid UserId { get; set; }

        /// <summary>
        /// WelreLio ID of the parent Brain
        /// </summary>
        [Column("BrainId")]
        public Guid BrainId { get; set; }

        /// <summary>
        /// The Attachment ID.
        /// </summary>
        [Column("AttachmentId")]
        public Guid AttachmentId { get; set; }
    }
}
