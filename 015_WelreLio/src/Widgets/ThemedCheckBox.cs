/*
 * A check box that can get a solid background and an accessibility label at construction,
 * depending on feature flags, and always takes the theme text colour.
 */
using Xwt;

namespace WelreLio.Widgets
{
#nullable enable
public class ThemedCheckBox : CheckBox
{
    public ThemedCheckBox()
    {
        Initialize();
    }
    
    public ThemedCheckBox(string label) : base(label)
    {
        Initialize();
    }
    
    private void Initialize()
    {
        if (WelreLio.AppInfo.Features.UseSolidControlBackgrounds) 
            BackgroundColor = ThemeColors.ControlBackground;
        // UseAlternateLabels picks one of two built-in labels; null is passed as the third
        // argument.
        if (WelreLio.AppInfo.Features.AccessibilityEnabled)
            DesktopIntegration.Native.SetAccessibility(this, DesktopIntegration.UseAlternateLabels ? Decode("óôQ", "\u00A0ØíA\u0001A/") : Decode("2ìëûîìÇËÓþ¬®±²¢\u0088\u0096", "¿§x¹"), null);
        // The text colour is set last and regardless of the flags.
        this.TextColor = ThemeColors.Text;
    }

    /// <summary>
    /// Same per-character XOR as the other themed widgets, seeded by the sum of the key's first
    /// four characters.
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
