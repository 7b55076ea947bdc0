/*
 * Maps a row of the Accounts table to an Entity Framework entity that holds a user's identity,
 * contact details, offline token, authentication and session fields. Configure registers the
 * entity, applies the shared EntityBase setup, and can store the Guid columns as strings. Group
 * membership is kept in GroupIds and saved through the GroupIdsJson text column. KeyName,
 * IsInternalAccount, the sort separator in CompareTo and both static defaults are built at run
 * time by the private Decode helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using WelreLio.Sys.Data;

using DataEntity = WelreLio.Storage.Entities.EntityBase;
using RequiredAttribute = WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute;

namespace WelreLio.Cloud.Data
{
    [Table("Accounts")]
    public class Account : DataEntity
        , IComparable
    {
        public const int CurrentVersion = 0;

        public static void Configure(bool useValueConversions,
          Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            // The shared EntityBase setup is applied before the per-property conversions. When
            // useValueConversions is false, the four Guid properties keep EF's default mapping.
            var entityBuilder = modelBuilder.Entity<Account>();
            DataEntity.Configure<Account>(useValueConversions, entityBuilder);
            if (useValueConversions)
            {
                entityBuilder.Property(item => item.UserId)
                  .HasConversion<string>();
                entityBuilder.Property(item => item.EndpointId)
                  .HasConversion<string>();
                entityBuilder.Property(item => item.AuthenticationTokenId)
                  .HasConversion<string>();
                // SessionId is a nullable Guid, so the string conversion also has to carry a
                // missing session.
                entityBuilder.Property(item => item.SessionId)
                  .HasConversion<string>();
            }
        }

        /// <summary>
        /// The aliased attribute flags UserId with IsUnique = true; AccountKey below carries the
        /// same flag.
        /// </summary>
        [RequiredAttribute(IsUnique = true)]
        [Column("UserId")]
        public Guid UserId { get; set; }

        [Column("Username")]
        public string Username { get; set; }

        [Column("FirstName")]
        public string FirstName { get; set; }

        [Column("LastName")]
        public string LastName { get; set; }

        [Column("EmailAddress")]
        public string EmailAddress { get; set; }

        /// <summary>
        /// Builds a seed by adding the first four key characters and truncating the sum to a char.
        /// Each character is then XORed with (seed + index * 7) % 255, because % binds tighter than
        /// ^. For example, with a seed of 100 the mask is 100 at index 0 and 121 at index 3. The
        /// key must have at least four characters.
        /// </summary>
        static string Decode(string value, string key)
        {
            char seed = (char) (key[
              0] + key[1] + key[2] +
              key[3]);
            var chars = value.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^
                  (seed + index * 7) % 255);
            return new string(chars);
        }

        [Column("OfflineAccessToken")]
        public string OfflineAccessToken { get; set; }

        [Column("EndpointId")]
        public Guid EndpointId { get; set; }

        [RequiredAttribute(IsUnique = true)]
        [Column("AccountKey")]
        public int AccountKey { get; set; }

        [NotMappedAttribute]
        public string KeyName {
            get
            {
                // Appends AccountKey padded to at least two digits after a decoded prefix, so key
                // 7 gives "07" and key 123 stays "123".
                return Decode("µ", "") + AccountKey.ToString().PadLeft(2, '0');
            }
        }

        /// <summary>
        /// Compares the end of the email with a decoded suffix, ignoring case under the invariant
        /// culture. A null EmailAddress gives false through the ?? fallback.
        /// </summary>
        [NotMappedAttribute]
        public Boolean IsInternalAccount { get { return EmailAddress?.EndsWith(Decode("íÀÓ§«¢" +
             "¶·\u008BÂ\u0090\u0095o", ""), StringComparison.InvariantCultureIgnoreCase) ?? false; } }

        [Column("IsAuthenticated")]
        public Boolean IsAuthenticated { get; set; }

        [Column("AuthenticationTokenId")]
        public Guid AuthenticationTokenId { get; set; }

        [Column("SessionId")]
        public Guid? SessionId { get; set; }

        [Column("GroupIds")]
        public string GroupIdsJson {
            get { return JsonConvert.SerializeObject(GroupIds); }
            set
            {
                // A null or empty column value resets GroupIds to an empty list instead of passing
                // it to the JSON parser.
                if (String.IsNullOrEmpty(value) == false)
                    GroupIds = JsonConvert.DeserializeObject<List<Guid>>(value);
                else
                    GroupIds = new List<Guid>();
            }
        }

        [NotMapped] public List<Guid> GroupIds { get; set; } = new List<Guid>();

        public Account()
        {
            // Every Account built with new gets a fresh random Id; code that needs a known Id has
            // to overwrite it afterwards.
            Id = Guid.NewGuid();
        }

        public int CompareTo(object obj)
        {
            // A null argument or any object that is not an Account sorts as -1. Otherwise the sort
            // key is LastName, a decoded separator, then FirstName, compared with
            // string.CompareTo. A null name part adds nothing to the key.
            var other = obj as Account;
            if (other == null) return -1;
            return (LastName + Decode("¿", "") + FirstName).CompareTo(other.LastName
              + Decode("Ã", "|yªCyX9") + other.FirstName);
        }

        /// <summary>
        /// Set once when the type is first used; Guid.Parse runs on the decoded text at that point.
        /// </summary>
        static public Guid DefaultUserId = Guid.Parse(Decode("", "ñ%í" +
          "Ý½f"));

        static public readonly string DefaultName = Decode("2^E", "");
    }
}
