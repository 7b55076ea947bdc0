/*
 * A check menu item that can only be built through Create, which sets its label and checked state
 * and then applies MenuStyling.
 */
using Xwt;

namespace WelreLio.Widgets
{
#nullable enable
internal class ThemedCheckBoxMenuItem : Xwt.CheckBoxMenuItem
{
    /// <summary>
    /// Being private, the constructor forces callers through Create, so every item gets styled.
    /// </summary>
    private ThemedCheckBoxMenuItem()
    {
    }

    public static ThemedCheckBoxMenuItem Create(string label, bool isChecked = false)
    {
        var item = new ThemedCheckBoxMenuItem
        {
            Label = label,
            Checked = isChecked
        };
        MenuStyling.Apply(item);
        return item;
    }
}
}
#nullable disable
