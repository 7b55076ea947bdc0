using System;
using WelreLio.Sys;
using SearchableEntityType = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType;

namespace WelreLio.Core.Model {
    public interface IAttachmentSource {
        Guid Id { get; }

        string Name { get; }

        // Gap: no source declares it; a source's attachments lie under the brain folder in a folder named
        // after the source's id, as the importers and the writer place them.
        string Location => Id.ToString();

        Attachment.SourceKind SourceType { get; }

        DateTime CreationDateTime { get; }

        DateTime ModificationDateTime { get; }

        Guid BrainId { get; }
    }

    public interface ISearchableEntity {
        Guid Id { get; }

        Guid BrainId { get; }

        SearchableEntityType SearchableEntityType { get; }

        string NameForSearch { get; }

        string NameForSearchSort { get; }
    }

    public enum BrainFileStatus : int {
        [UmbraPreserve]
        Missing = -3,
        [UmbraPreserve]
        Empty = -2,
        [UmbraPreserve]
        Corrupt = -1,
        [UmbraPreserve]
        Valid = 1,
    }

    public enum SortMethod : int {
        Alphabetical = 0,
        ReverseAlphabetical = 1,
        CreationDate = 2,
        ReverseCreationDate = 3,
        ModificationDate = 4,
        ReverseModificationDate = 5,
        AccessDate = 6,
        ReverseAccessDate = 7,
    }

    public enum LinkDirection : int {
        OneWay = 0,
        TwoWay = 1,
    }

    public enum BrainVisibility : int {
        Private = 0,
        Public = 1,
        // The snapshot permissions BrainTransactionProvider reads by name (010 Client/BrainTransactionProvider.cs).
        All = 2,
        Custom = 3,
    }

    public enum LinkMeaning : int {
        Normal = 0,
        Jump = 1,
        // Gap: the type and tag meanings the brain context's GetChildren reads; numbered here, after Jump (chosen).
        TypeOf = 2,
        SuperType = 3,
        TagOf = 4,
        SuperTag = 5,
    }

    public enum ThoughtRelation : int {
        Child = 1,
        Parent = 2,
        Jump = 3,
        Sibling = 4,
        Tag = 5,
    }

    public enum NotesStyle : int {
        Default = 0,
        Serif = 1,
        SansSerif = 2,
        Custom = 3,
    }

    public enum WallpaperMode : int {
        Center = 0,
        Stretch = 1,
        Tile = 2,
    }

    // TransferMode (Move, Copy) is declared once, in Enums.cs.
}
