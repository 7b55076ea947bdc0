/*
 * Keeps name/value settings in MetaSettings keyed by the Name string; unlike the EntityBase types
 * it has no Guid Id, and ConfigureModel ignores useConversions.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____
{
	[Table("MetaSettings")]
	internal sealed class MetaSetting
	{
		[Key]
		[Column("Name")]
		public string Name { get; set; }

		[Column("Value")]
		public string Value { get; set; }

		public static void ConfigureModel(bool useConversions, ModelBuilder modelBuilder)
		{
			modelBuilder.Entity<MetaSetting>();
		}
	}
}
