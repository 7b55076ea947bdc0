/*
 * Keeps a per-user, per-brain AutoSync flag in the "BrainAutoSync" table. ConfigureModel adds the
 * shared EntityBase setup and, when asked, stores the two Guid ids as strings.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using Newtonsoft.Json;
using Microsoft.EntityFrameworkCore;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_
{
    /// <summary>
    /// WARNING:
    /// 
    /// DO NOT USE CLIENT NETWORK OPERATIONS IN THIS OBJECT!
    /// </summary>
    [Table("BrainAutoSync")]
    public sealed class BrainAutoSync : EntityBase
    {
        [Column("BrainId")]
        public Guid BrainId { get; set; }
        [Column("UserId")]
        public Guid UserId { get; set; }
        [Column("AutoSync")]
        public bool AutoSync { get; set; }
        public static void ConfigureModel(bool useValueConversions,ModelBuilder modelBuilder)
        {
            var OurModelBuilder = modelBuilder.Entity<BrainAutoSync>();
            EntityBase._xxx_xx______xxxxxxx_x_<BrainAutoSync>(useValueConversions, OurModelBuilder);
            if (useValueConversions)
            {
                OurModelBuilder.Property(entity
                    => entity.BrainId)
                    .HasConversion<String>();
                OurModelBuilder.Property(entity
                    => entity.UserId)
                    .HasConversion<String>();
            }
        }
    }
}
