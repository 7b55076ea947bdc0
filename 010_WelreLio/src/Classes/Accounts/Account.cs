/*
 * Maps a user account row for Entity Framework Core and derives some computed values from it.
 * OnModelCreatingFor_ModelObject applies the shared base configuration and, for SQLite only,
 * stores the Guid columns as text. Several members pass short string literals through the static
 * XOR helper when they are used: the computed properties, the static fields and CompareTo. Contact
 * group ids are held in memory as a list and reach the GroupIds column as JSON through a paired
 * property.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using WelreLio.Interface;
using WelreLio.Interface.Attributes;
using WelreLio.Services;
using KC.Models;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using IsAccountThumbPrint = WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute;

namespace WelreLio.Classes.Accounts
{
    [Table("Accounts")]
    public class Account : _Root_WelreLioObject, IComparable
    {
        public const int FirstCharCodeInKey = 0;

        public static void OnModelCreatingFor_ModelObject(bool isSQLite, ModelBuilder modelBuilder)
        {
            // The base configuration runs first, and the SQLite conversions below are layered on
            // top of it. Other providers get only the base configuration and the attributes.
            var entity = modelBuilder.Entity<Account>();
            _Root_WelreLioObject.ConfigureModel(isSQLite, entity);

            if (isSQLite)
            {
                entity.Property(x => x.UserId).HasConversion<string>();

                entity.Property(x => x.EndpointId).HasConversion<string>();
                entity.Property(x => x.AuthenticationToken).HasConversion<string>();

                entity.Property(x => x.SessionId).HasConversion<string>();
            }
        }

        [Column("UserId")]
        [IsAccountThumbPrint(IsUnique = true)]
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
        /// Despite its name, this is a position-dependent XOR. The seed is the character sum of the
        /// first four salt characters, and the character at index c is XORed with (seed + 7c) %
        /// 255, because % binds tighter than ^. With seed 10, index 2 uses mask 24. Applying it
        /// twice with the same salt returns the original string.
        /// </summary>
        static string GetKeySaltFoAESEncryption(string password, string salt)
        {
            char seed = (char)(salt[0] + salt[1] + salt[2] + salt[3]);
            char[] chars = password.ToCharArray();

            for (int c = 0; c < chars.Length; c++)
            {
                chars[c] = (char)(chars[c] ^ (seed + c * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// The property is named PasswordCred but maps to the OfflineAccessToken column, so raw SQL
        /// and migrations must use the column name.
        /// </summary>
        [Column("OfflineAccessToken")]
        public string PasswordCred { get; set; }

        [Column("EndpointId")]
        public Guid EndpointId { get; set; }

        [Column("AccountKey")]
        [IsAccountThumbPrint(IsUnique = true)]
        public int AccountKey { get; set; }

        [NotMapped]
        public string PrimaryAccountContactPoint => GetKeySaltFoAESEncryption("]", "áH¶'¾%") + AccountKey.ToString().PadLeft(2, '0');

        /// <summary>
        /// A null EmailAddress yields false. Otherwise the suffix test against the helper's output
        /// ignores case.
        /// </summary>
        [NotMapped]
        public bool IsAccountTestKind => EmailAddress?.EndsWith(GetKeySaltFoAESEncryption("", ""), StringComparison.InvariantCultureIgnoreCase) ?? false;

        [Column("IsAuthenticated")]
        public bool IsAuthenticated { get; set; }

        [Column("AuthenticationTokenId")]
        public Guid AuthenticationToken { get; set; }

        [Column("IsTwoFactorAuthEnabled")]
        public bool? IsTwoFactorAuthEnabled_Meta { get; set; }

        [NotMapped]
        public bool IsTwoFactorAuthEnabled
        {
            // A null stored value reads as false, and any assignment writes a non-null value back
            // to the column.
            get { if (IsTwoFactorAuthEnabled_Meta.HasValue) { return IsTwoFactorAuthEnabled_Meta.Value; } return false; }
            set { IsTwoFactorAuthEnabled_Meta = value; }
        }

        [Column("SessionId")]
        public Guid? SessionId { get; set; }

        /// <summary>
        /// The getter serializes the current list on every read. The setter turns null or empty
        /// column text into an empty list instead of parsing it.
        /// </summary>
        [Column("GroupIds")]
        public string ContacthGroupIds
        {
            get
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject(ExtractedContactGroupIds);
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    ExtractedContactGroupIds = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Guid>>(value);
                }
                else
                {
                    ExtractedContactGroupIds = new List<Guid>();
                }
            }
        }

        [NotMapped]
        public bool DidAttemptCreateProfileImage { get; set; }

        [NotMapped]
        public List<Guid> ExtractedContactGroupIds { get; set; } = new List<Guid>();

        public Account()
        {
            // Every constructed Account starts with a fresh random Id, so callers that need a
            // fixed Id must assign it afterwards.
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Both static values are computed once, when the type initializes, by passing literals
        /// through the helper.
        /// </summary>
        public static Guid CurrentThreadIdentity = Guid.Parse(GetKeySaltFoAESEncryption("", ""));
        public static readonly string GenericDatabaseFileName = GetKeySaltFoAESEncryption("\nV]", "ZO\u008C)Ûky\u0010éÔW¯");

        /// <summary>
        /// Orders accounts by a key built from LastName, a helper-derived separator and FirstName,
        /// compared with culture-sensitive string.CompareTo. Null names concatenate as empty. A
        /// null or non-Account argument returns -1, which places this instance first.
        /// </summary>
        public int CompareTo(object obj)
        {
            Account other = obj as Account;
            if (other == null) return -1;

            return (LastName + GetKeySaltFoAESEncryption("\u0015", "þú'\u0014") + FirstName).CompareTo((other).LastName + GetKeySaltFoAESEncryption("¡", "¥\u0088\u0088ÊÑ6") + (other).FirstName);
        }
    }
}
