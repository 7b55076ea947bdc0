// Gap: the base class that the entities of this folder derive from and whose model-building step (Id as text on
// SQLite) and Id they call; no file declares it. Written from its callers, as the built WelreLio.Client.Model.EntityBase.
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_
{
    public abstract class EntityBase
    {
        protected static void _xxx_xx______xxxxxxx_x_<T>(bool storeGuidsAsText, EntityTypeBuilder<T> entity)
            where T : EntityBase
        {
            if (storeGuidsAsText)
            {
                entity.Property(e => e.___x_xx_xx__xxxxx_x_xxx_).HasConversion<string>();
            }
        }

        [Key]
        [Column("Id")]
        public Guid ___x_xx_xx__xxxxx_x_xxx_ { get; set; }
    }
}
