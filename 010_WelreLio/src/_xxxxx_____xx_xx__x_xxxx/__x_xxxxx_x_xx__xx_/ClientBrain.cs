/*
 * Holds each client-side brain record in the "ClientBrains" table: user and brain ids, sync
 * settings, last sync time, status and a count of consecutive failed syncs. BrainCode combines a
 * decoded prefix with the padded unique BrainKey, and the prefix comes from a private XOR routine
 * identical to the one in Account. ConfigureModel applies the shared EntityBase setup and, when
 * conversions are on, stores both Guid ids as strings and LastSyncDate as ticks. Create starts a
 * record with a random id and BrainStatus.None, and the other defaults come from the property
 * initializers.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx;
using WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using _x_x___xx__x_xx_xx_x___ = WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_
{
    /// <summary>
    /// WARNING:
    /// 
    /// DO NOT USE CLIENT NETWORK OPERATIONS IN THIS OBJECT!
    /// </summary>
    [Table("ClientBrains")]
    public class ClientBrain : EntityBase
    {
        /// <summary>
        /// A week
        /// </summary>
        public static readonly TimeSpan OneWeek = TimeSpan.FromDays(7);
        /// <summary>
        /// The limit on consecutive sync failures, held next to ConsecutiveSyncFailureCount.
        /// </summary>
        public const int MaxSyncFailureCount = 5;
        [Column("BrainId")]
        public Guid BrainId { get; set; } = Guid.Empty;
        [Column("UserId")]
        public Guid UserId { get; set; } = Guid.Empty;
        [Column("AutoSync")]
        public bool AutoSync { get; set; } = false;
        /// <summary>
        /// Unique index on BrainKey. It has no initializer, so new records start at 0 until a key
        /// is assigned.
        /// </summary>
        [_x_x___xx__x_xx_xx_x___(IsUnique = true)]
        [Column("BrainKey")]
        public int BrainKey { get; set; }
        /// <summary>
        /// Not stored. The key is left-padded to two digits, so 5 gives "05".
        /// </summary>
        [NotMapped]
        public string BrainCode
        {
            get
            {
                return DecodeString("\u0017", "Aâ\u0008)Õ\u0092~Ç\u000BÚ") + BrainKey.ToString().PadLeft(2,'0');
            }
        }
        /// <summary>
        /// DateTime.MinValue marks a record that has never synced; with the ticks converter it is
        /// stored as 0.
        /// </summary>
        [Column("LastSyncDate")]
        public DateTime LastSyncDate { get; set; } = DateTime.MinValue;        
        [Column("BrainStatus")]
        public WelreLio.Client.BrainStatus BrainStatus { get; set; }
        //THIS IS THE AMMOUNT OF SYNCS THAT WE HAVE TRIED TO EMPTY THE CHANGELOGS WITH BUT HAVE FAILED!
        [Column("ConsecutiveSyncFailureCount")]
        public int ConsecutiveSyncFailureCount { get; set; } = 0;
        /// <summary>
        /// Same algorithm as Account.DecodeString: the sum of the first four key characters plus
        /// 7*i, mod 255, is XORed into each character. It needs a key of at least four characters.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char HashCode = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] InputBytes = value.ToCharArray();
            for (int i = 0; i < InputBytes.Length; i++)
            {
                InputBytes[i] = (char)(InputBytes[i] ^ (((HashCode + i * 7) % 255)));
            }
            return new string(InputBytes);
        }
        public static void ConfigureModel(bool useValueConversions,ModelBuilder modelBuilder)
        {
            var OurModelBuilder = modelBuilder.Entity<ClientBrain>();
            EntityBase._xxx_xx______xxxxxxx_x_<ClientBrain>(useValueConversions, OurModelBuilder);
            if (useValueConversions)
            {
                OurModelBuilder.Property(entity
                    => entity.BrainId)
                    .HasConversion<String>();
                OurModelBuilder.Property(entity
                    => entity.UserId)
                    .HasConversion<String>();
                // Tick storage drops DateTimeKind, so a value read back has an Unspecified kind.
                OurModelBuilder.Property(entity
                    =>  entity.LastSyncDate)
                    .HasConversion<Int64>(new DateTimeToTicksConverter());
                
            }
        }
        /// <summary>
        /// AutoSync starts false, LastSyncDate starts at MinValue and the failure count starts at
        /// 0, all from property initializers. BrainKey is left at 0.
        /// </summary>
        public static ClientBrain Create(Guid brainId, Guid userId)
        {
            return new ClientBrain
            {
                ___x_xx_xx__xxxxx_x_xxx_ = Guid.NewGuid(),
                BrainStatus = WelreLio.Client.BrainStatus.None,
                BrainId = brainId,
                UserId = userId,
            };
        }
    }
}
