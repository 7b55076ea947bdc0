/*
 * Holds a ClientSyncJobs row with a Data string next to the inherited Id. OnModelCreating
 * registers the entity and applies only the shared Id configuration.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__
{
	[Table("ClientSyncJobs")]
	public sealed class ClientSyncJob : EntityBase
	{
public static void OnModelCreating(bool storeGuidsAsText, ModelBuilder modelBuilder)
		{
			EntityTypeBuilder<ClientSyncJob> entity = modelBuilder.Entity<ClientSyncJob>();

			EntityBase.OnModelCreating<ClientSyncJob>(storeGuidsAsText, entity);
		}

		[Column("Data")]
		public string Data { get; set; }

		public ClientSyncJob()
		{
		}
	}
}
