/*
 * Maps a user's local record of a brain in the ClientBrains table: an auto-sync flag, a unique
 * numeric key, the last sync time, a sync status and a count of consecutive sync failures. Create
 * starts a row with a random Id, the given brain and user, and status None. PreviewThoughtCount is
 * five and SyncInterval is seven days; neither is read inside this class. ConfigureModel stores
 * the Guids as text and LastSyncDate as ticks when string conversions are requested.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using WelreLio.Common.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

using ISqliteDataModel = WelreLio.Client.Database.EntityBase;
using WelreLioClientOnlyProperty = WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute;

namespace WelreLio.Client.Models;

[Table("ClientBrains")]
public class ClientBrain : ISqliteDataModel
{
    public const int PreviewThoughtCount = 5;
    public static readonly TimeSpan SyncInterval = TimeSpan.FromDays(7);

    public static void ConfigureModel(bool useStringConversions, ModelBuilder modelBuilder)
    {
        var entity = modelBuilder.Entity<ClientBrain>();

        ISqliteDataModel.ConfigureModel(useStringConversions, entity);

        if (useStringConversions)
        {
            entity.Property(model => model.BrainId).HasConversion<string>();
            entity.Property(model => model.UserId).HasConversion<string>();
            // Stored as a 64-bit tick count. A row from Create leaves LastSyncDate at
            // default(DateTime), which is stored as 0 ticks.
            entity.Property(model => model.LastSyncDate).HasConversion(new DateTimeToTicksConverter());
        }
    }

    public static ClientBrain Create(Guid brainId, Guid userId)
    {
        return new ClientBrain()
        {
            Id = Guid.NewGuid(),
            BrainId = brainId,
            UserId = userId,
            BrainStatus = WelreLio.Client.BrainStatus.None
        };
    }

    [Column("BrainId")] public Guid BrainId { get; set; }
    [Column("UserId")] public Guid UserId { get; set; }
    [Column("AutoSync")] public bool AutoSync { get; set; }

    /// <summary>
    /// The client-only indexed-column attribute makes BrainKey unique across rows.
    /// </summary>
    [WelreLioClientOnlyProperty(IsUnique = true)]
    [Column("BrainKey")] public int BrainKey { get; set; }

    /// <summary>
    /// Uses the same position-shifted XOR as Account.Decode: the mask for index i is (sum of key's
    /// first four chars + 7*i) mod 255. Applying the same mask a second time restores the input.
    /// </summary>
    private static string Decode(string source, string key)
    {
        var shortKey = (char)(key[0] + key[1] + key[2] + key[3]);

        var chars = source.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (shortKey + (i * 7)) % 255);
        }
        return new string(chars);
    }

    /// <summary>
    /// Appends BrainKey padded to two digits to the decoded prefix. For example, key 3 gives a
    /// suffix of 03, and key 42 gives 42.
    /// </summary>
    [NotMapped] public string BrainKeyPreview => Decode("&", "å\u008EÌ#}4ñ+¤Ý") + BrainKey.ToString().PadLeft(2, '0');

    [Column("LastSyncDate")] public DateTime LastSyncDate { get; set; }
    [Column("BrainStatus")] public WelreLio.Client.BrainStatus BrainStatus { get; set; }
    /// <summary>
    /// This is a plain int column that Create leaves at 0.
    /// </summary>
    [Column("ConsecutiveSyncFailureCount")] public int ConsecutiveSyncFailureCount { get; set; }
}
