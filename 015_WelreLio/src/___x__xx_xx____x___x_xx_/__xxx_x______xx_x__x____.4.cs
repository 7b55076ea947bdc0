using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
#if !XF
using Xwt.Drawing;
#endif
using Xwt;
using WelreLio;
namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public partial class __xxx_x______xx_x__x____
    {
        static MenuItem _xx_xxx_xx_xxx_xx__x____(__xx_x_x_xxx_xxx_xx_ context)
        {
            var capp = __x__xxx______x_x_x_____._x___x_xxx_xx_x_x__xx_xx;
            var item = new MenuItem(___xx_xxx_________xx_x__.Localization.GetText(__x_xxxxxx_x_xxx_xx___("", "#\u0003ÅôHíQ5&"), 0, false));
            if (capp.______xxxxxx_x_xx_x_x_x_.___xx_xxx____x__xxxxxx_ == null)
                return item;

            var nodeItem = new _xxxxx_x____x__xx__x__x_();
            item.SubMenu = nodeItem;

            var tg = capp.______xxxxxx_x_xx_x_x_x_.___xx_xxx____x__xxxxxx_.TypeId == null ? Guid.Empty : capp.______xxxxxx_x_xx_x_x_x_.___xx_xxx____x__xxxxxx_.TypeId.Value;

            MenuItem mitem;
            var s = ___xx_xxx_________xx_x__.Localization.GetText(__x_xxxxxx_x_xxx_xx___("", "ó«\u009E\"x¸\u001F²§"), 0, false);
            var allowed = capp._xxx___xx_x____x(_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxx_xxxxx_xxxxxxxxxx__.Manage, capp.______xxxxxx_x_xx_x_x_x_.___xx_xxx____x__xxxxxx_.Id);
            if (tg == Guid.Empty)
            {
                mitem = __x_x__xx____xx_xxx__.___x_xx_x_xxxxxx___xxx__(s, true);
                if (allowed)
                    mitem.Clicked += (sender, e) =>
                        {
                        };
                else
                    mitem.Sensitive  = false;
            }
            else
            {
                mitem = new MenuItem(s);
                if (allowed)
                    mitem.Clicked += ( (sender, e) =>
                        {
                            capp._x___x__x_xxxxx_x_xxx(capp.______xxxxxx_x_xx_x_x_x_.___xx_xxx____x__xxxxxx_.Id, Guid.Empty);
                        } );
                else
                    mitem.Sensitive = false;
            }
            __xx_xx_xxx_xx____(mitem);

            nodeItem.Items.Add(mitem);

            var emitem = new MenuItem(___xx_xxx_________xx_x__.Localization.GetText(__x_xxxxxx_x_xxx_xx___("", "þl\u009E\u008A"), 0, false));
            if (allowed)
                emitem.Clicked += (sender, e) =>
                    {
                        if (!_xxxxxxxx_xx__x___xx_x__._xxxxx_xxxxxxxxxx_xxxx__)
                        {
                            _xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx.___xx_x_xxx_____xxx____x(___xx_xxx_________xx_x__.Localization.GetText(__x_xxxxxx_x_xxx_xx___("", "ùÓ)\\\u008FÂiÄäw8"), 0, false), ___xx_xxx_________xx_x__.Localization.GetText(__x_xxxxxx_x_xxx_xx___("", "çcE!ä\u0085Y#"), 0, false));
                            return;
                        }
                        var tentry = new _xx_xxxx_xxx_x__xx_x__xx(__x__xxx______x_x_x_____.___x_______x_x_x_xx_x__, capp, capp.______xxxxxx_x_xx_x_x_x_.___xx_xxx____x__xxxxxx_);
                        tentry._xx_x_xx__x__xxxx___x_();
                    };
            else
                emitem.Sensitive     = false;
            __xx_xx_xxx_xx____(emitem);

            nodeItem.Items.Add(emitem);

            nodeItem.Items.Add(__x_xx___xxx_x_x___x_x__());

            var g = capp.___xx_x_xx_xxxxx_xxx_x_();
            _x_x__x_x_x__xx___x____x(item, g._xxxx____xxxx_x__xx_x__x.___x___x_xx_x_xx__x_x__x, "", tg);

            return item;
        }

        static void _x_x__x_x_x__xx___x____x(MenuItem parentItem,
            List<_x_______xxx_xxx__x_x_.___xx____x_x___x_xx_____<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx_x_x__xx_xxxx__xxx>> types,
            string prefix, Guid selectedTypeId)
        {
            var capp = __x__xxx______x_x_x_____._x___x_xxx_xx_x_x__xx_xx;
            var allowed = capp._xxx___xx_x____x(_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxx_xxxxx_xxxxxxxxxx__.Manage, capp.______xxxxxx_x_xx_x_x_x_.___xx_xxx____x__xxxxxx_.Id);

            foreach (var a in types)
            {
                var aaye = a._xxxxxx_xxxxx_____xx__;
                if (selectedTypeId == aaye.Id)
                {
                    var checkItem = __x_x__xx____xx_xxx__.___x_xx_x_xxxxxx___xxx__(prefix + aaye.Name, true);
                    if (allowed)
                        checkItem.Clicked += ( (sender, e) =>
                            {
                                capp._x___x__x_xxxxx_x_xxx(capp.______xxxxxx_x_xx_x_x_x_.___xx_xxx____x__xxxxxx_.Id, Guid.Empty);
                            } );
                    else
                        checkItem.Sensitive = false;
                    __xx_xx_xxx_xx____(checkItem);

                    parentItem.SubMenu.Items.Add(checkItem);
                }
                else
                {
                    var item = new MenuItem(prefix + aaye.Name);
                    if (allowed)
                        item.Clicked += ( (sender, e) =>
                            {
                                capp._x___x__x_xxxxx_x_xxx(capp.______xxxxxx_x_xx_x_x_x_.___xx_xxx____x__xxxxxx_.Id, aaye.Id);
                            } );
                    else
                        item.Sensitive = false;
                    __xx_xx_xxx_xx____(item);

                    parentItem.SubMenu.Items.Add(item);
                }

                _x_x__x_x_x__xx___x____x(parentItem, a.___x___x_xx_x_xx__x_x__x, prefix + __x_xxxxxx_x_xxx_xx___("4;", ""), selectedTypeId);
            }
        }

        static MenuItem _xx_xx___x__x_xx_x_x_x_(__xx_x_x_xxx_xxx_xx_ context)
        {
            var item = new MenuItem(___xx_xxx_________xx_x__.Localization.GetText(__x_xxxxxx_x_xxx_xx___("z[+9}\t\u0004\u0004\n\u0015\tíäüÍÙ×Ë", "ØMËEÓ>\u0016WB\u009B`üj\u009B|"), 0, false));
            item.SubMenu = new _xxxxx_x____x__xx__x__x_();
            var capp = __x__xxx______x_x_x_____._x___x_xxx_xx_x_x__xx_xx;

            Guid t = Guid.Empty;

            Guid last;
            if (capp.______xxxxxx_x_xx_x_x_x_._xx_xxx_x_xx___x_xx_xx_ != null && capp.______xxxxxx_x_xx_x_x_x_._____xxx_x_xx_x___x__x_.Contains(capp.______xxxxxx_x_xx_x_x_x_._xx_xxx_x_xx___x_xx_xx_.Id))
            {
                t = capp.______xxxxxx_x_xx_x_x_x_._xx_xxx_x_xx___x_xx_xx_.TypeId ?? Guid.Empty;
                last = capp.______xxxxxx_x_xx_x_x_x_._xx_xxx_x_xx___x_xx_xx_.Id;
            }
            else
            {
                if (capp.______xxxxxx_x_xx_x_x_x_.____xx______xxxxx_xxx_(capp.______xxxxxx_x_xx_x_x_x_._____xxx_x_xx_x___x__x_[0], out var aaa, ___x___________xx_x_xx.______xxx_xx_x____x_._xx_xx___x_xx____x__xx.Cached))
                    t = aaa.____x_xxx___x__x__xxxxxx.TypeId ?? Guid.Empty;
                last = capp.______xxxxxx_x_xx_x_x_x_._____xxx_x_xx_x___x__x_[0];
            }

            if (t != Guid.Empty)
            {
                // keep the type only if all selected nodes share it
                foreach (var n in capp.______xxxxxx_x_xx_x_x_x_._____xxx_x_xx_x___x__x_)
                {
                    if (n != last)
                    {
                        if (capp.______xxxxxx_x_xx_x_x_x_.____xx______xxxxx_xxx_(n, out var v, ___x___________xx_x_xx.______xxx_xx_x____x_._xx_xx___x_xx____x__xx.Cached))
                            if (v.____x_xxx___x__x__xxxxxx.TypeId == t)
                                continue;
                        t = Guid.Empty;
                        break;
                    }
                }
            }

            var ri = new MenuItem(__x_xxxxxx_x_xxx_xx___("", ""));
            if (!capp._xxx__xxxxxx___xxx_x__x_(true))
                ri.Sensitive = false;

            ri.Clicked += (sender, e) =>
                {
                    if (capp._xxx__xxxxxx___xxx_x__x_(false))
                        capp._____xx_xx_x__xx_x_____x(capp.______xxxxxx_x_xx_x_x_x_._____xxx_x_xx_x___x__x_.ToList());
                };
            __xx_xx_xxx_xx____(ri);

            item.SubMenu.Items.Add(ri);

            var le = new MenuItem(___xx_xxx_________xx_x__.Localization.GetText(__x_xxxxxx_x_xxx_xx___("\u0019>\u000C\u001C^9\u001BòØêêÄ", "C©³³c"), 0, false));
            if (!capp._xxx__xxxxxx___xxx_x__x_(true))
                le.Sensitive = false;

            le.Clicked    += (sender, e) =>
                {
                    if (capp._xxx__xxxxxx___xxx_x__x_(false))
                    {
                        var dlg = new ___xxx_x_xxxx_x__x_xxx_x(__x__xxx______x_x_x_____.___x_______x_x_x_xx_x__, capp.______xxxxxx_x_xx_x_x_x_._____xxx_x_xx_x___x__x_.ToList(), _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___x_xx__xxxxxxx_x__x.Jump, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Link);
                        dlg._xx_x_xx__x__xxxx___x_();
                    }
                };
            __xx_xx_xxx_xx____(le);

            item.SubMenu.Items.Add(le);
            item.SubMenu.Items.Add(__x_xx___xxx_x_x___x_x__());

            var types = capp.___x_x_x__xxxxx_x___x__();

            _xxx_x___x_x___x_x___xx(item, types._xxxx____xxxx_x__xx_x__x.___x___x_xx_x_xx__x_x__x, 0, t, true);

            return item;
        }

        public static void __xx_xx_xxx_xx____(MenuItem menuItem) =>
            _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xxxxxx____x_x__xxx_xx(menuItem, _xxxxxxxx_xx__x___xx_x__._x__xx_x_xxx_x_xxxxxxx_x ? __x_xxxxxx_x_xxx_xx___("IuiId_S[\u0008)=/(\u001C\n\u001B", "") : __x_xxxxxx_x_xxx_xx___("", "<\u009AàÛ\u0093þAC"));

        static MenuItem _x__x_x_xxx__x__xx_xxx_(__xx_x_x_xxx_xxx_xx_ context)
        {
            var item = new MenuItem(___xx_xxx_________xx_x__.Localization.GetText(__x_xxxxxx_x_xxx_xx___("", ""), 0, false)) { SubMenu = new _xxxxx_x____x__xx__x__x_() };

            var capp = __x__xxx______x_x_x_____._x___x_xxx_xx_x_x__xx_xx;

            var x = new MenuItem(___xx_xxx_________xx_x__.Localization.GetText(__x_xxxxxx_x_xxx_xx___("", "5®\u0004¾@\u001C"), 0, false));
            if (!capp._xxx__xxxxxx___xxx_x__x_(true))
                x.Sensitive = false;

            x.Clicked += (sender, e) =>
                {
                    if (capp._xxx__xxxxxx___xxx_x__x_(false))
                        capp.____x_x_x__x____x__x____(capp.______xxxxxx_x_xx_x_x_x_._____xxx_x_xx_x___x__x_.ToList(), 1);
                };
            __xx_xx_xxx_xx____(x);

            item.SubMenu.Items.Add(x);

            var y = new MenuItem(___xx_xxx_________xx_x__.Localization.GetText(__x_xxxxxx_x_xxx_xx___("", "ïÂ+Þ\u009EYöR"), 0, false));
            if (!capp._xxx__xxxxxx___xxx_x__x_(true))
                y.Sensitive = false;

            y.Clicked += (sender, e) =>
                {
                    if (capp._xxx__xxxxxx___xxx_x__x_(false))
                        capp.____x_x_x__x____x__x____(capp.______xxxxxx_x_xx_x_x_x_._____xxx_x_xx_x___x__x_.ToList(), 0);
                };
            __xx_xx_xxx_xx____(y);

            item.SubMenu.Items.Add(y);

            return item;
        }

        public static List<_xx__x_x__xx_x___x_xx_.___x__xxx_xx___xx_xx_x> _xxxxx_x__xx_xxxx___x_(string filter)
        {
            var l = new List<_xx__x_x__xx_x___x_xx_.___x__xxx_xx___xx_xx_x
            >();

            var regex = new Regex(_xx_x_x_xxx_x_xx__xx_ + filter, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (var pc in ___x_xx_xxx_xx_xxxxxxx_x)
            {
                if (pc._xxx_x_xx__xx_x_xx_x___)
                {
                    var x = __x_xx__xx__x___xx_x___.__x_xx_x_x_x__xxxx______(pc);
                    if (regex.IsMatch(x))
                    {
                        var v = _xx__x_x__xx_x___x_xx_.___x__xxx_xx___xx_xx_x.___xxxxx_x_xx__xx_x_xxx_(__x_xx__xx__x___xx_x___._x_x_x___xx_x_x__xxx____(pc) + __x_xxxxxx_x_xxx_xx___("-*;", "") + x);
                        v._______x_x__xxxx_xx_x__ = pc.__x__xxx_x___xx_xxx_xx;
                        ____x__xx_xx_x___xxxxx_x binding = null;
                        foreach (var yz in pc._x_xx_x____xxxxx__xxx___)
                            if (yz is ____x__xx_xx_x___xxxxx_x)
                            {
                                binding = yz as ____x__xx_xx_x___xxxxx_x;
                                break;
                            }

                        if (binding != null)
                            v._x_xx_xx_x_x____xx_xxxx = __x_xx__xx__x___xx_x___.____xxxxx___xx__xx_xx__(binding);
                        else
                            v._x_xx_xx_x_x____xx_xxxx = null;

                        l.Add(v);
                    }
                }
            }

            return l;
        }

        static bool ___x___x__xxx_xx_xx___xx(Xwt.KeyboardKey key, Xwt.KeyboardKeyModifiers modifiers)
        {
            if (__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_ == null || __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_._x_x_x_x__x__x_x__x__xx_ == null)
                return false;

            if ((modifiers & Xwt.KeyboardKeyModifiers.Shift) != 0)
                return false;

            if (__xxx_xxxx_____xx_xx__xx._xxx__x_x_xxx__x_xx___x())
            {
                if (key.ConsoleKey == ConsoleKey.DownArrow)
                {
                    __xxx_xxxx_____xx_xx__xx._x___xxx___xxx_x_x__x__(1);
                    return true;
                }
                else if (key.ConsoleKey == ConsoleKey.UpArrow)
                {
                    __xxx_xxxx_____xx_xx__xx._x___xxx___xxx_x_x__x__(-1);
                    return true;
                }
            }

            if (_x___xxxx___xx__x_xx_xxx._xxx_x__x____x__x___x__x._xxx_______xx__xxx_xx_ != null)
            {
                if (key.ConsoleKey == ConsoleKey.DownArrow)
                {
                    _x___xxxx___xx__x_xx_xxx._xxx_x__x____x__x___x__x._xxx_______xx__xxx_xx_._x___xxx___xxx_x_x__x__(1);
                    return true;
                }
                else if (key.ConsoleKey == ConsoleKey.UpArrow)
                {
                    _x___xxxx___xx__x_xx_xxx._xxx_x__x____x__x___x__x._xxx_______xx__xxx_xx_._x___xxx___xxx_x_x__x__(-1);
                    return true;
                }
            }

            return false;
        }

        public static TimeSpan ___x___x_x_x__x__xx____ => DateTime.UtcNow - ____xxxx_xxx_x_xx_____x_;
    }
}
