/*
 * Records an attachment of a brain for a user in AttachmentsToRevert. The row is keyed by an id
 * derived from those three Guids rather than by a random one.
 */
namespace WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x;

[System.ComponentModel.DataAnnotations.Schema.Table("AttachmentsToRevert")]
public sealed class AttachmentToRevert : EntityBase {

	/// <summary>
	/// In text mode all three Guid columns are stored as strings after the shared EntityBase setup.
	/// </summary>
	public static void CreateBuilder(bool storeAsText, Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder) {
		Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<AttachmentToRevert> entity = modelBuilder.Entity<AttachmentToRevert>();
		EntityBase._x_x__xx__xx___xxxxx_x__<AttachmentToRevert>(storeAsText, entity);
		if (storeAsText) {
			entity.Property<System.Guid>(attachment => attachment.BrainId).HasConversion<string>();
			entity.Property<System.Guid>(attachment => attachment.UserId).HasConversion<string>();
			entity.Property<System.Guid>(attachment => attachment.AttachmentId).HasConversion<string>();
		}
	}// CreateBuilder

	[System.ComponentModel.DataAnnotations.Schema.Column("UserId")]
	public System.Guid UserId {
		get; set;
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("BrainId")]
	public System.Guid BrainId {
		get; set;
	}

	[System.ComponentModel.DataAnnotations.Schema.Column("AttachmentId")]
	public System.Guid AttachmentId {
		get; set;
	}

	/// <summary>
	/// Interpolation writes each Guid in its 36-character hyphenated form. brainId and attachmentId
	/// therefore join into a 72-character name with no separator needed, which is passed with
	/// userId to GuidUtility.Create.
	/// </summary>
	public static System.Guid CreateId(System.Guid userId, System.Guid brainId, System.Guid attachmentId) {
		return WelreLio.Sys.GuidUtility.Create(userId, $"{brainId}{attachmentId}");
	}// CreateId

	/// <summary>
	/// Unlike the random keys set by the other Create methods, this key comes from CreateId.
	/// </summary>
	public static AttachmentToRevert Create(System.Guid userId, System.Guid brainId, System.Guid attachmentId) {
		return new() {
			_x_x_xx_xxx__xx_xx__x_x = CreateId(userId, brainId, attachmentId),
			UserId = userId,
			BrainId = brainId,
			AttachmentId = attachmentId
		};
	}// Create

}
