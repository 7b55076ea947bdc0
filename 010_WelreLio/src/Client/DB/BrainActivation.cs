using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

using DbRecord = WelreLio.Client.Database.EntityBase;

namespace WelreLio.Client.DB;

[System.ComponentModel.DataAnnotations.Schema.Table("BrainActivations")]
public sealed class BrainActivation : DbRecord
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
    Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<BrainActivation>
      entityTypeBuilder =
        modelBuilder
          .Entity<BrainActivation>();
    DbRecord
      .ConfigureModel<BrainActivation>(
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
          Accessed)
      .HasConversion(new DateTimeToTicksConverter());
  }

  /// <summary>
  ///   Gets or sets the id of welrelio that is referenced in this activation.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column("BrainId")]
  public Guid BrainId
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets or sets the id of the user that is referenced in this activation.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column("UserId")]
  public Guid UserId
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets or sets the date/time that welrelio was accessed.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column("Accessed")]
  public DateTime Accessed { get; set; }
}
