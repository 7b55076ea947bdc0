// Gap: the theme's WPF style dictionary ThemeResources (its dictionary __x_x_x___x_x__x_x_xx___), which the Windows desktop
// utilities beside this file (NativeDesktopUtilities.cs: window, menu, menu-item and element styles, by key) and their partial
// NativeDesktopUtilitiesGaps.cs (the element-style helper) read; the readable copy (006 Desktop/Wpf/WpfNativeDesktopUtilities.cs)
// reads it as ThemeResources.Dictionary. Its XAML stands in no file of the tree, and every key read from it is hidden text, so it is
// the plainest working dictionary, holding no style: a key it lacks reads as null, which leaves the element's own style.
using System.Windows;

namespace WelreLio._xx__xx__x___x__xx______.WpfDesktop
{
    internal static class ThemeResources
    {
        public static ResourceDictionary __x_x_x___x_x__x_x_xx___ { get; } = new ResourceDictionary();
    }
}
