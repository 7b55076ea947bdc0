/*
 * Maps one row of the BrainAccessEntries table for Entity Framework Core; each row ties an
 * accessor Guid to a brain Guid with an AccessType. ConfigureModel registers the entity and lets
 * GlobalModel handle Id. It then gives the two other Guid columns the same text conversion, so all
 * three Guid columns share one storage form. The explicit operator copies an entry into a
 * CoreBrainAccessEntry without its Id.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Newtonsoft.Json;
using WelreLio.Core.Model;

#pragma warning disable CS0612

#pragma warning disable CS1591

namespace WelreLio.Client.Data{
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;

	[Table("BrainAccessEntries")]
	public class BrainAccessEntry : GlobalModel
	{
		public static void ConfigureModel(bool storeGuidsAsText, ModelBuilder modelBuilder)
		{
			EntityTypeBuilder<WelreLio.Client.Data.BrainAccessEntry> builder = modelBuilder.Entity<WelreLio.Client.Data.BrainAccessEntry>();
			GlobalModel.ConfigureModel(storeGuidsAsText, builder);
			// Only applied when storeGuidsAsText is set, matching the Id conversion done by
			// GlobalModel.ConfigureModel just above.
			if (storeGuidsAsText)
			{
				builder.Property(entry => entry.AccessorId).HasConversion<string>();
				builder.Property(entry => entry.BrainId).HasConversion<string>();
			}
		}

		[Column("AccessorId")]
		public System.Guid AccessorId { get; set; }

		[Column("BrainId")]
		public System.Guid BrainId { get; set; }

		[Column("AccessType")]
		[WelreLio.Data.Storage.Index()]
		public WelreLio.Core.Model.AccessType AccessType { get; set; }

		public BrainAccessEntry()
		{
		}

		/// <summary>
		/// Gives every new entry a fresh random Id, unlike the parameterless constructor, which
		/// leaves Id as Guid.Empty until it is assigned.
		/// </summary>
		public BrainAccessEntry( System.Guid brainId, System.Guid accessorId, WelreLio.Core.Model.AccessType accessType )
		{
			Id = System.Guid.NewGuid();
			BrainId = brainId;
			AccessorId = accessorId;
			AccessType = accessType;
		}

		public static explicit operator WelreLio.Client.CoreBrainAccessEntry(BrainAccessEntry entry)
		{
			// A null entry converts to null instead of throwing, and Id is left out of the copy.
			if (entry == null)
			{
				return null;
			}
			return new WelreLio.Client.CoreBrainAccessEntry
			{
				BrainId = entry.BrainId,
				AccessorId = entry.AccessorId,
				AccessType = entry.AccessType,
			};
		}
	}
}

#pragma warning restore CS1591

#pragma warning restore CS0612
