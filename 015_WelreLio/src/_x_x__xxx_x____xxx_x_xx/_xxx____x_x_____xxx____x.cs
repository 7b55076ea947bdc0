/*
 * Extends a dismissable popup with a secondary popup that shows an image view to the left of the
 * item that last reported focus or activation. ItemCreatedForDisplay attaches two callbacks to
 * each item; when either fires with true and images are enabled, the item is recorded and passed
 * to the keyboard manager with a fixed key and group. The manager's callback, wired in the
 * constructor, reaches ImageItem_KeyboardFocusEvent, which on the application thread hides the
 * secondary popup, creates it on first need, loads the item's source and shows it. The recorded
 * item and the secondary popup are shared state between these steps, and Dispose releases the
 * secondary popup together with its image view.
 */
using System.Collections.Generic;

using WelreLio._xxxxx_____xx_xx__x_xxxx;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using Xwt;

using Xwt.Drawing;
using WelreLio.___xx_xxx_________xx_x__;

#pragma warning disable CS1591

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class _xxx____x_x_____xxx____x : _x____x_x__x_____xxxx_xx
    {
        private _xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx thedata;
        private __x__xxxxxxx__x_xxx_____ welrelio;
        /// <summary>
        /// Created lazily by CreatePopup and reset to null by Dispose; the image view is always
        /// created alongside it.
        /// </summary>
        private _xx____xxx_x_xxx_xxx__x popup;
        private __x___x__x_x_x_x__x_xx_ imageview;
        /// <summary>
        /// Both this value and actionsize are passed to the secondary popup's constructor.
        /// </summary>
        private const int imagemaxwidth = 500;
        private const int actionsize = 500;
        /// <summary>
        /// Passed as the first argument to the keyboard manager's constructor.
        /// </summary>
        private const int maximagesize = 250;
        private _xxx__xxx__xx__x__x_xxxx._x__xx_xx_xx__x_x__x___<string> image_keyboard_manager;
        /// <summary>
        /// Last item whose callbacks reported true; the queued focus handler reads it later, so it
        /// sees whichever item was stored most recently.
        /// </summary>
        private garvabex item;
        /// <summary>
        /// True only when the constructor argument and the global setting are both true; each item
        /// callback checks it first and does nothing when it is false.
        /// </summary>
        public readonly bool __xxxx__x____xx___x____x;

        /// <summary>
        /// Its text decides in ImageItem_BitmapChangedEvent whether the image view receives a
        /// second loading step.
        /// </summary>
        public _xx_xxx__x_x_x_x_x_x__x_.______xxxx_xxxxxx__x_xxx _x__x_xx_x_xx___x_xxx_x { get; set; }

        public _xxx____x_x_____xxx____x( Xwt.Widget owner,
                                        __x__xxxxxxx__x_xxx_____ brain,
                                         bool seetheimages,
                                        Xwt.Rectangle screen_parentitembounds,
                                        Xwt.WindowFrame parentitem,
                                        _xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx thedata,
                                        Xwt.Widget anchor,
                                        bool dismissable = true
                        ): base(owner, screen_parentitembounds, parentitem, thedata, anchor, dismissable)
        {
            welrelio = brain;
            this.thedata = thedata;
            __xxxx__x____xx___x____x = seetheimages && _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__xxxx__xxxxxx___x_x_xxx;
            // The manager reports focus through this callback, which forwards it to
            // ImageItem_KeyboardFocusEvent.
            image_keyboard_manager = new _xxx__xxx__xx__x__x_xxxx._x__xx_xx_xx__x_x__x___<string>(maximagesize, (keyFocused) =>
            {
                ImageItem_KeyboardFocusEvent(keyFocused);
            }, false);

        }

        /// <summary>
        /// Fait en sorte que le popup ne se ferme pas quand on passe la souris sur ces zones.
        /// </summary>
        public override IEnumerable<Rectangle> DoNotDismissInsideRects
        {
            get
            {
                // The base popup's area is always included; the secondary popup's screen bounds
                // are added only while it exists and is visible.
                yield return ___x_x_xxx__xx_xx______;

                if (popup != null && popup.Visible)
                {
                    yield return popup.ScreenBounds;
                }
            }
        }

        /// <summary>
        /// Builds the secondary popup and image view only once; later calls return at once, so the
        /// image view is configured a single time.
        /// </summary>
        private void CreatePopup()
        {

            if (popup != null) //Le second dialogue est déjà visible
                return;

            popup = new _xx____xxx_x_xxx_xxx__x(Content, imagemaxwidth, actionsize);

            imageview = new __x___x__x_x_x_x__x_xx_(thedata, __xx_xxxxx_x______x____._xx_x_x_x__xxx____x_xxx);

            // Uses 80% of the main object's value, truncated to int: for example, 101 becomes 80.
            imageview._xxx____xx__x__x_xxx___x._xx__xxx_x_x_x_xx_x__._____x__x_x___xxxx__x = (int)(welrelio._xx__xxx_x_x_x_xx_x__._____x__x_x___xxxx__x * 0.8);
            imageview._xxx____xx__x__x_xxx___x.__x__x_x____x_x_x_();

            var ctx = imageview._xxx____xx__x__x_xxx___x._xx__xxx_x_x_x_xx_x__._xx_x_____x_x_xx__x___x_.___x_xx___xxx_x_____x();
            // Both context values are set to the same third value of the context before it is
            // applied back with false.
            ctx._xx___xx__x__x__xxx_xx__ = ctx.___xxxxxx_xxx_xx__x__xx_;
            ctx.____xxx__xxx___xx_x_xx = ctx.___xxxxxx_xxx_xx__x__xx_;

            imageview._xxx____xx__x__x_xxx___x._xx__xxx_x_x_x_xx_x__._xx_____xxxxxxxxxx_xxxxx(ctx, false);

            imageview._xxx____xx__x__x_xxx___x._xx__xxx_x_x_x_xx_x__._xx__x____x_x__x__xx___x = false;
            imageview._xxx____xx__x__x_xxx___x._xx__xxx_x_x_x_xx_x__.___x__xxx___xxx___xx__ = null;
            // Any item action in the image view recentres the view on its selection.
            imageview._xxx____xx__x__x_xxx___x.___x_xxx_xxx__xx___xx__ += imageTools_OnItemAction;

            FrameBox fr = new FrameBox(imageview) { BorderWidth = 1f, BorderColor = __xxx___x__xx__xx__x_.____xx_____x__xx_x_x__x };

            popup.Content = fr;
        }

        /// <summary>
        /// Click in the dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ev"></param>
        private void imageTools_OnItemAction(object sender, Ixlerio.belretec._xx_xx_xxxx__xxx_x___x_x ev)
        {
            CenterOnSelection();
        }

        /// <summary>
        /// The base popup is disposed first, then the secondary popup and image view; clearing the
        /// field lets CreatePopup build a new pair if called again.
        /// </summary>
        protected override void Dispose(bool from_action)
        {
            base.Dispose(from_action);

            if (popup != null)
            {
                popup.Dispose();
                imageview.Dispose();
                popup = null;

            }
        }

        /// <summary>
        /// On active l'image courante et l'affiche
        /// </summary>
        /// <param name="s"></param>
        private void ImageItem_KeyboardFocusEvent(string s)
        {
            // All of this runs on the application thread, because the focus can be reported from
            // elsewhere.
            Application.ExecuteOnApplicationThread(() =>
            {
                // Hidden first, so if any check below fails, no popup stays shown for a previous
                // item.
                if (popup != null)
                    popup.Hide();
                if (Content.ParentWindow != null && _____x_____xxx_xx_x_._x_x_xx_xx_xx_xxxx_xxxx(Content))
                {
                    // Items of this type never get the image popup, nor do items whose source is
                    // null.
                    if (!(item is _xxxxxxxx_x_xxxxxxx_xx_x))
                    {
                        if (item._xxxx_xx_xxxx_x_x__x__xx != null)
                        {
                            CreatePopup(); //Initialise le popup une fois pour toutes...
                            var p0bounds = _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._xxxxx_x_x_x_x_x__xx_xx_(item);
                            var popoupbounds = p0bounds.Location;
                            // Shifts the popup left by its own width so that its right edge meets
                            // the item's left edge: with the item at X = 600 and a popup 500 wide,
                            // the popup goes to X = 100.
                            popoupbounds.X -= popup.Width;
                            __x__xx_x_____x_xxx____ im = (__x__xx_x_____x_xxx____)(object)item;
                            // Content is loaded before the popup is placed and shown, so it does
                            // not appear with the previous item's image.
                            ImageItem_BitmapChangedEvent(im);
                            popup.Location = popoupbounds;
                            popup.Show();
                        }
                    }
                }
            }, true);
        }

        /// <summary>
        /// Décode quelques strings 
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private static string DECODE(string txt, string key)
        {
            var code = (char)(key[0]
                + key[1]
                + key[2]
                + key[3]);

            var chars = txt.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((code + i * 7) % 255));
            }
            return new string(chars);
        }

        protected override void ItemCreatedForDisplay(garvabex item)
        {
            // Both callbacks store the item passed to ItemCreatedForDisplay, not the sender, and
            // only when their flag is true.
            item._x_xxxx_xx_x___xx____x_x = (garvabex sender, bool is_item) =>
            {
                if (!__xxxx__x____xx___x____x) return;

                if (is_item)
                {
                    this.item = item;
                    image_keyboard_manager.___xx_xxxx_x_xxx_xx_x(focus_key, focus_group);
                }
            };
            item.__x_x____xxxxx__xxx = (garvabex sender, bool active) =>
            {
                if (!__xxxx__x____xx___x____x) return;

                if (active)
                {
                    this.item = item;
                    image_keyboard_manager.___xx_xxxx_x_xxx_xx_x(focus_key, focus_group);

                }
            };

        }
        /// <summary>
        /// We change the source according to the current item
        /// </summary>
        /// <param name="item"></param>
        private void ImageItem_BitmapChangedEvent(__x__xx_x_____x_xxx____ item)
        {
            // Stays at its zero value unless the source is an attachment of the File or Url kind.
            WelreLio.___xx_xxx_________xx_x__._x__xx__xxx_xxx_xx___x.__x____xxxx__xxxx__xx__ ev = 0;

            if (item._xxxx_xx_xxxx_x_x__x__xx is WelreLio.Core.Model.IAttachmentSource att)
            {
                imageview.__x_x_xx_xx__xx_x_xx__x(att, false, false);

                switch (item._x_xx__xxxxx__x_x_xxxx)
                {
                    // A file attachment is always treated as an image; for a Url, the image view
                    // derives the kind from another member of the item.
                    case WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx___x___x_x__xxx.File:
                        ev = WelreLio.___xx_xxx_________xx_x__._x__xx__xxx_xxx_xx___x.__x____xxxx__xxxx__xx__.Image;
                        break;
                    case WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx___x___x_x__xxx.Url:
                        ev = imageview.___xxx_x_x____x____xxx(item.__x_xxxx_xxx__x_xxx__x);
                        break;
                }
            }
            else if (item._xxxx_xx_xxxx_x_x__x__xx is WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.__x_xxx_x____xx_xx_x_x)
            {
                imageview.__x_x_xx_xx__xx_x_xx__x(null, false, false);
                var sattr = item._xxxx_xx_xxxx_x_x__x__xx as WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.__x_xxx_x____xx_xx_x_x;

                // The stored attribute is replaced by the calendar event found through its Id,
                // which is then converted and passed to the image view.
                sattr = thedata.__x___xxx_xx__xxxxx__x_(((WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x__xx_x_x__xx_x_x_)sattr).Id).CalendarEvent;
                imageview._xxx____xx__x__x_xxx___x.___xx___xx_xxxx__xxx_xx(_xxxx___xxxxx_xx__x____.__x_xx__xxxx_x_x_x_xxx_x(sattr));
            }
            else
            {
                // Any other source clears the image view.
                imageview.__x_x_xx_xx__xx_x_xx__x(null, false, false);
            }

            // Skipped when the text is null, empty or whitespace; the kind computed above then
            // chooses how that text is passed on, and any other kind does nothing.
            if (!string.IsNullOrWhiteSpace(_x__x_xx_x_xx___x_xxx_x._x__xxxx_x_x_xxx__x))
            {
                switch (ev)
                {
                    case WelreLio.___xx_xxx_________xx_x__._x__xx__xxx_xxx_xx___x.__x____xxxx__xxxx__xx__.Image:
                    case WelreLio.___xx_xxx_________xx_x__._x__xx__xxx_xxx_xx___x.__x____xxxx__xxxx__xx__.Bitmap:
                        imageview._xxx____xx__x__x_xxx___x._xx__xxx_x_x_x_xx_x__._xx______x_xxx_xxxxx____(_x__x_xx_x_xx___x_xxx_x._x__xxxx_x_x_xxx__x, false, false, false);

                        // The call with a default value is made only when the count is positive.
                        if (imageview._xxx____xx__x__x_xxx___x._xx__xxx_x_x_x_xx_x__.__x___x__xxxxx_xx_x__xx > 0)
                        {
                            imageview._xxx____xx__x__x_xxx___x._xx__xxx_x_x_x_xx_x__._xxx____x__x_xxxx__xxx_x(default(Ixlerio._xxxx____x_xxxx___xx____));
                        }
                        break;
                    case WelreLio.___xx_xxx_________xx_x__._x__xx__xxx_xxx_xx___x.__x____xxxx__xxxx__xx__.WikiId:
                        imageview.__xx_x_x__xx__xxxx_xx_._xxx_x_xxxx__x__xxx__x(_x__x_xx_x_xx___x_xxx_x._x__xxxx_x_x_xxx__x);

                        imageview.__xx_x_x__xx__xxxx_xx_._____xxx_xxxxx_xx_xxx_xx(true);
                        break;

                }
            }

        }

        /// <summary>
        /// Acts only when the view's flag is set and the check on its widget succeeds.
        /// </summary>
        private void CenterOnSelection()
        {
            if (imageview._xxx____xx__x__x_xxx___x._xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._xxxxx___x_x__xxxxxxxx_x
                && _____x_____xxx_xx_x_._x_x_xx_xx_xx_xxxx_xxxx(imageview._xxx____xx__x__x_xxx___x._xx_x___x__xx___x_____x_))
            {
                SkiaSharp.SKRect rect = imageview._xxx____xx__x__x_xxx___x._xx__xxx_x_x_x_xx_x__._xx____xx_x_x_____xx___x(imageview._xxx____xx__x__x_xxx___x._xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_);
                float height = (float)imageview._xxx____xx__x__x_xxx___x._xx_x___x__xx___x_____x_.ScreenBounds.Height;
                // Keeps the selection's vertical centre but gives the rectangle the widget's
                // screen height: a mid Y of 300 and a height of 200 give top 200 and bottom 400.
                rect.Top = rect.MidY - height * 0.5f;
                rect.Bottom = rect.Top + height;
                imageview._xxx____xx__x__x_xxx___x.___x_x____xx_x__xx_xx__x._x___x_x____x_x___xx_xxx(rect);
            }
        }

        protected static readonly _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger ___xx__xx__x_x_x_xxxx = _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(DECODE("=\u0018\u0012<÷íúô\u008FìÊÅÖ°¤¢÷²\u0082\u008D\u0090\u0092pHzxN@KFl,:>.:\u0014", ""));
        /// <summary>
        /// This key and the group below are decoded once at type initialisation and are always
        /// passed together to the keyboard manager.
        /// </summary>
        private static readonly string focus_key = DECODE("/?8", "\u001D\u0093÷\u00A0ÐI+úÚ!");
        private static readonly string focus_group = DECODE("Q[3", "");
    }
}
