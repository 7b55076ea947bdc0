using System;
using Xwt;

// ReSharper disable once CheckNamespace
namespace WelreLio.____x_xxx__xxx___x_x_;

/// <summary>
/// Viewer filter window with a toggle for a single filter.
/// </summary>
public class FilterToggleWindow : _x_x___xxx____xxx_xxxx__
{
    /// <summary>
    /// Checkbox component for toggle state of the filter.
    /// </summary>
    private CheckBox _includeCheckBox;
    /// <summary>
    /// Id of the filter being edited.
    /// </summary>
    private Guid _filterId;
    /// <summary>
    /// Current filter text.
    /// </summary>
    private String _filterText;

    /// <summary>
    /// Initialize component with filter `id` and string `text`.
    /// </summary>
    public FilterToggleWindow(Guid id, string text)
    {
        _filterId = id;
        _filterText = text;

        InitializeComponents();
    }

    /// <inheritdoc />
    protected override void OnClosed()
    {
        base.OnClosed();

        // Copy the include status to the static cache
        if (result == OkButton.Label && _includeCheckBox.State == CheckBoxState.On)
        {
            var includes = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxxx___xxxx__x_x__x_x_;
            includes.Add(_filterId);
            ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxxx___xxxx__x_x__x_x_ = includes;
        }
    }

    /// <summary>
    /// Just rendering components in window content.
    /// </summary>
    private void InitializeComponents()
    {
        Title = _xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeText("äÕÄÍ¤«¶ô¯\u008D\u0098\u00A0\u0098w\u007FzuOzJUR)&77\u0004\u0002\n", "c\u0012IêT\u000FÑ"), 0, false);
        Width = 350;
        SetButtons(_xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeText("\u0005;!(\u000C\u0004_74", "\u001ENÆ\u0014ìl"), 0, false), new string[] { _xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeText("", "&\u0080T\u009F"), 0, false) });

        var layout = new VBox();
        Content = layout;

        var tagid = new _x____xxx__x_x__x__x_xx(_xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeText("ùÞ±º±°»Ë¢\u0096\u008DTlbdwJBa_\"'\";8\n\u000F\u0017\u001D", "ô¿K´#\u008BC~è\u0016\u009D@u5"), 1, new string[] { _filterText }))
        {
            MarginBottom = 10,
            WidthRequest = 400,
            Wrap = WrapMode.Word
        };

        _includeCheckBox = new __x__x_x_____xx____x___(_xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeText("{X783>\u0005I \u0010\u000BÕïãëöÉÃýÜ¬¦¢²\u008A\u008D\u0085\u0080¸phyy", ""), 0, false))
        {
            MarginLeft = 20
        };
        layout.PackStart(tagid);
        layout.PackStart(_includeCheckBox);
    }

    private static String DecodeText(String text, String key)
    {
        Char kf0 = (Char)(key[0] + key[1] + key[2] + key[3]);
        Char[] the_chars = text.ToCharArray();
        for (Int32 i = 0; i < the_chars.Length; i++)
        {
            the_chars[i] = (Char)(the_chars[i] ^ ((kf0 + i * 7) % 255));
        }
        return new String(the_chars);
    }
}
