/*
 * A list box that registers an accessibility description when accessibility and alternate labels
 * are both enabled.
 */
using Xwt;

namespace WelreLio.Widgets
{
#nullable enable
public class ThemedListBox : Xwt.ListBox
{
    public ThemedListBox()
    {
        Initialize();
    }
    
    private void Initialize()
    {
        // Null goes as the label argument, so only the third argument is supplied.
        if (WelreLio.AppInfo.Features.AccessibilityEnabled && DesktopIntegration.UseAlternateLabels)
            DesktopIntegration.Native.SetAccessibility(this, null, Decode("óÞÝÁÙ®ä\u0086±±\u0082\u0082\u0083\u0088-I~vkTBXHl\u00059$*'\u0003\u000B", "¾\u000EõÝ¯"));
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
