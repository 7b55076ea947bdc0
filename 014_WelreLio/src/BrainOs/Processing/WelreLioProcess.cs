/*
 * Declares data-contract types for brain processes and their fields. They are an accessor type
 * linking an accessor to a process, a base class that gives entities identity by Id, two Entity
 * Framework Core entities whose Configure methods register them on a ModelBuilder, and a draft
 * with a string id. Each Configure first registers the entity type, then passes the builder to the
 * shared BrainDatabaseEntity.Configure, and adds its own mappings only after that.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using WelreLio.BrainOs.Attributes;
using WelreLio.Core.Enums;

namespace WelreLio.BrainOs.Processing;

[DataContract]
public class BrainProcessAccessor
{
    /// <summary>
    /// IsRequired makes DataContractSerializer reject input that lacks this member; BrainId and
    /// AccessType are marked the same way.
    /// </summary>
    [DataMember(Name = "AccessorId", IsRequired = true)]
    public Guid AccessorId
    {
        get;
        set;
    }

    [DataMember(Name = "BrainId", IsRequired = true)]
    public Guid BrainId
    {
        get;
        set;
    }

    [DataMember(Name = "AccessType", IsRequired = true)]
    public BrainProcessAccessType AccessType
    {
        get;
        set;
    }

    // ---------------------------------------------------------

    public BrainProcessAccessor() {}

    // ---------------------------------------------------------

    public BrainProcessAccessor(Guid processId, Guid accessorId, 
        BrainProcessAccessType accessType)
    {
        // The processId argument is stored in BrainId.
        BrainId = processId;
        AccessorId = accessorId;
        AccessType = accessType;
    }
}

[DataContract]
public abstract class BrainEntityBase : IEquatable<BrainEntityBase>
{
    // ---------------------------------------------------------

    [Key]
    [Column("Id")]
    [DataMember(Name = "Id", IsRequired = true)]
    public Guid Id
    {
        get;
        set;
    }


    // ---------------------------------------------------------

    public override bool Equals(object? obj)
    {
        // Any object that is not a BrainEntityBase becomes null through the as cast and so
        // compares unequal.
        return Equals(obj as BrainEntityBase);
    }


    /// <summary>
    /// Equality rests on Id alone, not on the runtime type. Two entities of different subclasses
    /// with the same Id are equal, and so are two new entities whose Id is still Guid.Empty.
    /// </summary>
    public bool Equals(BrainEntityBase? other)
    {
        if (other == null)
            return false;

        return Id == other.Id;
    }


    public override int GetHashCode()
    {
        // Hashes the same Id that Equals compares, so equal entities share a hash code. Changing
        // Id while an entity sits in a hash-based collection makes it unreachable there.
        return Id.GetHashCode();
    }
}

[DataContract]
[Table("FieldDefinitions")]
public sealed class FieldDefinitionEntity : BrainDatabaseEntity
{
    // ---------------------------------------------------------

    public static void Configure(bool useStringGuids,
        ModelBuilder modelBuilder)
    {
        EntityTypeBuilder<FieldDefinitionEntity>? entity 
            = modelBuilder.Entity<FieldDefinitionEntity>();
        BrainDatabaseEntity.Configure<FieldDefinitionEntity>(useStringGuids, entity);
    }


    // ---------------------------------------------------------

    [Column("Name")]
    [DataMember(Name = "Name")]
    public string Name
    {
        get;
        set;
    }

    [Column("DataType")]
    [DataMember(Name = "DataType")]
    public FieldDataType DataType
    {
        get;
        set;
    }
}

[DataContract]
[Table("FieldInstances")]
public sealed class FieldInstanceEntity : BrainDatabaseEntity
{
    // ---------------------------------------------------------

    public enum FieldSourceType
    {
        /// <summary>
        /// Members start at 1, so the enum's zero default is not a named member.
        /// </summary>
        Primary = 1,
        Secondary = 2,
        Tertiary = 3
    }

    // ---------------------------------------------------------

    public static void Configure(bool useStringGuids,
        ModelBuilder modelBuilder)
    {
        EntityTypeBuilder<FieldInstanceEntity>? entity 
            = modelBuilder.Entity<FieldInstanceEntity>();
        BrainDatabaseEntity.Configure<FieldInstanceEntity>(useStringGuids, entity);

        // When useStringGuids is set, this entity's own Guid properties are also mapped to
        // strings; otherwise they keep the provider's default Guid mapping.
        if (useStringGuids)
        {
            entity.Property(instance => instance.FieldDefinitionId)
                .HasConversion<string>();
            entity.Property(instance => instance.SourceId)
                .HasConversion<string>();
        }
    }


    // ---------------------------------------------------------
    
    [TrackedField]
    [Column("FieldDefinitionId")]
    [DataMember(Name = "FieldDefinitionId")]
    public Guid FieldDefinitionId
    {
        get;
        set;
    }

    [TrackedField]
    [Column("SourceId")]
    [DataMember(Name = "SourceId")]
    public Guid SourceId
    {
        get;
        set;
    }

    [Column("SourceType")]
    [DataMember(Name = "SourceType")]
    public FieldSourceType SourceType
    {
        get;
        set;
    }

    [TrackedField]
    [Column("TextValue")]
    [DataMember(Name = "TextValue")]
    public string TextValue
    {
        get;
        set;
    }

    [TrackedField]
    [Column("DecimalValue")]
    [DataMember(Name = "DecimalValue")]
    public decimal DecimalValue
    {
        get;
        set;
    }
}

[DataContract]
public sealed class BrainProcessDraft
{
    /// <summary>
    /// Unlike the entities, Id here is a string and the class does not derive from BrainEntityBase,
    /// so instances compare by reference.
    /// </summary>
    [DataMember(Name = "Id")]
    public string Id
    {
        get;
        set;
    }

    [DataMember(Name = "Summary")]
    public string Summary
    {
        get;
        set;
    }
}
