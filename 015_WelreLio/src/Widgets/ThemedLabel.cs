/*
 * A label whose text colour is set to the theme text colour in both constructors.
 */
using Xwt;

namespace WelreLio.Widgets
{
#nullable enable
public class ThemedLabel : Xwt.Label
{
    public ThemedLabel()
    {
        Initialize();
    }
    
    public ThemedLabel(string text) : base(text)
    {
        Initialize();
    }
    
    private void Initialize()
    {
        this.TextColor = ThemeColors.Text;
    }
}
}
#nullable disable
