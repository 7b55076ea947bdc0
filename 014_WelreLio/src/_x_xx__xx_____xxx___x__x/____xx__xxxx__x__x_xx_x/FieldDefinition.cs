using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore;

namespace WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x
{
    /// <summary>
    /// Field definition stored in the FieldDefinitions table.
    /// </summary>
    [DataContract]
    [Table("FieldDefinitions")]
    public sealed class FieldDefinition : ___x__xxx_x_xxxx_x_x_
    {

        /// <summary>
        /// Adds no mapping of its own beyond the shared base configuration, unlike the instance
        /// entity.
        /// </summary>
        public static void _x_x_x__xx__xx_xxx__x__x
        (
            bool storeGuidsAsText
            , ModelBuilder modelBuilder
        )
        {
            var entity = modelBuilder.Entity<FieldDefinition>();
            ___x__xxx_x_xxxx_x_x_.Configure(storeGuidsAsText, entity);
        }

        [Column("Name")]
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [Column("DataType")]
        [DataMember(Name = "DataType")]
        public __xx__xxxx_xx__xx__x__ DataType { get; set; }
    }
}
