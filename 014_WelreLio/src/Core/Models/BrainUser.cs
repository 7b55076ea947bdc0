/*
 * Records a user's membership of a brain as an Entity Framework Core row holding the user's id,
 * names, email and optional organization. Configure adds string storage for the two guid ids when
 * conversions are on, Create fills a new row with a fresh Id and timestamps, and DisplayName picks
 * a label from whichever name fields are filled.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace WelreLio.Core.Model
{
	[Table("BrainUsers")]
	public class BrainUser : SyncEntityBase
	{
		public static void Configure(bool applyConversions,
			ModelBuilder modelBuilder)
		{
			EntityTypeBuilder<BrainUser> entityBuilder =
				modelBuilder.Entity<BrainUser>();
			SyncEntityBase.Configure<BrainUser>(applyConversions,
				entityBuilder);
			if (applyConversions)
			{
				entityBuilder.Property(
					user => user.UserId)
					.HasConversion<string>();
				entityBuilder.Property(
						user => user.OrganizationId)
					.HasConversion<string>();
			}
		}

		[Column("UserId")]
		[DataMember(Name = "UserId")]
		public Guid UserId { get; set; }

		[Column("Username")]
		[DataMember(Name = "Username")]
		public string Username { get; set; }

		[Column("EmailAddress")]
		[DataMember(Name = "EmailAddress")]
		public string EmailAddress { get; set; }

		[Column("FirstName")]
		[DataMember(Name = "FirstName")]
		public string FirstName { get; set; }

		[Column("LastName")]
		[DataMember(Name = "LastName")]
		public string LastName { get; set; }

		/// <summary>
		/// Same scheme as Attachment's Decode: each char is XORed with (seed + i*7) % 255, the seed
		/// being the first four key chars summed.
		/// </summary>
		private static string Decode(string value,
			string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}

		[Column("OrganizationId")]
		[DataMember(Name = "OrganizationId")]
		public Guid? OrganizationId { get; set; }

		public static BrainUser Create(Guid brainId,
			Guid userId, string emailAddress, string username,
			string firstName, string lastName, Guid? organizationId)
		{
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

		/// <summary>
		/// With both names set, first and last name are joined by decoded text; otherwise, if
		/// EmailAddress differs from Username, username and email are wrapped in decoded text;
		/// otherwise Username, or an empty string when it is null. A user with only FirstName set
		/// takes the second or third branch.
		/// </summary>
		[NotMapped]
		public string DisplayName =>
			!string.IsNullOrEmpty(LastName) && !string.IsNullOrEmpty(FirstName)
				? FirstName + Decode("\u0086", "U\u008b¦\u001f´") + LastName
				: EmailAddress != Username
					? Username + Decode("\u009eí", "e§`Q²åH\u0092\u009dº") +
					  this.EmailAddress +
					  Decode("f", "")
					: Username ?? "";

		/// <summary>
		/// An overload taking BrainUser, so it applies only where the argument's static type is
		/// BrainUser; it compares Id and every identity field but not the timestamps.
		/// </summary>
		public bool Equals(BrainUser other)
		{
			if (other == null)
			{
				return false;
			}

			return Id == other.Id && UserId == other.UserId &&
			       BrainId == other.BrainId && EmailAddress == other.EmailAddress &&
			       Username == other.Username && FirstName == other.FirstName &&
			       LastName == other.LastName &&
			       OrganizationId == other.OrganizationId;
		}

		public BrainUser() { }
	}
}
