/*
 * Builds a search tab as a canvas with a header widget on top and a formatter widget filling the
 * rest, and lays both out by hand whenever the bounds change. The constructor wires everything
 * around the model _xx__xx_xx___x_xxx_xx_. The side panel reads the model's member and reports
 * selections back through OnSelectionChanged. The header _xx_x__xxx_x_xxx__x_xx__ hosts that side
 * panel, and the formatter is handed both the model and _x___x_x_xx_x_______x__. When the model
 * raises its event, a new _x___x_x_xx_x_______x__ is built from DesktopMainWindow's current search
 * panel and pushed into the formatter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Xwt;
using _x____xx___x_x_x_xx_x;
using WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._x_xxxxx_xx__x_x__x_x;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class TabSearchPanel : Canvas
    {
        Guid _id;
        private _x_xxx_xx___xxxx__x__xx_ _formatter;

        const int DefaultWidth = 375;
        
        __xxx___xxx____xxx____xx.____x__x_x__xx__xx___x__ _sidePanel;
        Widget _contentWidget;

        public __xxx___xxx____xxx____xx.__xx_xxx__xxxx____x_ _xx__xx_xx___x_xxx_xx_ { get; private set; }
        public ___xx__xx____x_xx_x___x _x___x_x_xx_x_______x__ { get; private set; }
        public _xx__xxx_x_xxx_xx_xxxx__ _xx_x__xxx_x_xxx__x_xx__ { get; private set; }

        public TabSearchPanel(Guid id)
        {
            this._id = id;
            _formatter = new _x_xxx_xx___xxxx__x__xx_()
            {
                _____x__x_x_x___x_x_xxxx = false,
                ___x__xxxx____x_x_x_x_ = _x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x._xxx_xx_xx___x_x______,
                _x__xx_xx_x____xx____ = 0,
                ______x_xxx_x_xx_x_x__x_ = _x_xxx_xx___xxxx__x__xx_.____x_x____x____x__xx___.__xxx_xxx___xxx_x__x_xx,
                __xxx_xx_x__x____x__xxx_ = false,
                _x__xxx_xxxxxxx_x__xx_xx = false
            }; _ = _x_xx__xx__x_xxx___x_xx_.Settings._xxxx___xx_x___xx_x_____;
            _formatter.Position = 375;
            _formatter.____xx____x_x___xx___xx_ = 200;
            _formatter._x____x__x_x__x____x = 200;
            _formatter._xx_x___x__xxxxx_xx_____ = 200;
            _formatter._xx_x__x_xxx_x__xx_xx___ = 200;

            _xx__xx_xx___x_xxx_xx_ = new __xxx___xxx____xxx____xx.__xx_xxx__xxxx____x_(-1, false, true, id);
            _formatter.__x_x___x__xxx_xx__xxx__ = _xx__xx_xx___x_xxx_xx_;
            // _x___x_x_xx_x_______x__ has not been assigned yet, so the formatter receives null
            // here and gets a value only once the model's event replaces it.
            _formatter.__xxxx_xx_x__x_x_x_xx_xx = _x___x_x_xx_x_______x__;

            // Runs on each model event: the method on the existing _x___x_x_xx_x_______x__ is
            // called first, even when e is null, and nothing more happens for a null e.
            _xx__xx_xx___x_xxx_xx_.___x__xxxxx___xxxx_xx_x += (sender, e) => {
                _x___x_x_xx_x_______x__?.____xx_xxx____xxxxx_x_x_();

                if (e == null) return;                
                _xx__xx_xx___x_xxx_xx_._xxx____x_xx_xxxxx___x__(e);
                // The source is the model of DesktopMainWindow.CurrentSearchPanel rather than this
                // instance's own property; if that model is null, the previous
                // _x___x_x_xx_x_______x__ stays in place.
                if (DesktopMainWindow.CurrentSearchPanel?._xx__xx_xx___x_xxx_xx_ != null)
                {
                    _x___x_x_xx_x_______x__ = new ___xx__xx____x_xx_x___x(DesktopMainWindow.CurrentSearchPanel._xx__xx_xx___x_xxx_xx_._xxx_xx_x___x__xx___.__xxx_x____xx_xxxx__x__x, ___x_xx_xxx_xxx_xxx___._xxxx___x___x_xx_xx__xx);
                    _x___x_x_xx_x_______x__._xx__x__x___xxx_x_____xx(e.__x__x_xxxxx__xx_xxxx___);
                    _xx_x__xxx_x_xxx__x_xx__._x_xx_x_x_xx_xx_x__xx__x();
                    // The formatter holds its own reference, so it has to be reassigned after the
                    // property is replaced.
                    _formatter.__xxxx_xx_x__x_x_x_xx_xx = _x___x_x_xx_x_______x__;
                }
            };

            ExpandVertical = true;
            ExpandHorizontal = true;
            
            _sidePanel = new __xxx___xxx____xxx____xx.____x__x_x__xx__xx___x__(_xx__xx_xx___x_xxx_xx_._xxx_xx_x___x__xx___, OnSelectionChanged)
            { WidthRequest = 200 };
            _xx_x__xxx_x_xxx__x_xx__ = new _xx__xxx_x_xxx_xx_xxxx__(id, null, MainMenu.___xxxx__x_xx____xx__xxx, MainMenu.___xxxx__x_xx____xx__xxx, MainMenu.___xxxx__x_xx____xx__xxx, new List<__x___xx___x__x_xxxxx___>(), new List<__x___xx___x__x_xxxxx___>(), _sidePanel, 40);

            AddChild(_xx_x__xxx_x_xxx__x_xx__);

            // Setting ContentWidget adds the formatter at ContentBounds, which reads the header's
            // HeightRequest, so the header must exist before this line.
            ContentWidget = _formatter;

            ____xxx__xx_x_x__xx__x_x();
        }

        /// <summary>
        /// Base disposal runs first, then _x___x_x_xx_x_______x__ is disposed if it is not null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _x___x_x_xx_x_______x__?.Dispose();
        }

        /// <summary>
        /// Side panel callback: passes the selected ids to the model, then calls the same header
        /// method that the model event ends with.
        /// </summary>
        private void OnSelectionChanged(HashSet<Guid> ids)
        {
            _xx__xx_xx___x_xxx_xx_.__x___x__x_xxx_x__xx___(ids);
            _xx_x__xxx_x_xxx__x_xx__._x_xx_x_x_xx_xx_x__xx__x();
        }

        Widget ContentWidget
        {
            get => _contentWidget;
            set
            {
                // Assigning the same widget again does nothing, which avoids a remove and re-add;
                // otherwise the old widget is removed before the new one is added.
                if (value == _contentWidget) return;
                if (_contentWidget != null) base.RemoveChild(_contentWidget);
                _contentWidget = value;
                base.AddChild(_contentWidget, ContentBounds);
            }
        }

        private Rectangle HeaderBounds => new Rectangle(0, 0, Size.Width, _xx_x__xxx_x_xxx__x_xx__.HeightRequest);
        /// <summary>
        /// Content sits directly below the header and takes the remaining height. For example, an
        /// 800x600 panel whose header requests 40 gives header (0,0,800,40) and content
        /// (0,40,800,560).
        /// </summary>
        private Rectangle ContentBounds => new Rectangle(0, _xx_x__xxx_x_xxx__x_xx__.HeightRequest, Size.Width, Size.Height - _xx_x__xxx_x_xxx__x_xx__.HeightRequest);

        protected override void OnBoundsChanged()
        {
            ____xxx__xx_x_x__xx__x_x();
        }

        /// <summary>
        /// Holds the bounds at the last completed layout, so repeated calls with unchanged bounds
        /// can be skipped.
        /// </summary>
        public Rectangle _x_xx__x_xx_x_x_______;

        public void ____xxx__xx_x_x__xx__x_x()
        {
            // Layout is skipped while the canvas has no size yet and when the bounds match the
            // last layout; the record is updated only at the end, so a skipped call leaves it
            // unchanged.
            if (Bounds == Rectangle.Zero || _x_xx__x_xx_x_x_______ == Bounds) return;
            SetChildBounds(_xx_x__xxx_x_xxx__x_xx__, HeaderBounds);

            if (ContentWidget != null)
                SetChildBounds(ContentWidget, ContentBounds);

            _x_x____x__x_________xxx();
            _x_xx__x_xx_x_x_______ = Bounds;
        }

        /// <summary>
        /// Can be called on its own to reposition the formatter without the bounds check above.
        /// </summary>
        public void _x_x____x__x_________xxx() 
            => SetChildBounds(this._formatter, ContentBounds);

        public void _________xxxx__x__x_xxx_()
        {
            // Forwards to _x___x_x_xx_x_______x__, and does nothing while it is null, for example
            // before the first model event with a non-null argument.
            _x___x_x_xx_x_______x__?._xxxxxxxxxxxxx_xx_xx_xx_();
        }        
    }
}
