/*
 * Models an item that carries text, a priority derived from its level, an owner and a scope, plus
 * the Guids that scope is checked against. Static factories, one per scope, fill in the scope and
 * its Guids, then Initialize assigns a new Id, the text, the level and the owner. HasAccess
 * decides whether a caller, described by up to three Guids and an optional scope filter, matches
 * the item. It checks the filter first, then the Guid comparisons that the item's scope requires.
 */
using System;
using WelreLio.Sys;

namespace WelreLio._xx__xx___xxxx_x___x____;

public class _x_xx__xxxx_xx_x___x__xx
{
    /// <summary>
    /// Written only by the Level setter; nothing here reads it back, and Level has no getter.
    /// </summary>
    private _xxx_xx__xx_xxx_x_xxx_ _level;

    public enum _xxx_xx__xx_xxx_x_xxx_
    {
        _xx__xxxx__xx__x_x__xxxx,
        _x__xxxxx_x_x_x___,
        __x______xxxxxx_xxx_xx_,
        _x___xxxx_x______xxxx_xx,
        __x_xx_x_xxxx_____x_xx_
    }

    public Guid Id { get; set; }

    public Guid __xx_xxx____xx_x_xxxxxx_ { get; set; }

    public Guid __xx___x__x_xxxxxxxx_ { get; set; }

    public Guid _x_____x_x_xxxxx_xxxxxx_ { get; set; }
    public ___x__xxx_xxx___xx__xxxx Scope { get; set; }
    public string Text { get; set; }

    public int _x_xx__x_x__xx___xxx__xx { get; set; }

    /// <summary>
    /// Assigning a level also fixes Priority: the five members map to 0, 1, 500, 2000 and 3000 in
    /// declaration order. A value outside the five named members, possible through a cast, keeps
    /// the default of 1.
    /// </summary>
    public _xxx_xx__xx_xxx_x_xxx_ Level
    {
        set
        {
            _level = value;
            var prio = 1;

            switch (_level)
            {
                case _xxx_xx__xx_xxx_x_xxx_._xx__xxxx__xx__x_x__xxxx:
                    prio = 0;
                    break;
                case _xxx_xx__xx_xxx_x_xxx_._x__xxxxx_x_x_x___:
                    prio = 1;
                    break;
                case _xxx_xx__xx_xxx_x_xxx_.__x______xxxxxx_xxx_xx_:
                    prio = 500;
                    break;
                case _xxx_xx__xx_xxx_x_xxx_._x___xxxx_x______xxxx_xx:
                    prio = 2000;
                    break;
                case _xxx_xx__xx_xxx_x_xxx_.__x_xx_x_xxxx_____x_xx_:
                    prio = 3000;
                    break;
            }

            Priority = prio;
        }
    }

    /// <summary>
    /// Set only through Level. An item built with an initializer that skips Level keeps 0, while
    /// every factory sets it via Initialize.
    /// </summary>
    public int Priority { get; private set; }

    /// <summary>
    /// True only for 0 to 99 inclusive: 0 and 99 pass, -1 and 100 fail. The constructor sets -1, so
    /// a new item reports false until the property gets a value in that range.
    /// </summary>
    public bool __xx_xx__xxx__x______x_ => _x_xx__x_x__xx___xxx__xx > -1 && _x_xx__x_x__xx___xxx__xx < 100;

    public _x_xx__xxxx_xx_x___x__xx()
    {
        _x_xx__x_x__xx___xxx__xx = -1;
    }

    public ___x__xxx__xx___x_x_x Owner { get; set; }

    public int _xx___x_x__x___xxx____x_ { get; set; }

    public ___x__xxx__xx___x_x_x ______xxx_xx_xx_____xx_x { get; set; }

    public bool HasAccess(Guid ____xxx____xx___x_x_xx, Guid? _x__xxxxx___x_x_xxxxxx_, Guid? _xx___x___x_xx__xxx_xx_x, ___x__xxx_xxx___xx__xxxx? _xx_xxx_xx____x_______x_)
    {
        return HasAccess(this, ____xxx____xx___x_x_xx, _x__xxxxx___x_x_xxxxxx_, _xx___x___x_xx__xxx_xx_x, _xx_xxx_xx____x_______x_);
    }

    /// <summary>
    /// Uses the scope that HasAccess grants with no Guid comparison, so no Guid is stored.
    /// </summary>
    public static _x_xx__xxxx_xx_x___x__xx _x__xx_xxx_______(string _x__x__x_xx_x_x__x___x_, _xxx_xx__xx_xxx_x_xxx_ _xx___xxxx_xxx_xxx___xx, ___x__xxx__xx___x_x_x __x___xxx___x__x_x_xx__)
    {
        return Initialize(new _x_xx__xxxx_xx_x___x__xx { Scope = ___x__xxx_xxx___xx__xxxx._xxxx___xx_x__xx_xx_xx }, _x__x__x_xx_x_x__x___x_, _xx___xxxx_xxx_xxx___xx, __x___xxx___x__x_x_xx__);
    }

    /// <summary>
    /// Stores its Guid in __xx_xxx____xx_x_xxxxxx_, which HasAccess compares with its second
    /// argument.
    /// </summary>
    public static _x_xx__xxxx_xx_x___x__xx _x__x_xxx_x_x_x_x__xxx_(string ____xxxxx_xxxxxx_x_xx_x, Guid _xx__x__xxxxx___xxxxxxx_, _xxx_xx__xx_xxx_x_xxx_ _x_xxxx_x__x_xx___xx__x, ___x__xxx__xx___x_x_x _xxx_xxx____x_xxxx____x)
    {
        return Initialize(new _x_xx__xxxx_xx_x___x__xx { Scope = ___x__xxx_xxx___xx__xxxx._xxx_x__x__xx__________, __xx_xxx____xx_x_xxxxxx_ = _xx__x__xxxxx___xxxxxxx_ }, ____xxxxx_xxxxxx_x_xx_x, _x_xxxx_x__x_xx___xx__x, _xxx_xxx____x_xxxx____x);
    }

    /// <summary>
    /// Same stored Guid and comparison as the factory above, under a different scope.
    /// </summary>
    public static _x_xx__xxxx_xx_x___x__xx _xx_xx__x_x_x_x_xxxx_x__(string ___x_xx_xxxxx__xxx_x_x_x, Guid __x___x_xxxx___xx_xxx__, _xxx_xx__xx_xxx_x_xxx_ _x__xxx_x_x_xxxx_xxxx_x_, ___x__xxx__xx___x_x_x _xxxx___x_x__x_x_x___x_)
    {
        return Initialize(new _x_xx__xxxx_xx_x___x__xx { Scope = ___x__xxx_xxx___xx__xxxx._xx_x___x__x__x___x___x_, __xx_xxx____xx_x_xxxxxx_ = __x___x_xxxx___xx_xxx__ }, ___x_xx_xxxxx__xxx_x_x_x, _x__xxx_x_x_xxxx_xxxx_x_, _xxxx___x_x__x_x_x___x_);
    }

    /// <summary>
    /// Stores two Guids, and HasAccess requires both to match: __xx___x__x_xxxxxxxx_ against its
    /// third argument and _x_____x_x_xxxxx_xxxxxx_ against its first.
    /// </summary>
    public static _x_xx__xxxx_xx_x___x__xx _x__xxx_xx_xx__x__xx____(string _x__xx_xx_xxxx_x__xxxx_x, Guid _xxxxx___xx_xxx_x_x, Guid _xxxx____x_x______xxx, _xxx_xx__xx_xxx_x_xxx_ __xx_xx_xx_x_x_____x_xx, ___x__xxx__xx___x_x_x _xx___xx_x__x_xxxxx__x_x)
    {
        return Initialize(new _x_xx__xxxx_xx_x___x__xx { Scope = ___x__xxx_xxx___xx__xxxx._x_____xx______x__xx___, __xx___x__x_xxxxxxxx_ = _xxxxx___xx_xxx_x_x, _x_____x_x_xxxxx_xxxxxx_ = _xxxx____x_x______xxx }, _x__xx_xx_xxxx_x__xxxx_x, __xx_xx_xx_x_x_____x_xx, _xx___xx_x__x_xxxxx__x_x);
    }

    /// <summary>
    /// Stores only _x_____x_x_xxxxx_xxxxxx_, which is compared with the first HasAccess argument.
    /// </summary>
    public static _x_xx__xxxx_xx_x___x__xx __x____xxxx__x___x_x__x_(string _xx__xx__x___xxx_x_xx_xx, Guid _xxxxx_xx__xx__xxx_xx_x_, _xxx_xx__xx_xxx_x_xxx_ ______x_xx_x_x_x_x__x_x_, ___x__xxx__xx___x_x_x ____xx__xxx____x_xx__xx)
    {
        return Initialize(new _x_xx__xxxx_xx_x___x__xx { Scope = ___x__xxx_xxx___xx__xxxx.__x______x_x__x___xxxxxx, _x_____x_x_xxxxx_xxxxxx_ = _xxxxx_xx__xx__xxx_xx_x_ }, _xx__xx__x___xxx_x_xx_xx, ______x_xx_x_x_x_x__x_x_, ____xx__xxx____x_xx__xx);
    }

    /// <summary>
    /// Each call draws a fresh Id, so two items made from identical input still differ. Level is
    /// assigned here, and that assignment is what sets Priority.
    /// </summary>
    private static _x_xx__xxxx_xx_x___x__xx Initialize(_x_xx__xxxx_xx_x___x__xx item, string text, _xxx_xx__xx_xxx_x_xxx_ level, ___x__xxx__xx___x_x_x owner)
    {
        item.Id = Guid.NewGuid();
        item.Text = text;
        item.Level = level;
        item.Owner = owner;
        return item;
    }

    /// <summary>
    /// Returns false at once when a scope filter is given and differs from the item's scope; a null
    /// filter skips that check. The nullable Guid arguments compare with the stored Guids by lifted
    /// equality, so passing null fails any branch that checks that argument. Example: an item from
    /// the two-Guid factory with X and Y passes for first argument Y and third argument X, and
    /// fails if either differs or the third is null. A scope matched by none of the branches
    /// returns false.
    /// </summary>
    public static bool HasAccess(_x_xx__xxxx_xx_x___x__xx __xxxx__x_x_xxx__xx____x, Guid ____xxx____xx___x_x_xx, Guid? _x__xxxxx___x_x_xxxxxx_, Guid? _xx___x___x_xx__xxx_xx_x, ___x__xxx_xxx___xx__xxxx? _xx_xxx_xx____x_______x_)
    {
        var flag = false;

        if (_xx_xxx_xx____x_______x_ != null && __xxxx__x_x_xxx__xx____x.Scope != _xx_xxx_xx____x_______x_)
        {
            return flag;
        }

        if (__xxxx__x_x_xxx__xx____x.Scope == ___x__xxx_xxx___xx__xxxx._xxxx___xx_x__xx_xx_xx)
        {
            flag = true;
        }
        else if (__xxxx__x_x_xxx__xx____x.Scope == ___x__xxx_xxx___xx__xxxx._xxx_x__x__xx__________
                 && __xxxx__x_x_xxx__xx____x.__xx_xxx____xx_x_xxxxxx_ == _x__xxxxx___x_x_xxxxxx_)
        {
            flag = true;
        }
        else if (__xxxx__x_x_xxx__xx____x.Scope == ___x__xxx_xxx___xx__xxxx._x_____xx______x__xx___
                 && __xxxx__x_x_xxx__xx____x.__xx___x__x_xxxxxxxx_ == _xx___x___x_xx__xxx_xx_x
                 && __xxxx__x_x_xxx__xx____x._x_____x_x_xxxxx_xxxxxx_ == ____xxx____xx___x_x_xx)
        {
            flag = true;
        }
        else if (__xxxx__x_x_xxx__xx____x.Scope == ___x__xxx_xxx___xx__xxxx.__x______x_x__x___xxxxxx
                 && __xxxx__x_x_xxx__xx____x._x_____x_x_xxxxx_xxxxxx_ == ____xxx____xx___x_x_xx)
        {
            flag = true;
        }
        else if (__xxxx__x_x_xxx__xx____x.Scope == ___x__xxx_xxx___xx__xxxx._xx_x___x__x__x___x___x_
                 && __xxxx__x_x_xxx__xx____x.__xx_xxx____xx_x_xxxxxx_ == _x__xxxxx___x_x_xxxxxx_)
        {
            flag = true;
        }

        return flag;
    }
}
