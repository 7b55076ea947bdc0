/*
 * Handles pointer input for a notes editor panel (link clicks, right-clicks on text and elements,
 * attachment activation) and renders note previews into cached images. A clicked link is checked
 * against an ordered series of tests. A special-link prefix is parsed into SpecialLink and
 * dispatched by its kind; the other branches navigate to a thought, hand the link to the editor,
 * or open it. Right-clicks refresh ClickedElement and SpecialLink from the clicked index, then
 * pick a context menu. GetNotesImage and GetPreviewText share a static cache keyed by thought and
 * width, which ClearImageCache empties.
 */
using System;
using System.Collections.Generic;
using Ixlerio;

namespace WelreLio.____xxxxx_x_xxx___x__x_ {

    public partial class _x____xxxxx__xxx____xxx : Xwt.VBox, Ixlerio.Notes.IIxlerioNotesEditor {

        /// <summary>
        /// Set only by OnRightClick, from the element found at the clicked text index.
        /// </summary>
        public Ixlerio._xxxx_x___xxx_x__x_xx_xx._x_x__x_x__xx__x_x___x_x ClickedElement { get; private set; }

        /// <summary>
        /// Holds the most recently parsed special link. OnRightClick resets it to null before
        /// parsing, so a link from an earlier click cannot steer the menu choice for a click on
        /// plain text.
        /// </summary>
        public WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x__x__x__x_x_x__xxx SpecialLink { get; set; }

        /// <summary>
        /// Branches are tried in order and the first match wins: the special-link prefix, a
        /// one-character prefix handled by the editor, an event flag that routes the link through
        /// thought-link parsing, an in-editor case that needs four conditions, and a fallback that
        /// opens the link. Every branch except the throwing default of the kind switch ends by
        /// marking the event handled.
        /// </summary>
        private void OnLinkClicked(object sender, Ixlerio._xxxx_x___xxx_x__x_xx_xx._xxx_x____xxxxxx___x_x_ e) {
            string link = e._x_xxx__x____xx___xxx__;
            if (link.StartsWith(WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x__x__x__x_x_x__xxx._xxx_____xx_x____xxx____)) {
                // Cleared before the new special link is stored, the same step OnRightClick takes.
                _x______x_______x_xxx_x_.__xx_x__x__x_x_x_x_xx_x_ = null;
                // The parsed link records the text position it came from. OnRightClick fills the
                // same property with its index argument.
                SpecialLink = new WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x__x__x__x_x_x__xxx(link) {
                    __x_xx___x______x____xx = e._xxxxxx_xx__xx__x_xx___x
                };
                switch (SpecialLink._x_x__xx_xxx__x__x_x__) {
                case WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x_xxx_x__x__x_xx_xx_.Command:
                    // Command links open a menu at the event's coordinates, with no prepared menu
                    // items.
                    ___xx_xxx_xx___xx___x_xx(_x____xxxxx__xxx____xxx._xx_x___x_xx__xx____x__x.__xxxxxxxxxxx_xx___xxxx, e._xx_______xxx_x_xxx__xx, e._x_xxxxx_xx__x_x__x__x, null);
                    break;
                case WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x_xxx_x__x__x_xx_xx_.Attachment:
                    // The dialog is used whenever this setting is on. With the setting off, the
                    // dialog is chosen only when the lookup below returns the default value and
                    // IsOpenableAttachment rejects the attachment.
                    bool useAttachmentDialog = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x___xx_x____xxxxxx_xxx;
                    if (!useAttachmentDialog) {
                        // The link must carry this id, because .Value on an empty nullable throws
                        // InvalidOperationException.
                        WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx entry = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_)._xx_xxxxxxx_x___xxx__xx_(SpecialLink.___xxxxx_xx_xxx_x____x.Value);
                        WelreLio.__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx attachment = __x_x_x_xxxx_____x____x_.__x__xx_x_x____x__xxxx_(entry);
                        if (_x______x_______x_xxx_x_._x__xxxx_x____x_xxxxx___(attachment, _x______x_______x_xxx_x_._xx__x__xxx_xx__xx) == default && !IsOpenableAttachment(attachment)) {
                            useAttachmentDialog = true;
                        }
                    }
                    // Both branches open a window through the same generic call with the same
                    // argument and differ only in the window type.
                    if (useAttachmentDialog) {
                        __x_x____xx_x_x_____x.__x_____xx_x_x_x_xxx_x_<WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__.___x_x__x__xxx_xx_x____x>().___x_x__x_____x__xxx__x_(new _xxxx_xx_xx_xx___x_x(_xx_x__x___x_x_______x_._xxxxx_xxxxx_x___xx_x));
                    } else {
                        __x_x____xx_x_x_____x.__x_____xx_x_x_x_xxx_x_<WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__.__x_x_xx_xx____x___x_x_x>().___x_x__x_____x__xxx__x_(new _xxxx_xx_xx_xx___x_x(_xx_x__x___x_x_______x_._xxxxx_xxxxx_x___xx_x));
                    }
                    break;
                case WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x_xxx_x__x__x_xx_xx_.CalendarEvent:
                    // Calendar links resolve through a different id on the link than attachments,
                    // and that id must also be present.
                    WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_ calendarEvent = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_).__xxxx__x_x_xx____xx_xxx(SpecialLink._x_xxxx___x_x_x__x___x.Value).CalendarEvent;
                    // The null-conditional call means nothing happens when the target object is
                    // null.
                    _xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_?.__xx__x_x__x_x___(calendarEvent);
                    break;
                default:
                    // Any kind not handled above throws, with the kind's value appended to the
                    // message.
                    throw new Exception(_xx_xx__x_______xxxx_("LNBVEY >4<\u007F(\u0002\0\u001EñÜùÔñÈÁÒÔ¥òï", "") + $"{SpecialLink._x_x__xx_xxx__x__x_x__}");
                }
            } else if (link.StartsWith(_xx_xx__x_______xxxx_("I", "¤¼6Ò?2°\u0011"))) {
                // The editor receives the link without its first character, which is the prefix
                // just matched.
                __xx__xxxxx_x__xx___xxx_.___x__xxx__xxxx__x_xxxx_(link.Substring(1));
            } else if (e._xxx_x___xxxxxx_x_xxxxx_) {
                // The parser fills brainId and thoughtId through ref and returns the kind of link.
                // A Thought link selects that thought directly. A BrainThought link selects it
                // only when its brain is the current one. Any other kind is passed to the opener.
                Guid brainId = default, thoughtId = default;
                WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx__x__xxxxxxxxxxxx linkKind = WelreLio.__xx__x__x_x__xxxxxx_x_x._____x_xx__x_xx_xxxxx___.____x_xxxxx__xxx___x__x(link, ref brainId, ref thoughtId);
                if (linkKind == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx__x__xxxxxxxxxxxx.Thought) {
                    ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_).__x__xx___x___x__x__x_x_._xxxx_____x____x_(new List<Guid>() { thoughtId }, true);
                } else if (linkKind == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx__x__xxxxxxxxxxxx.BrainThought) {
                    // A BrainThought link into a different brain is ignored here: nothing is
                    // selected or opened.
                    if (brainId == ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_).___x___xxxx___xx_xx____) {
                        ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_).__x__xx___x___x__x__x_x_._xxxx_____x____x_(new List<Guid>() { thoughtId }, true);
                    }
                } else {
                    _xxx_xx____xx_xxx_xxxx_.__xx___x_xxxx_x______x__(link, true);
                }
            } else if (WelreLio.__xxx_xxxxx_xxxx__xxx_._xxx__x_x_____xx____xx__.___xx_x__x_x_x__x_x_xxxx(link) && ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x_xx_xx_xxx__x_x__xxxxx && _x______x_______x_xxx_x_ is not null && !WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_xxxx_xxxxx_x_x__x_x.__xx_x_x_x___x______x___(link)) {
                _x______x_______x_xxx_x_._xxxxx_xxx_xxxx_xx____xx(link);
            } else {
                // Fallback: when the link resolves to a thought in the current brain, that target
                // and the click coordinates are stored in a field. The link is opened in every
                // case.
                Guid brainId = default, thoughtId = default;
                WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx__x__xxxxxxxxxxxx linkKind = WelreLio.__xx__x__x_x__xxxxxx_x_x._____x_xx__x_xx_xxxxx___.____x_xxxxx__xxx___x__x(link, ref brainId, ref thoughtId);
                Guid? linkedThoughtId = null;
                if (linkKind == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx__x__xxxxxxxxxxxx.Thought) {
                    linkedThoughtId = thoughtId;
                } else if (linkKind == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx__x__xxxxxxxxxxxx.BrainThought && brainId == ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_).___x___xxxx___xx_xx____) {
                    linkedThoughtId = thoughtId;
                }
                // The field is only overwritten when a target was found; otherwise it keeps its
                // previous value.
                if (linkedThoughtId.HasValue) {
                    ___x__xxxxxx____x_xxxx = new _x____xxxxx__xxx____xxx.__x_x_x__x_x_x____xxx_(linkedThoughtId.Value, e._xx_______xxx_x_xxx__xx, e._x_xxxxx_xx__x_x__x__x);
                }
                _xxx_xx____xx_xxx_xxxx_.__xx___x_xxxx_x______x__(link, true);
            }
            e.__xxxxxx_xxx_xx_xxx_x = true;
        }

        /// <summary>
        /// Returns false when either of two global flags is off. Otherwise it returns true only for
        /// the ExternalFile, InternalFile and InternalFolder kinds, so any other kind makes
        /// OnLinkClicked fall back to the dialog.
        /// </summary>
        private bool IsOpenableAttachment(WelreLio.__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx attachment) {
            if (!WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ || !___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xx___________xx_____) {
                return false;
            }
            if (attachment._xx____xxx_xx_xx_xxx_xx != WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.ExternalFile
                && attachment._xx____xxx_xx_xx_xxx_xx != WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.InternalFile
                && attachment._xx____xxx_xx_xx_xxx_xx != WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.InternalFolder) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The cache key is (thoughtId, width), so one thought rendered at two widths keeps two
        /// entries. A render happens when no entry exists or the entry's stored time is earlier
        /// than the notes' modified time. For example, a preview rendered at time T is drawn again
        /// after the notes change at T+5. rendered tells the caller whether this call drew the
        /// image. The path is built from width and thought id, so the same key always writes to the
        /// same file.
        /// </summary>
        public string GetNotesImage(Guid thoughtId, int width, out int height, out bool rendered) {
            string imagePath = ___x__x___xxx__xxxx_____.____x_____xx_x_x_x_._xx_xx_xxx_x__xxx_xx__x(_xx_xx__x_______xxxx_("ãÛÏ§ä", "") + $"{width}" + _xx_xx__x_______xxxx_("r", "") + $"{thoughtId}" + _xx_xx__x_______xxxx_("\u0006_XZ", "\u001D_»ï[\u009A\u0002| .^ÏR"));
            string notes = GetPreviewText(thoughtId, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_.Thought, out DateTime modified);
            Tuple<Guid, int> key = new Tuple<Guid, int>(thoughtId, width);
            if (!_xxxx_xxxxxx_xxx_xxx___x.TryGetValue(key, out Tuple<DateTime, int> cached) || cached.Item1 < modified) {
                // The render reports the image height, which is cached next to the render time.
                _xxx_xxxxx__x____x__xx_x(notes, __x_x_x_xxxx_____x____x_._xx___x____xxx_xx__xx__x(thoughtId), imagePath, width, width, 10, 216, out height, 1.2f, _xxxxx_x_____x__x__());
                // The stored time is the moment of rendering, not the notes' modified time, so
                // later calls compare modifications against that moment.
                cached = new Tuple<DateTime, int>(DateTime.UtcNow, height);
                _xxxx_xxxxxx_xxx_xxx___x[key] = cached;
                rendered = true;
            } else {
                rendered = false;
            }
            // Both branches end here, so height always comes from the cache entry: either the one
            // just written or the one from an earlier call.
            height = cached.Item2;
            return imagePath;
        }

        /// <summary>
        /// The cache is static and shared by every instance, so clearing it makes the next
        /// GetNotesImage call for every thought and width render again.
        /// </summary>
        public static void ClearImageCache() {
            _xxxx_xxxxxx_xxx_xxx___x.Clear();
        }

        /// <summary>
        /// Builds title, URL, tags and notes in that order; each prefix part may be empty. Notes
        /// are cut after the 101st newline: a 150-line note keeps its first 101 lines plus that
        /// newline. The ending is then normalised: one suffix check trims the last character,
        /// another appends a terminator when it is missing.
        /// </summary>
        public string GetPreviewText(Guid thoughtId, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_ entryType, out DateTime modified) {
            string notes = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_)._xx_x_xxx_x_xxx__xxxx(thoughtId, entryType, out _, out modified, false);
            int lineCount = 0;
            // The bound Length - 1 means a newline in the final position never triggers the cut.
            // For empty notes the bound is -1, so the loop does not run.
            for (int i = 0; i < notes.Length - 1; i++) {
                if (notes[i] == '\n') {
                    lineCount++;
                    if (lineCount > 100) {
                        notes = notes.Remove(i + 1);
                        break;
                    }
                }
            }
            string title = "";
            // The title is added only when this flag is set.
            if (_______x___xxx___x_x) {
                title = ____xxxx___xx.__x_xx___x_xx__x_xx_x__(thoughtId, entryType) + _xx_xx__x_______xxxx_("\u0094", "");
            }
            string url = "";
            // The URL is added only when its flag is set and the entry actually has a non-empty
            // value.
            if (____xxxxx_x_xxx__x__xxxx && !string.IsNullOrEmpty(((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_).___xxx___x_x__xx__xxx_x_(thoughtId, entryType))) {
                url = ____xxxx___xx._xxxx____x__xx_xxxx(thoughtId, entryType) + _xx_xx__x_______xxxx_(".", "ªPßIµ;");
            }
            string tags = ____xxxx___xx.__x___xx_xxxxxx__xxxxx(thoughtId, entryType);
            // The separator is added only to non-empty tags, so a thought without tags adds
            // nothing.
            if (tags.Length > 0) {
                tags += _xx_xx__x_______xxxx_("7", "");
            }
            if (notes.EndsWith(_xx_xx__x_______xxxx_("CZ", "ðÄHK\u0093\u008C`¥cÖ¼u"))) {
                notes = notes.Remove(notes.Length - 1);
            } else if (!notes.EndsWith(_xx_xx__x_______xxxx_("þ", "Aù\u0091(\u0005"))) {
                notes += _xx_xx__x_______xxxx_("\t", "¿ïbð/4");
            }
            return title + url + tags + notes;
        }

        /// <summary>
        /// Stores the index in a field and refreshes ClickedElement and SpecialLink, then chooses a
        /// menu. When the check on the stored index returns false, a selection menu is chosen from
        /// the current selection bounds. Otherwise the choice depends on the kind of SpecialLink,
        /// or a plain-text menu is shown when there is none.
        /// </summary>
        public void OnRightClick(float x, float y, Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx index) {
            __x_x_x__x_x_x__x_x__xx = index;
            ClickedElement = __xx__xxxxx_x__xx___xxx_.____x_____x___x_xxxx_xxx(index);
            SpecialLink = null;
            // Only the URL output of this query is used; the other outputs are discarded.
            __xx__xxxxx_x__xx___xxx_.__x____xxx_xxx__x_x_____(index, out string _, out string url, out Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx _, out Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx _, out bool _);
            if (url != null && url.StartsWith(WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x__x__x__x_x_x__xxx._xxx_____xx_x____xxx____)) {
                _x______x_______x_xxx_x_.__xx_x__x__x_x_x_x_xx_x_ = null;
                SpecialLink = new WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x__x__x__x_x_x__xxx(url) {
                    __x_xx___x______x____xx = index
                };
            }
            if (!_x_x______xx_x_xxx__xxx.__xx_xxxx_xx_x_xx______x(__x_x_x__x_x_x__x_x__xx, __x_x_x__x_x_x__x_x__xx, false, false)) {
                _x_x______xx_x_xxx__xxx.___x__xx_x___x_xxxxx____(_x_x_xxxx__xx_____xx____, false, out Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx selectionStart, out Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx _);
                _x_x______xx_x_xxx__xxx.___x__xx_x___x_xxxxx____(_x______x_x_xxx_xx_x_x, false, out Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx _, out Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx selectionEnd);
                List<Xwt.MenuItem> menuItems = __x_x____xx_x_x_____x.____x_x_xxxxxxx__xx__x__(index, __xx__xxxxx_x__xx___xxx_);
                // Both bounds are inclusive, so a click exactly at selectionEnd counts as inside
                // the selection.
                if (__x_x_x__x_x_x__x_x__xx >= selectionStart && __x_x_x__x_x_x__x_x__xx <= selectionEnd) {
                    ___xx_xxx_xx___xx___x_xx(_x____xxxxx__xxx____xxx._xx_x___x_xx__xx____x__x.___xxxx_x__x__x_x_x__xx_, x, y, menuItems);
                    return;
                }
                ___xx_xxx_xx___xx___x_xx(_x____xxxxx__xxx____xxx._xx_x___x_xx__xx____x__x.__xxx____xx________xx___, x, y, menuItems);
                return;
            }
            if (SpecialLink is not null) {
                if (SpecialLink._x_x__xx_xxx__x__x_x__ == WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x_xxx_x__x__x_xx_xx_.Attachment) {
                    // Attachment links call this method with null and false and return without
                    // opening a context menu.
                    __x_x____xx_x_x_____x.__xx_x_x_____x_xx__x__x_(null, false);
                    return;
                }
                if (SpecialLink._x_x__xx_xxx__x__x_x__ == WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x_xxx_x__x__x_xx_xx_.CalendarEvent) {
                    // The calendar event id is copied onto the target before the menu opens.
                    _xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_._xxx_x___xx_x_____xxx.__x_xxx_xxx____x__.__xxxx__xxxxxxx____x____ = SpecialLink._x_xxxx___x_x_x__x___x;
                    ___xx_xxx_xx___xx___x_xx(_x____xxxxx__xxx____xxx._xx_x___x_xx__xx____x__x.____xx_xxxxxx_x___, x, y, null);
                    return;
                }
                if (SpecialLink._x_x__xx_xxx__x__x_x__ == WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x_xxx_x__x__x_xx_xx_.Command) {
                    ___xx_xxx_xx___xx___x_xx(_x____xxxxx__xxx____xxx._xx_x___x_xx__xx____x__x.__xxxxxxxxxxx_xx___xxxx, x, y, null);
                    return;
                }
            } else {
                // Reached only when no special link was parsed at the clicked index.
                ___xx_xxx_xx___xx___x_xx(_x____xxxxx__xxx____xxx._xx_x___x_xx__xx____x__x._____x____x_x_xxxx____xx, x, y, null);
            }
        }

        /// <summary>
        /// Only elements of one specific type are remembered and get a menu; other elements are
        /// ignored.
        /// </summary>
        public void OnElementRightClick(float x, float y, Ixlerio._xxxx_x___xxx_x__x_xx_xx._xxx__x___x_x_x___xxx element) {
            if (element is Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx_x_xx______xx__xx_) {
                _x_x_xxx_x_xx___x_x_xxxx = element;
                ___xx_xxx_xx___xx___x_xx(_x____xxxxx__xxx____xxx._xx_x___x_xx__xx____x__x._xxxxx_x___xxx_xxxxx_x_x, x, y, null);
            }
        }

        /// <summary>
        /// Flips a static flag; the coordinates and element are not used.
        /// </summary>
        public void OnElementToggleClick(float x, float y, Ixlerio._xxxx_x___xxx_x__x_xx_xx._xxx__x___x_x_x___xxx element) {
            ___x__x___x_x_xx___xxxx.____xx____xx_xxxxxxx____ = !___x__x___x_x_xx___xxxx.____xx____xx_xxxxxxx____;
        }

        private void InsertBelleRen(WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x__x__x__x_x_x__xxx specialLink) {
            Guid linkedThoughtId = Guid.Parse(specialLink.__x_____xxx__x___x_xxx[0]);
            Guid notesThoughtId = Guid.Parse(specialLink.__x_____xxx__x___x_xxx[1]);
            int lineIndex = int.Parse(specialLink.__x_____xxx__x___x_xxx[2]);
            int start = int.Parse(specialLink.__x_____xxx__x___x_xxx[3]);
            int length = int.Parse(specialLink.__x_____xxx__x___x_xxx[4]);
            DateTime expectedModified = new DateTime(long.Parse(specialLink.__x_____xxx__x___x_xxx[5]));
            string notes = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_)._xx_x_xxx_x_xxx__xxxx(notesThoughtId, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_.Thought, out _, out DateTime modified, false);
            // The edit only goes ahead when the notes' modified time exactly equals the time
            // recorded in the link. Any change since the link was made logs the mismatch, shows a
            // message and returns without writing.
            if (expectedModified != modified) {
                __x_x_x_x_x__x__x___x__x.__xx_xx_xxxxxx_x_____xxx(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx__x_______xxxx_("", "a¦ÑÞg~³\u008EÊ") + $"{notesThoughtId}" + _xx_xx__x_______xxxx_("ê¦½\u00AD\u0083Í\u0099\u0094gcwqzB\rGR,*5w3\0\u0002\u0007\u0013îæü¶éÁÓÆ\u0099·¦½õ¿\u0082\u0086\u0092\u008Dlfzpx\r", "«·\u0083ã¥¿¦"), Array.Empty<object>()), 1128);
                string title = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx__x_______xxxx_("", "/Ã\u0099bÍ_*}³R\u0007"), 0, false);
                string message = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx__x_______xxxx_("", "ûx\u00A0áÐÒ*"), 1, false);
                ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(title, message);
                return;
            }
            // The text is split on '\n' and later joined with the separator given below.
            string[] lines = notes.Split('\n');
            WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ thought = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_)._x__xxx_x_x__x_xxxx_xx_(linkedThoughtId).Thought;
            string belleRen = _xx__xx_xx___xx_x_____x_(thought);
            string line = lines[lineIndex];
            // start and length must fit inside the chosen line, or Substring throws
            // ArgumentOutOfRangeException.
            string selectedText = line.Substring(start, length);
            string linkedText = _xx_xx__x_______xxxx_("ª", "æÌÎo\u009BÙÏ|þ<") + selectedText + _xx_xx__x_______xxxx_("\u0094ø", "áûX\u0093ë") + belleRen + _xx_xx__x_______xxxx_("Å", "");
            // The line is rebuilt as the text before the selection, the wrapped replacement, and
            // the text after it, so characters outside the selection are unchanged.
            string before = line.Remove(start);
            string after = line.Substring(start + length);
            line = before + linkedText + after;
            lines[lineIndex] = line;
            notes = string.Join(_xx_xx__x_______xxxx_("\u0002", "%²BíW¼^å"), lines);
            ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_)._xxxxx__x_x_x_xxxxx__xx_(notesThoughtId, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_.Thought, notes, false, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx__x__xxxxx___xx__x_.UserEdit);
            // Runs after the notes are saved, passing two fields and false.
            ___x__xxxx_xx_x_xxx_xxxx(__xx____xx_xxx_xxxx__x_x, _xx_x___x________xxxxxx_, false);
        }

        /// <summary>
        /// Opens the attachment when the flag is set or the current attachment is an InternalFile;
        /// otherwise activation does nothing.
        /// </summary>
        private void OnAttachmentActivated(object sender, Ixlerio._xxxx_x___xxx_x__x_xx_xx.____xxx______xxx_x_x_x__ e) {
            if (_xxxxxx_x___xxxxx_x_xxxx || ___x_x_xx_____x___xx__x._xx____xxx_xx_xx_xxx_xx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.InternalFile) {
                ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_).___x_x__x___xxxx_x_x_xx_(e.__x__x_xx_xxxx_x_x_x__x, __xx____xx_xxx_xxxx__x_x, _xx_x___x________xxxxxx_);
            }
        }
    }
}
