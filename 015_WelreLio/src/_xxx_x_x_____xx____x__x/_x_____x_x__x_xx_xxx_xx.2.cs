/*
 * Static builders turn the shared state on __xx____x_x_xxx_x_x__xx_ into Xwt menu items. They
 * produce a numbered list of steps over the object from ___x__xxx___xxx____x_xx, counted backward
 * or forward, one checked item per open window, one item per tab of the current window, a list of
 * nodes sorted by name, and a submenu filled by _x__xx_xx_x__x_xxxxxx__x. Each builder reads that
 * state when it is called, so a menu must be rebuilt to show later changes. The Clicked handlers
 * attached here run later against whatever the captured objects hold at that time. When the source
 * object is missing, the step builder falls back to one item from __x_xxxx_xxx____xxx_x_, while
 * the two submenu builders return null, so callers must handle null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.garvabex;
using WelreLio.garvabex._x____x___x__x__xx_xx__;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public partial class _x_____x_x__x_xx_xxx_xx
    {
        /// <summary>
        /// Always returns a list holding exactly one item. That item comes from
        /// __x_xxxx_xxx____xxx_x_ when the source is null or yields at most one step; otherwise it
        /// is a single parent item with a submenu. The bool picks which collection of tt is walked
        /// and whether step numbers run negative (-1, -2, ...) or positive (1, 2, ...).
        /// </summary>
        private static List<MenuItem> ______x_xx_x_____x_xx_(_x__x_xx_xxx___x__x_x _____x_x_x_x__xxx_x___x, bool _x_____x_xxx__xxxxx_)
        {
            var _x___x____x____x__x_xx_x_ = new List<MenuItem>();


            var _x____xxxxx_x___xx_x_xxx = __xx____x_x_xxx_x_x__xx_.___x__xxx___xxx____x_xx;
            if (_x____xxxxx_x___xx_x_xxx != null)
            {
                var tt = _x____xxxxx_x___xx_x_xxx._x____x__x_x__x__x_xx__();

                if (_x_____x_xxx__xxxxx_)
                {
                    var _x__xx___x = tt.__xx___xx_x__xx__x__x__;
                    _x__xx___x.Reverse();
                    var _xx_xx___x___x___x___x = new List<MenuItem>();
                    // Starts at -1 and drops by one per entry, so entries get -1, -2, -3 in walk
                    // order.
                    var count = -1;

                    foreach (var issue in _x__xx___x)
                    {
                        // Copied into a local declared inside the loop so each handler keeps its
                        // own value. Capturing count itself would give every handler the final
                        // value count holds after the loop.
                        var index = count;

                        var part = issue._x__xx_x_x__xxxx_xx_x_x;
                        var _tt__x_x_xx__x__x = new MenuItem(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(__x_xxx___xxxxxx_x__xx_("Going from first (last active) to last (first active)", "Gñ\u001Dý²ê)\u008E\u001B:\u0085Ä=°ó"), new[] { part }));
                        _tt__x_x_xx__x__x.Clicked += (_xxx_x__xx_xx_xxxx__xxx, args) =>
                        {
                            // Runs the step on the source captured at build time, using the same
                            // signed index the label is built from below.
                            _x____xxxxx_x___xx_x_xxx._xxx__xx__xxxx_x_xxxx__(index);

                            // For index -1 the label argument is the entry's own part. Otherwise
                            // -index is an int, so + becomes string concatenation: index -3 yields
                            // "3" followed by the suffix returned by __x_xxx___xxxxxx_x__xx_. The
                            // other arguments are re-read from the static property at click time,
                            // not from the captured local.
                            var __x_xxx___x___x___x___x = ____xx_x_x___xx___xx_._x__xxxxxx_x_xx_xxx_xx(
                                _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(__x_xxx___xxxxxx_x__xx_("#\u0010\u000Fðëöý±ãÉÝÏì\u009C¾³±", "Going from {0}... to ...last (first active)"), new[] { index == -1 ? part : -index + __x_xxx___xxxxxx_x__xx_("", "²fãÔ¿Æ\u009E\u0093î") }),
                                __xx____x_x_xxx_x_x__xx_.___x__xxx___xxx____x_xx._______x__xxx__xx_x_x__, __xx____x_x_xxx_x_x__xx_.___x__xxx___xxx____x_xx.__xx_x_xx_x_xxxxxxxx__x_._x___xxx__x___xxx__xx_,
                                ____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.History, __xx_x_____xx_x__xx__x.First);
                            __x_x_____xx___x___xx_xx.__x___xxxx_x_x_x_x_x_x_x.___xxxxx________x_x___x(__x_xxx___x___x___x___x);
                        };
                        _xx_xx___x___x___x___x.Add(_tt__x_x_xx__x__x);
                        count--;
                    }

                    // With zero or one entry the built items are dropped and only the fallback
                    // item is returned, so a lone -1 entry never appears.
                    if (_xx_xx___x___x___x___x.Count <= 1)
                    {
                        var _xxx__xxx_x_x_xx = __x_xxxx_xxx____xxx_x_(_____x_x_x_x__xxx_x___x);
                        _x___x____x____x__x_xx_x_.Add(_xxx__xxx_x_x_xx);
                    }
                    else
                    {
                        var _x_x____x____x__x_xx_x_ = new MenuItem(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(__x_xxx___xxxxxx_x__xx_(">\u001Fïý¡ÃóÀÄ", "Ì%\u0013nQ+"), 0, false));
                        _x___x____x____x__x_xx_x_.Add(_x_x____x____x__x_xx_x_);
                        _x_x____x____x__x_xx_x_.SubMenu = new _x__xxx__x________xx__x_();
                        // The fallback item takes the first slot and the loop below starts at 1,
                        // so it replaces the -1 entry rather than sitting beside it. For example,
                        // four entries give the fallback plus the entries for -2, -3 and -4.
                        var ______xx_x_xx_x__xxx = __x_xxxx_xxx____xxx_x_(_____x_x_x_x__xxx_x___x);
                        _x_x____x____x__x_xx_x_.SubMenu.Items.Add(______xx_x_xx_x__xxx);
                        for (var i = 1; i < _xx_xx___x___x___x___x.Count; i++)
                        {
                            _x_x____x____x__x_xx_x_.SubMenu.Items.Add(_xx_xx___x___x___x___x[i]);
                        }
                    }
                }
                else
                {
                    var parts = tt._xxxxx_xxxxx_x_x___x_xx;
                    var _x___xxxx__xxx_x__x = new List<MenuItem>();
                    // Counts up from 1, so entries get 1, 2, 3 in list order.
                    var count = 1;

                    for (var i = 0; i < parts.Count; i++)
                    {
                        var part = parts[i]._x__xx_x_x__xxxx_xx_x_x;
                        var _x__x__x__xx__x__x = new MenuItem(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(__x_xxx___xxxxxx_x__xx_("aF]Z_+(}\u001F\u0005\u0001\u001BX/áïý", "!M¨\u000B\u0083þò\u0015"), new[] { part }));
                        // Per-iteration copy for the closure, for the same reason as in the
                        // backward branch.
                        var index = count;

                        _x__x__x__xx__x__x.Clicked += (_xxx_x__xx_xx_xxxx__xxx, args) =>
                        {
                            _x____xxxxx_x___xx_x_xxx._xxx__xx__xxxx_x_xxxx__(index);

                            // Index 1 shows the part itself. From 2 on, index + suffix
                            // concatenates, so 2 becomes "2" followed by the suffix string.
                            var __x_xxx___x___x___x___x = ____xx_x_x___xx___xx_._x__xxxxxx_x_xx_xxx_xx(
                                _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(__x_xxx___xxxxxx_x__xx_("<\u001D\u000Cõìóþ\u008CìÔÞÊë\u009E¶¾\u008E", "ÓÜRnÖ\u000C¾\u0092\u0085A"), new[] { index == 1 ? part : index + __x_xxx___xxxxxx_x__xx_("", "th") }),
                                __xx____x_x_xxx_x_x__xx_.___x__xxx___xxx____x_xx._______x__xxx__xx_x_x__, __xx____x_x_xxx_x_x__xx_.___x__xxx___xxx____x_xx.__xx_x_xx_x_xxxxxxxx__x_._x___xxx__x___xxx__xx_,
                                ____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.History, __xx_x_____xx_x__xx__x.First);
                            __x_x_____xx___x___xx_xx.__x___xxxx_x_x_x_x_x_x_x.___xxxxx________x_x___x(__x_xxx___x___x___x___x);
                        };

                        _x___xxxx__xxx_x__x.Add(_x__x__x__xx__x__x);

                        count++;
                    }

                    // Same rule as the backward branch: at most one entry collapses to the
                    // fallback item. Otherwise the fallback stands in for entry 1 at the head of
                    // the submenu.
                    if (_x___xxxx__xxx_x__x.Count <= 1)
                    {
                        var _xx_x__xxx_x__x_ = __x_xxxx_xxx____xxx_x_(_____x_x_x_x__xxx_x___x);
                        _x___x____x____x__x_xx_x_.Add(_xx_x__xxx_x__x_);
                    }
                    else
                    {
                        var _x_xx_x_xx_x__xxx = new MenuItem(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(__x_xxx___xxxxxx_x__xx_("èÉÝÏï\u009Aª²²", "...from first (last active) to last"), 0, false));
                        _x___x____x____x__x_xx_x_.Add(_x_xx_x_xx_x__xxx);
                        _x_xx_x_xx_x__xxx.SubMenu = new _x__xxx__x________xx__x_();
                        var _x_x_x_x_xxx = __x_xxxx_xxx____xxx_x_(_____x_x_x_x__xxx_x___x);
                        _x_xx_x_xx_x__xxx.SubMenu.Items.Add(_x_x_x_x_xxx);
                        for (var i = 1; i < _x___xxxx__xxx_x__x.Count; i++)
                        {
                            _x_xx_x_xx_x__xxx.SubMenu.Items.Add(_x___xxxx__xxx_x__x[i]);
                        }
                    }
                }
            }
            else
            {
                // No source object, so the fallback item is the whole list.
                _x___x____x____x__x_xx_x_.Add(__x_xxxx_xxx____xxx_x_(_____x_x_x_x__xxx_x___x));
            }

            return _x___x____x____x__x_xx_x_;
        }

        private static List<MenuItem> __x__x_xx_xxxx_x__xx____()
        {
            var _x__x_xxx___x__x__x = new List<MenuItem>();

            // One item per window in the static collection, built through the shared item factory
            // with false as its second argument.
            foreach (var window in __xx____x_x_xxx_x_x__xx_._xx_xxx__xx_x____xx___)
            {
                var _xxx_x_____x =
                    __xxx_xxxxx_xxxxx_xxx___.__x__x_x_xxxx_xx_xxxxxxx(window.__x_x__x_x_x_xxx_x_x_x_x
                        ._x_xxxxx_xxx__xx_xxxxxx._x__xxx___xx_x__x_x_xx_, false);
                _xxx_x_____x.Clicked += (_xxx_x__xx_xx_xxxx__xxx, args) =>
                {
                    // C# gives each foreach iteration its own variable, so every handler presents
                    // its own window.
                    window.Present();
                };
                // Only the window equal to the static current window is checked; when that
                // property is null, no item is checked.
                _xxx_x_____x.Checked = window == __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx;
                _x__x_xxx___x__x__x.Add(_xxx_x_____x);
            }

            return _x__x_xxx___x__x__x;
        }

        private static List<MenuItem> ___xxx_x__xx____xx_x()
        {
            var _x___x____x____x__x_xx_x_ = new List<MenuItem>();

            // With no current window the list is returned empty.
            if (__xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx == null)
            {
                return _x___x____x____x__x_xx_x_;
            }

            // The current window is read once into a local. The handlers below therefore change
            // the selection on this window even if the static current window changes before the
            // click.
            var _xxx_x__xxx_x_____x___x = __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx;
            foreach (var tab in _xxx_x__xxx_x_____x___x.__x_x__x_x_x_xxx_x_x_x_x.____x_xx____xx__x___xx._x_xxx____x_x____xx___x)
            {
                var _xxx_x__xxx_x_____ = __xxx_xxxxx_xxxxx_xxx___.__x__x_x_xxxx_xx_xxxxxxx(tab._x__xxx___xx_x__x_x_xx_, false);
                _xxx_x__xxx_x_____.Clicked += (_xxx_x__xx_xx_xxxx__xxx, args) =>
                {
                    _xxx_x__xxx_x_____x___x.__x_x__x_x_x_xxx_x_x_x_x._x_xxxxx_xxx__xx_xxxxxx = tab;
                };
                // The tab selected at build time is checked; clicking an item makes its tab the
                // selection.
                _xxx_x__xxx_x_____.Checked = tab == _xxx_x__xxx_x_____x___x.__x_x__x_x_x_xxx_x_x_x_x._x_xxxxx_xxx__xx_xxxxxx;
                _x___x____x____x__x_xx_x_.Add(_xxx_x__xxx_x_____);
            }

            return _x___x____x____x__x_xx_x_;
        }

        /// <summary>
        /// Returns null when the source is absent, and an item with an empty submenu when the
        /// static flag is set. With no nodes it returns a single disabled entry; otherwise it
        /// returns one entry per node, sorted by Name.
        /// </summary>
        private static MenuItem __x__xx_xx__x___xxx_x_x(_x__x_xx_xxx___x__x_x __x_x__x_xxxxx_______xx)
        {
            var _xx_xxx__x__x__x_x_xxxxx = __xx____x_x_xxx_x_x__xx_.___x__xxx___xxx____x_xx;
            // The item is built before the null check, so it is discarded when the source is
            // missing.
            var _x____xx_x_x___xxx = new MenuItem(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(__x_xxx___xxxxxx_x__xx_("»\u0098ky=I@^JRo!;=+\u0014\u0014", "Open ..."), 0, false));

            if (_xx_xxx__x__x__x_x_xxxxx == null)
            {
                return null;
            }


            _x____xx_x_x___xxx.SubMenu = new _x__xxx__x________xx__x_();
            if (_____xxx_xx_____xxxx_xxx._xxx_x__x_x__xxxxxxx_x__)
            {
                return _x____xx_x_x___xxx;
            }

            var nodes = _xx_xxx__x__x__x_x_xxxxx.____x_x_x_x_x____x__x__x();
            // OrderBy is stable and uses the default string comparer, so nodes with equal Name
            // keep the order the source returned.
            nodes = nodes.OrderBy(_xxx_xx____xxx_xx_x_xx_ => _xxx_xx____xxx_xx_x_xx_.Name).ToArray();

            if (nodes.Length == 0)
            {
                // A disabled placeholder keeps the submenu from being empty when there are no
                // nodes.
                var _x_x__x__x__x = new MenuItem(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(__x_xxx___xxxxxx_x__xx_("õËÅÓ±¾ÿ\u0096°µ\u008C\u0082\u009EgXthpTYG", "ì·é\u0019ü¬"), 0, false))
                {
                    Sensitive = false
                };
                _x____xx_x_x___xxx.SubMenu.Items.Add(_x_x__x__x__x);
                return _x____xx_x_x___xxx;
            }

            foreach (var node in nodes)
            {
                var _xxx__x_x_______x_xx____x = __xxx_xxxxx_xxxxx_xxx___.__x__x_x_xxxx_xx_xxxxxxx(node.Name, false);
                // Checked only when the current target exists and its id equals node.Id; with no
                // target, no entry is checked.
                if (__xx____x_x_xxx_x_x__xx_._xxx___xxx___x_xxxxx__x_.__x_xx__xxxx__xxx__xx_x_._x_xxx__x_x_xx__xxxx_xx != null && node.Id ==
                    __xx____x_x_xxx_x_x__xx_._xxx___xxx___x_xxxxx__x_.__x_xx__xxxx__xxx__xx_x_._x_xxx__x_x_xx__xxxx_xx._____xxx_xxx___xxxxx__)
                {
                    _xxx__x_x_______x_xx____x.Checked = true;
                }

                _xxx__x_x_______x_xx____x.Clicked += (___xxx__x___x__xx_____, _x______xx_xx_x_xxxx__xx) =>
                {
                    // On click the node is resolved through the source captured at build time, and
                    // the result is passed to the current target holder.
                    var _x___xxxxxx_xxx_xx____xxx_xx_x_xx_ = _xx_xxx__x__x__x_x_xxxxx._xxx_x__xx_xx_xxx_xx_xx_(node);
                    __xx____x_x_xxx_x_x__xx_._xxx___xxx___x_xxxxx__x_.__x_xx__xxxx__xxx__xx_x_._____x_x___x_x__x_xxxx(_x___xxxxxx_xxx_xx____xxx_xx_x_xx_);
                };
                _x____xx_x_x___xxx.SubMenu.Items.Add(_xxx__x_x_______x_xx____x);
            }

            return _x____xx_x_x___xxx;
        }

        /// <summary>
        /// Returns null when the source or its nested object is missing. The enum argument picks
        /// the mode: the flagged mode has no create entry, uses an empty network list and takes its
        /// root id from a different field.
        /// </summary>
        private static MenuItem __x__xxx_x_xx__x_x(_x__x_xx_xxx___x__x_x _x__x_xxx___x_x_x__xx___,
                                                   _x_x_xxxx__xxx__x_xxxx_ _xxxx___x______x__x_x_x_)
        {
            var _x_xxx_xx___x_x_x__xx__x = __xx____x_x_xxx_x_x__xx_.___x__xxx___xxx____x_xx;
            // True only for that single enum member; every other value takes the normal path.
            var _x_x__x__xx_xx_x = _xxxx___x______x__x_x_x_ == _x_x_xxxx__xxx__x_xxxx_.__x___x__xxxxxx_______x_;
            var _x_xx_x__xx____net = new MenuItem(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_x_x__x__xx_xx_x
                ? __x_xxx___xxxxxx_x__xx_("Self branch (abandoned)", "\u00A0cÆ\u00031LÈ")
                : __x_xxx___xxxxxx_x__xx_("Self branch ...", "}\u0017æÇüÏaÓ\u008AÀ\u0004¬d¾"), 0, false));

            if (_x_xxx_xx___x_x_x__xx__x == null || _x_xxx_xx___x_x_x__xx__x._xxxx_xxx_xxx_xxxxx._x_xx__xxxx_x_xxx_xxx__x == null)
            {
                return null;
            }

            _x_xx_x__xx____net.SubMenu = new _x__xxx__x________xx__x_();
            if (_____xxx_xx_____xxxx_xxx._xxx_x__x_x__xxxxxxx_x__)
            {
                return _x_xx_x__xx____net;
            }

            // In the flagged mode the list stays empty. Otherwise it holds the Ids from the Data
            // of a call keyed by the current id, made with false and true as its extra flags.
            var networks = _x_x__x__xx_xx_x
                ? new List<Guid>()
                : _x_xxx_xx___x_x_x__xx__x._________x__xxx_xx____x(__xx____x_x_xxx_x_x__xx_
                    ._____xxxxxxxxxx__x
                    ._x_xx__xxxx_x_xxx_xxx__x.Id, false, true).Data.__xxxx_xxxxx_xxx_x_x___x.Select(_x__xx_x____xx_x__xx_xxx => _x__xx_x____xx_x__xx_xxx.Id)
                    .ToList();
            // Create permission on the same id. When it is false, the create entry is still shown
            // but disabled.
            var canCreate = _x_xxx_xx___x_x_x__xx__x.__x__xx__x__x___xxx_x_(_x__x_____x_x_x____xx_x.Create, __xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x._x_xx__xxxx_x_xxx_xxx__x.Id);
            var items = _x_xxx_xx___x_x_x__xx__x._xxxxxx_xx_xx__xx__xxx();

            if (!_x_x__x__xx_xx_x)
            {
                var _x__x_xx__xx_xx_x_xx____ = new MenuItem(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(__x_xxx___xxxxxx_x__xx_("Open new ...", "Open new..."), 0, false));

                if (canCreate)
                {
                    _x__x_xx__xx_xx_x_xx____.Clicked += (___xxx__x___x__xx_____, _x______xx_xx_x_xxxx__xx) =>
                    {
                        // While this static condition is false, a message built from two strings
                        // is shown and nothing is created.
                        if (!__x_x_____xx___x___xx_xx.___xxxx_x_xx_x_xxx___x)
                        {
                            __x_x_____xx___x___xx_xx.__x___xxxx_x_x_x_x_x_x_x.__x_xxxxx___xx__xxx__x__(
                                _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(__x_xxx___xxxxxx_x__xx_("", "\u0099Å+ÑÚ¡ô"), 0, false),
                                _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(__x_xxx___xxxxxx_x__xx_("", "\u000B8\u0004\u0084Þ¯"), 0, false));
                            return;
                        }

                        // Otherwise a new object is built from the shared holder, the nested
                        // object's id and two enum values, and then started by the following call.
                        var _x_xx_xx_xxxx = new __x_x__xx_x_xx__x_______(__xx____x_x_xxx_x_x__xx_._xxx___xxx___x_xxxxx__x_,
                            _x_xxx_xx___x_x_x__xx__x._xxxx_xxx_xxx_xxxxx._x_xx__xxxx_x_xxx_xxx__x.Id,
                            _xxx__x_x_xx_x__x____x_.Network,
                            __x______x___xxxx__x_x_x.New);
                        _x_xx_xx_xxxx.___xx_x_x_xx_x__x__();
                    };
                }
                else
                {
                    _x__x_xx__xx_xx_x_xx____.Sensitive = false;
                }

                _x_xx_x__xx____net.SubMenu.Items.Add(_x__x_xx__xx_xx_x_xx____);
                // A separator follows the create entry only when there are items to list after it.
                if (items._____xx_____xxxx__x___x_ > 0)
                {
                    _x_xx_x__xx____net.SubMenu.Items.Add(____x___xx___x__xxx____x());
                }
            }

            // The check is strictly greater than the limit: with a limit of 50, 73 items add this
            // disabled entry and 50 do not. Its label is formatted with string.Format from the
            // limit and the total count.
            if (items._____xx_____xxxx__x___x_ > _________x_xxxxxx______)
            {
                var dots = new MenuItem { Sensitive = false };
                dots.Label =
                    string.Format(
                        _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(__x_xxx___xxxxxx_x__xx_("ÔÅÔÝÔÛ¦ä\u0095±¬\u0096\u0081\u0095\u0082jdvU~^lYT7'$\u001881\r\u0014\t",
                            "\u007F¬&G@å·8$"), 0, false), _________x_xxxxxx______,
                        items._____xx_____xxxx__x___x_);
                _x_xx_x__xx____net.SubMenu.Items.Add(dots);
            }

            // The root id and the optional Guid depend on the mode. The flagged mode takes both
            // from fields of the nested object; the normal mode uses the Id of a nested member and
            // passes null for the Guid.
            var _xxxx_xxx_xxx_xxxxx_xxx____x_______xx__x_xx = _x_x__x__xx_xx_x
                ? _x_xxx_xx___x_x_x__xx__x._xxxx_xxx_xxx_xxxxx._xxx____x_______xx__x_xx
                : _x_xxx_xx___x_x_x__xx__x._xxxx_xxx_xxx_xxxxx.___xxxxx_x_xxx__x__x.Id;
            var _xxxx_xxx_xxx_xxx___x___ = _x_x__x__xx_xx_x ? _x_xxx_xx___x_x_x__xx__x._xxxx_xxx_xxx_xxxxx._____xxx____x_x_xxx_xx_ : (Guid?)null;
            // Fills the submenu from the items' collection, starting at 0, using the network ids
            // and the two values chosen above.
            _x__xx_xx_x__x_xxxxxx__x(_x_xx_x__xx____net, items._x__x_x_x_xxx_x_xx_x_x_x.__x_x____x_x__x_x__x_x_x,
                0, networks, _xxxx_xxx_xxx_xxxxx_xxx____x_______xx__x_xx,
                _xxxx_xxx_xxx_xxx___x___, false);

            return _x_xx_x__xx____net;
        }
    }
}
