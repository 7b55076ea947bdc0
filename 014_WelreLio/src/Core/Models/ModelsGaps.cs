// Types that the files of Core/Models name and that stand nowhere in the tree, written from their callers.
using System;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using WelreLio.Core.Model;

namespace WelreLio.Core.Data
{
    // The base of a brain's data rows (CalendarEvent, as BrainEntityBase): the shared brain-entity columns, configured
    // the way SyncEntityBase configures them.
    public abstract class BrainDataInfo : SyncEntityBase
    {
        public static void OnModelCreating<T>(bool useStringGuids, EntityTypeBuilder<T> entityBuilder) where T : BrainDataInfo
        {
            Configure(useStringGuids, entityBuilder);
        }
    }
}

namespace WelreLio.Core.Models
{
    // ResultValidation hashes a transaction's type by its number; no caller names a member.
    public enum TransactionType
    {
    }

    // ThoughtBase names these only as the types of its properties.
    public static class ThoughtKinds
    {
        public enum Kind
        {
        }
    }

    public enum ThoughtType
    {
    }

    // A user's access to a brain, as the Core.Models copies name it (the grant record's AccessType).
    public enum AccessLevel
    {
        None = 0,
        PublicReader,
        Reader,
        Writer,
        Owner,
    }
}

namespace WelreLio.Core.Models
{
    // ResultCommon: what a common result holds (nothing, a file, a folder, a location, a remote location, a thought or
    // an error message); members as ResultCommon names them.
    public enum ResultType
    {
        None,
        File,
        Folder,
        Location,
        RemoteLocation,
        Thought,
        Error,
    }

    // ResultCommon: a location in a brain (the brain, the source item and the location within it).
    public struct SourceLocation
    {
        public Guid BrainId { get; set; }

        public Guid SourceId { get; set; }

        public string Location { get; set; }
    }
}
