/*
 * Represents one per-brain setting row whose Id is derived from the brain id and a setting key, so
 * the key needs no column of its own. Create builds that Id and stamps both times with the current
 * UTC time, and GetKey recovers the key by recomputing candidate Ids.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio.Core.Models
{
    [DataContract]
    [Table("BrainSettings")]

    public class BrainSetting : BrainEntity
    {
        #region Database

        public static void ConfigureModel(bool isSqlite, ModelBuilder modelBuilder) {
            var entity = modelBuilder.Entity<BrainSetting>();
            BrainEntity.ConfigureModel<BrainSetting>(
                isSqlite, entity);
        }
        #endregion
        #region New

        /// <summary>
        /// Value is not assigned here, so a new setting stays null until a caller sets it.
        /// </summary>
        public static BrainSetting Create(Guid brainId, BrainSettingKey key) =>
            new BrainSetting
            {
                Id = GetId(brainId, key),
                BrainId = brainId,
                CreationDateTime = DateTime.UtcNow,
                ModificationDateTime = DateTime.UtcNow
            };

        #endregion
        #region Properties

        [Column("Value")]
        [DataMember(Name = "Value")] public string Value { get; set; }

        /// <summary>
        /// The Id depends only on the brain id and the key's value from EnumTools.GetValue, and
        /// GetKey relies on this.
        /// </summary>
        public static Guid GetId(Guid brainId, BrainSettingKey key) =>
            WelreLio.Sys.GuidTools.Combine(brainId, WelreLio.Sys.EnumTools.GetValue(key).ToString());

        #nullable enable
        public BrainSettingKey GetKey()
        {
            // Tries each integer from 1 through 98 as a key and returns the first one whose
            // derived Id equals this row's Id; an Id that matches none of them gives Invalid.
            for (var keyValue = 1; keyValue < 99; keyValue++)
                if (Id == GetId(BrainId, (BrainSettingKey) keyValue))
                    return (BrainSettingKey) keyValue;

            return BrainSettingKey.Invalid;
        }
        #nullable restore
        #endregion
        #region Constants

        #endregion
    }
}
