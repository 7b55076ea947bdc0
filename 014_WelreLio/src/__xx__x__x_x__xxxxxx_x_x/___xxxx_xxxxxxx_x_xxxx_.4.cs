/*
 * Carries three members of a partial class: a single-thought lookup, a bulk "forget" operation and
 * a comma-list merge helper. The lookup reads one thought from a store and refuses it when a
 * PublicReader asks for a thought whose ACType is 1. The forget operation loads the requested
 * thoughts through a helper and, for each thought not yet forgotten, queues items on the session,
 * stamps it as forgotten and saves it. Both lookup and forget log exceptions, rethrow them only
 * under an attached debugger, and otherwise return a failure that has a null error list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x____xxxx_x_x____xxxx_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x
{
    public partial class ___xxxx_xxxxxxx_x_xxxx_
    {
        /// <summary>
        /// Returns a failure carrying one message when the id is not in the store, and the same
        /// kind of result as the forget method's precondition failure when the access check blocks
        /// it. Otherwise it wraps the thought itself.
        /// </summary>
        _x_x___x__x__xxxxx___xxx __xxxx_x_xx_xx__xxx__xxx(_xxx____xx_____xx___x_ access, __x_xx_xx_xxxxxx__xx___ store, Guid thoughtId)
        {
            try
            {
                var thought = store._xx_x___x__xx_x_xxxx_x_<_____xxxxx______xx_x___>(thoughtId);
                if (thought == null) {
                    return _xxx__xxx___xxxxxx__x__<_x_x___x__x__xxxxx___xxx>.___xxxx__x____x_x__xxx(new string[] { _xx_xx_xxxxxx_xxx___x("\u0015  #:\u000C\u001FR\u0017ïó®óóÖÄÕ", "") }); }
                // The block applies only when both conditions hold. A PublicReader still gets
                // thoughts whose ACType is anything other than 1, and other roles get every
                // thought.
                if (access._x_x_xxxxxx__x_xx__x_ == __x_xxxxx____xxxx_x_xx_.__x_x_xx____x_______xx__.PublicReader && thought.ACType == 1) {
                    return _xxx__xxx___xxxxxx__x__<_x_x___x__x__xxxxx___xxx>._x_x__xxx_xxx_xxx_x__xxx(); }
                return _x_x___x__x__xxxxx___xxx.___xx___x____x_xx___x_xx(thought);
            }
            catch (Exception ex)
            {
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("§Ó\u0097", "Û\u009F£½"), ex));
                if (Debugger.IsAttached)
                    throw;
            }
            // Reached only when an exception was caught and not rethrown.
            return _xxx__xxx___xxxxxx__x__<_x_x___x__x__xxxxx___xxx>.___xxxx__x____x_x__xxx((List<string>)null);
        }

        public _____x___x_x_x__xx___x _xx__x_x_xxx_______x___x(__x_xx_x__x_xx_x__x__xx_ session, List<Guid> thoughtIds)
        {
            // If this session flag is false, nothing is loaded or changed.
            if (session.___xx__x_xxxx____xx_xx.__xxxxxxxxxx_x__x_xxxx_x == false) {
                return _xxx__xxx___xxxxxx__x__<_____x___x_x_x__xx___x>._x_x__xxx_xxx_xxx_x__xxx(); }

            // The HashSet drops duplicate ids before loading, so each thought is handled once.
            ___xx_____x__x___x_xxx_x loadResult = ___x__xx_x_xx_x_x__x_x__(session.___xx__x_xxxx____xx_xx, new HashSet<Guid>(thoughtIds), false);
            if (loadResult._xxx__xx__x____x_x_() == false) {
                return _xxx__xxx___xxxxxx__x__<_____x___x_x_x__xx___x>.___xxxx__x____x_x__xxx(loadResult.Errors); }

            // Thoughts that already have a ForgottenDateTime are skipped. The query is deferred,
            // so Count, ElementAt and the foreach below each re-run the filter over
            // loadResult.Thoughts.
            var thoughtsToForget = loadResult.Thoughts.Where(candidate => candidate.ForgottenDateTime.HasValue == false);
            // The count only picks which session call to make. With 0 the method returns success
            // before any change; with 1 the call also receives that thought's name.
            switch (thoughtsToForget.Count())
            {
                case 0: return _____x___x_x_x__xx___x.___x_____xxxxx___x_x_x_x(null);
                case 1: session._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("\u0016$57q \u0002\u0006\u001CçýÄÿñÐËÛÎ", "µ9D\u0010Øü"), thoughtsToForget.ElementAt(0).Name); break;
                default: session._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("\u0088\u008A\u008F\u009D×Gg}qxPxWU%$:<3\r", "¤ô[è¢½")); break;
            }
            try
            {
                foreach (var thought in thoughtsToForget)
                {
                    session.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx._xx_x_x_x___x___x_x_xx_x(____xx_________xx_x_x___.__xx_x__x___xxxx_____xx_(thought.Id)._xx_xxx_x_x_xxx_x__x_x());
                    session.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx._xx_x_x_x___x___x_x_xx_x(____xx_________xx_x_x___.__xxx_x__x____xxx____xx_(thought).__x_xxxx__xxxxxx__x_x_x_());
                    // If collecting child ids fails, the error is logged with the thought's id and
                    // the loop goes on, so the thought is still marked forgotten.
                    var childIdsResult = _xxxxxxxxx__x_______x__(session.___xx__x_xxxx____xx_xx, thought.Id, true, true, true);
                    if (childIdsResult._xxx__xx__x____x_x_())
                        foreach (var childId in childIdsResult.Item)
                            session.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx._xx_x_x_x___x___x_x_xx_x(____xx_________xx_x_x___.__xx_x__x___xxxx_____xx_(childId).__x_xxxx__xxxxxx__x_x_x_());
                    else
                        _xx____xx________xxxx__._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("^~OAQ_b=?w9\0\u0018S\u0008ääîâøÀ\u008BÆÑ¯²©½¨Ã\u0083\u0095\u008B *.@rGE\u0011WYf+;)\u0005\u000C\u0004W", "ó9¶4\u0013fÛB") + thought.Id + _xx_xx_xxxxxx_xxx___x(")g~rI\u000C]U5h:&9\u0005\u001F\u0017YôïëµøÊÙÁÔÞ¿½¦´\u0092\u008C\u0082\u009B\u0087", "\u000E.÷ÔJnµ±@\u009D¡")));

                    // The session gets an Update call on the thought before its fields change and
                    // another after saving, which brackets the edit.
                    session.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_(thought, _xxxx_xx__xxx_x_xxx_xxxx.Update);
                    thought.ForgottenDateTime = DateTime.UtcNow;
                    thought.SyncUpdateDateTime = DateTime.UtcNow;
                    // Both sync ids are cleared together with the new SyncUpdateDateTime.
                    thought.SyncReceivedId = null;
                    thought.SyncSentId = null;
                    session.__x_x_______x_xxxx__x_x._x_xxxxx___x___x_xxxxx_(thought, false, false);
                    _xxxxxxxxx_xx_x_x_x_x_xx(session, thought, _xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.Forgot, null, null);
                    session.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_(thought, _xxxx_xx__xxx_x_xxx_xxxx.Update);
                }
                // Receives every requested id, including ones skipped because they were already
                // forgotten.
                session.___x___x_x_x____x_xx__x._x__xxx___xx_x__x____xx(thoughtIds.ToArray());
                return _____x___x_x_x__xx___x.___x_____xxxxx___x_x_x_x(null);
            }
            catch (Exception ex)
            {
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("[\u0017S", ""), ex));
                if (Debugger.IsAttached)
                    throw;
            }
            return _xxx__xxx___xxxxxx__x__<_____x___x_x_x__xx___x>.___xxxx__x____x_x__xxx((List<string>)null);
        }

        /// <summary>
        /// Merges two comma lists without case-insensitive duplicates. If either side is null, it
        /// returns the other. Example: existing "Red, blue" and additions "BLUE,green" give the
        /// check list ["red","blue"]. BLUE is skipped and green is appended after the separator
        /// string.
        /// </summary>
        static string _x__xxxx_x_x____xx_xx_(string existing, string additions)
        {
            if (existing == null) return additions;
            if (additions == null) return existing;

            // Only this lowercased, trimmed copy is used for comparisons. The returned string
            // keeps the existing text as it was given.
            List<string> existingItems = existing.ToLower().Split(',').ToList();
            for (int index = 0; index < existingItems.Count; ++index)
                existingItems[index] = existingItems[index].Trim();

            string[] newItems = additions.Split(',');
            for (int index = 0; index < newItems.Length; ++index)
                newItems[index] = newItems[index].Trim();

            foreach (var item in newItems)
            {
                if (existingItems.Contains(item.ToLower()) == false)
                {
                    // Additions keep their own casing, trimmed. Recording the lowercased item in
                    // the check list stops a repeat inside additions from being appended twice.
                    existing += (_xx_xx_xxxxxx_xxx___x(":=", "'r]\u001F;\u008A")) + item;
                    existingItems.Add(item.ToLower());
                }
            }
            return existing;
        }
    }
}
