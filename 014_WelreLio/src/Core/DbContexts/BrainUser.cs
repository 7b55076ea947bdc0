/*
 * Maps a per-brain user record to the "BrainUsers" table and builds new records with fresh ids and
 * UTC timestamps. OnModelCreating applies the shared base-class entity setup first and then adds
 * this class's own column conversions. DisplayName picks a readable label from whichever name
 * fields are filled, and DecodeString supplies the separator text it uses.
 */
using System;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace WelreLio.Core.DbContexts
{
    [Table("BrainUsers")]
    public class BrainUser : BrainEntityBase
    {
        #region EF Core
        public static void OnModelCreating(bool storeGuidsAsStrings, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<BrainUser>();
            BrainEntityBase.OnModelCreating<BrainUser>(storeGuidsAsStrings, entity);

            // When the flag is set, the two Guid properties declared on this class are stored as
            // strings, matching the base-class setup done just above.
            if (storeGuidsAsStrings)
            {
                entity.Property(user => user.UserId).HasConversion<string>();
                entity.Property(user => user.OrganizationId).HasConversion<string>();
            }
        }
        #endregion

        #region JSON
        [Column("UserId")]
        [DataMember(Name = "UserId")]
        public Guid UserId { get; set; }
        [Column("Username")]
        [DataMember(Name = "Username")]
        public string? Username { get; set; }
        [Column("EmailAddress")]
        [DataMember(Name = "EmailAddress")]
        public string? EmailAddress { get; set; }
        [Column("FirstName")]
        [DataMember(Name = "FirstName")]
        public string? FirstName { get; set; }
        [Column("LastName")]
        [DataMember(Name = "LastName")]
        public string? LastName { get; set; }
        [Column("OrganizationId")]
        [DataMember(Name = "OrganizationId")]
        public Guid? OrganizationId { get; set; }
        #endregion
        #region Code
        public static BrainUser Create(Guid brainId, Guid userId, string? emailAddress, string? username, string? firstName, string? lastName, Guid? organizationId)
        {
            // Each call makes a new Id. The two timestamps come from separate UtcNow reads, so
            // they can differ by a few ticks.
            return new BrainUser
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
        [NotMapped]
        public string DisplayName
        {
            get
            {
                // First and last name are used only when both are non-empty. Otherwise the label
                // falls back to Username and EmailAddress.
                if(!string.IsNullOrEmpty(LastName) && !string.IsNullOrEmpty(FirstName))
                {
                    return FirstName + DecodeString("\u0089", "ÐEô\u009EZ$î") + LastName;
                }
                // This branch is also taken when exactly one of the two is null. When both are
                // null, the comparison is equal and the empty string is returned.
                if (EmailAddress != Username)
                {
                    return Username + DecodeString("áà", "ðöµ$8ù") + EmailAddress + DecodeString("o", "");
                }
                else
                {
                    if (Username != null)
                    {
                        return Username;
                    }
                    else
                    {
                        return "";
                    }
                }
            }
        }
        /// <summary>
        /// Compares Id, BrainId and every profile field but leaves out the creation and
        /// modification timestamps, so two copies of a record that differ only in time still match.
        /// </summary>
        public bool Equals(BrainUser? other)
        {
            if (other == null)
            {
                return false;
            }
            else if(Id == other.Id && UserId == other.UserId && BrainId == other.BrainId && EmailAddress == other.EmailAddress && Username == other.Username && FirstName == other.FirstName && LastName == other.LastName && OrganizationId == other.OrganizationId)
            {
                return true;
            }
            return false;
        }

        private static string DecodeString(string encoded, string key)
        {
            // The first four key characters are summed and the total is cut to 16 bits by the char
            // cast.
            char result = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = encoded.ToCharArray();

            for (int i = 0; i < s.Length; i++)
            {
                // Each character is XORed with a mask that steps by 7 per position and is reduced
                // modulo 255. For example, at i = 2 the mask is (result + 14) % 255.
                s[i] = (char)(s[i] ^ ((result + i * 7) % 255));
            }

            return new string(s);
        }

        #endregion
    }
}
