using System;
using System.Collections.Generic;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx
{
    public class _x_x__x_x_______xxx___x_
    {
        private static _x_x__x_x_______xxx___x_ _instance;

        public static _x_x__x_x_______xxx___x_ __xxx_x_x_x_xxxxxx____xx
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new _x_x__x_x_______xxx___x_();
                }
                return _instance;
            }
        }

        private _x_x__x_x_______xxx___x_()
        {
        }

        private Dictionary<Type, List<WeakReference>> _references;

        public void __x_xx_____xx_xx_x_xx_x(object item)
        {
        }

        public void _xxx_x____x_x___x_xx___(Type type)
        {
        }
    }
}
