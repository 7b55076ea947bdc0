using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
    public partial class RelatedThoughtsPanel : VBox
    {
        public void _x_xxx__xxxxx_x_x___x___(object? sender, EventArgs? e)
        {
            if (!_xx__xx_xx_x_xx____x_x__.__xxxx_xx_x__x_xx__xx_ || __x_xxxxxx_x_____x__x)
                return;

            if (!_x__x_xx__xxxx___x_xx_x_)
            {
                _xx___xxxx__xx_x_xx_x_x = ___xxxxx_xxxxxx_x_xxx___._____x__xx_xx___xxxxx_x(((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_xx___xx_xxx_x_xxx__xx_x).__xxx______x_x_x__x_xxx.__x___xx_x____x_xxxx_x._xx_x__x________xxxxx_._x___xx_x_xx_______x__);
                _x_x_x__xxx_x_x___xxxx_ = ___xxxxx_xxxxxx_x_xxx___._____x__xx_xx___xxxxx_x(((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_xx___xx_xxx_x_xxx__xx_x).__xxx______x_x_x__x_xxx.__x___xx_x____x_xxxx_x._xx_x__x________xxxxx_._xx___x_xx____x____x____);
                _x__x_xx__xxxx___x_xx_x_ = true;
            }

            if (____xx_xxx___x__xx__x_x == 0)
            {
                ___xxxxx_xxxxxx_x_xxx___.____x_xxxx__xx__x_xxxx_x(100, () =>
                {
                    try
                    {
                        ____xx_xxx___x__xx__x_x = (int)(__x_x_x__xx______xx_xx__!.ScreenBounds.Height / __xx_x_xxx_xx_x_xxx_);
                        _x_xxx__xxxxx_x_x___x___(null, null);
                    }
                    catch (Exception)
                    {
                    }

                    return false;
                });

                return;
            }

            __xxxxxxx____xx_x___x__x = false;
            _xxxxx__xx_x_x_xx_x_xxx = ___xxxxx_xxxxxx_x_xxx___._____x__xx_xx___xxxxx_x(((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_xx___xx_xxx_x_xxx__xx_x).__xx___xx____x__xxx_x_._xx_x__x________xxxxx_._xxxxx_xxxxxx_x___x____x);
            _xxx__x____xxxxxx__xxx_x = ___xxxxx_xxxxxx_x_xxx___._____x__xx_xx___xxxxx_x(((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_xx___xx_xxx_x_xxx__xx_x).__xx___xx____x__xxx_x_._xx_x__x________xxxxx_.___x_x_x___xxxx__xx__xxx);
            _xx_x___x_xx____xxx_xx_ = ___xxxxx_xxxxxx_x_xxx___._____x__xx_xx___xxxxx_x(((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_xx___xx_xxx_x_xxx__xx_x)._xx__x__xxxxxxxx___xx._x_xxx_x_x_xx__xxxxxx__);

            __xx_____x___x_xxx_x_ = new System.Threading.Thread((System.Threading.ThreadStart)delegate ()
            {
                WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._xx____xx___xxxx____xx_? result = null;
                var requestId = Guid.NewGuid();
                __xxxxx_x__x___xx_xxxx_.Add(requestId);

                try
                {
                    var fromUtc = _xx_xxx__x_x_xxxx_xxxx__ == DateTime.MinValue ? DateTime.MinValue : _xx_xxx__x_x_xxxx_xxxx__.ToUniversalTime();
                    var toUtc = _xx__xx___xx__x_xx__x__ == DateTime.MinValue ? DateTime.MinValue : _xx__xx___xx__x_xx__x__.ToUniversalTime() + TimeSpan.FromDays(1);
                    var service = (WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_xx___xx_xxx_x_xxx__xx_x;
                    WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__xx_x_x_xx__xx_x__x mode = ____x_xx___xx____x_x_x;
                    switch (mode)
                    {
                        case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__xx_x_x_xx__xx_x__x.Personal:
                            result = service.___x_xxx____x___x__xxxx_(__xxx_x____xxxx_xxx_x, fromUtc, toUtc, __x__xxxxx_xxx__xxxx_, ____xx_xxx___x__xx__x_x + _x_xx__xx___x__x_xxxx_, _x___x_xxxxxx__x_xx____x, __x___xx_x_xx___x_xxx__, _____x___x__xxx___x____x);
                            break;

                        case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__xx_x_x_xx__xx_x__x.Professional:
                            result = service.__xx__x_x__xx_xxxx__x(__xxx_x____xxxx_xxx_x, fromUtc, toUtc, __x__xxxxx_xxx__xxxx_, ____xx_xxx___x__xx__x_x + _x_xx__xx___x__x_xxxx_, _x___x_xxxxxx__x_xx____x, __x___xx_x_xx___x_xxx__, _____x___x__xxx___x____x);
                            break;

                        case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__xx_x_x_xx__xx_x__x.Etymology:
                            result = service.___x__xx____x_x______xx_(__xxx_x____xxxx_xxx_x, fromUtc, toUtc, __x__xxxxx_xxx__xxxx_, ____xx_xxx___x__xx__x_x + _x_xx__xx___x__x_xxxx_, _x___x_xxxxxx__x_xx____x, __x___xx_x_xx___x_xxx__, _____x___x__xxx___x____x);
                            break;

                        case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__xx_x_x_xx__xx_x__x.Cleanup:
                            result = service.____x_xx_xxx_xx_xxxxx__(__xxx_x____xxxx_xxx_x, ____xx_xxx___x__xx__x_x + _x_xx__xx___x__x_xxxx_, _x___x_xxxxxx__x_xx____x, __x___xx_x_xx___x_xxx__, _____x___x__xxx___x____x);
                            break;

                        case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__xx_x_x_xx__xx_x__x.AttachmentConcept:
                            int timeout = -1;
                            if (int.TryParse(___xxx_x__x_xx___xx_, out timeout))
                            {
                                timeout *= 1000;
                            }
                            result = service.___________x___xx_xx_xxx(__xxx_x____xxxx_xxx_x, __xxxxx__x____x_x____x, _xxxxx__xxx_x___xxx____x, timeout, fromUtc, toUtc, __x__xxxxx_xxx__xxxx_, ____xx_xxx___x__xx__x_x + _x_xx__xx___x__x_xxxx_, _x___x_xxxxxx__x_xx____x, __x___xx_x_xx___x_xxx__, _____x___x__xxx___x____x);
                            break;

                        case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__xx_x_x_xx__xx_x__x.LinkFinder:
                            result = service.___x_x__xx_x_x_x____x__(__xxx_x____xxxx_xxx_x, fromUtc, toUtc, __x__xxxxx_xxx__xxxx_, ____xx_xxx___x__xx__x_x + _x_xx__xx___x__x_xxxx_, _x___x_xxxxxx__x_xx____x, __x___xx_x_xx___x_xxx__, _____x___x__xxx___x____x);
                            break;

                        case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__xx_x_x_xx__xx_x__x.DescriptionWriter:
                            result = service._xxxx_x__x_____xx_xxxxx(__xxx_x____xxxx_xxx_x, fromUtc, toUtc, __x__xxxxx_xxx__xxxx_, ____xx_xxx___x__xx__x_x + _x_xx__xx___x__x_xxxx_, _x___x_xxxxxx__x_xx____x, __x___xx_x_xx___x_xxx__, _____x___x__xxx___x____x);
                            break;
                        default:
                            var firstIds = new List<Guid>(_xxxx___x_x____x_x___x__);
                            var secondIds = new List<Guid>(__xxxx___xx_xx__xxx_xx_x);
                            var thirdIds = new List<Guid>(_x_x_x__xx_x_xxx_xxx__x_);
                            result = service._x___x____x_x_xx___xx_(__xxx_x____xxxx_xxx_x, thirdIds, firstIds, secondIds, fromUtc, toUtc, __x__xxxxx_xxx__xxxx_, ____xx_xxx___x__xx__x_x + _x_xx__xx___x__x_xxxx_, _x___x_xxxxxx__x_xx____x, __x___xx_x_xx___x_xxx__, _____x___x__xxx___x____x);

                            break;
                    }

                }
                catch (Exception)
                {
                    if (__xxxxxxx____xx_x___x__x)
                    {
                        return;
                    }

                    throw;
                }
                finally
                {
                    if (__xxxxx_x__x___xx_xxxx_.Last() != requestId)
                    {
                        __xxxxxxx____xx_x___x__x = true;
                    }
                }

                if (__xxxxxxx____xx_x___x__x)
                {
                    return;
                }

                Xwt.Application.Invoke(() =>
                {
                    if (IsDisposed || __xxxxxxx____xx_x___x__x)
                    {
                        return;
                    }

                    __x_x_x__xx______xx_xx__.BackgroundColor = _xx_x___x_xx____xxx_xx_;
                    _xx_xxx_x_xx_x__xx__x_x.BackgroundColor = _xx_x___x_xx____xxx_xx_;
                    _x__x__x__x_xx___xx__(result!);
                }, true);
            });

            __xx_____x___x_xxx_x_.IsBackground = true;
            __xx_____x___x_xxx_x_.Start();
            _xx___x____xx_x____x_x__();
        }

        private void _x__x__x__x_xx___xx__(WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._xx____xx___xxxx____xx_ result)
        {
            ___x_x___x_xx_x___x_x__x.Clear();
            __xx_xx__xxx_x___x_x_x_x = 0;
            __x__xxx_xx____x__x_x__ = result._x__xxx__xx___x__x_x_x_x;
            ___x_x___x_xx_x___x_x__x = ((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_xx___xx_xxx_x_xxx__xx_x)._xxx___x_xx_xx____x_xx_x(result.____x_x_x_x___x_xx__xxx_, true).Thoughts;
            _x__xxxx___xx_x_____xx_.Text = $"{__x__xxx_xx____x__x_x__.ToString(_x_x____x__xx__x______x_("S\u0014", "5\u0005þã\u0094/Åm="))}{_x_x____x__xx__x______x_("#", "")}{WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_x_x____x__xx__x______x_("", "äÍ|÷\u0012è\u0084£s&ý"), 0, false)}";
            __x_x_x__xx______xx_xx__.Content = _xx_xxx_x_xx_x__xx__x_x;
            _x_x_x_x_x_xxx_______x_(0);
        }

        private void _xx___x____xx_x____x_x__()
        {
            __x_x_x__xx______xx_xx__.BackgroundColor = _xx_x___x_xx____xxx_xx_;
            _xx_xxx_x_xx_x__xx__x_x.BackgroundColor = _xx_x___x_xx____xxx_xx_;
            __xx____x___xxx____x_xx._xx_____xxx_xx__x_(_xx_xxx_x_xx_x__xx__x_x);

            var msg = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_x_x____x__xx__x______x_("0\u000C\0\u0018\u000Cñ¢ÚôñÚÀÑÏ¡¸¡", "\u0082«¬\u0087S\n3È\u0008Ù¸æTY¨"), 0, false);

            if (_x_xxx_____x__x_x____xxx == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxxx__xxxxxx_xx__x_____.Disabling)
            {
                msg = msg + _x_x____x__xx__x______x_("¨", "æ!»ÞOFþÀñ¨\u000F") + _x_x____x__xx__x______x_("/", "\u000F³ BËV") + WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_x_x____x__xx__x______x_("BrnJ^G\u0014\u0012'=\"4\n\u000C0\0ÁóúôÿËÇÔÖËµ\u009E½¡\u0087ª\u0091\u0099¼c^xtU", "Ü¿@3>ê\u0085yC'ú¯"), 0, false);
            }

            var messageLabel = new __xx___xxx__x___x__xx__x(msg)
            {
                TextColor = _xxxxx__xx_x_x_xx_x_xxx,
                Margin = 10
            };
            _xx_xxx_x_xx_x__xx__x_x.PackStart(messageLabel);

            var cancelButton = new __x__x__x___x______xxxx_(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_x_x____x__xx__x______x_("", "£ºHôÃû\u009B"), 0, false))
            {
                Margin = 10
            };

            var cancelButtonBox = new HBox();
            cancelButtonBox.PackStart(cancelButton);

            _xx_xxx_x_xx_x__xx__x_x.PackStart(cancelButtonBox);

            cancelButton.Clicked += (sender, args) =>
            {
                __xxxxxxx____xx_x___x__x = true;
                if (__xx_____x___x_xxx_x_ is not null && __xx_____x___x_xxx_x_.IsAlive)
                {
                    try
                    {
                        __xx_____x___x_xxx_x_.Abort();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    { __xx_____x___x_xxx_x_ = null; }
                }
                __xx____x___xxx____x_xx._xx_____xxx_xx__x_(_xx_xxx_x_xx_x__xx__x_x);
            };
        }

        private void __x_xx_x____x_xxx__x_x__()
        {
            var vPosChild = Math.Max(__xx_xx__xxx_x___x_x_x_x, 0);

            if (vPosChild > _xxxx_x__x__xx__x__xx_ - _x_xx__xx___x__x_xxxx_ && vPosChild < _xxxx_x__x__xx__x__xx_ + _x_xx__xx___x__x_xxxx_
                && _xxx_x_____x___x__x__xxx == ____xx_xxx___x__xx__x_x)
            {
                return;
            }

            _xxx_x_____x___x__x__xxx = ____xx_xxx___x__xx__x_x;
            if (vPosChild + ____xx_xxx___x__xx__x_x + _x_xx__xx___x__x_xxxx_ <= ___x_x___x_xx_x___x_x__x.Count)
            {
                _x_x_x_x_x_xxx_______x_(vPosChild);
                return;
            }
            else if (vPosChild + ____xx_xxx___x__xx__x_x + _x_xx__xx___x__x_xxxx_ <= __x__xxx_xx____x__x_x__)
            {
                var newValue = Math.Max(vPosChild + ____xx_xxx___x__xx__x_x + _x_xx__xx___x__x_xxxx_ - ___x_x___x_xx_x___x_x__x.Count, ____xx_xxx___x__xx__x_x + _x_xx__xx___x__x_xxxx_);
                var ts = ((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_xx___xx_xxx_x_xxx__xx_x).__x_xxxx__xx_xxx___x_x(__xxx_x____xxxx_xxx_x, ___x_x___x_xx_x___x_x__x.Count, newValue);
                ___x_x___x_xx_x___x_x__x.AddRange(ts.Thoughts);
                _x_x_x_x_x_xxx_______x_(vPosChild);
                return;
            }
            else if (___x_x___x_xx_x___x_x__x.Count < __x__xxx_xx____x__x_x__)
            {
                var ts = ((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_xx___xx_xxx_x_xxx__xx_x).__x_xxxx__xx_xxx___x_x(__xxx_x____xxxx_xxx_x, ___x_x___x_xx_x___x_x__x.Count, __x__xxx_xx____x__x_x__ - ___x_x___x_xx_x___x_x__x.Count);
                ___x_x___x_xx_x___x_x__x.AddRange(ts.Thoughts);
            }

            _x_x_x_x_x_xxx_______x_(__x__xxx_xx____x__x_x__ - ____xx_xxx___x__xx__x_x);
        }

        private void _x_x_x_x_x_xxx_______x_(int position)
        {
            _xxxx_x__x__xx__x__xx_ = position;
            var vPosChild = Math.Max(position - _x_xx__xx___x__x_xxxx_, 0);
            var visibleChildren = Math.Min(____xx_xxx___x__xx__x_x + 400, ___x_x___x_xx_x___x_x__x.Count - vPosChild);
            var ts = ___x_x___x_xx_x___x_x__x.GetRange(vPosChild, visibleChildren);

            __xx____x___xxx____x_xx._xx_____xxx_xx__x_(_xx_xxx_x_xx_x__xx__x_x);

            if (__xxxxxxx____xx_x___x__x)
            {
                return;
            }

            if (vPosChild > 0)
            {
                var topSpacer = new HBox();
                topSpacer.HeightRequest = vPosChild * __xx_x_xxx_xx_x_xxx_;
                _xx_xxx_x_xx_x__xx__x_x.PackStart(topSpacer);
            }

            ___x_xx__xxxxxx___xx_x__(ts);
            if (vPosChild + visibleChildren < __x__xxx_xx____x__x_x__)
            {
                var bottomSpacer = new HBox();
                bottomSpacer.HeightRequest = (__x__xxx_xx____x__x_x__ - (vPosChild + visibleChildren)) * __xx_x_xxx_xx_x_xxx_;
                _xx_xxx_x_xx_x__xx__x_x.PackStart(bottomSpacer);
            }
        }

        public __xx_xxx_x______xx_x_x_ ___xx_____x____xx_____xx
        {
            get;
            private set;
        }
    }
}
