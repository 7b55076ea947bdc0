// Gap: the base class that the entities of this folder derive from and whose model-building step (Id as text on
// SQLite) and Id they call; no file declares it. Written from its callers, as the built WelreLio.Client.Model.EntityBase.
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio._xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____
{
    public abstract class EntityBase
    {
        protected static void __xxxxxxxx__xxxx__x__xx_<T>(bool storeGuidsAsText, EntityTypeBuilder<T> entity)
            where T : EntityBase
        {
            if (storeGuidsAsText)
            {
                entity.Property(e => e._x____x___x__xx_x_xxx_x).HasConversion<string>();
            }
        }

        [Key]
        [Column("Id")]
        public Guid _x____x___x__xx_x_xxx_x { get; set; }
    }
}
