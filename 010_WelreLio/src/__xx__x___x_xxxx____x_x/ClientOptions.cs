/*
 * Holds the settings for one client option entry as plain settable properties: a name, four flags,
 * a selection flag, a layout and a mode. There is no logic, validation or default beyond what C#
 * gives, so the bool flags start false and Name starts null until a caller sets them.
 */
using System.IO.Compression;
using System.Net.Http;
using WelreLio.____x___xxxx_x___xx_xx_._xx_x____x_x_xxx.__xx____x_x_x_;
using WelreLio.____x___xxx_xx___x___xx._x____x_xx_;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._x_x__xx____x_____x_xxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxxx_xxx_x___xx___x__;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.__xx__x___x_xxxx____x_x.__x_x_xx__xx____x_x_x___x_x;
using WelreLio.__xx__x___x_xxxx____x_x.__x_x_xx__xx____x_xxx__;
using WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x;
using WelreLio._____x_x_____x_xx____x___.sys.client;
using WelreLio.____x___xxxxx_x_xx_xxxx._x_x_x_x__x_x__xx;
using WelreLio.____x___xxxxx_x_xx_xxxx._x___xxx_xx_x_x___x__;
using WelreLio.____x___xxxxx_x_xx_xxxx._xx_x_x__x_x_xxx___x_x__;
using WelreLio.__xx__x___x_xxxx____x_x._xx_x_x_xxx__x_xxxx_xxx_;
using WelreLio.__xx__x___x_xxxx____x_x._xx__xx_xxx_xx__x_xxx;
using WelreLio.__xx__x___x_xxxx____x_x._x_x__x_xxx_x_x_;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using ___x_.__x_xx___x_x_x__x_x_;
using ___x_._x_x_x_x_x_x___x___x_;
using ___x_._xx__x__x__;
using ___x_._xx_x_x___x_x___x_xx;
using ___x_._xxx_xx__xxx___xxxx;
using ___x_.___x_xx_x_xx__x_xx;
using ____x___xxxxx_x_xx_xxxx._x___x_x__x_xxxxxx_x_x__;
using WelreLio.____x___xxxxx_x_xx_xxxx._xx___x_x_xx_x_xx_xxxx_;

namespace WelreLio.__xx__x___x_xxxx____x_x
{
  public class ClientOptions
  {
    public bool IsEnabled { get; set; }

    /// <summary>
    /// Nothing here checks Name, so null, empty and duplicate names are all accepted.
    /// </summary>
    public string Name { get; set; }

    public bool IsReadOnly { get; set; }

    public bool IsVisible { get; set; }

    public bool IsDefault { get; set; }

    /// <summary>
    /// The layout type is written with its full namespace, so it resolves to that exact type
    /// whatever the using directives above bring into scope.
    /// </summary>
    public WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.ClientOptionsLayout Layout { get; set; }

    public ClientOptionsMode Mode { get; set; }

    public bool IsSelected { get; set; }
  }
}
