/*
 * A menu whose two Popup overloads first show the menu through the base class and then apply menu
 * accessibility text.
 */
using Xwt;

namespace WelreLio.Widgets
{
#nullable enable
internal class ThemedMenu : Xwt.Menu
{
    public override void Popup(Widget parent)
    {
        base.Popup(parent);
        // Accessibility is applied after the base Popup call, once the menu has been shown.
        DesktopIntegration.Native.SetMenuAccessibility(this, DesktopIntegration.UseAlternateLabels ? Decode("", "u2ÓEqÊ") : Decode("\u0002<;\u000B\u001E<\u0017\u001BãÎûõÖÌÈÃó\u00A0¢¦", "gg\u0089õ½"));
    }

    public override void Popup(Widget parent, double x, double y)
    {
        // Shifts the popup down 4 units when solid control backgrounds are on; otherwise the given
        // position is used unchanged.
        base.Popup(parent, x, y + (WelreLio.AppInfo.Features.UseSolidControlBackgrounds ? 4 : 0));
        DesktopIntegration.Native.SetMenuAccessibility(this, DesktopIntegration.UseAlternateLabels ? Decode("", "") : Decode("", ""));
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
