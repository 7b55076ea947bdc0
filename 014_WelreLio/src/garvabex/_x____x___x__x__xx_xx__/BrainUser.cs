/*
 * An Entity Framework Core entity for a user linked to a brain, mapped to the BrainUsers table.
 * ConfigureModel registers the type with a ModelBuilder, lets the base class configure its shared
 * columns, and can store the two Guid user columns as strings. Create builds a new record with its
 * ids and timestamps filled in. DisplayName and Equals are computed from the stored properties and
 * are not saved.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio.garvabex._x____x___x__x__xx_xx__
{
    [Table("BrainUsers")]
    public class BrainUser : WelreLio.Core.Data.BrainDataInfo {
        /// <summary>
        /// The base configuration runs first. Only UserId and OrganizationId of this type get a
        /// string conversion here, and only when convertIdsToStrings is true.
        /// </summary>
        public static void ConfigureModel(bool convertIdsToStrings, ModelBuilder modelBuilder) {
            var e = modelBuilder.Entity<BrainUser>();
            WelreLio.Core.Data.BrainDataInfo.ConfigureModel<BrainUser>(convertIdsToStrings, e);
            if (convertIdsToStrings) {
                e.Property(user => user.UserId).HasConversion<string>();
                e.Property(user => user.OrganizationId).HasConversion<string>();
            }
        }

        [Column("UserId")]
        [DataMember(Name = "UserId")]
        public Guid UserId { get; set; }
        [Column("Username")]
        [DataMember(Name = "Username")]
        public string Username { get; set; }

        /// <summary>
        /// The key must hold at least four characters. Their sum, cut to a char, is the seed, and
        /// each character is XORed with a mask that moves by 7 per position.
        /// </summary>
        static string Unscramble(string text, string key) {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                // Here % binds tighter than ^, so the mask is (seed + i*7) % 255. With a seed of
                // 300, position 0 uses 45 and position 1 uses 52.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        [Column("EmailAddress")]
        [DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }
        [Column("FirstName")]
        [DataMember(Name = "FirstName")]
        public string FirstName { get; set; }
        [Column("LastName")]
        [DataMember(Name = "LastName")]
        public string LastName { get; set; }
        [Column("OrganizationId")]
        [DataMember(Name = "OrganizationId")]
        public Guid? OrganizationId { get; set; }

        /// <summary>
        /// Every call gets a fresh Id, and both timestamps take the current UTC time.
        /// </summary>
        public static BrainUser Create(Guid brainId, Guid userId, string emailAddress, string username, string firstName, string lastName, Guid? organizationId) {
            return new BrainUser {
                Id = Guid.NewGuid(),
                UserId = userId,
                CreationDateTime = DateTime.UtcNow,
                ModificationDateTime = DateTime.UtcNow,
                BrainId = brainId,
                EmailAddress = emailAddress,
                Username = username,
                FirstName = firstName,
                LastName = lastName,
                OrganizationId = organizationId,
            };
        }

        /// <summary>
        /// NotMapped keeps EF from creating a column for this computed value.
        /// </summary>
        [NotMapped]
        public string DisplayName {
			get {
                // A full name wins. Otherwise the username is paired with the email when they
                // differ, and the result falls back to the username or an empty string.
                if (!string.IsNullOrEmpty(LastName) && !string.IsNullOrEmpty(FirstName)) {
					return FirstName + Unscramble("ú", "") + LastName;
				}
				else if (EmailAddress != Username) {
                    return Username + Unscramble("ÍÜ", "VÌíÜ\u0097ß\u0086Þ)r\u0013\u00A0Ù") + EmailAddress + Unscramble("\u008B", "");
                }
                else if (Username != null) {
                    return Username;
                }
                else { return ""; }
			}
		}

        /// <summary>
        /// The timestamps are not compared, so two records that differ only in those fields count
        /// as equal.
        /// </summary>
        public bool Equals(BrainUser other) {
            if (other == null) return false;
            else if ((Id == other.Id) &&
                (UserId == other.UserId) &&
                (BrainId == other.BrainId) &&
                (EmailAddress == other.EmailAddress) &&
                (Username == other.Username) &&
                (FirstName == other.FirstName) &&
                (LastName == other.LastName) &&
                (OrganizationId == other.OrganizationId)) return true;
            return false;
        }
    }
}
