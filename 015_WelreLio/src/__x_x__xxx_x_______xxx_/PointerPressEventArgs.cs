using System;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public class PointerPressEventArgs : EventArgs
    {
        public double _xxx_x_______xxx_xx_xxxx;
        public double __x_xxx___x__x_x_xx__x_;
        public int _____xxxxxxx_x___xxx_xxx;
        public bool __xx_xxx_x_x____x__x_;

        public PointerPressEventArgs(double x, double y, int button)
        {
            this._xxx_x_______xxx_xx_xxxx = x;
            this.__x_xxx___x__x_x_xx__x_ = y;
            this._____xxxxxxx_x___xxx_xxx = button;
            this.__xx_xxx_x_x____x__x_ = false;
        }
    }

    public class _____x__x_x_xx_xxx__xx__ : PointerPressEventArgs
    {
        public double _x_x__xx__xxx___x_x_x__;
        public double _x___xx__x_xx__x_xx_xxxx;
        public _____x__x_x_xx_xxx__xx__(double x, double y, double startX, double startY, int button) : base(x, y, button)
        {
            this._xxx_x_______xxx_xx_xxxx = x;
            this.__x_xxx___x__x_x_xx__x_ = y;
            this._x_x__xx__xxx___x_x_x__ = startX;
            this._x___xx__x_xx__x_xx_xxxx = startY;
        }
    }
}
