/*
 * Handles input for a notes editor view, which is a VBox implementing IIxlerioNotesEditor: key
 * presses, zoom steps, selection changes, link clicks, context menus, and creating a thought from
 * selected lines. OnEditorKeyPressed sends Delete/BackSpace and Enter to HandleLinkDeleteKey and
 * HandleLinkEnterKey when link text is present. Both handlers rebuild a link object from that text
 * into a field that OnSelectionChanged also writes, then switch on the link's kind to run MainMenu
 * commands. OnSelectionChanged sets that field when the selected id carries the link prefix and
 * clears it otherwise. CreateThoughtFromSelection names the new item after the first non-blank
 * line and stores the remaining lines as markdown notes.
 */
using Ixlerio;
using Ixlerio._____x___x__xxx__x___x_x;
using Ixlerio._____x__x_xx__x____xxxxx_;
using CalsaVia;
using Ixlerio.______x__xx___xxx______;
using Ixlerio.______x_xx____xxx_xx_x_;
using Ixlerio.Gui;
using Ixlerio.Gui._x_xxx_x__x_x______xxx;
using Ixlerio.XWT;
using Ixlerio.XWT._____xx_xx__xx_xxx_x;
using Ixlerio.XWT.Web.WebviewRequests;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._xx__x_x_x_x_x_xxx_____;
using WelreLio._xx_x_____x___x;
using WelreLio._xx_x_____x___x.__x_x___x___xxx_x_x_xxxx;
using WelreLio._xxxx__x_x_____x__x_x;
using WelreLio._xxxx__x_xxx_x_x_x___x__;
using WelreLio.Adapters._x_xxxxxx_x_xx___x_x_;
using WelreLio.Desktop;
using WelreLio.Desktop._xx_x_x_x_x_xxx_x__x__;
using WelreLio.XWT;
using WelreLio.XWT.Web.JSONBackend;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public partial class _x_x_xx_xxxx__x___xx_xx_ : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Tries handlers in a fixed order: the Enter hook on _x___x_xx_xxxxxxx___xxx_, then the
        /// link keys, then the public KeyPressed event. The event is raised only when nothing
        /// before it marked the key handled.
        /// </summary>
        private void OnEditorKeyPressed(object sender, __xxxxx_xxx___xx__x__x_ e)
        {
            KeyEventArgs keyEventArgs = _x_xx__xx__x_xxx___x_xx_.Platform._xxx___x___x_x_xx_x_x__(e);
            // If the platform event cannot be converted, the method does nothing and the key is
            // left unhandled.
            if (keyEventArgs != null)
            {
                if (_x___x_xx_xxxxxxx___xxx_ != null)
                {
                    Key key = keyEventArgs.Key;
                    // Marking the key handled here does not skip the link switch below. If link
                    // text is also present, Return goes on to HandleLinkEnterKey as well.
                    if (key == Key.Return || key == Key.NumPadEnter)
                    {
                        _x___x_xx_xxxxxxx___xxx_.__xx__x_x_xxx__x__x_x__x(__xx_xxxxxxx_x_xx_x, 1, false);
                        e._xxxx_x_x__x__xx___x__x = true;
                    }
                }
                string text = _x____x___xx__xxx__x_xx_;
                // The link-specific keys apply only when this text is neither null nor empty.
                // Otherwise those keys fall through to KeyPressed.
                if (!string.IsNullOrEmpty(text))
                {
                    switch (keyEventArgs.Key)
                    {
                        case Key.BackSpace:
                        case Key.Delete:
                        {
                            HandleLinkDeleteKey(text);
                            e._xxxx_x_x__x__xx___x__x = true;
                            break;
                        }
                        case Key.Space:
                        {
                            // Space starts a search on the link text. The search parameter is
                            // built from the text and passed on together with the original sender.
                            ___x_xx___x___x____x__x_ ixlerioSearchParameter = new ___x_xx___x___x____x__x_(text, -1f, -1f, _xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_x_______x_x___x____, false);
                            __x_xxxxxxx_x_xxxx__x_(sender, ixlerioSearchParameter);
                            e._xxxx_x_x__x__xx___x__x = true;
                            break;
                        }
                        case Key.Return:
                        case Key.NumPadEnter:
                        {
                            // Unlike Delete/BackSpace, Enter acts on the link at once, with no
                            // confirmation dialog.
                            HandleLinkEnterKey(text);
                            e._xxxx_x_x__x__xx___x__x = true;
                            break;
                        }
                    }
                }
                // Subscribers' Handled value is copied back into the platform event, so a listener
                // can consume the key.
                if (!e._xxxx_x_x__x__xx___x__x)
                {
                    KeyPressed?.Invoke(this, keyEventArgs);
                    e._xxxx_x_x__x__xx___x__x = keyEventArgs.Handled;
                }
            }
        }

        /// <summary>
        /// Rebuilds the link object from linkText, storing it in the shared field, and asks for
        /// confirmation before running a command for it. If the required id is absent or the user
        /// picks the second button, nothing happens. Kinds other than the two handled here throw.
        /// </summary>
        private void HandleLinkDeleteKey(string linkText)
        {
            _xx______x_x_xx_x_xxxx_.____xx_xx___xx_xxx__xxx = null;
            // The field is replaced rather than reused, so the switch always works on the link
            // just parsed from linkText.
            _x_x__x___xx_______x___ = new WelreLio._xx_x_____x___x.__x_x___x___xxx_x_x_xxxx.___xxxx_xxxx_____x_xxx_(linkText);
            switch (_x_x__x___xx_______x___._x___x_x_xxx_x___x_x_x)
            {
                case WelreLio._xx_x_____x___x.__x_x___x___xxx_x_x_xxxx._xx_____x_____xx___x____._____x_xxxx_x_xxx_x_x_x_x:
                    // A link of this kind without this id value falls through to break and has no
                    // effect.
                    if (_x_x__x___xx_______x___._x_xxxxx____xxxx_x_xxx.HasValue)
                    {
                        // The note is looked up by the link's id only to put its property into the
                        // dialog body.
                        WelreLio._____x__x__x__xxx_______._xxxx__x_x____xx_____ ixlerioNote = _xxxx__x_x____x___xx____.____x_xxx_x_xx_x_xxxxx_x(_x_x__x___xx_______x___._x_xxxxx____xxxx_x_xxx.Value);
                        string text = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x___xxx_xx__x_xxx__xxx_("t^_)#4t%\r\u0003\u0013\táÊæíÁÄÆØÙ\u00AD¾ÿ\u008C¶\u0092\u0081\u0091", ",\u0019óö\u0085\u0019\r÷s3©\u00ADÜW"), 0, false);
                        string id = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x___xxx_xx__x_xxx__xxx_("¶\u0090`d`q3`N^\\4\"\u000F!(\u0002\t\u0019\u0015\u001AèùºÖÇÚÃÖÙ\u00A0", "f\u00A0j\u0081c.\u0008U"), new string[] { ixlerioNote._x_xx_x_x___x_xxx });
                        string text2 = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x___xxx_xx__x_xxx__xxx_("1\u000Fõüàø³ëà", "7º\u0017jMÊ\u0018"), 0, false);
                        // Confirmation is detected by comparing the returned label with text2.
                        // This only works while the two button labels differ.
                        if (_x_xx__xx__x_xxx___x_xx_.Dialogs.Ask(text, id, new string[] { text2, WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x___xxx_xx__x_xxx__xxx_("ª\u009A\u0082\u0089jb=Y@FLSQ", ""), 0, false) }) == text2)
                        {
                            // The return skips the trailing break. Both paths end the method, so
                            // the command runs at most once per key press.
                            MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx._xxxx_x___x_x___x_xx_xx_>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____._xxx_xx_xx_xx_xx__x));
                            return;
                        }
                    }
                    break;
                case WelreLio._xx_x_____x___x.__x_x___x___xxx_x_x_xxxx._xx_____x_____xx___x____._x__xxx___x__xxx___xxx__:
                    // This kind uses a different nullable id than the first case. When it is empty
                    // the key does nothing.
                    if (_x_x__x___xx_______x___.____xx_x_xx___xxxx__x___.HasValue)
                    {
                        // The calendar event is fetched only so its NameForSearch can be shown in
                        // the confirmation text.
                        WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x calendarEvent = _xxxx__x_x____x___xx____.__x__xx__xxxxx_xx___x___(_x_x__x___xx_______x___.____xx_x_xx___xxxx__x___.Value).CalendarEvent;
                        string text = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x___xxx_xx__x_xxx__xxx_("\u0083§´°\u008C\u008Dß¼ekkay`K]]Q\",&\u001E\u0014\u000C\u001E\u0003PÑåçöÄ", "\u0019î\\cy\u009FA"), 0, false);
                        string on = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x___xxx_xx__x_xxx__xxx_("¬\u0086\u0097\u0091jk=^DDJBX\u0007*><\u000E\u0003\u000F\u00079õïÿì±ëÈÇÈ£®µ", "Ü:ïá\u0019\u0092Nüî"), new string[] { calendarEvent.NameForSearch });
                        string text2 = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x___xxx_xx__x_xxx__xxx_("L`hWE_\u0016p\r", "\u008EÕð¸"), 0, false);
                        if (_x_xx__xx__x_xxx___x_xx_.Dialogs.Ask(text, on, new string[] { text2, WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x___xxx_xx__x_xxx__xxx_("/\u0001\u000Föæþ¹ÝÄÂÐß\u00AD", ""), 0, false) }) == text2)
                        {
                            // Puts the link's id on the main window's nested object before the
                            // command is invoked, in the same order HandleLinkEnterKey uses.
                            DesktopMainWindow.___x___xxxxxx_x_xxx_xx__._xx_x_xx__xx______xxx_x.__x__xx__x___xxxxxx_x___._x_xx_xx____xxx_x_xxx = _x_x__x___xx_______x___.____xx_x_xx___xxxx__x___;
                            MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.__x_xxx__x_x__x_xxx_xx>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____._xxx_xx_xx_xx_xx__x));
                            return;
                        }
                    }
                    break;
                default:
                    // The message ends with the unhandled kind's value, so an unexpected link kind
                    // shows up in the exception text.
                    throw new Exception(_x___xxx_xx__x_xxx__xxx_("GwE_^P_7/5x\u0011\t\u0019\u0011\u0008×àÓøóÈÍÝÞûè", "") + $"{_x_x__x___xx_______x___._x___x_x_xxx_x___x_x_x}");
            }
        }

        /// <summary>
        /// Same parsing and dispatch as HandleLinkDeleteKey, but with no dialog and no HasValue
        /// check: each known kind runs its command immediately.
        /// </summary>
        private void HandleLinkEnterKey(string linkText)
        {
            _xx______x_x_xx_x_xxxx_.____xx_xx___xx_xxx__xxx = null;
            _x_x__x___xx_______x___ = new WelreLio._xx_x_____x___x.__x_x___x___xxx_x_x_xxxx.___xxxx_xxxx_____x_xxx_(linkText);
            switch (_x_x__x___xx_______x___._x___x_x_xxx_x___x_x_x)
            {
                case WelreLio._xx_x_____x___x.__x_x___x___xxx_x_x_xxxx._xx_____x_____xx___x____._____x_xxxx_x_xxx_x_x_x_x:
                    MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx._____xx__xxxx_x_xxxxxx_x>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____._xxx_xx_xx_xx_xx__x));
                    break;
                case WelreLio._xx_x_____x___x.__x_x___x___xxx_x_x_xxxx._xx_____x_____xx___x____._x__xxx___x__xxx___xxx__:
                    // The id is assigned before the command call, matching the delete path. This
                    // assignment happens even when the id has no value.
                    DesktopMainWindow.___x___xxxxxx_x_xxx_xx__._xx_x_xx__xx______xxx_x.__x__xx__x___xxxxxx_x___._x_xx_xx____xxx_x_xxx = _x_x__x___xx_______x___.____xx_x_xx___xxxx__x___;
                    MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.__xx_xx__xxx_x_xx_xx_x_>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____._xxx_xx_xx_xx_xx__x));
                    break;
                default:
                    throw new Exception(_x___xxx_xx__x_xxx__xxx_("qEWA0\"-!9\u0007J?\u0017\u000BãþÁòáÆÝÚß«¨éú", "¹{0¾XjdD\u0085") + $"{_x_x__x___xx_______x___._x___x_x_xxx_x___x_x_x}");
            }
        }

        /// <summary>
        /// The factor is multiplied into the stored value, so steps accumulate. For example, 1.0
        /// followed by two steps of 1.25 gives 1.5625.
        /// </summary>
        private void OnZoomChanged(object sender, ___x_x_x_x__x___x_xx_ e)
        {
            _xx___x__x_xx_x__x_x___x *= e._xxxx__x__x______xxxx_x;
        }

        private void OnSelectionChanged(object sender, __x__x__xx_x____xxxx_x_x e)
        {
            // guid comes from the event's first position and guid2 from its second. guid2's
            // position is the one later checked for a link id.
            Guid guid = __x_xxxxxxx_x___x_xx___._x_x_____xxxx_____xx___x(e.___xxx__xx_x_____xx__.__x_xxxxx___xx__xxx__x);
            Guid guid2 = __x_xxxxxxx_x___x_xx___._x_x_____xxxx_____xx___x(e.___xx_x___x___xx__x___xx.__x_xxxxx___xx__xxx__x);
            // This fires only when the two positions differ on this identifier. A change within
            // it, where both match, does not trigger the call.
            if (guid == _x___xxx_xx_xxxx_x___xxx && guid2 != _x___xxx_xx_xxxx_x___xxx)
            {
                _xx_____x______x_x__x___();
            }
            if (guid == __xxx___xx____xxxxxxxx__ && guid2 != __xxx___xx____xxxxxxxx__)
            {
                _x____x_xxxxx_x_xx____x();
            }
            // Calls with true when guid is one of three identifiers and guid2 is the first
            // compared one. The else branch calls with false for the listed reverse pairings. Any
            // other pair calls neither.
            if ((guid == _x_______x_xxxxxxxxxxx__ || guid == __x__xxx__xxxx___xxx_ || guid == __xxx___xx____xxxxxxxx__) && guid2 == _x___xxx_xx_xxxx_x___xxx)
            {
                __x__x_x__xx_x____x_x__x._____xxxx_xx_x___x_x_(___x_xx___x___x_xx___x_x, _x__xx_xx__xxxx___xxxx, true);
            }
            else if ((guid == __xxx___xx____xxxxxxxx__ && (guid2 == _x_______x_xxxxxxxxxxx__ || guid2 == __x__xxx__xxxx___xxx_)) || (guid == _x___xxx_xx_xxxx_x___xxx && (guid2 == __x__xxx__xxxx___xxx_ || guid2 == _x_______x_xxxxxxxxxxx__)))
            {
                __x__x_x__xx_x____x_x__x._____xxxx_xx_x___x_x_(___x_xx___x___x_xx___x_x, _x__xx_xx__xxxx___xxxx, false);
            }
            // Cleared on every selection change, before the link check.
            _xxx____xxxxxx_____x_x__ = null;
            bool flag = false;
            string id;
            // A link is recognised only when an id can be read at the second position and that id
            // starts with the link class's prefix.
            if (__x_xxxxxxx_x___x_xx___._____x_x_x__xxxxxx_x__x_(e.___xx_x___x___xx__x___xx, out id) && id.StartsWith(WelreLio._xx_x_____x___x.__x_x___x___xxx_x_x_xxxx.___xxxx_xxxx_____x_xxx_._x_x___xxxxx__x_x__xxxx_))
            {
                _xx______x_x_xx_x_xxxx_.____xx_xx___xx_xxx__xxx = null;
                // The position's node is kept on the link object along with the id text.
                _x_x__x___xx_______x___ = new WelreLio._xx_x_____x___x.__x_x___x___xxx_x_x_xxxx.___xxxx_xxxx_____x_xxx_(id){__xxx_xxxxx_xx_xx____xx_ = e.___xx_x___x___xx__x___xx.__x_xxxxx___xx__xxx__x};
                flag = true;
            }
            if (!flag)
            {
                // Any selection not on a prefixed id leaves no link object. A stale link never
                // outlives the selection it came from.
                _x_x__x___xx_______x___ = null;
            }
        }

        /// <summary>
        /// Handles a clicked link only when the event value equals 2, and only when its target
        /// starts with one of two prefixes. It then reads up to a terminator, parses a Guid and
        /// hands it on. Each failure is reported with its own code: 749 for an unparsable Guid, 752
        /// for a missing terminator, 755 for an unknown prefix.
        /// </summary>
        private void OnLinkClicked(object sender, __x__x__xxx__x_xxxxxx___ e)
        {
            // Events with any other value in this field are ignored and left unhandled.
            if (e._xx_x_xxx_xx_x_x_x___x__ != 2)
            {
                return;
            }
            string text = _xxxx_x_x__xx_x____x_x__._xx__x_xxx_xx_xxx_xxxx_ + _x___xxx_xx__x_xxx__xxx_("¼", "wñCæ");
            string text2 = WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._x______xxx_x_xx__xx____ + _x___xxx_xx__x_xxx__xxx_("ê", "c\u0086\u0093H[.0");
            if (e._x_x_x_x_x___x__x_xxxx_x.StartsWith(text) || e._x_x_x_x_x___x__x_xxxx_x.StartsWith(text2))
            {
                // The first prefix is tested first, so if both match, its length is the one cut
                // off.
                int num = (!e._x_x_x_x_x___x__x_xxxx_x.StartsWith(text)) ? text2.Length : text.Length;
                string text3 = e._x_x_x_x_x___x__x_xxxx_x.Substring(num);
                // The Guid text must be followed by the terminator. Everything from the terminator
                // onward is dropped before parsing.
                int num2 = text3.IndexOf(_x___xxx_xx__x_xxx__xxx_("3", "\u0002@ÞûÜÔ"));
                if (num2 != -1)
                {
                    text3 = text3.Remove(num2);
                    if (Guid.TryParse(text3, out Guid x))
                    {
                        // The click is marked handled only on a successful parse, before the Guid
                        // is passed on.
                        e._x_xxx_x___xx_x___xx_x_ = true;
                        _xx______x_x_xx_x_xxxx_._xx__x__x___xxx_x_____xx(x);
                        return;
                    }
                    _xx_x_______x_x_xx___x_x.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x___xxx_xx__x_xxx__xxx_("", "") + e._x_x_x_x_x___x__x_xxxx_x, Array.Empty<object>()), 749);
                    return;
                }
                _xx_x_______x_x_xx___x_x.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x___xxx_xx__x_xxx__xxx_("ÅæåîÍÅÕ\u0099©ª¯²¹Ã\u008F\u0089\u008Cei}|sM\u0010\u0011", "j\u00A0P-p\u001Avq") + e._x_x_x_x_x___x__x_xxxx_x, Array.Empty<object>()), 752);
            }
            else
            {
                _xx_x_______x_x_xx___x_x.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x___xxx_xx__x_xxx__xxx_("", "?+}ñH\u0082·") + e._x_x_x_x_x___x__x_xxxx_x, Array.Empty<object>()), 755);
            }
        }

        /// <summary>
        /// Converts the editor-local point to the parent's coordinates by adding the parent bounds'
        /// origin and subtracting a vertical offset. It then opens the MainMenu popup for menuKind.
        /// For example, a click at (10, 20) with parent origin (100, 200) and offset 5 opens at
        /// (110, 215).
        /// </summary>
        private void ShowContextMenu(_x_x_xx_xxxx__x___xx_xx_._xx__x_x________xx___xxx menuKind, double x, double y, List<MenuItem> extraItems = null)
        {
            Rectangle parentBounds = __xxxxxxxx__x__x__xxxx__.ParentBounds;
            x += parentBounds.X;
            y += parentBounds.Y;
            y -= _____xxxx__xx___x_xxx__x.__xx___x_xxxxxx___x_xxx_;
            // Unknown kinds return without a menu. extraItems is passed on only for two kinds and
            // ignored by the rest.
            switch (menuKind)
            {
                default:
                    return;
                case _x_x_xx_xxxx__x___xx_xx_._xx__x_x________xx___xxx._x__xxxx___xxx__xxxx__:
                    MainMenu._xx__xx___x_x_x___x__x_(__xxxxxxxx__x__x__xxxx__.Parent, x, y, extraItems);
                    break;
                case _x_x_xx_xxxx__x___xx_xx_._xx__x_x________xx___xxx._xxxx__xxx__xxx_xxx__xx_:
                    MainMenu._____x__x_x___x__x_xxx_x(__xxxxxxxx__x__x__xxxx__.Parent, x, y);
                    break;
                case _x_x_xx_xxxx__x___xx_xx_._xx__x_x________xx___xxx._xxxx_xx_xx_x_x___xx_x_x:
                    MainMenu.___x__x_x_xx_x_x___xxxx_(__xxxxxxxx__x__x__xxxx__.Parent, x, y, extraItems);
                    break;
                case _x_x_xx_xxxx__x___xx_xx_._xx__x_x________xx___xxx._xx__x__xxx___x_x__x_x:
                    MainMenu.__x_xx__xxx__xxxx____x__(__xxxxxxxx__x__x__xxxx__.Parent, x, y);
                    break;
                case _x_x_xx_xxxx__x___xx_xx_._xx__x_x________xx___xxx._xx___xxx__x_x_xx_xxxxx:
                    MainMenu.___x__xx_xx__xx_xxx____(__xxxxxxxx__x__x__xxxx__.Parent, x, y);
                    break;
                case _x_x_xx_xxxx__x___xx_xx_._xx__x_x________xx___xxx._x_xx__xxxx__x____xxx__x:
                    MainMenu.______xx_x_x_x_xx_x_xxx_(__xxxxxxxx__x__x__xxxx__.Parent, x, y);
                    break;
            }
        }

        /// <summary>
        /// Returns true if any line in the selected range has visible text. It returns false at
        /// once when the editor flag checked first is set.
        /// </summary>
        internal bool HasSelectedText()
        {
            if (__x_xxxxxxx_x___x_xx___.__x_x__xx_xx_xx_x_xx___)
            {
                return false;
            }
            int startNode = _xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx;
            int endNode = _xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x.__xxx_x_xxx_xxx_x_____xx;
            // The span starts at offset 0 of the first selected node and ends at the full length
            // of the last node's text. This means whole nodes are examined, not just the selected
            // part. A selection covering only spaces on a line that holds text elsewhere therefore
            // still counts.
            Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ intSpan = new Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_(startNode, 0);
            Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ intSpan2 = new Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_(endNode, __x_xxxxxxx_x___x_xx___.__x_x__xx_xxxxxxx__xxx(endNode).Length);
            // For example, "\n  \nabc" splits into "", "  " and "abc", and the third entry makes
            // the result true.
            string[] array = __x_xxxxxxx_x___x_xx___.____x_x____xx_xx_xxxx__x(intSpan, intSpan2, true).Split('\n');
            foreach (string text in array)
            {
                if (!string.IsNullOrWhiteSpace(text))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the first non-blank line of selectedText as the new item's name. The remaining
        /// lines become its markdown notes. If creation succeeds, the editor's start..end range is
        /// then updated.
        /// </summary>
        internal void CreateThoughtFromSelection(Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ start, Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ end, string selectedText)
        {
            string[] array = selectedText.Split('\n');
            string text = null;
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < array.Length; i++)
            {
                if (!string.IsNullOrWhiteSpace(array[i]))
                {
                    text = array[i];
                    bool flag = false;
                    // The inner loop continues the outer loop's counter and the break below ends
                    // the outer loop, so the outer loop only ever finds the first non-blank line.
                    for (i++; i < array.Length; i++)
                    {
                        // Blank lines right after the name are skipped. Once one non-blank line
                        // appears, every later line is kept, blank or not. For example, "",
                        // "Title", "", "a", "", "b" gives the name "Title" and the notes "a", "",
                        // "b", each followed by the suffix.
                        if (!flag && !string.IsNullOrWhiteSpace(array[i]))
                        {
                            flag = true;
                        }
                        if (flag)
                        {
                            stringBuilder.Append(array[i] + _x___xxx_xx__x_xxx__xxx_("û", "KM¸\u00A0Q¢\u009A\u009E¶¼©v"));
                        }
                    }
                    break;
                }
            }
            // When every line is blank, nothing is created and the editor is left unchanged.
            if (text != null)
            {
                string stringKeepingQuotesIfPresent = Ixlerio._xx_x_xxx__x___x_xxxx_x._xx_x_x_x__xx_xx___x__x(text, false, false);
                // Created as Child with Normal, no Guid and all three flags false. The result is
                // checked before its Thoughts list is used.
                WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.______xx_xxx____xxx_____ brainThought = _xxxx__x_x____x___xx____.____x_xxxx__xxxxx__x(__x___xxx_____x__x__xxx, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__.Child, stringKeepingQuotesIfPresent, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Normal, default(Guid?), false, false, false);
                bool selectionChanged = false;
                if (brainThought.IsSuccess())
                {
                    // Only the first entry of Thoughts is used.
                    WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought = brainThought.Thoughts[0];
                    // Notes are written in Markdown with Overwrite, replacing any notes the new
                    // item already has. An empty builder writes an empty string.
                    _xxxx__x_x____x___xx____._xxxx__xxxx_x_x_x____(thought.Id, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Markdown, stringBuilder.ToString(), false, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.Overwrite);
                    // The editor range is changed only after the item and its notes exist.
                    // selectionChanged receives this call's result but is not read afterwards.
                    _xxxx_x_x__xx_x____x_x__._x___x____x_xx__xx_xxx_x._x_x_______xxxxxxxx____(start, end, _xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_, ref selectionChanged, false);
                    // The final call with true runs only when the setting is on and the editor
                    // check on the current selection's two positions passes.
                    if (_x_xx__xx__x_xxx___x_xx_.Settings._xxxxx___xxx____xxx_x && _xxxx_x_x__xx_x____x_x__.______x_x_x__xx__x___x(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x, _xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x))
                    {
                        _x_x___xxx_x__x___xxx_(thought, true);
                    }
                }
            }
        }
    }
}
