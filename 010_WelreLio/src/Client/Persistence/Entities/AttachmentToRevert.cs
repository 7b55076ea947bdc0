/*
 * Maps a row in the AttachmentsToRevert table that ties a user, a brain and an attachment
 * together. ConfigureModel applies the base mapping and, when requested, stores all three Guids as
 * strings. Create builds a row whose Id comes from CreateId rather than a random Guid.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using WelreLio.Client.Persistence;
using EntityBase = WelreLio.Client.Database.EntityBase;

namespace WelreLio.Client.Persistence.Entities;

[Table("AttachmentsToRevert")]
public sealed class AttachmentToRevert : EntityBase
{
    public static void ConfigureModel(bool useStringConversions, ModelBuilder modelBuilder)
    {
        var entityBuilder = modelBuilder.Entity<AttachmentToRevert>();
        EntityBase.ConfigureModel(useStringConversions, entityBuilder);

        if (useStringConversions)
        {
            entityBuilder.Property(entity => entity.BrainId).HasConversion<string>();
            entityBuilder.Property(entity => entity.UserId).HasConversion<string>();
            entityBuilder.Property(entity => entity.AttachmentId).HasConversion<string>();
        }
    }

    public static AttachmentToRevert Create(Guid userId, Guid brainId, Guid attachmentId)
    {
        return new() { Id = CreateId(userId, brainId, attachmentId), UserId = userId, BrainId = brainId, AttachmentId = attachmentId };
    }

    /// <summary>
    /// The user Guid is the first argument, and the name is the brain and attachment Guids
    /// concatenated in their default hyphenated text form.
    /// </summary>
    public static Guid CreateId(Guid userId, Guid brainId, Guid attachmentId)
    {
        return WelreLio.Sys.GuidUtility.Create(userId, $"{brainId}{attachmentId}");
    }

    [Column("UserId")]
    public Guid UserId { get; set; }

    [Column("BrainId")]
    public Guid BrainId { get; set; }

    [Column("AttachmentId")]
    public Guid AttachmentId { get; set; }
}
