/*
 * A scroll view that registers an accessibility description when accessibility and alternate
 * labels are both enabled.
 */
using Xwt;

namespace WelreLio.Widgets
{
#nullable enable
public class ThemedScrollView : Xwt.ScrollView
{
    public ThemedScrollView()
    {
        Initialize();
    }
    
    void Initialize()
    {
        // The label argument is null, so only the third argument is supplied.
        if (WelreLio.AppInfo.Features.AccessibilityEnabled && DesktopIntegration.UseAlternateLabels)
            DesktopIntegration.Native.SetAccessibility(this, null, Decode("ÁàÓÓËØ\u0092\u0094£¿¼°\u0091\u009EÚ¸ldejpJ^\u001Ah!;?;23\u0005\u0016\räú", "rýáÃÌÁ@¾trs\rWjk;dZ"));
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
