/*
 * Records one attachment change applied to a brain for a given user so that it can be undone
 * later, stored in the AttachmentsToRevert table. CreateForBrain fills all three Guid columns. It
 * derives the Id through CreateKey from the same three Guids rather than generating a random one.
 * ConfigureModel stores those Guids as text when string conversions are requested.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using WelreLio.Utilities;

using ISqliteDataModel = WelreLio.Client.Database.EntityBase;

namespace WelreLio.Client.Models;

/// <summary>
/// Keeps track of the attachments changes we made to a brain so that we can undo them at any time.
/// </summary>
[Table("AttachmentsToRevert")]
public sealed class AttachmentToRevert : ISqliteDataModel
{
    public static void ConfigureModel(bool useStringConversions, ModelBuilder modelBuilder)
    {
        var entity = modelBuilder.Entity<AttachmentToRevert>();

        ISqliteDataModel.ConfigureModel(useStringConversions, entity);

        if (useStringConversions)
        {
            entity.Property(model => model.BrainId).HasConversion<string>();
            entity.Property(model => model.UserId).HasConversion<string>();
            entity.Property(model => model.AttachmentId).HasConversion<string>();
        }
    }

    [Column("UserId")] public Guid UserId { get; set; }
    [Column("BrainId")] public Guid BrainId { get; set; }
    [Column("AttachmentId")] public Guid AttachmentId { get; set; }

    public AttachmentToRevert()
    {
    }

    public static AttachmentToRevert CreateForBrain(Guid userId, Guid brainId, Guid attachmentInfoId)
    {
        // The row's Id comes from CreateKey, so building a row again for the same user, brain and
        // attachment passes identical inputs to GuidUtility.Create.
        return new AttachmentToRevert()
        {
            Id = CreateKey(userId, brainId, attachmentInfoId),
            UserId = userId,
            BrainId = brainId,
            AttachmentId = attachmentInfoId
        };
    }

    public static Guid CreateKey(Guid userId, Guid brainId, Guid attachmentInfoId)
    {
        // The name string is the brain Guid's text followed directly by the attachment Guid's
        // text, 36 plus 36 characters in default format. The user Guid is passed as the first
        // argument.
        return GuidUtility.Create(userId, $"{brainId}{attachmentInfoId}");
    }
}
