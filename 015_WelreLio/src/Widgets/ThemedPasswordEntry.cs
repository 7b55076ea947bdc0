/*
 * A password entry that takes the theme background and text colours and can register an
 * accessibility description at construction.
 */
using Xwt;

namespace WelreLio.Widgets
{
#nullable enable
public class ThemedPasswordEntry : Xwt.PasswordEntry
{
	public ThemedPasswordEntry()
	{
		BackgroundColor = ThemeColors.ControlBackground;
		this.TextColor = ThemeColors.Text;
		// Both accessibility and alternate labels must be enabled; the label argument is null.
		if (WelreLio.AppInfo.Features.AccessibilityEnabled && DesktopIntegration.UseAlternateLabels)
			DesktopIntegration.Native.SetAccessibility(this, null, Decode("ùÜù´ù¼v¼UpFBEMJÄq-m(", "÷ÓEý{ñ\u00A0Ô"));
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
