/*
 * Serves a brain's thoughts through five entry points: reading one thought with its contents,
 * reading a set of thoughts by id, importing names from delimited text, cleaning up by area, and
 * removing a list of items that each link a thought A to a thought B. Each entry point checks a
 * flag on the context it is given and returns an early failure result before touching storage. The
 * read methods open a connection from the context and dispose it when they finish. The import loop
 * calls the single-thought reader to build names around a parent thought, then hands each name to
 * a creation helper and gathers the successes and errors separately. The removal method does all
 * its repository, cache and history work inside one try block, logs any exception and returns an
 * error result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework;
using static WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using static WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using static WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xxxxxx_xx_x__xx__;
using WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxxx___xxx_x_xx___x__x;
using static WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxxx___xxx_x_xx___x__x.__xxx_x__x_____xx____x_;
using X = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using static WelreLio.___xx_x_x_x_x__xx____x__.___xx__xxxxxx_x_xx___x_x;
using static WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxx_xxxxx_xx___x_xxxx_;
using static WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.___xxxxxx__x__x__xxxx___>;
using static WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.___xx_xx___x_x__xx____x;
using static WelreLio.___xx_x_x_x_x__xx____x__.___xx__xxxxxx_x_xx___x_x.__xxx_____xxxx___ ;
using static WelreLio.___xx_x_x_x_x__xx____x__.___xx__xxxxxx_x_xx___x_x._xxx_x__x_x_x_xxxx_x_xx_;
using static WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx_x_____x_xx_x___x__;
using static WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx___xxx___xxx___;
using static WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_;
using static WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_;
using static WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._xxx_xxxxx__xxx__xxx_x_;
using static WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.___xxxxxx__x__x__xxxx___;
using static WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x___________x_x__x__xxx;
using static WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__;
using static WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x__x__xxxxxx_x__x_x;

namespace WelreLio.___xx_x_x_x_x__xx____x__
{
    public partial class _x_xxxxxx______xx_x____x
    {
        /// <summary>
        /// Retrieve a Thought and its contents
        /// </summary>
        /// <param name="_xx_x_x__xxx_x_x__x_____">Context of the current Brain</param>
        /// <param name="_xxxx_______xx__x_x__">Id of the Thought to retrieve</param>
        /// <returns>Crafted <see cref="_xxx_xxxxx__xxx__xxx_x_"/></returns>
        public __xxx__xxx_x__xx._xxx_xxxxx__xxx__xxx_x_ _x____xx_xx_____xxxx_(_x___x__xxxx___xx__x___x _xx_x_x__xxx_x_x__x_____, Guid _xxxx_______xx__x_x__)
        {
            // The context flag is checked before any connection exists, so a failing context never
            // reaches storage; the failure comes from the result type's generic factory.
            if (!_xx_x_x__xxx_x_x__x_____._xxxxxx_xx______xx_x_xx_)
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx._xxx_xxxxx__xxx__xxx_x_>.__x_x__x_x____x_x_xxxxx();
            // The using block disposes the connection even if the helper throws, so the returned
            // result is fully built before the connection closes.
            using (var connection = _xx__xx_____x__x____xx__.__x_xx_xxx_xxx_xx__xx_xx(_xx_x_x__xxx_x_x__x_____))
            {
                return __xx_xxxxxxxx_xxxxxxx(_xx_x_x__xxx_x_x__x_____, connection, _xxxx_______xx__x_x__);
            }
        }
        /// <summary>
        /// Imports peoples names or topics
        /// </summary>
        /// <param name="_____xx_x__xx_xx_xxxx__">Data to import, split by ';' and '|' when splitting is enabled</param>
        /// <returns>The imported thoughts or the errors</returns>
        public __xxx__xxx_x__xx.___xxxxxx__x__x__xxxx___ ____x_xxxx__x___x__xxx(_x_xxx_xxxxxx__x_x_xxx _xxxxx_x_xx__x_x_x_x_xx_, String _____xx_x__xx_xx_xxxx__, _xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x ___x__xxx_x__x_xx__xxx__, __xx___xxx___xxx____ __xx__x___xx_xx___xxxx__, Guid? _x____xx___xx__x_x_xxx_, Guid? _x_x_x____x__xxx_xx____, bool _x___xx_x_x_xxx___xx, bool _xxx_x__x_x__xxxxxx___)
        {
            #region Validate Parameters
            new __xxx__xxx_x__xx.___xxxxxx__x__x__xxxx___();
            // Blank or whitespace-only input is rejected first with a single localized error,
            // before the brain context is even looked at.
            if (String.IsNullOrWhiteSpace(_____xx_x__xx_xx_xxxx__))
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx.___xxxxxx__x__x__xxxx___>.__xxx___xx_x_xx_xxx_x(_xxx___xx_xxx__xxxx_._x_xxxxxxx_xx____x_x__xx.__x_x_x_xx_xxx____x_x__x, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(___xxx__x___x__xx_x_x("", ""), 0, false)); // JA903
            // The context flag is checked only after the input check, so blank input reports the
            // localized error even for a context that would fail here.
            if (!_xxxxx_x_xx__x_x_x_x_xx_.___x__x_xx__xxx______xxx.__x__xxx_______x_x__x)
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx.___xxxxxx__x__x__xxxx___>.__x_x__x_x____x_x_xxxxx();
            #endregion Validate Parameters
            // Successes and failures are gathered separately, so one bad entry does not stop the
            // remaining entries from being imported.
            var thoughts = new List<X.____xx__xx_x___x_xxxx_x_>();
            var errors = new List<String>();
            // With splitting on, "alpha;beta|gamma" becomes the entries "alpha" and "beta|gamma";
            // with it off, the whole input is one entry and any separators stay in the name.
            var entries = _xxx_x__x_x__xxxxxx___ ? _____xx_x__xx_xx_xxxx__.Split(';') : // JA6
                                                    new[] { _____xx_x__xx_xx_xxxx__ };
            // Empty or whitespace-only segments, such as the gap in "a;;b", are skipped here
            // without adding an error.
            foreach (var name in entries.Where(_ => !String.IsNullOrWhiteSpace(_)))
            {
                // Empty pieces are dropped and pieces after the second are ignored, so "a|b|c"
                // gives the name "a" and the second name "b".
                var parts = _xxx_x__x_x__xxxxxx___ ? name.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries) : // JA6
                            new[] { name };
                String thoughtName, secondName;
                if (parts.Length > 1)
                {
                    thoughtName = parts[0].Trim();
                    secondName = parts[1].Trim();
                }
                else
                {
                    // When splitting is off, or the entry has no second piece, the trimmed entry
                    // becomes the name and a null second name is passed on.
                    thoughtName = name.Trim();
                    secondName = null;
                }
                // An entry such as " |b" has a blank first piece, trims to an empty name and is
                // skipped without recording an error.
                if (thoughtName.Length > 0)
                {
                    // A name with the decoded leading marker has that marker replaced by another
                    // decoded string, and only the rest goes through the optional helper;
                    // otherwise the whole name goes through it when the flag is set.
                    if (thoughtName.StartsWith(___xxx__x___x__xx_x_x("Á", "¨[oz·\u000EM?Éú¸")))
                    { // JA899
                        thoughtName = ___xxx__x___x__xx_x_x("ú", "") + (_x___xx_x_x_xxx___xx ? ___x__x_____x_xx__xxxx_.____x_xxx____xx_____x_xx(thoughtName.Substring(1).Trim()) : // JA1
                            thoughtName.Substring(1).Trim());
                    }
                    else
                    {
                        thoughtName = (_x___xx_x_x_xxx___xx ? ___x__x_____x_xx__xxxx_.____x_xxx____xx_____x_xx(thoughtName) :  // JA1
                                                                (thoughtName));
                    }
                    // Parent-based naming applies only when a non-empty parent id is given; each
                    // matching entry calls the single-thought reader above, which opens its own
                    // connection every time.
                    if (_x____xx___xx__x_x_xxx_.HasValue && _x____xx___xx__x_x_xxx_ != Guid.Empty)
                    {
                        // A leading marker puts the parent's name first, joined to the rest of the
                        // entry by a decoded separator.
                        if (thoughtName.StartsWith(___xxx__x___x__xx_x_x("\u009B", "")))
                            thoughtName = _x____xx_xx_____xxxx_(_xxxxx_x_xx__x_x_x_x_xx_.___x__x_xx__xxx______xxx, _x____xx___xx__x_x_xxx_.Value).Thought._xx_____x_xxxxx_x_x_xxxx +
                                            ___xxx__x___x__xx_x_x("\u0001\u0014", "l\u0010¡\u000FÛí>êÂ") + thoughtName.Substring(1).Trim();
                        else if (thoughtName.EndsWith(___xxx__x___x__xx_x_x("Ò", "àOwWÌ\u0018t\u000FAÁ")))
                        {
                            // A trailing marker drops the last character and appends the parent's
                            // name after a decoded separator, so the parent comes last instead of
                            // first.
                            var parentThought = _x____xx_xx_____xxxx_(_xxxxx_x_xx__x_x_x_x_xx_.___x__x_xx__xxx______xxx, _x____xx___xx__x_x_xxx_.Value).Thought;
                            thoughtName = thoughtName.Substring(0, thoughtName.Length - 1).Trim() + ___xxx__x___x__xx_x_x("\u0015`", "i\u009EËeB\u0080-%=ÐÊ") + // JA895
                                            parentThought._xx_____x_xxxxx_x_x_xxxx;
                        }
                    }
                    // This helper runs on the finished name, after any parent text has been added,
                    // so it sees the complete string.
                    thoughtName = ___x__x_____x_xx__xxxx_._x_xx___xx_xx__xxxx_xxx(thoughtName);
                    // The second name and all remaining parameters are passed unchanged to the
                    // helper that builds one thought; its result holds either the thought or its
                    // errors.
                    var result = __x_x_x__xx_xx___xx___(_xxxxx_x_xx__x_x_x_x_xx_, thoughtName, secondName, ___x__xxx_x__x_xx__xxx__, __xx__x___xx_xx___xxxx__, _x____xx___xx__x_x_xxx_, _x_x_x____x__xxx_xx____);
                    if (result._x_x__xx_____x__x__x_x__())
                        thoughts.Add(result.Thought);
                    else
                        errors.AddRange(result.Errors);
                }
            }
            // A single success makes the whole import succeed and drops every gathered error.
            // Errors are returned only when nothing was created, and the list is empty if every
            // entry was skipped.
            return thoughts.Count > 0 ? __xxx__xxx_x__xx.___xxxxxx__x__x__xxxx___._xxxxxx______xx__xx__xx_(thoughts) :
                                                        __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx.___xxxxxx__x__x__xxxx___>.__xxx___xx_x_xx_xxx_x(errors);
        }       
        /// <summary>
        /// Cleans up thoughts (by areas) and returns all thoughts that have been delocated
        /// </summary>
        public __xxx__xxx_x__xx._x__x_xx_____xxx_xxx____ __xx__xx__x_xxx_xx__xxx(_x_xxx_xxxxxx__x_x_xxx _xx_xxxx_____xx____x_xxx, Guid _x_xx_x_x_x_x__x____xx_, List<Guid> _xxxxx_____xx____xxxxxx, _xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x _x__x__x_xx_____xxxx_x__)
        {
            #region Validate Parameters
            // Only the context flag is checked here; the area id and id list are passed as given
            // to the shared helper, with its final flag set to false.
            if (!_xx_xxxx_____xx____x_xxx.___x__x_xx__xxx______xxx.__x__xxx_______x_x__x)
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx._x__x_xx_____xxx_xxx____>.__x_x__x_x____x_x_xxxxx();
            #endregion Validate Parameters
            return _xxx_xx__xxx_x____xxxx_(_xx_xxxx_____xx____x_xxx, _x_xx_x_x_x_x__x____xx_, _xxxxx_____xx____xxxxxx, _x__x__x_xx_____xxxx_x__, false);
        }
        /// <summary>
        /// For each listed item this detaches its relations and calendar events, deactivates it,
        /// records a deletion, stores a removed record, and updates the link stores and caches for
        /// its A and B thoughts.
        /// </summary>
        public ___xx_xx___x_x__xx____x ___xx__xxx___x_xxxx_x__(_x_xxx_xxxxxx__x_x_xxx _xxxx__xx_x__xx__x_x_x__, List<Guid> __xxxxxxxx_xxxx______xx)
        {
            #region Validate Parameters
            if (!_xxxx__xx_x__xx__x_x_x__.___x__x_xx__xxx______xxx.__x__xxx_______x_x__x)
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<___xx_xx___x_x__xx____x>.__x_x__x_x____x_x_xxxxx();
            // An empty list succeeds at once with a null payload, before any message is sent to
            // the context or any storage work is done.
            if (__xxxxxxxx_xxxx______xx.Count() == 0)
                return ____x__xxxxx____x__x_xx_(null);
            #endregion Validate Parameters
            try
            {
                // The message handed to the context before the loop depends only on whether one id
                // or several ids are given.
                if (__xxxxxxxx_xxxx______xx.Count == 1)
                    _xxxx__xx_x__xx__x_x_x__.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("R`qs\rxTUP0(\u00182\u000C\u0002", "VJ|é¹\u009EÉÈð")); // JA884
                else
                    _xxxx__xx_x__xx__x_x_x__.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("óÃÐÔì\u009C¾»·\u008B\u0087\u00A0\u009FnlscwJB", "*&Ø}\u0084[ÏpÒ½)")); // JA885
                foreach (var id in __xxxxxxxx_xxxx______xx)
                {
                    // Ids for which this repository check returns true are skipped silently: they
                    // are neither removed nor reported as errors.
                    if (!_xxxx__xx_x__xx__x_x_x__.__xx_xxx_____x_x____x_.__x__x_xx__xx___xx_xxx<X._x___________x_x__x__xxx>(id))
                    {
                        // A missing item stops the whole call with an error naming the id. Items
                        // handled earlier in the loop keep their changes, because nothing in this
                        // method undoes them.
                        var item = _xxxx__xx_x__xx__x_x_x__.__xx_xxx_____x_x____x_.__x_xxxx_x_xx_xx___x_xx_<X._x___________x_x__x__xxx>(id);
                        if (item == null)
                            return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<___xx_xx___x_x__xx____x>.__xxx___xx_x_xx_xxx_x(new[] { ___xxx__x___x__xx_x_x("/\u0003\u001F\u0013_èâà»ÄÆÅÙÚåöó", "") + id.ToString() }); // JA886
                        #region Get All Relations to this Thought
                        // Each relation is removed by a helper called with its flag set to true.
                        // The first failure returns that helper's errors and leaves any later
                        // relations and items untouched.
                        foreach (var relation in _xxxx__xx_x__xx__x_x_x__.__xx_xxx_____x_x____x_.___xxxx___xx___xxx___xxx(item.Id))
                        {
                            var relationResult = _xxx______xxxxxx_xx_(_xxxx__xx_x__xx__x_x_x__, relation.Id, true);
                            if (!relationResult._x_x__xx_____x__x__x_x__())
                                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<___xx_xx___x_x__xx____x>.__xxx___xx_x_xx_xxx_x(relationResult.Errors);
                        }
                        #endregion Get All Relations to this Thought

                        #region Get All Calendar Events
                        // Calendar events tied to the item are detached rather than deleted: each
                        // one's source id is cleared, its source type is reset, and the event is
                        // saved through the update helper.
                        foreach (var calendarEvent in _xx_xx_xxxx_xxx_xx_____(_xxxx__xx_x__xx__x_x_x__.___x__x_xx__xxx______xxx, item.Id, false).CalendarEvents)
                        {
                            calendarEvent.SourceId = null;
                            calendarEvent.SourceType = _xxxxx___xxx_x_xx___x__x.__xxx_x__x_____xx____x_._x_x_xxx_x_____xxx____x;
                            _xx_xxx___x____(_xxxx__xx_x__xx__x_x_x__, calendarEvent.Id, __xx_x_____x_xx_x___x__.___xx_x_x_xx__x___x_, null);
                        }
                        #endregion Get All Calendar Events

                        ___xxxx_xxxxxx_x_x_x_xx_._x__x___x___x_xxx__x_xx_(_xxxx__xx_x__xx__x_x_x__.___x__x_xx__xxx______xxx, item.Id);

                        #region Set Thought Inactive
                        _xxxx__xx_x__xx__x_x_x__.__xx_xxx_____x_x____x_._xxxxx__xxxx___x__x__xxx(item);
                        #endregion Set Thought Inactive

                        // The deletion record uses the item's own name and is written before the
                        // removed record is built from the item.
                        ____xxxxx_xxxx_xxxx_(_xxxx__xx_x__xx__x_x_x__, item, X._xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.Deleted, item.Name, null);
                        // The removed record is a separate object built from the item and added to
                        // its own set; the item itself stays in the repository after being
                        // deactivated.
                        var removed = X._xxx_xxxxx_xx___x_xxxx_._xx_x__x_x__x_xxxxx__(item);
                        _xxxx__xx_x__xx__x_x_x__.__xx_xxx_____x_x____x_._x_x_x___x_xx__xxx__xx_x<X._xxx_xxxxx_xx___x_xxxx_>(removed);

                        #region Remove Links
                        // Link caches for both end thoughts are cleared by id. The two stores then
                        // see the removed record as Delete and then Insert, and the item as Insert
                        // and then Delete.
                        _xxxx__xx_x__xx__x_x_x__.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx.__x_x___x_xx_x_xx_xxx__x(___xx__xxxxxx_x_xx___x_x._xxx_x__x_x_x_xxxx_x_xx_.__xxx__x__xxx___xxxx__(item.ThoughtIdA));
                        _xxxx__xx_x__xx__x_x_x__.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx.__x_x___x_xx_x_xx_xxx__x(___xx__xxxxxx_x_xx___x_x._xxx_x__x_x_x_xxxx_x_xx_.__xxx__x__xxx___xxxx__(item.ThoughtIdB));
                        _xxxx__xx_x__xx__x_x_x__.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx(removed, _x___x__xxxxx_xx_____x_.Delete);
                        _xxxx__xx_x__xx__x_x_x__.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx(item, _x___x__xxxxx_xx_____x_.Insert);
                        _xxxx__xx_x__xx__x_x_x__.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_(removed, _x___x__xxxxx_xx_____x_.Insert);
                        _xxxx__xx_x__xx__x_x_x__.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_(item, _x___x__xxxxx_xx_____x_.Delete);
                        #endregion Remove Links

                        #region Cleanup Relationship Thoughts
                        // For these two meanings, thought B loses its type and is saved, and a
                        // SetType record naming thought A is written. The change is reported
                        // before and after the update.
                        if (item.Meaning == __xxxxxx_xx_x__xx__._xxx_x_x___xx__x_x___x_x || item.Meaning == __xxxxxx_xx_x__xx__._____x_x_xx_x____xx_x_) // JA201 JA202 JA231
                        {
                            #region Rename B on Metadata
                            var thoughtB = _xxxx__xx_x__xx__x_x_x__.__xx_xxx_____x_x____x_.__x_xxxx_x_xx_xx___x_xx_<X.____xx__xx_x___x_xxxx_x_>(item.ThoughtIdB);
                            var thoughtA = _xxxx__xx_x__xx__x_x_x__.__xx_xxx_____x_x____x_.__x_xxxx_x_xx_xx___x_xx_<X.____xx__xx_x___x_xxxx_x_>(item.ThoughtIdA);
                            _xxxx__xx_x__xx__x_x_x__.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx(thoughtB, _x___x__xxxxx_xx_____x_.Update);
                            thoughtB.TypeId = null;
                            _xxxx__xx_x__xx__x_x_x__.__xx_xxx_____x_x____x_._xx_x____xxxxxxx__x__xx(thoughtB, true);
                            ____xxxxx_xxxx_xxxx_(_xxxx__xx_x__xx__x_x_x__, thoughtB, X._xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.SetType, thoughtA.Name, null); // JA923
                            _xxxx__xx_x__xx__x_x_x__.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_(thoughtB, _x___x__xxxxx_xx_____x_.Update);
                            #endregion Rename B on Metadata
                        }
                        // This meaning, and the one checked below, each trigger their own pair of
                        // cache and store refresh calls after the type change above.
                        if (item.Meaning == __xxxxxx_xx_x__xx__._____x_x_xx_x____xx_x_) // JA202
                        {
                            _xxxx__xx_x__xx__x_x_x__.__x_x__xxxxx____x____xx._xx___x_x__xxxxxxxx__x_x();
                            _xxxx__xx_x__xx__x_x_x__.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx.____xxxxxxxxxx_x_x_x_xxx();
                        }
                        if (item.Meaning == __xxxxxx_xx_x__xx__.__xx_xxx___x__xxx_x___x) // JA223
                        {
                            _xxxx__xx_x__xx__x_x_x__.__x_x__xxxxx____x____xx.__xxx_x__xxxxx_______();
                            _xxxx__xx_x__xx__x_x_x__.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx.___x_x_xxxxxxx___x__xx_x();
                        }
                        #endregion Cleanup Relationship Thoughts
                        #region Delete from cache
                        // The ids of both end thoughts go to the cache as the last step for each
                        // item.
                        _xxxx__xx_x__xx__x_x_x__.__x_x__xxxxx____x____xx._x_xx_xxx_xxxx_xx_xx__(new[] { item.ThoughtIdA, item.ThoughtIdB });
                        #endregion Delete from cache
                    }
                }
                // After the loop, the full id list goes to the cache in one call, including ids
                // that were skipped.
                _xxxx__xx_x__xx__x_x_x__.__x_x__xxxxx____x____xx._xxxx__x__xxx______xx_x(__xxxxxxxx_xxxx______xx.ToArray());
                return ____x__xxxxx____x__x_xx_(null);
            }
            catch (Exception ex)
            {
                // Any exception is logged with a fixed code, and control falls through to an error
                // result with a null error list; work done before the exception stays in place.
                ____xxxx___x__xx_x_xxxxx._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.ToString()), 754); // JA904
            }
            return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<___xx_xx___x_x__xx____x>.__xxx___xx_x_xx_xxx_x((List<string>)null);
        }
        /// <summary>
        /// Gets the thoughts for the given ids.
        /// </summary>
        /// <param name="_xx__x_xx_xxxx_____x_">Context of the current Brain</param>
        public __xxx__xxx_x__xx.___xxxxxx__x__x__xxxx___ _xx_x_xx_xxx_x_xx__xxxx_(_x___x__xxxx___xx__x___x _xx__x_xx_xxxx_____x_, HashSet<Guid> ___x___x__x___x_xxxxxxx, bool ___xx___xx_xxx__x_xxxxx)
        {
            // This is the same early check as in the single-thought reader, so no connection is
            // opened when it fails.
            if (!_xx__x_xx_xxxx_____x_._xxxxxx_xx______xx_x_xx_)
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx.___xxxxxx__x__x__xxxx___>.__x_x__x_x____x_x_xxxxx();
            using (var connection = _xx__xx_____x__x____xx__.__x_xx_xxx_xxx_xx__xx_xx(_xx__x_xx_xxxx_____x_))
            {
                try
                { 
                    // The id set and the boolean go straight to the connection's query, so
                    // duplicates are already impossible in the requested ids.
                    var thoughts = connection.____x_x____xxxx____x___x(___x___x__x___x_xxxxxxx, ___xx___xx_xxx__x_xxxxx);
                    // For a PublicReader context, StandardGroup thoughts are removed after the
                    // query, so such a caller can get back fewer thoughts than the ids it asked
                    // for.
                    if (_xx__x_xx_xxxx_____x_._x____xx__xxxx_xx__xxxx == X.____xxxx_x__xx__x__x___.PublicReader)
                        thoughts.RemoveAll(_ => _.ACType == CoreACType.StandardGroup);
                    return __xxx__xxx_x__xx.___xxxxxx__x__x__xxxx___._xxxxxx______xx__xx__xx_(thoughts);
                }
                catch (Exception ex)
                {
                    // Failures are logged with a fixed code. With a debugger attached the
                    // exception is rethrown; otherwise the method returns an error result with a
                    // null error list.
                    ____xxxx___x__xx_x_xxxxx._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("Ú\u0098Ò", "MGg¥?Ö\u0093ç"), ex), 776);
                    if (System.Diagnostics.Debugger.IsAttached)
                        throw;
                }
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx.___xxxxxx__x__x__xxxx___>.__xxx___xx_x_xx_xxx_x((List<string>)null);
            }
        }
    }
}
