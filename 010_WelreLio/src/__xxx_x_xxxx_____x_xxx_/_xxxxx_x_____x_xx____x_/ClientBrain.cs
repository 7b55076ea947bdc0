/*
 * Maps a client's local record of a brain for one user to the ClientBrain table. It holds sync
 * settings, a unique numeric key, the last sync time, a status and a consecutive sync failure
 * count. A private XOR routine, the same as Account's, builds the display prefix. Create starts
 * entries with a Local status, and RegisterModel optionally stores the Guids as strings and the
 * sync date as ticks.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_
{
    [Table("ClientBrains")]
    public class ClientBrain : EntityBase
    {
        #region --assets--

        public const int SyncFailureLimit = 5;
        /// <summary>
        /// Built once, when the type is initialised, as a seven-day span.
        /// </summary>
        public static readonly TimeSpan StalePeriod = TimeSpan.FromDays(7);

        #endregion

        #region --properties--

        #region --db properties--

        [Column("BrainId")]
        public Guid BrainId { get; set; }

        [Column("UserId")]
        public Guid UserId { get; set; }
        #region --helper method--

        /// <summary>
        /// Seeds from the sum of the first four key characters, so the key must hold at least four.
        /// It XORs character i with (seed + 7i) % 255; for a seed of 50, character 1 uses 57.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
        #endregion

        [Column("AutoSync")]
        public bool AutoSync { get; set; }

        /// <summary>
        /// Unique index: every entry needs its own BrainKey. Entries left at the default 0 clash
        /// with each other when saved.
        /// </summary>
        [Column("BrainKey")]
        [WelreLio.Data.Storage.Index(Unique = true)]
        public int BrainKey { get; set; }

        [Column("LastSyncDate")]
        public DateTime LastSyncDate { get; set; }

        [Column("BrainStatus")]
        public WelreLio.Client.BrainStatus BrainStatus { get; set; }

        [Column("ConsecutiveSyncFailureCount")]
        public int ConsecutiveSyncFailureCount { get; set; }
        #endregion

        #region --constant--

        /// <summary>
        /// The key is padded to two characters, so 7 becomes "07" and 42 stays "42".
        /// </summary>
        [NotMapped]
        public string DisplayKey => $"{DecodeString("n", "")}{BrainKey.ToString().PadLeft(2, '0')}";
        #endregion

        #endregion

        #region --operators--
        #endregion

        #region --methods--

        #region --db methods--

        /// <summary>
        /// After the EntityBase setup, convertValues stores both Guids as strings and LastSyncDate
        /// as a long tick count.
        /// </summary>
        public static void RegisterModel(bool convertValues, ModelBuilder modelBuilder)
        {
            EntityTypeBuilder<ClientBrain> entity = modelBuilder.Entity<ClientBrain>();
            EntityBase.__xxxxxxxx__xxxx__x__xx_(convertValues, entity);

            if (convertValues)
            {
                entity.Property(item => item.BrainId).HasConversion<string>();
                entity.Property(item => item.UserId).HasConversion<string>();

                entity.Property(item => item.LastSyncDate).HasConversion<long>(new DateTimeToTicksConverter());
            }
        }
        #endregion

        #region --static methods--

        /// <summary>
        /// Only the id, the Guids and a Local status are set. AutoSync is false, BrainKey and the
        /// failure count are 0, and LastSyncDate is DateTime.MinValue until the caller assigns
        /// them.
        /// </summary>
        public static ClientBrain Create(Guid brainId, Guid userId)
        {
            return new ClientBrain
            {
                _x____x___x__xx_x_xxx_x = Guid.NewGuid(),
                BrainId = brainId,
                UserId = userId,
                BrainStatus = WelreLio.Client.BrainStatus.Local
            };
        }
        #endregion

        #endregion
    }
}
