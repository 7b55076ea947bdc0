// Gaps: the names of this namespace that 015's DistribHelpers.cs (crash reports, icons, links) uses
// and that stand nowhere in the tree; written
// from those callers (their readable twin Desktop/DesktopUtil.cs names them IconInfo, WebLinks,
// FileTypes, Enums.LocationType, Enums.IconSource), with only the members they call.
using System;

namespace WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_
{
    /// <summary>An attachment's type (___xxxxxxxxxxx_xxxxx returns its item's Type as it); with the members DistribHelpers.GetButtonImage tests.</summary>
    public enum _xx_xx__xxxxx_x_xxxxx_x
    {
        Glyph,
        Maximize,
        Minimize,
        Brain,
    }

    /// <summary>Where an icon is loaded from: an embedded resource or a file.</summary>
    public enum IconSourceKind
    {
        Embedded,
        File,
    }
}

namespace WelreLio.___xx_x_x_x_x__xx____x__
{
    using _xxx___xx_xxx__xxxx_;

    /// <summary>An icon: an embedded resource of this assembly, or image files on disk.</summary>
    public class IconDescriptor
    {
        public IconSourceKind Source { get; }

        public string ResourceName { get; }

        IconDescriptor(IconSourceKind source, string resourceName)
        {
            Source = source;
            ResourceName = resourceName;
        }

        // The built-in icons: resources of this assembly under the names the tree ships (none are embedded yet,
        // so loading them fails and DistribHelpers logs it).
        public static IconDescriptor Link { get; } = new IconDescriptor(IconSourceKind.Embedded, "Icons.Link.png");
        public static IconDescriptor GenericFile { get; } = new IconDescriptor(IconSourceKind.Embedded, "Icons.File.png");
        public static IconDescriptor ExternalFile { get; } = new IconDescriptor(IconSourceKind.Embedded, "Icons.ExternalFile.png");
        public static IconDescriptor Missing { get; } = new IconDescriptor(IconSourceKind.Embedded, "Icons.Missing.png");

        /// <summary>An icon read from the first of the given image files.</summary>
        public static IconDescriptor FromFiles(string[] files) => new IconDescriptor(IconSourceKind.File, files[0]);
    }

    /// <summary>Links that the program opens itself rather than in the browser.</summary>
    public static class WebLinks
    {
        /// <summary>The start of a shared-item link.</summary>
        public const string SharePrefix = "welrelio-share://";
    }

    /// <summary>File types the program treats apart.</summary>
    public static class __x__xx__x_x_x__x_x_xxxx
    {
        /// <summary>The extension (with its dot) of a saved web document, which is not opened as a file.</summary>
        public const string RestrictedExtension = ".welreliolink";
    }
}

namespace WelreLio.___xx_x_x_x_x__xx____x__
{
    using _xxx___xx_xxx__xxxx_;

    // The attachment as DistribHelpers.GetButtonImage reads it, with only the three members it reads. The project's
    // class of this full name, ___xxxxxxxxxxx_xxxxx.cs, is not built: it wraps an item
    // (_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x, with its nested source-type enum) or a list of events
    // (_xxxxx___xxx_x_xx___x__x), entity types of that generation that stand nowhere (27 unbuilt files name them);
    // when it builds, this declaration goes.
    public class ___xxxxxxxxxxx_xxxxx
    {
        public _xx_xx__xxxxx_x_xxxxx_x _x_xxx___xxxxx_____xx__ { get; set; }

        /// <summary>The attachment's file name.</summary>
        public string __xxx_x____xxxxxxx_x_xx_ { get; set; }

        /// <summary>The attachment's full path or location.</summary>
        public string ________x________xxx_xx { get; set; }
    }
}
