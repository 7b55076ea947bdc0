using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using WelreLio.Utilities;

#pragma warning disable 8618
#pragma warning disable 8632

using DbEntity = WelreLio.Storage.Entities.EntityBase;

namespace WelreLio.ClientServerPrototype.Data;

///     <remarks>
///         This table is used to track all of the attachments that are being served out to replace pictures and movies
///         on welreLio.  In the event that the backup fails or the user requests to edit the thoughts, the attachments
///         are reverted.
///     </remarks>
[Table("AttachmentsToRevert")]
public sealed class AttachmentToRevert : DbEntity
{
    public static void Configure(bool         applyConversions,
                                 ModelBuilder modelBuilder)
    {
        var entity = modelBuilder.Entity<AttachmentToRevert>();
        DbEntity.Configure<AttachmentToRevert>(applyConversions,
                                               entity);
        if (applyConversions)
        {
            entity
               .Property(x => x.BrainId)
               .HasConversion<string>();

            entity
               .Property(x => x.UserId)
               .HasConversion<string>();

            entity
               .Property(x => x.AttachmentId)
               .HasConversion<string>();
        }
    }

    [Column("UserId")]
    public Guid UserId { get; set; }

    [Column("BrainId")]
    public Guid BrainId { get; set; }

    [Column("AttachmentId")]
    public Guid AttachmentId { get; set; }

    public static AttachmentToRevert Create(Guid userId ,
                                            Guid brainId ,
                                            Guid attachmentId ) => new AttachmentToRevert
    {
        Id = CreateId(userId ,
                      brainId ,
                      attachmentId ) ,

        UserId = userId ,

        BrainId = brainId ,

        AttachmentId = attachmentId

    };

    public static Guid CreateId(Guid userId ,
                                Guid brainId ,
                                Guid attachmentId ) =>
        GuidUtility.Create(userId , $"{brainId}{attachmentId}");
}
