/*
 * A canvas that stacks a header widget above a content area holding a configured view, and re-lays
 * both out when its bounds change. The constructor builds the view and a data object from the
 * given id, gives the header a filter panel that feeds that data object, and subscribes to a
 * data-object event that can replace the view's secondary object. Layout is done by one method
 * that returns early when bounds are zero or equal to the last laid-out bounds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xwt;

namespace WelreLio._xxx__xxxxxx___xx____xx;

using _porx_x._x_xxxxxxx__xxxxx;
using _xx___x__xx_xxxxx_x__x_x;

public class ___x__xx__x______xxx__x : Canvas {
    private readonly Guid brainId;
    private readonly _x_x_x__xx_xxx___xxx_xx plexView;
    const Int32 DefaultWidth = 375;
    readonly _xxx_x_xxx___xxx_x_x__x_ filterPanel;
    public WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x._xx_x__xx__x___x_xxxxxx ____xx______x__x_x___x__ { get; private set; }
    public _x_x_x_x___xx_x__xx_x___ __x__xxx_x_____x__x___x_ { get; private set; }
    public __xx_xxxxx____x__xx_ _x___xx_____xxx_x_xx____ { get; private set; }
    Widget contentWidget;
    /// <summary>
    /// Bounds from the last completed layout; compared against Bounds to skip repeated work.
    /// </summary>
    public Rectangle ___x_xx_xxxxxx__xxxx;
    Rectangle HeaderBounds => new(0, 0, Size.Width, _x___xx_____xxx_x_xx____.HeightRequest);
    /// <summary>
    /// Takes whatever is below the header, e.g. height 600 with a header HeightRequest of 40 gives
    /// a rectangle at y 40 with height 560.
    /// </summary>
    Rectangle ContentBounds => new(0, _x___xx_____xxx_x_xx____.HeightRequest, Size.Width, Size.Height - _x___xx_____xxx_x_xx____.HeightRequest);

    public ___x__xx__x______xxx__x(Guid id) {
        brainId = id;

        plexView = new(false) {
            _x_xxx_x_x_xx___x_x_x___ = false,
            _xxxx_x_xxxxx_x_x_xx__x = _x_x_x__xx_xxx___xxx_xx._xx__x_xx_xxxx___xxx_x_.__xxx__x__x_xxxx____x__x,
            _x_xxxxx____xxxx_____xx_ = 0,
            _x____x__x___x_xxx___ = _x_x_x__xx_xxx___xxx_xx._x____x_xxxx_____xx_xxx.__x___x____x______x_x_xx,
        };

        _ = __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._x____xxxx__xxxxx__x;
        plexView.__x__xx__x_xxx____xxxxx = 375;
        plexView._xxx_xx_x_x_xx_x_xx_xxxx = 200;
        plexView._x__xx_x_____xxxx______x = 200;
        plexView._xx__x__xx_xx_x__xx__xxx = 200;
        plexView._xxx_x___xx_x__xxx_xxx = 200;

        ____xx______x__x_x___x__ = new(-1, false, true, id);
        plexView.____x___x__xx__xxx__x_x = ____xx______x__x_x___x__;
        plexView._x__xxxxx__xx___x_x_x_xx = __x__xxx_x_____x__x___x_;
        // The current secondary object, if any, is called even for null args; only non-null args
        // are passed on and may lead to a new secondary object being built, fed from args, and
        // handed to the view after a header refresh.
        ____xx______x__x_x___x__._x___xxx_xxxxx_xx_x_ += (sender, args) => {
            __x__xxx_x_____x__x___x_?.__x__xxx_____x_xx_x_xx_x();

            if (args == null)
                return;

            ____xx______x__x_x___x__._xx__xxxx__xx__x_x___xx(args);

            if (______x_xxx____xx__xx_xx.___xx__x___xxxx_______x_?.____xx______x__x_x___x__ != null) {
                __x__xxx_x_____x__x___x_ = new(______x_xxx____xx__xx_xx.___xx__x___xxxx_______x_.____xx______x__x_x___x__._____x__xx_____xx_x__x__._xx_x_xxx_xx_xxxxx_xx__, __xx_x____xxx_xxxxx_x__._xxx_xx__x__x__x____xx_);
                __x__xxx_x_____x__x___x_._x_x_x___x__xx_x__x_x___(args._xx____x__x__x____x__x_);
                _x___xx_____xxx_x_xx____.__xx_xx__xxx_x_xxx___x_();
                plexView._x__xxxxx__xx___x_x_x_xx = __x__xxx_x_____x__x___x_;
            }
        };
        ExpandVertical = true;
        ExpandHorizontal = true;
        // Depends on the data object created above, so it must follow that assignment.
        filterPanel = new(____xx______x__x_x___x__._____x__xx_____xx_x__x__, OnFilterChanged) { WidthRequest = 200 };

        // The filter panel is handed to the header here, so the panel must already exist.
        _x___xx_____xxx_x_xx____ = new(
            id,
            null,
            _x_xxxxxxxxx_xxx_x_xx_x._x___xxx_xxx__x_xx____x_,
            _x_xxxxxxxxx_xxx_x_xx_x._x___xxx_xxx__x_xx____x_,
            _x_xxxxxxxxx_xxx_x_xx_x._x___xxx_xxx__x_xx____x_,
            new List<_x____xx_x_xxxx_x__xx_>(),
            new List<_x____xx_x_xxxx_x__xx_>(),
            filterPanel,
            40
        );
        AddChild(_x___xx_____xxx_x_xx____);

        // The setter reads ContentBounds, which uses the header's HeightRequest, so the header has
        // to be created first.
        Content = plexView;
        ___x_xxx__x_x_xxx__x____();
    }

    /// <summary>
    /// The cast and null-conditional skip disposal when no secondary object was ever created.
    /// </summary>
    protected override void Dispose(Boolean disposing) {
        base.Dispose(disposing);

        ((Component)__x__xxx_x_____x__x___x_)?.Dispose();
    }

    /// <summary>
    /// Applies the selected ids to the data object, then refreshes the header.
    /// </summary>
    void OnFilterChanged(HashSet<Guid> ids) {
        ____xx______x__x_x___x__._xx__xx_xx__x_x____x_x_x(ids);
        _x___xx_____xxx_x_xx____.__xx_xx__xxx_x_xxx___x_();
    }

    Widget Content {
        get => contentWidget;
        // Assigning the current widget does nothing; otherwise the old child is removed before the
        // new one is added at ContentBounds.
        set {
            if (contentWidget == value)
                return;

            if (contentWidget != null)
                RemoveChild(contentWidget);

            contentWidget = value;
            AddChild(contentWidget, ContentBounds);
        }
    }

    protected override void OnBoundsChanged() {
        ___x_xxx__x_x_xxx__x____();
    }
    
    /// <summary>
    /// Positions the header, then the content, then the view again, and only then records Bounds so
    /// the next call with equal bounds returns early.
    /// </summary>
    public void ___x_xxx__x_x_xxx__x____() {
        if (Bounds == Rectangle.Zero
            || ___x_xx_xxxxxx__xxxx == Bounds)
            return;

        __x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, _x___xx_____xxx_x_xx____, HeaderBounds);

        if (Content != null) {
            __x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, Content, ContentBounds);
        }

        ___xxxx__x_xxx___x_xx__();

        ___x_xx_xxxxxx__xxxx = Bounds;
    }

    public void ___xxxx__x_xxx___x_xx__() {
        __x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, plexView, ContentBounds);
    }

    /// <summary>
    /// Does nothing until a secondary object exists.
    /// </summary>
    public void _x__x_xxxxxx_xx____x() {
        __x__xxx_x_____x__x___x_?.__xxx_x_x_x___xxxx_x__x();
    }
}
