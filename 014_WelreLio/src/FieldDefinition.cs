using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Microsoft.EntityFrameworkCore;

namespace WelreLio
{
    /// <summary>
    /// One field definition.
    /// </summary>
    [DataContract, Table("FieldDefinitions")]
    public sealed class FieldDefinition : BaseTable
    {
        /// <summary>
        /// Configures this model, optionally using fluent API (isModelExtension = false) or extension (isModelExtension = true).
        /// </summary>
        /// <param name="isModelExtension">Fluent API vs extension</param>
        /// <param name="modelBuilder">The model builder.</param>
        public new static void Configure(bool isModelExtension, ModelBuilder modelBuilder)
        {
            // Registering the entity with the model builder before delegating lets the shared base
            // configuration apply to this table.
            var builder = modelBuilder.Entity<FieldDefinition>();
            // The builder returned by the base configuration is discarded because nothing further
            // is configured for field definitions.
            _ = BaseTable.Configure(isModelExtension, builder);
        }

        /// <summary>
        /// The Name.
        /// </summary>
        [Column("Name"), DataMember(Name = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// The DataType.
        /// </summary>
        [Column("DataType"), DataMember(Name = "DataType")]
        public DataTypeType DataType { get; set; }
    }
}
