using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using WelreLio.Core.Enums;

using DbRecord = WelreLio.Client.Model.EntityBase;

namespace WelreLio.Client.DB;

[System.ComponentModel.DataAnnotations.Schema.Table("Brains")]
internal sealed class BrainRecord : DbRecord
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
    bool isSqlite, ModelBuilder modelBuilder)
  {
    EntityTypeBuilder<BrainRecord>
      entityTypeBuilder =
        modelBuilder
          .Entity<BrainRecord>();
    DbRecord
      .BuildModel<BrainRecord>(
        isSqlite, entityTypeBuilder);
  }

  /// <summary>
  ///   Gets or sets what we think the state of welrelio is on this device.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column("BrainState")]
  public BrainState
    State { get; set; }

  /// <summary>
  ///   Gets or sets optional context for welrelio state if the state is set to an error state.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column("BrainStateContext")]
  public string StateContext
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets or sets the last time that the user opted to execute an integrity check over
  ///   welrelio.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column("LastIndexIntegrityCheck")]
  public DateTime? LastIndexIntegrityCheck { get; set; }

  /// <summary>
  ///   Gets or sets the pending brain index state for welrelio.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column("PendingBrainIndexState")]
  public string PendingBrainIndexState { get; set; }
}
