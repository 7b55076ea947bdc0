using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using WelreLio.___x___x_____xx_x__xxx__x;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio._xx_x_x__x__x_xxx_xxxx_;
using WelreLio._xx_xx_x__xx______x____x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxxx__x_xx__x___x_xx_;
using Xwt;
using Xwt.Drawing;
using ___x____x_x__x_x_x__xxx_;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public partial class RelatedThoughtsPanel : Xwt.VBox
    {
        private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger _______xx__x___x_xx_x_x = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger("TheGraph");
        private static readonly int _xx__xxxxxxxx___x___x__ = 252;

        public void __xxx__xx_x_xxxxx__xx___(List<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx> thoughts)
        {

            foreach (var item in __xxxx_xxxxx_____x__x_xx.Values)
            {
                if (item.__xxx_x_x_x_____xx_xxxx != null)
                {
                    item.__xxx_x_x_x_____xx_xxxx.Dispose();
                    item.__xxx_x_x_x_____xx_xxxx = null;
                }
            }
            __xxxx_xxxxx_____x__x_xx.Clear();

            _x___x__x_xx__x__xx_x___ = null;

            var ind = 0;
            foreach (var i in thoughts)
            {
                var grNode = new _____xxxxxx_x_______x_(__xx_xxx__x_xx__x__xxx._x__x__x___xx__x_xx___x, true, __xx_x___x__x__x_xx_x._____xxxxx__xxxxxx_xxx_, i, false, 0, null, null)
                {
                    _xx____x__x_x_x_xx_x_x__ = _x_x_x__x__xx_x___x_x_,
                    BackgroundColor = ___x__x_xx_xxxx_x__xx_x,
                    __x_xxx_x__x_x_xxxx__xxx = __x__xxxx_xx_xx__xx_xxx_,
                    _xx__x_x_x__xxx_x_x__x__ = i._xx___x_xx_xxx__xxx_xx__,
                    HeightRequest = 20,
                    _x_xxx_xx_x_x__xxx__x = ind,
                    _xxx_x_xxx_xx____x_xx = __x_x_xxxxx__x__x_x_x__x,
                    _x_xx__x_x__xxx_xxx_xxx = _x___x_x____xx__xx____x
                };
                if (i.ForgottenDateTime.HasValue)
                {
                    var nv = grNode._xx____x__x_x_x_xx_x_x__;
                    nv.Alpha = 0.5;
                    grNode._xx____x__x_x_x_xx_x_x__ = nv;
                }

                if (!string.IsNullOrEmpty(i.___x_____xxxxxx__x___xx_._x_______x____xxx___x___))
                {
                    if (i.___x_____xxxxxx__x___xx_._xx_xx___x___x____xxx___ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__x_xx__x_xx__xxxxx.Icon)
                    {
                        // Icona
                        try
                        {
                            if (i.___x_____xxxxxx__x___xx_._x_______x____xxx___x___.StartsWith(__xx_x_xxx_xxxx__x_xxx_x(")ìîÐëÁÎÀ\u009Bÿ¬¸´ö", "by\u0016\u008BM")))
                            {
                                grNode.__xxx_x_x_x_____xx_xxxx = _xxxxx_____x_xxxx___x.Images.
                                    _xxx_xxx_xx_x_x_xxxx_xx(typeof(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx).Assembly,
                                    i.___x_____xxxxxx__x___xx_._x_______x____xxx___x___).
                                    WithBoxSize(12);
                            }
                            else
                            {
                                grNode.__xxx_x_x_x_____xx_xxxx = _xxxxx_____x_xxxx___x.Images.
                                    _xxx_xxx_xx_x_x_xxxx_xx(i.___x_____xxxxxx__x___xx_._x_______x____xxx___x___).
                                    WithBoxSize(12);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            _______xx__x___x_xx_x_x.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(__xx_x_xxx_xxxx__x_xxx_x("`TP_1<&93D\u001C\u001A\u0010ìâ®áîÚÃßß\u009F²¢ô·\u008D\u0088\u0094×\u008Cc~{nPJU\u0017W&#=tA<\u0007\u0019\u0008ããæ¹éã\u008E\u0088\u009C¸ú¬ôÿ²\u0085\u009B\u008Edbe8QG@Q\u001B\u007Fir,o\u0018N_ZÈëàø½ôÊÆÑàúî÷§Ñ\u0097ÓÂ\n|=h", "Ø*\u0087\u009A]"), new object[]{i.Id, i.Name, i.___x_____xxxxxx__x___xx_._x_______x____xxx___x___, ex}), 1188);
                        }



                    }
                    else if (_x_x_x__xxx__x___x_x_.____xx_xxx_x________x_x(i.___x_____xxxxxx__x___xx_._x_______x____xxx___x___))
                    {
                        try
                        {
                            grNode.__xxx_x_x_x_____xx_xxxx = _xxxxx_____x_xxxx___x.Images._x_xxxxx_x__xx__x_x___(i.___x_____xxxxxx__x___xx_._x_______x____xxx___x___, 200000).WithBoxSize(12);

                        }
                        catch (System.Exception ex)
                        {
                            _______xx__x___x_xx_x_x.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(__xx_x_xxx_xxxx__x_xxx_x("ÚÞÎÑË¶\u00A0¿¹þ\u0092\u0084\u009A\u0096g)degLBT\u001A5'o:2\u0005\u000FR\nåæüöô\u0083ØÔËÊª¹ô¯\u008A\u0086\u0085\u0090\u0096r-}xMG\u001E\u0017j-#&=\t\u001CO?9¤¶²â\u0090Ú\u0082\u0095è«¥¤¿·\u0092Íº\u009Ano1%?\u0004V\u0005F`ep\u001E=\n\u0002S*àüç¶\u00A0\u0084\u0089É\u008B½åôß§Ð\u0097", ""), new object[]{i.Id, i.Name, i.___x_____xxxxxx__x___xx_._x_______x____xxx___x___, ex}), 1194);
                        }

                    }
                    else
                    {
                        grNode.__xxx_x_x_x_____xx_xxxx = _xxxxx_____x_xxxx___x.Images._xx_xx_xx___xxxxxx_xx(i.___x_____xxxxxx__x___xx_._x_______x____xxx___x___,
                                        12);

                    }
                }

                if (i.__xxxxx____xx____x__x_xx.HasValue)
                {
                    grNode._xx____x__x_x_x_xx_x_x__ = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(i.__xxxxx____xx____x__x_xx.Value);
                }
                if (i.___xx_x__x__x_xxx__xxxxx.HasValue)
                {
                    grNode.__x_xxx_x__x_x_xxxx__xxx = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(i.___xx_x__x__x_xxx__xxxxx.Value);
                }
                grNode._xx_x_xxxx_x__x______xx_ = new Action<__x_x_xx__x_____xxxxx_x, int, bool>((node, position, altAction) =>
                {
                    if (altAction)
                    {
                        __xxx_x__xx_x_x__xx_xx__._xx_x__xx__xx__x_xxx_xx_(node._xx_____xxxx_x_x_x_xx_x.Id);
                        return;
                    }
                    var cm = Keyboard.CurrentModifiers;
                    if (cm.HasFlag(ModifierKeys.Control) || cm.HasFlag(ModifierKeys.Command))
                    {
                        ____xxx_xx_____x___x.__xx_x_x__x_xxx_xxx___x(node._xx_____xxxx_x_x_x_xx_x);
                        return;
                    }

                    node.Selected = true;
                    if (_x___x__x_xx__x__xx_x___ != null)
                        _x___x__x_xx__x__xx_x___.Selected = false;
                    _x___x__x_xx__x__xx_x___ = (_____xxxxxx_x_______x_)node;
                    if (((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx)node._xx_____xxxx_x_x_x_xx_x).ForgottenDateTime.HasValue)
                    {
                        ____xxx_xx_____x___x.__xx_xx____x_xx__xxxx___(true);
                        if (____xxx_xx_____x___x.__xxx__x_xxxxx__xx_x__x != null)
                            ____xxx_xx_____x___x.__xxx__x_xxxxx__xx_x__x.__xx_xxxx_xx__xxxx___x__();
                    }
                    if (!____xxx_xx_____x___x._x______x__xx__x_x_xxxxx(node._xx_____xxxx_x_x_x_xx_x.Id).HasAnyErrors())
                    {
                        try
                        {
                            ____xxx_xx_____x___x._x______xxx__xxxx______x(node._xx_____xxxx_x_x_x_xx_x.Id, true, null);
                            return;

                        }
                        catch (WelreLio._xxxx__x__xxx_xx_xx_x_x_._____x_x_xx__x_xxx___x_)
                        {
                            var msg = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xx___x__xxxx__xxx(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xx_x_xxx_xxxx__x_xxx_x("", ""), 0, false), ____xxx_xx_____x___x.___x___xxxx_xx__x___xx_, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Information, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Ok);
                            _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(msg);
                            return;
                        }
                    }
                    var v = _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__;
                    var msg1 = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xx___x__xxxx__xxx(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xx_x_xxx_xxxx__x_xxx_x("\u009Aª¦²\u0096\u009FÜ\u00ADigzquPe]u/))0.\"\u001C\u0010\u0011\u0013çïøþ", ""), 0, false), ____xxx_xx_____x___x.___x___xxxx_xx__x___xx_, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Information, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Ok);
                    v._xxx______xxx_____xxxxx_(msg1);
                });
                __xxxx_xxxxx_____x__x_xx.Add(ind, grNode);

                this._x______xx_______x_xx___.PackStart(grNode);
                ind++;
            }
        }

        void _x_____x__xxx_xx______x()
        {
            if (_____xx__xxxx____xxx_x__.Count >= _xxx___x__x_x_______) return;
            var n = ____xxx_xx_____x___x.
                _x_xxx_x____xx_xxxxx_x_x(_x____x_xx_xxxxx_______x, _____xx__xxxx____xxx_x__.Count,
                _xxx___x__x_x_______ - _____xx__xxxx____xxx_x__.Count);
            _____xx__xxxx____xxx_x__.AddRange(n.Thoughts);
        }

        public void __xx_xx_x_____x__x__x__(bool select)
        {
            if (_____xx__xxxx____xxx_x__ == null || _____xx__xxxx____xxx_x__.Count == 0) return;
            _x_____x__xxx_xx______x();

            var idstoMerge = _____xx__xxxx____xxx_x__.Select(x => x.Id).
                ToList();
            
            ____xxx_xx_____x___x.
                __x_x__x_x_xxx_x_x_xx_x_._xx__xxxx__x_xxx_x_xxx_(idstoMerge, !select, false);
        }

        public void _x_x_xxxx___xx_xx_x_xxx_()
        {
            if (_____xx__xxxx____xxx_x__ != null && _____xx__xxxx____xxx_x__.Count > 0)
            {
                _x_____x__xxx_xx______x();

                var idstoMerge = _____xx__xxxx____xxx_x__.Where(x => x.ForgottenDateTime.HasValue).
                    Select(x => x.Id).
                    ToList();
                var r = ____xxx_xx_____x___x._xx_xx__x_xxxx__x____xx(idstoMerge, true);
                foreach (var t in r.Thoughts)
                {
                    if (!t.ForgottenDateTime.HasValue)
                        idstoMerge.Remove(t.Id);
                }
                

                if (_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxxx__x_xx__xx__(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xx_x_xxx_xxxx__x_xxx_x("\u001D\t\u0006\u0002\u001A\u001B\u00ADÎôôúÒÈæÞ²¦¢£»\u0081Â¤\u009Bpgyyy", ""), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xx_x_xxx_xxxx__x_xxx_x("øª«½·¸È©\u0091\u0097f~tJzVBFO'-~\u00141\u000B\n\u001A\u0008ìéûÿòÊûÀÖ\u00AD·º", "2J\u0081¾¤"), idstoMerge.Count.ToString(__xx_x_xxx_xxxx__x_xxx_x("ý\u008A", "P\u0081úæ\u0007b³Ó"))),
                    WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xx_x_xxx_xxxx__x_xxx_x("òÂÊ±£½ô®£", "\u00ADa\u00ADóª}ï"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xx_x_xxx_xxxx__x_xxx_x("7\t÷þþö±åÌÚØ§¥", "z:Òí2¨%§W\\\u009D"), 0, false)) == WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xx_x_xxx_xxxx__x_xxx_x("", ""), 0, false))
                {
                    ____xxx_xx_____x___x.__xx___x_xxxx_______xxx_(idstoMerge);
                    _xxx_xxxx_xxxx__x_x__x__(null, null);
                }
            }
        }

        public void __x___x____xx_xxx__x_xx()
        {
            if (_____xx__xxxx____xxx_x__ != null && _____xx__xxxx____xxx_x__.Count > 0)
            {
                _x_____x__xxx_xx______x();

                var ids = _____xx__xxxx____xxx_x__.Select(x => x.Id).
                    ToList();
                ____xxx_xx_____x___x._x____xx__x_xx_x_xx_x___(ids);
            }
        }

        public void _xxxxx__x_xx__x___x_xx_(int days)
        {
            if (_xxx_xx___xxx____x____xx == null) return;
            __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__._xx__xx_xx__x____xxx_x_();
            var prev = System.DateTime.Now.AddDays(days * -1);
            var nw = System.DateTime.Now;
            _xxx_xx___xxx____x____xx._x__x_x_xx_xxxx__xxx_x_x._xx_x_xx__x_x__xx__xxx_ = prev;
            _xxx_xx___xxx____x____xx.__xx_x_x___xxxxx_xxxxx__._xx_x_xx__x_x__xx__xxx_ = 
                (nw.Date == nw ? nw : (nw + System.TimeSpan.FromDays(1)).Date);
        }

        private class ___xxxxx_____x____xxx_x_ : __xx_x___xxxxxxxx_x_x_x
        {
            public Xwt.VBox __xxx_xx__xxx__xx__x_x_;
            const int _x__xxx_xxx__xx__xxx_xx = 1;


            public ___xxxxx_____x____xxx_x_(Xwt.Widget parent, bool scrollable)
                : base(parent)
            {
                this.ScreenBounds = new Xwt.Rectangle(0, 0, 0, 0);


                __xxx_xx__xxx__xx__x_x_ = new Xwt.VBox();

                var v = new _x_xx____xx_xx__xx_x_x__();
                v.VerticalScrollPolicy = scrollable ? Xwt.ScrollPolicy.Automatic : Xwt.ScrollPolicy.Never;
                v.HorizontalScrollPolicy = Xwt.ScrollPolicy.Never;

                v.Content = this.__xxx_xx__xxx__xx__x_x_;
                v.Margin = 1;
                v.BackgroundColor = _x__xx__xx__xxxx_xx__x_.____xxx_x__x_xxxxxx__xx_;

                this.ShowInTaskbar = false;
                this.Decorated = false;
                this.Resizable = false;
                this.Padding = 0;
                var v1 = new Xwt.VBox();
                v1.BackgroundColor = _x__xx__xx__xxxx_xx__x_.Separator;
                v1.PackStart(v, true);
                this.Content = v1;

            }


            public void __xx____xx_x__xx__xx___x(Xwt.Rectangle targetBounds, Xwt.Screen screen)
            {
                // Set initial size
                this.__xxx_xx__xxx__xx__x_x_.HeightRequest = -1;
                double di = this.__xxx_xx__xxx__xx__x_x_.Surface.GetPreferredSize().Height;
                di += 2;
                var rr = __xx_x___xxxxxxxx_x_x_x.
                    __x_xxxx__x_xxxx_xxxx_x(targetBounds, di, RelatedThoughtsPanel._xxxxxx________x__x_xx_x, screen, false);
               
                this.ScreenBounds = rr;

                this.Show();

                if (WelreLio.Common.ClientInfo.IsWindows)
                {
                    this.ScreenBounds = rr;
                }
            }
        }

        private partial class _x_xx__x_xx_x___x__xxx_ : ___xxxxx_____x____xxx_x_
        {
            private List<Guid> _x__xx_xx_x__xxxxxx_xx;
            public SelectThoughtType _xx_xxxx__x_____xx_xxx_;
            public SelectLinkType _xx_x_xx_xx_xxx_x___x_x;

        }
    }

}
