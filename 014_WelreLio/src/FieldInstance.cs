using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Microsoft.EntityFrameworkCore;
using WelreLio.Hyp;

namespace WelreLio
{
    /// <summary>
    /// One field instance.
    /// </summary>
    [DataContract, Table("FieldInstances")]
    public sealed class FieldInstance : BaseTable
    {
        /// <summary>
        /// Source Type.
        /// </summary>
        public enum SourceTypeType
        {
            /// <summary>
            /// Bloc.
            /// </summary>
            Bloc = 1,

            /// <summary>
            /// Brain.
            /// </summary>
            Brain = 2,

            /// <summary>
            /// Item.
            /// </summary>
            Item = 3
        }

        /// <summary>
        /// Configures this model, optionally using fluent API (isModelExtension = false) or extension (isModelExtension = true).
        /// </summary>
        /// <param name="isModelExtension">Fluent API vs extension</param>
        /// <param name="modelBuilder">The model builder.</param>
        public new static void Configure(bool isModelExtension, ModelBuilder modelBuilder)
        {
            // The base configuration runs first, so the string conversions below are applied on
            // top of whatever it sets for the shared columns.
            var builder = modelBuilder.Entity<FieldInstance>();
            _ = BaseTable.Configure(isModelExtension, builder);

            // With the fluent API path, the Guid properties keep the provider's default mapping.
            if (isModelExtension)
            {
                // When configured as an extension, both Guid key columns are stored as strings
                // rather than native Guid columns.
                _ = builder.Property(_ => _.FieldDefinitionId).HasConversion<string>();
                // The source id gets the same string conversion so that queries comparing it keep
                // a single column representation.
                _ = builder.Property(_ => _.SourceId).HasConversion<string>();
            }
        }

        /// <summary>
        /// The FieldDefinitionId.
        /// </summary>
        [Key]
        [Column("FieldDefinitionId"), DataMember(Name = "FieldDefinitionId")]
        public Guid FieldDefinitionId { get; set; }

        /// <summary>
        /// The SourceId.
        /// </summary>
        [Key]
        [Column("SourceId"), DataMember(Name = "SourceId")]
        public Guid SourceId { get; set; }

        /// <summary>
        /// The SourceType.
        /// </summary>
        [Column("SourceType"), DataMember(Name = "SourceType")]
        public SourceTypeType SourceType { get; set; }

        /// <summary>
        /// The TextValue.
        /// </summary>
        [Key]
        [Column("TextValue"), DataMember(Name = "TextValue")]
        public string TextValue { get; set; }

        /// <summary>
        /// The DecimalValue.
        /// </summary>
        [Key]
        [Column("DecimalValue"), DataMember(Name = "DecimalValue")]
        public decimal DecimalValue { get; set; }
    }
}
