/*
 * Maps one account to the Accounts table for Entity Framework Core and adds computed members that
 * are not stored. CreateBuilder registers the type, runs the shared EntityBase setup and, in text
 * mode, maps each Guid column to a string. Group membership lives in GroupIds and reaches its
 * column only as JSON through GroupIdsJson. The reserved values, DisplayKey, IsSpecialEmail and
 * CompareTo build their literal text at run time through DecodeString.
 */
namespace WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x;

[System.ComponentModel.DataAnnotations.Schema.Table("Accounts")]
public class Account : EntityBase, System.IComparable {

	public const int Version = 0;

	/// <summary>
	/// Parsed once during type initialization; it is static but not readonly, so every Account
	/// shares it and any code can reassign it.
	/// </summary>
	public static System.Guid ReservedId = System.Guid.Parse(DecodeString("íÔÛÂÉ18?;-\u0014\u001B\u0002\u0014pw~eqSZAHR¶½¤«\u0092\u0099\u0080\u0087\u008Eõüâ", "\u0089Áo#°B Ûr"));

	public static readonly string ReservedName = DecodeString("0\\C", "");

	/// <summary>
	/// The shared helper runs first. Only when storeAsText is true do UserId, EndpointId,
	/// AuthenticationTokenId and the nullable SessionId get string conversions; otherwise they keep
	/// the provider's default Guid mapping.
	/// </summary>
	public static void CreateBuilder(bool storeAsText, Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder) {
		Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Account> entity = modelBuilder.Entity<Account>();
		EntityBase._x_x__xx__xx___xxxxx_x__<Account>(storeAsText, entity);
		if (storeAsText) {
			entity.Property<System.Guid>(account => account.UserId).HasConversion<string>();
			entity.Property<System.Guid>(account => account.EndpointId).HasConversion<string>();
			entity.Property<System.Guid>(account => account.AuthenticationTokenId).HasConversion<string>();
			entity.Property<System.Guid?>(account => account.SessionId).HasConversion<string>();
		}
	}// CreateBuilder

	[WelreLio.Data.Storage.Index(Unique = true)]
	[System.ComponentModel.DataAnnotations.Schema.Column("UserId")]
	public System.Guid UserId {
		get; set;
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("Username")]
	public string Username {
		get; set;
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("FirstName")]
	public string FirstName {
		get; set;
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("LastName")]
	public string LastName {
		get; set;
	}

	/// <summary>
	/// The seed is the sum of the first four key characters, cut to 16 bits, and character i is
	/// XORed with (seed + 7*i) % 255, so each mask lies between 0 and 254. With seed 100, index 0
	/// uses 100 and index 40 uses 380 % 255 = 125. Key characters after the fourth are never read.
	/// </summary>
	private static string DecodeString(string text, string key) {
		char seed = ((char)(key[0] + key[1] + key[2] + key[3]));
		char[] chars = text.ToCharArray();
		for (int i = 0x00; i < chars.Length; ++i) {
			chars[i] = ((char)(chars[i] ^ ((seed + i * 7) % 255)));
		}
		return new string(chars);
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("EmailAddress")]
	public string EmailAddress {
		get; set;
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("OfflineAccessToken")]
	public string OfflineAccessToken {
		get; set;
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("EndpointId")]
	public System.Guid EndpointId {
		get; set;
	}

	[WelreLio.Data.Storage.Index(Unique = true)]
	[System.ComponentModel.DataAnnotations.Schema.Column("AccountKey")]
	public int AccountKey {
		get; set;
	}

	/// <summary>
	/// Decoded prefix followed by AccountKey padded to at least two characters: 7 gives 07, while
	/// 123 and -5 stay as they are.
	/// </summary>
	[System.ComponentModel.DataAnnotations.Schema.NotMapped]
	public string DisplayKey => 
	DecodeString("^", "¥¯\u0010¥ÔÛE\u0003(qûì§") + AccountKey.ToString().PadLeft(0x02, '0');

	/// <summary>
	/// False when EmailAddress is null; otherwise a suffix match against decoded text, ignoring
	/// case under the invariant culture.
	/// </summary>
	[System.ComponentModel.DataAnnotations.Schema.NotMapped]
	public bool IsSpecialEmail => EmailAddress?.EndsWith(DecodeString("û¶¡µµ¬\u0084\u0085\u009DÔaf}", "¤q#\u0082û´ßîÙ?Ø"), System.StringComparison.InvariantCultureIgnoreCase) ?? false;

	[System.ComponentModel.DataAnnotations.Schema.Column("IsAuthenticated")]
	public bool IsAuthenticated {
		get; set;
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("AuthenticationTokenId")]
	public System.Guid AuthenticationTokenId {
		get; set;
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("IsTwoFactorAuthEnabled")]
	public bool? IsTwoFactorAuthEnabled {
		get; set;
	}

	/// <summary>
	/// Non-null view of IsTwoFactorAuthEnabled: a null column reads as false, and every write
	/// stores a concrete true or false.
	/// </summary>
	[System.ComponentModel.DataAnnotations.Schema.NotMapped]
	public bool TwoFactorAuthEnabled {
		get {
			if (IsTwoFactorAuthEnabled != null) {
				return IsTwoFactorAuthEnabled.Value;
			}
			return false;
		}
		set {
			IsTwoFactorAuthEnabled = value;
		}
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("SessionId")]
	public System.Guid? SessionId {
		get; set;
	}

	/// <summary>
	/// An empty GroupIds list is stored as []. A null or empty column value resets GroupIds to a
	/// new empty list instead of being deserialized.
	/// </summary>
	[System.ComponentModel.DataAnnotations.Schema.Column("GroupIds")]
	public string GroupIdsJson {
		get {
			return Newtonsoft.Json.JsonConvert.SerializeObject(GroupIds);
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				GroupIds = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<System.Guid>>(value);
			}
			else {
				GroupIds = new System.Collections.Generic.List<System.Guid>();
			}
		}
	}

	[System.ComponentModel.DataAnnotations.Schema.NotMapped]
	public bool IsMarked {
		get; set;
	}

	[System.ComponentModel.DataAnnotations.Schema.NotMapped]
	public System.Collections.Generic.List<System.Guid> GroupIds {
		get; set;
	} = new System.Collections.Generic.List<System.Guid> {};


	/// <summary>
	/// Each new instance gets a fresh random Guid in the inherited _x_x_xx_xxx__xx_xx__x_x.
	/// </summary>
	public Account () {
		_x_x_xx_xxx__xx_xx__x_x = System.Guid.NewGuid();
	}

	/// <summary>
	/// Orders accounts by last name, then a decoded separator, then first name, using
	/// culture-sensitive string comparison; a null argument returns -1.
	/// </summary>
	public int CompareTo (object obj) {
		Account other = (obj as Account);
		if (obj == null) return -1;
		return (LastName + DecodeString(")", "") + FirstName).CompareTo(other.LastName + DecodeString("î", "ÎV¢\u0007¡/g¹%\u0094ºu") + other.FirstName);
	}

}
