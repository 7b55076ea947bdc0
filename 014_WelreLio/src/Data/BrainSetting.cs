/*
 * Stores one setting value per brain and key in the BrainSettings table. The row Id is not random:
 * GetId combines the brain Id with the key's name, so Create always gives the same Id for the same
 * brain and key, and GetKey recovers the key by recomputing candidate Ids.
 */
namespace WelreLio.Data;

using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using WelreLio.Common;
using static WelreLio.Sys.PathUtil;
using BrainSettingKey = WelreLio.Core.Model.BrainSettingKey;

[DataContract]
[Table("BrainSettings")]
public class BrainSetting :
    BrainEntity {

    public static void Configure(bool isSqlite, ModelBuilder modelBuilder) {
        EntityTypeBuilder<BrainSetting> e = modelBuilder.Entity<BrainSetting>();
        Configure<BrainSetting>(isSqlite, e);
    }

    /// <summary>
    /// Value is left null; callers fill it in after creating the setting.
    /// </summary>
    public static BrainSetting Create(Guid brainId, BrainSettingKey key) =>
        new BrainSetting {
            Id = GetId(brainId, key),
            BrainId = brainId,
            CreationDateTime = DateTime.UtcNow,
            ModificationDateTime = DateTime.UtcNow,
        };

    [Column("Value")]
    [DataMember(Name = "Value")]
    public string Value { get; set; }


    public static Guid GetId(Guid brainId, BrainSettingKey key) =>
        WelreLio.Utilities.GuidHelper.Combine(brainId, WelreLio.Utilities.EnumHelper.GetValueName(key).ToString());

    /// <summary>
    /// Tries the key values 1 through 98 in turn and returns the first whose derived Id matches;
    /// keys numbered 0 or 99 and above are never found and give Invalid.
    /// </summary>
    public BrainSettingKey GetKey() {
        for (int e = 1; e < 99; e++) {
            if (Id == GetId(BrainId, (BrainSettingKey)e)) {
                return (BrainSettingKey)e;
            }
        }
        return BrainSettingKey.Invalid;
    }

    public BrainSetting() {
    }
}
