/*
 * Stores a user's list of past thought Guids for a brain as one JSON column in
 * BrainPastThoughtsLists. PastThoughts is the in-memory list and PastThoughtsListJson is the
 * mapped text.
 */
namespace WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x;

[System.ComponentModel.DataAnnotations.Schema.Table("BrainPastThoughtsLists")]
public class BrainPastThoughtsList : EntityBase {

	public static void CreateBuilder(bool storeAsText, Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder) {
		Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<BrainPastThoughtsList> entity = modelBuilder.Entity<BrainPastThoughtsList>();
		EntityBase._x_x__xx__xx___xxxxx_x__<BrainPastThoughtsList>(storeAsText, entity);
		if (storeAsText) {
			entity.Property<System.Guid>(list => list.BrainId).HasConversion<string>();
			entity.Property<System.Guid>(list => list.UserId).HasConversion<string>();
		}
	}// CreateBuilder

	[System.ComponentModel.DataAnnotations.Schema.Column("BrainId")]
	public System.Guid BrainId {
		get; set;
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("UserId")]
	public System.Guid UserId {
		get; set;
	}

	/// <summary>
	/// PastThoughts is serialized on every read of the column; when PastThoughts is null, the
	/// stored text is the JSON literal null.
	/// </summary>
	[System.ComponentModel.DataAnnotations.Schema.Column("PastThoughtsList")]
	public string PastThoughtsListJson {
		get {
			return Newtonsoft.Json.JsonConvert.SerializeObject(PastThoughts);
		}
		set {
			PastThoughts = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<System.Guid>>(value);
		}
	}

	/// <summary>
	/// Has no initializer, so it stays null until Create or the column setter assigns it.
	/// </summary>
	[System.ComponentModel.DataAnnotations.Schema.NotMapped]
	public System.Collections.Generic.List<System.Guid> PastThoughts {
		get; set;
	}

	/// <summary>
	/// Assigns a new random key and keeps the caller's list reference, so later changes to that
	/// list appear in the next serialization.
	/// </summary>
	public static BrainPastThoughtsList Create(System.Guid brainId, System.Guid userId, System.Collections.Generic.List<System.Guid> pastThoughts) {
		return new() {
			_x_x_xx_xxx__xx_xx__x_x = System.Guid.NewGuid(),
			BrainId = brainId,
			UserId = userId,
			PastThoughts = pastThoughts
		};
	}// Create
}
