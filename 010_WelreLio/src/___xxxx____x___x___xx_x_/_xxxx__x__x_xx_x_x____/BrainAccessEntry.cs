/*
 * Maps one access grant as an EF Core row in BrainAccessEntries, holding a brain Guid, an accessor
 * Guid and an indexed AccessType. ConfigureModel must run during model building; with
 * useConversions set it stores Id, BrainId and AccessorId as strings. The explicit cast builds the
 * client-side CoreBrainAccessEntry, which carries no Id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using _xxx_xxxxx________xxx_x_ = WelreLio.Data.Storage.IndexAttribute;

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
		public WelreLio.Core.Model.AccessType AccessType { get; set; }

		public BrainAccessEntry()
		{
		}

		/// <summary>
		/// Gives each new grant a fresh Id, while the parameterless constructor leaves Id at its
		/// default for EF Core to fill when loading rows.
		/// </summary>
		public BrainAccessEntry(Guid brainId, Guid accessorId, WelreLio.Core.Model.AccessType accessType)
		{
			Id = Guid.NewGuid();
			BrainId = brainId;
			AccessorId = accessorId;
			AccessType = accessType;
		}

		public static explicit operator WelreLio.Client.CoreBrainAccessEntry(BrainAccessEntry entry)
		{
			// A null entry casts to null rather than throwing.
			if (entry == null)
			{
				return null;
			}
			return new WelreLio.Client.CoreBrainAccessEntry
			{
				BrainId = entry.BrainId,
				AccessorId = entry.AccessorId,
				AccessType = entry.AccessType
			};
		}
	}
}
