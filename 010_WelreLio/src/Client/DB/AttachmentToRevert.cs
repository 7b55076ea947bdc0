using System;
using WelreLio.Common;

using DbRecord = WelreLio.Client.Database.EntityBase;

namespace WelreLio.Client.DB;

[System.ComponentModel.DataAnnotations.Schema.Table("AttachmentsToRevert")]
public sealed class
  AttachmentToRevert : DbRecord
{
  /// <summary>
  ///   Gets the list of context-specific database migrations/schema tweaks.
  /// </summary>
  /// <param name="isSqlite">
  ///   true if the target database is SQLite.
  /// </param>
  /// <param name="modelBuilder">
  ///   The ModelBuilder instance.
  /// </param>
  public new static void ConfigureModel(
    bool isSqlite,
    Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
  {
    Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<AttachmentToRevert>
      entityTypeBuilder =
        modelBuilder
          .Entity<AttachmentToRevert>();
    DbRecord
      .ConfigureModel<AttachmentToRevert>(
        isSqlite, entityTypeBuilder);
    if (!isSqlite)
      return;
    entityTypeBuilder.Property(
      record => record.
        BrainId)
      .HasConversion<string>();
    entityTypeBuilder.Property(
      record => record.
        UserId)
      .HasConversion<string>();
    entityTypeBuilder.Property(
      record => record.
        AttachmentId)
      .HasConversion<string>();
  }

  /// <summary>
  ///   Creates the AttachmentToRevert.
  /// </summary>
  /// <param name="userId">
  ///   The user id which owns the Attachment data.
  /// </param>
  /// <param name="brainId">
  ///   Welrelio id which the Attachment belongs to.
  /// </param>
  /// <param name="attachmentId">
  ///   The attachment id.
  /// </param>
  /// <returns>
  ///   A new AttachmentToRevert entry.
  /// </returns>
  public static
    AttachmentToRevert
    Create(
      Guid userId,
      Guid brainId,
      Guid attachmentId)
    => new()
    {
      Id =
        CreateKey(userId,
          brainId, attachmentId),
      UserId =
        userId,
      BrainId =
        brainId,
      AttachmentId =
        attachmentId,
    };

  /// <summary>
  ///   Combines the user id, brain id, and attachment id to produce a key to
  ///   handle uniqueness.
  /// </summary>
  /// <param name="userId">
  ///   The user id.
  /// </param>
  /// <param name="brainId">
  ///   Welrelio id.
  /// </param>
  /// <param name="attachmentId">
  ///   The attachment id.
  /// </param>
  /// <returns>
  ///   The unique id.
  /// </returns>
  public static Guid CreateKey(
    Guid userId,
    Guid brainId,
    Guid attachmentId) =>
    GuidUtility.Create(userId,
      $"{brainId}{attachmentId}");

  /// <summary>
  ///   Gets or sets the user id.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column("UserId")]
  public Guid UserId
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets or sets welrelio id.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column("BrainId")]
  public Guid BrainId
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets or sets the attachment id.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column("AttachmentId")]
  public Guid AttachmentId
  {
    get;
    set;
  }
}
