/*
 * Maps an account row to the Accounts table through Entity Framework Core and carries the user's
 * identity, profile, token, session and group data. ConfigureModel registers the entity with a
 * ModelBuilder: it applies the shared EntityBase setup first and then, for SQLite only, stores the
 * Guid columns as strings. GroupIds lives in memory as a list, while GroupIdsJson is the mapped
 * column that turns it into JSON and back. Several derived values and static fields are built by
 * DecodeString, which XORs each character with a mask taken from a key.
 */
namespace WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______
{
    using System.ComponentModel.DataAnnotations.Schema;
    using Microsoft.EntityFrameworkCore;

    using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x;
    using _xx___xxxxxxx_x_x_xxAttribute = WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute;

    [Table("Accounts")]
    public class Account :
        EntityBase,
        System.IComparable
    {
        #region " Constants "

        public const int DefaultAccountKey = 0;

        #endregion

        #region " ConfigureModel "

        /// <summary>
        /// Applies the base setup before the SQLite-only conversions, and all of them go on the
        /// same entity builder. On other providers the Guid properties keep the provider's default
        /// mapping, because nothing here converts them.
        /// </summary>
        public static void ConfigureModel(
            bool isSqlite, ModelBuilder modelBuilder)
        {
            var entityBuilder =
                modelBuilder.Entity<Account>();
            EntityBase._xxxx_x___x_xxx_xxxx_x_(
                isSqlite,
                entityBuilder);

            if (isSqlite)
            {
                entityBuilder
                    .Property(entity =>
                        entity.UserId)
                    .HasConversion<string>()
                    ;

                entityBuilder
                    .Property(entity =>
                        entity.EndpointId)
                    .HasConversion<string>()
                    ;

                entityBuilder
                    .Property(entity =>
                        entity.AuthenticationTokenId)
                    .HasConversion<string>()
                    ;

                entityBuilder
                    .Property(entity =>
                        entity.SessionId)
                    .HasConversion<string>()
                    ;
            }
        }

        #endregion

        #region " Properties "

        /// <summary>
        /// IsUnique = true on the index attribute asks for a unique index, so two accounts cannot
        /// share a UserId.
        /// </summary>
        [_xx___xxxxxxx_x_x_xxAttribute(IsUnique = true)]
        [Column("UserId")]
        public System.Guid UserId { get; set; }

        [Column("Username")]
        public string Username { get; set; }

        [Column("FirstName")]
        public string FirstName { get; set; }

        [Column("LastName")]
        public string LastName { get; set; }

        [Column("EmailAddress")]
        public string EmailAddress { get; set; }

        #endregion

        #region " OfflineAccessToken "

        [Column("OfflineAccessToken")]
        public string OfflineAccessToken { get; set; }

        #endregion

        #region " EndpointId "

        [Column("EndpointId")]
        public System.Guid EndpointId { get; set; }

        #endregion

        #region " AccountKey + AccountKeyString "

        /// <summary>
        /// Adds the first four key characters into one char and XORs each character of value with
        /// (keyChar + i * 7) % 255, so the mask changes with position. For example, keyChar 100
        /// gives mask 100 at index 0 and mask 114 at index 2. The same key applied twice gives back
        /// the input. Key characters after the fourth are never read.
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

        [_xx___xxxxxxx_x_x_xxAttribute(IsUnique = true)]
        [Column("AccountKey")]
        public int AccountKey { get; set; }
        /// <summary>
        /// Puts a decoded prefix before AccountKey, which is padded to at least two digits. Key 7
        /// gives the prefix plus "07", and key 123 keeps all three digits.
        /// </summary>
        [NotMapped]
        public string AccountKeyString =>
            (DecodeString(
                "ë", "iù\u001F<ùyÒ?ßU") +
                AccountKey.ToString().PadLeft(2, '0'));
        /// <summary>
        /// True only when EmailAddress ends with the decoded suffix, compared case-insensitively
        /// under the invariant culture. A null EmailAddress gives false through the ?? fallback
        /// instead of throwing.
        /// </summary>
        [NotMapped]
        public bool HasSpecialEmailDomain =>
            (EmailAddress
                ?.EndsWith(
                    DecodeString(
                        "ObuAI@X))`63\u000E", "Ñ\u001Ey¥!J¿:P5"),
                    System.StringComparison.InvariantCultureIgnoreCase)
            ?? false);

        #endregion

        #region " IsAuthenticated + AuthenticationTokenId + SessionId "

        [Column("IsAuthenticated")]
        public bool IsAuthenticated { get; set; }

        [Column("AuthenticationTokenId")]
        public System.Guid AuthenticationTokenId { get; set; }

        [Column("SessionId")]
        public System.Guid? SessionId { get; set; }

        #endregion

        #region " GroupIds "

        /// <summary>
        /// Reading serialises the current GroupIds list to JSON. Writing replaces the list, and
        /// null or empty text gives a fresh empty list instead of null.
        /// </summary>
        [Column("GroupIds")]
        public string GroupIdsJson
        {
            get =>
                (Newtonsoft.Json.JsonConvert
                    .SerializeObject(GroupIds));
            set
            {
                if (!(string.IsNullOrEmpty(value)))
                {
                    GroupIds =
                        Newtonsoft.Json.JsonConvert
                            .DeserializeObject<System.Collections.Generic.List<System.Guid>>(value);
                    return;
                }

                GroupIds =
                    new System.Collections.Generic.List<System.Guid>();
            }
        }

        /// <summary>
        /// Starts as an empty list, so a new account serialises its groups as an empty JSON array.
        /// </summary>
        [NotMapped]
        public System.Collections.Generic.List<System.Guid>
            GroupIds { get; set; } =
            new System.Collections.Generic.List<System.Guid>();

        #endregion

        #region " Constructors "

        /// <summary>
        /// Gives __xxx_xxx__x_x____x_x___ a new random Guid each time an Account is constructed.
        /// </summary>
        public Account() => __xxx_xxx__x_x____x_x___ = System.Guid.NewGuid();

        #endregion

        #region " CompareTo "

        /// <summary>
        /// Orders accounts by comparing LastName, a decoded string and FirstName joined together,
        /// using culture-sensitive string comparison. A null name counts as an empty string in the
        /// join. A null argument returns -1, so this account sorts first.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as Account;

            if (obj == null)
            {
                return (-1);
            }

            return ((LastName + 
                    DecodeString(
                        "\u0016", "Q^\u0091ô\u008D>+") + 
                    FirstName)
                .CompareTo(
                    other.LastName +
                    DecodeString(
                        "\u0008", "N\u0016tO") +
                    other.FirstName));
        }

        #endregion

        #region " LocalEndpointId "

        /// <summary>
        /// Parsed once when the type initialises; Guid.Parse throws if the decoded text is not a
        /// valid Guid.
        /// </summary>
        public static System.Guid LocalEndpointId = System.Guid.Parse(
                DecodeString(
                    "ÛÂÉ18?&-\t\u001B\u0002\tpj~elSGAHO¶\u00A0¤«\u0092\u0099\u0080\u0087\u008EõüãêÐ", "¼¯\u001Cc\u000E\u000B¯"));

        #endregion

        #region " SpecialUsername "

        /// <summary>
        /// Decoded once when the type initialises, in the same way as LocalEndpointId.
        /// </summary>
        public static readonly string SpecialUsername =
                DecodeString("\u000FQX", "");

        #endregion
    }
}
