/*
 * Stores one string value per brain and setting key. The Id is derived from the brain id together
 * with the key's name, so Create and GetSettingId give the same Id for the same pair. GetKey works
 * backwards from the Id by trying candidate keys.
 */
using System;
using WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using BrainSettingKey = WelreLio.Core.Model.BrainSettingKey;
using System.Runtime.Serialization;

namespace WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x
{
    [DataContract]
    [Table("BrainSettings")]
    public class BrainSetting : ___x__xxx_x_xxxx_x_x_
    {
        public static void ConfigureModel(bool useConversions, Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<BrainSetting> entity = modelBuilder.Entity<BrainSetting>();
            ___x__xxx_x_xxxx_x_x_.Configure<BrainSetting>(useConversions, entity);
        }

        /// <summary>
        /// Value is left null. Only the derived Id, BrainId and the two UTC timestamps are filled
        /// in.
        /// </summary>
        public static BrainSetting Create(Guid brainId, BrainSettingKey key)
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
        public string? Value { get; set; }

        public static Guid GetSettingId(Guid brainId, BrainSettingKey key)
        {
            return WelreLio.Utilities.GuidHelper.Combine(brainId, WelreLio.Utilities.EnumHelper.GetValueName(key).ToString());
        }

        /// <summary>
        /// Tries key values 1 through 98 and returns the first one whose derived Id matches. It
        /// returns Invalid when no value matches, for example when the key lies outside that range
        /// or when BrainId has changed since the Id was derived.
        /// </summary>
        public BrainSettingKey GetKey()
        {
            for (int i = 1; i < 99; i++)
            {
                if (Id == GetSettingId(BrainId, (BrainSettingKey)i))
                {
                    return (BrainSettingKey)i;
                }
            }
            return BrainSettingKey.Invalid;
        }
    }

}
