/*
 * Raises events for GUI subscribers and holds no logic beyond choosing what to raise. The two
 * overloads at the top and the enum-driven method at the end raise the same event with two strings
 * and a list of options. Another method raises a second event and returns a value that handlers
 * write back into the shared argument object. A Guid set counts active callers, so the boolean
 * event fires only when the first one starts and when the last one stops.
 */
namespace WelreLio._xx__xx___xxxx_x___x____;

/// <summary>
/// Event handler for the GUI, with events like the new selected Item, messages, prompts and busy state.
/// </summary>
public class GuiEvents
{
    /// <summary>
    /// Its count going from zero to non-zero and back decides when the boolean event fires; being a
    /// HashSet, a repeated Add of the same id leaves the count unchanged.
    /// </summary>
    private readonly HashSet<Guid> _activeIds = new();

    public event EventHandler<_x_xx__xxxx_xx_x___x__xx> _x_x__xxxx__x_x___x___x_;

    public event EventHandler<___x__x__xx_x__xxxx__x_x> ___x_xxx_x__x__xxx_xxx_x;

    public event EventHandler<___x__x__xx_x__xxxx__x_x> ___xx_x_x_____xxxx_xx___;

    public event EventHandler<bool> _x_x_xxxx_x_x____x______;

    public bool _x_x_x_xx__xxx_x__xx__x_ { get; set; }

    /// <summary>
    /// Raises the event with a one-element option array whose text is returned by GetText. The
    /// enum-driven method below resolves to this overload, because a non-params match is preferred
    /// over the expanded params form.
    /// </summary>
    public void _x_xx_xxx__x__x_xxxxxxxx(string ___x____x______x_xx, string _xx_xx_x_xxx____xxx_x_x_)
    {
        ___x_xxx_x__x__xxx_xxx_x?.Invoke(this, new ___x__x__xx_x__xxxx__x_x(___x____x______x_xx, _xx_xx_x_xxx____xxx_x_x_, new[] { _xxx_xxxx_x____xx_x____.GetText(Decode("ÄøàïÍÇ\u009Eøõ", ""), 0, false) }));
    }

    public void _x_xx_xxx__x__x_xxxxxxxx(string ___x____x______x_xx, string _xx_xx_x_xxx____xxx_x_x_, params string[] _xx_x_xxx__xx_x_x_____x)
    {
        ___x_xxx_x__x__xxx_xxx_x?.Invoke(this, new ___x__x__xx_x__xxxx__x_x(___x____x______x_xx, _xx_xx_x_xxx____xxx_x_x_, _xx_x_xxx__xx_x_x_____x));
    }

    /// <summary>
    /// Handlers run synchronously inside Invoke, so the property read afterwards holds whatever a
    /// handler assigned; with no subscriber it holds what the argument constructor left there.
    /// </summary>
    public string __xxx_xx_x___x_xx__xx(string __x____xx_xxx_x____xx, string ___x___x_xxx_xxx_xxx_x__, params string[] _x_xx_____xxxxxxx__x_x_x)
    {
        var e = new ___x__x__xx_x__xxxx__x_x(__x____xx_xxx_x____xx, ___x___x_xxx_xxx_xxx_x__, _x_xx_____xxxxxxx__x_x_x);
        ___xx_x_x_____xxxx_xx___?.Invoke(this, e);

        return e.__xx__x__x__x_x_x_xx__x_;
    }

    /// <summary>
    /// Example: start A fires true, start B fires nothing, a second start A changes nothing, stop A
    /// fires nothing, stop B fires false. Stopping an id that was never started leaves the count
    /// unchanged, so no event fires.
    /// </summary>
    public void ___xx_xx__x_______x___x(Guid __xxx_x_x_x__xxx_xxx__, bool _xxxxxxxx_x_x_xxx_x_x_x_)
    {
        if (_xxxxxxxx_x_x_xxx_x_x_x_)
        {
            var count = _activeIds.Count;
            _activeIds.Add(__xxx_x_x_x__xxx_xxx__);
            var countAfter = _activeIds.Count;
            if (count == 0 && countAfter > 0)
            {
                _x_x_xxxx_x_x____x______?.Invoke(this, true);
            }
        }
        else if (!_xxxxxxxx_x_x_xxx_x_x_x_)
        {
            var count = _activeIds.Count;
            if (_activeIds.Contains(__xxx_x_x_x__xxx_xxx__))
            {
                _activeIds.Remove(__xxx_x_x_x__xxx_xxx__);
            }

            var countAfter = _activeIds.Count;
            // Requiring a change in count keeps a stop for an unknown id from firing false again
            // while nothing is active.
            if (countAfter != count && countAfter == 0)
            {
                _x_x_xxxx_x_x____x______?.Invoke(this, false);
            }
        }
    }

    /// <summary>
    /// Sums key[0] through key[3] into one char c, then XORs each character at index i with (c +
    /// 7i) % 255, since the modulo binds before the XOR. For c = 100 the masks run 100, 107, 114,
    /// and so on, and at i = 40 the mask is 380 % 255 = 125.
    /// </summary>
    private static string Decode(string value, string key)
    {
        var c = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = value.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (c + i * 7) % 255);
        }

        return new string(chars);
    }

    public void ____xxx__x_x____x_x_xxxx(_x_xx__xxxx_xx_x___x__xx ____________xxxx_x_x_x__)
    {
        _x_x__xxxx__x_x___x___x_?.Invoke(this, ____________xxxx_x_x_x__);
    }

    /// <summary>
    /// Maps each named enum value to a string passed through GetText and shows it under a heading
    /// also taken from GetText. Only the desktop-move case appends a second text. Any other value
    /// throws an Exception whose message ends with that value.
    /// </summary>
    public void _x_x__xxxxx____x___x___x(__xxx_xx__x_x__xxxx__x_x._x_xx___x_xxxx___x__x__x ___x_xxxxxxxx_x___x_x___)
    {
        // When this property is true, the value is thrown inside a ___xx_x_x__xx___x_____x instead
        // of being shown, and no event is raised.
        if (_x_x_x_xx__xxx_x__xx__x_)
            throw new ___xx_x_x__xx___x_____x(___x_xxxxxxxx_x___x_x___);

        string result;
        // Stays null in every case but one; concatenating null adds nothing, so the other messages
        // end with the GetText result.
        string extraMessage = null;

        switch (___x_xxxxxxxx_x___x_x___)
        {
            default:
                throw new Exception(Decode("ôÆÊÎÍ¡¨¦¼\u0084Ç\u0098\u0094\u0090qn2pN\u0007}]S4\u001A#7\n\u0016\n\u0006\u001AæìÞøêÌÏÖ\u0080á", "") + ___x_xxxxxxxx_x___x_x___);
            case __xxx_xx__x_x__xxxx__x_x._x_xx___x_xxxx___x__x__x.FileAttachments:
                result = Decode("sN&/\u0014<6\u0012\u0004\u001B\u0015¬ÏùûûäØÇÛ¢\u00A0¢³³\u0090\u0098¶\u0090rimzx@", "²\ni\u000FOÕÁ\u001D¾?");
                break;
            case __xxx_xx__x_x__xxxx__x_x._x_xx___x_xxxx___x__x__x.MultipleAttachments:
                result = Decode("\u009E\u00AD\u0083\u0088±\u009Fj~xwq\u0008`AW6  ;;$\u0018\u0007\u001BâàâóóÐØû×\u0090µ¡", "åRGY÷>\u0006/s/0*@º");
                break;
            case __xxx_xx__x_x__xxxx__x_x._x_xx___x_xxxx___x__x__x.TypesAndTags:
                result = Decode("|3-*\u00139\r\u001F\u001B\u0016î©ÚììÆÙðÖÛ\u0092¬³¨«\u0087\u00A0\u0085\u0091", "TØ5×@ì");
                break;
            case __xxx_xx__x_x__xxxx__x_x._x_xx___x_xxxx___x__x__x.FileAttachmentsMovedToDesktop:
                result = Decode("wJZ#\u000802\u0016\0\u001F\u0019PÃåÿÿàÜÛ×Þ¬¦··\u0094\u0094ª\u009C\u008Fei~|D", "°pÛ4VÆ");
                extraMessage = Decode("°", "ð%<>\u0088¬A)²") + _xxx_xxxx_x____xx_x____.GetText(Decode("ßÒÂËðØª¾¸·±È¬\u0090\u009FfnXlzK^yT4,4\u00031!\t\0\u0011õçÿ", " \u00ADVu¶ñ,§sn]`ä\u001EÔæ"), 0, false);
                break;
        }

        _x_xx_xxx__x__x_xxxxxxxx(_xxx_xxxx_x____xx_x____.GetText(Decode("ÞíÃÈñß«½¹¸°Ë¹\u0083\u009DphtrJJ|AU", "Sô¢\u00AD\u0019ºÌÎ¦"), 0, false), _xxx_xxxx_x____xx_x____.GetText(result, 0, false) + extraMessage);
    }
}
