/*
 * Stores one setting value of a brain in a row whose Id is derived from the brain id and the key's
 * name, so each brain and key pair maps to a single row; Create builds that row with fresh
 * timestamps and leaves Value for the caller to set.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using WelreLio.Utilities;

namespace WelreLio.Core.Model
{
	[DataContract]
	[Table("BrainSettings")]
	public class BrainSetting : SyncEntityBase
	{
		public static void Configure(bool applyConversions,
			ModelBuilder modelBuilder)
		{
			EntityTypeBuilder<BrainSetting> entityBuilder =
				modelBuilder.Entity<BrainSetting>();
			SyncEntityBase.Configure<BrainSetting>(applyConversions,
				entityBuilder);
		}

		public static BrainSetting Create(Guid brainId,
			BrainSettingKey key)
		{
			return new BrainSetting
			{
				Id = GetSettingId(brainId, key),
				BrainId = brainId,
				CreationDateTime = DateTime.UtcNow,
				ModificationDateTime = DateTime.UtcNow
			};
		}

		[Column("Value")]
		[DataMember(Name = "Value")]
		public string Value { get; set; }

		public static Guid GetSettingId(Guid brainId,
			BrainSettingKey key)
		{
			var settingId = GuidHelper.Combine(
				brainId, EnumHelper.GetValueName(key).ToString());
			return settingId;
		}

		/// <summary>
		/// Reverses the Id by recomputing it for key values 1 to 98 in turn; an Id made any other
		/// way, or a key outside that range, yields Invalid.
		/// </summary>
		public BrainSettingKey GetKey()
		{
			for (var keyValue = 1; keyValue < 99; keyValue++)
			{
				if (Id == GetSettingId(BrainId, (BrainSettingKey)keyValue))
				{
					return (BrainSettingKey)keyValue;
				}
			}

			return BrainSettingKey.Invalid;
		}
	}
}
