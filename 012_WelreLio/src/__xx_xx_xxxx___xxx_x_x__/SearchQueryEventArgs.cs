/*
 * Carries search-query data to event handlers: two strings, a list and six flags, each settable
 * after construction.
 */
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio.___xxxx____x___x___xx_x_;

namespace WelreLio.__xx_xx_xxxx___xxx_x_x__;

public class SearchQueryEventArgs : EventArgs
{
    /// <summary>
    /// Starts as null despite its non-null type, as do the next string and the list; set them
    /// before raising the event.
    /// </summary>
    public string _xx_xxx_xx__x_xx___x_x_ { get; set; } = null!;
    public string _x_x___xxx_x__x___xx_x__ { get; set; } = null!;

    public List<_x__x__xx_____xx_xxx____> _x___x_xx_xxx_x_x____xx_ { get; set; } = null!;

    public bool ___xx__xx__xxx_x_x_xxx__ { get; set; } = false;
    public bool _xxxx___xx_______xx_xx_ { get; set; } = false;

    public bool _x____x_x_xxxx__xxx_____ { get; set; } = false;
    public bool _x_xxxxxxxxx_____x__x__x { get; set; } = false;
    public bool _x_xxxx__x_x_____xxx____ { get; set; } = false;
    public bool _x_x_x__x____x_xx_x____ { get; set; } = false;
}
