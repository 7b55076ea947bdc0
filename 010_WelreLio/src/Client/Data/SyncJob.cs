/*
 * Entity for the ClientSyncJobs table that keeps a job's Data as a single string column. Unlike
 * the GlobalModel entities, it derives from EntityBase and hands its builder to
 * EntityBase.BuildModel, passing storeGuidsAsText through, and adds no configuration of its own.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio.Client.Data
{
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using WelreLio.Client.Data;

	[System.ComponentModel.DataAnnotations.Schema.TableAttribute("ClientSyncJobs")]
	public sealed class SyncJob : WelreLio.Client.Model.EntityBase
	{
		public static void ConfigureModel(bool storeGuidsAsText, ModelBuilder modelBuilder)
		{
			EntityTypeBuilder<WelreLio.Client.Data.SyncJob> builder = modelBuilder.Entity<WelreLio.Client.Data.SyncJob>();
			WelreLio.Client.Model.EntityBase.BuildModel(storeGuidsAsText, builder);
		}

		[Column("Data")]
		public string Data { get; set; }
	}
}
