/*
 * Maps a user account to the Accounts table through Entity Framework Core, on top of the shared
 * EntityBase setup. Several text values, such as the name separator and the display prefix, are
 * not stored as literals; a private XOR routine rebuilds them at run time. Group membership is
 * held in memory as a list of Guids and reaches the database as a JSON string through a paired
 * property. RegisterModel runs while the model is built and first applies the EntityBase
 * configuration; when convertValues is true it then stores the Guid columns as strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Newtonsoft.Json;
using WelreLio._xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_
{
    [Table("Accounts")]
    public class Account : EntityBase, IComparable
    {
        #region --assets--

        public const int DefaultAccountKey = 0;
        /// <summary>
        /// Static but not readonly, so code elsewhere can reassign it; it is parsed once when the
        /// type is initialised.
        /// </summary>
        public static Guid ReservedId = Guid.Parse(DecodeString("", "@0GVÝ×\u0017\u0098"));
        public static readonly string ReservedText = DecodeString("W9 ", "j\u00ADO\u009AX¯¾°");

        #endregion

        #region --operators--

        /// <summary>
        /// Gives each new Account a fresh random Guid in the inherited _x____x___x__xx_x_xxx_x
        /// member, so distinct instances never share one before saving.
        /// </summary>
        public Account()
        {
            _x____x___x__xx_x_xxx_x = Guid.NewGuid();
        }

        /// <summary>
        /// Orders accounts by the text "last name, separator, first name" using string's default
        /// culture-sensitive comparison, so "Smith" plus "Ann" sorts before "Smith" plus "Bob". A
        /// null name concatenates as empty text and does not throw. Any argument that is not an
        /// Account, including null, returns -1, which places this instance first.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as Account;

            if (other == null)
            {
                return -1;
            }
            else
            {
                return (LastName + DecodeString("\u0082", "\u001CS7ûÝMù") + FirstName).CompareTo(other.LastName + DecodeString("q", "ñ\u0092\u001A²") + other.FirstName);
            }
        }

        #endregion

        #region --properties--

        #region --db properties--

        #region --constant--

        /// <summary>
        /// Unique index: at most one account row per UserId.
        /// </summary>
        [Column("UserId")]
        [WelreLio.Data.Storage.Index(Unique = true)]
        public Guid UserId { get; set; }

        [Column("Username")]
        public string Username { get; set; }

        [Column("FirstName")]
        public string FirstName { get; set; }

        [Column("LastName")]
        public string LastName { get; set; }
        #region --helper method--

        /// <summary>
        /// The seed is the sum of key[0] through key[3] truncated to a char, so the key needs at
        /// least four characters. Each character i is XORed with (seed + 7i) % 255, which always
        /// lies in 0..254. For example, with a seed of 100, character 2 is XORed with 114. XOR is
        /// its own inverse, so applying the same key twice restores the input.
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

        [Column("EmailAddress")]
        public string EmailAddress { get; set; }

        [Column("OfflineAccessToken")]
        public string OfflineAccessToken { get; set; }

        [Column("EndpointId")]
        public Guid EndpointId { get; set; }

        /// <summary>
        /// Unique index, so two accounts cannot share an AccountKey, including the
        /// DefaultAccountKey value 0.
        /// </summary>
        [Column("AccountKey")]
        [WelreLio.Data.Storage.Index(Unique = true)]
        public int AccountKey { get; set; }
        #endregion

        /// <summary>
        /// Pads the key to at least two characters: 5 gives "05", while 123 and -5 stay as "123"
        /// and "-5".
        /// </summary>
        [NotMapped]
        public string DisplayKey => $"{DecodeString("+", "â¡|}ç¿")}{AccountKey.ToString().PadLeft(2, '0')}";

        /// <summary>
        /// False when EmailAddress is null; the suffix test ignores case under the invariant
        /// culture.
        /// </summary>
        [NotMapped]
        public bool HasReservedEmailDomain => EmailAddress?.EndsWith(DecodeString("M`sGKBVW+b05\u000C", ""), StringComparison.InvariantCultureIgnoreCase) ?? false;

        [Column("IsAuthenticated")]
        public bool IsAuthenticated { get; set; }

        [Column("AuthenticationTokenId")]
        public Guid AuthenticationTokenId { get; set; }

        [Column("IsTwoFactorAuthEnabled")]
        public bool? StoredTwoFactorAuthEnabled { get; set; }

        /// <summary>
        /// Treats a null column as false. The setter always writes a non-null value, so after any
        /// assignment through this property the stored column is no longer null.
        /// </summary>
        [NotMapped]
        public bool IsTwoFactorAuthEnabled
        {
            get
            {
                if (StoredTwoFactorAuthEnabled != null)
                {
                    return StoredTwoFactorAuthEnabled.Value;
                }
                return false;
            }
            set
            {
                StoredTwoFactorAuthEnabled = value;
            }
        }

        [Column("SessionId")]
        public Guid? SessionId { get; set; }

        /// <summary>
        /// EF reads and writes this column instead of GroupIds. The getter serialises the current
        /// list. The setter turns a null or empty column value into an empty list rather than
        /// leaving the previous list.
        /// </summary>
        [Column("GroupIds")]
        public string GroupIdsJson
        {
            get
            {
                return JsonConvert.SerializeObject(GroupIds);
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    GroupIds = JsonConvert.DeserializeObject<List<Guid>>(value);
                }
                else
                {
                    GroupIds = new List<Guid>();
                }
            }
        }

        /// <summary>
        /// Not mapped, so it exists only in memory and is lost when the entity is reloaded.
        /// </summary>
        [NotMapped]
        public bool IsMarked { get; set; }

        [NotMapped]
        public List<Guid> GroupIds { get; set; } = new List<Guid>();
        #endregion

        #endregion

        #region --methods--

        #region --db methods--

        /// <summary>
        /// Call this once per model build. The EntityBase configuration runs before the string
        /// conversions. SessionId is nullable, and its conversion applies only to non-null values.
        /// </summary>
        public static void RegisterModel(bool convertValues, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<Account>();
            EntityBase.__xxxxxxxx__xxxx__x__xx_(convertValues, entity);

            if (convertValues)
            {
                entity.Property(item => item.UserId).HasConversion<string>();

                entity.Property(item => item.EndpointId).HasConversion<string>();
                entity.Property(item => item.AuthenticationTokenId).HasConversion<string>();

                entity.Property(item => item.SessionId).HasConversion<string>();
            }
        }
        #endregion

        #endregion
    }
}
