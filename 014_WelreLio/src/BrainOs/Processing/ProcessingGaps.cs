// Gap: ProcessSearchRecord and CaptureExtensionUISettingsRecord filter by a component group and join their filters
// with a logical operator (None by default); no file declares these.
// Gap: the base of the brain's table entities (FieldDefinitionEntity, FieldInstanceEntity: "the shared base setup"
// handles the common columns and Guid storage, and does not know their other Guid columns), an accessor's access type
// (BrainProcessAccessor.AccessType) and the tracked-field mark, declared nowhere; only what WelreLioProcess calls.
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio.BrainOs.Processing
{
    public enum ComponentGroup
    {
    }

    public enum ProcessSearchLogicalOperator
    {
        None,
    }

    public enum BrainProcessAccessType
    {
    }

    public abstract class BrainDatabaseEntity : BrainEntityBase
    {
        /// <summary>The common column is the Id; with string Guids on it is stored as its text form.</summary>
        public static EntityTypeBuilder<T> Configure<T>(bool useStringGuids, EntityTypeBuilder<T> entity) where T : BrainDatabaseEntity
        {
            if (useStringGuids)
            {
                entity.Property(item => item.Id).HasConversion<string>();
            }
            return entity;
        }
    }
}

namespace WelreLio.BrainOs.Attributes
{
    /// <summary>Marks an entity's column whose changes are tracked.</summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public sealed class TrackedFieldAttribute : System.Attribute
    {
    }
}
