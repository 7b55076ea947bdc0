/*
 * Defines a user record stored per brain in the BrainUsers table. ConfigureModel registers it with
 * Entity Framework Core, Create builds a new instance, and DisplayName and Equals derive values
 * from the stored fields. DisplayName builds its separator text at runtime through DecodeString
 * rather than from literals.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio.Model.Users
{
    [Table("BrainUsers")]
    public class BrainUser : BrainEntityBase
    {
        /// <summary>
        /// Applies the shared BrainEntityBase configuration first, then the user-specific GUID
        /// conversions, so both steps act on the same entity builder.
        /// </summary>
        public static void ConfigureModel(bool storeGuidsAsStrings, ModelBuilder modelBuilder)
        {
            EntityTypeBuilder<BrainUser> userEntity =
                modelBuilder.Entity<BrainUser>();

            BrainEntityBase.
                ConfigureModel<BrainUser>(storeGuidsAsStrings,
                userEntity);

            // When the flag is set, UserId and the nullable OrganizationId are persisted as
            // strings instead of native GUID columns; when it is clear, EF Core's default GUID
            // mapping is kept.
            if (storeGuidsAsStrings)
            {
                // convert guids to string
                userEntity.Property(user => user.UserId)
                    .HasConversion<string>();
                userEntity.Property(user => user.OrganizationId)
                    .HasConversion<string>();
            }
        }

        [Column("UserId")] [DataMember(Name = "UserId")]
        public Guid UserId { get; set; }

        [Column("Username")] [DataMember(Name = "Username")]
        public string Username { get; set; }

        [Column("EmailAddress")] [DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }

        [Column("FirstName")] [DataMember(Name = "FirstName")]
        public string FirstName { get; set; }

        [Column("LastName")] [DataMember(Name = "LastName")]
        public string LastName { get; set; }

        [Column("OrganizationId")] [DataMember(Name = "OrganizationId")]
        public Guid? OrganizationId { get; set; }

        /// <summary>
        /// Gives every new user a fresh random Id, so two calls with identical arguments produce
        /// records that Equals treats as different. The two timestamps come from separate UtcNow
        /// reads and can differ slightly.
        /// </summary>
        public static BrainUser Create(Guid brainId,
            Guid userId, string emailAddress, string username,
            string firstName,
            string lastName, Guid? organizationId)
        {
            return new BrainUser()
            {
                Id = Guid.NewGuid(),
                UserId = userId,
                CreationDateTime = DateTime.UtcNow,
                ModificationDateTime = DateTime.UtcNow,
                BrainId = brainId,
                EmailAddress = emailAddress,
                Username = username,
                FirstName = firstName,
                LastName = lastName,
                OrganizationId = organizationId
            };
        }

        /// <summary>
        /// Not mapped to a column. This uses first and last name when both are non-empty.
        /// Otherwise, if the email differs from the username, it combines the username and email
        /// with decoded text. If neither case applies, it returns the username, or an empty string
        /// when that is null.
        /// </summary>
        [NotMapped]
        public string DisplayName => !string.IsNullOrEmpty(LastName) && !string.IsNullOrEmpty(FirstName)
            ? FirstName + DecodeString("§", "") + LastName
            : EmailAddress != Username
                ? Username + DecodeString("VU", "mò¨mï,}:v¸`À") + EmailAddress +
                  DecodeString("\n", "\u009C²cp³E\u0018")
                : Username != null
                    ? Username
                    : "";

        /// <summary>
        /// Compares Id and every user field, so records with the same user data but different Ids
        /// are unequal. A null argument yields false.
        /// </summary>
        public bool Equals(BrainUser other)
        {
            if (other == null) return false;

            return Id == other.Id &&
                   UserId == other.UserId &&
                   BrainId == other.BrainId &&
                   EmailAddress == other.EmailAddress &&
                   Username == other.Username &&
                   FirstName == other.FirstName &&
                   LastName == other.LastName &&
                   OrganizationId == other.OrganizationId;
        }

        /// <summary>
        /// Reads the first four characters of keySource, sums their codes and truncates the sum to
        /// a char to form the key.
        /// </summary>
        private static string DecodeString(string encoded, string keySource)
        {
            char key = (char)(keySource[0]
                + keySource[1]
                + keySource[2]
                + keySource[3]);
            char[] charArray = encoded.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
            {
                // Each character is XORed with a per-position mask. For example, with a key of 100
                // at position 2, the mask is (100 + 14) % 255 = 114.
                charArray[i] = (char)(charArray[i] ^ ((key + i * 7) % 255));
            }

            return new string(charArray);
        }
    }
}
