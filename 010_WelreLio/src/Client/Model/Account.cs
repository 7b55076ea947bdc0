/*
 * Maps a user account row for Entity Framework Core. BuildModel registers the entity and applies
 * the shared Id conversion from EntityBase, then on SQLite stores each Guid column as text. Group
 * membership lives in memory as GroupIds and reaches the GroupIds column as a JSON string through
 * GroupIdsSerialized, so the two properties describe the same list. The text account key is
 * derived from the integer AccountKeyInt rather than stored. CompareTo orders accounts by last
 * name, then first name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Newtonsoft.Json;
using WelreLio.Core.Data;
using IndexAttribute = WelreLio.Data.Storage.IndexAttribute;

namespace WelreLio.Client.Model
{
    [Table("Accounts")]
    public class Account : EntityBase, IComparable
    {
        /// <summary>
        /// These are the integer and text forms of the same key: AccountKeyInt 0 pads to "00", so
        /// AccountKey gives the same value as LOCAL_USER_ACCOUNT_KEY.
        /// </summary>
        public const int LOCAL_USER_ACCOUNT_KEY_INT = 0;
        public const string LOCAL_USER_ACCOUNT_KEY = "U00";

        public static new void BuildModel(bool isSqlite, ModelBuilder modelBuilder)
        {
            var entityTypeBuilder = modelBuilder.Entity<Account>();
            // Runs the shared step first, so Id gets its text conversion on SQLite along with the
            // columns below.
            BuildModel(isSqlite, entityTypeBuilder);

            // Only SQLite gets these conversions; on other providers the Guid properties keep the
            // provider's default mapping.
            if (isSqlite)
            {
                entityTypeBuilder.Property(m => m.UserId)
                                 .HasConversion<String>();
                entityTypeBuilder.Property(m => m.EndpointId)
                                 .HasConversion<String>();
                entityTypeBuilder.Property(m => m.AuthenticationTokenId)
                                 .HasConversion<String>();
                entityTypeBuilder.Property(m => m.SessionId)
                                 .HasConversion<String>();
            }
        }

        [Index(Unique = true)]
        [Column("UserId")]                 public Guid   UserId                   { get; set; }
        [Column("Username")]               public string Username                 { get; set; }
        [Column("FirstName")]              public string FirstName                { get; set; }
        [Column("LastName")]               public string LastName                 { get; set; }
        [Column("EmailAddress")]           public string EmailAddress             { get; set; }
        [Column("OfflineAccessToken")]     public string OfflineAccessToken       { get; set; }
        [Column("EndpointId")]             public Guid   EndpointId               { get; set; }

        [Index(Unique = true)]
        [Column("AccountKey")]
        public int AccountKeyInt { get; set; }

        [NotMapped]
        public string AccountKey => "U" + AccountKeyInt.ToString()
                                                       .PadLeft(2, '0');

        /// <summary>
        /// A null EmailAddress yields false, and the suffix test ignores case, so an upper-case
        /// address still matches.
        /// </summary>
        [NotMapped] public bool IsWelreLioInternalUser => EmailAddress?.EndsWith("@service.example", StringComparison.InvariantCultureIgnoreCase) ?? false;

        [Column("IsAuthenticated")]
        public bool IsAuthenticated { get; set; }

        [Column("AuthenticationTokenId")]
        public Guid AuthenticationTokenId { get; set; }

        [Column("SessionId")]
        public Guid? SessionId { get; set; }

        [Column("GroupIds")]
        public string GroupIdsSerialized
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

        [NotMapped]
        public List<Guid> GroupIds { get; set; } = new List<Guid>();

        public static Guid LOCAL_USER_ID = Guid.Parse("00000000-0000-0000-0000-000000000001");

        public Account()
        {
            // Each new instance gets a fresh random Id, which a stored key can later overwrite
            // through the setter.
            Id = Guid.NewGuid();
        }

        public int CompareTo(object obj)
        {
            var account = obj as Account;
            if (obj == null)
            {
                return -1;
            }

            // Example: "Doe Jane" compared with "Smith Al" puts Doe first. string.CompareTo uses
            // culture-sensitive ordering.
            return (LastName + " " + FirstName).CompareTo(account.LastName + " " + account.FirstName);
        }
    }
}
