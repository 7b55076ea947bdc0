using System;
using Xwt;
using Xwt.Drawing;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xx_xx_x__xx______x____x;
namespace WelreLio.___x____x_x__x_x_x__xxx_ {

    public partial class RelatedThoughtsPanel : VBox {

        public _____xxxxxx_x_______x_ _x___x__x_xx__x__xx_x___ {
            get;
            private set;
        }

        public void _xxx_xxxx_xxxx__x_x__x__ (object sender, EventArgs e) {
            if (!__x_x____xx_xxxx_x_x_x_x.__x_x__x_x_x____xx__x_ || _x_xxxxxxxxx_x_x__xx__xx)
                return;
            if (!_____x__x__xxxxx_x__xx_) {
                __x_x_xxxxx__x__x_x_x__x = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_ (____xxx_xx_____x___x._xx_x____xx__x__x___x___._xxxxxx_xxxxx_x_xxxxx_x.__x_x_x_xxxx_____xxx____.__x___x_xx___x__xxxx_x);
                _x___x_x____xx__xx____x = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_ (____xxx_xx_____x___x._xx_x____xx__x__x___x___._xxxxxx_xxxxx_x_xxxxx_x.__x_x_x_xxxx_____xxx____._xxxx_x__xxxx___xxx_____);
                _____x__x__xxxxx_x__xx_ = true;
            }
            if (__xx_x_____xx_xxxxx__xxx == 0) {
                _x_x_x__xxx__x___x_x_.TimeoutInvoke (100, delegate () {
                    try {
                        __xx_x_____xx_xxxxx__xxx = (int) (_xxxx_xxxx__xx_x_x___x_.ScreenBounds.Height / 20);
                        _xxx_xxxx_xxxx__x_x__x__ (null, null);
                    } catch (Exception) {
                    }
                    return false;
                });
                return;
            }
            ___x___x_x_xx__xx_x_xx = false;
            _x_x_x__x__xx_x___x_x_ = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_ (____xxx_xx_____x___x.__xxxx__xx___xx__x__xx_x.__x_x_x_xxxx_____xxx____.___x____x_xxxxxx_x___);
            __x__xxxx_xx_xx__xx_xxx_ = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_ (____xxx_xx_____x___x.__xxxx__xx___xx__x__xx_x.__x_x_x_xxxx_____xxx____._xx________x_x_x__x__x__);
            ___x__x_xx_xxxx_x__xx_x = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_ (____xxx_xx_____x___x.__x_x__x_x_xxx_x_x_xx_x_._xxxx_x_xx_xx___xx_x_x);
            _xxxx_x_____xx_x_x_x_xx_ = new Thread (delegate () {
                ___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_ result = null;
                Guid s = Guid.NewGuid ();
                _x__xx_xx_x___x_x_x_xxxx.Add (s);
                try {
                    DateTime from = ______xxxxx_xx_x__xx__xx == DateTime.MinValue ? DateTime.MinValue : ______xxxxx_xx_x__xx__xx.ToUniversalTime ();
                    DateTime to = ___xx_____x_x_x_xxxx_x == DateTime.MinValue ? DateTime.MinValue : ___xx_____x_x_x_xxxx_x.ToUniversalTime () + TimeSpan.FromDays (1);
                    _x___xx__x_x_x_x______x kind = ____xx_xxxxxxx__xxxxx_;
                    if (kind == _x___xx__x_x_x_x______x.Created) {
                        result = ____xxx_xx_____x___x._x_____xx_________xxx___ (_x____x_xx_xxxxx_______x, from, to, ______xxx_x______x, __xx_x_____xx_xxxxx__xxx + _xxxx___xx_xx_______x__, _____xx__x___x___x_xxxxx, __xx_____x_xxxxxx___x__, ____x_x______x_x___xx__);
                    } else if (kind == _x___xx__x_x_x_x______x.Modified) {
                        result = ____xxx_xx_____x___x.___xxxxxx_x__xxxxx_xxxx (_x____x_xx_xxxxx_______x, from, to, ______xxx_x______x, __xx_x_____xx_xxxxx__xxx + _xxxx___xx_xx_______x__, _____xx__x___x___x_xxxxx, __xx_____x_xxxxxx___x__, ____x_x______x_x___xx__);
                    } else if (kind == _x___xx__x_x_x_x______x.Viewed) {
                        result = ____xxx_xx_____x___x._xxxx_xxx_x__xxx____x_xx (_x____x_xx_xxxxx_______x, from, to, ______xxx_x______x, __xx_x_____xx_xxxxx__xxx + _xxxx___xx_xx_______x__, _____xx__x___x___x_xxxxx, __xx_____x_xxxxxx___x__, ____x_x______x_x___xx__);
                    } else if (kind == _x___xx__x_x_x_x______x.Unlinked) {
                        result = ____xxx_xx_____x___x.__x_xx_xx__x_xx_x_x_x_x_ (_x____x_xx_xxxxx_______x, __xx_x_____xx_xxxxx__xxx + _xxxx___xx_xx_______x__, _____xx__x___x___x_xxxxx, __xx_____x_xxxxxx___x__, ____x_x______x_x___xx__);
                    } else if (kind == _x___xx__x_x_x_x______x.ByProperty) {
                        int milliseconds = -1;
                        if (int.TryParse (__x_xx___x__xx__x_x_x_x_, out milliseconds))
                            milliseconds *= 1000;
                        result = ____xxx_xx_____x___x._xxx__x_xx_xx___xxxxx_x_ (_x____x_xx_xxxxx_______x, ____xx_x__xx__xxxxx_x_x, _xx_xxxxx_xx__x__xx___x, milliseconds, from, to, ______xxx_x______x, __xx_x_____xx_xxxxx__xxx + _xxxx___xx_xx_______x__, _____xx__x___x___x_xxxxx, __xx_____x_xxxxxx___x__, ____x_x______x_x___xx__);
                    } else if (kind == _x___xx__x_x_x_x______x.Forgotten) {
                        result = ____xxx_xx_____x___x._x___x_x___x_x_x_x_x___x (_x____x_xx_xxxxx_______x, from, to, ______xxx_x______x, __xx_x_____xx_xxxxx__xxx + _xxxx___xx_xx_______x__, _____xx__x___x___x_xxxxx, __xx_____x_xxxxxx___x__, ____x_x______x_x___xx__);
                    } else if (kind == _x___xx__x_x_x_x______x.Pinned) {
                        result = ____xxx_xx_____x___x.____xx_x_____xx__xx_x_ (_x____x_xx_xxxxx_______x, from, to, ______xxx_x______x, __xx_x_____xx_xxxxx__xxx + _xxxx___xx_xx_______x__, _____xx__x___x___x_xxxxx, __xx_____x_xxxxxx___x__, ____x_x______x_x___xx__);
                    } else {
                        var secondIds = new List<Guid> (_xx__x_x__x_x_x__xx_____);
                        var thirdIds = new List<Guid> (_xxxx_x_xx_x__x__xxx__xx);
                        var firstIds = new List<Guid> (_x__xx___x___x____xxx_x_);
                        result = ____xxx_xx_____x___x.____xxx_xx_xxxx_xxxxxxxx (_x____x_xx_xxxxx_______x, firstIds, secondIds, thirdIds, from, to, ______xxx_x______x, __xx_x_____xx_xxxxx__xxx + _xxxx___xx_xx_______x__, _____xx__x___x___x_xxxxx, __xx_____x_xxxxxx___x__, ____x_x______x_x___xx__);
                    }
                } catch (Exception) {
                    if (!___x___x_x_xx__xx_x_xx)
                        throw;
                } finally {
                    if (_x__xx_xx_x___x_x_x_xxxx.Last () != s)
                        ___x___x_x_xx__xx_x_xx = true;
                }
                if (___x___x_x_xx__xx_x_xx)
                    return;
                Application.Invoke (delegate () {
                    _xxxx_xxxx__xx_x_x___x_.BackgroundColor = ___x__x_xx_xxxx_x__xx_x;
                    _x______xx_______x_xx___.BackgroundColor = ___x__x_xx_xxxx_x__xx_x;
                    if (___x___x_x_xx__xx_x_xx)
                        return;
                    _____xx__xxxxx_xx_xx_x_x (result);
                }, true);
            });
            _xxxx_x_____xx_x_x_x_xx_.IsBackground = true;
            _xxxx_x_____xx_x_x_x_xx_.Start ();
            _xxxx_xxx__xx___x_xxxx_ ();
        }

        void _____xx__xxxxx_xx_xx_x_x (___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_ searchResult) {
            _____xx__xxxx____xxx_x__.Clear ();
            __x__x__xxx_xxxxxxxxxxx_ = 0;
            _xxx___x__x_x_______ = searchResult._x__xxxx__x____xxxxxx_xx;
            _____xx__xxxx____xxx_x__ = ____xxx_xx_____x___x._xx_xx__x_xxxx__x____xx (searchResult.____xx__x____xx__x_x_, true).Thoughts;
            _x__xx_xxxx_x_x__x__x__.Text = _xxx___x__x_x_______.ToString (__xx_x_xxx_xxxx__x_xxx_x ("\u001Ak", "d\u0017Ì\u000Cí:V\"Ê\u001A¾\u0088JDs.¡")) + __xx_x_xxx_xxxx__x_xxx_x ("\u0088", "B2¾u;ÇL¿\u0016Ûð\u0012") + WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText (__xx_x_xxx_xxxx__x_xxx_x ("«dx`di\nyWI/5:", "XNfì\u0011Î"), 0, false);
            _xxxx_xxxx__xx_x_x___x_.Content = _x______xx_______x_xx___;
            _xxx____x__x_____xxx__x_ (0);
        }

        void _xxxx_xxx__xx___x_xxxx_ () {
            _xxxx_xxxx__xx_x_x___x_.BackgroundColor = ___x__x_xx_xxxx_x__xx_x;
            _x______xx_______x_xx___.BackgroundColor = ___x__x_xx_xxxx_x__xx_x;
            _x_x_x_x_x_xxx_xx_____x._____x___x_xx_x__x_x__x_ (_x______xx_______x_xx___);
            string a = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText (__xx_x_xxx_xxxx__x_xxx_x ("search_result_type", "å\r\u000B\u001FËl"), 0, false);
            if (___xxxxx_xx___xxx_x_xx_ == _x_xxx_x__xx__xxx___x.___xx_xx_x_x___x__) {
                a = a + __xx_x_xxx_xxxx__x_xxx_x ("±", "") + __xx_x_xxx_xxxx__x_xxx_x ("\u009A", "-öÒ\u0099Ç¢\u000B*") + WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText (__xx_x_xxx_xxxx__x_xxx_x (".64bit", "$Mæ\u0095\u001Aß"), 0, false);
            }
            var titleLabel = new _x_x__xxxx_x_xx_xx_x____ (a) { TextColor = _x_x_x__x__xx_x___x_x_, Margin = 10 };
            _x______xx_______x_xx___.PackStart (titleLabel);
            var cancelButton = new _x_x__xx_xxx_xx__x___x_ (WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText (__xx_x_xxx_xxxx__x_xxx_x ("selected_option.binary_name_1", ""), 0, false)) { Margin = 10 };
            var buttonRow = new HBox ();
            buttonRow.PackStart (cancelButton);
            _x______xx_______x_xx___.PackStart (buttonRow);
            cancelButton.Clicked += (buttonSender, buttonArgs) => {
                ___x___x_x_xx__xx_x_xx = true;
                if (_xxxx_x_____xx_x_x_x_xx_ != null && _xxxx_x_____xx_x_x_x_xx_.IsAlive) {
                    try {
                        _xxxx_x_____xx_x_x_x_xx_.Abort ();
                    } catch (Exception) {
                    } finally {
                        _xxxx_x_____xx_x_x_x_xx_ = null;
                    }
                }
                _x_x_x_x_x_xxx_xx_____x._____x___x_xx_x__x_x__x_ (_x______xx_______x_xx___);
            };
        }

        void ___x___x_x___x__x_xx____ () {
            // Nothing to do if re-loading the same part of the list
            int first = Math.Max (__x__x__xxx_xxxxxxxxxxx_, 0);
            if (first > ____x_xxx_x__xx____x_xx - _xxxx___xx_xx_______x__ && first < ____x_xxx_x__xx____x_xx + _xxxx___xx_xx_______x__ && __x_xxx__x_x_x__xx__x__x == __xx_x_____xx_xxxxx__xxx)
                return;
            __x_xxx__x_x_x__xx__x__x = __xx_x_____xx_xxxxx__xxx;
            if (first + __xx_x_____xx_xxxxx__xxx + _xxxx___xx_xx_______x__ <= _____xx__xxxx____xxx_x__.Count) {
                // The results have already been cached, and we can simply re-render the list
                _xxx____x__x_____xxx__x_ (first);
            } else if (first + __xx_x_____xx_xxxxx__xxx + _xxxx___xx_xx_______x__ <= _xxx___x__x_x_______) {
                // All of the requested results are available, so we re-render after adding more results to the cache
                int count = Math.Max (first + __xx_x_____xx_xxxxx__xxx + _xxxx___xx_xx_______x__ - _____xx__xxxx____xxx_x__.Count, __xx_x_____xx_xxxxx__xxx + _xxxx___xx_xx_______x__);
                var page = ____xxx_xx_____x___x._x_xxx_x____xx_xxxxx_x_x (_x____x_xx_xxxxx_______x, _____xx__xxxx____xxx_x__.Count, count);
                _____xx__xxxx____xxx_x__.AddRange (page.Thoughts);
                _xxx____x__x_____xxx__x_ (first);
            } else {
                // The requested range runs past the end of the results. We fetch the rest and re-render the last page
                if (_____xx__xxxx____xxx_x__.Count < _xxx___x__x_x_______) {
                    var rest = ____xxx_xx_____x___x._x_xxx_x____xx_xxxxx_x_x (_x____x_xx_xxxxx_______x, _____xx__xxxx____xxx_x__.Count, (_xxx___x__x_x_______ - _____xx__xxxx____xxx_x__.Count));
                    _____xx__xxxx____xxx_x__.AddRange (rest.Thoughts);
                }
                _xxx____x__x_____xxx__x_ (_xxx___x__x_x_______ - __xx_x_____xx_xxxxx__xxx);
            }
        }

        void _xxx____x__x_____xxx__x_ (int firstVisible) {
            ____x_xxx_x__xx____x_xx = firstVisible;
            int start = Math.Max (firstVisible - _xxxx___xx_xx_______x__, 0);
            int count = Math.Min (__xx_x_____xx_xxxxx__xxx + _xxxxxx________x__x_xx_x, _____xx__xxxx____xxx_x__.Count - start);
            List<___xxx_x__xx__xxxx__x__x.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx> visible = _____xx__xxxx____xxx_x__.GetRange (start, count);
            _x_x_x_x_x_xxx_xx_____x._____x___x_xx_x__x_x__x_ (_x______xx_______x_xx___);
            if (___x___x_x_xx__xx_x_xx)
                return;
            if (start > 0) {
                var topSpacer = new HBox ();
                topSpacer.HeightRequest = __xxx______x_xx_xx_ * start;
                _x______xx_______x_xx___.PackStart (topSpacer);
            }
            __xxx__xx_x_xxxxx__xx___ (visible);
            if (start + count < _xxx___x__x_x_______) {
                var bottomSpacer = new HBox ();
                bottomSpacer.HeightRequest = __xxx______x_xx_xx_ * (_xxx___x__x_x_______ - (start + count));
                _x______xx_______x_xx___.PackStart (bottomSpacer);
            }
        }
    }
}
