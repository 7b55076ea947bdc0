/*
 * Maps a client-side brain record to ClientBrains: its owner, sync settings, last sync date,
 * status and failure count. CreateBuilder runs the shared EntityBase setup and, in text mode,
 * stores both Guids as strings and LastSyncDate as ticks. Create is the path that assigns a key,
 * since the constructor is empty.
 */
namespace WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x;

[System.ComponentModel.DataAnnotations.Schema.Table("ClientBrains")]
public class ClientBrain : EntityBase {

	public const int Version = 5;

	public static void CreateBuilder(bool storeAsText, Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder) {
		Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<ClientBrain> entity = modelBuilder.Entity<ClientBrain>();
		EntityBase._x_x__xx__xx___xxxxx_x__<ClientBrain>(storeAsText, entity);
		if (storeAsText) {
			entity.Property<System.Guid>(brain => brain.BrainId).HasConversion<string>();
			entity.Property<System.Guid>(brain => brain.UserId).HasConversion<string>();
			entity.Property<System.DateTime>(brain => brain.LastSyncDate).HasConversion<long>(new Microsoft.EntityFrameworkCore.Storage.ValueConversion.DateTimeToTicksConverter());
		}
	}// CreateBuilder

	/// <summary>
	/// Besides a random key and the two ids, only BrainStatus is set. AutoSync starts false,
	/// BrainKey and ConsecutiveSyncFailureCount start at 0, and LastSyncDate starts at
	/// DateTime.MinValue.
	/// </summary>
	public static ClientBrain Create(System.Guid brainId, System.Guid userId) {
		return new() {
			_x_x_xx_xxx__xx_xx__x_x = System.Guid.NewGuid(),
			BrainId = brainId,
			UserId = userId,
			BrainStatus = WelreLio.Client.BrainStatus.Local
		};
	}// Create

	[System.ComponentModel.DataAnnotations.Schema.Column("BrainId")]
	public System.Guid BrainId {
		get; set;
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("UserId")]
	public System.Guid UserId {
		get; set;
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("AutoSync")]
	public bool AutoSync {
		get; set;
	}

	[WelreLio.Data.Storage.Index(Unique = true)]
	[System.ComponentModel.DataAnnotations.Schema.Column("BrainKey")]
	public int BrainKey {
		get; set;
	}

	/// <summary>
	/// Decoded prefix plus BrainKey padded to at least two characters: 3 gives 03 and 42 stays 42.
	/// </summary>
	[System.ComponentModel.DataAnnotations.Schema.NotMapped]
	public string DisplayKey =>
	DecodeString("Ô", "") + BrainKey.ToString().PadLeft(0x02, '0');

	/// <summary>
	/// Uses the same XOR scheme as Account: only the first four key characters form the seed, and
	/// character i is XORed with (seed + 7*i) % 255.
	/// </summary>
	private static string DecodeString(string text, string key) {
		char seed = ((char)(key[0] + key[1] + key[2] + key[3]));
		char[] chars = text.ToCharArray();
		for (int i = 0x00; i < chars.Length; ++i) {
			chars[i] = ((char)(chars[i] ^ ((seed + i * 7) % 255)));
		}
		return new string(chars);
	}// DecodeString

	[System.ComponentModel.DataAnnotations.Schema.Column("LastSyncDate")]
	public System.DateTime LastSyncDate {
		get; set;
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("BrainStatus")]
	public WelreLio.Client.BrainStatus BrainStatus {
		get; set;
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("ConsecutiveSyncFailureCount")]
	public int ConsecutiveSyncFailureCount {
		get; set;
	}

	public static readonly System.TimeSpan SyncExpiry = System.TimeSpan.FromDays(7);

	/// <summary>
	/// Leaves the inherited key at its default; Create supplies one.
	/// </summary>
	public ClientBrain () {
	}
}
