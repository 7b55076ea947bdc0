/*
 * Keeps a brain's cache and sync record for one user in the ClientBrains table. It holds the
 * auto-sync flag, a unique BrainKey, the last sync time, a status and a count of consecutive
 * failures. Configure can store the Guid columns as strings and LastSyncDate as a tick count.
 * Create builds a fresh row, and KeyName turns BrainKey into a label through the private Decode
 * helper.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using WelreLio.Sys.Data;

using DataEntity = WelreLio.Storage.Entities.EntityBase;
using RequiredAttribute = WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute;

namespace WelreLio.Cloud.Data
{
    [Table("ClientBrains")]
    public class ClientBrain : DataEntity
    {
        public const int MaxConsecutiveSyncFailures = 5;

        public static void Configure(bool useValueConversions,
          Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            var entityBuilder = modelBuilder.Entity<ClientBrain>();
            DataEntity.Configure<ClientBrain>(useValueConversions, entityBuilder);
            if (useValueConversions)
            {
                entityBuilder.Property(item => item.BrainId)
                  .HasConversion<string>();
                entityBuilder.Property(item => item.UserId)
                  .HasConversion<string>();
                // DateTimeToTicksConverter stores the DateTime.Ticks value as a long, so
                // DateTimeKind is not kept in the column.
                entityBuilder
                    .Property(item => item.LastSyncDate)
                    .HasConversion<long>(
                        new DateTimeToTicksConverter());
            }
        }

        public static ClientBrain Create(
          Guid brainId, Guid userId)
        {
            // Only Id, BrainId, UserId and BrainStatus are set. AutoSync is false, BrainKey and
            // ConsecutiveSyncFailureCount are 0, and LastSyncDate is DateTime.MinValue until a
            // caller changes them.
            return new ClientBrain
            {
                Id = Guid.NewGuid(),
                BrainId = brainId,
                UserId = userId,
                BrainStatus = WelreLio.Client.BrainStatus.None
            };
        }


        /// <summary>
        /// WelreLio ID
        /// </summary>
        [Column("BrainId")]
        public Guid BrainId { get; set; }

        /// <summary>
        /// The user ID we cache this brain for
        /// </summary>
        [Column("UserId")]
        public Guid UserId { get; set; }

        /// <summary>
        /// Auto sync this brain to this computer.. 
        /// </summary>
        [Column("AutoSync")]
        public bool AutoSync { get; set; }

        [RequiredAttribute(IsUnique = true)]
        [Column("BrainKey")]
        public int BrainKey { get; set; }

        [NotMappedAttribute]
        public string KeyName {
            get
            {
                // Adds BrainKey padded to at least two digits after a decoded prefix: key 3 gives
                // "03" and key 42 gives "42".
                return Decode("s", "Pp\u008Cã¢*ù") + BrainKey.ToString().PadLeft(2, '0');
            }
        }

        /// <summary>
        /// The last sync that happen with this brain.
        /// </summary>
        [Column("LastSyncDate")]
        public DateTime LastSyncDate { get; set; }

        [Column("BrainStatus")]
        public WelreLio.Client.BrainStatus BrainStatus { get; set; }

        /// <summary>
        /// The number of consecutive failures we have as we try to sync.
        /// </summary>
        [Column("ConsecutiveSyncFailureCount")]
        public int ConsecutiveSyncFailureCount { get; set; }

        /// <summary>
        /// Uses the same scheme as Account's helper. The seed is the char-truncated sum of the
        /// first four key characters, and each character is XORed with (seed + index * 7) % 255.
        /// The key needs at least four characters.
        /// </summary>
        static string Decode(string value, string key)
        {
            char seed = (char) (key[
              0] + key[1] + key[2] +
              key[3]);
            var chars = value.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
                chars[index] = (char) (chars[index] ^
                  (seed + index * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// The maximum amount of time to wait until re-sync a brain.
        /// </summary>
        public static readonly TimeSpan MaxResyncInterval = TimeSpan.FromDays(7f);
    }
}
