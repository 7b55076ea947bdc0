/*
 * A combo box that registers an accessibility description when accessibility and alternate labels
 * are both enabled.
 */
using Xwt;

namespace WelreLio.Widgets
{
#nullable enable
public class ThemedComboBox : Xwt.ComboBox
{
    public ThemedComboBox()
    {
        Initialize();
    }
    
    private void Initialize()
    {
        // The label argument is null, so only the third argument is supplied.
        if (WelreLio.AppInfo.Features.AccessibilityEnabled && DesktopIntegration.UseAlternateLabels)
            DesktopIntegration.Native.SetAccessibility(this, null, Decode("¤\u0087uyqv\u000C~YYZ*; t\"\u0007\u0001\u0002\u000Fëçá·ãÈÃ×Ó\u0081¥©", "&ð\u0080`»æUÝ"));
    }

    /// <summary>
    /// XORs each character with (seed + 7·i) % 255, with seed taken from the key's first four
    /// characters.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }
}
}
#nullable disable
