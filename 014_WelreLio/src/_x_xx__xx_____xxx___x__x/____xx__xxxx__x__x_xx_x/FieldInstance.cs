using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore;

namespace WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x
{
    [DataContract]
    [Table("FieldInstances")]
    public sealed class FieldInstance :
        ___x__xxx_x_xxxx_x_x_
    {
        public static void _x_x_x__xx__xx_xxx__x__x
        (
            bool storeGuidsAsText
            ,
            ModelBuilder modelBuilder
        )
        {
            var entity = modelBuilder.Entity<FieldInstance>();
            ___x__xxx_x_xxxx_x_x_.Configure(storeGuidsAsText, entity);
            // With text storage, these two Guid columns are stored as strings to match the ids the
            // base configuration handles.
            if (storeGuidsAsText)
            {
                entity
                    .Property(instance => instance.FieldDefinitionId)
                    .HasConversion<string>();
                entity.Property(
                        instance => instance.SourceId)
                    .HasConversion<string>();
            }
        }

        [_x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__
            .__x_xx_x_x_x_x__x__xx_x_]
        [Column("FieldDefinitionId")]
        [DataMember(Name = "FieldDefinitionId")]
        public Guid FieldDefinitionId { get; set; }

        [_x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__
            .__x_xx_x_x_x_x__x__xx_x_]
        [Column("SourceId")]
        [DataMember(Name = "SourceId")]
        public Guid SourceId { get; set; }

        [Column("SourceType")]
        [DataMember(Name = "SourceType")]
        public ____x_xx_xxxxx_xxx_x_x SourceType { get; set; }

        /// <summary>
        /// Explicit values start at 1, so a default of 0 is not a named member and shows a value
        /// that was never set.
        /// </summary>
        public enum ____x_xx_xxxxx_xxx_x_x
        {
            _xxx_x_x_xxxxx___xxx = 1
            , _x__x_xx___xxxxxx_x__x_ = 2
            , ___xxx_xxx__x_xxxx__x___ = 3
        }

        [_x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__
            .__x_xx_x_x_x_x__x__xx_x_]
        [Column("TextValue")]
        [DataMember(Name = "TextValue")]
        public string TextValue { get; set; }

        /// <summary>
        /// Non-nullable, so a text-only instance still stores 0 here.
        /// </summary>
        [_x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__
            .__x_xx_x_x_x_x__x__xx_x_]
        [Column("DecimalValue")]
        [DataMember(Name = "DecimalValue")]
        public decimal DecimalValue { get; set; }
    }
}
