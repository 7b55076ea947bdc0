/*
 * Records that an attachment is to be reverted for a given user and brain, mapped to the
 * AttachmentsToRevert table. Create builds the entity, and its id comes from CreateId applied to
 * the same three Guids, not from a random Guid. ConfigureModel applies the shared EntityBase setup
 * and, on SQLite, stores the three Guid columns as strings.
 */
namespace WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______
{
    using System.ComponentModel.DataAnnotations.Schema;
    using Microsoft.EntityFrameworkCore;

    [Table("AttachmentsToRevert")]
    public sealed class AttachmentToRevert :
        EntityBase
    {
        #region " Methods "
        
        /// <summary>
        /// Runs the base setup first, then the SQLite-only string conversions for BrainId, UserId
        /// and AttachmentId.
        /// </summary>
        public static void ConfigureModel(
            bool isSqlite, ModelBuilder modelBuilder)
        {
            var entityBuilder =
                modelBuilder.Entity<AttachmentToRevert>();
            EntityBase._xxxx_x___x_xxx_xxxx_x_(
                isSqlite,
                entityBuilder);

            if (isSqlite)
            {
                entityBuilder
                    .Property(entity =>
                        entity.BrainId)
                    .HasConversion<string>()
                    ;

                entityBuilder
                    .Property(entity =>
                        entity.UserId)
                    .HasConversion<string>()
                    ;

                entityBuilder
                    .Property(entity =>
                        entity.AttachmentId)
                    .HasConversion<string>()
                    ;
            }
        }

        /// <summary>
        /// Fills all three Guid columns and sets the id from CreateId with the same arguments, so
        /// the stored id matches the columns it is built from.
        /// </summary>
        public static AttachmentToRevert Create(
            System.Guid userId,
            System.Guid brainId,
            System.Guid attachmentId) =>
            new AttachmentToRevert
                {
                    __xxx_xxx__x_x____x_x___ = 
                        CreateId(
                            userId,
                            brainId,
                            attachmentId),
                    UserId = userId,
                    BrainId = brainId,
                    AttachmentId = attachmentId
                };

        /// <summary>
        /// Passes userId as the first argument to GuidUtility.Create. The name text is brainId and
        /// attachmentId joined with no separator. Each Guid formats in the default 36-character
        /// hyphenated form, so the text is 72 characters long.
        /// </summary>
        public static System.Guid CreateId(
            System.Guid userId,
            System.Guid brainId,
            System.Guid attachmentId) =>
            WelreLio.Sys.GuidUtility
                .Create(
                    userId,
                    string.Format(
                        "{0}{1}", brainId, attachmentId));
        #endregion

        #region " UserId "

        [Column("UserId")]
        public System.Guid UserId { get; set; }

        #endregion

        #region " BrainId "

        [Column("BrainId")]
        public System.Guid BrainId { get; set; }

        #endregion

        #region " AttachmentId "

        [Column("AttachmentId")]
        public System.Guid AttachmentId { get; set; }

        #endregion
    }
}
