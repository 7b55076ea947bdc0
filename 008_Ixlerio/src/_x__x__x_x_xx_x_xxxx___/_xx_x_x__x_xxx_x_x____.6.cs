/*
 * Computes per-flag boolean summaries and moves items up or down by one level, passing work on to
 * a nested object when a two-field check holds. The level method checks that the step is ±1. When
 * every item carries one of three flags it hands off to the second method; otherwise it adds the
 * step to each item's counter, clamping at zero. The second method walks the items and adjusts one
 * of two fields depending on the direction flag, the arg's state and a tab character in the item's
 * text. Both level methods join the formatter's output with a decoded separator and pass its out
 * value back to the caller.
 */
using Ixlerio._xxxx_x___xxx_x__x_xx_xx;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___;

// XXX XXX(XXX)
public partial class _xx_x_x__x_xxx_x_x____
{
    #region xxx

    // xxx XXX XXX
    internal Dictionary<____x__xxxx____xx___xx__, bool> _x__xxx___x_x_xxx__xx_xx(List<_xxxx_xxxx_xxx__x_xx_xxx> __xx___x__xx____xx_xxx, _xxx___xxxx__xx_xx_____ __x_____xx__x__x_x_xxxxx, bool? _x_x__x__xx___xx_xx__x_x = null)
    {
        Dictionary<____x__xxxx____xx___xx__, bool> @as = new();
        // With an override, all seven keys get that same value and no state is looked up.
        if (_x_x__x__xx___xx_xx__x_x != null)
        {
            @as.Add(____x__xxxx____xx___xx__.__x_______x_x_x_____x_xx, _x_x__x__xx___xx_xx__x_x!.Value);
            @as.Add(____x__xxxx____xx___xx__.___xx__xxxx___x_x____xxx, _x_x__x__xx___xx_xx__x_x!.Value);
            @as.Add(____x__xxxx____xx___xx__._xx_xxx_x_xx___x_x_x____, _x_x__x__xx___xx_xx__x_x!.Value);
            @as.Add(____x__xxxx____xx___xx__._x_x____xx_xxx_xx__, _x_x__x__xx___xx_xx__x_x!.Value);
            @as.Add(____x__xxxx____xx___xx__.__x___xxxxxx_xxxxx___xx, _x_x__x__xx___xx_xx__x_x!.Value);
            @as.Add(____x__xxxx____xx___xx__._xx__xxxx_x_xxxx_xx_xxx_, _x_x__x__xx___xx_xx__x_x!.Value);
            @as.Add(____x__xxxx____xx___xx__.___xxx______x__x_xx__x_, _x_x__x__xx___xx_xx__x_x!.Value);
            return @as;
        }
        __xxxxxx___x____xx_x_ by;
        // Only the second out value is used here; the first is discarded.
        ___x__xx_x_x_x_xxxxx_x_x(__x_____xx__x__x_x_xxxxx, out _xx__x_x___x_x___x_____ tv, out by);
        // If the arg's flag is false, each entry is copied from the looked-up state. If it is
        // true, an entry is true only when no sub-item of any item has that property false, so an
        // empty list gives true.
        bool @do = !__x_____xx__x__x_x_xxxxx._x__x__xx____xx_xxx_xx_x ? by.__x_xxxx_xx_x_x__x_x__xx : !__xx___x__xx____xx_xxx.Any(_x_x_xx__x_x__x_x_x___x_ => _x_x_xx__x_x__x_x_x___x_._xx____xx____xxxx__.Any(_xx__xx__x___x__xxx_x__ => !_xx__xx__x___x__xxx_x__.__x_xxxx_xx_x_x__x_x__xx));
        bool @if = !__x_____xx__x__x_x_xxxxx._x__x__xx____xx_xxx_xx_x ? by._xxx_x_x__xx_x___x__xx__ : !__xx___x__xx____xx_xxx.Any(_x_x_xx__x_x__x_x_x___x_ => _x_x_xx__x_x__x_x_x___x_._xx____xx____xxxx__.Any(_xx__xx__x___x__xxx_x__ => !_xx__xx__x___x__xxx_x__._xxx_x_x__xx_x___x__xx__));
        bool @in = !__x_____xx__x__x_x_xxxxx._x__x__xx____xx_xxx_xx_x ? by.__x_xxxxx__xx_____x_xx_ : !__xx___x__xx____xx_xxx.Any(_x_x_xx__x_x__x_x_x___x_ => _x_x_xx__x_x__x_x_x___x_._xx____xx____xxxx__.Any(_xx__xx__x___x__xxx_x__ => !_xx__xx__x___x__xxx_x__.__x_xxxxx__xx_____x_xx_));
        bool @is = !__x_____xx__x__x_x_xxxxx._x__x__xx____xx_xxx_xx_x ? by.___xx__xx____xx_x_xx__xx : !__xx___x__xx____xx_xxx.Any(_x_x_xx__x_x__x_x_x___x_ => _x_x_xx__x_x__x_x_x___x_._xx____xx____xxxx__.Any(_xx__xx__x___x__xxx_x__ => !_xx__xx__x___x__xxx_x__.___xx__xx____xx_x_xx__xx));
        bool on = !__x_____xx__x__x_x_xxxxx._x__x__xx____xx_xxx_xx_x ? by._xxx___xx_x___x_x_x_x_ : !__xx___x__xx____xx_xxx.Any(_x_x_xx__x_x__x_x_x___x_ => _x_x_xx__x_x__x_x_x___x_._xx____xx____xxxx__.Any(_xx__xx__x___x__xxx_x__ => !_xx__xx__x___x__xxx_x__._xxx___xx_x___x_x_x_x_));
        bool @or = !__x_____xx__x__x_x_xxxxx._x__x__xx____xx_xxx_xx_x ? by.__x_xx_xxx___x_x___xxx_x : !__xx___x__xx____xx_xxx.Any(_x_x_xx__x_x__x_x_x___x_ => _x_x_xx__x_x__x_x_x___x_._xx____xx____xxxx__.Any(_xx__xx__x___x__xxx_x__ => !_xx__xx__x___x__xxx_x__.__x_xx_xxx___x_x___xxx_x));
        bool tu = !__x_____xx__x__x_x_xxxxx._x__x__xx____xx_xxx_xx_x ? by.___x_x___xxxx___x__x_xxx : !__xx___x__xx____xx_xxx.Any(_x_x_xx__x_x__x_x_x___x_ => _x_x_xx__x_x__x_x_x___x_._xx____xx____xxxx__.Any(_xx__xx__x___x__xxx_x__ => !_xx__xx__x___x__xxx_x__.___x_x___xxxx___x__x_xxx));
        @as.Add(____x__xxxx____xx___xx__.__x_______x_x_x_____x_xx, @do);
        @as.Add(____x__xxxx____xx___xx__.___xx__xxxx___x_x____xxx, @if);
        @as.Add(____x__xxxx____xx___xx__._xx_xxx_x_xx___x_x_x____, @in);
        @as.Add(____x__xxxx____xx___xx__._x_x____xx_xxx_xx__, @is);
        @as.Add(____x__xxxx____xx___xx__.__x___xxxxxx_xxxxx___xx, on);
        @as.Add(____x__xxxx____xx___xx__._xx__xxxx_x_xxxx_xx_xxx_, @or);
        @as.Add(____x__xxxx____xx___xx__.___xxx______x__x_xx__x_, tu);
        return @as;
    }

    // XXXXX XXX VSC XXX
    internal string __x________xx_xxx__xx_x_(_xxx___xxxx__xx_xx_____ _x_xxx_x____xx_____x__x, out _xxx___xxxx__xx_xx_____ _xx__x_xxx___x__x_xxxx_, int _______xxxx__x___xx__)
    {
        // XXX
        if (_______xxxx__x___xx__ != 1 && _______xxxx__x___xx__ != -1)
        {
            // Only +1 and -1 are allowed. Any other step, such as 0 or 2, throws with the decoded
            // message followed by the value.
            throw new Exception(__x_x________xx_xx__x("WKZRV(,o28\u0008\u001F\u0013Yöæâàù\u0083", "Z+;]") + $"{_______xxxx__x___xx__}");
        }

        // When this check on the arg's two fields holds, the same method runs on the nested object
        // through the helper. The struct carries its string and out value back.
        if (_x___xxxx_xx_x___xx____._x_xx_xxx_____xx__xxx___(_x_xxx_x____xx_____x__x._____xx_xxxxx__x_xxx, _x_xxx_x____xx_____x__x._xxx_x______x_x__x_x__))
        {
            return __x___x_xxx_xx___xxx(_x_xxx_x____xx_____x__x, out _xx__x_xxx___x__x_xxxx_, _xx_xx______x___x___xxx_ =>
            {
                string @as = _xx_xx______x___x___xxx_.__xxx__xx__xx_xxx__x_xx.__x________xx_xxx__xx_x_(_xx_xx______x___x___xxx_._x_x__x___xx___xxx___xx_, out _xxx___xxxx__xx_xx_____ @do, _______xxxx__x___xx__);
                return new _xx_x_x__x_xxx_x_x____._xxx__xx_x___x_x_x___x_
                {
                    ___x__x_xxx_xx_xx_____x_ = @as,
                    _xx_xx___x__xx_x_xxx_x_x = @do
                };
            }, false);
        }

        /*
            XXX XXXXXX XXX XXX XXXX xxx xx XXXXXX XXX
        */
        List<_xxxx_xxxx_xxx__x_xx_xxx> by = _x__x_xxx_x______x_x__x_.__xxx__xx__xx_xxx__x_xx.__xxx_x__xxx_xxxx__xxxxx(_x_xxx_x____xx_____x__x, false, false, false);

        // All is true on an empty list, so an empty list also goes to the second method. Its bool
        // is true when the step is -1.
        if (by.All(_xx_xxxxxxx_x_x__xxx__x => _xx_xxxxxxx_x_x__xxx__x._xxxxxxx_xxxxx_x__x_x__x.____x__xxxxxxxx______x || _xx_xxxxxxx_x_x__xxx__x._xxxxxxx_xxxxx_x__x_x__x._x____x_x__x_xxx_x__xxx || _xx_xxxxxxx_x_x__xxx__x._xxxxxxx_xxxxx_x__x_x__x._x___x___x_____xx___xx__))
        {
            return _x_x_____x__xxx__x_x_(_x_xxx_x____xx_____x__x, out _xx__x_xxx___x__x_xxxx_, _______xxxx__x___xx__ == -1);
        }

        /*
            XXXXXXXX XXX XXXXXX XXXX
            - XXXX XXXXXX XXX XXX XXX XXXXXX XXX XXX XXXX
            - XXXXX XX XXXXXXXXXXXXX XXXXXX XXX XXXXXX XXXXXXXXXXX
        */
        foreach (var __xx_xxx____x_x___xx__ in by)
        {
            // XXXXXX
            __xx_xxx____x_x___xx__._xxxxxxx_xxxxx_x__x_x__x._xx_x____x_x__x_x__ += _______xxxx__x___xx__;
            // Clamps at zero. A counter of 0 with step -1 becomes -1 and is reset to 0.
            if (__xx_xxx____x_x___xx__._xxxxxxx_xxxxx_x__x_x__x._xx_x____x_x__x_x__ < 0)
            {
                __xx_xxx____x_x___xx__._xxxxxxx_xxxxx_x__x_x__x._xx_x____x_x__x_x__ = 0;
            }
        }

        // The formatter's strings are joined with a decoded separator, and the formatter sets the
        // out value.
        return string.Join(__x_x________xx_xx__x("f", ""), _x__x_xxx_x______x_x__x_.__xxx__xx__xx_xxx__x_xx._x_xx__x__xxx__xx_x_xx__(by, out _xx__x_xxx___x__x_xxxx_));
    }

    // XXX XXXXXXXX XXX VSC XXX
    internal string _x_x_____x__xxx__x_x_(_xxx___xxxx__xx_xx_____ __x_x____xxxxxx_x_xx_xx, out _xxx___xxxx__xx_xx_____ ____xxxxx_xx__x_x_x___x, bool _xx______x__x_x_x_xx_xx_)
    {
        // Same nested hand-off as in the level method, passing the direction flag through
        // unchanged.
        if (_x___xxxx_xx_x___xx____._x_xx_xxx_____xx__xxx___(__x_x____xxxxxx_x_xx_xx._____xx_xxxxx__x_xxx, __x_x____xxxxxx_x_xx_xx._xxx_x______x_x__x_x__))
        {
            return __x___x_xxx_xx___xxx(__x_x____xxxxxx_x_xx_xx, out ____xxxxx_xx__x_x_x___x, _xx_xx______x___x___xxx_ =>
            {
                string @as = _xx_xx______x___x___xxx_.__xxx__xx__xx_xxx__x_xx._x_x_____x__xxx__x_x_(_xx_xx______x___x___xxx_._x_x__x___xx___xxx___xx_, out _xxx___xxxx__xx_xx_____ tv, _xx______x__x_x_x_xx_xx_);
                return new _xx_x_x__x_xxx_x_x____._xxx__xx_x___x_x_x___x_
                {
                    ___x__x_xxx_xx_xx_____x_ = @as,
                    _xx_xx___x__xx_x_xxx_x_x = tv
                };
            }, false);
        }

        List<_xxxx_xxxx_xxx__x_xx_xxx> by = _x__x_xxx_x______x_x__x_.__xxx__xx__xx_xxx__x_xx.__xxx_x__xxx_xxxx__xxxxx(__x_x____xxxxxx_x_xx_xx, false, false, false);

        foreach (var @if in by)
        {
            string @in = _x___xxxx_xx_x___xx____._xx_xxx__x_xx_x_x___x_(@if.______xx_xxxxx_x___x_xxx);

            // Items whose text passes this check are left unchanged.
            if (!_xx_x__xx_x_xxxxx__x_xx._xxxx____x__x_x___x_____(@in))
            {
                // The offset is twice the counter plus the length of a string derived from another
                // field. For example, counter 3 and length 2 give 8.
                int @is = @if._xxxxxxx_xxxxx_x__x_x__x._xx_x____x_x__x_x__ * 2;
                @is += _xx_x__xx_x_xxxxx__x_xx._xx__x__x__x_xx____xx__(@if._xxxxxxx_xxxxx_x__x_x__x.__xx_____xxx_xxxx_x_xx__).Length;

                __x_xx_x_xx___x__x____xx on = new(@if.______xx_xxxxx_x___x_xxx, @is);

                // For a positive field and a false arg flag, it moves down when the bool is true
                // and up when it is false. It stops at the two named enum values.
                if (@if._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__ > 0)
                {
                    if (!__x_x____xxxxxx_x_xx_xx._x__x__xx____xx_xxx_xx_x)
                    {
                        if (_xx______x__x_x_x_xx_xx_)
                        {
                            if (@if._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__ != __x___x_xx__x__xxx_xxxxx.____x__xxx___xx_xx___xx_)
                            {
                                @if._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__--;
                            }
                        }
                        else if (@if._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__ != __x___x_xx__x__xxx_xxxxx.___xxxx_______xx_x_x)
                        {
                            @if._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__++;
                        }
                    }
                }
                else if (_xx______x__x_x_x_xx_xx_)
                {
                    // The length check comes before indexing. The value drops only when the
                    // character at the computed offset is a tab.
                    if (@in.Length > on._xxxxx_x___x____x____xxx && @in[on._xxxxx_x___x____x____xxx] == '\t')
                    {
                        @if._xxxxxxx_xxxxx_x__x_x__x.__xx__xxxxx__x__x_xxx_--;
                    }
                }
                else if (@if._xxxxxxx_xxxxx_x__x_x__x._x____x_x__x_xxx_x__xxx)
                {
                    // Each of these remaining branches adds one to the same field.
                    @if._xxxxxxx_xxxxx_x__x_x__x.__xx__xxxxx__x__x_xxx_ += 1;
                }
                else if (@if._xxxxxxx_xxxxx_x__x_x__x._x___x_x___xxx_xx___)
                {
                    @if._xxxxxxx_xxxxx_x__x_x__x.__xx__xxxxx__x__x_xxx_ += 1;
                }
                else
                {
                    @if._xxxxxxx_xxxxx_x__x_x__x.__xx__xxxxx__x__x_xxx_ += 1;
                }
            }
        }

        // Joined with a decoded separator, just as at the end of the level method.
        return string.Join(__x_x________xx_xx__x("ª", "³\u0081Ï\u009BDõèýÍÅ"), _x__x_xxx_x______x_x__x_.__xxx__xx__xx_xxx__x_xx._x_xx__x__xxx__xx_x_xx__(by, out ____xxxxx_xx__x_x_x___x));
    }

    #region XXX

    // XXXXXX XXXXXXXX
    private static string __x_x________xx_xx__x(string _xxx_xxx___x_x__x_xx__, string ___xxxx_xx__x______xxxxx)
    {
        // XXXXXXX XXX XXX 7, XXXX 255
        char @as = (char)(___xxxx_xx__x______xxxxx[0] + ___xxxx_xx__x______xxxxx[1] + ___xxxx_xx__x______xxxxx[2] + ___xxxx_xx__x______xxxxx[3]);
        char[] by = _xxx_xxx___x_x__x_xx__.ToCharArray();

        for (int @do = 0; @do < by.Length; @do++)
        {
            by[@do] = (char)(by[@do] ^ (@as + @do * 7) % 255);
        }

        return new string(by);
    }

    #endregion

    /// <summary>
    /// Pairs a result string with an out value so the delegation lambdas can return both from the
    /// nested call.
    /// </summary>
    private struct _xxx__xx_x___x_x_x___x_
    {
        internal string ___x__x_xxx_xx_xx_____x_;
        internal _xxx___xxxx__xx_xx_____ _xx_xx___x__xx_x_xxx_x_x;
    }

    #endregion

}
