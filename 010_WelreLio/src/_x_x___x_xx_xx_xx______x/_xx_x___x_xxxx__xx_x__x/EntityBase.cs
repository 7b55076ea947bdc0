// Gap: the base class that the entities of this folder derive from and whose model-building step (Id as text on
// SQLite) and Id they call; no file declares it. Written from its callers, as the built WelreLio.Client.Model.EntityBase.
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x
{
    public abstract class EntityBase
    {
        protected static void _x_x__xx__xx___xxxxx_x__<T>(bool storeGuidsAsText, EntityTypeBuilder<T> entity)
            where T : EntityBase
        {
            if (storeGuidsAsText)
            {
                entity.Property(e => e._x_x_xx_xxx__xx_xx__x_x).HasConversion<string>();
            }
        }

        [Key]
        [Column("Id")]
        public Guid _x_x_xx_xxx__xx_xx__x_x { get; set; }
    }
}
