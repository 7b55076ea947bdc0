/*
 * Wraps a platform-created editor widget in an Xwt VBox and exposes the wrapped view's organizer
 * and document through text, hint, colour, font and scrollbar properties. The constructor creates
 * the widget and wrapper view, configures the organizer, then attaches handlers that re-raise the
 * view's notifications, element activation, key presses and document changes as this box's own
 * events. Dispose detaches those handlers. OnDocumentChanged also trims the text to an optional
 * maximum length. ShowContextMenu builds spelling items for the word at a position before handing
 * them to a menu helper.
 */
using Ixlerio;
using Ixlerio._x___x_x____x___x____x__;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using System;
using System.Collections.Generic;
using System.Resources;
using Xwt;
using Xwt.Drawing;
using Font = Xwt.Drawing.Font;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;

namespace WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx
{
    public class IxlerioEditorBox : VBox
    {
        private readonly Widget _editorWidget;
        private readonly IIxlerioWrapperView _wrapperView;
        /// <summary>
        /// Fixed at construction. When true, the constructor calls an extra organizer method, and
        /// RefreshSettings always turns the organizer flag off.
        /// </summary>
        public readonly bool IsPlainMode;
        public event EventHandler<_x____xxxxx____x_x_x___> ElementActivated;
        public event EventHandler<Ixlerio._x_x_xx__x__x_xxxxx___._xx_xxxxxx_xxxxxxx_x__x_> DocumentChanged;
        public event EventHandler<KeyEventArgs> KeyPressed;

        public string Text
        {
            get { return Document._x_x__x_x_xx_x___x__x__(Document._x___x___x____x_x__x_x); }
            set { Document._xx_x_xx_xx_xx_x_x_xxx_(Document._x___x___x____x_x__x_x, value); }
        }

        public void ProcessRoot()
        {
            Organizer._xxx__x__x_x__xx_xx__x_(Document._x___x___x____x_x__x_x);
        }

        public string Hint
        {
            get { return Document._x__x_xxxx_x_x_xx__x_xx_(Document._x___x___x____x_x__x_x); }
            set { Document.___xxxx_xx_____x_x__x__(Document._x___x___x____x_x__x_x, value); }
        }
        public event EventHandler<Ixlerio._x___x_x____x___x____x__._x__xxx__xxxx___xxx__x> ViewNotified;

        public IIxlerioWrapperView WrapperView
        {
            get
            {
                return _wrapperView;
            }
        }
        public IIxlerioOrganizer Organizer
        {
            get { return _wrapperView._xxx_x__x____xxxx_xx_xx_; }
        }
        public Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_ Document
        {
            get { return Organizer.__x___garvabex_x; }
        }

        /// <summary>
        /// Maximum text length, enforced in OnDocumentChanged. The default of -1 disables the
        /// check, and SetMaxLength stores any value without validation.
        /// </summary>
        int _maxLength = -1;
        public IxlerioEditorBox(Ixlerio._x_x_xx__x__x_xxxxx___.___xx_x___xx_xx___xx___ style, bool useAlternateKind, bool plainMode, bool minimalPadding)
        {
            IsPlainMode = plainMode;
            // The factory returns the widget to pack and, through out, the wrapper view whose
            // organizer and document every other member uses. This must therefore run before
            // anything that touches Document or Organizer. useAlternateKind only picks which of
            // two kinds is requested.
            _editorWidget = _xxxxx_____x_xxxx___x.Platform._xx_x_xxxx______x_x___x(useAlternateKind ? _x_xxxx_xxx_xx_______x._______xxx__ : _x_xxxx_xxx_xx_______x._x_, false, out _wrapperView);
            _x_xx_x_____x_xx_x__xxx_._x_x_xx____x_x________xx(_wrapperView._xxx_x__x____xxxx_xx_xx_);

            if (plainMode)
            {
                _wrapperView._xxx_x__x____xxxx_xx_xx_._xx___xxxxxx__xx_xxx_xxx();
            }

            Document.___x_xx__xxxxxxx__xx_xx_ = style;
            _wrapperView._xxx_x__x____xxxx_xx_xx_._x_xxx__xx__xxxx____x_x = 90;
            PackStart(_editorWidget);

            if (minimalPadding)
                _wrapperView.__x__x_xx_____x_xx_x_xxx = 1f;

            // Each of these four subscriptions is removed again in Dispose. The context-menu
            // callback is assigned rather than added, so it replaces any callback the view already
            // had and is not detached there.
            _wrapperView.___x_x_xx_x_xxx_xxx_ += OnViewNotified;
            Document.____x_xx___x____xxx_____ += OnDocumentChanged;
            _wrapperView.___x__x______x_xx_xxxxxx += OnElementActivated;
            _wrapperView._xx_xx_xx__xxx_xxx____xx += OnKeyDown;
            _wrapperView.__x_xx__xxx___x_____xx_x = ShowContextMenu;

            // Runs last, so the organizer flag reflects IsPlainMode and the current global setting
            // from the start.
            RefreshSettings();
        }

        /// <summary>
        /// The flag is true only when the box is not in plain mode and the global setting is true.
        /// Call this again after that setting changes, since nothing here watches it.
        /// </summary>
        public void RefreshSettings()
        {
            _wrapperView._xxx_x__x____xxxx_xx_xx_._xxx____x_xxxx__x_xxx_xx = !IsPlainMode && _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._____xx__x___x__xx_xxxxx;;
        }

        void OnKeyDown(object sender, Ixlerio._x___x_x____x___x____x__.__xxxx_xxx____xxx_xx__x_ e)
        {
            // The platform converts the view's key event. A null result raises nothing and leaves
            // the view's handled state untouched. Otherwise a subscriber's Handled value is copied
            // back, so the view learns whether the key was consumed.
            var keyArgs = _xxxxx_____x_xxxx___x.Platform._xx__x__x_x___xxx_x__x_x(e);
            if (keyArgs != null)
            {
                KeyPressed?.Invoke(this, keyArgs);
                e._____x_xxx___xx__x__x___ = keyArgs.Handled;
            }
        }

        void OnElementActivated(object sender, Ixlerio._x___x_x____x___x____x__.____x__x_x_x__xx_xxxx_x_ e)
        {
            // Copies three values into this box's own event args and raises ElementActivated. It
            // then writes a value from those args back to the view's event, so a subscriber's
            // change to it reaches the view.
            _x____xxxxx____x_x_x___ args = new _x____xxxxx____x_x_x___(e._xx_x_x__x__xxx__x_xxxxx, e.__xx_xx_xx_x_x_x__x__x_x, e._____x__x_xxx_xx_x_x_);
            ElementActivated?.Invoke(this, args);

            e.__xxxxx____xx__x__xx___x = args._xx___x__xx__x_____xxx_x;
        }

        void OnViewNotified(object sender, Ixlerio._x___x_x____x___x____x__._x__xxx__xxxx___xxx__x e)
        {
            ViewNotified?.Invoke(this, e);
        }

        public void SetFocus()
        {
            _wrapperView._x__xx_xx__xx__x_____x_();
        }

        public void ShowContextMenu(float x, float y, Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx position)
        {
            Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx start, end;
            Ixlerio.PlatformSpellChecker generator;

            // items stays null unless the spelling branch runs, so in every other case the menu
            // helper receives null.
            List<MenuItem> items = null;
            var word = Organizer.__x___garvabex_x.__xx_xxx_xxx_xxxxxxx__x_(position, out start, out end);
            bool inSelection = Organizer.__x___garvabex_x._____x_xx_xx__xx_xxxxx__(position, position, true, false);
            var element = Organizer.____x__xxxxx____x_x(position);

            // Spelling items are offered only when the position is outside any selection, no
            // element sits there, the organizer check on the word passes and the organizer
            // member's flag is false.
            if (!inSelection && element == null &&
                Organizer.____x_x__x___xxxx_xx_(word) && !Organizer.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_)
            {
                generator = WrapperView._xxxxx___xxx_xxx_x_x_xxx();
                var suggestions = generator.GetGuesses(word);
                items = new List<MenuItem>();

                if (suggestions.Count > 0)
                {
                    foreach (var suggestion in suggestions)
                    {
                        var suggestionItem = new MenuItem(suggestion);
                        // Each handler captures its own suggestion, plus the start and end found
                        // for the word, and replaces that range with the suggestion.
                        suggestionItem.Clicked += (sender, e) => Organizer._xx__xxxx___xx_xxx_x_x(suggestion, start, end, out _, false);
                        items.Add(suggestionItem);
                    }
                }
                else
                {
                    // When there are no guesses, a disabled item is shown instead, so the menu
                    // still lists the two word actions added below.
                    var noSuggestionsItem = new MenuItem(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("\u009Dµ\u0095\u008D\u009C³\u0099lx|h\u000F{_SQ((:<\u0003\u000C@;\u0013ÐÿöÿúÕÙÝÔ¬º", "w,Ñ^\u0091|CtMvº=F\u000E"), 0, false));
                    noSuggestionsItem.Sensitive = false;

                    items.Add(noSuggestionsItem);
                }

                var createItem = new MenuItem(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("\u009F·«\u0083\u009E±\u009Fj~~j1u]QW.*82=\u000EB:\u001DïçýóÜÈÇ", ""), 0, false));

                // Calls IgnoreWord on the spell checker, then makes a document call with the
                // position's member and the organizer member also used in the menu condition.
                createItem.Clicked += (sender, e) =>
                {
                    generator.IgnoreWord(word);
                    Organizer.__x___garvabex_x._x_____xx_x_xxxxxx_xxx(position.__x_x_xxx_x_xxxxx__x_xx, Ixlerio.__x_xxxx_____xx_xx__xxxx.___xxxxxxx__xx__xxx_, Organizer.__x__xx_xx_xx________xx);
                };

                var lookupItem = new MenuItem(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("ëÃÇß²\u008D«¿©\u008B\u0099Üªqmcz~LNQRn\u0006*1\u0008\u000C.\u0018\u001B\u000BïâúúÐÐ", "²\u009Aù^\u0091>"), 0, false));

                // Makes the same follow-up document call as the previous item, but preceded by
                // LearnWord instead of IgnoreWord.
                lookupItem.Clicked += (sender, e) =>
                {
                    generator.LearnWord(word);
                    Organizer.__x___garvabex_x._x_____xx_x_xxxxxx_xxx(position.__x_x_xxx_x_xxxxx__x_xx, Ixlerio.__x_xxxx_____xx_xx__xxxx.___xxxxxxx__xx__xxx_, Organizer.__x__xx_xx_xx________xx);
                };

                items.Add(createItem);
                items.Add(lookupItem);
            }

            __xxx_x__xx_x_x__xx_xx__._____xxx__x_xxx__x__x_(this, x, y, items);
        }

        public Color TextColor
        {
            get { return _x_x_x_x_x_xxx_xx_____x.___xx___xxxxxxx_______x(Organizer._xx____x_x____x___x_xxxx.__xxx__xx_x_x_x___x_xx_x); }
            set { Organizer._xx____x_x____x___x_xxxx.__xxx__xx_x_x_x___x_xx_x = _x_x_x_x_x_xxx_xx_____x._xxx_x_xx_x___xx_x____x(value); }
        }

        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public Xwt.Drawing.Color BackgroundColor
        {
            get { return _x_x_x_x_x_xxx_xx_____x.___xx___xxxxxxx_______x(Organizer._xx____x_x____x___x_xxxx.___x_____x_xxxx__x___xxx); }
            set
            {
                // Unlike TextColor's setter, this one calls a further method on the same object
                // after storing the converted colour.
                Organizer._xx____x_x____x___x_xxxx.___x_____x_xxxx__x___xxx = _x_x_x_x_x_xxx_xx_____x._xxx_x_xx_x___xx_x____x(value);
                Organizer._xx____x_x____x___x_xxxx.__xxxxxx__x__x__x____xxx();
            }
        }

        public Font Font
        {
            // Rebuilt on each read from the organizer's stored family name and size. The setter
            // narrows the double size to float, which FontFamily and FontSize then read back.
            get { return Font.FromName(Organizer.__x___x_x_x_xx_xxx_x__x).WithSize(Organizer._xx_x____xx___xxx___xx__); }
            set
            {
                Organizer.__x___x_x_x_xx_xxx_x__x = value.Family;
                Organizer._xx_x____xx___xxx___xx__ = (float)value.Size;
            }
        }

        public string FontFamily
        {
            get { return Organizer.__x___x_x_x_xx_xxx_x__x; }
            set { Organizer.__x___x_x_x_xx_xxx_x__x = value; }
        }

        public float FontSize
        {
            get { return Organizer._xx_x____xx___xxx___xx__; }
            set { Organizer._xx_x____xx___xxx___xx__ = value; }
        }

        void OnDocumentChanged(object sender, Ixlerio._x_x_xx__x__x_xxxxx___._xx_xxxxxx_xxxxxxx_x__x_ e)
        {
            // With a limit of 10 and text of length 14, the removal starts at position (0, 10) and
            // removes 4 characters. DocumentChanged subscribers are notified only after this trim.
            // If the removal raises the document event again, the re-entrant call finds the length
            // within the limit and does nothing.
            if (_maxLength != -1)
            {
                var text = Text;
                if (text.Length > _maxLength)
                {
                    bool removed;
                    Document._xxx_xx___xxx_xx_xx_xxx(new Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(0, _maxLength), text.Length - _maxLength, Organizer.__x__xx_xx_xx________xx, out removed);
                }
            }
            DocumentChanged?.Invoke(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            // Detaches the four handlers attached in the constructor, then calls a final wrapper
            // view method before base disposal.
            if (_wrapperView != null)
            {
                _wrapperView.___x_x_xx_x_xxx_xxx_ -= OnViewNotified;
                Document.____x_xx___x____xxx_____ -= OnDocumentChanged;
                _wrapperView.___x__x______x_xx_xxxxxx -= OnElementActivated;
                _wrapperView._xx_xx_xx__xxx_xxx____xx -= OnKeyDown;
                _wrapperView._xxx_x_x__x___x__xxx__x();
            }

            base.Dispose(disposing);
        }

        public bool IsActive
        {
            get
            {
                return WrapperView._xxxx__x__x_x__x__xx_;
            }
        }
        public bool IsEmpty
        {
            get
            {
                // Fewer than two items count as empty, and more than two as not empty. With
                // exactly two, the box is empty when the item at index 1 has length zero or starts
                // with the character 0xF406.
                int count = Document._xxx__x_x__xxx__x_xx_x;
                if (count < 2)
                    return true;
                if (count > 2)
                    return false;
                return Document.__x__x_____x_x_xx___xxx(1).Length == 0 || Document.__x__x_____x_x_xx___xxx(1)[0] == 0xF406;
            }
        }

        /// <summary>
        /// Takes effect at the next document change. Existing text longer than the new limit is not
        /// trimmed here.
        /// </summary>
        public void SetMaxLength(int maxLength)
        {
            _maxLength = maxLength;
        }

        public bool IsVerticalScrollBarVisible
        {
            get { return _wrapperView._xxx_x__x____xxxx_xx_xx_._____xxxxx_x__xx_xxxxxx; }
            set { _wrapperView._xxx_x__x____xxxx_xx_xx_._____xxxxx_x__xx_xxxxxx = value; }
        }

        public bool BackgroundVisible
        {
            get { return _wrapperView._xxx_x__x____xxxx_xx_xx_.__xx_x______xx__xx__xxx; }
            set { _wrapperView._xxx_x__x____xxxx_xx_xx_.__xx_x______xx__xx__xxx = value; }
        }
    }
}
