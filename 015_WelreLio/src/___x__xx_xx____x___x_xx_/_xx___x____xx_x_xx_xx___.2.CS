using System;
using System.IO;
using System.Linq;
using Ixlerio;
using Xwt;
using WelreLio.___x___________xx_x_xx;
using WelreLio.___x__xx_xx____x___x_xx_;
using WelreLio.___x___________xx_x_xx._xxx_xx_x_xxx_xx_x___;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.___xx_x_x___xxxxxx_xx__;
using static WelreLio.___x__xx_xx____x___x_xx_._xx___x____xx_x_xx_xx___;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio.___x___________xx_x_xx._xx_________xx__x___x___x;
using WelreLio.___x__xx_xx____x___x_xx_.____x_xxxxx_x_x___x___x;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx______x;
using WelreLio._xx__x_x__xx_x___x_xx_.___xx__xxxx____xx_xx_xxx;
using WelreLio.___x___________xx_x_xx.__x_xx__xxxxx__x______;
using WelreLio.___x__xx_xx____x___x_xx_.___xxx_____xxx_x_x_xx__;
using WelreLio.___x__xx_xx____x___x_xx_.___xxx_xxx_xxxxxxxx_x;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x_x___x__xxx__xx_;
using WelreLio.___x__xx_xx____x___x_xx_.___xxxx____xxx_xxx__x;
using WelreLio.___x__xx_xx____x___x_xx_.___xx_xxxx_x__xx_x_xx_;


namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public partial class _xx___x____xx_x_xx_xx___ : __x_xxx__x_x__x____x_, ITabbedWindow
    {
        private void __xxx_xxxxxx________x__x()
        {
            ___xxx__xxxxxx__x__xx_.Value = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xx_x__xx_x_x_x__xx_x_x * 10;
            ___xxx__xxxxxx__x__xx_.ValueChanged += (sender, args) =>
                                                    {
                                                        _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xx_x__xx_x_x_x__xx_x_x =
                                                            (float)(___xxx__xxxxxx__x__xx_.Value / 10);
                                                    };

            __xxxx_xx_x__x_xx___xxx.Value = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx_xx_x_xxxx___x___xx *
                                            10;
            __xxxx_xx_x__x_xx___xxx.ValueChanged += (sender, args) =>
            {
                _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx_xx_x_xxxx___x___xx =
                    (float) (__xxxx_xx_x__x_xx___xxx.Value / 10);
                __x__xxx______x_x_x_____.__x___xxxxx_x__x______x?._xx_x_xxxx_____x_xxxx___();
            };

            _x___xx__x_xx___x__xxx.Value = __x__xxxxx_x_xx_xx_x_x__(_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx__________xxxx_xxxx);
            _x___xx__x_xx___x__xxx.ValueChanged  += (sender, args) =>
                                                    {
                                                        var step = 5;
                                                        var rounded =
                                                            Math.Round(_x___xx__x_xx___x__xxx.Value / step) * step;

                                                        if (_x___xx__x_xx___x__xxx.Value != rounded)
                                                        {
                                                            _x___xx__x_xx___x__xxx.Value = rounded;
                                                            var converted = _x_xx____xxxxxx_xxx__x_x(_x___xx__x_xx___x__xxx.Value);
                                                            if (_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx__________xxxx_xxxx != converted)
                                                            {
                                                                _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx__________xxxx_xxxx = converted;
                                                                __x__xxx______x_x_x_____.__x___xxxxx_x__x______x?._xx_x_xxxx_____x_xxxx___();
                                                            }
                                                        }
                                                    };
            _x_x__xxx_xxxxxxx__x_x_x.Value = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_x_x_x__x_xx_______xx;
          
            _ = __x__xxx______x_x_x_____.__x___xxxxx_x__x______x == null
                                       ? _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._____xx__x____xxx__x_x
                                       : __x__xxx______x_x_x_____.__x___xxxxx_x__x______x._x_x_xx___x__________x_x;
            __xx_x______xxxxxxxx___x();
            __x__xx___x_x____xxxxx_.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xxxxx______x_x_x_x__ ? CheckBoxState.On : CheckBoxState.Off;

            _xx__x_xx_xxxx_xxx__.Sensitive = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xxxxx______x_x_x_x__;
            __x__xx___x_x____xxxxx_.Toggled += (sender, args) =>
                                               {
                                                   _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xxxxx______x_x_x_x__ = __x__xx___x_x____xxxxx_.State == CheckBoxState.On;
                                                   _xx__x_xx_xxxx_xxx__.Sensitive = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xxxxx______x_x_x_x__;
                                               };

            _x_x___x__xx_xx_x__xxxx_();

            ______xx__xx___xx_xx_x_.State =  _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_xxxxx_x_xx_xxx____xx ? CheckBoxState.On : CheckBoxState.Off;
            ______xx__xx___xx_xx_x_.Toggled +=(sender, args) =>
                                              {
                                                  _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_xxxxx_x_xx_xxx____xx = ______xx__xx___xx_xx_x_.State == CheckBoxState.On;
                                              };


            ________x___xx_x_xxx___x.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xx_xx_x_x_xx_xx____x_ ? CheckBoxState.On : CheckBoxState.Off;
            ________x___xx_x_xxx___x.Toggled +=  (sender, args) =>
                                                 {
                                                     _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xx_xx_x_x_xx_xx____x_ = ________x___xx_x_xxx___x.State == CheckBoxState.On;
                                                 };



            _x_xxxx_xx_xxx_xx_x_x_xx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x__xxx_______xxx___ ? CheckBoxState.On : CheckBoxState.Off;
            _x_xxxx_xx_xxx_xx_x_x_xx.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x__xxx_______xxx___ = _x_xxxx_xx_xxx_xx_x_x_xx.State == CheckBoxState.On;
                                                    
                                                };

            ___xx_x____x__xx_xxxx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx___xx_x_____xxxxxxx_ ? CheckBoxState.On : CheckBoxState.Off;
            ___xx_x____x__xx_xxxx.Toggled +=  (sender, args) =>
                                             {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx___xx_x_____xxxxxxx_ = ___xx_x____x__xx_xxxx.State == CheckBoxState.On;
                                                 
                                                    __x_xx__xx_xx_____x__x_.Sensitive = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx___xx_x_____xxxxxxx_;
                                             };

            __x_xx__xx_xx_____x__x_.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xxx____x__xx__x_xx_ ? CheckBoxState.On : CheckBoxState.Off;
            __x_xx__xx_xx_____x__x_.Sensitive = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx___xx_x_____xxxxxxx_;
            __x_xx__xx_xx_____x__x_.Toggled += (sender, args) =>
                                               {
                                                   _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xxx____x__xx__x_xx_ = __x_xx__xx_xx_____x__x_.State == CheckBoxState.On;
                                               };


            _x____x_xxxx__x__x_x.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xx___x_x___x__x_x__xxx ? CheckBoxState.On : CheckBoxState.Off;
            _x____x_xxxx__x__x_x.Toggled += (sender, args) =>
                                            {
                                                _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xx___x_x___x__x_x__xxx = _x____x_xxxx__x__x_x.State == CheckBoxState.On;
                                            };

            ___x____x___xx____x___x_.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_____x_x_xx_xx___x ? CheckBoxState.On : CheckBoxState.Off;
            ___x____x___xx____x___x_.Toggled += (sender, args) =>
                                                 {
                                                     _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_____x_x_xx_xx___x = ___x____x___xx____x___x_.State == CheckBoxState.On;
                                                 };

            ____x____x_x_____xxxxx_x.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.____x____xxx_xxx________ ? CheckBoxState.On : CheckBoxState.Off;
            ____x____x_x_____xxxxx_x.Toggled += (sender, args) =>
                                                 {
                                                     _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.____x____xxx_xxx________ = ____x____x_x_____xxxxx_x.State == CheckBoxState.On;
                                                 };

            if (_xx__x_x__xx_x___x_xx_._x__xxxxxxxx_xxxxxx___x_.__xxxx___x_x_x__x_x_x_xx)
            {
                ____xx_x_x___xx_x_x_x.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xxx_xxxxxx__xxxx_x ? CheckBoxState.On : CheckBoxState.Off;
                ____xx_x_x___xx_x_x_x.Toggled += (sender, args) =>
                                                     {
                                                         _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xxx_xxxxxx__xxxx_x =
                                                             ____xx_x_x___xx_x_x_x.State == CheckBoxState.On;
                                                     };
            }


            _x___xx___xxxxx__x__x_.State =  _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x__x____xxx_______xx_ ? CheckBoxState.On : CheckBoxState.Off;
            _x___xx___xxxxx__x__x_.Toggled  +=(sender, args) =>
                                              {
                                                  _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x__x____xxx_______xx_ = _x___xx___xxxxx__x__x_.State == CheckBoxState.On;

                                                  if (__x__xxx______x_x_x_____.___x_______x_x_x_xx_x__ != null)
                                                      __x__xxx______x_x_x_____.___x_______x_x_x_xx_x__._xxx_____x__xx___xxxx__.____x_xxxxx_x___xxxxx_x_();
                                                  _xxxx______xxxx___xxxx_x.Sensitive = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x__x____xxx_______xx_;
                                              };



            _xxxx______xxxx___xxxx_x.State =_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xx_x_xx_xx_x_x_x__x_ ? CheckBoxState.On : CheckBoxState.Off;
            _xxxx______xxxx___xxxx_x.Sensitive = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x__x____xxx_______xx_;
            _xxxx______xxxx___xxxx_x.Toggled  += (sender, args) =>
                                                 {
                                                     _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xx_x_xx_xx_x_x_x__x_ = _xxxx______xxxx___xxxx_x.State == CheckBoxState.On;
                                                     if (__x__xxx______x_x_x_____.___x_______x_x_x_xx_x__ != null)
                                                         __x__xxx______x_x_x_____.___x_______x_x_x_xx_x__._xxx_____x__xx___xxxx__.____x_xxxxx_x___xxxxx_x_();
                                                 };



            _xx_x_xx_xxxxx___x_xx___.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x______xx_xxxxxxx_x ? CheckBoxState.On : CheckBoxState.Off;

            _xx_x_xx_xxxxx___x_xx___.Toggled +=  (sender, args) =>
                                                { _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x______xx_xxxxxxx_x = _xx_x_xx_xxxxx___x_xx___.State == CheckBoxState.On; };



            _x_xx__x_x__xx_x_x_x_.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxxxx_x_x__xxx_x__x_xx ? CheckBoxState.On : CheckBoxState.Off;
            _x_xx__x_x__xx_x_x_x_.Toggled += (sender, args) =>
                                             { _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxxxx_x_x__xxx_x__x_xx = _x_xx__x_x__xx_x_x_x_.State == CheckBoxState.On; };


            __x__xx_xxx___xxxxxx_x_x.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xx_xxxxx___x___x__x___ ? CheckBoxState.On : CheckBoxState.Off;
            __x__xx_xxx___xxxxxx_x_x.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xx_xxxxx___x___x__x___ = __x__xx_xxx___xxxxxx_x_x.State == CheckBoxState.On;
                                                };


            _xxx_xxx_xxxxxxxxxx_x___.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxx______x_xxxx_x_x__x ? CheckBoxState.On : CheckBoxState.Off;
            _xxx_xxx_xxxxxxxxxx_x___.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxx______x_xxxx_x_x__x = _xxx_xxx_xxxxxxxxxx_x___.State == CheckBoxState.On;
                                                };



            ____xx______xx__x____xx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx______xxxxxx_x__ ? CheckBoxState.On : CheckBoxState.Off;
            ____xx______xx__x____xx.Toggled +=  (sender, args) =>
                                                {
                                                    __xxx_x______xx_x__x____.__xx___xxx_x_xx_x_x__xx_<____x_xxxxx_x_x___x___x.__xx_x____xx_x___xxx_xx>()._xx_____x_x___x_xx______(new ______x____x___xxx_x_(_x_x__x__xx____xxx____x.____xx_xx___x___xx_xxx));
                                                };

            __xxxxx___x___xxx_x_x_.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xx__xxxx____xx_xx_xxx ? CheckBoxState.On : CheckBoxState.Off;
            __xxxxx___x___xxx_x_x_.Toggled +=  (sender, args) =>
                                              {
                                                  _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xx__xxxx____xx_xx_xxx = __xxxxx___x___xxx_x_x_.State == CheckBoxState.On;
                                                  foreach (var view in __x__xxx______x_x_x_____._x____x____x_x_xx_xx_xxx())

                                                      view._xxx___x___x_x__x__xxxx(false);
                                              };
            if (_xx__x_x__xx_x___x_xx_._x__xxxxxxxx_xxxxxx___x_._x_x_x_x_x__xx_xx__)
            {
                __xxx_xx_xx_xx__x_x_xx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx_xxx_____xxx____x ? CheckBoxState.On : CheckBoxState.Off;
                __xxx_xx_xx_xx__x_x_xx.Toggled += (sender, args) =>
                                                  {
                                                      _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx_xxx_____xxx____x = __xxx_xx_xx_xx__x_x_xx.State == CheckBoxState.On;
                                                  };
            }



            _xx__xx_xx__xx___x_xx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxxxxxx__xxx___xx____ ? CheckBoxState.On : CheckBoxState.Off;
            _xx__xx_xx__xx___x_xx.Toggled += (sender, args) =>
                                             {
                                                 _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxxxxxx__xxx___xx____ = _xx__xx_xx__xx___x_xx.State == CheckBoxState.On;
                                             };


            __xxx___xxxx_x______x__x.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x___x_x______xxxx_x_x__ ? CheckBoxState.On : CheckBoxState.Off;
            __xxx___xxxx_x______x__x.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x___x_x______xxxx_x_x__ = __xxx___xxxx_x______x__x.State == CheckBoxState.On;

                                                };


            ____x__x___xxx_xx__.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx_xxxxx___x____xxx_x_ ? CheckBoxState.On : CheckBoxState.Off;
            ____x__x___xxx_xx__.Toggled += (sender, args) =>
                                           {
                                               _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx_xxxxx___x____xxx_x_ = ____x__x___xxx_xx__.State == CheckBoxState.On;
                                           };


            _xxxx__xxx__xxx_xxx_x_x.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___x_xx____x__x_x__x_x_x ? CheckBoxState.On : CheckBoxState.Off;
            _xxxx__xxx__xxx_xxx_x_x.Toggled += (sender, args) =>
                                               {
                                                   _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___x_xx____x__x_x__x_x_x = _xxxx__xxx__xxx_xxx_x_x.State == CheckBoxState.On;
                                               };

            ___x__xx_xx_x__x___xxx_.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xx_______x_x_x____xx ? CheckBoxState.On : CheckBoxState.Off;

            _xxxx_x_x_xx_xx_xx___.Text = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_x_xxx_x_x_x_xx___x;
            if (!_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xx_______x_x_x____xx)
            {
                _xx__x__xxx_xxx____x_xx_.Opacity = 0;
                _xxxx_x_x_xx_xx_xx___.Opacity = 0;
                _xxx_xx___x_x_x_____xx_x.Opacity = 0;

            }
            ___x__xx_xx_x__x___xxx_.Toggled += (sender, args) =>
                                               {
                                                   var enabled =
                                                       _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xx_______x_x_x____xx =
                                                           ___x__xx_xx_x__x___xxx_.State == CheckBoxState.On;

                                                   _xx__x__xxx_xxx____x_xx_.Opacity = enabled ? 1 : 0;
                                                   _xxxx_x_x_xx_xx_xx___.Opacity = enabled ? 1 : 0;
                                                   _xxx_xx___x_x_x_____xx_x.Opacity = enabled ? 1 : 0;
                                                   _xx_xx__xxx_xx______x_();
                                               };

            _xxxx_x_x_xx_xx_xx___.Changed +=(sender, args) =>
                                            {
                                                if (_x_______xxx_xxx__x_x_._xx___x__x___x__x_x___xx._xxx__x__xx_xx_x__x_x_xx(_xxxx_x_x_xx_xx_xx___.Text))
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_x_xxx_x_x_x_xx___x = _xxxx_x_x_xx_xx_xx___.Text;
                                                _xx_xx__xxx_xx______x_();
                                            };

            _xx_xx__xxx_xx______x_();



            _x_x_x__x_xx_xxxx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.____x___x_xx_x__x_____x_ ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_x__x_xx_xxxx.Toggled += (sender, args) =>
                                         {
                                             _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.____x___x_xx_x__x_____x_ = _x_x_x__x_xx_xxxx.State == CheckBoxState.On;

                                             _xxx_xxxxxxxxx__x_x_x_x_();

                                         };


            _xxx___xxx_____xxxx_xx__ = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xxxxxx_xx_xxxxxx__x__;
            _x_x_____xx___xx_xxxxx_ = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_____xxxxx_xx_xx_xx___;

            if (!_xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._x_x___x__x__x___xxxxxxx())
            {
                _x____xxx___xx_x___xxx_.SelectedIndex = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_____xxxxx_xx_xx_xx___ ? 1 : 0;
                _x____xxx___xx_x___xxx_.SelectionChanged += (sender, args) =>
                                                             {
                                                                 _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                                     _x_____xxxxx_xx_xx_xx___ =
                                                                     _x____xxx___xx_x___xxx_.SelectedIndex == 1;

                                                             };

            }
            else
            {
                if (_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xxxxxx_xx_xxxxxx__x__)
                    _x____xxx___xx_x___xxx_.SelectedIndex = 0;
                else
                    _x____xxx___xx_x___xxx_.SelectedIndex = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_____xxxxx_xx_xx_xx___ ? 2 : 1;

                _x____xxx___xx_x___xxx_.SelectionChanged += (sender, args) =>
                                                            {
                                                                if (_x____xxx___xx_x___xxx_.SelectedIndex == 0)
                                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                                        ___xxxxxx_xx_xxxxxx__x__ = true;
                                                                else
                                                                {
                                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                                        ___xxxxxx_xx_xxxxxx__x__ =
                                                                        false;
                                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                                            _x_____xxxxx_xx_xx_xx___ =
                                                                        _x____xxx___xx_x___xxx_.SelectedIndex == 2;
                                                                }

                                                            };


            }
            ___xxx____x__xx_x____xx = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___x_xx__x_____x_xx__xxx;
            ___xx__x_xx_____x_x__xxx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___x_xx__x_____x_xx__xxx ? CheckBoxState.On : CheckBoxState.Off;
            ___xx__x_xx_____x_x__xxx.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___x_xx__x_____x_xx__xxx =
                                                        ___xx__x_xx_____x_x__xxx.State == CheckBoxState.On;
                                                };



            _xx_x_xxx_x_xx__x_xx_x.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx_xx_xx_xx_______ ? CheckBoxState.On : CheckBoxState.Off;
            _xx_x_xxx_x_xx__x_xx_x.Toggled += (sender, args) =>
                                              {
                                                  _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx_xx_xx_xx_______ =
                                                      _xx_x_xxx_x_xx__x_xx_x.State == CheckBoxState.On;

                                                  _x_x___xx_x_xx_x__x_x__();
                                              };


            _x_xxxx__x_xxxxx_xx__xxx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x___xxxxxx_xxxxxxx__x ? CheckBoxState.On : CheckBoxState.Off;
            _x_xxxx__x_xxxxx_xx__xxx.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x___xxxxxx_xxxxxxx__x = _x_xxxx__x_xxxxx_xx__xxx.State == CheckBoxState.On;
                                                    _xxx_xxxxxxxxx__x_x_x_x_();
                                                };



            _xxx__x_x_x_xxxx______xx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xx_xxxx_xx_x______x_x ? CheckBoxState.On : CheckBoxState.Off;
            _xxx__x_x_x_xxxx______xx.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xx_xxxx_xx_x______x_x =
                                                        _xxx__x_x_x_xxxx______xx.State == CheckBoxState.On;
                                                };


            __xxxxx__xxxx____xx_xxx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_x_xxx_xxxxxx_xxxxxx ? CheckBoxState.On : CheckBoxState.Off;
            __xxxxx__xxxx____xx_xxx.Toggled += (sender, args) =>
                                               {
                                                   _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_x_xxx_xxxxxx_xxxxxx = __xxxxx__xxxx____xx_xxx.State == CheckBoxState.On;
                                                   _x_x___xx_x_xx_x__x_x__();
                                               };


            _xx_x____xx___x_xx_xxx_x.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.____xx_x__xxx_xx___xx ? CheckBoxState.On : CheckBoxState.Off;
            _xx_x____xx___x_xx_xxx_x.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.____xx_x__xxx_xx___xx = _xx_x____xx___x_xx_xxx_x.State == CheckBoxState.On;
                                                    _x_x___xx_x_xx_x__x_x__();
                                                };


            _x_xxxx__xx___x_x___xxx_.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx_x_x___xxxxxxx_xxx ? CheckBoxState.On : CheckBoxState.Off;
            _x_xxxx__xx___x_x___xxx_.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx_x_x___xxxxxxx_xxx = _x_xxxx__xx___x_x___xxx_.State == CheckBoxState.On;
                                                    _x_x___xx_x_xx_x__x_x__();
                                                };


            _xxxxx___xxxxx__x___xx_.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___x__x_x__xx_x__xxx__x_ ? CheckBoxState.On : CheckBoxState.Off;
            _xxxxx___xxxxx__x___xx_.Toggled += (sender, args) =>
                                               {
                                                   _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___x__x_x__xx_x__xxx__x_ = _xxxxx___xxxxx__x___xx_.State == CheckBoxState.On;
                                                   foreach (var camera in __x__xxx______x_x_x_____._x___xx__x_xxx___xx_x__x(Guid.Empty))
                                                       camera._xxx_____x__xx___xxxx__.__x___x_x_xx_x___xx_x_x_(true);
                                               };


            _x__x_x_x_xxxxxx__xxx_x_.SelectedIndex = (int)_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xxxx_xxxxxx____xxxx___;
            _x__x_x_x_xxxxxx__xxx_x_.SelectionChanged += (sender, args) =>
                                                         {
                                                             _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xxxx_xxxxxx____xxxx___ =
                                                                 (WelreLio.___x___________xx_x_xx.__x__x_x__x_x_x_xxx__xx_)_x__x_x_x_xxxxxx__xxx_x_.SelectedIndex;
                                                             foreach (var camera in __x__xxx______x_x_x_____._x___xx__x_xxx___xx_x__x(Guid.Empty))
                                                                 camera._xxx_____x__xx___xxxx__._x_x___x______x_x_x___xx();
                                                         };


            __xxx_xxx__xxx_x_xx_xx_.SelectedIndex = (int)_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxx_x_____xxx__x__xxx;
            __xxx_xxx__xxx_x_xx_xx_.SelectionChanged += (sender, args) =>
                                                        {
                                                            _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxx_x_____xxx__x__xxx =
                                                                (Ixlerio.__xx_x___x____xx_____x_)__xxx_xxx__xxx_x_xx_xx_.SelectedIndex;
                                                        };


            __xx_x_xx__xx_x_x_x_xxx.SelectedItem = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x____xxx__x__xx____xx;
            __xx_x_xx__xx_x_x_x_xxx.SelectionChanged += (sender, args) =>
                                                        {
                                                            _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x____xxx__x__xx____xx = __xx_x_xx__xx_x_x_x_xxx.SelectedText;
                                                        };


            _xx___x_x___xxx__xxx___x.SelectedItem = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_____x__xxx_xx__xx_
                                                        ? _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(__x_____x___x__x__xx_x_("ÈúûÍÇÈ\u0098í¶®´¼\u0092\u0082\u0080\u0096\u0099w%^xNC]V]3/", "}¦{ìs\u0082/|Kuò\u008C\u0083"), 0, false)
                                                        : _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(__x_____x___x__x__xx_x_("", ""), 0, false);
            _xx___x_x___xxx__xxx___x.SelectionChanged += (sender, args) =>
                                                         {
                                                             _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_____x__xxx_xx__xx_ =
                                                                 _xx___x_x___xxx__xxx___x.SelectedText == _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(__x_____x___x__x__xx_x_("", "NÝLÀ\u0002.ôm\u007F"), 0, false);
                                                         };


            _x__x_x_xx_xxxx____xxx__.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xxxxx__xxx__x__x__xx ? CheckBoxState.On : CheckBoxState.Off;
            _x__x_x_xx_xxxx____xxx__.Toggled += (sender, args) =>
                                                {
                                                    if (_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xxxxx__xxx__x__x__xx != (_x__x_x_xx_xxxx____xxx__.State == CheckBoxState.On))
                                                        __xxx_x______xx_x__x____.__xx___xxx_x_xx_x_x__xx_<____x_xxxxx_x_x___x___x.___xxx_____xxx_x_x_xx__>()._xx_____x_x___x_xx______(new ______x____x___xxx_x_(_x_x__x__xx____xxx____x.__xx_xxx_______x____xxx_));
                                                };


            _x_x_x_x___xx_____xx_x__.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx______x__x__x_xxx_xx_ ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_x_x___xx_____xx_x__.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx______x__x__x_xxx_xx_ = _x_x_x_x___xx_____xx_x__.State == CheckBoxState.On;
                                                    _x_x___xx_x_xx_x__x_x__();
                                                };

            if (_xx__x_x__xx_x___x_xx_._x__xxxxxxxx_xxxxxx___x_._x_x_x_x_x__xx_xx__)
            {
                _x_xxx_xxxx_x__x__xxxxxx.State = !_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxx___x_x__xxx_x_xxx__ ? CheckBoxState.On : CheckBoxState.Off;
                _x_xxx_xxxx_x__x__xxxxxx.Toggled += (sender, args) =>
                                                    {
                                                        _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxx___x_x__xxx_x_xxx__ =
                                                            !(_x_xxx_xxxx_x__x__xxxxxx.State == CheckBoxState.On);
                                                        _x_x___xx_x_xx_x__x_x__();
                                                    };
            }


            ____xxxxxxxxxx__xx_x_x__.SelectedIndex = (int)_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx__x_x__x_x_x__xx_x___;
            ____xxxxxxxxxx__xx_x_x__.SelectionChanged += (sender, args) =>
                                                         {
                                                             _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx__x_x__x_x_x__xx_x___ =
                                                                 (WelreLio.___x___________xx_x_xx.___xx_xxx_xxx__xxx_x__xx)____xxxxxxxxxx__xx_x_x__.SelectedIndex;
                                                         };


            ___xxxx_x__x_xxx__x___xx.SelectedIndex = (int)_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.____x____x_xx_xxx__xx;
            ___xxxx_x__x_xxx__x___xx.SelectionChanged += (sender, args) =>
                                                         {
                                                             _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.____x____x_xx_xxx__xx =
                                                                 (WelreLio.___x___________xx_x_xx._xxxxx__xx__xxxx_xxxxx)___xxxx_x__x_xxx__x___xx.SelectedIndex;
                                                             _x_x___xx_x_xx_x__x_x__();
                                                         };


            _x__xx_xxx_xx__xxxx_x___.SelectedIndex = (int)_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x__xxxxxx_x__x_x_x__x_;
            _x__xx_xxx_xx__xxxx_x___.SelectionChanged += (sender, args) =>
                                                         {
                                                             _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x__xxxxxx_x__x_x_x__x_ =
                                                                 (WelreLio.___x___________xx_x_xx._xxxxx__xx__xxxx_xxxxx)_x__xx_xxx_xx__xxxx_x___.SelectedIndex;
                                                             _x_x___xx_x_xx_x__x_x__();
                                                         };


            switch (_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.________x_______x_xx_x_)
            {
                case (_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx)0:
                    __xxxxx_xxx__x_x___xxxx_.SelectedItem = ____xxxx_____x____x_xx__;
                    break;
                case (_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx)1:
                    __xxxxx_xxx__x_x___xxxx_.SelectedItem = __xx_xx__xx______xxxx___;
                    break;
                case (_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx)2:
                    __xxxxx_xxx__x_x___xxxx_.SelectedItem = __xxxx_x__x___x__xxxxxxx;
                    break;
            }
            __xxxxx_xxx__x_x___xxxx_.SelectionChanged += (sender, args) =>
                                                         {
                                                             if (__xxxxx_xxx__x_x___xxxx_.SelectedItem.Equals(__xxxx_x__x___x__xxxxxxx))
                                                                 _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.________x_______x_xx_x_ = (_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx)2;
                                                             else if (__xxxxx_xxx__x_x___xxxx_.SelectedItem.Equals(__xx_xx__xx______xxxx___))
                                                                 _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.________x_______x_xx_x_ = (_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx)1;
                                                             else if (__xxxxx_xxx__x_x___xxxx_.SelectedItem.Equals(____xxxx_____x____x_xx__))
                                                                 _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.________x_______x_xx_x_ = (_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx)0;
                                                         };


            ____x__xxx___x__xx__xx.SelectedItem = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x_x___x_x___x_x___x_ ? ___xxx_xx___xx_xxxx_x_x : __x___xxx_x_xxxxx_xxx;
            ____x__xxx___x__xx__xx.SelectionChanged += (sender, args) =>
                                                       {
                                                           _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x_x___x_x___x_x___x_ =
                                                               ____x__xxx___x__xx__xx.SelectedItem.Equals(___xxx_xx___xx_xxxx_x_x);
                                                       };


            var offOption = _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(__x_____x___x__x__xx_x_("ó×¤\u00A0¼½Ï¸\u009D\u0093\u009B`~vtBM\\\u0018s!=7+", ""), 0, false);
            var singleOption = _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(__x_____x___x__x__xx_x_("àÂÓÕ¯\u00A0à\u0085®\u0086\u008C\u0094\u008Aeimpo\rk]O^?>", "·w¿µßnË\n\u008AÊ*±"), 0, false);
            var bothOption = _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(__x_____x___x__x__xx_x_("ÅáîúòÃ\u0085âË¥¡«§¹\u008D\u0089\u0094\u008B.H`yeeXT]j6)5/\u0007\u001A", "\u007F?çÚ\u00A0Û8.\u008265L%à"), 0, false);
            if (!_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x_x___xxxx_x_x_xx)
                ___x_x__x__x_x___xxx___x.SelectedItem = offOption;
            else if (!_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x__x__xxxx___x_x__xxxx_)
                ___x_x__x__x_x___xxx___x.SelectedItem = singleOption;
            else
                ___x_x__x__x_x___xxx___x.SelectedItem = bothOption;
            ___x_x__x__x_x___xxx___x.SelectionChanged += (sender, args) =>
                                                         {
                                                             var selection = ___x_x__x__x_x___xxx___x.SelectedItem.ToString();
                                                             if (selection == singleOption)
                                                             {
                                                                 _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x_x___xxxx_x_x_xx = true;
                                                                 _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x__x__xxxx___x_x__xxxx_ = false;
                                                             }
                                                             else if (selection == bothOption)
                                                             {
                                                                 _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x_x___xxxx_x_x_xx = true;
                                                                 _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x__x__xxxx___x_x__xxxx_ = true;
                                                             }
                                                             else if (selection == offOption)
                                                             {
                                                                 _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x_x___xxxx_x_x_xx = false;
                                                                 _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x__x__xxxx___x_x__xxxx_ = false;
                                                             }
                                                         };


            if (!____xxx____x__x__xxx____.Items.Contains(_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xx_xx______xxxxxxx_))
                _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xx_xx______xxxxxxx_ = ((_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___x__xx__xx_xx___xxx)3).ToString();
            ____xxx____x__x__xxx____.SelectedItem = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xx_xx______xxxxxxx_;
            ____xxx____x__x__xxx____.SelectionChanged += (sender, args) =>
                                                         {
                                                             _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xx_xx______xxxxxxx_ = ____xxx____x__x__xxx____.SelectedItem.ToString();
                                                         };


            if (__xxx_x_xxxxx___xxx_xxxx != null)
            {
                __xxx_x_xxxxx___xxx_xxxx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_x_x_xx__x_x___xx_x_ ? CheckBoxState.On : CheckBoxState.Off;
                __xxx_x_xxxxx___xxx_xxxx.Toggled += (sender, args) =>
                                                    {
                                                        _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_x_x_xx__x_x___xx_x_ = __xxx_x_xxxxx___xxx_xxxx.State == CheckBoxState.On;
                                                    };
            }


            _x__x_____x_x_xxxxx_x___ = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xxx_x__xxxx____xxx_x;
            __x_xxxx_x_x__xx_x___xx_.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xxx_x__xxxx____xxx_x ? CheckBoxState.On : CheckBoxState.Off;
            __x_xxxx_x_x__xx_x___xx_.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xxx_x__xxxx____xxx_x = __x_xxxx_x_x__xx_x___xx_.State == CheckBoxState.On;
                                                    _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._x_x_x_x___xxxxx___x(_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xxx_x__xxxx____xxx_x);
                                                };


            ____x____x_x__x__xx_xx__ = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xxx__x__x__xx__xx__;
            _xx_xxx____x_x_x_x__x_.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xxx__x__x__xx__xx__ ? CheckBoxState.On : CheckBoxState.Off;

            _xx_xxx____x_x_x_x__x_.Toggled += (sender, args) =>
                                              {
                                                  _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xxx__x__x__xx__xx__ = _xx_xxx____x_x_x_x__x_.State == CheckBoxState.On;
                                              };

            ___xxx_x___x___xx____x_x.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x_xxx_xx_x_xx__xx_ ? CheckBoxState.On : CheckBoxState.Off;
            ___xxx_x___x___xx____x_x.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x_xxx_xx_x_xx__xx_ = ___xxx_x___x___xx____x_x.State == CheckBoxState.On;
                                                    __xxxxx_x____x_xxxx_____();
                                                    _x_x___xx_x_xx_x__x_x__();
                                                };


            _xxxx_____x_xx____x_x_xx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.______xx_xx_xx_x___xx_x ? CheckBoxState.On : CheckBoxState.Off;
            _xxxx_____x_xx____x_x_xx.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.______xx_xx_xx_x___xx_x = _xxxx_____x_xx____x_x_xx.State == CheckBoxState.On;
                                                    _x_x___xx_x_xx_x__x_x__();
                                                };


            _x_x_xxx_x_xxxxx_xx_xx_ = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x__xx___xx_x_xx_x_x_x;
            __x______x_x_xx__xx__x_.SelectedIndex = _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x_xx_x_xxx___x_xxxx___.IndexOf(_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x__xx___xx_x_xx_x_x_x);
            __x______x_x_xx__xx__x_.SelectionChanged += (sender, args) =>
                                                        {
                                                            _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x__xx___xx_x_xx_x_x_x =
                                                                _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x_xx_x_xxx___x_xxxx___[__x______x_x_xx__xx__x_.SelectedIndex];
                                                        };


            _x___xxxx_xxx_x_xxx_xxx = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.____xx_xx_x_x___x__xxxx;
            _xxxxx_xxx_xx_xxx__x_x_x.SelectedIndex = Ixlerio.____x__xx___x_____xx._xxx_xx__x_x_x_x_____.IndexOf(_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.____xx_xx_x_x___x__xxxx);
            _xxxxx_xxx_xx_xxx__x_x_x.SelectionChanged += (sender, args) =>
                                                         {
                                                             _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                             ____xx_xx_x_x___x__xxxx =
                                                                 Ixlerio.____x__xx___x_____xx.
                                                                     _xxx_xx__x_x_x_x_____
                                                                     [_xxxxx_xxx_xx_xxx__x_x_x.SelectedIndex];
                                                         };

            _xx___xxx__xx_x_x____x.Text = _xxxxxxxx_xx__x___xx_x__.____x___x_x_____x_x_x_();

            ____x__x_xxxxx__xx__x_.Clicked += (sender, args) =>
            {
                if (_xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx_xx__x_x_xx_x_x___x_x(_xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(__x_____x___x__x__xx_x_("\\vGA[\\l\u0019\"28\0\u001E\u0016\u0014âíü¸ÞÌÊÜÞ¥\u0094ºº®\u0082\u008D\u0094´odoauLDfYM($:<", "\u0097%¹¡MïC"), 0, false),
                    _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(__x_____x___x__x__xx_x_("", "Ë¤»#\u0095RôCk"), 1, false),
                    new[] { _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(__x_____x___x__x__xx_x_("", "\u001BäVú¾±|99\rF\u000Cô"), 0, false), _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(__x_____x___x__x__xx_x_("\u0008$,+\t\u0003Z4É", ""), 0, false) }) ==
                    _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(__x_____x___x__x__xx_x_("ÃýûâòÊ\u0085ýò", "~ªÆ\u0091\u0096ú"), 0, false))
                {
                    var dialog =
                        new SelectFolderDialog(_xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(__x_____x___x__x__xx_x_("", "ñºv±Ã\\7{ù\u008B\u0002"), 0, false));
                    if (!dialog.Run(__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_))
                        return;
                    _xxxxxxxx_xx__x___xx_x__._xx____x_x_xxx_xxxx_xx_(dialog.Folder, false);
                }
            };


            ____xxx__x_xx_x_xx_x_x = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxxx_xx___xxxx_x__x__;
            _xx______x___x____x_x.Text = _xxxxxxxx_xx__x___xx_x__._x__xxxxxxxxx_xxxxxxx_xx.____xxxxx__xxx_x__xxx_x;
            ____xxx_xxx_xx_xx_xx__xx.Clicked += (sender, args) =>
                                                 {
                                                     var dialog =
                                                         new SelectFolderDialog(_xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(__x_____x___x__x__xx_x_("<\u0016çáûü\u008CùÂÒØ\u00A0¾¶´\u0082\u008D\u009CØ®``vyUj]WT*8\u00146\u000C\u0003\u000B\u00078êëý÷øòÄÀ×§", "\u0002\u009C¨1I¸µ¿À"), 0, false));
                                                     if (dialog.Run(__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_))
                                                     {
                                                         var path = Path.Combine(dialog.Folder, __x_____x___x__x__xx_x_("FwmMDZ\\", "¨´¨\u000B1\u00AD"));

                                                         _xx______x___x____x_x.Text = path;
                                                         _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxxx_xx___xxxx_x__x__ = path;
                                                     }
                                                 };

            

            ____xxxx_x_xxx___x_x_x__.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxxx_xx___xxxx_x__x__ == null
                                                ? CheckBoxState.On : CheckBoxState.Off;
            _x_xxxxxx__x__x_____x___();
            ____xxxx_x_xxx___x_x_x__.Toggled += (sender, args) =>
                                               {
                                                   if (____xxxx_x_xxx___x_x_x__.State == CheckBoxState.On && _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxxx_xx___xxxx_x__x__ != null)
                                                       _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxxx_xx___xxxx_x__x__ = null;
                                                   else if (____xxxx_x_xxx___x_x_x__.State == CheckBoxState.Off && _xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx_xx__x_x_xx_x_x___x_x(_xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(__x_____x___x__x__xx_x_("\u001B\u000F\u000C\u0018\u0014å§ÀåûÃÉÁß¯«ª¥ó§\u0083\u0093\u0097fmXyoOB\\^\u0004.<0?\u0017\u0005\u0003\u0001(çÿúòÌÎ", "A\u0080c:\u001F\u0094\r¶$Z´Û/:/G"), 0, false),
                                                        _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(__x_____x___x__x__xx_x_("QuBF^_\u0011\u0016?1=\u0007\u001B\u0015\u0019\u001Dàÿ½ÙÉÉÁÑØ\u0093¤\u00A0²\u0089\u0089\u0089±\u0095vnqmOUWb]1$868", ",\u0014-§ÅVñ7"), 1, false),
                                                        new[] { _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(__x_____x___x__x__xx_x_("", ""), 0, false), _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(__x_____x___x__x__xx_x_("æÞÆÍ¯©à\u009A\u0097", "CÂOOHK\u0088§OJ"), 0, false) }) ==
                                                    _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._x__x_x___________x____x(__x_____x___x__x__xx_x_("{53::2M)\u0010\u0016\u001Cãá", "vëª,g\u0007|(pò0þ\u001A"), 0, false))
                                           
                                                       ____xxxx_x_xxx___x_x_x__.State = CheckBoxState.On;

                                                   _x_xxxxxx__x__x_____x___();
                                               };

            _xx_xx_xx_x_x_xx_x__xx_x.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xx__xx__xxxxxxxxxx ? CheckBoxState.On : CheckBoxState.Off;
            _xx_xx_xx_x_x_xx_x__xx_x.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xx__xx__xxxxxxxxxx =
                                                        _xx_xx_xx_x_x_xx_x__xx_x.State == CheckBoxState.On;

                                                    _x_x__xx_x___xxxxxx__x_();
                                                    _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx._xx_x_xx_xx__xxx_x_();
                                                };

            ___x_x__xxx__x__xx_xx_.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_x__xx____x_x_x__x_x ? CheckBoxState.On : CheckBoxState.Off;
            ___x_x__xxx__x__xx_xx_.Toggled += (sender, args) =>
                                              {
                                                  _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_x__xx____x_x_x__x_x = ___x_x__xxx__x__xx_xx_.State == CheckBoxState.On;
                                                  _x_x__xx_x___xxxxxx__x_();
                                                  _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx._xx_x_xx_xx__xxx_x_();

                                              };

            _x____xxxxx_x_x__xxxx.Text = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxx_xx_x____x___x_;
            _x____xxxxx_x_x__xxxx.Changed += (sender, args) =>
                                             {
                                                 _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxx_xx_x____x___x_ =  _x____xxxxx_x_x__xxxx.Text;
                                                 _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx._xx_x_xx_xx__xxx_x_();
                                             };


            _xx_xxx____xxxx_xxxx__xx.Text = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xxxx___xxxx_xxx__xxx__;
            _xx_xxx____xxxx_xxxx__xx.Changed += (sender, args) =>
                                             {
                                                 _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xxxx___xxxx_xxx__xxx__ = _xx_xxx____xxxx_xxxx__xx.Text;
                                                 _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx._xx_x_xx_xx__xxx_x_();
                                             };


            _xxx__x____x_x___xx__.Text = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_xx__xx__xxxxx_xx_x_;
            _xxx__x____x_x___xx__.Changed += (sender, args) =>
                                             {
                                                 _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_xx__xx__xxxxx_xx_x_ = _xxx__x____x_x___xx__.Text;
                                                 _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx._xx_x_xx_xx__xxx_x_();
                                             };

            ____xxxxx___x_xx______.Password = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xxx___xxxxxx_x___x_;
            ____xxxxx___x_xx______.Changed += (sender, args) =>
                                             {
                                                 _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xxx___xxxxxx_x___x_ = ____xxxxx___x_xx______.Password;
                                                 _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx._xx_x_xx_xx__xxx_x_();
                                             };

            _x_x__xx_x___xxxxxx__x_();
            var selected =
                _x_x_xx__x___x____xxx_.Items.SingleOrDefault(item => (item as _xx___x____xx_x_xx_xx___._xx____x_xxxx_xx___xxx__)._xx____xx_xx_____xx_x_ == _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_______xxxx_x_xxx___x);
            if (selected == null)
            {
                selected = _x_x_xx__x___x____xxx_.Items[0];
                _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_______xxxx_x_xxx___x = (selected as _xx___x____xx_x_xx_xx___._xx____x_xxxx_xx___xxx__)._xx____xx_xx_____xx_x_;

            }
            _x_x_xx__x___x____xxx_.SelectedItem = selected;
            _x_x_xx__x___x____xxx_.SelectionChanged += (sender, args) =>
                                                        {
                                                            _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                                _x_______xxxx_x_xxx___x =
                                                                (_x_x_xx__x___x____xxx_.SelectedItem as
                                                                    _xx___x____xx_x_xx_xx___._xx____x_xxxx_xx___xxx__).
                                                                _xx____xx_xx_____xx_x_;
                                                        };

            __xx__x___x_______xx_ = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xx___________x__xx;
            _x_____x__xx__xxxxx___xx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xx___________x__xx ? CheckBoxState.On : CheckBoxState.Off;
            _x_____x__xx__xxxxx___xx.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xx___________x__xx =
                                                        _x_____x__xx__xxxxx___xx.State == CheckBoxState.On;
                                                    ____x_x____x_xxx_xxx();
                                                    _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx._xx_x_xx_xx__xxx_x_();
                                                };

            _x__x_xxxx_x____x__xx_xx = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xx__x___x_xx_xx__x_x_;
            _x_x__xxx___xxxx_xx_x_x.Text = _x_xx_xx_xx____xxx__xxx_(_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xx__x___x_xx_xx__x_x_);
            _x_x__xxx___xxxx_xx_x_x.Changed += (sender, args) =>
                                               {
                                                   _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xx__x___x_xx_xx__x_x_ = _x_x__xxx___xxxx_xx_x_x.Text;
                                                    _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx._xx_x_xx_xx__xxx_x_();
                                           };

            ____x_x____x_xxx_xxx();



            __xx___x_x_____xx__x___.SelectedItem = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xx_x____xx____xx_x_x.ToString(__x_____x___x__x__xx_x_("óäá", "{*6ç(\u00089ú\u0010÷"));
            __xx___x_x_____xx__x___.SelectionChanged +=(sender, args) =>
                                                       {

                                                           if (float.TryParse(__xx___x_x_____xx__x___.SelectedItem.ToString(), out var value))
                                                           {
                                                               _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xx_x____xx____xx_x_x = value;
                                                               foreach (var camera in __x__xxx______x_x_x_____._x___xx__x_xxx___xx_x__x(Guid.Empty))
                                                                   camera._xxx_____x__xx___xxxx__.____x__x_xxxx______x_xxx._xxxx___x___x_x_x_x_x = value;
                                                           }
                                                       };

          
            ___xxx_______x___x___x.SelectedItem = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.____xx_x_xxx_xxx_x_xx___;
            ___xxx_______x___x___x.SelectionChanged += (sender, args) =>
                                                       {
                                                           _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                               ____xx_x_xxx_xxx_x_xx___ =
                                                               (float)___xxx_______x___x___x.SelectedItem;

                                                           foreach (var camera in __x__xxx______x_x_x_____._x___xx__x_xxx___xx_x__x(Guid.Empty))
                                                               camera._xxx_____x__xx___xxxx__.____x__x_xxxx______x_xxx._x_x__xxxx_xx_x__x_x_x();
                                                       };


            __x____x_x___xxxx_x__x.SelectedItem = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xx_xxx___x___xxxx_xx;
            __x____x_x___xxxx_x__x.SelectionChanged += (sender, args) =>
                                                       {
                                                           _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                               __x_xx_xxx___x___xxxx_xx =
                                                               (int)__x____x_x___xxxx_x__x.SelectedItem;
                                                           foreach (var camera in __x__xxx______x_x_x_____._x___xx__x_xxx___xx_x__x(Guid.Empty))
                                                               camera._xxx_____x__xx___xxxx__.__x___xx_____xx_xxx____();

                                                       };


            __xxx___x_xx_x____xxxx_x.SelectedItem = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_xxx__x__x_xxx__x;
            __xxx___x_xx_x____xxxx_x.SelectionChanged += (sender, args) =>
                                                         {
                                                             _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                                 _xx_xxx__x__x_xxx__x =
                                                                 (WelreLio.___x___________xx_x_xx._xxx_x_____xxx__xxxxxx__)__xxx___x_xx_x____xxxx_x.SelectedItem;
                                                             __xxxxx_x____x_xxxx_____();
                                                         };


            __x__x___xx___x_x__x__x.SelectedItem = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.____xxxxxx_xxxxx_x_x___x;
            __x__x___xx___x_x__x__x.SelectionChanged += (sender, args) =>
                                                         {
                                                             _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                                 ____xxxxxx_xxxxx_x_x___x =
                                                                 ( Ixlerio.____x_x___xx_x__xx____)__x__x___xx___x_x__x__x
                                                                     .SelectedItem;

                                                             foreach (var camera in __x__xxx______x_x_x_____._x___xx__x_xxx___xx_x__x(Guid.Empty))
                                                                 camera._x_x_xx_xxx__x_xxx___x__();
                                                         };

            _xx__x__x__x_xx_xx_x__.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xxx_xxx_x__xxx__xx_x ? CheckBoxState.On : CheckBoxState.Off;
            _xx__x__x__x_xx_xx_x__.Toggled += (sender, args) =>
                                               {
                                                   _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xxx_xxx_x__xxx__xx_x =
                                                       _xx__x__x__x_xx_xx_x__.State == CheckBoxState.On;
                                               };

            ___x__x__xx__xx_x__xxx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx__x_x_xxxxx_xx_xxxx_x ? CheckBoxState.On : CheckBoxState.Off;
            ___x__x__xx__xx_x__xxx.Toggled += (sender, args) =>
                                                     {
                                                         _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                             _xx__x_x_xxxxx_xx_xxxx_x =
                                                             ___x__x__xx__xx_x__xxx.State == CheckBoxState.On;

                                                         foreach (var camera in __x__xxx______x_x_x_____._x___xx__x_xxx___xx_x__x(Guid.Empty))
                                                             camera._xxx_____x__xx___xxxx__.____x__x_xxxx______x_xxx._x_x__xxxx_xx_x__x_x_x();

                                                     };

            _x_x___xxxxx_xxx__xxx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___x___xxxx___xxx____x__ ? CheckBoxState.On : CheckBoxState.Off;
            _x_x___xxxxx_xxx__xxx.Toggled += (sender, args) =>
                                                     {
                                                         _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                             ___x___xxxx___xxx____x__ =
                                                             _x_x___xxxxx_xxx__xxx.State == CheckBoxState.On;

                                                       };


            __xxx_x_x_x_x_xxxxxxxx__.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_x_x___x_xx___xxxxxx_ ? CheckBoxState.On : CheckBoxState.Off;
            __xxx_x_x_x_x_xxxxxxxx__.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_x_x___x_xx___xxxxxx_
                                                        = __xxx_x_x_x_x_xxxxxxxx__.State == CheckBoxState.On;
                                                };

            __x_xxxx_x_xx_x_xxxx____.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x__x__x_x_xx___xx_____x ? CheckBoxState.On : CheckBoxState.Off;
            __x_xxxx_x_xx_x_xxxx____.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x__x__x_x_xx___xx_____x
                                                        = __x_xxxx_x_xx_x_xxxx____.State == CheckBoxState.On;
                                                };

            _xx__xxxx_x__xx_x____x_.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xx__xx__xxx_x__x____ ? CheckBoxState.On : CheckBoxState.Off;

            _xx__xxxx_x__xx_x____x_.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xx__xx__xxx_x__x____
                                                        = _xx__xxxx_x__xx_x____x_.State == CheckBoxState.On;
                                                };

            _xx____x__x_x_xx___xxx_();



            _____xx______xxxxxx_x_xx.Toggled +=(sender, args) =>
                                               {
                                                   if (_____xx______xxxxxx_x_xx.Sensitive)
                                                   {
                                                       _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx_xxx__x_x_x_x___x_x
                                                           =
                                                           _____xx______xxxxxx_x_xx.State ==
                                                           CheckBoxState.On;
                                                       _xx____x__x_x_xx___xxx_();
                                                   }
                                               };

            _x__xx_x_x___xx__xx__x__.Toggled +=(sender, args) =>
                                               {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                       _x_x__xxx_____xx___x__x =
                                                       !(_x__xx_x_x___xx__xx__x__.State ==
                                                         CheckBoxState.On);
                                                   _xx____x__x_x_xx___xxx_();
                                               };

            _x_x____x_xx__x___xx__.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx__xxx_x_xxx_x_x_x_x
                                                                        ? CheckBoxState.On
                                                                        : CheckBoxState.Off;
            _x_x____x_xx__x___xx__.Toggled +=(sender, args) =>
                                        {
                                            _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                _xxx__xxx_x_xxx_x_x_x_x =
                                                _x_x____x_xx__x___xx__.State == CheckBoxState.On;
                                            __xxxxx_x____x_xxxx_____();
                                            _x__xxx____x_xx_x_____.Sensitive = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx__xxx_x_xxx_x_x_x_x;
                                        };

            _x__xxx____x_xx_x_____.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xxx__x_x_x_____x_x_ ? CheckBoxState.On : CheckBoxState.Off;
            _x__xxx____x_xx_x_____.Sensitive = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx__xxx_x_xxx_x_x_x_x;
            _x__xxx____x_xx_x_____.Toggled +=(sender, args) =>
                                               {
                                                   _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                       ___xxx__x_x_x_____x_x_ =
                                                       _x__xxx____x_xx_x_____.State == CheckBoxState.On;
                                                   __xxxxx_x____x_xxxx_____();
                                               };


            _xxx___x__x_x_x_xx_xx___.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x__xxx___x__x_x__xx__ ? CheckBoxState.On : CheckBoxState.Off;
            _xxx___x__x_x_x_xx_xx___.Toggled +=(sender, args) =>
                                               {
                                                   _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                       __x__xxx___x__x_x__xx__ =
                                                       _xxx___x__x_x_x_xx_xx___.State == CheckBoxState.On;
                     };

            _xx____x__x__xxx_xx_xx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x__xx_xx_x_xx__x__x ? CheckBoxState.On : CheckBoxState.Off;
            _xx____x__x__xxx_xx_xx.Toggled += (sender, args) =>
                                              {
                                                  _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x__xx_xx_x_xx__x__x =
                                                      _xx____x__x__xxx_xx_xx.State == CheckBoxState.On;

                                                  foreach (var camera in __x__xxx______x_x_x_____._x___xx__x_xxx___xx_x__x(Guid.Empty))
                                                      camera._xxx_____x__xx___xxxx__.____x__x_xxxx______x_xxx._x_x__xxxx_xx_x__x_x_x();

                                              };


            __x___xx___xx___xx_____.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xx_x_x_x__xx__x_____ ? CheckBoxState.On : CheckBoxState.Off;
            __x___xx___xx___xx_____.Toggled += (sender, args) =>
                                               {
                                                   _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xx_x_x_x__xx__x_____ = __x___xx___xx___xx_____.State == CheckBoxState.On;

                                               };


            _xxx_xx__x_____.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_x__xxx_____xx___xx_ ? CheckBoxState.On : CheckBoxState.Off;
            _xxx_xx__x_____.Toggled += (sender, args) =>
                                       {
                                           _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_x__xxx_____xx___xx_ =
                                               _xxx_xx__x_____.State == CheckBoxState.On;

                                           __xxxxx_x____x_xxxx_____();
                                       };

            _xx_xx____xx___x_x_xx_x_.SelectedItem = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xx_xx__x_xxxx_x__x_ ? _x_xxxxxx_xx_x___xxx__x_ : ___x__xxxx__x_xx_xxxxx;
            _xx_xx____xx___x_x_xx_x_.SelectionChanged += (sender, args) =>
                                                         {
                                                            _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                                 __x_xx_xx__x_xxxx_x__x_ =
                                                                 _xx_xx____xx___x_x_xx_x_.SelectedItem.Equals(_x_xxxxxx_xx_x___xxx__x_);

                                                         };

            __x__x_xxxx_x_x_x_xxxxx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x__x___x_x__xxx_x___x_x ? CheckBoxState.On : CheckBoxState.Off;
            __x__x_xxxx_x_x_x_xxxxx.Toggled +=(sender, args) =>
                                                         {
                                                             _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                                 _x__x___x_x__xxx_x___x_x =
                                                                 __x__x_xxxx_x_x_x_xxxxx.State == CheckBoxState.On;
                                                         };

            __x_xx__xx_x__xxxxxx__xx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx______x__xxxx_xx___x ? CheckBoxState.On : CheckBoxState.Off;
            __x_xx__xx_x__xxxxxx__xx.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx______x__xxxx_xx___x =
                                                        __x_xx__xx_x__xxxxxx__xx.State == CheckBoxState.On;
                                                };

            __x_x_xx______xxxxxx__.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxx__xx____x_x_xx_x___ ? CheckBoxState.On : CheckBoxState.Off;
            __x_x_xx______xxxxxx__.Toggled +=(sender, args) =>
                                               {
                                                   _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                       _xxxx__xx____x_x_xx_x___ =
                                                       __x_x_xx______xxxxxx__.State == CheckBoxState.On;
                                                   foreach (var camera in __x__xxx______x_x_x_____._x___xx__x_xxx___xx_x__x(Guid.Empty))
                                                       camera._xxx_____x__xx___xxxx__.__x___x_x_xx_x___xx_x_x_(true);

                                               };


            _x_xx____x__xx_x___x__x.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xx____xxxxx__x__xxxx ? CheckBoxState.On : CheckBoxState.Off;
            _x_xx____x__xx_x___x__x.Toggled += (sender, args) =>
                                                     {
                _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xx____xxxxx__x__xxxx = _x_xx____x__xx_x___x__x.State == CheckBoxState.On;
                                                         foreach (var camera in __x__xxx______x_x_x_____._x___xx__x_xxx___xx_x__x(Guid.Empty))
                                                             camera._xxx_____x__xx___xxxx__.____x__x_xxxx______x_xxx._x_x__xxxx_xx_x__x_x_x();

                                                     };


            ___xx_xx___x___xxxx_.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x___xx_x_xx_x_x__xx_x_ ? CheckBoxState.On : CheckBoxState.Off;
            ___xx_xx___x___xxxx_.Toggled +=(sender, args) =>
                                               {
                                                   _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x___xx_x_xx_x_x__xx_x_ =
                                                       ___xx_xx___x___xxxx_.State == CheckBoxState.On;

                                                   __xxxxx_x____x_xxxx_____();
                                               };



            _x_x_x_______xx_x__xx_xx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x__x____x_x__x___xx___x ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_x_______xx_x__xx_xx.Toggled +=(sender, args) =>
                                                     {
                                                         _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                             _x__x____x_x__x___xx___x = _x_x_x_______xx_x__xx_xx.State == CheckBoxState.On;

                                                         __xxxxx_x____x_xxxx_____();
                                                     };


            ___xx___xxxx__x_x____x__.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_x_x_____xxx_____x__x ? CheckBoxState.On : CheckBoxState.Off;

            ___xx___xxxx__x_x____x__.Toggled += (sender, args) =>
                                                {
                                                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                        __x_x_x_____xxx_____x__x =
                                                        ___xx___xxxx__x_x____x__.State == CheckBoxState.On;
                                                    __xxxxx_x____x_xxxx_____();

                                                };


            __x___x_xx_x__x_x___x__.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.____x__xxxxxxx__xx__x ? CheckBoxState.On : CheckBoxState.Off;

            __x___x_xx_x__x_x___x__.Toggled +=(sender, args) =>
                                                     {
                                                         _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                             ____x__xxxxxxx__xx__x = __x___x_xx_x__x_x___x__.State == CheckBoxState.On;
                                                     };


            _xxxx___xx_xx_x___x_x.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_x_xxx_x____x__xxxxx ? CheckBoxState.On : CheckBoxState.Off;
            _xxxx___xx_xx_x___x_x.Toggled += (sender, args) =>
                                             {
                                                 _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.
                                                     __x_x_xxx_x____x__xxxxx = _xxxx___xx_xx_x___x_x.State == CheckBoxState.On;

                                             };

            _x___xxxxx___x____.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___x_xxxxx__x___xxxx____ ? CheckBoxState.On : CheckBoxState.Off;
            _x___xxxxx___x____.Toggled += (sender, args) =>
                                             {
                                                 _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___x_xxxxx__x___xxxx____ = _x___xxxxx___x____.State == CheckBoxState.On;
                                             };


            _x__xxx__x__xxx__x______.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x__x_xx_x____xx_x_ ? CheckBoxState.On : CheckBoxState.Off;
            _x__xxx__x__xxx__x______.Toggled += (sender, args) =>
                                                 {
                                                     _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x__x_xx_x____xx_x_ = _x__xxx__x__xxx__x______.State == CheckBoxState.On;
                                                 };


            __x_x_x__xxxx_x_x_x_xx_.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xxx___xxx_xxxx___x ? CheckBoxState.On : CheckBoxState.Off;
            __x_x_x__xxxx_x_x_x_xx_.Toggled += (sender, args) =>
                                                    {
                                                        _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xxx___xxx_xxxx___x = __x_x_x__xxxx_x_x_x_xx_.State == CheckBoxState.On;
                                                    };


            _x__x_xxxx__x____xxx_xx_.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx__xx_x_x_x__x___x_ ? CheckBoxState.On : CheckBoxState.Off;
            _x__x_xxxx__x____xxx_xx_.Toggled += (sender, args) =>
                                                      {
                                                          _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx__xx_x_x_x__x___x_ = _x__x_xxxx__x____xxx_xx_.State == CheckBoxState.On;
                                                      };
        }
    }
}
