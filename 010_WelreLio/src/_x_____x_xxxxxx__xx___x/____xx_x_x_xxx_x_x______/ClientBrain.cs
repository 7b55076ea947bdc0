/*
 * Tracks a brain on the client side for one user: the AutoSync flag, last sync time, status, a
 * consecutive failure counter and a numeric key, all stored in the ClientBrains table. Create
 * makes a new row with a random id and status Local. ConfigureModel applies the shared EntityBase
 * setup plus SQLite conversions for the two Guids and LastSyncDate. BrainKeyString builds a key
 * string from BrainKey with the same XOR decoding that Account uses.
 */
namespace WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______
{
    using System.ComponentModel.DataAnnotations.Schema;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;


    [Table("ClientBrains")]
    public class ClientBrain :
        EntityBase
    {
        #region " Constants "

        public const int MaxConsecutiveSyncFailureCount = 5;

        #endregion

        #region " BrainRetentionPeriod "

        /// <summary>
        /// Seven days, held as a TimeSpan so callers can add it to DateTime values or subtract it
        /// from them.
        /// </summary>
        public static readonly System.TimeSpan BrainRetentionPeriod =
            System.TimeSpan.FromDays(7);

        #endregion

        #region " Methods "

        /// <summary>
        /// Only the id, the two Guids and BrainStatus are set. AutoSync stays false, BrainKey and
        /// ConsecutiveSyncFailureCount stay 0, and LastSyncDate stays DateTime.MinValue.
        /// </summary>
        public static ClientBrain Create(
            System.Guid brainId,
            System.Guid userId) =>
            new ClientBrain
                {
                    __xxx_xxx__x_x____x_x___ = System.Guid.NewGuid(),
                    BrainId = brainId,
                    UserId = userId,
                    BrainStatus =
                            WelreLio.Client.BrainStatus.Local
                };

        public static void ConfigureModel(
            bool isSqlite, ModelBuilder modelBuilder)
        {
            var entityBuilder =
                modelBuilder.Entity<ClientBrain>();
            EntityBase._xxxx_x___x_xxx_xxxx_x_(
                isSqlite,
                entityBuilder);

            if (isSqlite)
            {
                entityBuilder
                    .Property(entity =>
                        entity.BrainId)
                    .HasConversion<string>()
                    ;

                entityBuilder
                    .Property(entity =>
                        entity.UserId)
                    .HasConversion<string>()
                    ;

                // Stored as ticks on SQLite, so the default DateTime.MinValue of a new row is
                // written as 0.
                entityBuilder
                    .Property(entity =>
                        entity.LastSyncDate)
                    .HasConversion<long>(new DateTimeToTicksConverter())
                    ;
            }
        }

        #endregion

        #region " BrainId "

        [Column("BrainId")]
        public System.Guid BrainId { get; set; }
        #endregion

        #region " UserId "

        [Column("UserId")]
        public System.Guid UserId { get; set; }

        #endregion

        #region " AutoSync "

        [Column("AutoSync")]
        public bool AutoSync { get; set; }

        #endregion

        #region " BrainKey + BrainKeyString "

        /// <summary>
        /// Works the same way as Account.DecodeString: it adds the first four key characters into
        /// one char and XORs each value character with (sum + i * 7) % 255. The key below has eight
        /// characters, and the last four are never read.
        /// </summary>
        private static string DecodeString(
            string value, string key)
        {
            var keyChar = (char)
                (key[0] + key[1] +
                 key[2] + key[3]);

            var chars = value.ToCharArray();
            for (var i = 0;
                i < chars.Length;
                i++)
            {
                chars[i] = (char)
                (
                    chars[i] ^
                        (keyChar + i * 7) % 255
                );
            }

            return (new string(chars));
        }

        /// <summary>
        /// Unique = true on this index attribute asks the storage layer for a unique BrainKey
        /// column.
        /// </summary>
        [WelreLio.Data.Storage.IndexAttribute(Unique = true)]
        [Column("BrainKey")]
        public int BrainKey { get; set; }

        /// <summary>
        /// Decoded prefix followed by BrainKey padded to two digits: BrainKey 3 gives the prefix
        /// plus "03", and 42 gives the prefix plus "42".
        /// </summary>
        [NotMapped]
        public string BrainKeyString =>
            (DecodeString("\u007c", "\u0067\u001f\u00b2\u0005\u006b\u0020\u004b\u0029") +
                BrainKey.ToString().PadLeft(2, '0'));

        #endregion

        #region " LastSyncDate "

        [Column("LastSyncDate")]
        public System.DateTime LastSyncDate { get; set; }

        #endregion

        #region " BrainStatus "

        [Column("BrainStatus")]
        public WelreLio.Client.BrainStatus BrainStatus { get; set; }

        #endregion

        #region " ConsecutiveSyncFailureCount "

        /// <summary>
        /// Starts at 0 from Create and is compared with MaxConsecutiveSyncFailureCount, which is 5,
        /// outside this class.
        /// </summary>
        [Column("ConsecutiveSyncFailureCount")]
        public int ConsecutiveSyncFailureCount { get; set; }

        #endregion
    }
}
