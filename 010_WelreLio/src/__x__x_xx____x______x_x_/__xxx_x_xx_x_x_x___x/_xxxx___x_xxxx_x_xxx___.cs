/*
 * Holds the layout state of one node: its thought, kind, caption, text, bounds, scale, font,
 * offsets and a table object that it queries and passes itself to. The graph-update method flags
 * the node from its neighbours in the table. It then builds a three-slot status array from the
 * graph's three thought lists, and two properties read that array with thresholds 1 and 2. The
 * layout method scales by zoom, wraps the text and caption through a static helper on the table
 * type, and stores the new bounds. Status arrays can also be set directly or copied from another
 * node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreFx.System.Drawing;
using Humanizer;
using CalsaVia._x_xx_x_x__xx__xx___xxx._xx_____x_x_x___x__xx;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio._xx__xx__x_x_x___x__xxx_.___xxx_xxxx____x__;
using WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x;
using WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx;
using WelreLio.__xx____x____xxxx_____xx;
using WelreLio.__xx____x____xxxx_____xx._x________x_x___xx____x_;

namespace WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x;

public partial class _xxxx___x_xxxx_x_xxx___
{
    /// <summary>
    /// The three trailing flags default to false. Only the given values are stored; no layout
    /// happens here.
    /// </summary>
    public _xxxx___x_xxxx_x_xxx___
    (
        _xx_xx_x__x_x_xx_xx_xxx_ thought,
        _xx_xxxxx__xxx_xx_x_xx_x kind,
        _xx__xx__x_x_x___x__xxx_.___xxxx_xxx_xxxx____x__._xxx_xxxxx_x_x__x_xx___ caption,
        string text,
        _xx__xxx__xx_xx____xx bounds,
        float scale,
        string fontName,
        float left,
        float top,
        __x_x_x_xx__x____x_xx_x_ table,
        bool suppressEvents = false,
        bool forPointsOnly = false,
        bool forLayoutOnly = false,
        bool processNode = false)
    {
        this._x_x__xx__x__xx__x_xxx_x = table;
        this.__xxx_xx_xxxxxx__x____x_ = forPointsOnly;

        this._xx__xx__xx__x_xx____x_x = suppressEvents;
        this.___xx___xxx___xx_xxx___x = processNode;
        this._xxx__x___xxxx_x_____x_ = forLayoutOnly;
        // Each node starts with its own empty list. The copy constructor instead shares the other
        // node's list.
        this._x_x_x_____x_x__xx_x__ = new List<_xx_xx_x__x_x_xx_xx_xxx_>();
        this.____xxx__xxxxx__x_xxxx = __x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_;
        this.__xx_xxxx_xxx__xxx_x___x = caption;

        // The copy constructor calls the same method with the other node's stored thought and
        // table, so both paths set those values through one place.
        this._xxxxx____xxxx___xx_xx__(thought, table);

        this.___xx_x___xx_x_x_x_x_xx = kind;


        // Starts at 1. The copy constructor and the reset method set it back to 1, and the other
        // method sets it to a different member's value.
        this.__x___xxx_____xx___xxx = 1f;
        this._xxxxxxxx__xx_x__xxxxxx_ = bounds;

        // Both fields get the same bounds, but layout later replaces only the first one. The
        // second keeps the bounds given here.
        this.__x_x__x__xxx_xx__xx__xx = bounds;



        this.__x_xxx__xxxxxx__x_xxxxx = null;

        this._xxxx_xx_x____xx___xxxx_ = left;
        this._x___x___x___xx__x_x__x_ = top;

        // The same text goes into two fields. Layout later overwrites the first with the wrapped
        // caption.
        this.__x_x__xx______x_x__x_xx = text;

        this.____x_x___x_xx___x_x_x_x = text;
        this._xxx_x_____x__xx_xxx_x = ___xxx_x___x_xxxx___x_xx;

        // Layout multiplies the first scale field by zoom on every call, while the second keeps
        // the value given here.
        this._______x_x__x__xx___ = scale;
        this._xx_x__xxxx_x___xx_xxxx = scale;

        this.___x___xx_xx_xxxx_xxx__x = fontName;
    }

    /// <summary>
    /// Copies values from an existing node. Because the list is a reference type, the two nodes
    /// share one list. The status array and the flag fields are not copied here.
    /// </summary>
    public _xxxx___x_xxxx_x_xxx___(_xxxx___x_xxxx_x_xxx___ other)
    {
        this._x_x_x_____x_x__xx_x__ = other._x_x_x_____x_x__xx_x__;
        this.____xxx__xxxxx__x_xxxx = other.____xxx__xxxxx__x_xxxx;

        this.__xx_xxxx_xxx__xxx_x___x = other.__xx_xxxx_xxx__xxx_x___x;

        this._xxxxx____xxxx___xx_xx__(other.___xxxxx_xx_xx_x_xx__x_x,
            other._x_x__xx__x__xx__x_xxx_x);

        this.___xx_x___xx_x_x_x_x_xx = other.___xx_x___xx_x_x_x_x_xx;

        this._xxxxxxxx__xx_x__xxxxxx_ = other._xxxxxxxx__xx_x__xxxxxx_;

        this.__x_x__x__xxx_xx__xx__xx = other.__x_x__x__xxx_xx__xx__xx;


        this.__x_xxx__xxxxxx__x_xxxxx = other.__x_xxx__xxxxxx__x_xxxxx;

        this._xxxx_xx_x____xx___xxxx_ = other._xxxx_xx_x____xx___xxxx_;
        this._x___x___x___xx__x_x__x_ = other._x___x___x___xx__x_x__x_;
        this.__x_x__xx______x_x__x_xx = other.__x_x__xx______x_x__x_xx;
        this.____x_x___x_xx___x_x_x_x = other.____x_x___x_xx___x_x_x_x;
        this._xxx_x_____x__xx_xxx_x = other.____x_x__xx_____x_xx_x_;

        this._______x_x__x__xx___ = other._______x_x__x__xx___;
        this._xx_x__xxxx_x___xx_xxxx = other._xx_x__xxxx_x___xx_xxxx;

        this.___x___xx_xx_xxxx_xxx__x = other.___x___xx_xx_xxxx_xxx__x;

        // The factor is reset to 1 rather than copied from the other node.
        this.__x___xxx_____xx___xxx = 1f;
    }

    /// <summary>
    /// The answer comes entirely from the table, which receives this node.
    /// </summary>
    public bool _x______x__xx_x_xxx_x_()
    {
        return this._x_x__xx__x__xx__x_xxx_x._xxx_x____x___xx__xx__xx(this);
    }

    public void _x___xx_x__xx__x_x_x_x()
    {
        this.__x___xxx_____xx___xxx = 1f;
    }


    public void _xxxxx___xxxx__xx____xx()
    {
        this.__x___xxx_____xx___xxx = __x__xx_x_xx_xxxxxxx_x__;
    }

    /// <summary>
    /// Used only when the table is the special type. It gives 0 for a null or empty list and 2 for
    /// any list with items, without checking each item.
    /// </summary>
    private int ___x_x_xxx_xx_xx_x__x__(List<_xx_xx_x__x_x_xx_xx_xxx_> thoughts)
    {
        if (thoughts == null || thoughts.Count == 0)
        {
            return 0;
        }

        return 2;
    }

    /// <summary>
    /// Builds the three-slot status array, one slot per graph list. Null inputs give three zeros.
    /// </summary>
    private int[] __x__xx_x_x_xxx__x__x___(_xx_xx_x__x_x_xx_xx_xxx_ thought,
        __x_xx_x___xx_______x_._x_x_x_____xxxxxxxxx_xxx graph)
    {
        int[] counts = new int[3];

        if (thought == null || graph == null)
        {
            return counts;
        }

        // For this table type the per-item check is skipped and each slot is just empty-or-not.
        if (this._x_x__xx__x__xx__x_xxx_x != null &&
            this._x_x__xx__x__xx__x_xxx_x is __x_x__xxx_xxxxxx_xx__)
        {
            counts[0] = ___x_x_xxx_xx_xx_x__x__(graph.__xx_x_xxx_x___x__x____);
            counts[1] = ___x_x_xxx_xx_xx_x__x__(graph.____x__x_xxxx_x__x___xx_);
            counts[2] = ___x_x_xxx_xx_xx_x__x__(graph.__xxxx___xx__x_x_xxxxx__);
            return counts;
        }

        // Collects, for every link that passes the first static check and touches this thought,
        // the id of one endpoint. That is endpoint A unless the second check picks endpoint B.
        // These ids are then dropped from each list.
        HashSet<Guid> excludedIds = new HashSet<Guid>();
        foreach (_xx__x____x__xx_xxxx___x link in graph.___x___x__x_x_xxxxx_x_x)
        {
            if (_xx__x____x__xx_xxxx___x.____x_xx_x__x_x___xx___x(link._____xxxxx_x___x_____xxx))
            {
                if (link.ThoughtIdA == thought.Id || link.ThoughtIdB == thought.Id)
                {
                    Guid sourceId = link.ThoughtIdA;

                    if (_xx__x____x__xx_xxxx___x.___xx____x_xxx_xxx__xx_(link._____xxxxx_x___x_____xxx))
                    {
                        sourceId = link.ThoughtIdB;
                    }

                    excludedIds.Add(sourceId);
                }
            }
        }

        counts[0] = _x_xxx_x_x___x___x_xx_xx(graph.__xx_x_xxx_x___x__x____, excludedIds);
        counts[1] = _x_xxx_x_x___x___x_xx_xx(graph.____x__x_xxxx_x__x___xx_, excludedIds);
        counts[2] = _x_xxx_x_x___x___x_xx_xx(graph.__xxxx___xx__x_x_xxxxx__, excludedIds);
        return counts;
    }

    /// <summary>
    /// Returns 0, 1 or 2 for one list. It counts the items that pass the table's check, removes the
    /// excluded ids from the given list itself, and counts again. If the table is null or the
    /// special type, it returns 0 before touching the list.
    /// </summary>
    private int _x_xxx_x_x___x___x_xx_xx(List<_xx_xx_x__x_x_xx_xx_xxx_> thoughts,
        HashSet<Guid> excludedIds)
    {
        if (this._x_x__xx__x__xx__x_xxx_x == null ||
            this._x_x__xx__x__xx__x_xxx_x is __x_x__xxx_xxxxxx_xx__)
        {
            return 0;
        }

        int shownBefore = 0;

        foreach (_xx_xx_x__x_x_xx_xx_xxx_ item in thoughts)
        {
            if (this._x_x__xx__x__xx__x_xxx_x.__xx_____x__x_xx_xx_x(item.Id))
            {
                shownBefore++;
            }
        }

        thoughts.RemoveAll(candidate => { return excludedIds.Contains(candidate.Id); });

        int shownAfter = 0;
        foreach (_xx_xx_x__x_x_xx_xx_xxx_ item in thoughts)
        {
            if (this._x_x__xx__x__xx__x_xxx_x.__xx_____x__x_xx_xx_x(item.Id))
            {
                shownAfter++;
            }
        }


        // 0 only when nothing remains and nothing passed before removal. If a passing item was
        // removed and the list is now empty, both counts are 0 and the result is 1.
        if (thoughts.Count == 0 && shownBefore == 0)
        {
            return 0;
        }

        // Example: three items, one excluded, and of the two left only one passes the check.
        // shownAfter is 1 and the count is 2, so the result is 2. If both passed, the result would
        // be 1.
        if (shownAfter != thoughts.Count)
        {
            return 2;
        }

        return 1;
    }

    /// <summary>
    /// Sets the flag when some graph thought has a node in the table whose compared value is larger
    /// than this node's and the table's pair check for the two ids is false. The flag is never
    /// cleared here. The status array is then recomputed.
    /// </summary>
    public void _xx_xxx__x_xxx__x_xxxxxx(__x_xx_x___xx_______x_._x_x_x_____xxxxxxxxx_xxx graph)
    {
        foreach (_xx_xx_x__x_x_xx_xx_xxx_ item in graph._x____xxxx__xx_xx__xx__)
        {
            _xxxx___x_xxxx_x_xxx___ node = null;
            if (this._x_x__xx__x__xx__x_xxx_x.___x_x_x_xxx__x_x_x_x___(item.Id, out node))
            {
                if (node._x____xx__xx_xxx_xxx_x_x > this._x____xx__xx_xxx_xxx_x_x)
                {
                    if (!this._x_x__xx__x__xx__x_xxx_x._xx_xx_____x_x__xx__xx_(item.Id, this.___xxxxx_xx_xx_x_xx__x_x.Id))
                    {
                        this._____xxxx_x___xxx_x_ = true;
                    }
                }
            }
        }


        int[] counts =
            this.__x__xx_x_x_xxx__x__x___(this.___xxxxx_xx_xx_x_xx__x_x, graph);
        this._xxxx__x_x_xx___x_x_x_x_(counts);
    }

    /// <summary>
    /// Allocates the array on first use and copies the first three entries. The input needs at
    /// least three elements.
    /// </summary>
    public void _xxxx__x_x_xx___x_x_x_x_(int[] values)
    {
        if (this._xxxx__xx_xxxx_xxx____xx == null)
        {
            this._xxxx__xx_xxxx_xxx____xx = new int[3];
        }

        this._xxxx__xx_xxxx_xxx____xx[0] = values[0];
        this._xxxx__xx_xxxx_xxx____xx[1] = values[1];
        this._xxxx__xx_xxxx_xxx____xx[2] = values[2];
    }

    public void _xxxx__x_x_xx___x_x_x_x_(int first, int second,
        int third)
    {
        if (this._xxxx__xx_xxxx_xxx____xx == null)
        {
            this._xxxx__xx_xxxx_xxx____xx = new int[3];
        }

        this._xxxx__xx_xxxx_xxx____xx[0] = first;
        this._xxxx__xx_xxxx_xxx____xx[1] = second;
        this._xxxx__xx_xxxx_xxx____xx[2] = third;
    }

    /// <summary>
    /// For the two special table types, the flag alone can make this true. Otherwise a slot counts
    /// when its status is at least 1 and its guard holds. Slot 2 has no bool guard but is ignored
    /// for those two table types.
    /// </summary>
    public bool __x_xx_x_xxx___xxx_x__x
    {
        get
        {
            if (this._x_x__xx__x__xx__x_xxx_x is _xx____xxxx__x_x_x_x_x ||
                this._x_x__xx__x__xx__x_xxx_x is __x____xx____xxx__x_x_)
            {
                if (this._____xxxx_x___xxx_x_)
                {
                    return true;
                }
            }


            if (this._xxxx__xx_xxxx_xxx____xx != null)
            {
                bool first = this._xx_x_xxx__xxxx_xxxx_x_x &&
                           (this._xxxx__xx_xxxx_xxx____xx[0] >= 1);
                bool second = this._xxx___x__xxxx____x_x___ && (this._xxxx__xx_xxxx_xxx____xx[1] >= 1);
                bool third = this._x_x__xx__x__xx__x_xxx_x is not __x____xx____xxx__x_x_ and not
                    _xx____xxxx__x_x_x_x_x && (this._xxxx__xx_xxxx_xxx____xx[2] >= 1);


                return this._x___xxxx_xx_xxx__x_x | first | second | third;
            }

            return false;
        }
    }

    /// <summary>
    /// Same rules as the property above, but the threshold is 2. Since statuses come from 0, 1 or
    /// 2, only the value 2 counts.
    /// </summary>
    public bool _xx__x_x_xxx_xx_xxx_____
    {
        get
        {
            if (this._x_x__xx__x__xx__x_xxx_x is _xx____xxxx__x_x_x_x_x ||
                this._x_x__xx__x__xx__x_xxx_x is __x____xx____xxx__x_x_)
            {
                if (this._____xxxx_x___xxx_x_)
                {
                    return true;
                }
            }
            
            if (this._xxxx__xx_xxxx_xxx____xx != null)
            {
                bool first = this._xx_x_xxx__xxxx_xxxx_x_x &&
                           (this._xxxx__xx_xxxx_xxx____xx[0] >= 2);
                bool second = this._xxx___x__xxxx____x_x___ && (this._xxxx__xx_xxxx_xxx____xx[1] >= 2);
                bool third = this._x_x__xx__x__xx__x_xxx_x is not __x____xx____xxx__x_x_ and not
                    _xx____xxxx__x_x_x_x_x && (this._xxxx__xx_xxxx_xxx____xx[2] >= 2);


                return this._x___xxxx_xx_xxx__x_x | first | second | third;
            }

            return false;
        }
    }

    /// <summary>
    /// True only when the processing flag from the constructor is set and the kind is neither of
    /// the two excluded values.
    /// </summary>
    public bool __x___x__xxx__xx_x_xx_x
    {
        get
        {
            return this.___xx___xxx___xx_xxx___x && (___xx_x___xx_x_x_x_x_xx != _xx_xxxxx__xxx_xx_x_xx_x.__x_xx_xxx_xx_xxx_xx_x__ && ___xx_x___xx_x_x_x_x_xx != _xx_xxxxx__xxx_xx_x_xx_x.Hidden);
        }
    }

    /// <summary>
    /// When there is no array, it is filled with -1 before the null check, so even a null source
    /// leaves a value that fails both thresholds.
    /// </summary>
    public void _xxxx___xxx________x__x(_xxxx___x_xxxx_x_xxx___ source)
    {
        if (this._xxxx__xx_xxxx_xxx____xx == null)
        {
            this._xxxx__xx_xxxx_xxx____xx = new int[] { -1, -1, -1 };
        }

        if (source == null)
        {
            return;
        }

        if (source._xxxx__xx_xxxx_xxx____xx != null)
        {
            this._xxxx__x_x_xx___x_x_x_x_(source._xxxx__xx_xxxx_xxx____xx);
        }
    }

    public _xxxx____x_xxx___xx_xxxx ____x_xxxx_xx_xx__xxxxx_ { get; private set; }


    /// <summary>
    /// Returns text and positions to a starting state: both text fields take the same member's
    /// value, and the offsets and two points become zero.
    /// </summary>
    public void __xx_xxx_xx_xx_xx_xxxx()
    {
        this.__x_x__xx______x_x__x_xx = this._x__xxxx__xxx__xx_____x;
        this.__xxx_x___xx____x_x__xx_ = new _xxx______xx__x_xxx__xx(0, 0);
        this._xxx_x_____x__xx_xxx_x = this._x__xxxx__xxx__xx_____x;
        this._xxxx_xx_x____xx___xxxx_ = 0;
        this._x___x___x___xx__x_x__x_ = 0;
        this.__x____x__x____________ = new _xxx______xx__x_xxx__xx(0f, 0f);
    }

    /// <summary>
    /// Null when there is no thought. Otherwise the thought's first field is used if set, and its
    /// Label if not.
    /// </summary>
    public string ______________xxx____xx_
    {
        get
        {
            if (this.___xxxxx_xx_xx_x_xx__x_x == null)
            {
                return null;
            }

            if (this.___xxxxx_xx_xx_x_xx__x_x._xx___xxxxx___xxx___xx_ != null)
            {
                return this.___xxxxx_xx_xx_x_xx__x_x._xx___xxxxx___xxx___xx_;
            }

            return this.___xxxxx_xx_xx_x_xx__x_x.Label;
        }
    }


    /// <summary>
    /// For the derived node type, the value is read and written through that type's own field
    /// instead of this one.
    /// </summary>
    public float _x__x_x_xxxx_x___xx__xx
    {
        get
        {
            if (this is _xxxxx____x___x_____x.__xxx__xxxxx_x_xx_____)
            {
                return (this as _xxxxx____x___x_____x.__xxx__xxxxx_x_xx_____)._x_xxxxxx__x__xxxxxx__;
            }

            return this.__xx____xx_x_xx__x__x_xx;
        }
        set
        {
            if (this is _xxxxx____x___x_____x.__xxx__xxxxx_x_xx_____)
            {
                (this as _xxxxx____x___x_____x.__xxx__xxxxx_x_xx_____)._x_xxxxxx__x__xxxxxx__ = value;
            }
            else
            {
                this.__xx____xx_x_xx__x__x_xx = value;

            }
        }
    }

    public void __x_x__x_x_x_x_xxx_xx__x(_x_x_xx____xx_xx__x__x__ mode,
        bool enabled)
    {
        this.____x____xxxx_xxx_x__x_ = mode;
        this._xx____x_xxxx_xxx____x_ = enabled;
    }

    /// <summary>
    /// Lays out the node's text and caption at the given offset and zoom, then stores new bounds.
    /// </summary>
    public void _xx_xx__x_xxxx_x_x__x_(__x_x_x_xx__x____x_xx_x_ table,

        __xxx_xxx_xxx__xx___xxxx settings,
        float offsetX, float offsetY, _xxxx____x_xxx___xx_xxxx size,
        float zoom, float maxWidth = -1f,
        bool center = false)
    {
        // A negative maxWidth, including the default -1, means twice the settings value. For
        // example, 100 gives 200.
        if (maxWidth < 0)
        {
            maxWidth = settings.__x_x___xxx_xxx_x_______ * 2;
        }

        // The scale accumulates: two calls with zoom 2 leave it four times its start.
        this._______x_x__x__xx___ *= zoom;
        float reserved = 0f;
        // Horizontal space equal to the scaled scale is kept free when either check holds.
        if (this.___xxxxx_xx_xx_x_xx__x_x.__xxxx_x_x_xxx__x__x___() || this.__x___x__xxx__xx_x_xx_x)
        {
            reserved = this._______x_x__x__xx___;
        }

        // The text comes from the table for this thought's id, then falls back to this node's
        // field, then to another field if that is also null.
        string text = table._xxxx____xx_xx___x__xx(___xxxxx_xx_xx_x_xx__x_x.Id) ?? this.___x__xxxx___xx_x_x_xx_x;
        if (text == null)
        {
            text = this.__xx_xxxx_x____x__x_x__x;
        }

        // Example: maxWidth 200, scale 1 and zoom 2 give a scale of 2, reserved space of 2 and a
        // width of 2 × 198 = 396.
        float width = zoom * (maxWidth - reserved);
        // The helper returns a pair. Its key supplies the two offsets stored next, and its value
        // is the wrapped text.
        var layout = __x_x_x_xx__x____x_xx_x_.__xxx_xx_xx___xx__xxxxxx(settings, width, text, this.___x___xx_xx_xxxx_xxx__x, this._______x_x__x__xx___);
        this._xxxx_xx_x____xx___xxxx_ = layout.Key._xx_xx_xx_xxxxxx_x__x__x;
        this._x___x___x___xx__x_x__x_ = layout.Key._x___x_xx_x_xx____x__xx_;
        string wrapped = layout.Value;

        this.____x_x__xx_____x_xx_x_ = wrapped;
        // The caption is wrapped with the same width, font and scale as the main text.
        var titleLayout = __x_x_x_xx__x____x_xx_x_.__xxx_xx_xx___xx__xxxxxx(settings, width, this.__xx_xxxx_x____x__x_x__x, this.___x___xx_xx_xxxx_xxx__x, this._______x_x__x__xx___);
        this.__x_x__xx______x_x__x_xx = titleLayout.Value;
        // Only x includes the reserved space. Both coordinates add the settings padding to the
        // offset before scaling.
        var x = this._xxxx_xx_x____xx___xxxx_ + this._______x_x__x__xx___ *
            (offsetX + settings.______xxxxxxxx____xx___) + reserved;
        var y = this._x___x___x___xx__x_x__x_ + this._______x_x__x__xx___ *
            (offsetY + settings.______xxxxxxxx____xx___);
        

        _xx__xxx__xx_xx____xx bounds = new _xx__xxx__xx_xx____xx(size, new _xxx______xx__x_xxx__xx((float)(x), (float)(y)));

        if (center)
        {
            // Shifts by half the unused width. With width 396 and bounds width 100, the shift is
            // 148 and is added to the first value, while the other three are kept.
            float shift = (width - bounds._x_xxx_____x__x_xxx___x_) / 2;
            bounds = new _xx__xxx__xx_xx____xx(bounds._x__x_______xx__x_xxx___ + shift, bounds.___xx__xxxx______xxx____,
                bounds._x_xxx_____x__x_xxx___x_, bounds._x___xx__xxx__xx_x_____);
        }

        this._xxxxxxxx__xx_x__xxxxxx_ = bounds;


        // Called only after the new bounds are stored.
        this.__xx__xx___x__x__x_____x();
    }
    
}
