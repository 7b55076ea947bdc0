/*
 * Runs the date, type and tag filter popups of a VBox panel and the panel's reset. Each button
 * handler returns early while its existing popup reports its flag as true. Otherwise it builds a
 * new popup from the current filter state, subscribes to the popup's events and shows it at the
 * button's bounds on the button's screen. The event callbacks change the shared id lists or date
 * fields, rebuild the matching button label, set the boolean __xxxxxxx____xxx____x__x and call
 * ____x___xx__x_xx_xxxxxx_ with null arguments. The type and tag labels are fitted to the button
 * by character count or by measured preferred width, and the reset handler clears everything
 * before the same call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;

public partial class __x_xxxxx_x____x_xx_xxx_ : VBox
{
    /// <summary>
    /// Opens the date-range popup. A popup whose flag is true blocks a second one, so repeated
    /// clicks do not stack popups; otherwise a new popup is built from the date button and the
    /// current start, end and date-type values.
    /// </summary>
    private void ___x___x_xxx_xx_x_xxx_x(object sender,
        EventArgs e)
    {
        if (__x_xxxxxx_xx_x_x_xx_x is { _xxx___x___x__xxx__xx___: true })
        {
            return;
        }

        __x_xxxxxx_xx_x_x_xx_x = new __x_xxxxx_x____x_xx_xxx_.__xxxxxxxxx__xxxx___xxx_(this,
            _______x_xx___xx_x_x_, ___xxx__xx_x__xx__xx_xx, ___x_xxx__x____x_xx_x_xx,
            _x__xx_x__xx_x_xxx______);
        __x_xxxxxx_xx_x_x_xx_x._x_xxxxxx_xx_x_xx__x +=
            (start, end, dateType) =>
            {
                // The start is truncated to midnight, so the range begins with the whole chosen
                // day.
                ___xxx__xx_x__xx__xx_xx = start.Date;
                // An end that is exactly midnight is kept; any later time of day rounds up to the
                // next midnight, e.g. an end at 14:30 becomes 00:00 of the following day, so the
                // last chosen day is fully covered.
                ___x_xxx__x____x_xx_x_xx = end.Date == end
                    ? end
                    : (end + TimeSpan.FromDays(1)).Date;
                _x__xx_x__xx_x_xxx______ = dateType;
                // The label is rebuilt before the flag is set and the change is passed on, so the
                // button shows the new range by then.
                _xxx__x_x_xx_xx__xx_x_x_();
                __xxxxxxx____xxx____x__x = true;
                ____x___xx__x_xx_xxxxxx_(null, null);
            };
        // The helper gives the date button's bounds; the cast to Widget reaches ParentWindow,
        // whose screen is handed to the popup along with those bounds.
        var buttonBounds = ___x___xxxx___xxxxx_x_xx.___x_x_x_x___xx_xx_x_(_______x_xx___xx_x_x_);
        __x_xxxxxx_xx_x_x_xx_x.__x__x____x_xx__x_xxx_x(buttonBounds,
            ((Widget)_______x_xx___xx_x_x_).ParentWindow.Screen);
    }

    private void
        _xxx__x_x_xx_xx__xx_x_x_()
    {
        // Both ends at DateTime.MinValue is the state the reset handler writes, meaning no range
        // is set, so the button shows the default text from GetText instead of dates.
        if (___xxx__xx_x__xx__xx_xx.Equals(DateTime.MinValue)
            && ___x_xxx__x____x_xx_x_xx.Equals(DateTime.MinValue))
        {
            _______x_xx___xx_x_x_.Label =
                ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(
                    _x__xxx_xx_x__x_xxx_x___("Ñïá÷íÒ\u0083õ×®", "ÊF1AhYîÜ¾\u000Fý"));
            return;
        }

        // If the date type matches none of the three cases, the prefix stays empty and the label
        // holds only the two dates.
        var label = "";
        switch (_x__xx_x__xx_x_xxx______)
        {
            case ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__x_____xx_xxxx_xxxx__.
                Created:
                label =
                    ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(
                        _x__xxx_xx_x__x_xxx_x___("BrnJ^G\u0014\u000C'+?;\r\u000E\u0016", "\u000B|°×£\u0017u\u001F{<")) +
                    _x__xxx_xx_x__x_xxx_x___("\u0011\u0012", "");
                break;
            case ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__x_____xx_xxxx_xxxx__.
                Modified:
                label =
                    ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(
                        _x__xxx_xx_x__x_xxx_x___("", "Î\u001BI\u0011ðC¦\"")) +
                    _x__xxx_xx_x__x_xxx_x___("o|", "(Zaq¸?¾:");
                break;
            case ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__x_____xx_xxxx_xxxx__.
                Visited:
                label =
                    ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(
                        _x__xxx_xx_x__x_xxx_x___("", "\u000CÜKa«¦·K\u0095z¹ì")) +
                    _x__xxx_xx_x__x_xxx_x___("\u0082\u009F", "3pÃQ\u0094\u001A\u00AD}Bp");
                break;
        }

        // ToShortDateString formats with the current culture. The end shown is the stored, rounded
        // value, so a range ending mid-day displays the following day.
        _______x_xx___xx_x_x_.Label = label + ___xxx__xx_x__xx__xx_xx.ToShortDateString() +
                                      _x__xxx_xx_x__x_xxx_x___("©½·", "\u00A0o_\u001A7") +
                                      ___x_xxx__x____x_xx_x_xx.ToShortDateString();
    }

    /// <summary>
    /// Opens the type popup for the current id list, with the same early return as the date popup.
    /// </summary>
    private void __x___x___xxxx__x__xxx__(object sender,
        EventArgs e)
    {
        if (___xx_xx_xx_x__x__x__x is { _xxx___x___x__xxx__xx___: true })
        {
            return;
        }

        ___xx_xx_xx_x__x__x__x = new __x_xxxxx_x____x_xx_xxx_.___x_____x_xx_xxxx__x_(this,
            _x__xx______xx____xx_xx);
        ___xx_xx_xx_x__x__x__x.Shown += (shownSender, shownArgs) =>
        {
            // When the popup is shown, the list keeps only the constant id ______xxx_xx_xx___x___
            // and ids whose Thought lookup is non-null. An id that the label builder would resolve
            // only through the link lookup is dropped here. The label is then rebuilt from the
            // pruned list.
            _x__xx______xx____xx_xx = _x__xx______xx____xx_xx.Where(typeId =>
                typeId ==
                ____xx__x__x__x__x.___x____x_xxxxxx___xx__x.______xxx_xx_xx___x___ ||
                ((_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)___x_x__x_x________x)
                .___xx__x_xx___xxx___x_x_(typeId).Thought is
                    not null).ToList();
            _x_x____x_xx___xxx____x();
        };
        ___xx_xx_xx_x__x__x__x._xx__x__x___xxxx___x___x +=
            (typeId, thoughtType, selected) =>
            {
                // Selecting adds the id without checking whether it is already present;
                // deselecting uses List.Remove, which removes only the first occurrence.
                if (selected)
                {
                    _x__xx______xx____xx_xx.Add(typeId);
                }
                else
                {
                    _x__xx______xx____xx_xx.Remove(typeId);
                }

                // For a given type, any of its children's ids found in the list are removed,
                // whether the type itself was selected or deselected.
                if (thoughtType != null)
                {
                    foreach (var child in thoughtType._____xxx_xxx_xx_xxxx__xx)
                    {
                        if (_x__xx______xx____xx_xx.Contains(
                                ((____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_xx__xxx____xxx__x)child
                                    ._x_xxxxxxx_xxx_x___xx__).Id))
                        {
                            _x__xx______xx____xx_xx.Remove(
                                ((____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_xx__xxx____xxx__x)child
                                    ._x_xxxxxxx_xxx_x___xx__).Id);
                        }
                    }
                }

                _x_x____x_xx___xxx____x();
                __xxxxxxx____xxx____x__x = true;
                ____x___xx__x_xx_xxxxxx_(null, null);
            };
        ___xx_xx_xx_x__x__x__x.____x_xx__x__x_xx__xx_ +=
            (linkType, selected) =>
            {
                // Link-type callbacks ignore the selected argument and toggle membership: an id
                // already present is removed, an absent one is added.
                var linkTypeId =
                    ((____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_xx__xxx____xxx__x)linkType
                        ._x_xxxxxxx_xxx_x___xx__).Id;

                if (_x__xx______xx____xx_xx.Contains(linkTypeId))
                {
                    _x__xx______xx____xx_xx.Remove(linkTypeId);
                }
                else
                {
                    _x__xx______xx____xx_xx.Add(linkTypeId);
                }

                _x_x____x_xx___xxx____x();
                __xxxxxxx____xxx____x__x = true;
                ____x___xx__x_xx_xxxxxx_(null, null);
            };
        var buttonBounds = ___x___xxxx___xxxxx_x_xx.___x_x_x_x___xx_xx_x_(_xxx__xx_x____x____xxx_);
        ___xx_xx_xx_x__x__x__x.__x__x____x_xx__x_xxx_x(buttonBounds,
            ((Widget)_xxx__xx_x____x____xxx_).ParentWindow.Screen);
    }

    /// <summary>
    /// Builds the type button label from the id list; an empty list gives the default text from
    /// GetText.
    /// </summary>
    private void _x_x____x_xx___xxx____x()
    {
        if (_x__xx______xx____xx_xx.Count == 0)
        {
            _xxx__xx_x____x____xxx_.Label =
                ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(
                    _x__xxx_xx_x__x_xxx_x___("", "Ø°Æ\u000Bé\rìB"));
            return;
        }

        ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.IAttachmentSource source;
        string text = "";
        foreach (var typeId in _x__xx______xx____xx_xx)
        {
            // Each id is first resolved as a Thought; if that is null, the second lookup is called
            // with true and its Link is used. Both share IAttachmentSource, and when both are null
            // a fallback text stands in for the name.
            source = ((_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)___x_x__x_x________x)
                .___xx__x_xx___xxx___x_x_(typeId).Thought;
            if (source == null)
            {
                source = ((_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)___x_x__x_x________x)
                    .______x___xx______xx_xx(typeId, true).Link;
            }

            string name;
            if (source == null)
            {
                name = ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(
                    _x__xxx_xx_x__x_xxx_x___("òÔ¥§½¾Î³\u0086\u009A\u0089ccfIRH^PN7#4+q3\u0003\0\u0002òìô", ""));
            }
            else
            {
                name = source.____xxxx____xx___x_xxx_x;
            }

            // The first name is always taken. Later names are joined with a separator only while
            // the character count is below the button's Size.Width minus 3. The first name that
            // fails this check gets a trailing marker instead and ends the loop; e.g. with Width
            // 40, a 38-character text receives the marker.
            if (string.IsNullOrEmpty(text))
            {
                text = text + name;
            }
            else if (text.Length < _xxx__xx_x____x____xxx_.Size.Width - 3d)
            {
                text = text + _x__xxx_xx_x__x_xxx_x___("\u0089\u008C", "¢bì³®@\u001F°Ë") + name;
            }
            else
            {
                text = text + _x__xxx_xx_x__x_xxx_x___("°\u008B\u0082", "þk©\u008AI)õ");
                break;
            }
        }

        // A text still longer than Width is cut to Width minus 3 characters, with the fractional
        // part of Width dropped by the int cast, and given a suffix. With Width 40 and 55
        // characters, 37 characters are kept.
        if (text.Length <= _xxx__xx_x____x____xxx_.Size.Width)
        {
            _xxx__xx_x____x____xxx_.Label = text;
            return;
        }

        text = text.Remove((int)_xxx__xx_x____x____xxx_.Size.Width - 3);
        _xxx__xx_x____x____xxx_.Label = text + _x__xxx_xx_x__x_xxx_x___("Ò*%", "7u\u0081Î\u0004\u0090xpÔ;#ðê");
    }

    /// <summary>
    /// Opens the tag popup for the two tag-id lists, with the same early return as the other
    /// popups.
    /// </summary>
    private void __xx___xxx_x__x_xxx__x_x(object sender,
        EventArgs e)
    {
        if (__xx_xx___xx_____xxx__x is { _xxx___x___x__xxx__xx___: true })
        {
            return;
        }

        __xx_xx___xx_____xxx__x = new __x_xxxxx_x____x_xx_xxx_.___x___x__x_x__xxx___(this,
            ___x_x_x_xxx__xxxx_xx_, _x_xxx_xx__xx__xx_x_x___);
        __xx_xx___xx_____xxx__x.Shown += (shownSender, shownArgs) =>
        {
            // Both lists are pruned by the same rule on Shown, keeping the constant id
            // _xx_x_x_x__x____xx_x_xxx and ids whose Thought lookup is non-null.
            ___x_x_x_xxx__xxxx_xx_ = ___x_x_x_xxx__xxxx_xx_.Where(tagId =>
                tagId ==
                ____xx__x__x__x__x.___x____x_xxxxxx___xx__x._xx_x_x_x__x____xx_x_xxx ||
                ((_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)___x_x__x_x________x)
                .___xx__x_xx___xxx___x_x_(tagId).Thought is
                    not null).ToList();
            _x_xxx_xx__xx__xx_x_x___ = _x_xxx_xx__xx__xx_x_x___.Where(tagId =>
                tagId ==
                ____xx__x__x__x__x.___x____x_xxxxxx___xx__x._xx_x_x_x__x____xx_x_xxx ||
                ((_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)___x_x__x_x________x)
                .___xx__x_xx___xxx___x_x_(tagId).Thought is
                    not null).ToList();
            _xxxx_x_xx_x__x_xxxxx__x();
        };
        __xx_xx___xx_____xxx__x.___xx__x__xxxxxx__x_xx_ +=
            (tag, tags, apply) =>
            {
                // A tag without the wrapped object maps to the constant id, so it is stored and
                // pruned like any other id.
                var tagId =
                    tag.__x__xxx__xxx___xx___x__ != null
                        ? ((____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_xx__xxx____xxx__x)
                            tag.__x__xxx__xxx___xx___x__).Id
                        : ____xx__x__x__x__x.___x____x_xxxxxx___xx__x._xx_x_x_x__x____xx_x_xxx;

                // The tag's state moves its id between the lists. The first case puts it in the
                // first list and takes it from the second, the second case does the reverse, and
                // the third removes it from both. Any other state changes neither list.
                switch (tag._x____x__xx_x___x__xxx_)
                {
                    case __x_xxxxx_x____x_xx_xxx_._x___xx__x_x__xxxx____x_
                        .______xx_xx_xx_______xx_._______x_x__x___x____xx_:
                        {
                            ___x_x_x_xxx__xxxx_xx_.Add(tagId);
                            _x_xxx_xx__xx__xx_x_x___.Remove(tagId);
                            break;
                        }
                    case __x_xxxxx_x____x_xx_xxx_._x___xx__x_x__xxxx____x_
                        .______xx_xx_xx_______xx_.__xx___x_x___x__xx_xxx_x:
                        {
                            ___x_x_x_xxx__xxxx_xx_.Remove(tagId);
                            _x_xxx_xx__xx__xx_x_x___.Add(tagId);
                            break;
                        }
                    case __x_xxxxx_x____x_xx_xxx_._x___xx__x_x__xxxx____x_
                        .______xx_xx_xx_______xx_.___xx_________x__xx_x_x_:
                        {
                            ___x_x_x_xxx__xxxx_xx_.Remove(tagId);
                            _x_xxx_xx__xx__xx_x_x___.Remove(tagId);
                            break;
                        }
                }

                // Every other entry in tags with the same id receives the tag's state, so repeated
                // occurrences of one tag in the popup agree.
                foreach (var item in tags)
                {
                    if (item.__x__xxx__xxx___xx___x__ != null &&
                        ((____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_xx__xxx____xxx__x)item.
                            __x__xxx__xxx___xx___x__).Id == tagId)
                    {
                        item.__xx_xxx___xx_x__x_xxx_(tag._x____x__xx_x___x__xxx_);
                    }
                }

                _xxxx_x_xx_x__x_xxxxx__x();
                __xxxxxxx____xxx____x__x = true;
                // The flag is set in every case, but ____x___xx__x_xx_xxxxxx_ runs only when apply
                // is true.
                if (apply)
                {
                    ____x___xx__x_xx_xxxxxx_(null, null);
                }
            };
        var buttonBounds = ___x___xxxx___xxxxx_x_xx.___x_x_x_x___xx_xx_x_(_xx_xxxx_x_x_xx_xxxxxx__);
        __xx_xx___xx_____xxx__x.__x__x____x_xx__x_xxx_x(buttonBounds,
            ((Widget)_xx_xxxx_x_x_xx_xxxxxx__).ParentWindow.Screen);
    }

    /// <summary>
    /// Builds the tag button label by measurement; with both lists empty, it shows the default text
    /// from GetText.
    /// </summary>
    private void _xxxx_x_xx_x__x_xxxxx__x()
    {
        if (___x_x_x_xxx__xxxx_xx_.Count == 0 && _x_xxx_xx__xx__xx_x_x___.Count == 0)
        {
            _xx_xxxx_x_x_xx_xxxxxx__.Label =
                ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(
                    _x__xxx_xx_x__x_xxx_x___(":\n\u0006\u0012öÿ¼ØÌË", "\u0099«Ä^V"));
            return;
        }

        ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___x______x_xx__x__x__ thought;
        var text = "";
        var truncated = false;
        foreach (var tagId in ___x_x_x_xxx__xxxx_xx_)
        {
            thought = ((_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)___x_x__x_x________x)
                .___xx__x_xx___xxx___x_x_(tagId).Thought;
            string name;
            if (thought != null)
            {
                name = thought.____xxxx____xx___x_xxx_x;
            }
            else
            {
                name = ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(
                    _x__xxx_xx_x__x_xxx_x___("", "î\té»®!_,rh"));
            }

            if (string.IsNullOrEmpty(text))
            {
                text = text + name;
            }
            else
            {
                text = text + _x__xxx_xx_x__x_xxx_x___("\u001D\u0018", "aY[\u001B\u0086\u0002") + name;
            }

            // WidthRequest -1 clears any fixed width, so the preferred size reflects the new
            // label. The loop stops at the first name that pushes that width past
            // __xx_x_x_x_xxxxxxxx_x_x_.
            _xx_xxxx_x_x_xx_xxxxxx__.WidthRequest = -1;
            _xx_xxxx_x_x_xx_xxxxxx__.Label = text;
            if (_xx_xxxx_x_x_xx_xxxxxx__.Surface.GetPreferredSize().Width >
                __xx_x_x_x_xxxxxxxx_x_x_)
            {
                truncated = true;
                break;
            }
        }

        // Second-list entries are added only if the first list fit. Each gets a prefix string,
        // after a separator when text is not empty. The name is read without a null check, so
        // every id in this list must resolve to a Thought.
        if (!truncated)
        {
            foreach (var excludedId in _x_xxx_xx__xx__xx_x_x___)
            {
                thought = ((_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)___x_x__x_x________x)
                    .___xx__x_xx___xxx___x_x_(excludedId).Thought;
                if (string.IsNullOrEmpty(text))
                {
                    text = text + _x__xxx_xx_x__x_xxx_x___("á", "}\u008EÚåD©\u000F§8üÐþ\u0080Ú-") +
                          thought.____xxxx____xx___x_xxx_x;
                }
                else
                {
                    text = text + _x__xxx_xx_x__x_xxx_x___("rE", "") + _x__xxx_xx_x__x_xxx_x___("ç", "") +
                          thought.____xxxx____xx___x_xxx_x;
                }

                _xx_xxxx_x_x_xx_xxxxxx__.WidthRequest = -1;
                _xx_xxxx_x_x_xx_xxxxxx__.Label = text;
                if (_xx_xxxx_x_x_xx_xxxxxx__.Surface.GetPreferredSize().Width >
                    __xx_x_x_x_xxxxxxxx_x_x_)
                {
                    truncated = true;
                    break;
                }
            }
        }

        // On overflow the shortener fits the text; otherwise the last measured text is assigned as
        // it is.
        if (truncated)
        {
            _xx_xxxx_x_x_xx_xxxxxx__.Label = _xx__xx___x_xx__x__xxxx_(text, __xx_x_x_x_xxxxxxxx_x_x_);
        }
        else
        {
            _xx_xxxx_x_x_xx_xxxxxx__.Label = text;
        }
    }

    /// <summary>
    /// Shortens text until its preferred width on a separate widget fits maxWidth, leaving the
    /// visible button untouched until the result is assigned.
    /// </summary>
    private string _xx__xx___x_xx__x__xxxx_(string text,
        double maxWidth)
    {
        // The first attempt drops the last three characters. text needs at least three characters,
        // and length must stay non-negative in the loop, or Substring throws.
        var length = text.Length - 3;
        var shortened = text.Substring(0, length) + _x__xxx_xx_x__x_xxx_x___("ypK", "P«àz<\rX[\u0089\u001AðÖ");
        var measureButton = new _x_x_xx__x_xxxx_x__xxxxx();
        measureButton.Label = shortened;
        var overflow = (int)(measureButton.Surface.GetPreferredSize().Width - maxWidth);
        while (overflow > 0)
        {
            // Each pass drops overflow/10 + 1 characters using integer division, e.g. 45 pixels
            // over removes 5 and 7 pixels over removes 1. At least one character goes per pass, so
            // the loop ends once the width fits or Substring runs out of text.
            length = length - overflow / 10 - 1;
            shortened = text.Substring(0, length) + _x__xxx_xx_x__x_xxx_x___("íäÿ", "");
            measureButton.Label = shortened;
            overflow = (int)(measureButton.Surface.GetPreferredSize().Width - maxWidth);
        }

        return shortened;
    }

    /// <summary>
    /// Resets every filter. Each collection is cleared before its label is rebuilt, and both dates
    /// return to MinValue so the date label shows its default text. The three text fields and their
    /// entries are emptied, and counters and a reference are zeroed.
    /// </summary>
    private void __xxxxx__xxxxx__x_x_xx(object sender, EventArgs e)
    {
        _x__xx______xx____xx_xx.Clear();
        _x_x____x_xx___xxx____x();
        ___x_x_x_xxx__xxxx_xx_.Clear();
        _x_xxx_xx__xx__xx_x_x___.Clear();
        _xxxx_x_xx_x__x_xxxxx__x();
        ___xxx__xx_x__xx__xx_xx = DateTime.MinValue;
        ___x_xxx__x____x_xx_x_xx = DateTime.MinValue;
        _x__xx_x__xx_x_xxx______ = default;
        _xxx__x_x_xx_xx__xx_x_x_();
        _xx_xx_x___xxx__x__ = "";
        _x_x__x______x_xxx__.Text = "";
        _xx_xx____x_xx__x_xx___ = "";
        _xx_x_xxxx_x__xxx___xxx.Text = "";
        _xxx_x_______xx__xxxx_xx = "";
        ____x_x_xx_x_x___x_xx___.Text = "";
        __x_xxx__x_xx_x_x_xxxxx_.Clear();
        __xxx__xx____x_x_x_x = 0;
        _x__x_x______xx__xxx__x.____xx_xxx__x___xx(__xxx_x_x_xx_xxxxxx_);
        __x__xxxxxx_____x__xx = 0;
        __x_x_____xx_x_xx__x__ = false;
        _x_x___x__x____xx___xx__ = null;
        // Unlike the popup callbacks, the flag is cleared, not set, before
        // ____x___xx__x_xx_xxxxxx_ is called.
        __xxxxxxx____xxx____x__x = false;
        ____x___xx__x_xx_xxxxxx_(null, null);
    }
}
