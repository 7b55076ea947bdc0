using CalsaVia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using WelreLio;
using WelreLio.______x_______xx_xx___x_.__xxx_____x_xxx_x___xx__;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio._______x____xxxxx_x_xxxx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public partial class RelatedThoughtsPanel : VBox
    {
        public void _______x____xxxx_x_(object sender, EventArgs e)
        {
            if (!______x__xxx_x__xxx_xx_.__xx_x_x__xxxxxx_x_x_x || _x__xxxx_xx__xxx________)
            {
                return;
            }

            if (!__x_x__x___xxxxxxx____x)
            {
                ____xx_xxx___x__x_xx__x = _xxx_xx____xx_xxx_xxxx_._xx_x__x__xx__xx_x__x_x(((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_________xx_x_xxx_xx_x_x).__xx_xxxx__xxxxxxxx___._x_xx__xx___xxxxx__x___x._xxxx___xxx_xxx_x___xx_x._xx____xxx__x_xx____xxx);
                _xxxxx________xx_x_xx___ = _xxx_xx____xx_xxx_xxxx_._xx_x__x__xx__xx_x__x_x(((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_________xx_x_xxx_xx_x_x).__xx_xxxx__xxxxxxxx___._x_xx__xx___xxxxx__x___x._xxxx___xxx_xxx_x___xx_x.__x_x____xxx___xx_xxx___);
                __x_x__x___xxxxxxx____x = true;
            }

            if (_xxxx_xxx__xx_______x_x == 0)
            {
                _xxx_xx____xx_xxx_xxxx_.TimeoutInvoke(100, () =>
                {
                    try
                    {
                        _xxxx_xxx__xx_______x_x = (int)(_x___x_x____xxx___x__x_.ScreenBounds.Height / ___xxx____x_xxx______xx);
                        _______x____xxxx_x_(null, null);
                    }
                    catch (Exception)
                    {
                    }
                    return false;
                });
                return;
            }
            __x_x______x___xxxx__x_ = false;
            _xxxxxxxxxx________xx = _xxx_xx____xx_xxx_xxxx_._xx_x__x__xx__xx_x__x_x(((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_________xx_x_xxx_xx_x_x).___xx___xxx_x__x_xxxxxx._xxxx___xxx_xxx_x___xx_x.___xx_x_xxx___xxx_xx___x);
            __x_xxx_x__xxx__xxxx_x__ = _xxx_xx____xx_xxx_xxxx_._xx_x__x__xx__xx_x__x_x(((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_________xx_x_xxx_xx_x_x).___xx___xxx_x__x_xxxxxx._xxxx___xxx_xxx_x___xx_x.____xx__x_xx_xxx_x_xx);
            _x__xx_xx____x____xx___ = _xxx_xx____xx_xxx_xxxx_._xx_x__x__xx__xx_x__x_x(((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_________xx_x_xxx_xx_x_x).__x__xx___x___x__x__x_x_._____xxxxx_xx_xxxxx_x__);
            _xxxx__xx_x_xx_x_xxx_x__ = new Thread(() =>
            {
                WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__ result = null;
                Guid requestId = Guid.NewGuid();
                _x_x_xx___x_x__x_x__x.Add(requestId);
                try
                {
                    DateTime fromUtc = ___x_x___x_x_x_xx___x_xx == DateTime.MinValue ? DateTime.MinValue : ___x_x___x_x_x_xx___x_xx.ToUniversalTime();
                    DateTime toUtc = _xx_xx_xx____xx__x_x__ == System.DateTime.MinValue ? System.DateTime.MinValue : _xx_xx_xx____xx__x_x__.ToUniversalTime() + TimeSpan.FromDays(1);


                    switch (_xx____x_xx_xx__x__xxx__)
                    {
                        case WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.____x_____x_____xxx__x_.______x__xxx_x__xxx_xx__x:
                            result = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_________xx_x_xxx_xx_x_x)._xx_xxx_x_x_x_xxx____x_x(_xxxx_x_x__x_x__x___x___, fromUtc, toUtc,
                                __x______xx_x_x__x_x_x__, _xxxx_xxx__xx_______x_x + _____x_____x_x_xx_x_xx__, ___xx__x_xx_x______xx_x_, __x_____x_xxxxx_xxxxxx__, ____xxxx_xxx_x__xx__x);
                            break;
                        case WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.____x_____x_____xxx__x_.___xx_______xx____x:
                            result = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_________xx_x_xxx_xx_x_x).__xx_x_x_xx____xx__x_x__(_xxxx_x_x__x_x__x___x___, fromUtc, toUtc,
                                __x______xx_x_x__x_x_x__, _xxxx_xxx__xx_______x_x + _____x_____x_x_xx_x_xx__, ___xx__x_xx_x______xx_x_, __x_____x_xxxxx_xxxxxx__, ____xxxx_xxx_x__xx__x);
                            break;
                        case WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.____x_____x_____xxx__x_._x_____xxxxx_xx______x:
                            result = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_________xx_x_xxx_xx_x_x)._x_x___x_xx___xxx_x_x___(_xxxx_x_x__x_x__x___x___, fromUtc, toUtc,
                                __x______xx_x_x__x_x_x__, _xxxx_xxx__xx_______x_x + _____x_____x_x_xx_x_xx__, ___xx__x_xx_x______xx_x_, __x_____x_xxxxx_xxxxxx__, ____xxxx_xxx_x__xx__x);
                            break;
                        case WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.____x_____x_____xxx__x_._xx__x_xxx_xx__xx_x__xxx:
                            result = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_________xx_x_xxx_xx_x_x)._x_xx__xxxxx_____xxx__x_(_xxxx_x_x__x_x__x___x___, _xxxx_xxx__xx_______x_x + _____x_____x_x_xx_x_xx__,
                                ___xx__x_xx_x______xx_x_, __x_____x_xxxxx_xxxxxx__, ____xxxx_xxx_x__xx__x);
                            break;
                        case WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.____x_____x_____xxx__x_._xx__xxx__x_____x_xxx_:
                            int interval = -1;
                            if (Int32.TryParse(______xxxxxx___x_x_x_x, out interval))
                                interval *= 1000;
                            result = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_________xx_x_xxx_xx_x_x)._x_x_x_x_x____xxxxxx___(_xxxx_x_x__x_x__x___x___, __xx_xx_x____xxx_xx_x_x, _xx__x_xxx_x_xxxx__x_xx,
                                interval, fromUtc, toUtc, __x______xx_x_x__x_x_x__, _xxxx_xxx__xx_______x_x + _____x_____x_x_xx_x_xx__, ___xx__x_xx_x______xx_x_, __x_____x_xxxxx_xxxxxx__, ____xxxx_xxx_x__xx__x);
                            break;
                        case WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.____x_____x_____xxx__x_.__x__xx__xxx_x_x__x___:
                            result = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_________xx_x_xxx_xx_x_x)._xx__xx____x_xxx__x(_xxxx_x_x__x_x__x___x___, fromUtc, toUtc,
                                __x______xx_x_x__x_x_x__, _xxxx_xxx__xx_______x_x + _____x_____x_x_xx_x_xx__, ___xx__x_xx_x______xx_x_, __x_____x_xxxxx_xxxxxx__, ____xxxx_xxx_x__xx__x);
                            break;
                        case WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.____x_____x_____xxx__x_.___x_x__x_x___xx___xx__:
                            result = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_________xx_x_xxx_xx_x_x).______x__xxx_xx_xxxxxx(_xxxx_x_x__x_x__x___x___, fromUtc, toUtc,
                                __x______xx_x_x__x_x_x__, _xxxx_xxx__xx_______x_x + _____x_____x_x_xx_x_xx__, ___xx__x_xx_x______xx_x_, __x_____x_xxxxx_xxxxxx__, ____xxxx_xxx_x__xx__x);
                            break;
                        default:
                            List<Guid> secondIds = new List<Guid>(___xxxxx_x__x_xx__xx_xx);
                            List<Guid> thirdIds = new List<Guid>(___xxxxxxxxx__xxxx__x_x);
                            List<Guid> firstIds = new List<Guid>(___xxx__x__xx__x_xxx_x);
                            result = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_________xx_x_xxx_xx_x_x).__xx__x_xx_xx__xx_xxx__(_xxxx_x_x__x_x__x___x___, firstIds, secondIds, thirdIds, fromUtc, toUtc,
                                __x______xx_x_x__x_x_x__, _xxxx_xxx__xx_______x_x + _____x_____x_x_xx_x_xx__, ___xx__x_xx_x______xx_x_, __x_____x_xxxxx_xxxxxx__, ____xxxx_xxx_x__xx__x);
                            break;
                    }
                }
                catch (Exception)
                {
                    if (!__x_x______x___xxxx__x_)
                    {
                        throw;
                    }
                }
                finally
                {
                    if (_x_x_xx___x_x__x_x__x.Last() != requestId)
                    {
                        __x_x______x___xxxx__x_ = true;
                    }
                }
                if (__x_x______x___xxxx__x_)
                {
                    return;
                }
                Xwt.Application.Invoke(() =>
                {
                    if (this.IsDisposed || __x_x______x___xxxx__x_)
                    {
                        return;
                    }
                    _x___x_x____xxx___x__x_.BackgroundColor = _x__xx_xx____x____xx___;
                    _x_x_xx__x__xxx_xxx_x.BackgroundColor = _x__xx_xx____x____xx___;
                    ___xx_x_xxxxxx_xx_xx_(result);
                }, true);
            });
            _xxxx__xx_x_xx_x_xxx_x__.IsBackground = true;
            _xxxx__xx_x_xx_x_xxx_x__.Start();
            __xxxx_x___x_x_x_x____x_();
        }

        private void ___xx_x_xxxxxx_xx_xx_(WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__ result)
        {
            _xxx__xx_xxxx____xx___xx.Clear();
            this.__xx_x___x_xx_x__x_x_ = 0;
            this.__xxx_x_x_x____x_xxxx___ = result._x_xx___xxxx_x__xxxx__;
            _xxx__xx_xxxx____xx___xx = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_________xx_x_xxx_xx_x_x)._xx_x___xxxx__xxxxxx_(result._x__x______xx_xx_x__xx__, true).Thoughts;
            _x__x_x_x___x_x_xxxxxx_x.Text = __xxx_x_x_x____x_xxxx___.ToString(__xx__x_xx_____xx_x_xxx("×\u0090", "ôÊhqdb[Dò±½")) + __xx__x_xx_____xx_x_xxx("W", "") + WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(__xx__x_xx_____xx_x_xxx("\u000C\0\u001C\u001C\u0008õ¦ÝóíËÙÆ", ""), 0, false);
            _x___x_x____xxx___x__x_.Content = _x_x_xx__x__xxx_xxx_x;

            _x_x__xx_xx_xx__x_xxxxx_(0);
        }

        private void __xxxx_x___x_x_x_x____x_()
        {
            _x___x_x____xxx___x__x_.BackgroundColor = _x__xx_xx____x____xx___;
            _x_x_xx__x__xxx_xxx_x.BackgroundColor = _x__xx_xx____x____xx___;

            ____xx____xx_x__xx_xxx_x._x__x_x_xx_____xxxx_x___(_x_x_xx__x__xxx_xxx_x);

            string message = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(__xx__x_xx_____xx_x_xxx("¬c}{iV\u0007yYn7#4(\u0004\u001B\u001C", "ØòÈjî?ì"), 0, false);
            if (this.__xx_x_x_xxxx__xx_xx_x == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x______x____xx_x__x___.Semantic)
            {
                message += __xx__x_xx_____xx_x_xxx("¶", "º¾Êx\u0088òØ\u0005Ðî\u0082jÕk") + __xx__x_xx_____xx_x_xxx("y", "") + WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(__xx__x_xx_____xx_x_xxx("÷ÉÃÕ³¼á\u0085²\u0096\u009F\u009B\u0097fJvWiPJQQ-\" !/0\u0003\u000B\u001D<çãÖþñÅßÀ", ""), 0, false);
            }

            Label messageLabel = new __xx____x_x_xxx____x_xxx(message)
            {
                TextColor = _xxxxxxxxxx________xx,
                Margin = 10
            };
            _x_x_xx__x__xxx_xxx_x.PackStart(messageLabel);

            Button cancelButton = new ___xxx___x___xx__xxxxx__(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(__xx__x_xx_____xx_x_xxx("", "VÂØ;æSí"), 0, false))
            {
                Margin = 10
            };

            HBox buttonRow = new HBox();
            buttonRow.PackStart(cancelButton);
            _x_x_xx__x__xxx_xxx_x.PackStart(buttonRow);

            cancelButton.Clicked += (clickSender, clickArgs) =>
            {
                this.__x_x______x___xxxx__x_ = true;
                if (_xxxx__xx_x_xx_x_xxx_x__ != null && _xxxx__xx_x_xx_x_xxx_x__.IsAlive)
                {
                    try
                    {
                        _xxxx__xx_x_xx_x_xxx_x__.Abort();
                    }
                    catch (Exception)
                    {

                    }
                    finally
                    {
                        _xxxx__xx_x_xx_x_xxx_x__ = null;
                    }
                }
                ____xx____xx_x__xx_xxx_x._x__x_x_xx_____xxxx_x___(_x_x_xx__x__xxx_xxx_x);
            };
        }

        private void __xx__xx_xx_xxxxx_____x_()
        {
            int top = System.Math.Max(this.__xx_x___x_xx_x__x_x_, 0);
            if (top > this.__x_xxx_xx_xx_x___xxxxx_ - _____x_____x_x_xx_x_xx__ && top < this.__x_xxx_xx_xx_x___xxxxx_ + _____x_____x_x_xx_x_xx__ && this.__xx___xxx_x__xxx_x___xx == _xxxx_xxx__xx_______x_x)
            {
                return;
            }

            __xx___xxx_x__xxx_x___xx = _xxxx_xxx__xx_______x_x;
            if (top + _xxxx_xxx__xx_______x_x + _____x_____x_x_xx_x_xx__ <= _xxx__xx_xxxx____xx___xx.Count)
            {
                _x_x__xx_xx_xx__x_xxxxx_(top);
                return;
            }

            if (top + _xxxx_xxx__xx_______x_x + _____x_____x_x_xx_x_xx__ <= this.__xxx_x_x_x____x_xxxx___)
            {

                int count = System.Math.Max(top + _xxxx_xxx__xx_______x_x + _____x_____x_x_xx_x_xx__ - _xxx__xx_xxxx____xx___xx.Count, _xxxx_xxx__xx_______x_x + _____x_____x_x_xx_x_xx__);
                WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.___xx_____x__x___x_xxx_x page = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_________xx_x_xxx_xx_x_x)
                    ._x_x___x_x_xx_xx_x__x_x_(_xxxx_x_x__x_x__x___x___, _xxx__xx_xxxx____xx___xx.Count,
                    count);

                _xxx__xx_xxxx____xx___xx.AddRange(page.Thoughts);
                _x_x__xx_xx_xx__x_xxxxx_(top);
                return;
            }
            if (_xxx__xx_xxxx____xx___xx.Count < this.__xxx_x_x_x____x_xxxx___)
            {
                WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.___xx_____x__x___x_xxx_x rest = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_________xx_x_xxx_xx_x_x)
                    ._x_x___x_x_xx_xx_x__x_x_(_xxxx_x_x__x_x__x___x___, _xxx__xx_xxxx____xx___xx.Count,
                    this.__xxx_x_x_x____x_xxxx___ - _xxx__xx_xxxx____xx___xx.Count);

                _xxx__xx_xxxx____xx___xx.AddRange(rest.Thoughts);
            }
            _x_x__xx_xx_xx__x_xxxxx_(this.__xxx_x_x_x____x_xxxx___ - _xxxx_xxx__xx_______x_x);
        }

        private void _x_x__xx_xx_xx__x_xxxxx_(int firstIndex)
        {
            this.__x_xxx_xx_xx_x___xxxxx_ = firstIndex;
            int start = System.Math.Max(firstIndex - _____x_____x_x_xx_x_xx__, 0);
            int count = System.Math.Min(_xxxx_xxx__xx_______x_x + _xx__x_xx_xx_xxxxx__x_xx, _xxx__xx_xxxx____xx___xx.Count - start);
            List<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___> visible = _xxx__xx_xxxx____xx___xx.GetRange(start, count);

            ____xx____xx_x__xx_xxx_x._x__x_x_xx_____xxxx_x___(_x_x_xx__x__xxx_xxx_x);
            if (this.__x_x______x___xxxx__x_)
            {
                return;
            }
            if (start > 0)
            {
                HBox topSpacer = new HBox();
                topSpacer.HeightRequest = ___xxx____x_xxx______xx * start;
                _x_x_xx__x__xxx_xxx_x.PackStart(topSpacer);

            }
            _xxx_x_xx___xxxxx_x_x_xx(visible);
            if (start + count < this.__xxx_x_x_x____x_xxxx___)
            {
                HBox bottomSpacer = new HBox();
                bottomSpacer.HeightRequest = ___xxx____x_xxx______xx * (this.__xxx_x_x_x____x_xxxx___ - (start + count));
                _x_x_xx__x__xxx_xxx_x.PackStart(bottomSpacer);
            }
        }

        public ____xx_xx_x_x_x__xxx__xx _x__xx__x___xxxx__xxx___ { get; private set; }
    }
}
