/*
 * Keeps one per-brain setting as a string Value in the BrainSettings table, under an Id derived
 * from the brain's Id and a BrainSettingKey; the key itself has no column. Create builds a new row
 * with that Id, ComputeId is where the Id is derived, and GetKey reverses it by trying candidate
 * keys until one reproduces the Id.
 */
using System.Runtime.Serialization;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using WelreLio.Core;
using BaseEntity = WelreLio.Core.Model.SyncEntityBase;
using BrainSettingKey = WelreLio.Core.Model.BrainSettingKey;

namespace WelreLio.NeuronViewer.Model
{
    //#######################################################################
    [DataContract]
    [Table("BrainSettings")]
    public class BrainSetting : BaseEntity
    {
        //#####################################################################
        //#####################################################################
        public static new void ConfigureModel(bool useValueConversions,
                                              ModelBuilder modelBuilder)
        {
            // The "new" hides the base ConfigureModel; it takes this entity's builder and passes
            // it, with the value-conversion flag, to the base generic Configure typed for
            // BrainSetting.
            var entityBuilder = modelBuilder.
                                Entity<BrainSetting>();

            //#######################################################################
            BaseEntity.Configure
             <BrainSetting>(useValueConversions, entityBuilder);
        }

        //#####################################################################
        /// <summary>
        /// Create a new setting for a setting key
        /// </summary>
        public static BrainSetting Create(Guid brainId,
                                          BrainSettingKey key)
        {
            // Because the Id comes from ComputeId, the same brain and key always give the same Id;
            // Value stays null and the two UtcNow reads are separate calls.
            return new()
            {
                Id = ComputeId(brainId, key),
                BrainId = brainId,
                //#######################################################################
                CreationDateTime = DateTime.UtcNow,
                ModificationDateTime = DateTime.UtcNow
            };
        }
        //#####################################################################
        /// <summary>
        /// Value of the setting
        /// </summary>
        [DataMember(Name = nameof(Value))]
        [Column("Value")]
        public string Value { get; set; }

        //#####################################################################
        /// <summary>
        /// Computes the id of a setting
        /// </summary>
        public static Guid ComputeId(Guid brainId,
                                     BrainSettingKey key) =>
                                                WelreLio.Utilities.GuidHelper.Combine(brainId,
                                                            WelreLio.Utilities.EnumHelper.GetValueName(key).ToString());

        //#####################################################################
        /// <summary>
        /// Get the setting key associated with the id of this setting
        /// </summary>
        public BrainSettingKey GetKey()
        {
            // Tries integers 1 to 98 cast to BrainSettingKey, defined members or not, so keys
            // numbered 0 or 99 and up are never found.
            for (int keyValue = 1; keyValue
                < 99; keyValue++)
            {
                // Returns the first match; for a key of value 3, tries 1 and 2 fail and 3 is
                // returned.
                if (Id == ComputeId(BrainId, (BrainSettingKey)keyValue))
                    return (BrainSettingKey) keyValue;
            }

            // Reached when no tried value reproduces Id, such as after BrainId was changed.
            return BrainSettingKey.Invalid;
        }
        //#####################################################################
    }

    //#######################################################################
}
