/*
 * Maps the time a user accessed a brain to BrainActivations; in text mode the Guid columns become
 * strings and Accessed becomes a tick count.
 */
namespace WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x;

[System.ComponentModel.DataAnnotations.Schema.Table("BrainActivations")]
public sealed class BrainActivation : EntityBase {

	public static void CreateBuilder(bool storeAsText, Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder) {
		Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<BrainActivation> entity = modelBuilder.Entity<BrainActivation>();
		EntityBase._x_x__xx__xx___xxxxx_x__<BrainActivation>(storeAsText, entity);
		if (storeAsText) {
			entity.Property<System.Guid>(activation => activation.BrainId).HasConversion<string>();
			entity.Property<System.Guid>(activation => activation.UserId).HasConversion<string>();
			// DateTimeToTicksConverter stores Accessed as a long count of 100-nanosecond ticks, so
			// one second is 10,000,000. The tick count carries no DateTimeKind, so Kind is not
			// restored on read.
			entity.Property<System.DateTime>(activation => activation.Accessed).HasConversion<long>(new Microsoft.EntityFrameworkCore.Storage.ValueConversion.DateTimeToTicksConverter());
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

	[System.ComponentModel.DataAnnotations.Schema.Column("Accessed")]
	public System.DateTime Accessed {
		get; set;
	}
}
