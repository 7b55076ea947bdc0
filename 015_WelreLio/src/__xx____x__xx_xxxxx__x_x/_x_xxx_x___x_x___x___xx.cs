/*
 * Opens a 500 by 400 window around a single panel and publishes the given attachment source in a
 * static field, which the panel reads while the content is built. The panel receives a callback
 * that disposes the window, and disposing clears the static only if it still holds this window's
 * source.
 */
using WelreLio;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xxx____x___xxx_xx___;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using WelreLio.__xx____x__xx_xxxxx__x_x.____x__xxx__x__x__x_x__;
using WelreLio.__xx_x__x_x___xxxxx_xx;
using Xwt;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public class _x_xxx_x___x_x___x___xx : __xx_xx_xxxxxxx_____xx_x
    {
        /// <summary>
        /// Static, so every instance shares one source; a newer dialog overwrites it, and disposing
        /// the dialog that set it clears it to null.
        /// </summary>
        public static IAttachmentSource ___x_x__xx____x_______xx;
        /// <summary>
        /// Remembers what this window installed, because a newer window may overwrite the shared
        /// static before this one is disposed.
        /// </summary>
        private IAttachmentSource ownSource;
        private __x_x___x___x__xx_xx_x context;
        private __xx__x_x_xxx__xxx____ attachmentPanel;
        private ___xxxx__xxx__xx_xxx_xx parentWindow;
        public __x_xxx__xx_________xx_ _____x__x____xxx_xx__xx_;
        public _x_xxx_x___x_x___x___xx(IAttachmentSource source, __x_x___x___x__xx_xx_x context, ___xxxx__xxx__xx_xxx_xx parent, bool optionFlag) : base(parent)
        {
            // Set before BuildContent, which reads the static rather than the parameter; both hold
            // the same source at that point.
            ___x_x__xx____x_______xx = source;
            ownSource = source;
            this.context = context;
            parentWindow = parent;
            BuildContent(optionFlag);
        }
        private void BuildContent(bool optionFlag)
        {
            Height = 400;
            Width = 500;
            HBox box = new HBox
            {
                Margin = 10
            };
            // The panel closes this window by invoking this delegate.
            attachmentPanel = new __xx__x_x_xxx__xxx____(context, parentWindow, delegate
            {
                Dispose();
            });
            __xx__x_x_xxx__xxx____._xxx__xx____xxx_xx____();
            attachmentPanel._x_____xx_xx_xx_x_xxxxxx(___x_x__xx____x_______xx, optionFlag);
            // Read once, after the panel has been given the source and flag.
            _____x__x____xxx_xx__xx_ = attachmentPanel._xxxx__x__x___xx_x_xx_x_;
            box.PackStart(attachmentPanel, expand: true, fill: true);
            base.Content = box;
        }

        protected override void Dispose(bool disposing)
        {
            if (object.ReferenceEquals(___x_x__xx____x_______xx, ownSource))
                ___x_x__xx____x_______xx = null;
            base.Dispose(disposing);
        }
    }
}
