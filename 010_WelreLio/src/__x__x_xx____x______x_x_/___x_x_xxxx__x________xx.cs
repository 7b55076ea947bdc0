/*
 * Pairs a path string with a change kind to describe one file event.
 */
using CalsaVia.Logic.Window;

namespace WelreLio.__x__x_xx____x______x_x_
{
    public class ___x_x_xxxx__x________xx
    {
        public string __xxxxx____x__xxxx__x_xx { get; set; }
        public _xxx_x__x_xxx_xxxx____ ___xx__xxx_x__x__xxxx_ { get; set; }
    }
}
