/*
 * Persists one pending attachment revert per user, brain and attachment. Create derives the row Id
 * deterministically through GetId, so the same triple always maps to the same primary key. On
 * SQLite the three Guid columns, like Id, are stored as text.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using WelreLio.Sys;

namespace WelreLio.Client.Model
{
    [Table("AttachmentsToRevert")]
    public sealed class AttachmentToRevert : EntityBase
    {
        public static new void BuildModel(bool isSqlite, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<AttachmentToRevert>();
            BuildModel(isSqlite, entity);

            if (isSqlite)
            {
                entity.Property(m => m.BrainId)
                      .HasConversion<String>();
                entity.Property(m => m.UserId)
                      .HasConversion<String>();
                entity.Property(m => m.AttachmentId)
                      .HasConversion<String>();
            }
        }

        public static AttachmentToRevert Create(Guid userId, Guid brainId, Guid attachmentId)
        {
            return new AttachmentToRevert
            {
                Id           = GetId(userId, brainId, attachmentId),
                UserId       = userId,
                BrainId      = brainId,
                AttachmentId = attachmentId
            };
        }

        /// <summary>
        /// The name is welrelio id followed by the attachment id, concatenated as text. The user id
        /// is the namespace.
        /// </summary>
        public static Guid GetId(Guid userId, Guid brainId, Guid attachmentId)
        {
            // Each Guid interpolates in its default 36-character hyphenated form, so the name
            // passed on is always 72 characters long. Changing this format would change every
            // derived Id, and lookups through GetId would stop matching rows already stored.
            return GuidUtility.Create(userId, $"{brainId}{attachmentId}");
        }

        [Column("UserId")]
        public Guid UserId { get; set; }

        [Column("BrainId")]
        public Guid BrainId { get; set; }

        [Column("AttachmentId")]
        public Guid AttachmentId { get; set; }
    }
}
