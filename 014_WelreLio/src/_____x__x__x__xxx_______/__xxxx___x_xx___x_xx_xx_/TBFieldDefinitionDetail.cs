/*
 * Maps a field definition, made of a name and a data type, to the FieldDefinitions table and
 * exposes it as a data contract. ConfigureModel registers the entity on an EF Core ModelBuilder
 * and passes it, with the Guid-as-text flag, to the base type's shared Configure.
 */
namespace WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_
{
    [System.Runtime.Serialization.DataContract]
    [System.ComponentModel.DataAnnotations.Schema.Table("FieldDefinitions")]
    public sealed class TBFieldDefinitionDetail : ___x__x_x_xxx___xx___x_x
    {
        /// <summary>
        /// Adds no mapping beyond the base Configure call, unlike the field instance entity, which
        /// also converts its own Guid columns.
        /// </summary>
        public static void ConfigureModel(bool storeGuidsAsText, Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<TBFieldDefinitionDetail>();
            ___x__x_x_xxx___xx___x_x.Configure<TBFieldDefinitionDetail>(storeGuidsAsText, entity);
        }

        [System.ComponentModel.DataAnnotations.Schema.Column("Name")]
        [System.Runtime.Serialization.DataMember(Name = "Name")]
        public string Name { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("DataType")]
        [System.Runtime.Serialization.DataMember(Name = "DataType")]
        public _xx_x_x_x_xxxx_____ DataType { get; set; }
    }
}
