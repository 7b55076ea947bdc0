/*
 * Per-brain setting row stored as a single nullable string in the BrainSettings table. Create
 * derives the row Id from the brain id and the name of a BrainSettingKey, and GetKey recovers the
 * key by recomputing that Id for candidate key values until one matches.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using BrainSettingKey = WelreLio.Core.Model.BrainSettingKey;

namespace WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;

[DataContract]
[Table("BrainSettings")]
public class BrainSetting : _x_xxx___xxxx_xx__xx_xxx

{
    public static void ConfigureModel(bool useValueConversions, ModelBuilder modelBuilder)
    {
        var entity = modelBuilder.Entity<BrainSetting>();
        
        _x_xxx___xxxx_xx__xx_xxx.Configure(useValueConversions, entity);
    }

    public static BrainSetting Create(Guid brainId, BrainSettingKey key) => new ()
    {
        Id = GetSettingId(brainId, key),
        BrainId = brainId,
        CreationDateTime = DateTime.UtcNow, ModificationDateTime = DateTime.UtcNow
    };

    [Column("Value")]
    [DataMember(Name = "Value")]
    public string? Value { get; set; }

    /// <summary>
    /// GetKey relies on this returning the same Guid for the same brain and key.
    /// </summary>
    public static Guid GetSettingId(Guid brainId, BrainSettingKey key) =>
        WelreLio.Utilities.GuidHelper.Combine(brainId, WelreLio.Utilities.EnumHelper.GetValueName(key).ToString());

    /// <summary>
    /// Tries each integer from 1 to 98 as a key and returns the first whose derived Id equals this
    /// row's Id. Keys outside that range are never found and give Invalid.
    /// </summary>
    public BrainSettingKey GetKey()
    {
        for (int x = 1; x < 99; x++)
        {
            if (Id == GetSettingId(BrainId, (BrainSettingKey)x))
            {
                return (BrainSettingKey)x;
            }
        }
        return BrainSettingKey.Invalid;
    }
}
