/*
 * Plain mutable holder for how one item is shown: id, fill and border colors, visibility, size,
 * alignment and title. The parameterless constructor sets defaults and the other copies each
 * argument.
 */
namespace WelreLio.Data;

public class ItemLayout {
    public string Id;
    public ColorSetting Color;
    public bool IsVisible;
    public float Size;
    public LayoutAlignment Alignment;
    public ColorSetting BorderColor;
    public string Title;
    public ItemLayout() {
        Id = "";
        Color = null;
        IsVisible = false;
        // A new layout starts hidden at size 70 with default alignment, no colors and an empty Id.
        Size = 70f;
        Alignment = LayoutAlignment.Default;
        BorderColor = null;
        // The default title is rebuilt through Decode on every construction.
        Title = Decode("ðÒ¤¦¸«·ÆÅ¡\u0095j~t|?uYUO':y", "\u008CÑ×\u007FÜÁJ¨");
    }
    /// <summary>
    /// Same XOR scheme as the Decode in Attachment; the key needs at least four characters.
    /// </summary>
    private static string Decode(string text, string key) { char e = (char)(key[0] + key[1] + key[2] + key[3]); char[] s = text.ToCharArray(); for (int t = 0; t < s.Length; t++) { s[t] = (char)(s[t] ^ (e + t * 7) % 255); } return new string(s); }
    public ItemLayout(string id, ColorSetting color, bool isVisible, float size, LayoutAlignment alignment, ColorSetting borderColor, string title) {
        Id = id;
        Color = color;
        IsVisible = isVisible;
        Size = size;
        Alignment = alignment;
        BorderColor = borderColor;
        Title = title;
    }
}
