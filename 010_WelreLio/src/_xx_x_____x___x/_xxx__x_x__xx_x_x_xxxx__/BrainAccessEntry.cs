/*
 * Maps a row of the BrainAccessEntries table that links an accessor Guid to a brain Guid with an
 * access type. OnModelCreating registers the entity, lets EntityBase configure the key, and can
 * store both reference Guids as text. An explicit cast copies the three values into another type.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__
{
	[Table("BrainAccessEntries")]
	public class BrainAccessEntry : EntityBase
		{
public static void OnModelCreating(bool storeGuidsAsText, ModelBuilder modelBuilder)
		{
			EntityTypeBuilder<BrainAccessEntry> entity = modelBuilder.Entity<BrainAccessEntry>();

			EntityBase.OnModelCreating<BrainAccessEntry>(storeGuidsAsText, entity);
			// When storeGuidsAsText is true, AccessorId and BrainId get a string conversion, so
			// they are stored the same way as the Id column that EntityBase converts.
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
		[WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.___x_x_xxxx__xx_x_x_____Attribute]
		[Column("AccessType")]
		public WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_ AccessType { get; set; }

		public BrainAccessEntry()
		{
			
		}

		
		/// <summary>
		/// Assigns a fresh Id with Guid.NewGuid. The parameterless constructor leaves Id as
		/// Guid.Empty for EF to fill from the row.
		/// </summary>
		public BrainAccessEntry(Guid brainId, Guid accessorId, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_ accessType)
		{
			Id = Guid.NewGuid();
			BrainId = brainId;
			AccessorId = accessorId;
			AccessType = accessType;
		}

		public static explicit operator WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx__xxx_x__xxxx__x_x(BrainAccessEntry brainAccess)
		{
			// A null entry converts to null instead of throwing. Id is not carried over, only
			// BrainId, AccessorId and AccessType.
			if (brainAccess == null)
			{
				return null;
			}

			return new WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx__xxx_x__xxxx__x_x()
			{
				BrainId = brainAccess.BrainId,
				AccessorId = brainAccess.AccessorId,
				AccessType = brainAccess.AccessType
			};
		}


	}
}
