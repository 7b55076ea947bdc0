/*
 * Plain mutable holder for how a pane is shown: id, fill and border colors, visibility, width,
 * height and title. The parameterless constructor sets defaults and the other copies the arguments
 * into the fields.
 */
namespace WelreLio.Data;

public class PaneLayout {
    public string Id;
    public ColorSetting Color;
    public bool IsVisible;
    public float Width;
    public float Height;
    public ColorSetting BorderColor;
    public string Title;
    public PaneLayout() {
        Id = "";
        Color = null;
        IsVisible = false;
        // A new pane starts hidden at 70 wide by 650 high, with no colors and an empty Id.
        Width = 70f;
        Height = 650f;
        BorderColor = null;
        Title = Decode("QuEEYDVed\u00064\u0008\u001C\n\u0012]×ÿóíÅÔ\u0087", "\u00167Nx^Á¡YP\u009Fè");
    }
    /// <summary>
    /// Same XOR scheme as the other Decode copies; the key needs at least four characters.
    /// </summary>
    private static string Decode(string text, string key) { char e = (char)(key[0] + key[1] + key[2] + key[3]); char[] s = text.ToCharArray(); for (int t = 0; t < s.Length; t++) { s[t] = (char)(s[t] ^ (e + t * 7) % 255); } return new string(s); }
    public PaneLayout(string id, ColorSetting color, bool isVisible, float width, float height, LayoutAlignment alignment, ColorSetting borderColor, string title) {
        Id = id;
        Color = color;
        IsVisible = isVisible;
        Width = width;
        Height = height;
        BorderColor = borderColor;
        Title = title;
    }
}
