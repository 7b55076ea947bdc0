/*
 * Forwards add, lookup and Guid-based calls on entries to static methods of
 * ___x_____xxx__x_x______, passing the field _x_xx______xx_x_x_xxxx_ as the first argument each
 * time. The method taking a source combines lookup and add: it computes an id from the source, and
 * creates and adds a new entry only when the lookup returns null. The two delegates define
 * callbacks that take a name string or a status value.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx______x_x_x______x_;
using static WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
using WelreLio.___x_x_x_xxxx___x__._xx___x__x_x_x_x_x_xx___;
using Newtonsoft.Json;
using WelreLio.__xxx__xx_____x_._xx_;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__x__x__x_____xx_x_x_;
using WelreLio.__xxx__xx_____x_;
using System.Buffers;
using System.Runtime.CompilerServices;
using WelreLio._x__x__xx_______xxxxx__x.____xx______x_x__x____;
using WelreLio._x__x__xx_______xxxxx__x._xxx______xxxxxxxxxx__x;
using System.Buffers.Text;
using System.Buffers.Binary;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
    public partial class _x__xx_______xx____xx_x
    {

        public delegate void UpdateTabNameHandler(String name);

        public delegate void UpdateTabBrainStatusHandler(_x_xxx________x_x____x_ status);

        public void ___xx_xx___x_x______x_xx(Guid id)
        {
            ___x_____xxx__x_x______._x_x__x__xx_x_x_x_x_____(_x_xx______xx_x_x_xxxx_, id);
        }

        public void __x__xx_xx______xx_x__(___x__xx___xx_x_x__xxxx item)
        {
            ___x_____xxx__x_x______._xx_xxx__xxx__x__x___x_x(_x_xx______xx_x_x_xxxx_, item);
        }

        public void _xxx_xx_xxxx_x_x_xx_____(___x__x_x___xx_xxxxxx_.__xx_x_xx___xx_xxx_xxxxx source)
        {
            var item = ____xxx_x_____x__xx____(___x__x_x___xx_xxxxxx_.__x__xxx_xx_x_x_xx__xxx_(_x_xx______xx_x_x_xxxx_, source));

            // A null item means the lookup found nothing for that id, so an existing entry is kept
            // untouched and only a missing one is created.
            if (item == null)
            {
                item = ___x__x_x___xx_xxxxxx_._x__xxx___x_xx__x_xx__(_x_xx______xx_x_x_xxxx_, source);
                __x__xx_xx______xx_x__(item);
            }
        }

        public ___x__xx___xx_x_x__xxxx ____xxx_x_____x__xx____(Guid id)
        {
            // This unwraps the Item of the lookup result, and the source method relies on a null
            // Item to mean no match.
            return ___x_____xxx__x_x______.__xx____xx___xxxxx_x(_x_xx______xx_x_x_xxxx_, id).Item;
        }

        public void _xx_x__x__xxxx____(Guid id)
        {
            ___x_____xxx__x_x______._xxx___xxxxx__xx_x_x__x(_x_xx______xx_x_x_xxxx_, id);
        }
    }
}
