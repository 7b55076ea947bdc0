using System;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_
{
    [Table("BrainAccessEntries")]
    public class BrainAccessEntry : IdEntity
    {
        public static void Configure(bool guidsAsStrings, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<BrainAccessEntry>();
            IdEntity.Configure(guidsAsStrings, entity);
            if (guidsAsStrings)
            {
                entity.Property(e => e.AccessorId).HasConversion<string>();
                entity.Property(e => e.BrainId).HasConversion<string>();
            }
        }

        [Column("AccessorId")]
        public Guid AccessorId { get; set; }

        [Column("BrainId")]
        public Guid BrainId { get; set; }

        [WelreLio._x__x__xx_______xxxxx__x.__x_x__x__x_x_x__xx_x_x_._x__xxxx_xx___x_xx_xxxx_Attribute]
        [Column("AccessType")]
        public WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx AccessType { get; set; }

        public BrainAccessEntry()
        {
        }

        public BrainAccessEntry(Guid brainId, Guid accessorId, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx accessType)
        {
            Id = Guid.NewGuid();
            BrainId = brainId;
            AccessorId = accessorId;
            AccessType = accessType;
        }

        public static explicit operator WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x_x_x_xxx__xxxxxxx_xx(BrainAccessEntry entry)
        {
            if (entry == null)
                return null;
            return new WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x_x_x_xxx__xxxxxxx_xx
            {
                BrainId = entry.BrainId,
                AccessorId = entry.AccessorId,
                AccessType = entry.AccessType
            };
        }
    }
}
