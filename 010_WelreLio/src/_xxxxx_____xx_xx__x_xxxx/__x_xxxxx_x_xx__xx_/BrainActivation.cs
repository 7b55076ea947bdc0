/*
 * Logs when a user accessed a brain, one row per access record, in the "BrainActivations" table.
 * When conversions are on, ConfigureModel stores both Guid ids as strings and the access time as a
 * 64-bit tick count.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using WelreLio.___xx_xxx_________xx_x__;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_
{
    /// <summary>
    /// WARNING:
    /// 
    /// DO NOT USE CLIENT NETWORK OPERATIONS IN THIS OBJECT!
    /// </summary>
    [Table("BrainActivations")]
    public sealed class BrainActivation : EntityBase
    {
        [Column("BrainId")]
        public Guid BrainId { get; set; }
        [Column("UserId")]
        public Guid UserId { get; set; }
        [Column("Accessed")]
        public DateTime Accessed { get; set; }
        public static void ConfigureModel(bool useValueConversions, ModelBuilder modelBuilder)
        {
            var OurModelBuilder = modelBuilder.Entity<BrainActivation>();
            EntityBase._xxx_xx______xxxxxxx_x_<BrainActivation>(useValueConversions, OurModelBuilder);
            if (useValueConversions)
            {
                OurModelBuilder.Property(entity
                    => entity.BrainId)
                    .HasConversion<String>();
                OurModelBuilder.Property(entity
                    => entity.UserId)
                    .HasConversion<String>();
                // DateTimeToTicksConverter stores DateTime.Ticks. A value read back is built from
                // ticks alone, so its DateTimeKind comes back as Unspecified whatever it was when
                // saved.
                OurModelBuilder.Property(entity
                    => entity.Accessed)
                    .HasConversion<Int64>(new DateTimeToTicksConverter());
            }
        }
    }
}
