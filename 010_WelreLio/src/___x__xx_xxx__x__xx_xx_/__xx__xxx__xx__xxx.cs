/*
 * Saves and restores a view state as JSON in a file whose path comes from ___x_xxxxxx__x_x_____xx_
 * for the id _x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, and offers lookups of thoughts,
 * links and their text. _xx__x______xxxxxx__x__ copies the focused item, active thought and past
 * thought ids from _xxxxxx_xxx_xxxxxx_x__xx and _x____xx_xxxxx___x__x_ into a data object and
 * writes it. _x__x__x______xx_____x reads that file and hands the result to
 * __xxxxx_________x_x____x. That method rebuilds the past-id list, the active thought and the
 * focus, and falls back to defaults when parts of the saved state no longer resolve. Most
 * remaining methods forward to _xxxx__x________xx___ with that same id, or resolve an item id to a
 * thought or link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    public abstract partial class __xx__xxx__xx__xxx
    {
        public void _x__x__x______xx_____x()
        {
            // This is the same path the save method writes to, so a state saved there is what is
            // read back here.
            var as_path = ___x_xxxxxx__x_x_____xx_._xx_x_____x_xx_xxxx__(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____);
            // Stays null when the file is missing or cannot be read or parsed, and a null state
            // makes the restore method build everything from defaults.
            _x___x__xx_x_xxx_xxxxx_._xxx__x___xx_x__x__xxx savedState = null;
            // The raw file text is kept so the restore-failure log below can include it.
            string as_str = null;
            if (global::System.IO.File.Exists(as_path))
            {
                try
                {
                    as_str = global::System.IO.File.ReadAllText(as_path);
                    savedState = Newtonsoft.Json.JsonConvert.DeserializeObject<_x___x__xx_x_xxx_xxxxx_._xxx__x___xx_x__x__xxx>(as_str);
                }
                catch (System.Exception exc)
                {
                    // Read and parse errors are only logged, with the path and the exception text.
                    // Execution continues, and restore runs with a null state.
                    _xx_xx___x__x_xx_xxx_xxx.__xxxx_x_xxxxxxx__x_x_x_(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(string.Concat(_xxx___xx_xxxx__xxxx___("L^ZJG_\r=0\u0000Î\u00A0Úÿ°Âµ´ßæ¯¿¿!\u008F\u008C\u009D\u0093g", "Ï\u00AD¼¯Ð´±ô"), as_path, _xxx___xx_xxxx__xxxx___("í", "1[±\u008FûÓá"), $"{exc}")));
                }
            }
            try
            {
                // Restore is attempted even when no file existed, because a null state selects the
                // default path inside __xxxxx_________x_x____x.
                __xxxxx_________x_x____x(savedState);
            }
            catch (System.Exception exc)
            {
                // The log includes both the exception and the raw JSON text, which is null if the
                // file was never read.
                _xx_xx___x__x_xx_xxx_xxx.________x_xxx___x__xxxxx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(string.Concat(_xxx___xx_xxxx__xxxx___("ÄðìóíÐÂÝ×à¤¯\u00A0»\u008B\u009EÑ\u0091n'OelOSaTZ>\u001E :\u0016\u000CJW", "Ñè÷Øð×\" m\u008D"), $"{exc}", _xxx___xx_xxxx__xxxx___("\u0081áüÒÎÏÙÕ¹¯µ\u0088³\u0083\u0095§\u008Fb~t\"?", "\u0012:Òl^M"), as_str)));
                // A saved state that breaks restore is dropped, and restore is retried once with
                // null so the defaults can still load.
                if (savedState != null)
                {
                    _xx_xx___x__x_xx_xxx_xxx.__xxx_xxx_x_xxxxx_xx__xx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xxx___xx_xxxx__xxxx___("ÖîæëÙÎÀÒ\u009C´£¥°ÿ\u0096\u0081\u0091\u0083P~plz\u0006LG\u001B,<<;", "\u0004>cÞ¤×7")));
                    __xxxxx_________x_x____x(null);
                }
                else
                {
                    _xx_xx___x__x_xx_xxx_xxx.__xxx_xxx_x_xxxxx_xx__xx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xxx___xx_xxxx__xxxx___("ÞÖÝØÂ\u0092¥µ¯\u008D\u0091\u008D\u0087\u009F\"}xe{R\u000CVB\"-?\"4\u000B\u0005R\u000EéóæµìÏÏÉëË§¹±û\u008C\u009C\u009C\u009BÒ&y|iM^YYY", "\u0080\u008B³ß8µ")));
                    // When restore already failed without any saved state there is no further
                    // fallback, so the original exception propagates.
                    throw;
                }
            }
        }

        public void _xx__x______xxxxxx__x__()
        {
            // Nothing is written when the holder or its focused item is missing, so any earlier
            // file stays as it was.
            if (_xxxxxx_xxx_xxxxxx_x__xx == null || _xxxxxx_xxx_xxxxxx_x__xx.____xxx__xxxxx_x______x_ == null)
            {
                return;
            }

            var as_path = ___x_xxxxxx__x_x_____xx_._xx_x_____x_xx_xxxx__(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____);

            // The four fields below are set on the object taken from the holder, and that whole
            // object is then serialized.
            var as_data = _xxxxxx_xxx_xxxxxx_x__xx.__________x____x_____x_;
            as_data.FocusedItemId = _xxxxxx_xxx_xxxxxx_x__xx.____xxx__xxxxx_x______x_.Id;
            as_data.FocusedItemType = _xxxxxx_xxx_xxxxxx_x__xx.____xxx__xxxxx_x______x_._x_xx__xxxx_xxxx____x__;
            as_data.ActiveThoughtId = _xxxxxx_xxx_xxxxxx_x__xx._xx___x__xx_x_xxx_x__xx;
            // The past thought ids are what the restore method later walks to rebuild the list in
            // _x____xx_xxxxx___x__x_.
            as_data.PastThoughtIds = _x____xx_xxxxx___x__x_.__xxx_xxxx_xx__xxx_x__xx();

            try
            {
                var as_json = Newtonsoft.Json.JsonConvert.SerializeObject(as_data);
                global::System.IO.File.WriteAllText(as_path, as_json);
            }
            catch (System.Exception exc)
            {
                // Serialization or write errors are logged with the path and are not rethrown, so
                // a failed save leaves the caller running.
                _xx_xx___x__x_xx_xxx_xxx.__xxxx_x_xxxxxxx__x_x_x_(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(string.Concat(_xxx___xx_xxxx__xxxx___("×áÃÂÞÁÕ¬¤ñ»¾\u0093\u008A\u009C\u008F#}yqsC\rG^0 1;7\u001F\u0005\u001D\u001D¡ØãóåôÎÀÊ©´º°²\u0097¿\u0082\u009DrTzthF\n", "fûó<¿\u00174\u0080Dä¥|"), as_path, _xxx___xx_xxxx__xxxx___("*", ">£XÏ\u001BIrL\u0012Ê"), $"{exc}")));
            }
        }

        public void __xxxxx_________x_x____x(_x___x__xx_x_xxx_xxxxx_._xxx__x___xx_x__x__xxx? state)
        {
            // Without a saved state, the ids come from __x_xx_xxx___xx_xx_xx_x_ for the two ids of
            // _x_x_xxx_x__xxxx__x____.
            var linksToWatch = state != null
                ? state.PastThoughtIds
                : __x_xx_xxx___xx_xx_xx_x_.__x____xx_xx____x__x__(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, _x_x_xxx_x__xxxx__x____._xx_xx_xxx__x___x__xx_xx);
            // The root thought starts as ___x__xx_x___x_xx_x_xx__ and keeps that value unless some
            // listed id is found below.
            var as_rootThoughtId = _x_x_xxx_x__xxxx__x____.___x__xx_x___x_xx_x_xx__;

            if (linksToWatch is {Count: > 0})
            {
                // Resolves the whole id list at once; the returned Thoughts collection is then
                // searched for each id.
                var as_topLink = ___x__x_x__x_x_x__xxx__(linksToWatch, true);
                // Walks from the last id to the first, so the ids are re-registered in reverse
                // order. The root ends as the earliest listed id that resolves. For example, with
                // [A, B, C] all present, the calls go C, B, A and the root becomes A.
                for (var i = linksToWatch.Count - 1; i >= 0; --i)
                {
                    // Ids that have no matching thought are skipped silently.
                    var link = as_topLink.Thoughts.FirstOrDefault(t => t.Id == linksToWatch[i]);
                    if (link != null)
                    {
                        as_rootThoughtId = link.Id;
                        _x____xx_xxxxx___x__x_.______x___x__x___xxxxx_(link.Id);
                    }
                }
            }

            Guid? active = null;
            _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.IAttachmentSource? focusItem = null;

            if (state != null)
            {
                // The saved state is handed to the holder before active and focus are worked out.
                _xxxxxx_xxx_xxxxxx_x__xx._x__xxxxx__xx__x_x____x_(state);
                // A null or Guid.Empty active id leaves active as null, so the root thought is
                // used instead.
                if (state.ActiveThoughtId is {} atid && atid != Guid.Empty)
                {
                    // The saved active id is kept only when the lookup returns a result, and the
                    // next check also requires its Thought to be non-null.
                    active = (__xxxx___xx__xxx___xxx_x(state.ActiveThoughtId.Value) != null)
                        ?
                        state.ActiveThoughtId : default!;
                    if (active.HasValue)
                    {
                        if (__xxxx___xx__xxx___xxx_x(active.Value).Thought == null)
                        {
                            active = default;
                        }
                    }
                }

                if (state.FocusedItemType == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Thought)
                {
                    // FocusedItemId is assumed to be set whenever FocusedItemType is Thought or
                    // Link. For any other type focusItem stays null.
                    focusItem = __xxxx___xx__xxx___xxx_x(state.FocusedItemId!.Value).Thought;
                }
                else if (state.FocusedItemType == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Link)
                {
                    focusItem = _xxx_x__x__x__x_xx_x__(state.FocusedItemId!.Value, true).Link!;
                }
            }

            // A valid saved active thought wins; otherwise the root found from the id list is
            // used.
            var activeId = active ?? as_rootThoughtId;

            var as_topThought = __xxxx___xx__xxx___xxx_x(activeId).Thought;
            if (as_topThought == null)
            {
                // Fallback candidates are tried in order: first ___x__xx_x___x_xx_x_xx__, then
                // every id of linksToWatch. The first one whose lookup yields a thought is used
                // for the checks that follow.
                var tryThoughts = new List<Guid>();
                tryThoughts.Add(_x_x_xxx_x__xxxx__x____.___x__xx_x___x_xx_x_xx__);
                if (linksToWatch is {Count: > 0})
                {
                    tryThoughts.AddRange(linksToWatch);
                }

                foreach (var tryId in tryThoughts)
                {
                    as_topThought = __xxxx___xx__xxx___xxx_x(tryId).Thought;
                    if (as_topThought != null)
                    {
                        break;
                    }
                }
            }

            if (as_topThought == null)
            {
                // Restore fails when no candidate resolves. The exception text ends with the id,
                // and the caller in _x__x__x______xx_____x catches it.
                throw new System.Exception(_xxx___xx_xxxx__xxxx___("õÜª¥½\u00ADÀ\u0081\u0087\u009B\u0098$j|9IIGAU\"&q,7\t\u0018\u0013\u0013ö©öøì\u0085îÁÛ¨¦ï", "Yð\tc8\u001B³^ \u009B") + _x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____.ToString());
            }

            // A thought with a ForgottenDateTime triggers __x____xxxx_xx___x_xxx_x(true) before
            // the active thought is applied.
            if (as_topThought.ForgottenDateTime.HasValue)
            {
                __x____xxxx_xx___x_xxx_x(true);
            }

            // Activates activeId, the value chosen above, passing true and null.
            __x_x___x_x_xxx__xxx__xx(activeId, true, null);

            if (focusItem == null)
            {
                // With no saved focus, the active thought itself becomes the focus, typed as
                // Thought.
                _xxxxxx_xxx_xxxxxx_x__xx.__x_xxxxx_x_xx___x___xx(new _x___x__xx_x_xxx_xxxxx_.__xxx_xx_x____xxxxx_(activeId, _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Thought, _x___x__xx_x_xxx_xxxxx_.__xx__xx__x_x_xxx_x_xxx_._xxx_xxxx_x__xx_x_x___x_));
            }
            else if (focusItem._x_xx__xxxx_xxxx____x__ == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Thought)
            {
                _xxxxxx_xxx_xxxxxx_x__xx.__x_xxxxx_x_xx___x___xx(new _x___x__xx_x_xxx_xxxxx_.__xxx_xx_x____xxxxx_(focusItem.Id, focusItem._x_xx__xxxx_xxxx____x__, _x___x__xx_x_xxx_xxxxx_.__xx__xx__x_x_xxx_x_xxx_._xxx_xxxx_x__xx_x_x___x_));
            }
            else
            {
                // Link focus goes through _x___xxx_xxxx_x_x_x__x, while thought focus uses
                // __x_xxxxx_x_xx___x___xx. Both get the same third argument.
                _xxxxxx_xxx_xxxxxx_x__xx._x___xxx_xxxx_x_x_x__x(new _x___x__xx_x_xxx_xxxxx_.__xxx_xx_x____xxxxx_(focusItem.Id, focusItem._x_xx__xxxx_xxxx____x__, _x___x__xx_x_xxx_xxxxx_.__xx__xx__x_x_xxx_x_xxx_._xxx_xxxx_x__xx_x_x___x_));
            }

            // Called last, after the holder has received the state, the active thought and the
            // focus.
            _xxxxxx_xxx_xxxxxx_x__xx.___xxx_x_x_x_xxx__xx_x_();
        }

        /// <summary>
        /// Forwards to the store with the same id used for the state file, adding the session id,
        /// the item limit and the force flag.
        /// </summary>
        public _x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____x_____x_x_x__xx___xx<List<_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___>> __xxxxxxxxxx_xx_x_xxx_(Guid sessionId, int maxItems, bool forceUpdate)
        {
            return _xxxx__x________xx___.__xx___x__xx_x_xxx___xxx(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, sessionId, maxItems, forceUpdate);
        }

        /// <summary>
        /// Overload that queries by a modified-time range rather than by session.
        /// </summary>
        public _x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____x_____x_x_x__xx___xx<List<_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___>> __xxxxxxxxxx_xx_x_xxx_(DateTime modifiedDateTimeRangeBegin, DateTime modifiedDateTimeRangeEnd, int maxItems)
        {
            return _xxxx__x________xx___.__xx___x__xx_x_xxx___xxx(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, modifiedDateTimeRangeBegin, modifiedDateTimeRangeEnd, maxItems);
        }

        public _x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._x_x_xx_x_______x_x___x_ __x_xx__xx_x_xx_x__x_xx_(Guid thoughtId)
        {
            try
            {
                // The two false flags are passed unchanged to _xx_x_xx_xxxxxx___x___xx.
                return _xx_x_xx_xxxxxx___x___xx(thoughtId, false, false);
            }
            catch (System.Exception ex)
            {
                _xx_xx___x__x_xx_xxx_xxx.________x_xxx___x__xxxxx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xxx___xx_xxxx__xxxx___("Eu1", "§g¹uúA¼~\u009D"), ex));
                // With a debugger attached the error is rethrown. Otherwise it is logged and a
                // result built from a null string list is returned.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
                return _x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<_x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._x_x_xx_x_______x_x___x_>.__xx_x____xx___xx_x__xx_(default(List<string>));
            }
        }

        public _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._x___x_x______________x_ ___x__xxx_xx___xx_x_x_(Guid itemId, bool includeRelated = true, bool localOnly = false)
        {
            // If __xxx_x_xx_x___x__xxx__x is null or its call returns null, a new object created
            // with true is returned, so callers never get null. The last argument is true only
            // when localOnly is false and _xxxxxx_xxxxxxx____ is true.
            return __xxx_x_xx_x___x__xxx__x?._xx_____x__xx__xxx__x__(itemId, false, _x_x__xxx_xx_xxxxx_x___, includeRelated, false, !localOnly && _xxxxxx_xxxxxxx____) ??
                   new WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._x___x_x______________x_(true);
        }

        public _x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____x_____x_x_x__xx___xx<string> _xx_x_x__x_xxxxx__xx__x(System.Guid thoughtId, DateTime dateTime)
        {
            return _xxxx__x________xx___.__x___x_xxxx_xxx__x_x__(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, thoughtId, dateTime);
        }

        public _x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____x_____x_x_x__xx___xx<DateTime?> __xx___x_x___xxx_____xx(Guid thoughtId)
        {
            return _xxxx__x________xx___._x_xxx_xx_x_xxx__xxx_x__(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, thoughtId);
        }

        /// <summary>
        /// Most lookups in this class go through this method, which asks the store for the thought
        /// with that id.
        /// </summary>
        public _x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xxx_x_xxx__x__xx_____xx __xxxx___xx__xxx___xxx_x(Guid thoughtId)
        {
            return _xxxx__x________xx___._xx_x_xx_xxx_xx____x____(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, thoughtId);
        }

        public _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.IAttachmentSource _x______x__x_x_xxxxx_xx(_x___x__xx_x_xxx_xxxxx_.__xxx_xx_x____xxxxx_ focus)
        {
            // Thought focus resolves through the thought lookup, link focus through the store's
            // link lookup. Any other type throws with the type appended to the message.
            if (focus._x___x_x_xx_xxxx___x__xx == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Thought)
            {
                return __xxxx___xx__xxx___xxx_x(focus._xxxxxx_x___x_x__x_x_x_x).Thought;
            }

            if (focus._x___x_x_xx_xxxx___x__xx == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Link)
            {
                return _xxxx__x________xx___.__xx_x__xx_xx_xxx_xxx_(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, focus._xxxxxx_x___x_x__x_x_x_x).Link;
            }

            throw new System.Exception(_xxx___xx_xxxx__xxxx___("\x0011â­£â«¡¤\x0012", "XCPQQS\x0007") + focus._x___x_x_xx_xxxx___x__xx);
        }

        public _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.IAttachmentSource _x______x__x_x_xxxxx_xx(Guid itemId)
        {
            // Tries the id as a thought first, and only when no thought comes back does it look it
            // up as a link.
            var t = __xxxx___xx__xxx___xxx_x(itemId).Thought;
            if (t != null)
            {
                return t;
            }

            return _xxxx__x________xx___.__xx_x__xx_xx_xxx_xxx_(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, itemId).Link;
        }

        public string ___x____x_xx_xxxxx_x_x(Guid itemId,
        _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_ itemType)
        {
            var v = "";
            // Item types other than Thought and Link return the empty string.
            if (itemType == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Thought)
            {
                v = __xxxx___xx__xxx___xxx_x(itemId).Thought.__x_xx_x__x_x_xx__x___x;
            }
            else if (itemType == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Link)
            {
                var link = _xxx_x__x__x__x_xx_x__(itemId, true).Link!;
                if (string.IsNullOrEmpty(link.__x_xx_x__x_x_xx__x___x))
                {
                    // An endpoint whose lookup returns null is shown as its id string; otherwise
                    // the endpoint thought's text is used.
                    var thoughtSrcA = __xxxx___xx__xxx___xxx_x(link.ThoughtIdA) == null ? link.ThoughtIdA.ToString() : __xxxx___xx__xxx___xxx_x(link.ThoughtIdA).Thought!.__x_xx_x__x_x_xx__x___x;
                    var thoughtSrcB = __xxxx___xx__xxx___xxx_x(link.ThoughtIdB) == null ? link.ThoughtIdB.ToString() : __xxxx___xx__xxx___xxx_x(link.ThoughtIdB).Thought!.__x_xx_x__x_x_xx__x___x;
                    v = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("o\\T5-!\"\u000B\r\u000E\u0005WÌîàþÒÌÞÔüÚ\u00A0¬¡·\u0096½\u0099\u0083\u0092c", "Èö=/y"), thoughtSrcA, thoughtSrcB);
                }
                else
                {
                    v = link.__x_xx_x__x_x_xx__x___x;
                }
                v = link.__x_xx_x__x_x_xx__x___x ?? "";
            }

            return v;
        }

        public string _xxx_x_xxxxxx_x___x_xxx_(Guid itemId,
            _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_ itemType)
        {
            var v = "";
            if (itemType == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Thought)
            {
                // Unlike the method above, thoughts return Label here.
                v = __xxxx___xx__xxx___xxx_x(itemId).Thought.Label;
            }
            else if (itemType == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Link)
            {
                var link = _xxx_x__x__x__x_xx_x__(itemId, true).Link!;
                if (string.IsNullOrEmpty(link.__x_xx_x__x_x_xx__x___x))
                {
                    var thoughtSrcA = __xxxx___xx__xxx___xxx_x(link.ThoughtIdA) == null ? link.ThoughtIdA.ToString() : __xxxx___xx__xxx___xxx_x(link.ThoughtIdA).Thought!.__x_xx_x__x_x_xx__x___x;
                    var thoughtSrcB = __xxxx___xx__xxx___xxx_x(link.ThoughtIdB) == null ? link.ThoughtIdB.ToString() : __xxxx___xx__xxx___xxx_x(link.ThoughtIdB).Thought!.__x_xx_x__x_x_xx__x___x;
                    v = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", ""), thoughtSrcA, thoughtSrcB);
                }
                else
                {
                    v = link.__x_xx_x__x_x_xx__x___x;
                }
                v = link.__x_xx_x__x_x_xx__x___x ?? "";
            }

            return v;
        }

        public string _x__x_xx__xxx____xxxx___(System.Guid linkId)
        {
            // The link is expected to exist; Link is dereferenced without a null check.
            var link = _xxx_x__x__x__x_xx_x__(linkId, true).Link!;
            // Each endpoint falls back to its Guid text when the thought lookup returns null, so a
            // dangling link still yields a string.
            var thoughtAText = __xxxx___xx__xxx___xxx_x(link.ThoughtIdA) == null
                ? link.ThoughtIdA.ToString() : __xxxx___xx__xxx___xxx_x(link.ThoughtIdA)!.Thought!.__x_xx_x__x_x_xx__x___x;
            var thoughtBText = __xxxx___xx__xxx___xxx_x(link.ThoughtIdB) == null
                ? link.ThoughtIdB.ToString() : __xxxx___xx__xxx___xxx_x(link.ThoughtIdB)!.Thought!.__x_xx_x__x_x_xx__x___x;
            // Both endpoint texts are passed to GetText as format arguments, A first and then B.
            return _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("Û²¾¸»Ë¥§*1r´§µ´¹¡¹ºÏñ«¬ÿ©\u0085ö»´ð´¥³¼»´«³¹³»èÇ", "Åïù:ùåjÓÁY=*"), thoughtAText, thoughtBText);
        }
        
        private static string __x______x_xx_xxxx__x_(string path)
        {
            // Hands the path, together with the static _x__xxxxxx__xxx_x__x_x_x and two strings
            // from _xxx___xx_xxxx__xxxx___, to _x_x_xxxxx_xx__x____ and returns its string result.
            return ___x_xx_x___xx__x__x.__xx__xx_xxx__x_xx_x_xx_._x_x_xxxxx_xx__x____(_x__xxxxxx__xxx_x__x_x_x, path,
                _xxx___xx_xxxx__xxxx___("k:9\u0011\u0019K", ".$,(8\x0005k]vct"), _xxx___xx_xxxx__xxxx___("O", "ó_\n\u0012=j\u0004Ô\u000E+ëJÂÖ"));
        }
    }
}
