/*
 * Stores a sync job as a row in ClientSyncJobs whose whole payload is the Data string, and
 * ConfigureModel adds only the shared Id conversion from EntityBase.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____
{
	[Table("ClientSyncJobs")]
	public sealed class ClientSyncJob : EntityBase
	{
		public static void ConfigureModel(bool useConversions, ModelBuilder modelBuilder)
		{
			Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<ClientSyncJob> entity = modelBuilder.Entity<ClientSyncJob>();
			EntityBase.ConfigureModel<ClientSyncJob>(useConversions, entity);
		}

		[Column("Data")]
		public string Data { get; set; }
	}
}
