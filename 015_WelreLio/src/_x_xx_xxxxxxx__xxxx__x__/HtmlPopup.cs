/*
 * A popup that shows content from its owner in an embedded document view, sizes itself to the
 * rendered height and closes on any link click. The constructor creates the view, configures its
 * organizer and document, attaches the link handler, builds the layout and then inserts the
 * content. The resize handler is attached only after that. Disposal runs the base class first and
 * then releases the view.
 */
using System;
using Ixlerio;
using Ixlerio.___xxx________xx_xxx___;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
    public class HtmlPopup : _xxxxxx____xxxx__xxx_x_ {
        private __xx_xxx_____xx___xxxxxx brain;
        private Ixlerio.IIxlerioWrapperView view;
        private Widget viewWidget;
        private const int HeightPadding = 10;
        private const int MaxHeight = 400;

        public HtmlPopup(__xx_xxx_____xx___xxxxxx brain) : base(brain) {
            this.brain = brain;
            viewWidget = _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.___xx__x___xxxx____x____(Ixlerio.DocumentKind.___xx_xx___x_xx___x_x__x___, true, out view);
            view.Organizer.Document._xxxx_xxxx__x__x__x___xx = ___xxxxxxx_x_x___x__xx.___x___x_x_x__x___x_xx___;
            view.Organizer.Document.__xxxxxxxxx___x_xxxxx_x = true;
            view.Organizer.__x__x_x__x___x__x_x__ = true;
            view.Organizer.___xx__x____x_xx__x___x = true;
            view.Organizer._xx____xxxxx_xx_x___xxx = false;
            view.Organizer._xxx_x__x_xxxx__x____xxx = true;
            view.Organizer.__x____x__xx__xx_xxx = 90;
            view.Organizer._xxxxx___xx__xxx_x_xx___(this.brain._xx_x_x_xx____xxx_x____._____xxx___x_xx_x_xxx_x, false);
            view.Organizer._x_x____xx_xxxx__xxx___(5, 5, 5, 5);
            view.LinkClicked += OnLinkClicked;
            BuildLayout();
            string content = this.brain.__xxx__xxxx_x_x_xx_x_x__._xx___xx__x_____xxx_x(this.brain.__x_xxx_xx_x____x__x_x.______xx_xxxxx_x_x_x___, 0);
            view.Organizer.Document.__xxx____xx_____x_______(view.Organizer.Document.__x__xxx_x_x__x____x__, content);
            view.EditorResized += (sender, e) => {
                // Height follows the editor height plus 10 of padding, capped at 400: an editor
                // height of 120 gives 130, and one of 500 gives 400.
                Height = Math.Min(MaxHeight, HeightPadding + e.Height);
                return;
            };
        }

		private void OnLinkClicked(object sender, Ixlerio._x_xx___x_xxx_x_x___xxx_.LinkEventArgs e) {
            if (e.Link.StartsWith(Unscramble("T", ""))) {
				// The unscrambled prefix is one character long, so Substring(1) passes the rest of
				// the link to OpenUrl.
				brain._xx_x_x_xx____xxx_x____.OpenUrl(e.Link.Substring(1));
			}
			// Every click is marked handled and closes the popup, whether or not a URL was opened.
			e.Handled = true;
			Dispose();
		}

		private void BuildLayout() {
            // The height starts at 10 until the first EditorResized event sets it from the
            // rendered content.
            Height = 10;
            Width = 250;
            viewWidget.Margin = 4;
			BackgroundColor = ________xxxxx_x__xx__xx._xxxx___x__xxxx__xx_x_x_(view.Organizer._____xxx___x_xx_x_xxx_x._x_x_x_x_x______x_x____x);
            var box = new HBox();
            box.PackStart(viewWidget, true, true);
            Content = box;
		}

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            // The null-conditional call skips the view call when view is null.
            view?._____x_x__xx_xxx_x__xx();
        }

        private static string Unscramble(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i =chars.Length - 1 ; i >= 0 ; i--) {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
