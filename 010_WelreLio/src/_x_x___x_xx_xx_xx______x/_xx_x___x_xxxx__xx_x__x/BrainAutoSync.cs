/*
 * Maps a per-user AutoSync flag for a brain to the BrainAutoSync table. CreateBuilder runs the
 * shared EntityBase setup and, in text mode, stores BrainId and UserId as strings.
 */
namespace WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x;

[System.ComponentModel.DataAnnotations.Schema.Table("BrainAutoSync")]
public sealed class BrainAutoSync : EntityBase {

	public static void CreateBuilder(bool storeAsText, Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder) {
		Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<BrainAutoSync> entity = modelBuilder.Entity<BrainAutoSync>();
		EntityBase._x_x__xx__xx___xxxxx_x__<BrainAutoSync>(storeAsText, entity);
		if (storeAsText) {
			entity.Property<System.Guid>(autoSync => autoSync.BrainId).HasConversion<string>();
			entity.Property<System.Guid>(autoSync => autoSync.UserId).HasConversion<string>();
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
	/// False on a new instance, since nothing here sets it.
	/// </summary>
	[System.ComponentModel.DataAnnotations.Schema.Column("AutoSync")]
	public bool AutoSync {
		get; set;
	}
}
