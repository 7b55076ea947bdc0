/*
 * Holds a user record tied to a brain, which Entity Framework Core maps to the BrainUsers table
 * and serializes under data-member names that match its column names. ConfigureModel registers the
 * entity with a model builder, and Create builds a new record with a fresh identity and
 * timestamps. DisplayName and Equals derive their results from the stored name, email and
 * identifier properties.
 */
namespace WelreLio.Entities.Users;


using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore;
using WelreLio.Entities.Shared.Models.BaseEntities;
using WelreLio.Entities.Shared.Extensions;



[Table("BrainUsers")]
public class BrainUser : BrainEntity
    {
        /// <summary>
        /// Applies the shared BrainEntity configuration first. When useStringGuids is true, it then
        /// stores UserId and OrganizationId as strings; when it is false, both keep their default
        /// Guid mapping.
        /// </summary>
        public static void ConfigureModel(bool useStringGuids, ModelBuilder modelBuilder)
            {
                var entityBuilder = modelBuilder.Entity<BrainUser>();

                BrainEntity.Configure<BrainUser>(useStringGuids, entityBuilder);

                if (useStringGuids is true)
                    {
                        entityBuilder.Property(user => user.UserId).HasConversion<string>();
                        entityBuilder.Property(user => user.OrganizationId).HasConversion<string>();
                    }
            }


        [Column("UserId")]
        [DataMember(Name = "UserId")]
        public Guid UserId { get; set; } = default(Guid);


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


        /// <summary>
        /// Sums the key's first four characters into a seed, so the key needs at least four
        /// characters. Each character is then XORed with (seed + index * 7) % 255; for example,
        /// with seed 400 at index 2 the mask is 414 % 255 = 159.
        /// </summary>
        private static string DecodeString(string text, string key)
            {
                Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);

                return new string(text.ToCharArray().Select((ch, index) => (Char)(ch ^ ((seed + index * 7) % 255))).ToArray());
            }


        [Column("OrganizationId")]
        [DataMember(Name = "OrganizationId")]
        public Guid? OrganizationId { get; set; } = default(Guid?);


        /// <summary>
        /// Assigns a new random Id and reads DateTime.UtcNow separately for the creation and
        /// modification times, so the two can differ slightly. No argument is validated.
        /// </summary>
        public static BrainUser Create(Guid brainId, Guid userId, string emailAddress, string username, string firstName, string lastName, Guid? organizationId)
            {
                return new BrainUser()
                    {
                        Id = System.Guid.NewGuid(),
                        UserId = userId,
                        CreationDateTime = System.DateTime.UtcNow,
                        ModificationDateTime = System.DateTime.UtcNow,
                        BrainId = brainId,
                        EmailAddress = emailAddress,
                        Username = username,
                        FirstName = firstName,
                        LastName = lastName,
                        OrganizationId = organizationId
                    };
            }


        [NotMapped()]
        public string? DisplayName
            {
                // Takes the first branch that applies: when both names are non-empty, it joins the
                // first and last name. Otherwise, a username that differs from the email address
                // gives the two combined. Otherwise it returns the username, or an empty string
                // when the username is null.
                get
                    {
                        if (!string.IsNullOrEmpty(LastName) && !string.IsNullOrEmpty(FirstName))
                            return FirstName + DecodeString("X", "") + LastName;
                        else
                            if (EmailAddress != Username)
                                return Username + DecodeString("¥¤", "") + EmailAddress + DecodeString("ë", "FîÖ¶\u0087\r\u0008Ñ");
                            else
                                if (Username != null)
                                    return Username;
                                else
                                    return "";
                    }
            }


        /// <summary>
        /// Compares every mapped property, Id included, so records with identical content but
        /// different Id values are unequal. String comparisons are ordinal and case-sensitive, and
        /// a null other returns false.
        /// </summary>
        public bool Equals(BrainUser? other)
            {
                if (other is null)
                    return false;

                return Id == other.Id && UserId == other.UserId && BrainId == other.BrainId && EmailAddress == other.EmailAddress && Username == other.Username && FirstName == other.FirstName && LastName == other.LastName && OrganizationId == other.OrganizationId;
            }


        /// <summary>
        /// Parameterless constructor, which the object initializer in Create relies on.
        /// </summary>
        public BrainUser()
            {
            }

    }
