/*
 * Supplies the Guid primary key Id for the entity types here, and ConfigureModel<T> stores that Id
 * as a string when useConversions is set. The entity types call it before adding their own
 * conversions.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____
{
	public abstract class EntityBase
	{
		protected static void ConfigureModel<T>(bool useConversions, EntityTypeBuilder<T> entityBuilder) where T : EntityBase
		{
			if (useConversions)
			{
				entityBuilder.Property((T x) => x.Id).HasConversion<string>();
			}
		}

		[Key]
		[Column("Id")]
		public Guid Id { get; set; }
	}
}
