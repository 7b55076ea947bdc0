using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using WelreLio.Core.Data;
using EntityBase = WelreLio.Storage.Entities.EntityBase;
using IndexedAttribute = WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute;

namespace WelreLio.Client.Entities
{
    [Table("ClientBrains")]
    public class ClientBrain : EntityBase
    {
        public const int MaxSyncFailures = 5;

        public static void Configure(bool convertToStrings, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<ClientBrain>();
            EntityBase.Configure(convertToStrings, entity);
            if (convertToStrings)
            {
                entity.Property(x => x.BrainId).HasConversion<string>();
                entity.Property(x => x.UserId).HasConversion<string>();
                entity.Property(x => x.LastSyncDate).HasConversion(new DateTimeToTicksConverter());
            }
        }

        public static readonly TimeSpan StaleSyncThreshold = TimeSpan.FromDays(7);

        public static ClientBrain Create(Guid brainId, Guid userId)
        {
            return new ClientBrain
            {
                Id = Guid.NewGuid(),
                BrainId = brainId,
                UserId = userId,
                Status = BrainStatus.None
            };
        }

        /// <summary>
        /// Gets or sets the unique brain id on this database
        /// </summary>
        [Column("BrainId")]
        public Guid BrainId { get; set; }

        /// <summary>
        /// Gets or sets the id of the user that created welrelio
        /// </summary>
        [Column("UserId")]
        public Guid UserId { get; set; }

        /// <summary>
        /// Gets or sets a boolean value indicating whether welrelio will automatically synchronize with its online copy
        /// </summary>
        [Column("AutoSync")]
        public bool AutoSync { get; set; }

        /// <summary>
        /// Gets or sets the key number for this brain
        /// </summary>
        [Indexed(IsUnique = true)]
        [Column("BrainKey")]
        public int BrainKey { get; set; }

        [NotMapped]
        public string PublicAccessKey
        {
            get
            {
                return Unscramble("s", "Ò.^Ñ@\u0094X;Ù") + BrainKey.ToString().PadLeft(2, '0');
            }
        }

        /// <summary>
        /// Gets or sets the last sync date recorded
        /// </summary>
        [Column("LastSyncDate")]
        public DateTime LastSyncDate { get; set; }

        /// <summary>
        /// Gets or sets the remote brain status of this client brain
        /// </summary>
        [Column("BrainStatus")]
        public BrainStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the number of times this brain has consecutive sync failures
        /// </summary>
        [Column("ConsecutiveSyncFailureCount")]
        public int ConsecutiveSyncFailureCount { get; set; }

        private static string Unscramble(string value, string key)
        {
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] =
                    (char) (chars[i] ^ ((seed + ((i * 7))) % 255));
            return new string(chars);
        }
    }
}
