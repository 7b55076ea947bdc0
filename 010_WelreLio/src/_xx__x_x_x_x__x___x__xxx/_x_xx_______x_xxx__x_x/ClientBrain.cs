/*
 * Maps a ClientBrains row that ties a brain id to a user id and tracks its sync state: the
 * auto-sync flag, the last sync time, a status and a count of consecutive failures. ConfigureModel
 * registers the entity, lets EntityBase map Id, and under string conversions stores both ids as
 * text and LastSyncDate as ticks. Create builds a new row with a fresh Id and Local status.
 * KeyName is derived from BrainKey and is not stored.
 */
namespace WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x
{
    using System;
    using System.ComponentModel.DataAnnotations.Schema;
    using JetBrains.Annotations;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using WelreLio._xx__x_x_x_x__x___x__xxx;
    using WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x;
    using WelreLio._xxxxx_xx____x__xx_x_x_;
    using WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_;

    [Table("ClientBrains")]
    public class ClientBrain : EntityBase
    {
        /// <summary>
        /// A limit meant for comparison with ConsecutiveSyncFailureCount; nothing in this class
        /// checks or enforces it.
        /// </summary>
        public const int MaxConsecutiveSyncFailures = 5;

        public static void ConfigureModel(bool useStringConversions, ModelBuilder modelBuilder)
        {
            var builder = modelBuilder.Entity<ClientBrain>();
            EntityBase.ConfigureEntity(useStringConversions, builder);
            if (useStringConversions)
            {
                builder.Property(entity => entity.BrainId)
                    .HasConversion<string>();
                builder.Property(entity => entity.UserId)
                    .HasConversion<string>();
                // DateTimeToTicksConverter stores the date as a long tick count, so DateTime.Kind
                // is not kept and the value reads back as Unspecified.
                builder.Property(entity => entity.LastSyncDate)
                    .HasConversion<long>(new DateTimeToTicksConverter());
            }
        }

        /// <summary>
        /// Seven days as a TimeSpan; it is only exposed here and not applied anywhere in this
        /// class.
        /// </summary>
        public static readonly TimeSpan SyncExpiry = TimeSpan.FromDays(7.0);

        [CanBeNull]
        public static ClientBrain Create(Guid brainId, Guid userId)
        {
            // AutoSync, BrainKey, LastSyncDate and ConsecutiveSyncFailureCount keep their defaults
            // (false, 0, DateTime.MinValue, 0), so a new row starts with no sync history.
            return new ClientBrain
                   {
                       Id = Guid.NewGuid(),
                       BrainId = brainId,
                       UserId = userId,
                       BrainStatus = WelreLio.Client.BrainStatus.Local
                   };
        }

        [NotNull]
        [Column("BrainId")]
        public Guid BrainId { get; [UsedImplicitly] set; }

        [NotNull]
        [Column("UserId")]
        public Guid UserId { get; [UsedImplicitly] set; }

        [Column("AutoSync")]
        public bool AutoSync { get; [UsedImplicitly] set; }

        /// <summary>
        /// Unique index: two rows cannot share a BrainKey, and since Create leaves it at 0,
        /// distinct keys must be assigned before a second new row is saved.
        /// </summary>
        [WelreLio.Data.Storage.Index(Unique = true)]
        [Column("BrainKey")]
        public int BrainKey { get; [UsedImplicitly] set; }

        [NotNull]
        [NotMapped]
        public string KeyName
        {
            // Appends BrainKey padded to at least two characters: 3 gives "03", 12 stays "12", 123
            // stays "123", and -1 stays "-1" because it already has two characters.
            get { return Decode("6", "6J6½¾Cì") + BrainKey.ToString().PadLeft(2, '0'); }
        }

        [Column("LastSyncDate")]
        public DateTime LastSyncDate { get; [UsedImplicitly] set; }

        [Column("BrainStatus")]
        public WelreLio.Client.BrainStatus BrainStatus { get; [UsedImplicitly] set; }

        [Column("ConsecutiveSyncFailureCount")]
        public int ConsecutiveSyncFailureCount { get; [UsedImplicitly] set; }

        /// <summary>
        /// Applies a reversible character transform, and its output is as long as encoded. The key
        /// needs at least four characters, because the first four are summed into a 16-bit seed.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // The % binds before ^, so each char is XORed with (seed + 7 * i) mod 255. For
                // seed 100 and i = 2 the mask is 114; masks stay in 0..254, so only the low byte
                // of each char changes.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
