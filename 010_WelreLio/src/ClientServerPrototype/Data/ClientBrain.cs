/*
 * Maps a client-side brain sync record to the ClientBrains table, tracking auto-sync, a unique
 * numeric key, the last sync time, a status and a count of consecutive failures. Create builds a
 * new record, and Configure can store the Guid columns as text and the sync time as ticks.
 * BrainKeyText is built through a private XOR Decode routine that works the same way as the one in
 * Account.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using WelreLio.Core.Data;

#pragma warning disable 8618
#pragma warning disable 8632

using DbEntity = WelreLio.Storage.Entities.EntityBase;
using ColumnIndex = WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute;

namespace WelreLio.ClientServerPrototype.Data;

///     <remarks>
///         This table is used to track the individual auto-sync requests from the client.
///     </remarks>
[Table("ClientBrains")]
public class ClientBrain : DbEntity
{
    public static readonly TimeSpan StaleSyncInterval = TimeSpan.FromDays(7d);

    public const int MaxConsecutiveSyncFailures = 5;

    /// <summary>
    /// When conversions apply, LastSyncDate is stored as a long tick count, which keeps full
    /// precision but not the DateTime's Kind.
    /// </summary>
    public static void Configure(bool         applyConversions,
                                 ModelBuilder modelBuilder)
    {
        var entity                   = modelBuilder.Entity<ClientBrain>();
        DbEntity.Configure<ClientBrain>(applyConversions, entity);
        if (applyConversions)
        {
            entity.Property(e => e.BrainId)
                  .HasConversion<string>();

            entity.Property(e => e.UserId)
                  .HasConversion<string>();

            entity.Property(e => e.LastSyncDate)
                  .HasConversion<long>(new DateTimeToTicksConverter());
        }
    }

    /// <summary>
    /// Leaves the other fields at their defaults: AutoSync false, BrainKey 0, LastSyncDate at
    /// DateTime.MinValue and no failures. Because BrainKey has a unique index, a second record
    /// needs a different key before it is saved.
    /// </summary>
    public static ClientBrain Create(Guid brainId ,
                                     Guid userId)
    {
        return new()
               {
                   Id          = Guid.NewGuid() ,

                   BrainId     = brainId ,

                   UserId      = userId ,

                   BrainStatus = WelreLio.Client.BrainStatus.None
               };
    }

    [Column("BrainId")]
    public Guid BrainId { get; set; }

    [Column("UserId")]
    public Guid UserId { get; set; }

    [Column("AutoSync")]
    public bool AutoSync { get; set; }

    [ColumnIndex(IsUnique = true)]
    [Column("BrainKey")]
    public int BrainKey { get; set; }

    /// <summary>
    /// Computed text: a decoded prefix plus BrainKey padded to two digits, so key 3 gives "03".
    /// </summary>
    [NotMapped]

    public string BrainKeyText => Decode("\u0092", "") + BrainKey.ToString()
                                                                  .PadLeft(2,
                                                                           '0');

    [Column("LastSyncDate")]
    public DateTime LastSyncDate { get; set; }

    [Column("BrainStatus")]
    public WelreLio.Client.BrainStatus BrainStatus { get; set; }

    [Column("ConsecutiveSyncFailureCount")]
    public int ConsecutiveSyncFailureCount { get; set; }

    /// <summary>
    /// Same transform as Account.Decode: character i is XORed with (key-sum seed + 7i) % 255.
    /// </summary>
    private static string Decode(string value,
                                 string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);

        var chars = value.ToCharArray();

        for (var i = 0 ;
             i < chars.Length ;
             i++)
            chars[i] = (char)(chars[i] ^
                              (seed + i * 7) % 255);

        return new string(chars);
    }
}
