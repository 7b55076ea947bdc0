/*
 * Maps a MetaSettings name/value row keyed by the string Name, so names are unique. It does not
 * derive from EntityBase, so it has no Guid Id.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__
{
	[Table("MetaSettings")]
	internal sealed class MetaSetting
	{
		public static void OnModelCreating(bool storeGuidsAsText, ModelBuilder modelBuilder)
		{
			modelBuilder.Entity<MetaSetting>();
		}

		[Key]
		[Column("Name")]
		public string Name { get;set;}
		[Column("Value")]
		public string Value { get;set;}

		public MetaSetting()
		{
		}
	}
}
