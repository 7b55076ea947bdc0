using System;
using System.Collections.Generic;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx
{
    public class ObjectFactory
    {
        private static ObjectFactory _instance;

        public static ObjectFactory __xxx_x_x_x_xxxxxx____xx
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ObjectFactory();
                }
                return _instance;
            }
        }

        private ObjectFactory()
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
