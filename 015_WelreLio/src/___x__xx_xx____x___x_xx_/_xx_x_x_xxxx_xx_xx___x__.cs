/*
 * Extends a popup base class with an optional preview window that appears beside the item under
 * the pointer or the active item. The constructor enables previews only when the caller allows
 * them and a global setting agrees, and it creates a throttle that calls `ShowPreview` after
 * `HoverDelay`. Item callbacks installed by the `_x_____xx_xx_x_xxx__x_` override record the item
 * and feed the throttle. `ShowPreview` then builds the popup lazily through `EnsurePreviewPopup`,
 * places it, and fills it in `LoadPreview`. Changes to the preview's viewport re-center it on the
 * selection, and the bounds property includes the preview while it is visible.
 */
using System;
using System.Collections.Generic;
using WelreLio._x_______xxx_xxx__x_x_;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public class _xx_x_x_xxxx_xx_xx___x__ : _xx______x_xxx____xxx__
    {
        private ___x___________xx_x_xx._x_____xxx_x___xx_x_xxxx _brainContext;
        private _x_xx_xx____x_xxx_xx_xxx _ownerView;
        private _xx__xx_x__xx__xx_xxxx_ _previewPopup;
        private ___x_xx_xx_x_x___x_xxx_ _previewView;

        private const int PreviewWidth = 500;
        private const int PreviewHeight = 500;
        private const int HoverDelay = 250;

        /// <summary>
        /// Fixed at construction, this flag gates both item callbacks, so when it is false no
        /// preview is ever shown.
        /// </summary>
        public readonly bool __x_x_x_xx__x_x_xx_x_x_;

        /// <summary>
        /// Created once in the constructor with `HoverDelay` and `ShowPreview` as its callback.
        /// </summary>
        private _x__x_x__x__xxxx_x__xxxx<string> _hoverThrottle;
        /// <summary>
        /// Set by the item callbacks and read later by `ShowPreview`, so the preview shows
        /// whichever item was recorded last.
        /// </summary>
        private __x_xx_x_xxxxx_x_xxxxxxx _hoveredItem;

        protected static readonly ILogger _xx_x______x___x_xxx_x = _xx___x_xx__x___x_x_x_x.GetLogger("");
        /// <summary>
        /// Every item feeds the throttle the same key and value, so the throttle's argument cannot
        /// identify an item; `ShowPreview` ignores it and reads `_hoveredItem` instead.
        /// </summary>
        private static readonly string ThrottleKey = DecodeString("8\n\u0003", "iMs4Ú{@}q\\2\r\u0092\u008Fñµ\u009A");
        private static readonly string ThrottleValue = "";

        public _x___xxxx___xx__x_xx_xxx._xxx_x__x____x__x___x__x _xx_x_x_xx_xxxx_x_
        {
            get; set;
        }

        public _xx_x_x_xxxx_xx_xx___x__(Widget anchorWidget, _x_xx_xx____x_xxx_xx_xxx ownerView, bool allowPreview, Rectangle bounds, WindowFrame parentWindow, ___x___________xx_x_xx._x_____xxx_x___xx_x_xxxx brainContext, Widget focusWidget, bool closeOnLeave = true) : base(anchorWidget, bounds, parentWindow, brainContext, focusWidget, closeOnLeave)
        {
            _ownerView = ownerView;
            _brainContext = brainContext;
            __x_x_x_xx__x_x_xx_x_x_ = allowPreview && _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx___xx_x_____xxxxxxx_;

            _hoverThrottle = new _x__x_x__x__xxxx_x__xxxx<string>(HoverDelay, ShowPreview, false);
        }

        /// <summary>
        /// Always yields the base bounds first, and yields the preview's screen bounds only while
        /// the preview exists and is visible.
        /// </summary>
        public override IEnumerable<Rectangle> _____xxxxxxx__xx_xxx_x_
        {
            get
            {
                yield return _xxxx____x______x__x____;
                if (_previewPopup != null && _previewPopup.Visible)
                {
                    yield return _previewPopup.ScreenBounds;
                }
            }
        }

        /// <summary>
        /// Same XOR scheme as in the dialog: each character is XORed with `(seed + index * 7) %
        /// 255`, using the sum of the first four key characters as the seed, so the key needs at
        /// least four characters.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Builds the preview popup and view only once; later calls return at once, so the settings
        /// below are applied a single time.
        /// </summary>
        private void EnsurePreviewPopup()
        {
            if (_previewPopup != null)
            {
                return;
            }

            _previewPopup = new _xx__xx_x__xx__xx_xxxx_(Content, PreviewWidth, PreviewHeight);
            _previewView = new ___x_xx_xx_x_x___x_xxx_(_brainContext, _xx____xx______xx___xxx_._x____x__xxx_xxxx_x);
            // The preview uses 80% of the owner view's value, truncated to an int: 20 gives 16,
            // and 15 gives 12.
            _previewView.__x___x__xxxxx__x_xxxxx.____x__x_xxxx______x_xxx._xx_x__x____x_xx___xx_xx = (int)(_ownerView.____x__x_xxxx______x_xxx._xx_x__x____x_xx___xx_xx * 0.8);
            _previewView.__x___x__xxxxx__x_xxxxx._x__xx__xxxx____x__x_x_x();

            var style = _previewView.__x___x__xxxxx__x_xxxxx.____x__x_xxxx______x_xxx.__x__x___xxxxxxxxx___x_._xxx__x___xx_xxxx_xx__x_();
            // Copies one style value into two other style properties before the style is applied
            // back to the preview.
            style._xxxx_xx_x_x_____x__xx = style.____xxxx___x_xxx______xx;
            style._x___x__xxxx_x_x_xxxxxx_ = style.____xxxx___x_xxx______xx;
            _previewView.__x___x__xxxxx__x_xxxxx.____x__x_xxxx______x_xxx.__xx___xxxxx_x___x_xx__x(style, false);
            _previewView.__x___x__xxxxx__x_xxxxx.____x__x_xxxx______x_xxx.__x___x____x_______x__x_ = false;
            _previewView.__x___x__xxxxx__x_xxxxx.____x__x_xxxx______x_xxx._x_xxxx__xx_xx___xxxxxx_ = null;
            // Every viewport change in the preview re-centers it on the current selection.
            _previewView.__x___x__xxxxx__x_xxxxx._x__x__x_xx_xx_xxx_x__x += OnPreviewViewportChanged;

            // Wraps the view in a frame with a 1-pixel border to form the popup content.
            var frame = new FrameBox(_previewView) { BorderWidth = 1, BorderColor = ___xx__x_x____x___x_x__.__xx_x_xxxxxx__xxxx__xx };
            _previewPopup.Content = frame;
        }

        private void OnPreviewViewportChanged(object sender, Ixlerio.__x_x__x__x_____xx_____.__xxx_xx_x_xxx_xxxxxx args)
        {
            CenterOnSelection();
        }

        /// <summary>
        /// The base class is disposed first. The popup and view are disposed only if
        /// `EnsurePreviewPopup` ever ran, because the two are always created together.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (_previewPopup != null)
            {
                _previewPopup.Dispose();
                _previewView.Dispose();

                _previewPopup = null;
            }
        }

        /// <summary>
        /// Marshals the work to the application thread. Any visible preview is hidden first, and
        /// the method stops if the content has no parent window or fails the visibility check.
        /// </summary>
        private void ShowPreview(string value)
        {
            Application.ExecuteOnApplicationThread(() =>
           {
               if (_previewPopup != null)
               {
                   _previewPopup.Hide();
               }

               if (Content.ParentWindow == null || !_x___x__xx_xx_xxx_x_xx__._x_x_xxx______xx____xx_x(Content))
               {
                   return;
               }

               // Items of the excluded type, and items with no source object, get no preview.
               // Every other item is cast to the link type, so it must be one.
               if (!(_hoveredItem is ____xx________xx_x__xx__) && _hoveredItem._x_xxxx_x___xxxx_x_xx_x != null)
               {
                   EnsurePreviewPopup();

                   var itemBounds = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xxx___x_xxxx____xxxx(_hoveredItem);

                   var popupLocation = itemBounds.Location;
                   // Moves the popup left by its own width so that its right edge meets the item's
                   // left edge. For example, an item at X 600 with a 500-wide popup places the
                   // popup at X 100.
                   popupLocation.X -= _previewPopup.Width;

                   LoadPreview((__xx__x_x____xx_x___x_x)_hoveredItem);
                   _previewPopup.Location = popupLocation;
                   _previewPopup.Show();
               }
           }, true);
        }

        /// <summary>
        /// Only 1 and -1 are accepted, and any other value throws `ArgumentException` before the
        /// flag is set. The flag is set only after a successful move in either direction.
        /// </summary>
        public void _x___xxx___xxx_x_x__x__(int direction)
        {

            if (direction == 1)
            {
                _____x__x_x__xxxxx__xx_();
            }
            else if (direction == -1)
            {
                _x___x_xx__xx_xx_xxx___x();
            }
            else
            {
                throw new ArgumentException(DecodeString("ÐÞ®½±÷³\u0090\u009F\u0087Ú`l0&>J^\u0013\u0017p", "(mºd"));
            }

            _x_xx___x_x____xxxx__x__ = true;
        }

        /// <summary>
        /// Installs the same logic in both the hover callback and the active callback. Only a true
        /// state records the item and starts the throttle, and a false state leaves the previous
        /// item in place.
        /// </summary>
        protected override void _x_____xx_xx_x_xxx__x_(__x_xx_x_xxxxx_x_xxxxxxx item)
        {

            item._x_xx__xxxx_xx_x__x_x__ = (__x_xx_x_xxxxx_x_xxxxxxx source, bool isHovered) =>
            {
                if (!__x_x_x_xx__x_x_xx_x_x_)
                {
                    return;
                }


                if (isHovered)
                {
                    _hoveredItem = item;
                    _hoverThrottle._x_x_x_x___xx_x_xxxxxx_(ThrottleKey, ThrottleValue);
                }

            };

            item.__x_x_x_xx__xxx_x____x_x = (__x_xx_x_xxxxx_x_xxxxxxx source, bool isActive) =>
            {
                if (!__x_x_x_xx__x_x_xx_x_x_)
                {
                    return;
                }


                if (isActive)
                {
                    _hoveredItem = item;
                    _hoverThrottle._x_x_x_x___xx_x_xxxxxx_(ThrottleKey, ThrottleValue);
                }

            };
        }

        /// <summary>
        /// Loads the preview content according to the source type, and decides which follow-up
        /// action applies to the filter text.
        /// </summary>
        private void LoadPreview(__xx__x_x____xx_x___x_x link)
        {

            // Starts at the enum's default value, and only physical-file and folder attachments
            // change it.
            _xx__x_x__xx_x___x_xx_._xxx_xxx__x_x_xx__xxxxx_.___xx_xxxx_xxxx____xx__x previewAction = 0;

            if (link._x_xxxx_x___xxxx_x_xx_x is _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.IAttachmentSource)
            {
                _previewView._xxxx__xx__x_x_xxx_____(link._x_xxxx_x___xxxx_x_xx_x as _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.IAttachmentSource, false, false);
                // A physical file always maps to `Open`, while for a folder the preview view
                // computes the action from the link.
                if (link._x__xx_xx_xx____xxxxxxx_ == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_________xxx____xxx.PhysicalFile)
                {
                    previewAction = _xx__x_x__xx_x___x_xx_._xxx_xxx__x_x_xx__xxxxx_.___xx_xxxx_xxxx____xx__x.Open;
                }
                else if (link._x__xx_xx_xx____xxxxxxx_ == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_________xxx____xxx.Folder)
                {
                    previewAction = _previewView._x_xxxxx_xxx_x__x_x_x(link._xxx__x_x_xxx__x___xxx);
                }
            }
            else if (link._x_xxxx_x___xxxx_x_xx_x is _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xx_x__x__x_x___x)
            {
                _previewView._xxxx__xx__x_x_xxx_____(null, false, false);
                var calendarEvent = link._x_xxxx_x___xxxx_x_xx_x as _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xx_x__x__x_x___x;
                // The calendar event is fetched again by its Id through the brain context instead
                // of using the link's copy, and the fetched event is the one shown.
                calendarEvent = ((___x___________xx_x_xx._x____x_xx_____xx_xx_x_)_brainContext).__xx__x_x____xxxx_x_xxxx(((_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____xx__x_x_x_x__xxxxx_)calendarEvent).Id).CalendarEvent;
                _previewView.__x___x__xxxxx__x_xxxxx.__xxxxxx_xx__x____xxx_x(_xx_xx__x_x_x_xx_xxxxxxx.__xxxx__________x___x__x(calendarEvent));
            }
            else
            {
                _previewView._xxxx__xx__x_x_xxx_____(null, false, false);
            }

            // The follow-up step runs only when the filter text has content other than whitespace.
            if (!string.IsNullOrWhiteSpace(_xx_x_x_xx_xxxx_x_._xxx_x_______xx_x_xxx_xx))
            {
                if ((previewAction == _xx__x_x__xx_x___x_xx_._xxx_xxx__x_x_xx__xxxxx_.___xx_xxxx_xxxx____xx__x.Open || previewAction == _xx__x_x__xx_x___x_xx_._xxx_xxx__x_x_xx__xxxxx_.___xx_xxxx_xxxx____xx__x.ExpandAllAndSelect))
                {
                    _previewView.__x___x__xxxxx__x_xxxxx.____x__x_xxxx______x_xxx.__x__x_x__x_x___x__x_xx(_xx_x_x_xx_xxxx_x_._xxx_x_______xx_x_xxx_xx, false, false, false);
                    // The follow-up call is made only when the previous call has left a count
                    // above zero.
                    if (_previewView.__x___x__xxxxx__x_xxxxx.____x__x_xxxx______x_xxx.___x___x___xx__x__x__xx_ > 0)
                    {
                        _previewView.__x___x__xxxxx__x_xxxxx.____x__x_xxxx______x_xxx._x_xxx____x__x_xxx_xx___(default(Ixlerio.__xx__xxxxxxxx_xxx__x_));
                    }
                }
                else if (previewAction == _xx__x_x__xx_x___x_xx_._xxx_xxx__x_x_xx__xxxxx_.___xx_xxxx_xxxx____xx__x.Delete)
                {
                    _previewView.__xxxxx__xxxx_x_x_x___x_.__xx_x__xxx___xx_xx_(_xx_x_x_xx_xxxx_x_._xxx_x_______xx_x_xxx_xx);
                    _previewView.__xxxxx__xxxx_x_x_x___x_.__x__x___xxxx_x_____x_xx(true);
                }
            }

        }

        /// <summary>
        /// Acts only when the selection flag is set and the preview widget passes the visibility
        /// check. It then builds a band exactly as tall as the view, centered on the selection's
        /// vertical middle, and passes that band to the scroll call.
        /// </summary>
        private void CenterOnSelection()
        {
            if (_previewView.__x___x__xxxxx__x_xxxxx.____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____.______xx___x_x___x_x__x && _x___x__xx_xx_xxx_x_xx__._x_x_xxx______xx____xx_x(_previewView.__x___x__xxxxx__x_xxxxx._x__x_x_x_xx_xx_xx_xx_xx))
            {
                var selectionBounds = _previewView.__x___x__xxxxx__x_xxxxx.____x__x_xxxx______x_xxx._xxxx_x_xx__xx__xxx__x(_previewView.__x___x__xxxxx__x_xxxxx.____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___);

                var viewHeight = (float)_previewView.__x___x__xxxxx__x_xxxxx._x__x_x_x_xx_xx_xx_xx_xx.ScreenBounds.Height;
                // `MidY` is read before `Top` changes. With a `MidY` of 300 and a view height of
                // 200, the band runs from 200 to 400.
                selectionBounds.Top = selectionBounds.MidY - viewHeight * 0.5f;
                selectionBounds.Bottom = selectionBounds.Top + viewHeight;

                _previewView.__x___x__xxxxx__x_xxxxx.____xxxx___x_x_x___x_x_x._xxxx__x__x_x__xx_xx_x_(selectionBounds);
            }
        }
    }

}
