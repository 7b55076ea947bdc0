/*
 * Maps one field value to the FieldInstances table and exposes it as a data contract. The row
 * links to a field definition and to a source item whose kind is given by SourceType. The value
 * itself sits in TextValue or DecimalValue. ConfigureModel first applies the base type's shared
 * configuration and then, when Guids are stored as text, converts this type's two Guid columns to
 * strings.
 */
namespace WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_
{
    [System.Runtime.Serialization.DataContract]
    [System.ComponentModel.DataAnnotations.Schema.Table("FieldInstances")]
    public sealed class TBFieldInstanceDetail : ___x__x_x_xxx___xx___x_x
    {
        public static void ConfigureModel(bool storeGuidsAsText, Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<TBFieldInstanceDetail>();
            ___x__x_x_xxx___xx___x_x.Configure<TBFieldInstanceDetail>(storeGuidsAsText, entity);

            // These two Guid properties are declared on this type, so their string conversion is
            // set up here. With the flag off they keep the default Guid mapping.
            if (storeGuidsAsText)
            {
                entity.Property(e => e.FieldDefinitionId).HasConversion<string>();
                entity.Property(e => e.SourceId).HasConversion<string>();
            }
        }

        [WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.___x_x_xxxx__xx_x_x_____]
        [System.ComponentModel.DataAnnotations.Schema.Column("FieldDefinitionId")]
        [System.Runtime.Serialization.DataMember(Name = "FieldDefinitionId")]
        public System.Guid FieldDefinitionId { get; set; }

        [WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.___x_x_xxxx__xx_x_x_____]
        [System.ComponentModel.DataAnnotations.Schema.Column("SourceId")]
        [System.Runtime.Serialization.DataMember(Name = "SourceId")]
        public System.Guid SourceId { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("SourceType")]
        [System.Runtime.Serialization.DataMember(Name = "SourceType")]
        public FieldSourceType SourceType { get; set; }

        [WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.___x_x_xxxx__xx_x_x_____]
        [System.ComponentModel.DataAnnotations.Schema.Column("TextValue")]
        [System.Runtime.Serialization.DataMember(Name = "TextValue")]
        public string TextValue { get; set; }

        /// <summary>
        /// Not nullable, so a row that holds a text value still carries 0 here.
        /// </summary>
        [WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.___x_x_xxxx__xx_x_x_____]
        [System.ComponentModel.DataAnnotations.Schema.Column("DecimalValue")]
        [System.Runtime.Serialization.DataMember(Name = "DecimalValue")]
        public decimal DecimalValue { get; set; }

        /// <summary>
        /// EF Core stores this enum as its int value by default, so the explicit numbers 1 to 3
        /// must stay fixed once rows exist. The value 0 has no name, yet a new instance holds it
        /// until SourceType is set.
        /// </summary>
        public enum FieldSourceType : int
        {
            Thought = 1,
            Link = 2,
            Attachment = 3
        }
    }
}
