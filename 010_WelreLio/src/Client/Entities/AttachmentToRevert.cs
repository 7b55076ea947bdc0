/*
 * Records, per user, brain and attachment, which attachment a file should be reverted to, in the
 * AttachmentsToRevert table. Create builds a row whose Id comes from CreateId, and callers can
 * also use CreateId on its own to compute an Id from the same three values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using EntityBase = WelreLio.Storage.Entities.EntityBase;

namespace WelreLio.Client.Entities
{
    [Table("AttachmentsToRevert")]
    public sealed class AttachmentToRevert : EntityBase
    {
        /// <summary>
        /// The base setup runs first; the three Guid columns become text only when convertToStrings
        /// is true.
        /// </summary>
        public static void Configure(bool convertToStrings, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<AttachmentToRevert>();
            EntityBase.Configure(convertToStrings, entity);
            if (convertToStrings)
            {
                entity.Property(x => x.BrainId).HasConversion<string>();
                entity.Property(x => x.UserId).HasConversion<string>();
                entity.Property(x => x.AttachmentId).HasConversion<string>();
            }
        }

        public static AttachmentToRevert Create(Guid userId, Guid brainId, Guid attachmentId)
        {
            return new AttachmentToRevert
            {
                Id = CreateId(userId, brainId, attachmentId),
                UserId = userId,
                BrainId = brainId,
                AttachmentId = attachmentId
            };
        }

        public static Guid CreateId(Guid userId, Guid brainId, Guid attachmentId)
        {
            // The name passed alongside userId is the two GUIDs in their default 36-character
            // form, joined with no separator, 72 characters in all.
            return GuidUtility.Create(userId, string.Format("{0}{1}",
                brainId, attachmentId));
        }

        /// <summary>
        /// Gets or sets the user that the file belongs to
        /// </summary>
        [Column("UserId")]
        public Guid UserId { get; set; }

        /// <summary>
        /// Gets or sets welrelio the file belongs to
        /// </summary>
        [Column("BrainId")]
        public Guid BrainId { get; set; }

        /// <summary>
        /// Gets or sets the attachment it should be reverted to
        /// </summary>
        [Column("AttachmentId")]
        public Guid AttachmentId { get; set; }
    }
}
