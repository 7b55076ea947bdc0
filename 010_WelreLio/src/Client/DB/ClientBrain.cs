using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using WelreLio.Sys.Serialisation;

using DbRecord = WelreLio.Client.Database.EntityBase;
using Serialisable = WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute;

namespace WelreLio.Client.DB;

[System.ComponentModel.DataAnnotations.Schema.Table("ClientBrains")]
public class ClientBrain : DbRecord
{
  /// <summary>
  ///   Welrelio key range.
  /// </summary>
  public const int BrainKeyRange = 5;

  public static readonly TimeSpan DefaultInterval =
    TimeSpan.FromDays(7.0);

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
    Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<ClientBrain>
      entityTypeBuilder =
        modelBuilder
          .Entity<ClientBrain>();
    DbRecord
      .ConfigureModel<ClientBrain>(
        isSqlite, entityTypeBuilder);
    if (!isSqlite)
      return;
    entityTypeBuilder.Property(
      record => record.
        BrainId).HasConversion<string>();
    entityTypeBuilder.Property(
      record => record.
        UserId).HasConversion<string>();
    entityTypeBuilder.Property(
        record => record.
          LastSyncDate)
      .HasConversion(new DateTimeToTicksConverter());
  }

  /// <summary>
  ///   Returns a new instance of <see cref="ClientBrain" />
  /// </summary>
  /// <param name="brainId">
  ///   Welrelio id.
  /// </param>
  /// <param name="userId">
  ///   The user id.
  /// </param>
  /// <returns>
  ///   A new instance of <see cref="ClientBrain" />
  /// </returns>
  public static
    ClientBrain
    Create(
      Guid brainId,
      Guid userId) =>
    new()
    {
      Id = Guid.NewGuid(),
      BrainId = brainId,
      UserId = userId,
      Status =
        BrainStatus.None,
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
  ///   Gets or sets a value that indicates whether automatic brain synchronisation is enabled for
  ///   the specified brain.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column("AutoSync")]
  public bool AutoSync
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets or sets welreLio Key.
  /// </summary>
  [Serialisable(IsUnique = true)]
  [System.ComponentModel.DataAnnotations.Schema.Column("BrainKey")]
  public int BrainKey
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets welreLio Key formatted with leading zeros.
  /// </summary>
  [NotMapped]
  public string FormattedBrainKey =>
    Decode(
        "·", "f1$:¤Ø\u0091Î\u0011a'Fº`") +
      BrainKey.ToString().PadLeft(2, '0');

  /// <summary>
  ///   Gets or sets the time that welrelio was last synchronised.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column("LastSyncDate")]
  public DateTime LastSyncDate
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets or sets welrelio status.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column("BrainStatus")]
  public
    BrainStatus
    Status { get; set; }

  /// <summary>
  ///   Gets or sets the number of consecutive failures related to synchronisation.
  /// </summary>
  [System.ComponentModel.DataAnnotations.Schema.Column(
    "ConsecutiveSyncFailureCount")]
  public int ConsecutiveSyncFailureCount
  {
    get;
    set;
  }

  private static string Decode(string value, string key)
  {
    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
    char[] chars = value.ToCharArray();
    for (int i = 0; i < chars.Length; i++)
      chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
    return new string(chars);
  }
}
