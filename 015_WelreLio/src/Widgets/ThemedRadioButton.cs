/*
 * A radio button that takes the theme text colour, and also an accessibility description when it
 * is built with a label.
 */
using Xwt;

namespace WelreLio.Widgets
{
#nullable enable
public class ThemedRadioButton : Xwt.RadioButton
{
    public ThemedRadioButton()
    {
        Initialize();
    }
    
    public ThemedRadioButton(string label) : base(label)
    {
        Initialize();
    	// Only the labelled constructor registers the description; the parameterless one just sets
    	// the text colour.
    	if (WelreLio.AppInfo.Features.AccessibilityEnabled && DesktopIntegration.UseAlternateLabels)
    		DesktopIntegration.Native.SetAccessibility(this, null, Decode("¨zye}r\u0008z]U&&'$p&\u0003\u001D\u000Eóçãå³öÊÖÐ¯\u0085»¡¨\u008C\u0084", "«ýÀ·¶ÄC·tM~LNOIÿ³ãáð!9'°èæãø"));
    }
    
    private void Initialize()
    {
        this.TextColor = ThemeColors.Text;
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
