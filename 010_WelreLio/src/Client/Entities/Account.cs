/*
 * Maps one account row to the Accounts table, with identity, name, email, token and session
 * columns, a unique integer key and group ids kept in one JSON column. Configure registers it with
 * an EF Core ModelBuilder and can store its Guid columns as strings. Several constants and
 * computed values are produced at runtime by the private XOR routine Unscramble.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using WelreLio.Core.Data;
using EntityBase = WelreLio.Storage.Entities.EntityBase;
using IndexedAttribute = WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute;

namespace WelreLio.Client.Entities
{
    [Table("Accounts")]
    public class Account : EntityBase, IComparable
    {
        public const int DefaultAccountKey = 0;

        /// <summary>
        /// Applies the shared base setup first; only when convertToStrings is true are the four
        /// Guid columns, including the nullable SessionId, stored as text.
        /// </summary>
        public static void Configure(bool convertToStrings, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<Account>();
            EntityBase.Configure(convertToStrings, entity);
            if (convertToStrings)
            {
                entity.Property(x => x.UserId).HasConversion<string>();
                entity.Property(x => x.EndpointId).HasConversion<string>();
                entity.Property(x => x.AuthenticationTokenId).HasConversion<string>();
                entity.Property(x => x.SessionId).HasConversion<string>();
            }
        }

        [Indexed(IsUnique = true)]
        [Column("UserId")]
        public Guid UserId { get; set; }

        [Column("Username")]
        public string Username { get; set; }

        /// <summary>
        /// The first name of the account holder (optional)
        /// </summary>
        [Column("FirstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// The last name of the account holder (optional)
        /// </summary>
        [Column("LastName")]
        public string LastName { get; set; }

        [Column("EmailAddress")]
        public string EmailAddress { get; set; }

        [NotMapped]
        public string PublicAccessKey
        {
            get
            {
                // Appends AccountKey, padded to at least two digits, to an unscrambled prefix: key
                // 7 gives "07", while key 123 stays "123".
                return Unscramble("ú", "") + AccountKey.ToString().PadLeft(2, '0');
            }
        }

        /// <summary>
        /// A null EmailAddress yields false; otherwise the address must end with an unscrambled
        /// suffix, compared case-insensitively under the invariant culture.
        /// </summary>
        [NotMapped]
        public bool IsInternalEmail =>
            EmailAddress?.EndsWith(Unscramble("\u0001<'3?\u0016\n\u001B\u0017®äáø", "¦´zk\u0088\\Â«.5À"),
                StringComparison.InvariantCultureIgnoreCase) ?? false;

        [Column("OfflineAccessToken")]
        public string OfflineAccessToken { get; set; }

        [Column("EndpointId")]
        public Guid EndpointId
        {
            get;
            set;
        }

        [Indexed(IsUnique = true)]
        [Column("AccountKey")]
        public int AccountKey { get; set; }

        [Column("IsAuthenticated")]
        public bool IsAuthenticated { get; set; }

        [Column("AuthenticationTokenId")]
        public Guid AuthenticationTokenId { get; set; }

        [Column("SessionId")]
        public Guid? SessionId { get; set; }

        [Column("GroupIds")]
        public string GroupIdsJson
        {
            get
            {
                return JsonConvert.SerializeObject(GroupIds);
            }
            set
            {
                // Null or empty column text gives an empty list, so GroupIds stays non-null after
                // a blank column is loaded.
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

        [NotMapped]
        public List<Guid> GroupIds { get; set; } = new List<Guid>();

        /// <summary>
        /// Computed once at type initialization; the unscrambled text must parse as a GUID, or
        /// Guid.Parse throws and the type fails to initialize.
        /// </summary>
        public static Guid WellKnownAccountId = Guid.Parse(Unscramble(
            "|cjQX_FM©»¢©\u0090\u008A\u009E\u0085\u008CóçáèïÖÀÄË3:!(/\u0016\u001D\u0004\u000Bs", ";\u009BL)MYù\u0089]["));

        public static readonly string ReservedName = Unscramble("R>%", "Ü~»ïbO\u000F\u0095Å±e");

        public Account()
        {
            Id = Guid.NewGuid();
        }

        public int CompareTo(object obj)
        {
            var other = obj as Account;
            if (other == null)
            {
                return -1;
            }

            // This account sorts before a null or non-Account argument. Otherwise each side builds
            // one string from last name, an unscrambled piece and first name, and the two are
            // compared with the culture-sensitive string.CompareTo; null names concatenate as
            // empty.
            return (LastName + Unscramble("#", "") + FirstName)
                .CompareTo(other.LastName + Unscramble("\u0002", "/_|\u0017\u0010\t¾") + other.FirstName);
        }

        private static string Unscramble(string value, string key)
        {
            // The first four key characters are summed into a 16-bit seed, and each character is
            // XORed with (seed + i*7) % 255. For example, seed 10 gives masks 10, 17 and 24 at
            // positions 0, 1 and 2. The mask depends only on the key and the position, so a second
            // pass restores the input.
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] =
                    (char) (chars[i] ^ ((seed + ((i * 7))) % 255));
            return new string(chars);
        }
    }
}
