using System;
using Microsoft.EntityFrameworkCore;

using DbRecord = WelreLio.Client.Database.EntityBase;

namespace WelreLio.Client.DB;

[System.ComponentModel.DataAnnotations.Schema.Table("BrainAutoSync")]
public sealed class BrainAutoSync : DbRecord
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
    Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<BrainAutoSync>
      entityTypeBuilder =
        modelBuilder
          .Entity<BrainAutoSync>();
    DbRecord
      .ConfigureModel<BrainAutoSync>(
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
  }

  /// <summary>
  ///   Gets or sets the id of welrelio.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column("BrainId")]
  public Guid BrainId
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets or sets the id of the user.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column("UserId")]
  public Guid UserId
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets or sets a value that indicates whether automatic brain synchronisation is enabled for
  ///   the specified brain.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column("AutoSync")]
  public bool AutoSync
  {
    get;
    set;
  }
}
