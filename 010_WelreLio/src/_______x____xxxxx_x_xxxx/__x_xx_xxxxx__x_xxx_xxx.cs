/*
 * Holds settings as plain settable properties with no logic of its own: five flags, one string, an
 * entity query and a sync job type. Two flags are explicitly initialised to false, and the rest
 * start at their type's default value.
 */
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_;

namespace WelreLio._______x____xxxxx_x_xxxx;

public class __x_xx_xxxxx__x_xxx_xxx
{
    public bool _xx_xxxxxx_x__xxxx_x__x_
    {
        get;
        set;
    }=false;

    /// <summary>
    /// Has no initialiser, so it is null until something assigns it.
    /// </summary>
    public string __x_xxx_x_x_xxxxxx____x_
    {
        get;
        set;
    }

    public bool __x_xx_x_x_xxxxxxx____
    {
        get;
        set;
    }=false;

    public bool _xxx___xx_x_____x__x__x_
    {
        get;
        set;
    }

    public bool _xx____xxxx__xxx_x___xx
    {
        get;
        set;
    }

    public WelreLio.Client.EntityQuery _x____x_xx_xxx___x_x_xxx
    {
        get;
        set;
    }

    public WelreLio.Client.SyncJobType ___x_xx__xxx_x________x
    {
        get;
        set;
    }

    public bool __xx__x_x____x___x___xx
    {
        get;
        set;
    }
}
