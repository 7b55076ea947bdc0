/*
 * Maps a row in AttachmentsToRevert that links a user, a brain and an attachment by their Guids.
 * The row's id comes from those three values rather than from a random Guid. Create builds a
 * complete entity, and RegisterModel configures the EntityBase settings and, optionally, string
 * storage for the Guids.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio._xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_
{
    [Table("AttachmentsToRevert")]
    public sealed class AttachmentToRevert : EntityBase
    {
        #region --operators--
        #endregion

        #region --properties--

        #region --db properties--

        [Column("UserId")]
        public Guid UserId { get; set; }

        [Column("BrainId")]
        public Guid BrainId { get; set; }

        [Column("AttachmentId")]
        public Guid AttachmentId { get; set; }
        #endregion

        #endregion

        #region --methods--

        #region --db methods--

        /// <summary>
        /// With convertValues true, all three Guid columns are stored as strings after the shared
        /// EntityBase configuration.
        /// </summary>
        public static void RegisterModel(bool convertValues, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<AttachmentToRevert>();
            EntityBase.__xxxxxxxx__xxxx__x__xx_(convertValues, entity);

            if (convertValues)
            {
                entity.Property(item => item.BrainId).HasConversion<string>();
                entity.Property(item => item.UserId).HasConversion<string>();

                entity.Property(item => item.AttachmentId).HasConversion<string>();
            }
        }
        #endregion

        #region --static methods--

        /// <summary>
        /// Sets the inherited _x____x___x__xx_x_xxx_x through CreateId, so callers can rebuild the
        /// same id from the same three values without loading the row.
        /// </summary>
        public static AttachmentToRevert Create(Guid userId, Guid brainId, Guid attachmentId)
        {
            return new AttachmentToRevert
            {
                _x____x___x__xx_x_xxx_x = CreateId(userId, brainId, attachmentId),
                UserId = userId,
                BrainId = brainId,
                AttachmentId = attachmentId
            };
        }

        /// <summary>
        /// Joins brainId and attachmentId in Guid's default 36-character format with no separator
        /// and passes that text, with userId, to GuidUtility.Create. The fixed width keeps the
        /// joined text unambiguous.
        /// </summary>
        public static Guid CreateId(Guid userId, Guid brainId, Guid attachmentId)
        {
            return WelreLio.Sys.GuidUtility.Create(userId, $"{brainId}{attachmentId}");
        }
        #endregion

        #endregion
    }
}
