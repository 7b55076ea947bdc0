using System;
using System.Collections.Generic;
using System.Linq;
using CoreFx.System.Drawing;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

namespace WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x
{
    public partial class ______xxxxx_x____xx_xx : WelreLio.__xx____x____xxxx_____xx.IStageController
    {
        public IEnumerable<_xxxx___x_xxxx_x_xxx___> __xxx_____x_x_x_x_xx_xx_
        {
            get
            {
                if (_xxxx_x___xxxxx_x_xx__x == null)
                    return new List<_xxxx___x_xxxx_x_xxx___>();

                return this._xxxx_x___xxxxx_x_xx__x._____x_x___xxx__x_____;
            }
        }


        public IEnumerable<_xxxx___x_xxxx_x_xxx___>
            _x____x__xxx____x_x____x
        {
            get
            {
                var @els = __xxx_____x_x_x_x_xx_xx_;

                if (____xxx___xx_____xxx_ != null)
                    @els = @els.Union(____xxx___xx_____xxx_._____x_x___xxx__x_____);

                if (___x____x____xxxx_xx___ != null)
                    @els = @els.Union(___x____x____xxxx_xx___._____x_x___xxx__x_____);

                if (_x_x______xx__x__ != null)
                    @els = @els.Union(_x_x______xx__x__._____x_x___xxx__x_____);

                return els;
            }
        }

        public void ____x___x__x_xxx_xxx__x()
        {
            if (_xxxx_x___xxxxx_x_xx__x == null)
                return;

            __x__xx__x_____x_x_____(_xxxx_x___xxxxx_x_xx__x._xxxxx______x_x_xxx_xx_);
        }

        public void _x_xxx__x_x_xxxxxx_xx__()
        {
            if (_xxxx_x___xxxxx_x_xx__x == null)
                return;

            __x__xx__x_____x_x_____(_xxxx_x___xxxxx_x_xx__x._xxxx__x____x______xx__);
        }

        public void _xxxxxxxx_x___x__xx__x__()
        {
            if (_xxxx_x___xxxxx_x_xx__x == null)
                return;

            __x__xx__x_____x_x_____(_xxxx_x___xxxxx_x_xx__x.___xx__x__xxx_x_____x_);
        }

        public void ______xx___xxxxxx_____xx()
        {
            if (_xxxx_x___xxxxx_x_xx__x == null)
                return;

            __x__xx__x_____x_x_____(_xxxx_x___xxxxx_x_xx__x.____x__x_x__xx__xx);
        }

        public void __xx_____x_x_xxx_xxx___x()
        {
            if (_x_x_xxxx_x________xx__)
            {
                _xxx_xx_x__xx_xx__x_xx_();
                return;
            }

            _xxx_x_xxxx___x____xx_xx(true);
        }

        public void _xx__xxxxxxxxx_xx_xxx_xx()
        {
            if (_xxxx_x___xxxxx_x_xx__x == null)
            {
                return;
            }

            var @el = _xxxx_x___xxxxx_x_xx__x.__x_xx__xxx___x_x___xxx_(_x_x__x_x___xxx_____xxxx);
            if (@el == null && ___xx_x_x___xx___xx__x_x != null)
                if (___x_xx_____x_____x__xx_(___xx_x_x___xx___xx__x_x.Id,
                    out var @el2, ______x_x__xxxx_xx__x__x.__xx_xxxxxx____xx___))
                    @el = @el2;

            if (@el != null)
            {
                _x_x__x_x___xxx_____xxxx = _x_xxx_x_x__xxxxxxxxx._xxxxx____xx_____x___x;

                _x______x_xxx_xx__xx__ = _xxxxxx_xxx______xx_xx =
                    this.__x_x_xx___x_xxxx__x__xx.__x___xxxxx____xx_x_x_x;

                this._xx____xx_x_xxx_xx_x_x_x<_xxxxx__x_xx_xx__x_____x.____x_xxxx_xx__xx______>().__________x_xx_xx_xxxx_x(
                    @el, false, true);
            }
        }

        public bool ___xx_xx__x_xx__xxxx__x(_xxxx____x_xxx___xx_xxxx _x___xxx__x___x___x__x__)
        {
            foreach (var @el in __xxx_____x_x_x_x_xx_xx_)
                if (@el._xxxxxxxx__xx_x__xxxxxx_.__xx__x__x__x_x_x__(_x___xxx__x___x___x__x__))
                    return __xxx_xxx_x____x_x___._xx_x__xxx__xx____xx__xx(_xxxx_xxx_____xxx___x_.
                        _xxxxxxxxxx_x_____x_x__x_xx_xx_, @el.___xxxxx_xx_xx_x_xx__x_x.Id) == false;
            foreach (var @el in ____xxx___xx_____xxx_?._____x_x___xxx__x_____ ?? [])
                if (@el._xxxxxxxx__xx_x__xxxxxx_.__xx__x__x__x_x_x__(_x___xxx__x___x___x__x__))
                    return __xxx_xxx_x____x_x___._xx_x__xxx__xx____xx__xx(_xxxx_xxx_____xxx___x_.
                        _xxxxxxxxxx_x_____x_x__x_xx_xx_, @el.___xxxxx_xx_xx_x_xx__x_x.Id) == false;
            foreach (var @el in ___x____x____xxxx_xx___?._____x_x___xxx__x_____ ?? [])
                if (@el._xxxxxxxx__xx_x__xxxxxx_.__xx__x__x__x_x_x__(_x___xxx__x___x___x__x__))
                    return __xxx_xxx_x____x_x___._xx_x__xxx__xx____xx__xx(_xxxx_xxx_____xxx___x_.
                        _xxxxxxxxxx_x_____x_x__x_xx_xx_, @el.___xxxxx_xx_xx_x_xx__x_x.Id) == false;
            return __xxx_xxx_x____x_x___._xx_x__xxx__xx____xx__xx(_xxxx_xxx_____xxx___x_.
                _xxxxxxxxxx_x_____x_x__x_xx_xx_, _x_x__xx_x__x__xxx_xxx_x) == false;
        }

        public bool _x_x_xxxx_x________xx__ => _x_x__x_x___xxx_____xxxx._xx____x_x__xx__xxxxxx;

        public void _xxx_xx_x__xx_xx__x_xx_()
        {
            if (_x_x_xxxx_x________xx__ == false)
                return;

            _x_x__x_x___xxx_____xxxx = _x_xxx_x_x__xxxxxxxxx._xxxxx____xx_____x___x;

            _x______x_xxx_xx__xx__ = _xxxxxx_xxx______xx_xx =
                this.__x_x_xx___x_xxxx__x__xx.__x___xxxxx____xx_x_x_x;

            _x_x__x___x_________x(true, 1f);

#if !MAUI
            ______xx__xxxx_______xxx.__xxxxxxxxx_xx___x_x__x_();
#endif
        }

        public _xxxx___x_xxxx_x_xxx___ __x_x_xx___x_xxxx__x__xx
        {
            get
            {
                if (___xx_x_x___xx___xx__x_x != null)
                {
                    var @el = _xxxx__xxx_xx_________x_(___xx_x_x___xx___xx__x_x.Id);
                    if (@el != null)
                        return @el.Item2;
                }

                return ____xx_x_x__xxx__x_xx_;
            }
        }

        public _xxxx___x_xxxx_x_xxx___ ____xx_x_x__xxx__x_xx_
        {
            get
            {
                if (___x_xx_____x_____x__xx_(_x_x__xx_x__x__xxx_xxx_x, out var @el,
                    ______x_x__xxxx_xx__x__x.__xx_xxxxxx____xx___))
                    return @el;

                return null!;
            }
        }

        public bool ___x_xx_____x_____x__xx_(System.Guid ____x_x__xx__xx__xxxxx_, out _xxxx___x_xxxx_x_xxx___ __xxxxxxx______x___x_, ______x_x__xxxx_xx__x__x __x____x__xxxx_x__x_xxx_ = ______x_x__xxxx_xx__x__x.__xx_xxxxxx____xx___)
        {
            if (__x____x__xxxx_x__x_xxx_ == ______x_x__xxxx_xx__x__x.__xxxxx_xx_xxx__x_____)
            {
                if (____xxx___xx_____xxx_ == null)
                {
                    __xxxxxxx______x___x_ = default!;

                    return false;
                }

                return ____xxx___xx_____xxx_.___x_x_x_xxx__x_x_x_x___(____x_x__xx__xx__xxxxx_, out __xxxxxxx______x___x_);
            }
            else if (__x____x__xxxx_x__x_xxx_ == ______x_x__xxxx_xx__x__x.__x___xxx__x_xx_x____xx_)
            {
                if (___x____x____xxxx_xx___ == null)
                {
                    __xxxxxxx______x___x_ = default!;

                    return false;
                }

                return ___x____x____xxxx_xx___.___x_x_x_xxx__x_x_x_x___(____x_x__xx__xx__xxxxx_, out __xxxxxxx______x___x_);
            }
            else if (__x____x__xxxx_x__x_xxx_ == ______x_x__xxxx_xx__x__x._xxxxx__xxx____x__xx_xx_)
            {
                if (_x_x______xx__x__ == null)
                {
                    __xxxxxxx______x___x_ = default!;

                    return false;
                }

                return _x_x______xx__x__.___x_x_x_xxx__x_x_x_x___(____x_x__xx__xx__xxxxx_, out __xxxxxxx______x___x_);
            }
            else
            {
                if (_xxxx_x___xxxxx_x_xx__x == null)
                {
                    __xxxxxxx______x___x_ = default!;

                    return false;
                }

                return _xxxx_x___xxxxx_x_xx__x.___x_x_x_xxx__x_x_x_x___(____x_x__xx__xx__xxxxx_, out __xxxxxxx______x___x_);
            }
        }

        public bool __x__x__xxxxx___xx_x(System.Guid _x___x_xxxxxx_x__x___x)
        {
            if (_xxxx_x___xxxxx_x_xx__x == null)
                return false;

            return _xxxx_x___xxxxx_x_xx__x.__xx_____x__x_xx_xx_x(_x___x_xxxxxx_x__x___x);
        }

        public bool ___xxxxx_xxx_xx_xxx__x_x(System.Guid __xxx_xxxxxx_xxxx__x_xxx, out ____xx__x__xxx_x__xxx__x ___x__xx_x____x____x____)
        {
            if (_xxxx_x___xxxxx_x_xx__x == null)
            {
                ___x__xx_x____x____x____ = default!;

                return false;
            }

            return _xxxx_x___xxxxx_x_xx__x._x__xx_xx__x_xx_xx___(__xxx_xxxxxx_xxxx__x_xxx,
                out ___x__xx_x____x____x____);
        }


        public bool _x_x_x____x_xx____x_xxx(System.Guid _xxxx__x_xxx_xxx_x_xx___)
        {
            if (_xxxx_x___xxxxx_x_xx__x == null)
                return false;

            return _xxxx_x___xxxxx_x_xx__x._xxxx_xx_xx_x_xx_xxxxx_x(_xxxx__x_xxx_xxx_x_xx___);
        }

        public bool _xx__x___x___xx_xxx_xx_x(
            System.Guid __xxxx_xxx_xx__xx_x_xxx_,
            out _xxxxxxx_x_xx_xxxxx_x_xx._xxxxx____x___x_____x.___xx___x____xxxxxxxxxxx _x___xx_xxx___xxxx_xx__x)
        {
            if (_xxxx_x___xxxxx_x_xx__x == null)
            {
                _x___xx_xxx___xxxx_xx__x = default!;

                return false;
            }

            return _xxxx_x___xxxxx_x_xx__x._x_x______xxxxx___xxx__(__xxxx_xxx_xx__xx_x_xxx_,
                out _x___xx_xxx___xxxx_xx__x);
        }

        public IEnumerable<____xx__x__xxx_x__xxx__x> _____xxxx_x__x_x_x____xx
        {
            get
            {
                if (_xxxx_x___xxxxx_x_xx__x == null)
                    return new List<____xx__x__xxx_x__xxx__x>();

                return _xxxx_x___xxxxx_x_xx__x._xxx_xxxxx_xxx____xx_x_x;
            }
        }

        private void __x__xx__x_____x_x_____(
            Func<_x_xxx_x_x__xxxxxxxxx, _x_xxx_x_x__xxxxxxxxx> ___xxxxxx___x__xxx_xxxx)
        {
            if (_xxxx_x___xxxxx_x_xx__x == null)
                return;
            if (_xx______x______xxxx___.Count > 0)
                return;
            var old = _x_x__x_x___xxx_____xxxx;
            var @new = ___xxxxxx___x__xxx_xxxx(old);

            if (old._x__xxxxx_______xxx____(_x_x__x_x___xxx_____xxxx))
                _x_x__x_x___xxx_____xxxx = @new;

            _x______x_xxx_xx__xx__ = _xxxxxx_xxx______xx_xx;
            if (_xxxx_x___xxxxx_x_xx__x is _xxxxxxx_x_xx_xxxxx_x_xx._xx__x_x_x_____x_xx__)
                __x_xx_xx__x_xx_xx_x__x_();
            else
                _x_x__x___x_________x(true, _x__xxx_x____xx___x___x_);

#if !MAUI
            ______xx__xxxx_______xxx.__xxxxxxxxx_xx___x_x__x_();
#endif
        }

        public void _xx_x_xx_____x()
        {
            if (_xxxx_x___xxxxx_x_xx__x == null)
                return;

            if (
                _xxxx_x___xxxxx_x_xx__x is not _xxxxxxx_x_xx_xxxxx_x_xx.
                    _xx____xxxx__x_x_x_x_x and not _xxxxxxx_x_xx_xxxxx_x_xx.
                    __x____xx____xxx__x_x_ and not _xxxxxxx_x_xx_xxxxx_x_xx._xx__x_x_x_____x_xx__)
                return;
            if (__x__x_x___x____xxxxx == null && __xxx_x_xx___xx__x_x == null)
                return;

            var @el = __x__x_x___x____xxxxx ?? __xxx_x_xx___xx__x_x;

            if (@el.__xx__x__xxxxxx______xx == _xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____)
            {
                _xx_xx__xxxxx_x_x__x___(@el.Id);

                _xx_____x__xx___xx___();
            }
        }

        public void ____x__x___x_______x_(_xxxx___x_xxxx_x_xxx___ __x___x__xxxxxxx__xx_x_x,
            _xx_xxxxx__xxx_xx_x_xx_x _x_x___xx____xxxx_____,
            _xxxx____x_xxx___xx_xxxx _x__xxx__xxxx___x___x___, out System.Action _xxxxxxxx__xx_xxx__x_xxx)
        {
            var __xx____xxxxxx_xx__x_xx =
                this._xx____xx_x_xxx_xx_x_x_x<_xxxxx__x_xx_xx__x_____x._xx_x___xxxxxxx____x_x>();
            var anchor = ____xx__x__xxx_x__xxx__x._xx_x_xxxx_xx_xx_______x.__xxxx_____xxx_x__x__x__;
            var opposite = ____xx__x__xxx_x__xxx__x._xx_x_xxxx_xx_xx_______x.__xxxx_____xxx_x__x__x__;
            var order = -1;
            switch (_x_x___xx____xxxx_____)
            {
                case _xx_xxxxx__xxx_xx_x_xx_x.____xxx__xxx_xxx__x_x_xx_xx_:
                    anchor = ____xx__x__xxx_x__xxx__x._xx_x_xxxx_xx_xx_______x._x________xxx____xxxxxx_;
                    opposite = ____xx__x__xxx_x__xxx__x._xx_x_xxxx_xx_xx_______x.__x__xxx__x___xxx_x_x___;
                    order = 0;
                    break;
                case _xx_xxxxx__xxx_xx_x_xx_x.__xx_xxxxxxxx_x__xxx__x:
                    anchor = ____xx__x__xxx_x__xxx__x._xx_x_xxxx_xx_xx_______x.__x__xxx__x___xxx_x_x___;
                    opposite = ____xx__x__xxx_x__xxx__x._xx_x_xxxx_xx_xx_______x._x________xxx____xxxxxx_;
                    order = 1;
                    break;
                case _xx_xxxxx__xxx_xx_x_xx_x._xxxxx______xxx_xxxxx:
                    anchor = ____xx__x__xxx_x__xxx__x._xx_x_xxxx_xx_xx_______x._x___x__xx_x_____x_xx;
                    opposite = ____xx__x__xxx_x__xxx__x._xx_x_xxxx_xx_xx_______x._xxxxx__xx___x_xx__x_x_;
                    order = 2;
                    break;
            }

            var __xxx_xxxxxx_xxxx__x_xxx = __xx____xxxxxx_xx__x_xx.___xx__xx_xxxx_x_x_(anchor, opposite, order, false,
                _x_x___xx____xxxx_____, __x___x__xxxxxxx__xx_x_x);
            __xx____xxxxxx_xx__x_xx._x_xx_xx___xx_x_xx__x__(__xxx_xxxxxx_xxxx__x_xxx, new _xx__xxx__xx_xx____xx(
                _x__xxx__xxxx___x___x___._x_xxxxx__xx__x_xx__xx_,
                _x__xxx__xxxx___x___x___._xxx_xxxx___x_xx_xxx__x_, 1, 1));
            __xx____xxxxxx_xx__x_xx._xxxxxx___xxx_x____x__xx.__xx_x_x_xxx____x___xx();
            _xxxxxxxx__xx_xxx__x_xxx = () =>
            {
                __xx____xxxxxx_xx__x_xx.___xxx__xxx_xxxxxx__x(true);
            };
        }
    }

}
