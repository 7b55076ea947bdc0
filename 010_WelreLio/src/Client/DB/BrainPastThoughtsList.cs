using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

using DbRecord = WelreLio.Client.Database.EntityBase;

namespace WelreLio.Client.DB;

[System.ComponentModel.DataAnnotations.Schema.Table("BrainPastThoughtsLists")]
public class BrainPastThoughtsList : DbRecord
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
    Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<BrainPastThoughtsList>
      entityTypeBuilder =
        modelBuilder
          .Entity<BrainPastThoughtsList>();
    DbRecord
      .ConfigureModel<BrainPastThoughtsList>(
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
  ///   Creates a new instance of a user's brain past thoughts list record.
  /// </summary>
  /// <param name="brainId">
  ///   Welrelio id.
  /// </param>
  /// <param name="userId">
  ///   The user id.
  /// </param>
  /// <param name="pastThoughts">
  ///   The past thoughts list.
  /// </param>
  public static BrainPastThoughtsList Create(
    Guid brainId, Guid userId,
    List<Guid> pastThoughts) =>
    new()
    {
      Id =
        Guid.NewGuid(),
      BrainId =
        brainId,
      UserId = userId,
      PastThoughts =
        pastThoughts,
    };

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
  ///   Gets or sets the user id.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column("UserId")]
  public Guid UserId
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets or sets the json serialised equivalent of the past thoughts list.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column("PastThoughtsList")]
  public string PastThoughtsListJson
  {
    get => JsonConvert.SerializeObject(
      PastThoughts);
    set =>
      PastThoughts =
        JsonConvert.DeserializeObject<List<Guid>>(
          value);
  }

  /// <summary>
  ///   Gets or sets the past thoughts list.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.NotMapped]
  public List<Guid> PastThoughts { get; set; }
}
