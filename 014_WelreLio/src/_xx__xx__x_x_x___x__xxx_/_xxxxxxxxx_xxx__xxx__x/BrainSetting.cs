/*
 * Stores one setting value per brain and key in the BrainSettings table. The row Id is derived
 * from the brain id and the key's name, so a setting can be found by computing its Id. Create
 * fills the Id, BrainId and both timestamps but leaves Value null. GetKey recovers the key by
 * recomputing candidate Ids until one matches.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using BrainSettingKey = WelreLio.Core.Model.BrainSettingKey;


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
      _x__xxx__xxxx__x__xxxxxx.Configure<BrainSetting>(applyConversions, modelBuilder.Entity<BrainSetting>());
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
      // Combines the brain id with the key's value name. GetKey depends on the same inputs giving
      // the same Guid.
      return WelreLio.Utilities.GuidHelper.Combine(brainId, WelreLio.Utilities.EnumHelper.GetValueName((Enum) key).ToString());
    }

    public BrainSettingKey GetKey()
    {
      // Tries key values 1 through 98 in order and returns the first whose computed Id equals this
      // row's Id. Keys outside that range are never found, and a miss returns Invalid.
      for (int index = 1; index < 99; ++index)
      {
        if (this.Id == BrainSetting.GetId(this.BrainId, (BrainSettingKey) index))
          return (BrainSettingKey) index;
      }
      return BrainSettingKey.Invalid;
    }
  }
}
