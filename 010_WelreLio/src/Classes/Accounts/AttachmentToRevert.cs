/*
 * Records that an attachment in a brain should be reverted for a user, as an EF Core entity. Its
 * primary key is computed from those three ids rather than assigned randomly. Create fills every
 * field and takes the Id from CreateId. On SQLite the three Guid columns are stored as text.
 */
using System;
using KC.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using WelreLio.Services;

namespace WelreLio.Classes.Accounts
{
    [Table("AttachmentsToRevert")]
    public sealed class AttachmentToRevert : _Root_WelreLioObject
    {
        public static void OnModelCreatingFor_ModelObject(bool isSQLite, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<AttachmentToRevert>();
            _Root_WelreLioObject.ConfigureModel(isSQLite, entity);

            if (isSQLite)
            {
                entity.Property(x => x.UserId).HasConversion<string>();
                entity.Property(x => x.BrainId).HasConversion<string>();
                entity.Property(x => x.AttachmentId).HasConversion<string>();
            }
        }

        public static AttachmentToRevert Create(Guid userId, Guid brainId, Guid attachmentId)
        {
            return new AttachmentToRevert()
            {
                Id = CreateId(userId, brainId, attachmentId),
                UserId = userId,
                BrainId = brainId,
                AttachmentId = attachmentId,
            };
        }

        public static Guid CreateId(Guid userId, Guid brainId, Guid attachmentId)
        {
            // The user id is the first argument, and the name is the brain and attachment GUIDs in
            // default hyphenated form, joined without a separator into 72 characters. Any lookup
            // by Id should rebuild the Id through this method with the same three arguments.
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
