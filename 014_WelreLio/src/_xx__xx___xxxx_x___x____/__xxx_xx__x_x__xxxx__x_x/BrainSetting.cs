using System;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;

[DataContract]
[Table("BrainSettings")]
public class BrainSetting : _x_xxx___xxxx_xx__xx_xxx

{
    public static void ConfigureModel(bool useValueConversions, ModelBuilder modelBuilder)
    {
        var entity = modelBuilder.Entity<BrainSetting>();
        
        _x_xxx___xxxx_xx__xx_xxx._xxx___xx_xx_x__x_x___xx(useValueConversions, entity);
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

    public static Guid GetSettingId(Guid brainId, BrainSettingKey key) =>
        _x_x_x_xx____xx__x_xx___.__xxx_x___x_xx___x__x_._xx_x_xxx_xx_xx__x_x_xx_(brainId, _x_x_x_xx____xx__x_xx___._x_x_xxx_xx__x_xx___x___._x_x_xx_xxx____xx__(key).ToString());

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
