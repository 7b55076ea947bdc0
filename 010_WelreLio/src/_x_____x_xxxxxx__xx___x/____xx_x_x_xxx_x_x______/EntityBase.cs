// Gap: the base class that the entities of this folder derive from and whose model-building step (Id as text on
// SQLite) and Id they call; no file declares it. Written from its callers, as the built WelreLio.Client.Model.EntityBase.
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______
{
    public abstract class EntityBase
    {
        protected static void _xxxx_x___x_xxx_xxxx_x_<T>(bool storeGuidsAsText, EntityTypeBuilder<T> entity)
            where T : EntityBase
        {
            if (storeGuidsAsText)
            {
                entity.Property(e => e.__xxx_xxx__x_x____x_x___).HasConversion<string>();
            }
        }

        [Key]
        [Column("Id")]
        public Guid __xxx_xxx__x_x____x_x___ { get; set; }
    }
}
