// Names that the Windows typeface locator SkTypefaceLocator.cs (beside this file) calls and no file declares
// (its copies, Windows/TypefaceLocator.cs and the scrambled ones, name them under other names; none is built).
// Its font catalogue is the built font library Ixlerio._xx_x_xx____x_xxxx___x_.FontLibrary (pointed to in the file).
using System.Collections.Generic;
using System.IO;

namespace WelreLio.WinApp
{
    /// <summary>
    /// Finds the folder holding a typeface's file (an embedded font is first copied out to the font folder)
    /// and tells whether a family is known.
    /// </summary>
    internal interface ITypefaceLocator
    {
    }
}

namespace WelreLio.WinApp.Platform
{
    /// <summary>The typeface locators in use; a locator takes itself out on Release.</summary>
    internal static class TypefaceLocators
    {
        public static readonly List<WelreLio.WinApp.ITypefaceLocator> Shared = new List<WelreLio.WinApp.ITypefaceLocator>();
    }
}

namespace WelreLio.Desktop
{
    /// <summary>The desktop program's folders, as the typeface locator asks for them.</summary>
    internal static class DesktopEnvironment
    {
        public static readonly DesktopPaths Paths = new DesktopPaths();
    }

    internal sealed class DesktopPaths
    {
        /// <summary>
        /// The folder of a font family: the family's safe name under the fonts folder, where the font library
        /// loads local families from.
        /// </summary>
        public string GetFontDirectory(string familyName)
        {
            return Path.Combine(Ixlerio.Typography.AppPaths.FontsFolder,
                Ixlerio._xx_x_xx____x_xxxx___x_.FontLibrary.ToSafeName(familyName));
        }
    }
}
