/*
 * Maps a user belonging to a brain onto the BrainUsers table and builds new entries for insertion.
 * ConfigureModel applies the base class's shared setup to the entity and, when string GUIDs are in
 * use, stores UserId and OrganizationId as text. DisplayName and Equals derive their results from
 * the stored fields, and DisplayName builds its separators through DecodeString.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using WelreLio.Core.Data;

namespace WelreLio.Core.Models;

[Table("BrainUsers")]
public class BrainUserDataInfo : BrainDataInfo {
	// Static

	public static void ConfigureModel(bool useStringGuids, ModelBuilder modelBuilder) {
		var e = modelBuilder.Entity<BrainUserDataInfo>();
		// The shared base configuration runs before the columns specific to this type are
		// adjusted.
		BrainDataInfo.ConfigureModel<BrainUserDataInfo>(useStringGuids, e);

		if (useStringGuids) {
			e.Property(u => u.UserId).HasConversion<string>();
			e.Property(u => u.OrganizationId).HasConversion<string>();
		}
	}

	// Properties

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

	[Column("OrganizationId")]
	[DataMember(Name = "OrganizationId")]
	public Guid? OrganizationId { get; set; }

	/// ************************************************************************
	/// <summary>
	/// Creates a new BrainUserDataInfo for insertion into the database.
	/// </summary>
	/// 
	/// <param name="brainId">
	/// The BrainUserDataInfo BrainId.
	/// </param>
	/// 
	/// <param name="userId">
	/// The BrainUserDataInfo UserId.
	/// </param>
	/// 
	/// <param name="emailAddress">
	/// The BrainUserDataInfo EmailAddress.
	/// </param>
	/// 
	/// <param name="username">
	/// The BrainUserDataInfo Username.
	/// </param>
	/// 
	/// <param name="firstName">
	/// The BrainUserDataInfo FirstName.
	/// </param>
	/// 
	/// <param name="lastName">
	/// The BrainUserDataInfo LastName.
	/// </param>
	/// 
	/// <param name="organizationId">
	/// The BrainUserDataInfo OrganizationId.
	/// </param>
	/// ************************************************************************

	public static BrainUserDataInfo Create(Guid brainId, Guid userId, string emailAddress, string username, string firstName, string lastName, Guid? organizationId) {
		// Each timestamp comes from its own clock read, so the two values can differ by a tick.
		return new BrainUserDataInfo {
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
	/// This value is computed on each read and is never stored as a column.
	/// </summary>
	[NotMapped]
	public string DisplayName {
		get {
			// Falls through when either name is null or empty, for example FirstName "Ann" with no
			// LastName.
			if (!string.IsNullOrEmpty(LastName) && !string.IsNullOrEmpty(FirstName)) {
				return FirstName
					+ DecodeString("T", "! &" + "\r" + "\u0018" + "Õa." + "ç" + "l" + "û")
					+ LastName;
			} else if (EmailAddress != Username) {
				// Reached when the names are incomplete and EmailAddress differs from Username,
				// including when only one of them is null. Concatenation treats a null part as
				// empty.
				return Username
					+ DecodeString("Z©", "´À+Ùµ" + "\u00AD" + "Y" + "È" + "\u0010" + "\u0099" + "j" + "\u001B" + "¤" + "û")
					+ EmailAddress + DecodeString("\u0089", "");
			} else if (Username != null) {
				// Here the email equals the username, so the username alone is shown.
				return Username;
			} else {
				return "";
			}
		}
	}

	// Methods

	public bool Equals(BrainUserDataInfo other) {
		if (other == null) {
			return false;
		}

		// Creation and modification times are not compared, so two copies of a row saved at
		// different times still count as equal. This overload is chosen only when the argument's
		// static type is BrainUserDataInfo.
		if (
				 (Id == other.Id)
			&&  (UserId == other.UserId)
			&&  (BrainId == other.BrainId)
			&&  (EmailAddress == other.EmailAddress)
			&&  (Username == other.Username)
			&&  (FirstName == other.FirstName)
			&&  (LastName == other.LastName)
			&&  (OrganizationId == other.OrganizationId)
		) {
			return true;
		} else {
			return false;
		}
	}

	private static string DecodeString(
				string encoded,
				string key) {
				
		// The four key characters are summed as ints, and the char cast cuts the total to 16 bits.
		char e = (char)(
			key[0]
			+ key[1]
			+ key[2]
			+ key[3]
		);
		
		var s = encoded.ToCharArray();
		for (int t = 0; t < s.Length; t++) {
			// Each position is XORed with its own mask, (e + 7t) mod 255. For e = 300 and t = 2
			// the mask is 314 mod 255 = 59. Running the result through the same key again restores
			// the input.
			s[t] = (char)(s[t] ^ ((e + (t * 7)) % 255));
		}
		return new string(s);
	}
}
