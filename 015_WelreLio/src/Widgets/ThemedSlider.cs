/*
 * A horizontal slider that registers an accessibility description when accessibility and alternate
 * labels are both enabled.
 */
using Xwt;

namespace WelreLio.Widgets
{
#nullable enable
public class ThemedSlider : Xwt.HSlider
{
    public ThemedSlider()
    {
        Initialize();
    }
    
    private void Initialize()
    {
        // Null goes as the label argument, so only the third argument is supplied.
        if (WelreLio.AppInfo.Features.AccessibilityEnabled && DesktopIntegration.UseAlternateLabels)
            DesktopIntegration.Native.SetAccessibility(this, null, Decode("×òáíÅÊ\u0080âÕ\u00AD®¾¯¬È®\u009B\u0095wx~tl\u0008~XR&,\"",
			"úßäÔàÙ­¯º©ËaPWU`Ò¨¦z|$ **"));
    }

    /// <summary>
    /// XORs each character with (seed + 7·i) % 255; only the key's first four characters form the
    /// seed.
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
