/*
 * Saves and restores a view state as JSON in a file whose path comes from the key
 * __x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, and resolves thoughts, links and their display
 * text through __x__x_x____x__x__x_xx_x. Loading reads and deserializes that file and passes the
 * result to the restore method. If the restore fails with a parsed state, it is retried once with
 * null so defaults are rebuilt from stored history. Saving copies the focused item, the active
 * thought and the past thought ids into the state object taken from __x_xxx_x__x_x__x_x_ and
 * rewrites the whole file. Restoring takes the active thought from the saved active id if it
 * resolves, otherwise from the past thought ids or a default id, then activates it and sets focus.
 * The remaining members forward queries with the same key as their first argument, or build link
 * text from the two endpoint thoughts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using WelreLio._xx_xx__xx__xxxxx_x_xx__;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_;
using FocusedType = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__;

namespace WelreLio._x____xx_x__x_____x__
{
    public abstract partial class __xx__x__xx____x__xx_x
    {
        /// <summary>
        /// Reads the saved state file if it exists and restores from it. A read or parse failure is
        /// only logged, so the restore runs with openedState null and builds defaults. A restore
        /// failure with a parsed state is logged and retried once with null, while a failure with
        /// no state is rethrown. The retry itself sits outside any try, so its own exception
        /// reaches the caller.
        /// </summary>
        public void _x__x_x__x__x_____xxxx()
        {
            string filePath = _x_____xx__x_xxx_____xx._x__xx____xxx_x___x_(
                __x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_
                );
            // Both stay null when the file is missing; contents is kept so a later restore failure
            // can log the raw text.
            __x__x_x__xx__xxx__xxx openedState = null;
            string contents = null;

            if (File.Exists(filePath))
            {
                try
                {
                    contents = File.ReadAllText(filePath);
                    // If deserialization throws after the read succeeded, contents still holds the
                    // file text while openedState stays null.
                    openedState =
                        JsonConvert.DeserializeObject<__x__x_x__xx__xxx__xxx>(
                            contents
                            );
                }
                catch (Exception readException)
                {
                    // Logging here does not end the method; execution goes on to the restore with
                    // openedState still null.
                    ___xx_xxxxx_x____xx___xx._x_x__xxx_x_xxx_____xxxx(
                        _x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                            __x_xxxx____xxxxxx____x_("¹|hwiTNA[\u001C +$?7\u0012M\u0003\u0013ëåõ·úÀßÖÈ¨©£¿§\u008D\u0085\u0095ÙQdjnMAYAP33+;(6\u0019\u0014\n,òìàþ\u0082", "\u008BÅ\u0088#ÇQå½=kÊ") +
                            filePath +
                            __x_xxxx____xxxxxx____x_("o", "Ôú?@P¢\u0086¤\u0085à-") +
                            $"{readException}",
                            Array.Empty<object>()),
                        315);
                }
            }

            try
            {
                // Receives null when the file was missing or could not be read or parsed, which
                // makes the restore rely on stored history and the default id.
                ___x__xx____x__x__xxxx_(
                    openedState
                    );
            }
            catch (Exception restoreException)
            {
                // The raw file text is appended so the state that failed can be inspected; string
                // concatenation treats a null contents as empty.
                ___xx_xxxxx_x____xx___xx.__x_xxx______x____xxxxx_(
                    _x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                        __x_xxxx____xxxxxx____x_("½xdkehJE_\u0018\\'833\u0016I\u0019\u0019^ÄüãöØøÃÓÅ\u0097¿³\u00AD\u0085ÝÎ", "") +
                        $"{restoreException}" +
                        __x_xxxx____xxxxxx____x_("l\u001E\u0011\tëèüþäÀÈãÖ¤°\u009C¢¼\u0090\u008EÈÙ", "") +
                        contents,
                        Array.Empty<object>()),
                    322);
                // A non-null state may itself be the cause, so one retry without it is made. With
                // no state there is nothing left to drop, so the original exception is rethrown
                // instead.
                if (openedState != null)
                {
                    ___xx_xxxxx_x____xx___xx._x_x__xx___x_x___x__xx_x(
                        _x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                            __x_xxxx____xxxxxx____x_("L@XAC(&(v*\r\u001F\u001AYðëëíÏ×ËÅÝ\u009F§¾ôµ\u0097\u0085\u009C", ""),
                            Array.Empty<object>()),
                        324);

                    ___x__xx____x__x__xxxx_(
                        null
                        );
                }
                else
                {
                    ___xx_xxxxx_x____xx___xx._x_x__xx___x_x___x__xx_x(
                        _x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                            __x_xxxx____xxxxxx____x_("£\u0099\u0080\u009B\u0087Vaqcq]QC[e8;(\u0004\u001FO\u0013\u0005çîâíÉÈÀ\u0095Ëª¾¹ø¯\u008A\u0088\u008C¨wke}?HXXWni$?,\n\u001B\u001A\u0014æ", "=´\u0085k\u0082\u00A0"),
                            Array.Empty<object>()),
                        327);
                    // A bare throw keeps the original stack trace of restoreException.
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes the current state to the file the loader reads, so a save followed by a load
        /// gives the restore method these values. A write failure is logged and swallowed, so
        /// callers never see it.
        /// </summary>
        public void ___xx__xx__x____x_xx___()
        {
            if (__x_xxx_x__x_x__x_x_ == null || __x_xxx_x__x_x__x_x_._x__xxx__x_xx__x_xxx_xx_ == null)
            {
                // Don't record any location data unless we have a focused item.
                return;
            }
            // Built from the same key and helper as the loader, so both use the same file.
            string filePath = _x_____xx__x_xxx_____xx._x__xx____xxx_x___x_(
                __x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_
                );
            // The properties are set on the object held in state, and that object is what gets
            // serialized below.
            var state = __x_xxx_x__x_x__x_x_.__x___x__xxx___x__x_xxxx;
            // Only the id and type of the focused item are stored; the restore method looks them
            // up again by id.
            state.FocusedItemId = __x_xxx_x__x_x__x_x_._x__xxx__x_xx__x_xxx_xx_.Id;
            state.FocusedItemType =
                __x_xxx_x__x_x__x_x_._x__xxx__x_xx__x_xxx_xx_._x_xx_xx_x_xx_x_____xx;
            state.ActiveThoughtId = __x_xxx_x__x_x__x_x_._x_xx____x____x___xx_x__;
            // Past ids are read from ____x__xxxxxxxx__xxxx_xx at save time; the restore method
            // feeds resolved ids back into ____x__xxxxxxxx__xxxx_xx.
            state.PastThoughtIds = ____x__xxxxxxxx__xxxx_xx._x_x_x_x__xx_x_x___xx();
            try
            {
                var data = JsonConvert.SerializeObject(state);
                // WriteAllText overwrites any existing file, so only the latest state is kept.
                File.WriteAllText(
                    filePath,
                    data
                    );
            }
            catch (Exception writeException)
            {
                ___xx_xxxxx_x____xx___xx._x_x__xxx_x_xxx_____xxxx(
                    _x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                        __x_xxxx____xxxxxx____x_("ÛÝÏÖÊµ¡\u00A0¸ý\u0087\u008A\u0087\u009Ei|/auMGW\u00193\"<<=\u000F\u0003\u000B\u0011\u0011á\u00ADÄ÷ÇÑàÒÌ¶¥\u00A0®\u0084\u0086\u009B£\u008E`~@n@\\J\u0016", "µrZ\u001CÃN\u001F#å") +
                        filePath +
                        __x_xxxx____xxxxxx____x_("¥", "6´\u0084\u0016¶nA") +
                        $"{writeException}",
                        Array.Empty<object>()),
                    354);
            }
        }

        /// <summary>
        /// Restores the active thought and focus from savedState, or from stored history when
        /// savedState is null. Throws when no candidate id resolves to a thought; for a non-null
        /// state the loader catches that and retries with null.
        /// </summary>
        public void ___x__xx____x__x__xxxx_(__x__x_x__xx__xxx__xxx savedState)
        {
            List<Guid> pastThoughtIds;
            // Used when no past id resolves, and also the first candidate in the fallback further
            // down.
            Guid activeId = __x_x_x_x_x_x___x_xx._xx____xx_x_xx_xx___;
            if (savedState != null)
            {
                pastThoughtIds = savedState.PastThoughtIds;
            }
            else
            {
                // Without a saved state, the past ids are loaded through _xx_x__xx___x_x__xx_x___
                // using the key and a second value from __x_x_x_x_x_x___x_xx.
                pastThoughtIds = _xx_x__xx___x_x__xx_x___._x_____xx_xxx_x___x___xx(
                    __x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_,
                    __x_x_x_x_x_x___x_xx._xxx_x__x_xxxx_x___x_
                    );
            }

            if (pastThoughtIds != null && pastThoughtIds.Count > 0)
            {
                // try to set active

                var pastThoughts = __xxx_xxxx__x_x_x__x__xx(pastThoughtIds, true);
                // Walks the list from last to first, passing each resolved id to
                // ____x__xxxxxxxx__xxxx_xx and overwriting activeId, so activeId ends as the
                // earliest resolved entry. Example: ids [A, B, C] with B unresolved passes C, then
                // A, and activeId ends as A. Ids absent from the fetched result are skipped.
                for (var index = pastThoughtIds.Count - 1; index >= 0; index--)
                {
                    // FirstOrDefault scans the fetched thoughts again for every id, so the cost
                    // grows with the product of the two counts.
                    var pastThought =
                        pastThoughts.Thoughts.FirstOrDefault(
                            thought => thought.Id == pastThoughtIds[index]
                            );
                    if (pastThought != null)
                    {
                        activeId = pastThought.Id;
                        ____x__xxxxxxxx__xxxx_xx.__x_x____x__x___xx_xxx__(pastThought.Id);
                    }
                }
            }

            Guid? restoredActiveId = null;
            IAttachmentSource focusedItem = null;
            if (savedState != null)
            {
                // The saved state goes to __x_xxx_x__x_x__x_x_ before any of its ids are checked.
                __x_xxx_x__x_x__x_x_.__xxxx___x_x_xxx_x_xx_x_(savedState);
                // A null or empty saved active id leaves restoredActiveId null, so the id chosen
                // from history is kept.
                if (savedState.ActiveThoughtId.HasValue &&
                    savedState.ActiveThoughtId.Value != Guid.Empty)
                {
                    // The saved id is kept only when the lookup returns an object, and, in the
                    // check below, only when that object holds a thought.
                    restoredActiveId =
                        __x_xxx_x_xxx___x_x_xx_(savedState.ActiveThoughtId.Value) != null
                            ? savedState.ActiveThoughtId
                            : null;
                    if (restoredActiveId.HasValue &&
                        __x_xxx_x_xxx___x_x_xx_(restoredActiveId.Value).Thought == null)
                    {
                        restoredActiveId = null;
                    }
                }
                // Unlike the active id, the focused id is not checked first. If the lookup yields
                // null, the member access throws and the exception leaves this method, so the
                // loader retries with null. A focused type other than Thought or Link leaves
                // focusedItem null.
                if (savedState.FocusedItemType == FocusedType.Thought)
                {
                    focusedItem =
                        __x_xxx_x_xxx___x_x_xx_(savedState.FocusedItemId.Value).Thought;
                }
                else if (savedState.FocusedItemType == FocusedType.Link)
                {
                    focusedItem =
                        _xx_x_xxxxx_xxx_xxxxxxx(savedState.FocusedItemId.Value, true).Link;
                }
            }

            // A checked saved active id wins over the one chosen from history. Example: the saved
            // id S resolves and the past ids resolved to A, so activeId becomes S.
            activeId = restoredActiveId ?? activeId;
            var activeThought = __x_xxx_x_xxx___x_x_xx_(activeId).Thought;
            // Fallback when the chosen id has no thought. It tries the default id first, then the
            // past ids in stored order, and stops at the first one that resolves.
            if (activeThought == null)
            {
                List<Guid> candidateIds = new List<Guid>();
                candidateIds.Add(__x_x_x_x_x_x___x_xx._xx____xx_x_xx_xx___);
                if (pastThoughtIds != null && pastThoughtIds.Count > 0)
                {
                    candidateIds.AddRange(pastThoughtIds);
                }
                foreach (var candidateId in candidateIds)
                {
                    activeThought =
                        __x_xxx_x_xxx___x_x_xx_(candidateId).Thought;
                    if (activeThought != null)
                    {
                        break;
                    }
                }
            }

            // Reached only when neither the chosen id, the default id nor any past id resolves to
            // a thought; the message ends with the key value.
            if (activeThought == null)
            {
                throw new Exception(
                    __x_xxxx____xxxxxx____x_("Gj|wOS\u000ESU-.q91F\u0004\u001A\u0012öàñû¾ÑÄÜÏ¦\u00A0»ö»\u008B\u0099Ò»sifx=", "") +
                    __x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_.ToString()
                );
            }

            // A thought whose ForgottenDateTime is set causes _xx__xx_x___x_x_xx__(true) to run
            // before activation.
            if (activeThought.ForgottenDateTime != null)
            {
                _xx__xx_x___x_x_xx__(true);
            }

            // Activation happens before focus is chosen. With nothing restored, the active thought
            // gets focus; a restored thought goes through ___x___x_xxxx_xxxxxxxxx; any other
            // focused item goes through ___xxx__x_x__xx_xx_____.
            __xxx__x_______x_x___xx_(activeId, true, null);
            if (focusedItem == null)
            {
                //By default, select the active thought.
                __x_xxx_x__x_x__x_x_.___x___x_xxxx_xxxxxxxxx(
                    new _x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x(
                        activeId,
                        FocusedType.Thought,
                        __xx__x_____xxxx_xx__x__._x____xxx__xx__x_xxxx___));
            }
            else if (focusedItem._x_xx_xx_x_xx_x_____xx == FocusedType.Thought)
            {
                __x_xxx_x__x_x__x_x_.___x___x_xxxx_xxxxxxxxx(
                    new _x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x(focusedItem.Id, focusedItem._x_xx_xx_x_xx_x_____xx,
                        __xx__x_____xxxx_xx__x__._x____xxx__xx__x_xxxx___));
            }
            else
            {
                // Any focused item whose own type property is not Thought takes this branch.
                __x_xxx_x__x_x__x_x_.___xxx__x_x__xx_xx_____(
                    new _x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x(focusedItem.Id, focusedItem._x_xx_xx_x_xx_x_____xx,
                        __xx__x_____xxxx_xx__x__._x____xxx__xx__x_xxxx___));
            }
            // Runs last, after activation and focus have been set.
            __x_xxx_x__x_x__x_x_._xx_xx_x__xxx___xxxxx__x();

        }

        /// <summary>
        /// Forwards to __x__x_x____x__x__x_xx_x._xx_xxxxx__x__xxx_x_x with the same key used for
        /// the state file; thoughtId, maxResults and option pass through unchanged.
        /// </summary>
        public _xx__x_x__x___x____x<List<_xxx____xx_x___x___x__x_>>
            __x_x_xx_xx___x__x__x_x_(
                Guid thoughtId,
                int maxResults,
                bool option
            )
        {
            return __x__x_x____x__x__x_xx_x._xx_xxxxx__x__xxx_x_x(
                __x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_,
                thoughtId,
                maxResults,
                option
                );
        }
        /// <summary>
        /// Date-range form of the same query, forwarding fromDate, toDate and maxResults with the
        /// same key.
        /// </summary>
        public _xx__x_x__x___x____x<List<_xxx____xx_x___x___x__x_>>
            __x_x_xx_xx___x__x__x_x_(
                DateTime fromDate,
                DateTime toDate,
                int maxResults
            )
        {
            return __x__x_x____x__x__x_xx_x._xx_xxxxx__x__xxx_x_x(
                __x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_,
                fromDate,
                toDate,
                maxResults
                );
        }
        /// <summary>
        /// Wraps ______x_x_xxxx___x_x_x__ with both flags false. On failure it logs the exception
        /// and, unless a debugger is attached, returns a value built from a null string list
        /// instead of throwing. With a debugger attached, the exception is rethrown with its stack.
        /// </summary>
        public __xxxx_x____xxx_xx_x___ ______xxx_x_x__x_x_____(Guid thoughtId)
        {
            try
            {
                return ______x_x_xxxx___x_x_x__(thoughtId, false, false);
            }
            catch (Exception exception)
            {
                ___xx_xxxxx_x____xx___xx.__x_xxx______x____xxxxx_(
                    _x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                        __x_xxxx____xxxxxx____x_("/k\u001F", "ÖÇÍçÉE"),
                        new object[] { exception }),
                    471);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return __x___xx_x_xx___x___x_x_<__xxxx_x____xxx_xx_x___>._x_xxx_x__xx____xx_xxx__((List<string>)null);
            }
        }
        /// <summary>
        /// Never returns null: a missing provider or a null provider result both produce a new
        /// result built with true. bypass forces the last flag to false; otherwise it copies
        /// _xx__x_x_xx__x____xx_x_x. Example: with bypass false and the flag true, true is passed,
        /// and with bypass true, false is passed.
        /// </summary>
        public WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___._x_xxxx____xxxx_xxxxxxxx ___x__x_xx___x___x_x__xx(
         Guid id,
         bool allowPartial = true,
         bool bypass = false)
        {
         var provider = __xx_x__xxx_x__xx_xxx_x;
         if (provider == null)
         {
             return new WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___._x_xxxx____xxxx_xxxxxxxx(true);
         }
         bool useOption = !bypass && _xx__x_x_xx__x____xx_x_x;
            return provider.__xx_x___x_xxxxx_x__x__(
             id, false,
             ______x__xx__xx___xx__x_, allowPartial, false, 
             useOption)
               ?? new WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___._x_xxxx____xxxx_xxxxxxxx(true);
        }
        /// <summary>
        /// Forwards id and date, together with the key, to __x__x_x____x__x__x_xx_x.
        /// </summary>
        public _xx__x_x__x___x____x<string>
            __xxxx_xxxx_x__x__x_xx(
                Guid id,
                DateTime date
                )
        {
            return __x__x_x____x__x__x_xx_x.__xxxxx__x_x_xxxx_x__xxx(
                __x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_,
                id,
                date
                );
        }
        /// <summary>
        /// Forwards id with the key to __x__x_x____x__x__x_xx_x and returns its nullable date
        /// result as is.
        /// </summary>
        public _xx__x_x__x___x____x<DateTime?>
            _____x__xx_x_xxx__xxxx__(
                Guid id
            )
        {
            return __x__x_x____x__x__x_xx_x._xxx___xxx_x__x_x___x___(
                __x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_,
                id
                );
        }
        /// <summary>
        /// Thought lookup used throughout this class. It can return null, and some callers here
        /// check for that before reading .Thought.
        /// </summary>
        public _xx__x_xxxx_x_xx_x_xxxxx __x_xxx_x_xxx___x_x_xx_(Guid thoughtId)
        {
            return __x__x_x____x__x__x_xx_x._xxxx_xxxxxx_x__x_x_xxx(
                __x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_,
                thoughtId
                );
        }
        /// <summary>
        /// Resolves by the item's type field: thoughts and links use their own lookups, and any
        /// other type throws with the type named in the message.
        /// </summary>
        public IAttachmentSource _xx_xxx____x_xx__xxxxx__(
            _x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x item
        )
        {

            if (item.__xx_x_x__________xxx_x == FocusedType.Thought)
            {
                return __x__x_x____x__x__x_xx_x._xxxx_xxxxxx_x__x_x_xxx(
                    __x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_,
                    item.__xx_x_xx__x__x___x___
                ).Thought;

            }
            if (item.__xx_x_x__________xxx_x == FocusedType.Link)
            {
                return __x__x_x____x__x__x_xx_x._______xx_xxx__x_x_x__(
                    __x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_,
                    item.__xx_x_xx__x__x___x___
                ).Link;
            }

            throw new Exception(__x_xxxx____xxxxxx____x_("£$k_Bb", "¨\u009C\u0012uxh\u0091X³aAx×") + $"{item.__xx_x_x__________xxx_x}");
        }
        /// <summary>
        /// Tries the id as a thought first, so a thought wins if both lookups match; otherwise it
        /// returns whatever the link lookup holds in .Link.
        /// </summary>
        public IAttachmentSource _xx_xxx____x_xx__xxxxx__(Guid id)
        {
            IAttachmentSource thought = __x__x_x____x__x__x_xx_x._xxxx_xxxxxx_x__x_x_xxx(
                __x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_,
                id).Thought;
            if(thought != null)
            {
                return thought;
            } 
            
            var link = __x__x_x____x__x__x_xx_x._______xx_xxx__x_x_x__(
                __x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_,
                id).Link;
            
            return link;
        }
        /// <summary>
        /// Returns display text by type. A thought returns its text as stored, with no null
        /// coalescing. A link with null or empty text gets a string built from both endpoints, and
        /// any link result is coalesced to empty. Any other type returns the empty string.
        /// </summary>
        public string ___x__x__x___xx_xxx___(Guid itemId, FocusedType itemType)
        {
            var value = "";
            if (itemType == FocusedType.Thought)
            {
                value = __x_xxx_x_xxx___x_x_xx_(itemId).Thought._xxxxxxxx___x__x__xx___;
            }
            else if (itemType == FocusedType.Link)
            {
                var link = _xx_x_xxxxx_xxx_xxxxxxx(itemId, true).Link;
                if(string.IsNullOrEmpty(link._xxxxxxxx___x__x__xx___))
                {
                    // Each endpoint shows its thought's text when the lookup returns an object,
                    // else the raw Guid string. Example: an endpoint id that does not resolve
                    // appears as its Guid text in the composed value.
                    var textA = (__x_xxx_x_xxx___x_x_xx_(
                        link.ThoughtIdA) != null ? __x_xxx_x_xxx___x_x_xx_(
                        link.ThoughtIdA).Thought._xxxxxxxx___x__x__xx___ : link.ThoughtIdA.ToString())
                        ;
                    var textB = (__x_xxx_x_xxx___x_x_xx_(
                     link.ThoughtIdB) != null ? __x_xxx_x_xxx___x_x_xx_(
                     link.ThoughtIdB).Thought._xxxxxxxx___x__x__xx___ : link.ThoughtIdB.ToString())
                     ;
                    value =
                     ___x__xx_x___xxx_x__xxx_.GetText(
                         __x_xxxx____xxxxxx____x_("ãÈÀÁÙ\u00AD¾\u0087±º\u0091Ã¸\u0092ma_wkCiQ]#<<#\n\u000C\u0018\u001F\u001F", "¬bOB\u000E"),
                         textA,
                         textB
                         );
                }
                else
                {
                    value =
                        link._xxxxxxxx___x__x__xx___;
                }
                value = value ?? "";
            }
            return value;
        }
        /// <summary>
        /// Same structure as the text method above, except that a thought returns its Label and a
        /// link composes its text with a different format key.
        /// </summary>
        public string _x_xxxxxxx_x__xx__(Guid itemId, FocusedType itemType)
        {
            var label = "";
            if (itemType == FocusedType.Thought)
            {
                label = __x_xxx_x_xxx___x_x_xx_(itemId).Thought.Label;
            }
            else if (itemType == FocusedType.Link)
            {
                var link = _xx_x_xxxxx_xxx_xxxxxxx(itemId, true).Link;
                if(string.IsNullOrEmpty(link._xxxxxxxx___x__x__xx___))
                {
                    var textA = (__x_xxx_x_xxx___x_x_xx_(link.ThoughtIdA) != null ? __x_xxx_x_xxx___x_x_xx_(link.ThoughtIdA).Thought._xxxxxxxx___x__x__xx___ : link.ThoughtIdA.ToString())
                    ;
                    var textB = (__x_xxx_x_xxx___x_x_xx_(link.ThoughtIdB) != null ?
                    __x_xxx_x_xxx___x_x_xx_(link.ThoughtIdB).Thought._xxxxxxxx___x__x__xx___ : link.ThoughtIdB.ToString())
                    ;
                    label = ___x__xx_x___xxx_x__xxx_.GetText(
                      __x_xxxx____xxxxxx____x_("_x_xxxxxxx_x__xx__", "@\u0093HGÇ\u0002Jâ"), 
                   textA, textB);
                }
                else
                {
                    label = link
                                              ._xxxxxxxx___x__x__xx___;
                }
                label = label ?? "";
            }
            return label;
        }
        /// <summary>
        /// Always composes from the two endpoints, even when the link has text of its own, unlike
        /// the two methods above.
        /// </summary>
        public string _xx_xx__x_xx__x___x_xxx_(Guid linkId)
        {
            var link = _xx_x_xxxxx_xxx_xxxxxxx(linkId, true).Link;
            var textA = (__x_xxx_x_xxx___x_x_xx_(link.ThoughtIdA) != null ? __x_xxx_x_xxx___x_x_xx_(link.ThoughtIdA).Thought._xxxxxxxx___x__x__xx___ : link.ThoughtIdA.ToString())
            ;
            var textB = (__x_xxx_x_xxx___x_x_xx_(
             link.ThoughtIdB) != null ? __x_xxx_x_xxx___x_x_xx_(
             link.ThoughtIdB).Thought._xxxxxxxx___x__x__xx___ : link.ThoughtIdB.ToString())
             ;
            return ___x__xx_x___xxx_x__xxx_.GetText(
                __x_xxxx____xxxxxx____x_("", ""), textA, textB
                );
        }
        /// <summary>
        /// Passes text to _x_xx_xxx_xx_x__x__x___x._x___x_x_x______x__xxxx together with
        /// _xxxx__xxxxx_xx__xxxx_ and two fixed strings. Being static, it uses no instance state.
        /// </summary>
        private static string _x_xxxx_x_xx____xxxx___(string text)
        {
            return _x_xx_xxx_xx_x__x__x___x._x___x_x_x______x__xxxx(_xxxx__xxxxx_xx__xxxx_,
             text
             , __x_xxxx____xxxxxx____x_("h;>\u0010\u001AJ", ""),
          __x_xxxx____xxxxxx____x_(";", "®,Ûd\\Ë\u0001")
          );
        }

    }
}
