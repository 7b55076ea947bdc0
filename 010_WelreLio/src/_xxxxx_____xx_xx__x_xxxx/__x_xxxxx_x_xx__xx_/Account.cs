/*
 * Maps user accounts to the "Accounts" table through Entity Framework Core, holding identity,
 * login and session columns for each user. The group id list lives in memory as GroupIds and
 * reaches the database only as the JSON text in GroupIdsJson. ConfigureModel registers the entity,
 * runs the shared EntityBase setup first and, when conversions are on, stores each Guid column as
 * a string. A private XOR routine builds the fixed strings used by the computed properties, the
 * comparer and the static fields.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using System.Collections.Generic;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using Microsoft.EntityFrameworkCore;
using _x_x___xx__x_xx_xx_x___ = WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_
{
    /// <summary>
    /// WARNING:
    /// 
    /// DO NOT USE CLIENT NETWORK OPERATIONS IN THIS OBJECT!
    /// </summary>
    [Table("Accounts")]
    public class Account : EntityBase, IComparable
    {
        public const int DefaultAccountKey = 0;
        /// <summary>
        /// The aliased IndexedColumnAttribute with IsUnique puts a unique index on UserId, so two
        /// accounts cannot share a non-default id when the index is enforced.
        /// </summary>
        [_x_x___xx__x_xx_xx_x___(IsUnique = true)]
        [Column("UserId")]
        public Guid UserId { get; set; } = Guid.Empty;

        [Column("Username")]
        public string Username { get; set; }
        [Column("FirstName")]
        public string FirstName { get; set; }
        [Column("LastName")]
        public string LastName { get; set; }
        /// <summary>
        /// Reverses a character XOR: the first four key characters are summed into one value, and
        /// each character i is XORed with (sum + 7*i) % 255. For example, key "ABCD" sums to 266,
        /// so character 0 is XORed with 11 and character 1 with 18. XOR is its own inverse, and the
        /// key must have at least four characters.
        /// </summary>
        private static string DecodeString(string value,string key)
        {
            char HashCode = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] InputBytes = value.ToCharArray();
            for (int i = 0; i < InputBytes.Length; i++)
            {
                InputBytes[i] = (char)(InputBytes[i] ^ (((HashCode + i * 7) % 255)));
            }
            return new string(InputBytes);
        }
        [Column("EmailAddress")]
        public string EmailAddress { get; set; }
        [Column("OfflineAccessToken")]
        public string OfflineAccessToken { get; set; }
        [Column("EndpointId")]
        public Guid EndpointId { get; set; }
        /// <summary>
        /// Unique index on AccountKey. The default of 0 matches DefaultAccountKey.
        /// </summary>
        [_x_x___xx__x_xx_xx_x___(IsUnique = true)]
        [Column("AccountKey")]
        public int AccountKey { get; set; } = 0;
        /// <summary>
        /// Not stored; it is computed on each read. The key is left-padded to at least two digits,
        /// so 7 gives "07" and 123 stays "123".
        /// </summary>
        [NotMapped]
        public string AccountCode
        {
            get
            {
                return DecodeString("\u000E","KOéÖÞ|3V") + AccountKey.ToString().PadLeft(2,'0');
            }
        }
        [NotMapped]
        public bool HasSpecialEmailDomain
        {
            get
            {
                // A null EmailAddress makes the whole expression false. The suffix test ignores
                // case and culture.
                return EmailAddress?.EndsWith(DecodeString("", "¹\u0095Í%ã")
                    , StringComparison.InvariantCultureIgnoreCase) ?? false;
            }
        }
        [Column("IsAuthenticated")]
        public bool IsAuthenticated { get; set; }
        [Column("AuthenticationTokenId")]
        public Guid AuthenticationTokenId { get; set; }
        [Column("SessionId")]
        public Guid? SessionId { get; set; }
        /// <summary>
        /// The only stored form of GroupIds. The getter serializes the current list on every read.
        /// The setter turns null or empty text into a new empty list instead of keeping a stale
        /// one.
        /// </summary>
        [Column("GroupIds")]
        public string GroupIdsJson
        {
            get { return JsonConvert.SerializeObject(GroupIds); }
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
        /// Not mapped, so changes here reach the database only through GroupIdsJson when EF reads
        /// it.
        /// </summary>
        [NotMapped]
        public List<Guid> GroupIds { get; set; } = new List<Guid>();

        /// <summary>
        /// Callers must pass the same flag they use elsewhere for this model. With it set, the four
        /// Guid columns are stored as text, and SessionId keeps its nullability.
        /// </summary>
        public static void ConfigureModel(bool useValueConversions,ModelBuilder modelBuilder)
        {
            var OurModelBuilder = modelBuilder.Entity<Account>();
            EntityBase._xxx_xx______xxxxxxx_x_<Account>(useValueConversions, OurModelBuilder);
            if (useValueConversions)
            {
                OurModelBuilder.Property(entity 
                    => entity.UserId)
                    .HasConversion<String>();
                OurModelBuilder.Property(entity
                    => entity.EndpointId)
                    .HasConversion<String>();
                OurModelBuilder.Property(entity
                    => entity.AuthenticationTokenId)
                    .HasConversion<String>();
                OurModelBuilder.Property(entity
                    => entity.SessionId)
                    .HasConversion<String>();
            }

        }
        
        /// <summary>
        /// Each new instance gets a fresh Guid in the inherited ___x_xx_xx__xxxxx_x_xxx_ property,
        /// which Create methods elsewhere can overwrite in their object initializers.
        /// </summary>
        public Account()
        {
            ___x_xx_xx__xxxxx_x_xxx_ = Guid.NewGuid();
        }
        /// <summary>
        /// Orders accounts by LastName, then a separator, then FirstName, using culture-sensitive
        /// string comparison. Anything that is not an Account, including null, returns -1.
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
                return (LastName + DecodeString("Ê","") + FirstName)
                    .CompareTo(other.LastName + DecodeString("Â","òÑ>ß\u0082n|\u0080ú") + other.FirstName);
            }
        }
        public static Guid ReservedUserId = Guid.Parse(DecodeString("", "+\u008ECÂÕ¼¢bñ\u001A"));
        public readonly static string ReservedLabel = DecodeString("\u008AÖÝ","¥mic\u00940ºÒ");
    }
}
