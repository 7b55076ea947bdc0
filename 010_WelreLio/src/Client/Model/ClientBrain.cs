/*
 * Tracks the local client's copy of a brain for one user: its auto-sync setting, last sync time,
 * status, sync failure count and a short integer key. BuildModel adds SQLite text conversions for
 * the Guid columns and a ticks conversion for LastSyncDate on top of the shared Id handling.
 * CreateNew builds a row marked Local with a random Id and leaves BrainKeyInt, LastSyncDate and
 * the failure count at their defaults.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using WelreLio.Core.Data;
using IndexAttribute = WelreLio.Data.Storage.IndexAttribute;

namespace WelreLio.Client.Model
{
    [Table("ClientBrains")]
    public class ClientBrain : EntityBase
    {
        public new static void BuildModel(bool isSqlite, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<ClientBrain>();
            BuildModel(isSqlite, entity);

            if (isSqlite)
            {
                entity.Property(m => m.BrainId)
                      .HasConversion<String>();
                entity.Property(m => m.UserId)
                      .HasConversion<String>();
                // Ticks storage drops DateTime.Kind, so a UTC value reads back as Unspecified.
                entity.Property(m => m.LastSyncDate)
                      .HasConversion(new DateTimeToTicksConverter());
            }
        }

        public static ClientBrain CreateNew(Guid brainId, Guid userId)
        {
            return new ClientBrain
            {
                Id          = Guid.NewGuid(),
                BrainId     = brainId,
                UserId      = userId,
                BrainStatus = BrainStatus.Local
            };
        }

        /// <summary>
        /// This is the limit for ConsecutiveSyncFailureCount; nothing in this class increments the
        /// counter or compares it with this value.
        /// </summary>
        public const int MAX_CONSECUTIVE_SYNC_FAILURES = 5;

        [Column("BrainId")]      public Guid     BrainId        { get; set; }
        [Column("UserId")]       public Guid     UserId         { get; set; }
        [Column("AutoSync")]     public bool     AutoSync       { get; set; }

        [Index(Unique = true)]
        [Column("BrainKey")]
        public int      BrainKeyInt    { get; set; }

        /// <summary>
        /// Uses the same scheme as Account.AccountKey: BrainKeyInt 3 gives "B03", and 42 gives
        /// "B42".
        /// </summary>
        [NotMapped]
        public string   BrainKey        => "B" + BrainKeyInt.ToString().PadLeft(2, '0');

        [Column("LastSyncDate")]
        public DateTime LastSyncDate { get; set; }


        [Column("BrainStatus")]      public BrainStatus BrainStatus           { get; set; }

        [Column("ConsecutiveSyncFailureCount")]
        public int ConsecutiveSyncFailureCount { get; set; }

        /// <summary>
        /// A seven-day span for thumbnail expiry; nothing in this class reads it.
        /// </summary>
        public static readonly TimeSpan THUMBNAIL_EXPIRATION = TimeSpan.FromDays(7);
    }
}
