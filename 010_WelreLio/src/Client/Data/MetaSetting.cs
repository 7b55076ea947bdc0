/*
 * Internal name/value settings table whose primary key is Name, so each setting name appears at
 * most once; ConfigureModel only registers the entity and ignores storeGuidsAsText because the
 * table has no Guid columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

#pragma warning disable CS0612

#pragma warning disable CS1591

namespace WelreLio.Client.Data
{
	using Newtonsoft.Json;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;

	[Table("MetaSettings")]
	internal sealed class MetaSetting
	{
		public static void ConfigureModel(bool storeGuidsAsText, ModelBuilder modelBuilder)
		{
			modelBuilder.Entity<WelreLio.Client.Data.MetaSetting>();
		}

		[Key]
		[Column("Name")]
		public string Name { get; set; }

		[Column("Value")]
		public string Value { get; set; }
	}
}
#pragma warning restore CS1591

#pragma warning restore CS0612
