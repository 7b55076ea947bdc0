// Gaps of the display defaults of this folder (declared nowhere in the tree). ThoughtDisplayDefaults.cs, in the
// namespaces it names: where a thought's label goes, the icon settings of its default preset (source, kind, image and
// size) and the thought provider it keeps. ClientDefaults.cs, in its own namespace: the primary and secondary layout
// kinds (a LayoutKind here, as System.Runtime.InteropServices.LayoutKind stands in the global usings), the thought
// style settings of its default preset and the service context it keeps.
using System;
using CoreFx.System.Drawing;

namespace WelreLio.Visuals
{
    public enum LabelPlacement
    {
        Bottom,
        Right
    }
}

namespace WelreLio.Visuals.Icons
{
    public enum IconKind
    {
        Builtin
    }

    public class IconSettings
    {
        public WelreLio.Imaging.IconSources Source { get; set; }
        public IconKind Kind { get; set; }
        public Guid ImageId { get; set; }
        public SizeF Size { get; set; }
    }
}

namespace WelreLio.Imaging
{
    public enum IconSources
    {
        Default
    }
}

namespace WelreLio.Services
{
    public class ThoughtProvider
    {
    }
}

namespace WelreLio.Client.Display
{
    public enum LayoutKind
    {
        Primary,
        Secondary
    }

    public enum StyleKinds
    {
        Standard
    }

    public class ThoughtStyle
    {
        public enum Placement
        {
            Inside
        }

        public class Settings
        {
            public StyleKinds Kind { get; set; }
            public SizeF Size { get; set; }
            public Guid Id { get; set; }
            public Placement Placement { get; set; }
        }
    }

    public class ServiceContext
    {
    }
}
