/*
 * Partial class members that split a cell's stored text into parts, build per-part child
 * collections with running character offsets for each fragment, and scan a list for the prefix of
 * entries below a threshold. Building the children depends on the source text and two auxiliary
 * strings read from the same helper object used by the refresh method, and on an optional per-part
 * style lookup.
 */
using System;
using System.Collections.Generic;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using Ixlerio._xxxxxxx_xxxx_xxxxx;
using SkiaSharp;

namespace Ixlerio.__xxxxxx_x_xx_x___x_xxx;

public partial class _xxxx___x_xx_x__x_xxx_ : IIxlerioSheet, IDisposable
{
    public void ___x__x_x_xx__x____xx__x()
    {
        // Does nothing unless the helper's flag is set; otherwise it is called with two fields and
        // then a follow-up step runs.
        if (!_xx_xx_x_x_x_xxxx_xx_x_._xxxxxxx____xx____x_xx_)
        {
            return;
        }

        _xx_xx_x_x_x_xxxx_xx_x_.__x_x__xxxx__xxxxx___x__(__x__xxxxx_xxxxxx_xxx___, _x___x__________xx___xx);
        ___xx_xxxxxxxxx__xx___x_();
    }

    internal List<_x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_>> _xx_____x__x___x_xx____(int _xx_xxx_____xx__xx_xxxxx,
        bool __x__xxxx__xx_xxx_x___x_, int _xxx______xxxx__xx_xx_)
    {
        var tvChildren = new List<_x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_>>();
        // Either check succeeding yields an empty list rather than null, so callers can always
        // iterate the result.
        if (_xx_xx_x_x_x_xxxx_xx_x_._x_x__xx__x______xxx_x_x(_xx_xxx_____xx__xx_xxxxx) ||
            _x_xxx_xxxxxxxx_x_xx_x._xxxxxxx__xx_xx__x___xx_(_xx_xxx_____xx__xx_xxxxx, true))
        {
            return tvChildren;
        }

        _xx_xx_x_x_x_xxxx_xx_x_.__x__xxxxx__xxx_x__x____(_xx_xxx_____xx__xx_xxxxx, out var sourceText, out var auxText1, out var auxText2);

        var hasStyleVisual = _xx_xx_x_x_x_xxxx_xx_x_._____xx____x______x__x_x(_xx_xxx_____xx__xx_xxxxx);
        string[] parts;
        _x_x_x_____xx_x_x_x__x? t = null;
        if (hasStyleVisual)
        {
            t = __x__x_x_____x_xxxx___?.___x__xx____xxxxxxxx_x_(_xx_xxx_____xx__xx_xxxxx);
            //visual, parsed = split to all parts
            parts = _xxxxx_x___xx___xx_____x.__x_x_xxx_x_xxxx___xx_x_(sourceText, false);
            // In the split path the auxiliary strings are cleared, so every fragment is built from
            // its own part text only.
            auxText1 = "";
            auxText2 = "";
        }
        else
        {
            parts = new[] { sourceText };
        }

        for (var i = 0; i < parts.Length; i++)
        {
            var text = parts[i];
            // Computed once per part and shared by all fragments of that part.
            var y = _x_x___x__x__x_x_x__xxx._x__x_xxx__x_____xx_xx_(_xx_xxx_____xx__xx_xxxxx, i, true);

            //calc start for trim
            var s = 0;

            // Offset of part i within the source text, counting one character between parts; for
            // parts "ab" and "cde", part 1 starts at 3.
            for (var j = 0; j < i; j++)
            {
                s += parts[j].Length + 1;
            }

            var ts = _x__x__xxxxxx_x__xxxx___.Default;
            // Parts fall back to the default style when there is no style visual or the lookup
            // source is null.
            if (hasStyleVisual && t != null)
            {
                ts = t._xxxx_x__xx___x__xxx__x(i);
            }

            var tvis = new _x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_>();
            string[] tvisParts;
            if (_xx_xx_x_x_x_xxxx_xx_x_.___x_xxxxxxx_x_xx___x_xx == __x_x__x_xx_xxxxxx___x_._xxx___xxx____x_x_xx___x)
            {
                tvisParts = __x___xx_x_x_xxx__x_xxx._xx__x_xxx___xxx_x_x_(_xxxxx_x___xx___xx_____x.___x__x_x_xxx_xx____x__x, text, 1, -1);
            }
            else
            {
                tvisParts = new[] { text };
            }

            foreach (var tvisPart in tvisParts)
            {
                var tempVis = _x__x_xxx_x_xxx_x_xx____(tvisPart, auxText1, auxText2, y,
                    _xx_xxx_____xx__xx_xxxxx, s, i, ts, __x__xxxx__xx_xxx_x___x_, _xxx______xxxx__xx_xx_);

                // Advances the offset past this fragment and one separator, so the next fragment's
                // start is correct.
                s = s + tvisPart.Length + _xxxxx_x___xx___xx_____x.__x___xx_x__xxx__xxxx.Length;

                foreach (var tv in tempVis)
                {
                    tvis.___x_xxx__xx___x____xx_x(tv);
                }

                // Runs only after every produced item has been copied into tvis.
                tempVis.__xxx__xx__x___x_xxx_xxx();
            }

            tvChildren.Add(tvis);
        }

        return tvChildren;
    }

    void __x_x_xxx__x______xx_xx
    (
        List<_x_xxxx_x___xxxx__xx__x_> _xxxx_x_xxx__x_x__xxxxxx,
        int _x____xxx__x_x__x____xx_,
        out __x__x___xx_x__xx___x_xx _xxx_xxx_x__x_x_x_x___x_,
        out _x_xxxx_x___xxxx__xx__x_ _xx____xx_x___x______xx,
        out int ____xxxxxxxx______x_xxx
    )
    {
        _xxx_xxx_x__x_x_x_x___x_ = new __x__x___xx_x__xx___x_xx();
        ____xxxxxxxx______x_xxx = 0;
        _xx____xx_x___x______xx = _x_xxxx_x___xxxx__xx__x_._x______xxx_x_____xx__xx;
        while (____xxxxxxxx______x_xxx < _xxxx_x_xxx__x_x__xxxxxx.Count)
        {
            // Stops at the first entry at or above the limit, so later smaller entries are never
            // collected.
            if (_xxxx_x_xxx__x_x__xxxxxx[____xxxxxxxx______x_xxx]._x_xx_xx__x_xxxxx_xxx_xx >= _x____xxx__x_x__x____xx_)
            {
                break;
            }

            // For values 2, 5, 9 and a limit of 6, entries 2 and 5 are added, the last entry is
            // the one with 5, and the count is 2; if the first entry is already at or above the
            // limit, the count is 0 and the last entry keeps its default.
            _xxx_xxx_x__x_x_x_x___x_.___xxxxx__xxxxx__xxx_xx
                (_xxxx_x_xxx__x_x__xxxxxx[____xxxxxxxx______x_xxx]);
            _xx____xx_x___x______xx = _xxxx_x_xxx__x_x__xxxxxx[____xxxxxxxx______x_xxx];
            ++____xxxxxxxx______x_xxx;
        }
    }
}
