using System.Runtime.Serialization;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using WelreLio.Core;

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
            var entityBuilder = modelBuilder.
                                Entity<BrainSetting>();

            //#######################################################################
            BaseEntity.ConfigureModel
             <BrainSetting>(useValueConversions, entityBuilder);
        }

        //#####################################################################
        /// <summary>
        /// Create a new setting for a setting key
        /// </summary>
        public static BrainSetting Create(Guid brainId,
                                          BrainSettingKey key)
        {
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
                                                GuidUtils.CreateDeterministic(brainId,
                                                            key.GetEnumValue().ToString());

        //#####################################################################
        /// <summary>
        /// Get the setting key associated with the id of this setting
        /// </summary>
        public BrainSettingKey GetKey()
        {
            for (int keyValue = 1; keyValue
                < 99; keyValue++)
            {
                if (Id == ComputeId(BrainId, (BrainSettingKey)keyValue))
                    return (BrainSettingKey) keyValue;
            }

            return BrainSettingKey.Invalid;
        }
        //#####################################################################
    }

    //#######################################################################
}
