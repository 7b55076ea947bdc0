using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;

namespace WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____
{
	[Table("BrainAccessEntries")]
	public class BrainAccessEntry : EntityBase
	{
		public static void ConfigureModel(bool useConversions, ModelBuilder modelBuilder)
		{
			Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<BrainAccessEntry> entity = modelBuilder.Entity<BrainAccessEntry>();
			EntityBase.ConfigureModel<BrainAccessEntry>(useConversions, entity);
			if (useConversions)
			{
				entity.Property((BrainAccessEntry x) => x.AccessorId).HasConversion<string>();
				entity.Property((BrainAccessEntry x) => x.BrainId).HasConversion<string>();
			}
		}

		[Column("AccessorId")]
		public Guid AccessorId { get; set; }

		[Column("BrainId")]
		public Guid BrainId { get; set; }

		[_xxx_xxxxx________xxx_x_]
		[Column("AccessType")]
		public ____x_x__x___xxx_x_xx_ AccessType { get; set; }

		public BrainAccessEntry()
		{
		}

		public BrainAccessEntry(Guid brainId, Guid accessorId, ____x_x__x___xxx_x_xx_ accessType)
		{
			Id = Guid.NewGuid();
			BrainId = brainId;
			AccessorId = accessorId;
			AccessType = accessType;
		}

		public static explicit operator _______xx_x__x__xxx_x__x(BrainAccessEntry entry)
		{
			if (entry == null)
			{
				return null;
			}
			return new _______xx_x__x__xxx_x__x
			{
				BrainId = entry.BrainId,
				AccessorId = entry.AccessorId,
				AccessType = entry.AccessType
			};
		}
	}
}
