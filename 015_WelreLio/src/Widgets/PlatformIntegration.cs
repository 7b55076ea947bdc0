// Stand-in for the host platform's accessibility, control style and screen services that the themed widgets call
// (the macOS and Windows front ends own the native side); the flags are the program's own settings.
using System;
using System.Runtime.CompilerServices;
using Xwt;

namespace WelreLio.Common
{
    public static class PlatformInfo
    {
        public static bool IsMac => OperatingSystem.IsMacOS();
        public static bool IsWindows => OperatingSystem.IsWindows();
        /// <summary>Rounded button corners (IdeaButton): the same button-drawing routine in _xx__xxx_x__x__xxx_xx_xx/_x___xxx____xxxx__x_x__x.cs
        /// (inset by 1.5, radius 2 or 0) reads at this place the platform flag that its folder's key texts use for the Mac
        /// symbols (⌘, ⌥), i.e. IsMac.</summary>
        public static bool UseRoundedCorners => IsMac;
        public static bool IsGtk => OperatingSystem.IsLinux();
        public static bool SupportsAccessibleText => IsMac || IsWindows;
        public static bool UsesTallControls => IsMac;
    }

    public static class RuntimeOptions
    {
        public static bool UiTestingEnabled { get; set; }
        public static bool IsWindows => PlatformInfo.IsWindows;
    }
}

namespace WelreLio
{
    /// <summary>The running program's info that the client start resolves (ClientStartup.Start hands Version to the update check).</summary>
    public class AppInfo
    {
        /// <summary>The entry assembly's version, as 005 MacMain's app-info factory takes it.</summary>
        public Version Version { get; } = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version;

        public static class Features
        {
            public static bool AccessibilityEnabled { get; set; }
            public static bool UseSolidControlBackgrounds => WelreLio.Common.PlatformInfo.IsWindows;
        }
    }

    public static class DesktopIntegration
    {
        public static bool UseAlternateLabels { get; set; }
        public static PlatformServices.UiPlatform Native => PlatformServices.UiPlatform.Instance;
    }
}

namespace WelreLio.Widgets
{
    /// <summary>The application as the widgets of this folder name it (a namespace WelreLio.DesktopApp hides any such type).</summary>
    internal static class DesktopApp
    {
        public static bool AlternateTestNames => DesktopIntegration.UseAlternateLabels;
        public static PlatformServices.UiPlatform Platform => PlatformServices.UiPlatform.Instance;
        public static AnimationTimer AnimationTimer { get; } = new AnimationTimer();
        public static bool IsDarkMode => PlatformServices.UiPlatform.IsDarkTheme;
    }
}

namespace WelreLio.Controls
{
    /// <summary>The application as the controls of this folder name it (the namespace WelreLio.DesktopApp hides WelreLio.Widgets' one).</summary>
    internal static class DesktopApp
    {
    }

    /// <summary>The host platform as the controls of this folder name it (a namespace WelreLio.Ui hides any such type).</summary>
    internal static class Ui
    {
        public static PlatformServices.UiPlatform Backend => PlatformServices.UiPlatform.Instance;
        public static bool IsDarkTheme => PlatformServices.UiPlatform.IsDarkTheme;
    }
}

namespace PlatformServices
{
    public class UiPlatform
    {
        public class RegionalSettings
        {
        }

        readonly ConditionalWeakTable<object, string[]> accessibleTexts = new ConditionalWeakTable<object, string[]>();

        public static UiPlatform Instance { get; } = new UiPlatform();
        public static RegionalSettings Settings { get; } = new RegionalSettings();
        public static bool IsAccessibilityActive { get; set; }
        public static bool IsDarkTheme { get; set; }

        public void SetAccessibleText(Widget widget, string label, string description) => accessibleTexts.AddOrUpdate(widget, new[] { label, description });
        public void SetMenuAccessibleText(Menu menu, string label) => accessibleTexts.AddOrUpdate(menu, new[] { label, null });
        public void SetAccessibility(Widget widget, string label, string description) => SetAccessibleText(widget, label, description);
        public void RegisterForUiTesting(Widget widget, string label, string description) => SetAccessibleText(widget, label, description);
        public void RegisterMenuForUiTesting(Menu menu, string label) => SetMenuAccessibleText(menu, label);

        readonly ConditionalWeakTable<Widget, string> styles = new ConditionalWeakTable<Widget, string>();

        /// <summary>Gives the widget the host's named control style (the themed controls of Controls/ pick the light or dark one).</summary>
        public void SetStyle(Widget widget, string styleName, object options) => styles.AddOrUpdate(widget, styleName);
        public Rectangle GetScreenBounds(Widget widget) => widget.ScreenBounds;
        public Point GetScreenPosition(Widget widget) => widget.ScreenBounds.Location;

        /// <summary>A widget is realized once it stands in a window that is shown (Ui/WidgetExtensions.cs asks before it measures one).</summary>
        public bool IsWidgetRealized(Widget widget) => widget.ParentWindow != null && widget.ParentWindow.Visible;

        readonly ConditionalWeakTable<MenuItem, string> menuItemStyles = new ConditionalWeakTable<MenuItem, string>();

        /// <summary>Gives the menu item the host's named menu style (Widgets/MenuStyling.cs picks the light or dark one).</summary>
        public void SetMenuItemStyle(MenuItem item, string styleName) => menuItemStyles.AddOrUpdate(item, styleName);

        readonly ConditionalWeakTable<Menu, string> menuStyles = new ConditionalWeakTable<Menu, string>();

        /// <summary>Gives the menu the host's named menu style (Ui/WidgetExtensions.ApplyMenuStyle picks the light or dark one).</summary>
        public void SetMenuStyle(Menu menu, string styleName) => menuStyles.AddOrUpdate(menu, styleName);

        /// <summary>The widget that holds the pointer while it drags (GUI/CollapsingLine.cs grabs it for its handle);
        /// the host routes all pointer events to it until it is released.</summary>
        public Widget PointerGrabWidget { get; private set; }
        public void GrabPointer(Widget widget) => PointerGrabWidget = widget;
        public void ReleasePointer(Widget widget)
        {
            if (PointerGrabWidget == widget)
                PointerGrabWidget = null;
        }

        readonly ConditionalWeakTable<Widget, object> passThroughWidgets = new ConditionalWeakTable<Widget, object>();

        /// <summary>Lets the pointer pass through the widget to the one below it (CollapsingLine's thin line canvas).</summary>
        public void Register(Widget widget) => passThroughWidgets.AddOrUpdate(widget, null);
    }
}
