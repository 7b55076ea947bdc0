/*
 * Maps a brain's state, state context, last index integrity check time and pending index state to
 * the Brains table. The type is internal, and CreateBuilder adds nothing beyond the shared
 * EntityBase setup, so no column here gets a text-mode conversion.
 */
namespace WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x;

[System.ComponentModel.DataAnnotations.Schema.Table("Brains")]
internal sealed class Brain : EntityBase {

	public static void CreateBuilder(bool storeAsText, Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder) {
		Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Brain> entity = modelBuilder.Entity<Brain>();
		EntityBase._x_x__xx__xx___xxxxx_x__<Brain>(storeAsText, entity);
	}// CreateBuilder

	[System.ComponentModel.DataAnnotations.Schema.Column("BrainState")]
	public WelreLio.Core.Enums.BrainState
		BrainState {
		get; set;
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("BrainStateContext")]
	public string BrainStateContext {
		get; set;
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("LastIndexIntegrityCheck")]
	public System.DateTime? LastIndexIntegrityCheck {
		get; set;
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("PendingBrainIndexState")]
	public string PendingBrainIndexState {
		get; set;
	}

}
