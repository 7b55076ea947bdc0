/*
 * Breaks a source string into rows of runs that fit a given width, and refreshes the rows of the
 * visible lines. The layout method walks the text from one boundary entry in `tw` to the next and
 * builds a run for each span. Each run is charged against the row's remaining width. When a run
 * does not fit, the method splits it, backs up through runs already on the row to an earlier
 * break, or ends the row. A final pass colors the chain of placed runs. The visible-range method
 * maps the visible rectangle to line indices, and the refresh method uses that range to update
 * stale rows on the main thread and redraw changed lines.
 */
using Ixlerio;

namespace Ixlerio._x_xx___x_xxx_x_x___xxx_;

public partial class _x____xxxxxx__xx_xxxx__x : IIxlerioSheet, System.IDisposable
{
    /// <summary>
    /// The text-and-key literal pairs used in this file are turned into strings through this
    /// helper, which forwards both to WelreLio.EncodedStringTable.Decode.
    /// </summary>
    private static string _xxx___xxx___x___x__x_x_(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    /// <summary>
    /// Lays out the specified source text into lines of text runs that fit the specified width.
    /// </summary>
    public _xx__x___x__x___xxxxxxx_<_x___xx___xx____xxxx_> _x_____xx_______x_x_x___(
        string _xxx__x_xxxxx_x____x__, 
        string __x__xxx_______x___x_xxx, 
        string _x___x_x_______x_xxxxx_, 
        int _x_x___xx___x__x_x__x__, 
        int ___xx_xxx_xxxx_xxxx_xxxx, 
        int __xxx_x__x_x___x__x_, 
        int ___x__x_x_xxxx_x_____x_, 
        _xxx___x_xxxx_xxxxx_ _xxxx_x_xxxxx_xx_x_x_xx, 
        bool _x_x___x____x_x__xx____x,
        int ____xxxx_xxxxx__xxx_x__)
    {
        bool vm = default;
        bool @as = ___xx___x_xx_xx_x_xx___._x__xxxxxx___x____x_x_x;
        bool by = ___xx___x_xx_xx_x_xx___.___x__xxx__xxx__xx_xxxx(___xx_xxx_xxxx_xxxx_xxxx);
        bool @do = ___xx___x_xx_xx_x_xx___._xx_x__x_xxx_x____x__x__(___xx_xxx_xxxx_xxxx_xxxx);
        int @if = 0;
        int @in = 0;
        _xxx___x_xxxx_xxxxx_ @is = _xxx___x_xxxx_xxxxx_.Default;
        __xxx__x___x_x_x_xxxxx_ on;
        int @or;
        float tu;
        __x____xxx_xxxxx_x_xx tv;
        System.Collections.Generic.List<Ixlerio.___xxx________xx_xxx___._x___x_x_xxxxx______x_> tw;
        Ixlerio.___xxx________xx_xxx___.___x__x__xxxx__x__x__xx_ tx;
        int ty;
        Ixlerio.___xxx________xx_xxx___._xxxx__________x_x___x tz;
        Ixlerio.___xxx________xx_xxx___._x___x_x_xxxxx______x_ ua;
        int ub, uc;
        float ud, ue, uf;
        _xx__x___x__x___xxxxxxx_<_x___xx___xx____xxxx_> ug;
        int uh, ui, uj, uk, ul;
        _____x_xxxxxx____x___xx_ um, un;

        // Only in this branch can `@is`, `@if` and `@in` be filled from the source text. When `by`
        // is true, the mode is fixed to Code without that parse.
        if (@as)
        {
            int uo;
            on = by ?
                __xxx__x___x_x_x_xxxxx_.Code
                : Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_._xxx__x__x__x_(_xxx__x_xxxxx_x____x__, @do, out @is, out @if, out @in, out uo, new System.Func<__xxx__x___x_x_x_xxxxx_, _xxx___x_xxxx_xxxxx_>(_xx_xx_xxxx__x_x_x_x_x_.__x_xx_xxxxx_x_x____x__x));
        }
        else
        {
            on = __xxx__x___x_x_x_xxxxx_.Normal;
        }
        if (@is == _xxx___x_xxxx_xxxxx_.Default)
        {
            @is = _xxxx_x_xxxxx_xx_x_x_xx;
        }
        // Rounds the scaled value half up for non-negative results. For example, 11 × 1.5 = 16.5,
        // plus 0.5 gives 17.0, which truncates to 17. With no `tv`, `tu` stays 1 and `@or` equals
        // the field.
        @or = ________xxx_x__x______x;
        tu = 1f;
        // The null-conditional call yields null when the field is null, so `tu` keeps its default
        // of 1.
        tv = _xxx___x_____xx_x___xx_?._x_x_x_xxx____xxxx_x__x(___xx_xxx_xxxx_xxxx_xxxx);
        if (tv != (__x____xxx_xxxxx_x_xx)null)
        {
            tu = tv._x__x_x__xx___xxxxxxx_;
        }
        @or = (int)(________xxx_x__x______x * tu + 0.5f);
        // Builds the list of boundary entries that the inner loop steps through. The last two
        // arguments tell the callee whether the last parameter was set (not -1), and pass it only
        // when the flag is on, else -1.
        tw = Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_._xxxx__x___x__x__xxxxxx(
            _xxx__x_xxxxx_x____x__, __x__xxx_______x___x_xxx, _x___x_x_______x_xxxxx_, 
            on,
            @if,
            @in, ___xx___x_xx_xx_x_xx___.__x_x_xxxx____xxx__x_x__,
            !(___xx___x_xx_xx_x_xx___._xxxx_xxxx__x__x__x___xx == Ixlerio.___xxx________xx_xxx___.___xxxxxxx_x_x___x__xx.__x___x_xxxx____xx_xx__x), !(____xxxx_xxxxx__xxx_x__ == -1), _xx_xx_xxxx__x_x_x_x_x_.___xxxxx_xx__x_xx_x_x ? ____xxxx_xxxxx__xxx_x__ : -1);
        tx = new Ixlerio.___xxx________xx_xxx___.___x__x__xxxx__x__x__xx_(tw, __x__xxx_______x___x_xxx.Length + 1, _xxx__x_xxxxx_x____x__.Length);
        ty = __x__xxx_______x___x_xxx.Length + 1;
        _x___xx_x_x__x_____x__x_(tw, ty, out tz, out ua, out ub);
        uc = (by || !@as) | @do ? 0 : Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_.___x___x___x_x_xx_xx_x_(_xxx__x_xxxxx_x____x__.Substring(@in)) + @in;
        ud = 0f;
        ue = 0f;
        uf = 0f;
        // Indent widths are scaled by the same factor as `@or`. `ud` applies to the first row,
        // `ue` to later rows, and `uf` goes to a second row member.
        if (@as)
        {
            Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_.__xx____xx____xx_xx_x_(
                on, Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_._xxxxxxxxx__x___x__x__x_(_xxx__x_xxxxx_x____x__), 
                @if,
                @do, out ud, out ue, out uf);
            ud *= tu;
            ue *= tu;
            uf *= tu;
        }
        // `uh` is the current index into the source text. `ui` and `uj` hold the previous row's
        // `uh` and `ub` for stall detection, and `uk` counts consecutive stalls. `ul` is the row
        // number. `um` is the run that the next new run links back to, and `un` is the last placed
        // run, which the color pass walks back from.
        ug = new _xx__x___x__x___xxxxxxx_<_x___xx___xx____xxxx_>();
        uh = 0;
        ui = -1;
        uj = -1;
        uk = 0;
        ul = 0;
        um = null;
        un = null;
        while (true)
        {
            // Each new row receives the last row already collected, or null for the first row.
            _x___xx___xx____xxxx_ up = new _x___xx___xx____xxxx_(on, @if, @is, _x_x___xx___x__x_x__x__, ___x__x_x_xxxx_x_____x_,
                ug._xxxx_x_____xx_x_x_xxx == 0 ? null : ug[ug._xxxx_x_____xx_x_x_xxx - 1]);
            // `uq` makes sure the indent is applied once per row, on its first created run, and
            // `ur` is the width left on the row.
            bool uq = false;
            float ur = _x_x___xx___x__x_x__x__;
            _____x_xxxxxx____x___xx_ us = null;
            int ut;
            // Each pass places, splits or rejects one run. A break ends the current row.
            while (true)
            {
                // The run ends at the next boundary entry or at the end of the text, whichever
                // comes first. Entries at or past the text length leave `ut` at the end.
                ut = _xxx__x_xxxxx_x____x__.Length;
                if (ub < tw.Count)
                {
                    int uu = tw[ub].___xx_xx_x_xxxxx__xxx__x - ty;
                    if (uu < _xxx__x_xxxxx_x____x__.Length)
                    {
                        ut = uu;
                    }
                }
                // A run is created when there is text before the next boundary, and also once when
                // none exists yet, even for an empty span. An empty span after the first run is
                // skipped and only advances the boundary.
                if (ut != uh || us == null)
                {
                    string uv = _xxx__x_xxxxx_x____x__.Substring(uh, ut - uh);
                    us = new _____x_xxxxxx____x___xx_(uv, tz, on, new Ixlerio.TextModel.TextPosition(___xx_xxx_xxxx_xxxx_xxxx, __xxx_x__x_x___x__x_ + uh), ua._xx___xx_xxx_x_x_xxx_x_, ua._____xx_____x__xx_____x_, @or, um, ul, _x_xxxxxxxx_xx_xx__xx_x_, _x_xx__x__xxx_xxxx__x__, ___xx___x_xx_xx_x_xx___, _xx_xx_xxxx__x_x_x_x_x_._xx__x__x_xx__x_xxxxxx__);
                    // Every created run, placed or not, is registered with `tx` at the caller's
                    // offset.
                    tx.____x_x__x____xx_x_x__(us, __xxx_x__x_x___x__x_);
                    if (!uq)
                    {
                        uq = true;
                        // The first row of the text (`uh` == 0) gets the `ud` indent, and later
                        // rows get `ue`. Both are scaled by the same field. The remaining width is
                        // then clamped to the SheetMetrics minimum so a large indent cannot leave
                        // it negative.
                        if (uh == 0)
                        {
                            up._x__xxx_xx_xx_x__x__x_x_ += ud * _____xx_xxx________x__x;
                        }
                        else
                        {
                            up._x__xxx_xx_xx_x__x__x_x_ += ue * _____xx_xxx________x__x;
                        }
                        up.__xxxx_xxxx___x_x__x__ = uf * _____xx_xxx________x__x;
                        ur -= up._x__xxx_xx_xx_x__x__x_x_ + up.__xxxx_xxxx___x_x__x__;
                        if (ur < SheetMetrics._xxxx__x__xxxxx_xxx__xx)
                        {
                            ur = SheetMetrics._xxxx__x__xxxxx_xxx__xx;
                        }
                    }
                    float uw;
                    // Moves the width of up to `uc` leading characters from the indent member to
                    // another row member and gives it back to `ur`. For example, with `uc` = 3 and
                    // a 2-character run, `ux` = 2 and `uc` becomes 1, so the next run contributes
                    // 1 character.
                    if (uc > 0)
                    {
                        int ux = System.Math.Min(us._xxxx_xx__xx_xxxx_x_x.Length, uc);
                        float uy = ___xx__xx____xx_xx___x(us, up, ux);
                        ur += uy;
                        up._x__xxx_xx_xx_x__x__x_x_ -= uy;
                        up.__x_xx_______xxx_x___x += uy;
                        uc -= ux;
                    }
                    // Measures the whole run. A forced-fit parameter of true places it regardless
                    // of `ur`.
                    uw = ___xx__xx____xx_xx___x(us, up, -1);
                    if (uw <= ur | _x_x___x____x_x__xx____x)
                    {
                        up.__xxx_x_x__xx__x___x__(us);
                        um = un = us;
                        ur -= uw;
                    }
                    else
                    {
                        System.Collections.Generic.List<string> uz;
                        bool va;
                        // Asks for the pieces of the run that fit in `ur`. `va` is reported
                        // alongside.
                        uz = ___xxx_xx_xxxxxx_x__x_x(us, ur, true, out va);
                        bool vb = us._xx__xx_x_xxx__xx_x_xxx;
                        // `vc` is true when nothing usable fits: the split flagged it, gave no
                        // pieces or an empty first piece, or the run is a single character
                        // returned whole.
                        bool vc = va || uz.Count == 0 || uz[0] == "" || uz[0] == us._xxxx_xx__xx_xxxx_x_x && us._xxxx_xx__xx_xxxx_x_x.Length == 1;
                        // The run that did not fit is disposed. Every branch below either ends the
                        // row or builds a fresh run for the text it places.
                        us.Dispose();
                        // Backing up is tried only when the row member is non-null with its flag
                        // clear, nothing fit, and the row's count member is positive.
                        if (up._x_x____x____x_x_x_x_x_x != null & vc && !up._x_x____x____x_x_x_x_x_x.___x_x__xx__x_xx_xxx_x && up.__xx__x_x_xx_x_x__x__x_x > 0)
                        {
                            _____x_xxxxxx____x___xx_ vd;
                            
                            // A run whose text starts with the decoded prefix is replaced by a
                            // one-character run with null attributes. `uh` advances by one and the
                            // row ends.
                            if (uv.StartsWith(_xxx___xxx___x___x__x_x_("l", "AS$\u0093\rêuM\u0099\u0005âUÌ"), System.StringComparison.OrdinalIgnoreCase))
                            {
                                vd = new _____x_xxxxxx____x___xx_(_xxx___xxx___x___x__x_x_("5", ""), tz, on, new Ixlerio.TextModel.TextPosition(___xx_xxx_xxxx_xxxx_xxxx, __xxx_x__x_x___x__x_ + uh), null, null, @or, up._x_x____x____x_x_x_x_x_x, ul, _x_xxxxxxxx_xx_xx__xx_x_, _x_xx__x__xxx_xxxx__x__, ___xx___x_xx_xx_x_xx___, _xx_xx_xxxx__x_x_x_x_x_._xx__x__x_xx__x_xxxxxx__);
                                tx.____x_x__x____xx_x_x__(vd, __xxx_x__x_x___x__x_);
                                up.__xxx_x_x__xx__x___x__(vd);
                                um = vd;
                                uh++;
                                break;
                            }
                            // `ve` true means the row ends here and `uv` moves to the next row
                            // untouched. That happens when the failed run or previous run forbids
                            // it, there is no previous run, or the previous run is empty.
                            // Otherwise the WelreLio helper decides from the previous run's last
                            // character and `uv`'s first character.
                            bool ve = vb || um == null || um._xxxx_xx__xx_xxxx_x_x.Length == 0 || um._xx__xx_x_xxx__xx_x_xxx;
                            char vf;
                            if (!ve)
                            {
                                char wz = um._xxxx_xx__xx_xxxx_x_x[um._xxxx_xx__xx_xxxx_x_x.Length - 1];
                                vf = uv[0];
                                ve = WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_._xxxxx_x___x___x_x____(wz, vf);
                            }
                            if (ve)
                            {
                                break;
                            }
                            bool vg;
                            System.Collections.Generic.List<_____x_xxxxxx____x___xx_> vh = new System.Collections.Generic.List<_____x_xxxxxx____x___xx_>();
                            _____x_xxxxxx____x___xx_ vi;
                            // Pops runs off the row, most recent first, into `vh` until one gives
                            // a usable break. If none does, the popped runs are reversed and
                            // re-added, restoring the row.
                            while (true)
                            {
                                vi = up._x___x_xxxxx_x_x_x___xx_();
                                if (vi == null)
                                {
                                    vg = false;
                                    vh.Reverse();
                                    foreach (_____x_xxxxxx____x___xx_ vk in vh)
                                    {
                                        up.__xxx_x_x__xx__x___x__(vk);
                                    }
                                    break;
                                }
                                vh.Add(vi);
                                // Runs without the flag are popped and passed over unless their
                                // text equals the decoded string.
                                if (!vi._xxxxx__x_x_x_x___x_x)
                                {
                                    if (!(vi._xxxx_xx__xx_xxxx_x_x == _xxx___xxx___x___x__x_x_("ï", "h\u001BF\u0006È\u009E")))
                                    {
                                        continue;
                                    }
                                }
                                {
                                    // When the helper leaves `vm` false, it yields a prefix `vl`
                                    // of this run. `uh` is rewound by the lengths of all popped
                                    // runs, and `tw` is re-seeked just past `vl`. `vl` is then
                                    // placed as a new run linked to the popped run's predecessor,
                                    // and the row ends after it.
                                    string vl = WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_._xx_x__x___xxx_xxx_x_x__(vi._xxxx_xx__xx_xxxx_x_x, vi._xxxx_xx__xx_xxxx_x_x.Length - 1, true, ref vm);
                                    if (!vm)
                                    {
                                        um = vi.______xxxx___xxx_xxx___x;
                                        vg = true;
                                        foreach (_____x_xxxxxx____x___xx_ vn in vh)
                                        {
                                            uh -= vn._xxxx_xx__xx_xxxx_x_x.Length;
                                            vn.Dispose();
                                        }
                                        _x___xx_x_x__x_____x__x_(tw, ty + uh + vl.Length, out tz, out ua, out ub);
                                        us = new _____x_xxxxxx____x___xx_(vl, tz, on, new Ixlerio.TextModel.TextPosition(___xx_xxx_xxxx_xxxx_xxxx, __xxx_x__x_x___x__x_ + uh), ua._xx___xx_xxx_x_x_xxx_x_, ua._____xx_____x__xx_____x_, @or, um, ul, _x_xxxxxxxx_xx_xx__xx_x_, _x_xx__x__xxx_xxxx__x__, ___xx___x_xx_xx_x_xx___, _xx_xx_xxxx__x_x_x_x_x_._xx__x__x_xx__x_xxxxxx__);
                                        tx.____x_x__x____xx_x_x__(us, __xxx_x__x_x___x__x_);
                                        up.__xxx_x_x__xx__x___x__(us);
                                        um = un = us;
                                        uh += vl.Length;
                                        break;
                                    }
                                    if (vi._xxxx_xx__xx_xxxx_x_x.StartsWith(_xxx___xxx___x___x__x_x_("~", "¡\u008B|´f\u0088±ò"), System.StringComparison.OrdinalIgnoreCase))
                                    {
                                        vg = true;
                                        _____x_xxxxxx____x___xx_ vo;
                                        foreach (_____x_xxxxxx____x___xx_ vp in vh)
                                        {
                                            uh -= vp._xxxx_xx__xx_xxxx_x_x.Length;
                                            vp.Dispose();
                                        }
                                        _x___xx_x_x__x_____x__x_(tw, ty + uh + 1, out tz, out ua, out ub);
                                        vo = new _____x_xxxxxx____x___xx_(_xxx___xxx___x___x__x_x_("¥", ""), tz, on, new Ixlerio.TextModel.TextPosition(___xx_xxx_xxxx_xxxx_xxxx, __xxx_x__x_x___x__x_ + uh), null, null, @or, up._x_x____x____x_x_x_x_x_x, ul, _x_xxxxxxxx_xx_xx__xx_x_, _x_xx__x__xxx_xxxx__x__, ___xx___x_xx_xx_x_xx___, _xx_xx_xxxx__x_x_x_x_x_._xx__x__x_xx__x_xxxxxx__);
                                        tx.____x_x__x____xx_x_x__(vo, __xxx_x__x_x___x__x_);
                                        up.__xxx_x_x__xx__x___x__(vo);
                                        um = vo;
                                        uh++;
                                        break;
                                    }
                                    // If the row member no longer permits backing up, the popped
                                    // runs are restored in order and the search stops.
                                    if (up._x_x____x____x_x_x_x_x_x == null || up._x_x____x____x_x_x_x_x_x.___x_x__xx__x_xx_xxx_x || up.__xx__x_x_xx_x_x__x__x_x <= 0)
                                    {
                                        vg = false;
                                        vh.Reverse();
                                        foreach (_____x_xxxxxx____x___xx_ vs in vh)
                                        {
                                            up.__xxx_x_x__xx__x___x__(vs);
                                        }
                                        break;
                                    }
                                    // Ends the row just before `vi` when its predecessor forbids
                                    // joining, is missing or empty, or the WelreLio helper accepts
                                    // a break between the two runs. `uh` is rewound to `vi`'s
                                    // start and `tw` is re-seeked there.
                                    ve = vi._xx__xx_x_xxx__xx_x_xxx || vi.______xxxx___xxx_xxx___x == null || vi.______xxxx___xxx_xxx___x._xxxx_xx__xx_xxxx_x_x.Length == 0 || vi.______xxxx___xxx_xxx___x._xx__xx_x_xxx__xx_x_xxx;
                                    if (!ve)
                                    {
                                        char xc = vi.______xxxx___xxx_xxx___x._xxxx_xx__xx_xxxx_x_x[vi.______xxxx___xxx_xxx___x._xxxx_xx__xx_xxxx_x_x.Length - 1];
                                        char vq = vi._xxxx_xx__xx_xxxx_x_x[0];
                                        ve = WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_._xxxxx_x___x___x_x____(xc, vq);
                                    }
                                    if (ve)
                                    {
                                        um = vi.______xxxx___xxx_xxx___x;
                                        vg = true;
                                        foreach (_____x_xxxxxx____x___xx_ vr in vh)
                                        {
                                            uh -= vr._xxxx_xx__xx_xxxx_x_x.Length;
                                            vr.Dispose();
                                        }
                                        _x___xx_x_x__x_____x__x_(tw, ty + uh, out tz, out ua, out ub);
                                        um = un = um;
                                        break;
                                    }
                                }
                            }
                            // `vg` is true when a branch above already ended the row. A false
                            // value falls through to the split pieces.
                            if (vg)
                            {
                                break;
                            }
                        }
                        // A non-empty first piece is placed, `uh` advances by its length, and the
                        // rest of the run goes to the next row.
                        if (uz.Count > 0 && uz[0].Length > 0)
                        {
                            us = new _____x_xxxxxx____x___xx_(uz[0], tz, on, new Ixlerio.TextModel.TextPosition(___xx_xxx_xxxx_xxxx_xxxx, __xxx_x__x_x___x__x_ + uh), ua._xx___xx_xxx_x_x_xxx_x_, ua._____xx_____x__xx_____x_, @or, um, ul, _x_xxxxxxxx_xx_xx__xx_x_, _x_xx__x__xxx_xxxx__x__, ___xx___x_xx_xx_x_xx___, _xx_xx_xxxx__x_x_x_x_x_._xx__x__x_xx__x_xxxxxx__);
                            tx.____x_x__x____xx_x_x__(us, __xxx_x__x_x___x__x_);
                            up.__xxx_x_x__xx__x___x__(us);
                            um = un = us;
                            uh += uz[0].Length;
                            break;
                        }
                        // If the row already holds something, the unfitting run moves to the next
                        // row instead of overflowing.
                        if (up.__xx__x_x_xx_x_x__x__x_x != 0)
                        {
                            break;
                        }
                        // On a row that is still empty, a formatted message is reported. The whole
                        // run is then placed over width, so the layout still advances.
                        __xx__x_xx_x__xxx_xxx__x._xxxx_xx_x_x__x_x(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx___xxx___x___x__x_x_("³\u0082\u008Cthzo\u0002EYY[e% z\u0004\u0005\u001F\u0002\u0004¤êüý\u0080ÉÁÁÔª¤¶ø¶\u0095Í\u0096\u009Ejdv8~BIQ_li\u00113:\u000C\u0002\u0014Zõàê¶ûÑÇÞ\u0099³¢¿\u00A0¹\u008D\u0089\u0094Øth.tjLCU\u0018Y'$8.\u0010\u000CP\u0003\u0011¥í÷ìÀÆÌÓ\u0093", "÷å|\u0096j"), System.Array.Empty<object>()), 7735);
                        us = new _____x_xxxxxx____x___xx_(uv, tz, on, new Ixlerio.TextModel.TextPosition(___xx_xxx_xxxx_xxxx_xxxx, __xxx_x__x_x___x__x_ + uh), ua._xx___xx_xxx_x_x_xxx_x_, ua._____xx_____x__xx_____x_, @or, um, ul, _x_xxxxxxxx_xx_xx__xx_x_, _x_xx__x__xxx_xxxx__x__, ___xx___x_xx_xx_x_xx___, _xx_xx_xxxx__x_x_x_x_x_._xx__x__x_xx__x_xxxxxx__);
                        tx.____x_x__x____xx_x_x__(us, __xxx_x__x_x___x__x_);
                        up.__xxx_x_x__xx__x___x__(us);
                        um = un = us;
                        uh += uv.Length;
                        break;
                    }
                    // The run was placed whole, so the text position moves to its end.
                    uh = ut;
                }
                if (uh >= _xxx__x_xxxxx_x____x__.Length)
                {
                    break;
                }
                if (ub < tw.Count)
                {
                    tz._xxxxx___x____xx______xx(tw[ub]);
                    ua = tw[ub];
                }
                ub++;
                // Runs with neither of these two flags keep filling the row. A flagged, non-empty
                // run whose third flag is clear ends the row.
                if (!us._x_x_x_x__xx_x___)
                {
                    if (!us._xxx___x__x__xxxxxx_xx__)
                    {
                        continue;
                    }
                }
                if (!us._x_xx_xxxx_x__x_xxxxx_xx && us._xxxx_xx__xx_xxxx_x_x.Length > 0)
                {
                    break;
                }
            }
            ug._x_____x__xx____xxxx___(up);
            // At the end of text, a final run flagged with the first member gets one more row.
            // That row holds an empty run with continuation indent and row number `ul` + 1. Either
            // way, the last run is marked.
            if (uh >= _xxx__x_xxxxx_x____x__.Length)
            {
                if (us._x_x_x_x__xx_x___)
                {
                    up = new _x___xx___xx____xxxx_(on, @if, @is, _x_x___xx___x__x_x__x__, ___x__x_x_xxxx_x_____x_, up);
                    up._x__xxx_xx_xx_x__x__x_x_ += ue * _____xx_xxx________x__x;
                    up.__xxxx_xxxx___x_x__x__ = uf * _____xx_xxx________x__x;
                    _____x_xxxxxx____x___xx_ vt = new _____x_xxxxxx____x___xx_("", tz, on, new Ixlerio.TextModel.TextPosition(___xx_xxx_xxxx_xxxx_xxxx, __xxx_x__x_x___x__x_ + uh), "", "", @or, us, ul + 1, _x_xxxxxxxx_xx_xx__xx_x_, _x_xx__x__xxx_xxxx__x__, ___xx___x_xx_xx_x_xx___, _xx_xx_xxxx__x_x_x_x_x_._xx__x__x_xx__x_xxxxxx__);
                    vt.__xx__x___x_____xx_x___x = true;
                    up.__xxx_x_x__xx__x___x__(vt);
                    ug._x_____x__xx____xxxx___(up);
                    break;
                }
                us.__xx__x___x_____xx_x___x = true;
                break;
            }
            ul++;
            // A row counts as a stall when it placed nothing and neither `uh` nor `ub` moved. The
            // eleventh consecutive stall throws with the inputs and position in the message, and
            // any progress resets the count.
            if (ui == uh && up.__xx__x_x_xx_x_x__x__x_x == 0 && uj == ub)
            {
                uk++;
                if (uk > 10)
                {
                    throw new System.Exception(string.Concat(new string[]
                    {
                        _xxx___xxx___x___x__x_x_("ÜÀÁÃÓÙä¿½ù\u0081\u0083\u0098\u0094\u0092gn2iOTGAU,$q/7\u0003\u0003T\u0019ðìñü÷ËË\u0093Ö¨¦ªøý°\u008E\u008A\u008D;\u0002", "\u0008÷³æÊ[Ë4F|"),
                        _xxx__x_xxxxx_x____x__,
                        _xxx___xxx___x___x__x_x_("W", "òBù.¬\u0084"),
                        _xxx___xxx___x___x__x_x_("\u0015\rãàüöüÉÉäÓ¥¼§ìý", ""),
                        $"{_x_x___xx___x__x_x__x__}",
                        _xxx___xxx___x___x__x_x_("0{qBEP[-\u0004&88*\u001E\u001F\u001Båõ´µ", ""),
                        $"{___xx_xxx_xxxx_xxxx_xxxx}",
                        _xxx___xxx___x___x__x_x_("´èÖÈÂÃñ£ª\u00A0¿\u0095ÒÏ", "0ra\u0090Î4\u0080¼"),
                        $"{__xxx_x__x_x___x__x_}",
                        _xxx___xxx___x___x__x_x_("", "\u001C2úë\u0008ÉH"),
                        $"{___x__x_x_xxxx_x_____x_}",
                        _xxx___xxx___x___x__x_x_("h", "À~]«v<p<ç"),
                        _xxx___xxx___x___x__x_x_("", "h;Ó-"),
                        $"{_xxxx_x_xxxxx_xx_x_x_xx}",
                        _xxx___xxx___x___x__x_x_("", ""),
                        $"{_x_x___x____x_x__xx____x}",
                        _xxx___xxx___x___x__x_x_("^æùáÝÓÇÚÆñ\u00AD¥·\u0089\u008F\u0094ÔÕ", ""),
                        $"{uh}",
                        _xxx___xxx___x___x__x_x_("N\u0010\u0012çÙôéêÃÃ×Þ\u0092¦£íþ", "\u0090Â;ßÓ"),
                        $"{ut}",
                        _xxx___xxx___x___x__x_x_("\u0086ßÛÌ\u008C¼½íþ", "\u0086)è\u000E(7"),
                        $"{ul}",
                        _xxx___xxx___x___x__x_x_("\u001A", "ø1d«1ëØ"),
                        _xxx___xxx___x___x__x_x_("8\u0010\0\u001FZíááó½ÐÎÊÍúÍ", "¨/\u008Dø~ÔêÉ\u0086-"),
                        ___xx___x_xx_xx_x_xx___._xxx_xx_x_xx_x_xx____x_x(___xx_xxx_xxxx_xxxx_xxxx),
                        _xxx___xxx___x___x__x_x_("Ä", "õ\u0006åìY\u009C")
                    }));
                }
            }
            else
            {
                uk = 0;
            }
            ui = uh;
            uj = ub;
        }
        // Colors every run in the chain from `un` back through the predecessor links. Runs with
        // any of the three flags set, or with a non-empty color, are skipped.
        if (tv != (__x____xxx_xxxxx_x_xx)null)
        {
            Ixlerio.___xxx________xx_xxx___._xxx__xxx_x____xx__xx__x vv = tv._xx__xx_xxx_x____xx_xx_x();
            // When the member equals the fifth parameter, the color starts from a field and is
            // overridden by the first optional value. Otherwise the second value applies only when
            // the seventh parameter is 1, and otherwise the third. The other branch runs only when
            // the third value exists, choosing between the second and the third in the same way.
            if (tv._xxxxx_xx_xx_xxx_xx__x_ == ___xx_xxx_xxxx_xxxx_xxxx)
            {
                for (_____x_xxxxxx____x___xx_ vw = un; vw != null; vw = vw.______xxxx___xxx_xxx___x)
                {
                    if (!vw.__x_xxx___xxxxx___x___x && !vw.___x_xxx__x___x__x__x__ && !vw.__xxxx__xx_xxx__x______x && vw._____xx_x_x_____xxx__x_x == SkiaSharp.SKColor.Empty)
                    {
                        vw.__x___x_x__xxxxxx_xx_x = _x_xxxxxxxx_xx_xx__xx_x_.___xxx__x__x___x___x_x_x;
                        if (vv != null)
                        {
                            if (vv.__xxxxxx__x__x__xxx__x_.HasValue)
                            {
                                vw.__x___x_x__xxxxxx_xx_x = vv.__xxxxxx__x__x__xxx__x_.Value;
                            }
                            else if (___x__x_x_xxxx_x_____x_ == 1 && vv.__xx_x___x_xxxxx_xx__x__.HasValue)
                            {
                                vw.__x___x_x__xxxxxx_xx_x = vv.__xx_x___x_xxxxx_xx__x__.Value;
                            }
                            else if (vv.___xxx___x____xxx___xxx_.HasValue)
                            {
                                vw.__x___x_x__xxxxxx_xx_x = vv.___xxx___x____xxx___xxx_.Value;
                            }
                        }
                    }
                }
            }
            else if (vv != null && vv.___xxx___x____xxx___xxx_.HasValue)
            {
                for (_____x_xxxxxx____x___xx_ vx = un; vx != null; vx = vx.______xxxx___xxx_xxx___x)
                {
                    if (!vx.__x_xxx___xxxxx___x___x && !vx.___x_xxx__x___x__x__x__ && !vx.__xxxx__xx_xxx__x______x && vx._____xx_x_x_____xxx__x_x == SkiaSharp.SKColor.Empty)
                    {
                        if (___x__x_x_xxxx_x_____x_ == 1 && vv.__xx_x___x_xxxxx_xx__x__.HasValue)
                        {
                            vx.__x___x_x__xxxxxx_xx_x = vv.__xx_x___x_xxxxx_xx__x__.Value;
                        }
                        else
                        {
                            vx.__x___x_x__xxxxxx_xx_x = vv.___xxx___x____xxx___xxx_.Value;
                        }
                    }
                }
            }
        }
        return ug;
    }

    /// <summary>
    /// Returns the first and last visible lines of text in the current <see cref="_x____xxxxxx__xx_xxxx__x" />.
    /// </summary>
    /// <param name="firstLine">When the method returns, contains the index of the first visible line in the current <see cref="_x____xxxxxx__xx_xxxx__x" />.</param>
    /// <param name="lastLine">When the method returns, contains the index of the last visible line in the current <see cref="_x____xxxxxx__xx_xxxx__x" />.</param>
    /// <remarks>
    /// If the <see cref="_xx_x__x__xxx_xx__x_" /> property is <see langword="false" />, the <paramref name="firstLine"/> and <paramref name="lastLine"/>
    /// parameters are set to 0.
    /// </remarks>
    void ___x____xx_xx_x_x_xxxx__(out int firstLine, out int lastLine)
    {
        // Lines are reported only when this flag is set. The offsets from the lookups are not
        // used.
        if (!_xx_x__x__xxx_xx__x_)
        {
            firstLine = lastLine = 0;
            return;
        }
        // The top and bottom of the visible rectangle are each mapped to a line index by the same
        // lookup, so `lastLine` can equal `firstLine`.
        SkiaSharp.SKRect visibleBounds = _x_xxx__x_xx_xx__x_x_x.GetVisibleRect();
        {
            float offset;
            firstLine = _xxx___x_____xx_x___xx_.______x__xxxx___x__x__x_(visibleBounds.Top, out offset, false);
            lastLine = _xxx___x_____xx_x___xx_.______x__xxxx___x__x__x_(visibleBounds.Bottom, out offset, false);
        }
    }

    /// <summary>
    /// Refreshes the rows of the visible lines that are not up to date and redraws each line whose rows changed.
    /// </summary>
    void __xx__x_xxx__x__xxxx()
    {
        // Nothing is refreshed unless the flag is set, the field is non-null and the third flag is
        // true.
        if (!_xx_x__x__xxx_xx__x_ || _xx_xx_xxx_xxx_x_ == null || !__xx___xx_xxxxxx___x____)
        {
            return;
        }
        int firstLine, lastLine;
        ___x____xx_xx_x_x_xxxx__(out firstLine, out lastLine);
        // The range is inclusive of `lastLine`. Lines without blocks (a null list) are skipped.
        for (int line = firstLine; line <= lastLine; line++)
        {
            System.Collections.Generic.List<_xx__x___x__x___xxxxxxx_<_x___xx___xx____xxxx_>> blocks = _xxx___x_____xx_x___xx_._x___x_x___xxx_xx_xx___x(line, true);
            if (blocks != null)
            {
                foreach (_xx__x___x__x___xxxxxxx_<_x___xx___xx____xxxx_> block in blocks)
                {
                    // `changed` collects, per block, whether any row's refresh call on the main
                    // thread reported a change, since the lambda captures it.
                    bool changed = false;
                    System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
                    // The manual enumerator with a `finally` that disposes it matches what a
                    // `foreach` over the block would do.
                    System.Collections.IEnumerator enumerator = block.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            _x___xx___xx____xxxx_ row = (_x___xx___xx____xxxx_)enumerator.Current;
                            // Only rows whose flag is false are refreshed.
                            if (!row.__xxx______xxx__x__x__x)
                            {
                                stopwatch.Restart();
                                _x_xxx__x_xx_xx__x_x_x.RunOnMainThread(new System.Action(() =>
                                {
                                    changed |= row._xx__x_xx__x__xx_xxx___(_xx_xx_xxx_xxx_x_, _x__xxx_x_xxxxx_x___xxxx);
                                }));
                                // Pauses for three times the measured time of the RunOnMainThread
                                // call. For example, 4 ms elapsed gives a 12 ms sleep.
                                System.Threading.Thread.Sleep((int)stopwatch.ElapsedMilliseconds * 3);
                            }
                        }
                    }
                    finally
                    {
                        System.IDisposable disposable = enumerator as System.IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                    // A line is redrawn once per block that reported a change, so a line with two
                    // changed blocks is redrawn twice.
                    if (changed)
                    {
                        _xxxx_x__xxxxx_x_x__xxxx(line, false, 0f);
                    }
                }
            }
        }
    }
}
