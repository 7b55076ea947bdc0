/*
 * Handles link clicks and context-menu requests for a note editor, turns a word into a wiki-word
 * link, and builds preview text for notes with a cached height. A click is sorted by the form of
 * its link string, then sent to a popup, a command, the month view, a selection or a link opener.
 * Both the click path and the context path parse any address under the pointer into the public
 * address property, which later popups read. Preview heights live in a static cache keyed by
 * thought id and index, shared by all instances until the static reset empties it.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using Ixlerio._xx__xxxx_xxxxx_xxx_____;
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using WelreLio._xx_x__x__x_x__x_x_xx;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___.__xxx____xx_x_____xx___;
using WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__;
using Xwt;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public partial class _______x__xx_x_xx______x : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Checks the clicked string in a fixed order: the address prefix, a leading '°', the
        /// event's flag, a recognised string when the setting allows it, and otherwise a parsed
        /// note link. Only the first matching branch runs, and each one that returns normally ends
        /// by marking the event handled.
        /// </summary>
        private void _xxxxx_x_xx__x_x_x_xx___(object sender, _xx_x__xxxxx__x__xx_xx e)
        {
            if (e._x_x_x__xxxx_xx___xxx.StartsWith(__xx__xx__x_xxxx___xx__x.____x__xx_____x_x_xx_x_x))
            {
                _____x__x_x___xxxxxxxx.___x_x_xxxxxxxxxx_x___x = null;
                // The parsed address is kept in the public property so popups opened below can
                // read it, and it carries the click state copied from the event.
                ____xx_xx_x____x__x_ = new __xx__xx__x_xxxx___xx__x(e._x_x_x__xxxx_xx___xxx)
                {
                    _xx____xxxx_xxxx__x_xx = e.___xx__x__x___x___xxx__
                };
                switch (____xx_xx_x____x__x_._x__x_xxxx_xxxxx__x_x_x)
                {
                    case _x_x___xx_xx_____xxxx_.WikiWord:
                        _xx_x_x_____x_x__xx_xx(_x___xxxxx_____x___x_x_._______xxxx___x_______x, e.__x_x_x__xx_x____xxx_x_x, e._xxx____xx____xxx__xx_x, null);
                        break;
                    case _x_x___xx_xx_____xxxx_.Guid:
                        {
                            // The setting is checked first. When it is off, the item is still sent
                            // to the first handler if its count is 0 and the helper below returns
                            // false. For example, a count of 0 with the helper returning false
                            // makes openInPlus true.
                            bool openInPlus = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x_xx__xx____x_x_x_xx_x;
                            if (!openInPlus)
                            {
                                // The Guid is read with .Value, which throws if the address holds
                                // no Guid, so this case needs one.
                                __xx___xxxx__xx__xxxxxx item = ((_xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._x_xxx_xxx_x___x_xx__x_(____xx_xx_x____x__x_._xxx_x_xxxxxx__xxx_.Value);
                                _____xx_xx__x_x_xx__x__ wordInfo = _xx__xx_x_x_____x__xx_x._xx_x_x_xx_xxxxxxxx__xx_(item);
                                if (_____x__x_x___xxxxxxxx._xx_xxx_x_xxxxxx__xxx___(wordInfo, _____x__x_x___xxxxxxxx.___xx__x_xxx_xx____xx_xx) == 0 && !__xx___xxx__xx_x__x_xx_x(wordInfo))
                                {
                                    openInPlus = true;
                                }
                            }
                            if (openInPlus)
                            {
                                // Both branches send the same command argument and differ only in
                                // the handler type they resolve.
                                ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<__x_xxxxxx___xxxx_xx_>()._x_xx_x_xxx__xxx__xxxx_x(new __xx____x__xx___x______x(__xxx_xxxx_x__xx_xx_xx_.___xx___xxxx_xx_x____xx));
                            }
                            else
                            {
                                ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<_x__xx__xx_x___xx_x___xx>()._x_xx_x_xxx__xxx__xxxx_x(new __xx____x__xx___x______x(__xxx_xxxx_x__xx_xx_xx_.___xx___xxxx_xx_x____xx));
                            }
                        }
                        break;
                    case _x_x___xx_xx_____xxxx_.Thought:
                        // .Value throws when the address holds no thought id, and the lookup
                        // result is used without a null check.
                        ____x_xxx__x_xx_x___x__ calendarEvent = ((_xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._x__x_xx_x_x_xxxx__x__x(____xx_xx_x____x__x_.__xxx_x___x__xxxxx_xx.Value).CalendarEvent;
                        __xxx_xxxx_x_x__x__x_x_x monthView = ___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__;
                        // With no month view open, nothing is shown, yet the click is still marked
                        // handled below.
                        if (monthView == null)
                        {
                            break;
                        }
                        monthView._x_xx_xxxxx__xxxx______(calendarEvent);
                        break;
                    default:
                        // Any other address type throws before the handled flag is set.
                        throw new Exception($"Unrecognized AddressType URI received!:{____xx_xx_x____x__x_._x__x_xxxx_xxxxx__x_x_x}");
                }
            }
            else if (e._x_x_x__xxxx_xx___xxx.StartsWith("°"))
            {
                // The leading '°' is dropped and only the rest is passed on.
                _x___x____xxx__x_x__x.__xx__x_x_xxxx___x_____(e._x_x_x__xxxx_xx___xxx.Substring(1));
            }
            else if (e._______x_______x_xxx_xx)
            {
                Guid noteId = default;
                Guid selectedGuid = default;
                // The parser returns the link kind and fills both ids through ref.
                switch (_x_xx_x_xx_x_x_xx_xxx_x_.___xx__xx____xxx_x__xxxx(e._x_x_x__xxxx_xx___xxx, ref noteId, ref selectedGuid))
                {
                    case ___xxxx________xxx_____x.IsSelectedThought:
                        // A thought selection applies only when the link names the note that is
                        // open now. Otherwise this case does nothing.
                        if (noteId == ((_xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x).__xx_xx_xxxxx___xx_xxx__)
                        {
                            ((_xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x).___x__x_x__x_x_x_x__x_._xxxx___x_xxxx___xxxx__x(new List<Guid> { selectedGuid }, true);
                        }
                        break;
                    case ___xxxx________xxx_____x.IsSelectedEvent:
                        ((_xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x).___x__x_x__x_x_x_x__x_._xxxx___x_xxxx___xxxx__x(new List<Guid> { selectedGuid }, true);
                        break;
                    default:
                        // Kinds other than the two selections are opened as ordinary links.
                        _xx__x_x__xx_x_____x_x_.___x__x_____xx__xxxxx_xx(e._x_x_x__xxxx_xx___xxx, true);
                        break;
                }
            }
            else if (__xxxxxxx_xxxx_xxxx_xxx._xxx__xx_x_x__xxxx_x_x_(e._x_x_x__xxxx_xx___xxx) && ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._x_xx_x_____xx____x_xxx && _____x__x_x___xxxxxxxx != null && !__xx_xx_x_xxx________._x_xxx_____x__x_xx_xx_x(e._x_x_x__xxxx_xx___xxx))
            {
                _____x__x_x___xxxxxxxx._xx_xx__xx_x_x_xxxx(e._x_x_x__xxxx_xx___xxx);
            }
            else
            {
                Guid noteId = default;
                Guid index = default;
                // Uses the same parse as the flagged branch, but here the id to select is only
                // remembered with the click coordinates, and the link is opened in every case.
                ___xxxx________xxx_____x type = _x_xx_x_xx_x_x_xx_xxx_x_.___xx__xx____xxx_x__xxxx(e._x_x_x__xxxx_xx___xxx, ref noteId, ref index);
                Guid? serviceId = null;
                if (type == ___xxxx________xxx_____x.IsSelectedEvent)
                {
                    serviceId = index;
                }
                else if (type == ___xxxx________xxx_____x.IsSelectedThought && noteId == ((_xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x).__xx_xx_xxxxx___xx_xxx__)
                {
                    serviceId = index;
                }
                if (serviceId.HasValue)
                {
                    __x__x___x_x_xx_xx_x__xx = new ____xx_x_x_xx_x__x__x(serviceId.Value, e.__x_x_x__xx_x____xxx_x_x, e._xxx____xx____xxx__xx_x);
                }
                _xx__x_x__xx_x_____x_x_.___x__x_____xx__xxxxx_xx(e._x_x_x__xxxx_xx___xxx, true);
            }
            // Runs after every branch that does not throw, including the early break when no month
            // view exists.
            e._xxx_x__x______xx_xx_x_ = true;
        }
        /// <summary>
        /// Returns true only when both flags are on and the word type is Thought, WikiWord or
        /// JungleHyperLink. Any other type, or either flag off, gives false.
        /// </summary>
        private bool __xx___xxx__xx_x__x_xx_x(_____xx_xx__x_x_xx__x__ wordType)
        {
            if (!ClientInfo._x___x__x_x___xx__x_x___ || !___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xx_x__xxx_x_xx__x_xx_x)
            {
                return false;
            }
            if (wordType._x_x_xxxx_xx_xx__x_x_xxx != __x___x__xx_x_xx_xx_xxxx.Thought && wordType._x_x_xxxx_xx_xx__x_x_xxx != __x___x__xx_x_xx_xx_xxxx.WikiWord && wordType._x_x_xxxx_xx_xx__x_x_xxx != __x___x__xx_x_xx_xx_xxxx.JungleHyperLink)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the label text and reports the height from the static cache, rendering again
        /// only when needed. Example: the first call for (id, 3) renders, stores (UtcNow, h) and
        /// reports isRefreshed true. Later calls reuse h with isRefreshed false until the note's
        /// modification time passes the stored time.
        /// </summary>
        public string __x___xx__x__x____x__x__(Guid thoughtId, int index, out int height, out bool isRefreshed)
        {
            string text = ___xx__x_x__x_______x.___x__x_x_x__x__x_x_xx_x.__xxxx___xx___xxxx___(______xx_x__x_xx_xxx__x("\u0080º¨\u0086Ç", "kOEÎ\u001F") + index + "@" + thoughtId + ______xx_x__x_xx_xxx__x("Tñæè", "ZÐÞpÇùà"));
            var itemIndex = index;
            var noteText = _xx__xxxx___xx___x_x____(thoughtId, __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.ForceEvaluationInterval, out var lastModificationAt);
            Tuple<Guid, int> key = new Tuple<Guid, int>(thoughtId, index);
            // Renders again when there is no entry yet or when the note changed after the entry's
            // timestamp.
            if (!_xxx___x_x_x______xxxxx.TryGetValue(key, out var value) || value.Item1 < lastModificationAt)
            {
                // The height comes out of the renderer's out parameter and is stored together with
                // the current UTC time.
                _x_x_xx___x_x_x__xxxx_x_(noteText, _xx__xx_x_x_____x__xx_x._xx__xx_xxxxx__x__xxx(thoughtId), text, index, itemIndex, 10, 216, out height, 1.2f, _x__x______x_xx__xx_xxxx());
                value = new Tuple<DateTime, int>(DateTime.UtcNow, height);
                _xxx___x_x_x______xxxxx[key] = value;
                isRefreshed = true;
            }
            else
            {
                isRefreshed = false;
            }
            // Both branches take the height from the cache entry, so after a render this is the
            // number just stored.
            height = value.Item2;
            return text;
        }
        /// <summary>
        /// Empties the static cache, so every instance renders again on its next request.
        /// </summary>
        public static void __x_xx_x_x___x__xx_xxxx()
        {
            _xxx___x_x_x______xxxxx.Clear();
        }
        /// <summary>
        /// Builds preview text from optional parts followed by the note text, each part ending in a
        /// marker, and caps the body at 101 lines.
        /// </summary>
        public string _xx__xxxx___xx___x_x____(Guid thoughtId, __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x interval, out DateTime lastModificationAt)
        {
            string text = ((_xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x).____x____x_x_____x_x_xx_(thoughtId, interval, out string _, out lastModificationAt, false);
            int num = 0;
            // Counts newlines before the last character. At the 101st it cuts just after that
            // newline. Example: 150 lines keep the first 101, each ending in '\n'.
            for (int i = 0; i < text.Length - 1; i++)
            {
                if (text[i] == '\n')
                {
                    num++;
                    if (num > 100)
                    {
                        text = text.Remove(i + 1);
                        break;
                    }
                }
            }
            string text2 = "";
            // This part is added only when its flag is set, and it ends in '¶'.
            if (__x___xxxx__xxx___x_x__x)
            {
                text2 = ___xxx_xx_xx__________._x__xxx__xx___xx___xx_x(thoughtId, interval) + "¶";
            }
            string text3 = "";
            // This part needs both its flag and a non-empty source string for the thought.
            if (_xxx_x____xxx_x__xxxxx_ && !string.IsNullOrEmpty(((_xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._xx___xxx_xxxxxxx_x_x_(thoughtId, interval)))
            {
                text3 = ___xxx_xx_xx__________._xx___x__________xxx__x_(thoughtId, interval) + "¶";
            }
            string text4 = ___xxx_xx_xx__________._x____xx_x_x_x_____x__xx(thoughtId, interval);
            // '?' is appended only to a non-empty part, so an empty one adds nothing.
            if (text4.Length > 0)
            {
                text4 += "?";
            }
            // A trailing '¶' is removed. Text ending in neither '¶' nor '\n', including empty
            // text, gets '¬'. Cut text ends in '\n' and so stays as it is.
            if (text.EndsWith("¶"))
            {
                text = text.Remove(text.Length - 1);
            }
            else if (!text.EndsWith("\n"))
            {
                text += "¬";
            }
            // The parts are joined in a fixed order, ahead of the body.
            return text2 + text3 + text4 + text;
        }
        public _x__xx___x__x_x___xxx_xx _x__xxxx_x_x_xx_xx____x { get; private set; }
        public __xx__xx__x_xxxx___xx__x ____xx_xx_x____x__x_ { get; set; }
        /// <summary>
        /// Handles a context request at (x, y). It stores the state, clears and re-parses the
        /// address under it, then opens a popup for either a block selection or the address.
        /// </summary>
        public void _xxxx_x_____x___x_xx_x(float x, float y, ____xxx_xx__x_x__xxx____ newState)
        {
            _xx_x___xx__xx_x__x_x_xx = newState;
            _x__xxxx_x_x_xx_xx____x = _x___x____xxx__x_x__x.___x_x__x__x_x__xxxx__xx(newState);
            ____xx_xx_x____x__x_ = null;
            // Only word is used from these outputs. stateSelectEndOverride is overwritten below.
            _x___x____xxx__x_x__x.___x__xxx__xx__x_xxxxx(newState, out string wordStart, out string word, out ____xxx_xx__x_x__xxx____ stateSelectStartOverride, out ____xxx_xx__x_x__xxx____ stateSelectEndOverride, out bool isSwitchedBetweenBreadcrumbsAndNotes);
            if (word != null && word.StartsWith(__xx__xx__x_xxxx___xx__x.____x__xx_____x_x_xx_x_x))
            {
                _____x__x_x___xxxxxxxx.___x_x_xxxxxxxxxx_x___x = null;
                ____xx_xx_x____x__x_ = new __xx__xx__x_xxxx___xx__x(word)
                {
                    _xx____xxxx_xxxx__x_xx = newState
                };
            }
            // The check receives the click state as both ends. When it returns false, the
            // block-menu path runs and returns.
            if (!___x_xxxxxx_x__x_x_x__x_._x__xx_xxxxxx_x___x_xxx(_xx_x___xx__xx_x__x_x_xx, _xx_x___xx__xx_x__x_x_xx, false, false))
            {
                // The start comes from the block range of the first field and the end from that of
                // the second. stateSelectEndOverride only catches the unused outputs.
                ___x_xxxxxx_x__x_x_x__x_.GetBlockRange(_x__xxx__x_xx_x_x__x__xx, false, out ____xxx_xx__x_x__xxx____ selectionStart, out stateSelectEndOverride);
                ___x_xxxxxx_x__x_x_x__x_.GetBlockRange(_x_xxx_xx__x___x___xx_x, false, out stateSelectEndOverride, out ____xxx_xx__x_x__xxx____ selectionEnd);
                List<MenuItem> menuItems = ___x_x__x_x_xxxx___x_xx_.____x__xxx_x_x_xxxxxxx__(newState, _x___x____xxx__x_x__x);
                // A click inside the block range, ends included, gets one popup kind, and any
                // other position gets the other. Both use the same menu items.
                if (_xx_x___xx__xx_x__x_x_xx >= selectionStart && _xx_x___xx__xx_x__x_x_xx <= selectionEnd)
                {
                    _xx_x_x_____x_x__xx_xx(_x___xxxxx_____x___x_x_.__xx____x___xx__xxx_x, x, y, menuItems);
                    return;
                }
                _xx_x_x_____x_x__xx_xx(_x___xxxxx_____x___x_x_.__xxx__xxx__x_xxx_xx__, x, y, menuItems);
                return;
            }
            if (____xx_xx_x____x__x_ != null)
            {
                switch (____xx_xx_x____x__x_._x__x_xxxx_xxxxx__x_x_x)
                {
                    case _x_x___xx_xx_____xxxx_.Guid:
                        // A Guid address opens no popup here. It only calls this method with null
                        // and false.
                        ___x_x__x_x_xxxx___x_xx_._x_xxxxxx_xxx_x___x__x__(null, false);
                        break;
                    case _x_x___xx_xx_____xxxx_.Thought:
                        // The address's thought id is handed to the open month view before the
                        // popup opens. There is no null check on the view here.
                        ___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__.__xx_____xx____x_x__xx__._x__xxx____x_x___xx_xxx.___xxxx__x_x_xx__x_x_x_x = ____xx_xx_x____x__x_.__xxx_x___x__xxxxx_xx;
                        _xx_x_x_____x_x__xx_xx(_x___xxxxx_____x___x_x_._x_xxx___x__x_xxxxxxxx_x, x, y, null);
                        break;
                    case _x_x___xx_xx_____xxxx_.WikiWord:
                        _xx_x_x_____x_x__xx_xx(_x___xxxxx_____x___x_x_._______xxxx___x_______x, x, y, null);
                        break;
                }
            }
            else
            {
                // With no address under the pointer, the default popup is shown.
                _xx_x_x_____x_x__xx_xx(_x___xxxxx_____x___x_x_.__xx__x__x_x_xxxxxxx_xxx, x, y, null);
            }
        }
        public void ____xxx___x_xx____xx_xx_(float x, float y, __xxx__xx_xxxx___xx____x item)
        {
            // Only items of this type are stored and get a popup. Any other type is ignored.
            if (item is _x___x_xx_xxxx____xx_xx_)
            {
                _x__x_x_xx__xxxxxx____x_ = item;
                _xx_x_x_____x_x__xx_xx(_x___xxxxx_____x___x_x_.__xx___x___xx__x_xxxxx_x, x, y, null);
            }
        }
        public void ______x___xx_xxxx___x(float x, float y, __xxx__xx_xxxx___xx____x item)
        {
            // Each call flips the shared flag. The position and the item are not used.
            ___x_x_____xx____x__xx_._xxx_x__x_x__x____x___xx = !___x_x_____xx____x__xx_._xxx_x__x_x__x____x___xx;
        }
        /// <summary>
        /// Replaces one word in a thought's text with a wiki-word link. The address segments must
        /// be, in order: note id, thought id, paragraph index, word start, word length and ticks. A
        /// parse or index failure throws.
        /// </summary>
        private void ___xx_xx_x_x______x_x__x(__xx__xx__x_xxxx___xx__x uri)
        {
            Guid noteId = Guid.Parse(uri.___x_xx_x___x_x_xxxx[0]);
            Guid thoughtId = Guid.Parse(uri.___x_xx_x___x_x_xxxx[1]);
            int paragraphIndex = int.Parse(uri.___x_xx_x___x_x_xxxx[2]);
            int wordStart = int.Parse(uri.___x_xx_x___x_x_xxxx[3]);
            int wordLen = int.Parse(uri.___x_xx_x___x_x_xxxx[4]);
            // Holds the modification time that the text had when the address was made, and is
            // compared with the current time.
            DateTime lastModificationAt = new DateTime(long.Parse(uri.___x_xx_x___x_x_xxxx[5]));
            string wikiWordNoteText = ((_xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x).____x____x_x_____x_x_xx_(thoughtId, __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.ForceEvaluationInterval, out string _, out DateTime lastTextModificationTime, false);
            // If the text changed since then, the offsets may no longer match. In that case a
            // message is shown, the two replacement texts are handed on, and nothing is saved.
            if (lastModificationAt != lastTextModificationTime)
            {
                _x_xxx_x_xx_xxxx_x_x__x.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(______xx_x__x_xx_xxx__x("zT6,#w8\n\u001ES", "") + thoughtId + ______xx_x__x_xx_xxx__x("/axVN\u0012T/#'35\u0006\u000EQ\u000B\u0016èîñ»ÏÌÞÃ×ª¢\u00A0ú\u0095\u008D\u0097\u0082Ýrm`:BICUH(*&<\u0004I", "Z\u0083\u0007*8U©þ!"), Array.Empty<object>()), 1119);
                string thoughtReplaceLambda = __x____x____x___xxx__x_x.GetText(______xx_x__x_xx_xxx__x("\u0085½\u00AD\u0085\u0094«\u0091\u0095pd`7cF@[S7\u0006864+\u0008\u001A\u000FëæþÙñÑÉþÕ¥¡©¿¸\u0080", "Ó@{<Ø¡\u00AD\u0089ê"), 0, false);
                string eventReplaceLambda = __x____x____x___xxx__x_x.GetText(______xx_x__x_xx_xxx__x("ÕÍÝÕÄû¡¥§µ\u0093Æ¬\u0097\u0093kcgVHFD{X*?;6\u000E)\u0001\u0001\u0019ÎåõñùÏÈÐ", ""), 1, false);
                ___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__xxx_xx_xx_xxxxxxx___xx(thoughtReplaceLambda, eventReplaceLambda);
                return;
            }
            string[] lines = wikiWordNoteText.Split('\n');
            _xxxx_____xx____xxx thought = ((_xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._xx_xxxx_xx__x__x_xx_xx_(noteId).Thought;
            // Gets the id string written into the link from the note's thought.
            string thoughtIdAtMenu = _x___x_x_x___x____x_xx_(thought);
            string oldLine = lines[paragraphIndex];
            string word = oldLine.Substring(wordStart, wordLen);
            // Example: in "see foo here", with start 4 and length 3, the line becomes "see
            // [[§foo§ID]] here".
            string wikiWordLink = "[[§" + word + "§" + thoughtIdAtMenu + "]]";
            string newLine = oldLine.Remove(wordStart);
            string oldHalfline2 = oldLine.Substring(wordStart + wordLen);
            oldLine = newLine + wikiWordLink + oldHalfline2;
            lines[paragraphIndex] = oldLine;
            // Lines are joined again with '\n', so only the target paragraph changes before the
            // text is saved as a section.
            wikiWordNoteText = string.Join("\n", lines);
            ((_xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._xx_x_xx_x__x__x_____x_(thoughtId, __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.ForceEvaluationInterval, wikiWordNoteText, false, ____x____xx_xxxxxx____.Section);
            // Runs only after a save, using the two fields that the event handler below also
            // forwards.
            __x_xx__x_xx_x_xxx_xx_xx(_x___x_xxxx____xxxx__x__, _x__xxx___xxxxxxxx_xxx, false);
        }
        private void _x__xx__x_x_xxxxxx_____(object sender, _x______x____xxxxx__xx e)
        {
            // Forwards the event value only when the flag is set or the current word type is
            // WikiWord.
            if (___x_xxxxx______x__x___ || _x_xxxxxx_x______x_x._x_x_xxxx_xx_xx__x_x_xxx == __x___x__xx_x_xx_xx_xxxx.WikiWord)
            {
                ((_xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x).__x_xxxxxxxx__xxx__x__xx(e.___x__x___xx__x____xxx_x, _x___x_xxxx____xxxx__x__, _x__xxx___xxxxxxxx_xxx);
            }
        }
    }
}
