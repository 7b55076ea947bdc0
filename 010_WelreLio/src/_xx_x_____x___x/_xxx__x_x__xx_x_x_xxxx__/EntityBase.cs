/*
 * Provides the shared Guid primary key Id for entities, and a helper that stores Id as a string
 * when storeGuidsAsText is set. Derived OnModelCreating methods call this helper first.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__
{
	public abstract class EntityBase
	{
		protected static void OnModelCreating<T>(bool storeGuidsAsText, EntityTypeBuilder<T> entity) where T : EntityBase
		{
			if (storeGuidsAsText)
			{
				entity.Property(e => e.Id)
					.HasConversion<string>();
			}
		}

		[Key]
		[Column("Id")]
		public Guid Id { get; set; }


		protected EntityBase()
		{
		}
	}
}
