using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;


namespace WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x
{
  [DataContract]
  [System.ComponentModel.DataAnnotations.Schema.Table("BrainSettings")]
  public class BrainSetting : _x__xxx__xxxx__x__xxxxxx
  {
    public static void Configure(
      bool applyConversions,
      ModelBuilder modelBuilder)
    {
      _x__xxx__xxxx__x__xxxxxx._xx___x_xx__x____x___<BrainSetting>(applyConversions, modelBuilder.Entity<BrainSetting>());
    }

    public static BrainSetting Create(
      Guid brainId,
      BrainSettingKey key)
    {
      return new BrainSetting()
      {
        Id = BrainSetting.GetId(brainId, key),
        BrainId = brainId,
        CreationDateTime = DateTime.UtcNow,
        ModificationDateTime = DateTime.UtcNow
      };
    }

    [System.ComponentModel.DataAnnotations.Schema.Column("Value")]
    [DataMember(Name = "Value")]
    public string Value { get; set; }

    public static Guid GetId(
      Guid brainId,
      BrainSettingKey key)
    {
      return __x__x_xx_xx_xx___x__x_.____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(brainId, __x__x_xx_xx_xx___x__x_.__xxxx___xxxx__xx_xxx__.__xx_x_xxx___x_xx__x_x((Enum) key).ToString());
    }

    public BrainSettingKey GetKey()
    {
      for (int index = 1; index < 99; ++index)
      {
        if (this.Id == BrainSetting.GetId(this.BrainId, (BrainSettingKey) index))
          return (BrainSettingKey) index;
      }
      return BrainSettingKey.Invalid;
    }
  }
}
