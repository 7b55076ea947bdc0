/*
 * Builds Xwt submenus from static application state, using helpers shared with the rest of the
 * partial class. One method lists indexed options, each with a preview image. Depending on its
 * mode, a pick is either stored in a per-key setting that is saved and pushed to matching items of
 * a static collection, or written into a nullable field of one object. Another method builds a
 * submenu for the current object held in static state: two action items share one enabled check,
 * and a node tree may follow. A third method walks that tree recursively, indenting each entry's
 * image by its depth.
 */
using System;
using System.Collections.Generic;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio;
using Xwt.Drawing;
using System.Linq;
using WelreLio._x__x_xxxxx__xxx_xx;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._x___xx_x_xxxxx___x_xxxxx;
using Xwt;
using static WelreLio._xxxx__xxx_x___x__xx_xx._x_____x_x_x_xxxx_xxxx.____x_xx_xxx_xx__x_x;
using static WelreLio._xxxx__xxx_x___x__xx_xx._xxxx_x_x__x____x_x_xx._x_xxx_x___x____xx_;

namespace WelreLio._xxx__xxxxxx___xx____xx;

public partial class _x_xxxxxxxxx_xxx_x_xx_x
{
    /// <summary>
    /// Returns a menu item whose submenu holds one entry per indexed option. The bool picks the
    /// mode. When it is false, a click writes the option into the setting object found for the two
    /// keys of the second argument and saves it. When it is true, a click writes the option into a
    /// nullable field of a separate object reached through static state, and an extra check entry
    /// lets that field be cleared.
    /// </summary>
    private static MenuItem __x_x_xxxx____xx__xx__(_x____xx_x_xxxx_x__xx_ _xx_xxx___xxx______xx__, __xxx_x___x___xxx______ __x_x__xxx___x_x__x___xx, bool __x_x__x_xx___xxx_x)
    {
        // The caption text is chosen by mode before it is localized.
        var _xxx___x__x_xxx_x = new MenuItem(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(__x_x__x_xx___xxx_x ? _x___x_xx__xxxxxx__xxx_("", "Ç\u008A\u0005#\t\u001BÆ}") : _x___x_xx__xxxxxx__xxx_("\u009C½±\u0093Ã·\u008Ep~~u]TL]U\u0001&<8,\u0016", "")));
        _xxx___x__x_xxx_x.SubMenu = new _____x__xxxxx____xxx____();
        var _xx__x_x__xx_x___x = __x__x_xx__x_x_xx___x_x.___x__x_x__xxx___x_____._x_____x______x___xxxx_(__x_x__xxx___x_x__x___xx._x__x___x___x____xxxx___, __x_x__xxx___x_x__x___xx.____x_x__x_xx_xxx_xxxx_x);
        if (_xx__x_x__xx_x___x == null)
        {
            // No stored setting exists for this key pair, so a fresh one is built from the first
            // key alone; it is handed to the save call only when an option is clicked.
            _xx__x_x__xx_x___x = new ______x_x_x_x_x_xxx_x(__x_x__xxx___x_x__x___xx._x__x___x___x____xxxx___);
        }

        // Assigned only in the true mode; every later read of it is guarded by the mode flag, so
        // it is never dereferenced while null.
        _x___xx_x_x_xxxxx_x_x__? _xx_xx___xx___x__xx_x = null;
        var _x_x_xx_x___xx_xxx = false;
        if (__x_x__x_xx___xxx_x)
        {
            _xx_xx___xx___x__xx_x = ______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_._x_xx_xxx_xxxxx____xxxxx.__x_x__xxx_xxx__xx_x____;
            var __x_xx___x_x_x_x__x_x_ = new CheckBoxMenuItem(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("", "_öåé\u0007ÍB\u0010L")));
            var _xx_x_x_x__x__x_x_xx__ = _xx_xx___xx___x__xx_x._x_x_x_xx_xxxxxxxxx_xxxx;
            // The check entry starts ticked when the field holds no value, and this flag also
            // keeps every option from showing as selected in that state.
            _x_x_xx_x___xx_xxx = !_xx_x_x_x__x__x_x_xx__.HasValue;
            __x_xx___x_x_x_x__x_x_.Checked = _x_x_xx_x___xx_xxx;

            _xxx___x__x_xxx_x.SubMenu.Items.Add(__x_xx___x_x_x_x__x_x_);
            __x_xx___x_x_x_x__x_x_.Clicked += ((__x__xx__xx_x____x_x_x_x, _xxxxx____x________x) =>
            {
                // Clearing the field puts the object back into the no-value state that ticks this
                // entry; no redraw is requested here.
                _xx_xx___xx___x__xx_x._x_x_x_xx_xxxxxxxxx_xxxx = null;
            });

            _xxx___x__x_xxx_x.SubMenu.Items.Add(new SeparatorMenuItem());
        }

        // In the true mode the last index is left out, so with a count of 5 the loop shows indices
        // 0 to 3.
        var _x___xxx__xx_xx = __xx_x___x_xx_xxxxxx_.___xxxx_x_xxxxxxxxx__x_;
        if (__x_x__x_xx___xxx_x)
        {
            _x___xxx__xx_xx--;
        }

        for (var __x__x_xxxxx_xx__x__xx__ = 0; __x__x_xxxxx_xx__x__xx__ < _x___xxx__xx_xx; __x__x_xxxxx_xx__x__xx__++)
        {
            var _xx__xxx_x_xx____x_x_ = new MenuItem();
            var _x_xxx____x__xx_x_x__xxx = __xx_x___x_xx_xxxxxx_._______xxx_x_x___xxxx_x(__x__x_xxxxx_xx__x__xx__);
            // Each label is localized from a fixed prefix joined with a per-index name.
            var _xx__xxx__xxxxx__x___x = _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("^KG]K\u000E&#0/M", ">W8O\u00972æò3#÷P¡") + __xx_x___x_xx_xxxxxx_.__x_xxx_xxx__xx_xxxxx_xx(__x__x_xxxxx_xx__x__xx__));
            var xx__x_x_xx_xx_x_x_ = _xx__x_x__xx_x___x._x____xxxx_x__xxx___xxx_;
            // An unset stored value falls back to a default constant, so in the false mode the
            // default option shows as selected when nothing has been stored yet.
            var _xx_x_x_xxx__xxx___ = !xx__x_x_xx_xx_x_x_.HasValue ? _xx__xxx__x___xx_xx___.__x_xx_____xxx_x_x__xx_x : _xx__x_x__xx_x___x._x____xxxx_x__xxx___xxx_.Value;
            var _xxx__x_x__x___xxxxxx = _xx_x_x_xxx__xxx___;
            // In the true mode an option is marked only when the field has a value equal to it; in
            // the false mode it is marked when it equals the stored or default value. Because &&
            // binds tighter than ||, the two halves are separate mode cases.
            var _x_x__x_xx__xx_xxx_x = __x_x__x_xx___xxx_x && !_x_x_xx_x___xx_xxx && _x_xxx____x__xx_x_x__xxx == _xx_xx___xx___x__xx_x._x_x_x_xx_xxxxxxxxx_xxxx || !__x_x__x_xx___xxx_x && _xxx__x_x__x___xxxxxx == _x_xxx____x__xx_x_x__xxx;
            var _x_xx__x__x_xxx_xx_ = new ___xx_xxx_xxx_x_____(_xx__xxx__xxxxx__x___x, _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(_x_xxx____x__xx_x_x__xxx), _x_x__x_xx__xx_xxx_x, 0, 16);
            _xx__xxx_x_xx____x_x_.Image = _x_xx__x__x_xxx_xx_;

            // The preview image is attached to the item and also passed with it to a shared
            // helper.
            _x_x_x_xxx__xx__xxx____(_x_xx__x__x_xxx_xx_, _xx__xxx_x_xx____x_x_);
            _xx__xxx_x_xx____x_x_.Clicked += ((__x__xx__xx_x____x_x_x_x, _xxxxx____x________x) =>
            {
                // False mode: store the pick, save the setting under both keys, then pass it on to
                // every element of the static collection.
                if (!__x_x__x_xx___xxx_x)
                {
                    _xx__x_x__xx_x___x._x____xxxx_x__xxx___xxx_ = _x_xxx____x__xx_x_x__xxx;
                    __x__x_xx__x_x_xx___x_x.___x__x_x__xxx___x_____._x___x_xx_xxx_x____x__x(__x_x__xxx___x_x__x___xx._x__x___x___x____xxxx___, __x_x__xxx___x_x__x___xx.____x_x__x_xx_xxx_xxxx_x, _xx__x_x__xx_x___x);
                    // Each element holds a list of items. An item whose own key pair matches gets
                    // the whole setting object assigned. Any other item whose property casts to
                    // the target type with a non-null member has the setting and the second key
                    // passed to that member.
                    foreach (var ____x_xxxxx__x____x_xx_ in ______x_xxx____xx__xx_xx.__x_x_xxxxx__x____x_xx_)
                    {
                        foreach (var _x__xx_x_xx___xx_xx_x in ____x_xxxxx__x____x_xx_._x_xx_xxx_xxxxx____xxxxx._x_xx__xxx_xx____xxx_._x__xxx_xxxxx_x_xx_xxxx)
                        {
                            if (_x__xx_x_xx___xx_xx_x.___x_xx__x_____x_xx_x_ != null &&
                                _x__xx_x_xx___xx_xx_x.___x_xx__x_____x_xx_x_._x__x___x___x____xxxx___ == __x_x__xxx___x_x__x___xx._x__x___x___x____xxxx___ &&
                                _x__xx_x_xx___xx_xx_x.___x_xx__x_____x_xx_x_.____x_x__x_xx_xxx_xxxx_x == __x_x__xxx___x_x__x___xx.____x_x__x_xx_xxx_xxxx_x)
                            {
                                _x__xx_x_xx___xx_xx_x.__xxx___x__x___xxxx__xx = _xx__x_x__xx_x___x;
                            }
                            else
                            {
                                var __xx_xx_xx__x_x_x__xx_ = _x__xx_x_xx___xx_xx_x.__x_xxxxx____x_x_x___x as __xxx__xx_x___xxx_x_x_x_;
                                if (__xx_xx_xx__x_x_x__xx_?._x_x_x_____x_x__xx___x != null)
                                {
                                    __xx_xx_xx__x_x_x__xx_._x_x_x_____x_x__xx___x._______xx__xxx___xx_xx__(_xx__x_x__xx_x___x, __x_x__xxx___x_x__x___xx.____x_x__x_xx_xxx_xxxx_x);
                                }
                            }
                        }

                        // One redraw per collection element, after all of its items are updated.
                        ____x_xxxxx__x____x_xx_._x_xx_xxx_xxxxx____xxxxx._x_xx__xxx_xx____xxx_.QueueDraw();
                    }
                }
                else
                {
                    // True mode: only the separate object's field changes, followed by a redraw of
                    // its member; nothing is saved.
                    _xx_xx___xx___x__xx_x._x_x_x_xx_xxxxxxxxx_xxxx = _x_xxx____x__xx_x_x__xxx;
                    _xx_xx___xx___x__xx_x._xx__xx______xx_x_x__xxx.QueueDraw();
                }
            });
            _xxx___x__x_xxx_x.SubMenu.Items.Add(_xx__xxx_x_xx____x_x_);
        }

        return _xxx___x__x_xxx_x;
    }

    /// <summary>
    /// Returns null when the static current object is missing, when its inner value is null, or
    /// when a category equals one constant while Kind equals another. &amp;&amp; binds tighter than
    /// ||, so the last two conditions must hold together.
    /// </summary>
    private static MenuItem? __xx__x____x___xxxx_xx_(_x____xx_x_xxxx_x__xx_ __x__x__xx____x__x_x_x_)
    {
        var __xxx_____x___xx_xx___xx = ______x_xxx____xx__xx_xx._x_x__xx___xxx__x__xxx_;
        if (__xxx_____x___xx_xx___xx == null)
        {
            return null;
        }

        var _xxx___x__x_xxx_x = new MenuItem(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("Ejxh\n\u007FKI%", "Ã\u000E;ú`*")));
        if (__xxx_____x___xx_xx___xx._x_x__xxxx___x_____xxx_x.__x__x_________x__xx__xx == null ||
            __xxx_____x___xx_xx___xx._x_x__xxxx___x_____xxx_x.__x_____xxxx_x____x___xx._x_x__x_xx_xxx_x__xxx_xx ==
            _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.___x_xxx___xx__x__xx_ &&
            __xxx_____x___xx_xx___xx._x_x__xxxx___x_____xxx_x.__x__x_________x__xx__xx.Kind ==
            __x_xx_____x___xx_x____x.___xx_x_xxx__xx_xxxxx_xx)
        {
            return null;
        }

        _xxx___x__x_xxx_x.SubMenu = new _____x__xxxxx____xxx____();
        // A missing TypeId is replaced by Guid.Empty, which the branch below tests for and which
        // is later passed to the tree as the node to highlight.
        var _xx_x_x___xx_x_x = __xxx_____x___xx_xx___xx._x_x__xxxx___x_____xxx_x.__x__x_________x__xx__xx.TypeId.HasValue ? __xxx_____x___xx_xx___xx._x_x__xxxx___x_____xxx_x.__x__x_________x__xx__xx.TypeId.Value : Guid.Empty;
        MenuItem xx__x_x_x_xx_x_x___;
        var xxx__x___x__x__xx_x = _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("\n<=\u000F\u0005\u0016V+îâáüÊÝàÅÑµ©¡®\u0088\u008D\u009CØ¨kxjjDL", ""));
        // One check, computed once from a constant and the inner object's Id, decides whether both
        // action items are enabled or greyed out.
        var _x_xx_xx_x_xxxx_xx_ = __xxx_____x___xx_xx___xx._____xx_xx_xxx______x_(____x__x_x__x___x_x_xx_x._______xxx_x_x__x__xx_xx_x, (__xxx_____x___xx_xx___xx._x_x__xxxx___x_____xxx_x.__x__x_________x__xx__xx as EntityBase).Id);
        // Without a TypeId the first item comes from a factory with its flag set to true; with
        // one, it is a plain item whose click passes the inner Id to the current object.
        if (_xx_x_x___xx_x_x == Guid.Empty)
        {
            xx__x_x_x_xx_x_x___ = _x__xxxxxxxxx____xx_xxx.____xx_x__x__xx_xxxxxxxx(xxx__x___x__x__xx_x, true);
            if (_x_xx_xx_x_xxxx_xx_)
            {
                xx__x_x_x_xx_x_x___.Clicked += ((__x__xx__xx_x____x_x_x_x, _xxxxx____x________x) =>
                {
                });
            }
            else
            {
                xx__x_x_x_xx_x_x___.Sensitive = false;
            }
        }
        else
        {
            xx__x_x_x_xx_x_x___ = new MenuItem(xxx__x___x__x__xx_x);
            if (_x_xx_xx_x_xxxx_xx_)
            {
                xx__x_x_x_xx_x_x___.Clicked += ((__x__xx__xx_x____x_x_x_x, _xxxxx____x________x) =>
                {
                    __xxx_____x___xx_xx___xx._x_xx_xxxxx___xxxx_x__(__xxx_____x___xx_xx___xx._x_x__xxxx___x_____xxx_x.__x_____xxxx_x____x___xx.Id);
                });
            }
            else
            {
                xx__x_x_x_xx_x_x___.Sensitive = false;
            }
        }

        // Apply runs on each action item before it is added to the submenu.
        Apply(xx__x_x_x_xx_x_x___);
        _xxx___x__x_xxx_x.SubMenu.Items.Add(xx__x_x_x_xx_x_x___);
        var __x_x_x_x_____xx_x_ = new MenuItem(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("y^,<~\u0019;\u00128\n\nä", "\u009C¦õúY°6gû")));
        if (_x_xx_xx_x_xxxx_xx_)
        {
            __x_x_x_x_____xx_x_.Clicked += ((__x__xx__xx_x____x_x_x_x, _xxxxx____x________x) =>
            {
                // On click, a static flag chooses between two paths. One builds an object from
                // static state, the inner Id and two constants, then calls its method. The other
                // shows a message built from two localized texts.
                if (__x__x_xx__x_x_xx___x_x._xxxx_x__xxxx___x_x_x_xx)
                {
                    var _xx__x____x__x___xx_xxx =
                        new ____xxxx_xxx___x_x_xx__x(______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_,
                            (__xxx_____x___xx_xx___xx._x_x__xxxx___x_____xxx_x.__x__x_________x__xx__xx as
                                EntityBase).Id, __x_xx____x_xx__x_xx_.__x_xx_____x___xx_x____x,
                            __x_xx_____x___xx_x____x.__x_xx____x_xx__x_xx_);
                    _xx__x____x__x___xx_xxx._x__xxx_x____x__x____();
                }
                else
                {
                    __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._x_x_x_xx_x__xxxxxxxx_xx(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("", "")),
                        _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("\u0011,\0\t6\u001Eèüæùó\u008AÿËÉ¥´\u008F»¸·\u008B\u0096\u008BIi^gs", "")));
                }
            });
        }
        else
        {
            __x_x_x_x_____xx_x_.Sensitive = false;
        }

        Apply(__x_x_x_x_____xx_x_);
        _xxx___x__x_xxx_x.SubMenu.Items.Add(__x_x_x_x_____xx_x_);
        var _xx_xx_x_____x_xx_ = __xxx_____x___xx_xx___xx.__x_x_x_xx_xx_xxx__x___x();
        // The tree section appears only when the returned object reports a positive count, and it
        // follows an item supplied by a helper. It starts at depth 0 in the non-list mode, with
        // the TypeId as the node to highlight.
        if (_xx_xx_x_____x_xx_.____xxx_x___xxx_xxx_xxx > 0)
        {
            _xxx___x__x_xxx_x.SubMenu.Items.Add(_______xxxx_xxx_xx______());
            ___xx_xxxxxx__x__xxx_xx(_xxx___x__x_xxx_x, _xx_xx_x_____x_xx_._xx____x__x_xx_xxx_x__x_.__xxx__x_xxxxx____xx_xxx, 0, _xx_x_x___xx_x_x, false);
        }

        return _xxx___x__x_xxx_x;
    }

    /// <summary>
    /// Adds one item per node of the list to the parent's submenu, then recurses into each node's
    /// children one level deeper. Nested nodes therefore follow their parent in one flat submenu.
    /// Recursion ends at nodes with an empty child list.
    /// </summary>
    private static void ___xx_xxxxxx__x__xxx_xx(
        MenuItem _x_xxxx_xx__x_x__x_x,
        List<__x_xx_x_____xxxxx_xxx<___xxxxx_x_xx___xx__xx_>> ____xxxx____xx__xx_x___,
        int ___xxxx_xx__xxx_xx__xx_,
        Guid __x_x__xxxx___x_xxx___,
        bool _x_xxxxx__xxxx___xx__x_)
    {
        var _x_x__x_xxx_xxxxx____x = ______x_xxx____xx__xx_xx._x_x__xx___xxx__x__xxx_;
        // Whether items are enabled is computed once per call. With the bool set it comes from a
        // call passing true; otherwise it comes from a check on the current object's category and
        // Id.
        var _x_xxxxx__x__xx_x_xxxx = _x_xxxxx__xxxx___xx__x_ ? _x_x__x_xxx_xxxxx____x._xx_xxxxxx_x_xx_x_x__xxx(true) : _x_x__x_xxx_xxxxx____x._____xx_xx_xxx______x_(_x_x__x_xxx_xxxxx____x._x_x__xxxx___x_____xxx_x.__x_____xxxx_x____x___xx._x_x__x_xx_xxx_x__xxx_xx, _x_x__x_xxx_xxxxx____x._x_x__xxxx___x_____xxx_x.__x_____xxxx_x____x___xx.Id);

        foreach (var _xx__x___xxxxx____x___x___ in ____xxxx____xx__xx_x___)
        {
            var ____xx__x_xxx_____x_xx = _xx__x___xxxxx____x___x___._x_xxxx__xxxx____x_x;
            // The image marks the node whose Id equals the given Guid and is indented by depth
            // times 16, so a node at depth 2 starts at 32.
            Image _x__xxxxxxxx__xxxx = new _x_xx_xxxxx__xxx_xxx_x(____xx__x_xxx_____x_xx,
                __x_x__xxxx___x_xxx___ ==
                (____xx__x_xxx_____x_xx as
                    EntityBase).Id, ___xxxx_xx__xxx_xx__xx_ * 16, 16, _x_x__x_xxx_xxxxx____x);
            // On Windows the matching node is built by the factory and skips the shared image
            // helper. Elsewhere it goes through the general branch, whose handler repeats the same
            // matching test.
            if (global::WelreLio.Common.RuntimeOptions.IsWindows &&
                __x_x__xxxx___x_xxx___ == (____xx__x_xxx_____x_xx as
                    EntityBase)
                .Id)
            {
                var ___x_x_x___x_x_ = _x__xxxxxxxxx____xx_xxx.____xx_x__x__xx_xxxxxxxx("", true);
                ___x_x_x___x_x_.Image = _x__xxxxxxxx__xxxx;
                if (_x_xxxxx__x__xx_x_xxxx)
                {
                    ___x_x_x___x_x_.Clicked += ((__x__xx__xx_x____x_x_x_x, _xxxxx____x________x) =>
                    {
                        // For the matching node, the list mode runs the list action only when the
                        // call with false returns true; the other mode passes the inner object's
                        // Id.
                        if (_x_xxxxx__xxxx___xx__x_)
                        {
                            if (_x_x__x_xxx_xxxxx____x._xx_xxxxxx_x_xx_x_x__xxx(false))
                            {
                                _x_x__x_xxx_xxxxx____x.___x_xxxx__x___xxxxx_x(_x_x__x_xxx_xxxxx____x._x_x__xxxx___x_____xxx_x._x____xxxx_xxx___xxxxx__.ToList());
                            }
                        }
                        else
                        {
                            _x_x__x_xxx_xxxxx____x._x_xx_xxxxx___xxxx_x__((_x_x__x_xxx_xxxxx____x._x_x__xxxx___x_____xxx_x.__x__x_________x__xx__xx as EntityBase).Id);
                        }
                    });
                }
                else
                {
                    ___x_x_x___x_x_.Sensitive = false;
                }

                _x_xxxx_xx__x_x__x_x.SubMenu.Items.Add(___x_x_x___x_x_);
            }
            else
            {
                var _xxxxx___x______ = new MenuItem();
                _xxxxx___x______.Image = _x__xxxxxxxx__xxxx;
                if (_x_xxxxx__x__xx_x_xxxx)
                {
                    _xxxxx___x______.Clicked += ((__x__xx__xx_x____x_x_x_x, _xxxxx____x________x) =>
                    {
                        if (__x_x__xxxx___x_xxx___ ==
                            (____xx__x_xxx_____x_xx as
                                EntityBase).Id)
                        {
                            if (_x_xxxxx__xxxx___xx__x_)
                            {
                                if (_x_x__x_xxx_xxxxx____x._xx_xxxxxx_x_xx_x_x__xxx(false))
                                {
                                    _x_x__x_xxx_xxxxx____x.___x_xxxx__x___xxxxx_x(_x_x__x_xxx_xxxxx____x._x_x__xxxx___x_____xxx_x._x____xxxx_xxx___xxxxx__.ToList());
                                }
                            }
                            else
                            {
                                _x_x__x_xxx_xxxxx____x._x_xx_xxxxx___xxxx_x__((_x_x__x_xxx_xxxxx____x._x_x__xxxx___x_____xxx_x.__x__x_________x__xx__xx as EntityBase).Id);
                            }
                        }
                        else if (_x_xxxxx__xxxx___xx__x_)
                        {
                            if (_x_x__x_xxx_xxxxx____x._xx_xxxxxx_x_xx_x_x__xxx(false))
                            {
                                _x_x__x_xxx_xxxxx____x._xxxx_xxxx_x___xxx_x_x(
                                    _x_x__x_xxx_xxxxx____x._x_x__xxxx___x_____xxx_x._x____xxxx_xxx___xxxxx__.ToList(),
                                    (____xx__x_xxx_____x_xx as EntityBase).Id);
                            }
                        }
                        else
                        {
                            _x_x__x_xxx_xxxxx____x.___xxxx__x__xxxx_____xxx((_x_x__x_xxx_xxxxx____x._x_x__xxxx___x_____xxx_x.__x__x_________x__xx__xx as EntityBase).Id, (____xx__x_xxx_____x_xx as EntityBase).Id);
                        }
                    });
                }
                else
                {
                    _xxxxx___x______.Sensitive = false;
                }

                _x_x_x_xxx__xx__xxx____(_x__xxxxxxxx__xxxx, _xxxxx___x______);
                _x_xxxx_xx__x_x__x_x.SubMenu.Items.Add(_xxxxx___x______);
            }

            // Children inherit the highlighted Guid and the mode, with the depth raised by one.
            ___xx_xxxxxx__x__xxx_xx(_x_xxxx_xx__x_x__x_x, _xx__x___xxxxx____x___x___.__xxx__x_xxxxx____xx_xxx, ___xxxx_xx__xxx_xx__xx_ + 1, __x_x__xxxx___x_xxx___, _x_xxxxx__xxxx___xx__x_);
        }
    }
}
