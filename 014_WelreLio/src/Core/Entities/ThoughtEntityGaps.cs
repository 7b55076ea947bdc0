// Gap: the names that the thought entities (IxviTix_14.0.116.0.Files...5.g.cs: Thought, Tombstone, DisplaySettings)
// use and no file declares, in the namespaces they name, with the members they call.
using System;
using CoreFx.System.Drawing;
using WelreLio.Core.Model;

namespace WelreLio.ToolBox { }
namespace WelreLio.Extensions { }

namespace WelreLio.Core.Tracking
{
    // Marks the entity properties whose changes are tracked; IsText for those tracked as text.
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class TrackedAttribute : Attribute
    {
        public bool IsText { get; set; }
    }
}

namespace WelreLio.Visuals
{
    // A colour as the ARGB value that the entities store in their colour columns.
    public struct ColorValue
    {
        private int argb;

        public static ColorValue FromArgb(int argb) => new ColorValue { argb = argb };

        public int ToArgb() => argb;
    }
}

namespace WelreLio.Visuals.ImageCache
{
    public enum ImageKind
    {
        Preview,
    }

    // What the image cache keeps of a thought's image: its source, size, brain and kind; Empty without a source.
    public struct ImageInfo
    {
        public static readonly ImageInfo Empty = new ImageInfo();

        public ThoughtImage Source { get; set; }

        public SizeF Size { get; set; }

        public Guid BrainId { get; set; }

        public ImageKind Kind { get; set; }

        public bool IsEmpty => Source.IsEmpty;
    }
}

namespace WelreLio.Core.Model
{
    // A thought's image: the file it is read from; empty when the thought has none.
    public struct ThoughtImage
    {
        public string Path { get; set; }

        public bool IsEmpty => string.IsNullOrEmpty(Path);
    }

    // A note's annotation; the thought keeps them by id, and a deleted one leaves a tombstone.
    public class Annotation : SyncEntityBase
    {
    }

    public enum WallpaperAlignment
    {
    }

    // An entry of a brain (EntryBatch carries them); a deleted one leaves a tombstone.
    public class Entry : SyncEntityBase
    {
    }
}

namespace WelreLio.Core.Entities
{
    public enum IconKind
    {
        None,
        Custom,
    }
}

namespace WelreLio.Core.Entities.ThoughtIcons
{
    // A thought's icon as its ThoughtIconInfo column holds it: the path of the icon's file ("source id" + separator +
    // file name); no icon when the path is empty.
    public class IconInfo
    {
        public IconInfo(string serialized)
        {
            Path = serialized;
        }

        public string Path { get; }

        public IconKind Kind => string.IsNullOrEmpty(Path) ? IconKind.None : IconKind.Custom;

        public string Serialize() => Path;
    }
}

namespace WelreLio.Helpers
{
    // The form of a name that search compares: trimmed, in lower case.
    public static class SearchText
    {
        public static string Normalize(string text) => text == null ? string.Empty : text.Trim().ToLowerInvariant();
    }
}
