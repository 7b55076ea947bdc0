/*
 * Records, as rows in "AttachmentsToRevert", which attachment of which brain belongs to which
 * user. Create builds a row whose id comes from CreateId rather than a random Guid, so the same
 * user, brain and attachment always give GuidUtility.Create the same inputs. ConfigureModel
 * applies the shared EntityBase setup and, if asked, stores all three Guid columns as strings.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using Microsoft.EntityFrameworkCore;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_
{
    /// <summary>
    /// WARNING:
    /// 
    /// DO NOT USE CLIENT NETWORK OPERATIONS IN THIS OBJECT!
    /// </summary>
    [Table("AttachmentsToRevert")]
    public sealed class AttachmentToRevert : EntityBase
    {
        [Column("BrainId")]
        public Guid BrainId { get; set; }
        [Column("UserId")]
        public Guid UserId { get; set; }
        [Column("AttachmentId")]
        public Guid AttachmentId { get; set; }
        /// <summary>
        /// The shared EntityBase configuration runs before the optional string conversions for
        /// BrainId, UserId and AttachmentId.
        /// </summary>
        public static void ConfigureModel(bool useValueConversions,ModelBuilder modelBuilder)
        {
            var OurModelBuilder = modelBuilder.Entity<AttachmentToRevert>();
            EntityBase._xxx_xx______xxxxxxx_x_<AttachmentToRevert>(useValueConversions, OurModelBuilder);
            if (useValueConversions)
            {
                OurModelBuilder.Property(entity
                    => entity.BrainId)
                    .HasConversion<String>();
                OurModelBuilder.Property(entity
                    => entity.UserId)
                    .HasConversion<String>();
                OurModelBuilder.Property(entity
                    => entity.AttachmentId)
                    .HasConversion<String>();
            }
        }

        /// <summary>
        /// The name passed to GuidUtility.Create is the two Guids formatted with the default
        /// hyphenated form and joined with no separator. The result is a 72-character string, and
        /// userId is the first argument.
        /// </summary>
        public static Guid CreateId(Guid userId,Guid brainId, Guid attachmentId)
        {
            return GuidUtility.Create(userId, string.Format("{0}{1}", brainId, attachmentId));
        }

        /// <summary>
        /// Sets the id through CreateId in the object initializer, so it replaces any id the
        /// constructor assigned.
        /// </summary>
        public static AttachmentToRevert Create(Guid userId, Guid brainId, Guid attachmentId)
        {
            return new AttachmentToRevert
            {
                ___x_xx_xx__xxxxx_x_xxx_ = CreateId(userId, brainId, attachmentId),
                UserId = userId,
                BrainId = brainId,
                AttachmentId = attachmentId
            };
        }
    }
}
