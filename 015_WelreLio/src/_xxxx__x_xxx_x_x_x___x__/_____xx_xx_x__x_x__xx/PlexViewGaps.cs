// Gap: what View.Normal (NormalViewCommand.cs of this folder) reaches through its base, declared nowhere: whether a plex is
// shown and the plex itself (AppCommand.HasPlex, AppCommand.Plex), the plex's settings
// with their view mode and the call that sets it (__xx_xxxx_x___xxx_xxx_xx.ViewMode, _xx_xx_xx____xx__xxx_x_x), and the view
// modes it compares (WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.PlexViewModes). The names line up, token for
// token, with the readable twin of this folder's ExpandAllCommand.cs (Desktop/Commands/ExpandAllCommand.cs:
// DesktopCommand.HasPlex, DesktopCommand.Plex, Plex.Settings.ViewMode, Plex.SetViewMode(ViewMode.Normal), ViewMode.Outline).
// HasPlex and Plex stand as AppCommand.IsOutlineActive and AppCommand.Outline (Desktop/Commands/OutlineGaps.cs: the plex of
// the brain in front, which the brain window hands in through ActionBase.Brain); the view modes are those of
// WelreLio.Model.Views.ViewMode (Desktop/Commands/MainViewGaps.cs), which the scrambled names point at. View.Mindmap and
// View.Outline (MindmapViewCommand.cs, OutlineViewCommand.cs) set Mindmap and _x_x_x_x_x____x_xxx_, which no
// readable twin names: they are the modes their commands are named after.
// View.ExpandAll (ExpandAllCommand.cs of this folder, built in place of its readable twin) also calls the plex's expand-all,
// __x___x_xxxx__x__x_x_x_x, which its twin calls Plex.ExpandAll(): a member of the plex written here, as CollapseAll is.
namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        public static bool HasPlex => IsOutlineActive;

        public static WelreLio.Desktop.Actions.IActionPlex Plex => Outline;
    }
}

namespace WelreLio.Desktop.Actions
{
    public partial interface IActionPlex
    {
        /// <summary>The plex's display settings (its view mode).</summary>
        IActionPlexSettings Settings { get; }

        /// <summary>Shows the brain in the given view mode.</summary>
        void SetViewMode(WelreLio.Model.Views.ViewMode viewMode);

        /// <summary>Expands every collapsed node of the plex (View.ExpandAll, ExpandAllCommand.cs of this folder; its readable
        /// twin Desktop/Commands/ExpandAllCommand.cs calls it Plex.ExpandAll()).</summary>
        void ExpandAll();

        IActionPlexSettings __xx_xxxx_x___xxx_xxx_xx => Settings;

        void __x___x_xxxx__x__x_x_x_x() => ExpandAll();

        void _xx_xx_xx____xx__xxx_x_x(WelreLio.Model.Views.ViewMode viewMode) => SetViewMode(viewMode);
    }

    public interface IActionPlexSettings
    {
        WelreLio.Model.Views.ViewMode ViewMode { get; }
    }
}

namespace WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx
{
    /// <summary>The plex's view modes under the names the scrambled view commands give them.</summary>
    public static class PlexViewModes
    {
        public const WelreLio.Model.Views.ViewMode Normal = WelreLio.Model.Views.ViewMode.Normal;

        public const WelreLio.Model.Views.ViewMode Outline = WelreLio.Model.Views.ViewMode.Outline;

        /// <summary>The modes View.Mindmap and View.Outline (MindmapViewCommand.cs, OutlineViewCommand.cs) set and tick, named
        /// by their commands.</summary>
        public const WelreLio.Model.Views.ViewMode Mindmap = WelreLio.Model.Views.ViewMode.Mindmap;

        public const WelreLio.Model.Views.ViewMode _x_x_x_x_x____x_xxx_ = WelreLio.Model.Views.ViewMode.Outline;

        /// <summary>The mode View.Expanded (ExpandedViewCommand.cs) sets and ticks; its readable twin
        /// (Desktop/Commands/ExpandedViewCommand.cs) names it ViewMode.Expanded.</summary>
        public const WelreLio.Model.Views.ViewMode Expanded = WelreLio.Model.Views.ViewMode.Expanded;
    }
}
