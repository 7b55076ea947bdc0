using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using EntityBase = WelreLio.Client.Model.EntityBase;

namespace WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__
{
	[Table("BrainAccessEntries")]
	public class BrainAccessEntry : EntityBase
		{
public static void OnModelCreating(bool storeGuidsAsText, ModelBuilder modelBuilder)
		{
			EntityTypeBuilder<BrainAccessEntry> entity = modelBuilder.Entity<BrainAccessEntry>();

			EntityBase.BuildModel<BrainAccessEntry>(storeGuidsAsText, entity);
			if (storeGuidsAsText)
			{
				entity.Property(e => e.AccessorId).
					HasConversion<string>();
				entity.Property(e => e.BrainId).
					HasConversion<string>();
			}
		}

		/// <summary>
		///  Идентификатор человека который надо к мозгу допустить
		/// </summary>
		[Column("AccessorId")]
		public Guid AccessorId { get; set; }
		/// <summary>
		/// Идентификатор мозга
		/// </summary>
		[Column("BrainId")]
		public Guid BrainId { get; set; }
		[WelreLio.Data.Storage.Index]
		[Column("AccessType")]
		public WelreLio.Core.Model.AccessType AccessType { get; set; }

		public BrainAccessEntry()
		{
			
		}

		
		public BrainAccessEntry(Guid brainId, Guid accessorId, WelreLio.Core.Model.AccessType accessType)
		{
			Id = Guid.NewGuid();
			BrainId = brainId;
			AccessorId = accessorId;
			AccessType = accessType;
		}

		public static explicit operator WelreLio.Client.CoreBrainAccessEntry(BrainAccessEntry brainAccess)
		{
			if (brainAccess == null)
			{
				return null;
			}

			return new WelreLio.Client.CoreBrainAccessEntry()
			{
				BrainId = brainAccess.BrainId,
				AccessorId = brainAccess.AccessorId,
				AccessType = brainAccess.AccessType
			};
		}


	}
}
