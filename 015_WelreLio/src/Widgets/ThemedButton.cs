/*
 * A button that applies accessibility settings from every constructor and exposes PerformClick to
 * trigger its click handling from code.
 */
using System;
using Xwt;

namespace WelreLio.Widgets
{
#nullable enable
public class ThemedButton : Xwt.Button
{
    public ThemedButton()
    {
        Initialize();
    }
    
    public ThemedButton(string label) : base(label)
    {
        Initialize();
    }
    
    public ThemedButton(Xwt.Drawing.Image image) : base(image)
    {
        Initialize();
    }
    
    private void Initialize()
    {
        // UseAlternateLabels picks one of two built-in labels; null is passed as the third
        // argument.
        if (WelreLio.AppInfo.Features.AccessibilityEnabled)
            DesktopIntegration.Native.SetAccessibility(this, DesktopIntegration.UseAlternateLabels ? Decode(">àúäÛòÀÎðÌ´³¡»", "DÜL\r\u0098Ùt\u0099") : Decode("", "c@t¾)+Üò~å"), null);
    }
    
    public void PerformClick()
    {
        // Calls OnClicked directly with empty event args, so Clicked subscribers run without any
        // user input.
        OnClicked(EventArgs.Empty); 
    }

    /// <summary>
    /// XORs each character with (seed + 7·i) % 255, where seed is the sum of the key's first four
    /// characters; with seed 100, index 2 uses mask 114. Applying it twice with the same key gives
    /// back the input. The key needs at least four characters.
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
