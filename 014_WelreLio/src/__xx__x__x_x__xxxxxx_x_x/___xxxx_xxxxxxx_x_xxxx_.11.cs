/*
 * Reads and updates records of type __x_xx_xx__xx__x_x_xxx through a query or context object, and
 * reports every outcome as a returned result instead of an exception. The query method builds an
 * ordered list of ThoughtIdB values from a connection, with each value appearing once, and keeps
 * only the ids that the record fetch also returns. The four update methods share one sequence:
 * check a context flag, load the record by id, make a set of context calls keyed by that id,
 * capture the old value as a string, assign the new value, save, record the change with its old
 * and new strings, then make a closing call. A failure is logged with a numeric code and returned
 * carrying the exception message, unless a debugger is attached, in which case it is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x____xxxx_x_x____xxxx_x;
using WelreLio._xx_xx_xx_x_x_xx_x___xxx;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x
{
    public partial class ___xxxx_xxxxxxx_x_xxxx_
    {
        /// <summary>
        /// Returns the ThoughtIdB values from the query's records that still resolve to fetched
        /// records, ordered by when they were first modified.
        /// </summary>
        public _xx_xx_x_x_x_xx_x__x____<List<Guid>> ____x_xxx____xx_x_x_xx_(_xxx____xx_____xx___x_ query)
        {
            // When the query flag is false, this returns the generic factory result at once,
            // before any connection is opened.
            if (!query._______x_xxx_x_xx___x_x_)
            {
                return _xxx__xxx___xxxxxx__x__<_xx_xx_x_x_x_xx_x__x____<List<Guid>>>._x_x__xxx_xxx_xxx_x__xxx();
            }

            // The using declaration keeps the connection open until the method returns, so the
            // second fetch below runs while it is still open.
            using var connection = __x_xx__x_x_xx____x__xxx.__x_x____x_x_x_____x_(query);

            // OrderBy sorts by ModificationDateTime before Distinct, and Distinct keeps the first
            // occurrence. For example, (B1 at t=5), (B2 at t=1), (B1 at t=3) sorts to B2, B1, B1
            // and becomes [B2, B1].
            var result = connection.___x_______xx_x_xxx_x_(_____x_xx__x_xx_xxxxx___._x__x_x_x_x___x_x_xx_xxx(query._x______x_____x_xxx__xx_))
                .OrderBy(x => x.ModificationDateTime)
                .Select(x => x.ThoughtIdB)
                .Distinct()
                .ToList();

            // The HashSet passes each id only once to the fetch.
            var thoughts = ___x__xx_x_xx_x_x__x_x__(query, new HashSet<Guid>(result), true);
            // If the fetch check fails, the message is logged under code 6574 and a result built
            // from a single string is returned in place of the id list.
            if (!thoughts._xxx__xx__x____x_x_())
            {
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(
                    _xx_xx_xxxxxx_xxx___x("u[($*2}\u0010\u0004R\u0015ïæêµèËÅÄß×²¾ô¯\u008DÉ\u0086\u0096\u0092oiuoG\t@^P6", "[ú£9\u0083"),
                    Array.Empty<object>()), 6574);

                return _xxx__xxx___xxxxxx__x__<_xx_xx_x_x_x_xx_x__x____<List<Guid>>>.___xxxx__x____x_x__xxx(new[]
                {
                    _xx_xx_xxxxxx_xxx___x("äÈÙÛÛ¡ì§µÁ\u0084\u0080\u0097\u0099%x{uTOGBN", "")
                });
            }

            // Intersect keeps the order of result and yields each id once. For example, [B2, B1]
            // intersected with fetched ids {B1} gives [B1], so ids with no fetched record are
            // dropped.
            result = result.Intersect(thoughts.Thoughts.Select(x => x.Id)).ToList();

            return _xx_xx_x_x_x_xx_x__x____<List<Guid>>.__xxx__xxx____xxx___x_xx(result);
        }

        /// <summary>
        /// Renames one record and returns the updated record wrapped in a result. A failure in any
        /// step is returned as a result holding the exception message.
        /// </summary>
        public _x__x_xx_x_____x_______ ____x_xxx___x__x__xx_(__x_xx_x__x_xx_x__x__xx_ context,
            Guid thoughtId, string newName)
        {
            // This is the same context flag checked by every update method, and it stops the
            // method before the record is loaded.
            if (!context.___xx__x_xxxx____xx_xx.__xxxxxxxxxx_x__x_xxxx_x)
            {
                return _xxx__xxx___xxxxxx__x__<_x__x_xx_x_____x_______>._x_x__xxx_xxx_xxx_x__xxx();
            }

            try
            {
                // If loading by id throws, control goes to the catch block, and none of the calls
                // below are made.
                var thought = context.__x_x_______x_xxxx__x_x._xx_x___x__xx_x_xxxx_x_<__x_xx_xx__xx__x_x_xxx>(thoughtId);

                // newName is replaced by the helper's output before use, so the stored name and
                // the logged new value are that output, not the raw argument.
                newName = _____x_xx___x_xx__xxx_xx._x__xxxx_____x__x____xx_(newName);

                context._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("#\u0013àä¼ÊÅÓâÜÒ¨\u0084°µº", "½øRm\u001Cü¼Úf"),
                    Array.Empty<string>());

                // These preparatory calls run after the load and before the property changes. Each
                // is keyed by the record's id.
                context.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx.__xxxx_xxxxxx_x_xx_(new _x___xx___x___x_____(thought.Id));

                context.___x___x_x_x____x_xx__x._x_xxx_x__x__xxx__x__xxx(new[] {thoughtId});

                // This call takes Update and runs while the record still holds its old value. It
                // is paired with the matching call after the save.
                context.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_<__x_xx_xx__xx__x_x_xxx>(thought, _xxxx_xx__xxx_x_xxx_xxxx.Update);

                // The old name must be read before the assignment, or the recorded change would
                // show the new name twice.
                var oldName = thought.Name;
                thought.Name = newName;

                // The record is saved with flags true and false before the change is recorded.
                context.__x_x_______x_xxxx__x_x._x_xxxxx___x___x_xxxxx_<__x_xx_xx__xx__x_x_xxx>(thought, true, false);

                // The new value is read back from the record after assignment, so the recorded
                // change shows what was actually stored.
                _xxxxxxxxx_xx_x_x_x_x_xx(context, (__xx_xx_______x___xxx___)thought,
                    _xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.ChangedName, oldName, thought.Name);

                // This closing call takes Update and runs only after the save and the change
                // record succeed.
                context.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_<__x_xx_xx__xx__x_x_xxx>(thought, _xxxx_xx__xxx_x_xxx_xxxx.Update);

                return _x__x_xx_x_____x_______._x__x__x___xx_xxx_xx__(thought);
            }
            catch (Exception e)
            {
                // The exception is formatted into the message and logged under code 6610.
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(
                    _xx_xx_xxxxxx_xxx___x("a\u0011U", ""), new object[] {e}), 6610);

                if (System.Diagnostics.Debugger.IsAttached)
                {
                    // A bare throw rethrows the same exception with its original stack trace.
                    throw;
                }

                // Without a debugger, callers get a result holding e.Message instead of an
                // exception.
                return _xxx__xxx___xxxxxx__x__<_x__x_xx_x_____x_______>.___xxxx__x____x_x__xxx(new[] {e.Message});
            }
        }

        /// <summary>
        /// Changes a record's color property. The nullable newColor means null can be stored as the
        /// new value.
        /// </summary>
        public _x__x_xx_x_____x_______ __xxxx_x_xx_xx___xx__xxx(__x_xx_x__x_xx_x__x__xx_ context,
            Guid thoughtId, __xxxx_xxxxxx_x__xxxxx? newColor)
        {
            if (!context.___xx__x_xxxx____xx_xx.__xxxxxxxxxx_x__x_xxxx_x)
            {
                return _xxx__xxx___xxxxxx__x__<_x__x_xx_x_____x_______>._x_x__xxx_xxx_xxx_x__xxx();
            }

            try
            {
                var thought = context.__x_x_______x_xxxx__x_x._xx_x___x__xx_x_xxxx_x_<__x_xx_xx__xx__x_x_xxx>(thoughtId);
                context._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("\u0017'48p6\t\u00076èæäÕòÈÄÀ", "N¼jÌ%\u0089"),
                    Array.Empty<string>());
                context.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx.__xxxx_xxxxxx_x_xx_(new _x___xx___x___x_____(thought.Id));
                context.___x___x_x_x____x_xx__x._x_xxx_x__x__xxx__x__xxx(new[] {thoughtId});
                context.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_<__x_xx_xx__xx__x_x_xxx>(thought, _xxxx_xx__xxx_x_xxx_xxxx.Update);

                // The same helper turns both the old and the new color into strings, so the
                // recorded values are formatted alike, including a null value.
                var colorString = __xx______xxxx_xxxxxxx_x(thought.__xx___xx__xxxx_x____x);
                thought.__xx___xx__xxxx_x____x = newColor;
                context.__x_x_______x_xxxx__x_x._x_xxxxx___x___x_xxxxx_<__x_xx_xx__xx__x_x_xxx>(thought, true, false);
                _xxxxxxxxx_xx_x_x_x_x_xx(context, (__xx_xx_______x___xxx___)thought,
                    _xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.ChangedColor, colorString, __xx______xxxx_xxxxxxx_x(thought.__xx___xx__xxxx_x____x));
                context.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_<__x_xx_xx__xx__x_x_xxx>(thought, _xxxx_xx__xxx_x_xxx_xxxx.Update);

                return _x__x_xx_x_____x_______._x__x__x___xx_xxx_xx__(thought);
            }
            catch (Exception e)
            {
                // This path logs under code 6645. Otherwise it handles failures the same way as
                // the rename method.
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(
                    _xx_xx_xxxxxx_xxx___x("d\u0016P", "¨¸KrvßÁ"), new object[] {e}), 6645);

                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }

                return _xxx__xxx___xxxxxx__x__<_x__x_xx_x_____x_______>.___xxxx__x____x_x__xxx(new[] {e.Message});
            }
        }

        /// <summary>
        /// Changes a record's Thickness to newThickness, following the same sequence as the other
        /// update methods.
        /// </summary>
        public _x__x_xx_x_____x_______ __xxxx___x__xxx__xx__(__x_xx_x__x_xx_x__x__xx_ context,
            Guid thoughtId, int newThickness)
        {
            if (!context.___xx__x_xxxx____xx_xx.__xxxxxxxxxx_x__x_xxxx_x)
            {
                return _xxx__xxx___xxxxxx__x__<_x__x_xx_x_____x_______>._x_x__xxx_xxx_xxx_x__xxx();
            }

            try
            {
                var thought = context.__x_x_______x_xxxx__x_x._xx_x___x__xx_x_xxxx_x_<__x_xx_xx__xx__x_x_xxx>(thoughtId);
                context._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("\u0097§´¸ð¶\u0089\u0087¶kg{CvLOXT$;<", "ä3\u008D\u001DV"),
                    Array.Empty<string>());
                context.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx.__xxxx_xxxxxx_x_xx_(new _x___xx___x___x_____(thought.Id));
                context.___x___x_x_x____x_xx__x._x_xxx_x__x__xxx__x__xxx(new[] {thoughtId});
                context.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_<__x_xx_xx__xx__x_x_xxx>(thought, _xxxx_xx__xxx_x_xxx_xxxx.Update);

                // The int is turned into a string for the change record. For example, a change
                // from 2 to 5 is recorded as "2" and "5".
                var oldThickness = thought.Thickness.ToString();
                thought.Thickness = newThickness;
                context.__x_x_______x_xxxx__x_x._x_xxxxx___x___x_xxxxx_<__x_xx_xx__xx__x_x_xxx>(thought, true, false);
                _xxxxxxxxx_xx_x_x_x_x_xx(context, (__xx_xx_______x___xxx___)thought,
                    _xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.ChangedThickness, oldThickness, thought.Thickness.ToString());
                context.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_<__x_xx_xx__xx__x_x_xxx>(thought, _xxxx_xx__xxx_x_xxx_xxxx.Update);

                return _x__x_xx_x_____x_______._x__x__x___xx_xxx_xx__(thought);
            }
            catch (Exception e)
            {
                // This path logs under code 6680.
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(
                    _xx_xx_xxxxxx_xxx___x("Àò´", ",a3úy\u0095\"gm<ËJø\u008A"), new object[] {e}), 6680);

                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }

                return _xxx__xxx___xxxxxx__x__<_x__x_xx_x_____x_______>.___xxxx__x____x_x__xxx(new[] {e.Message});
            }
        }

        /// <summary>
        /// Changes a record's Relation. Unlike the public update methods, it also makes calls for
        /// the record's ThoughtIdA and ThoughtIdB.
        /// </summary>
        private _x__x_xx_x_____x_______ ___x___xxx_xx__xxx___xxx(__x_xx_x__x_xx_x__x__xx_ context,
            Guid thoughtId,
            _x_xx_x__x_x__x_xxx__x__ newRelation)
        {
            if (!context.___xx__x_xxxx____xx_xx.__xxxxxxxxxx_x__x_xxxx_x)
            {
                return _xxx__xxx___xxxxxx__x__<_x__x_xx_x_____x_______>._x_x__xxx_xxx_xxx_x__xxx();
            }

            try
            {
                var thought = context.__x_x_______x_xxxx__x_x._xx_x___x__xx_x_xxxx_x_<__x_xx_xx__xx__x_x_xxx>(thoughtId);
                context._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("\xA001Ò¤¤£¢¡¦¢F*Â¡¹¯²±´ÇH@âßç", "ËÌw\u0084åü"),
                    Array.Empty<string>());
                context.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx.__xxxx_xxxxxx_x_xx_(new _x___xx___x___x_____(thought.Id));
                // One call is made for each end, ThoughtIdA and ThoughtIdB, in addition to the
                // call keyed by the record's own id.
                context.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx._xx_x_x_x___x___x_x_xx_x(
                    ____xx_________xx_x_x___.__xx_x__x___xxxx_____xx_(thought.ThoughtIdA));
                context.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx._xx_x_x_x___x___x_x_xx_x(
                    ____xx_________xx_x_x___.__xx_x__x___xxxx_____xx_(thought.ThoughtIdB));
                context.___x___x_x_x____x_xx__x._x_xxx_x__x__xxx__x__xxx(new[] {thoughtId});
                // Both end ids are passed together in one array, and this call follows the call
                // that takes only thoughtId.
                context.___x___x_x_x____x_xx__x._x__xxx___xx_x__x____xx(new[] {thought.ThoughtIdA, thought.ThoughtIdB});
                context.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_<__x_xx_xx__xx__x_x_xxx>(thought, _xxxx_xx__xxx_x_xxx_xxxx.Update);

                // Relation is turned into a string with ToString before it is overwritten, and the
                // new value is turned into a string the same way.
                var oldRelation = thought.Relation.ToString();
                thought.Relation = newRelation;
                context.__x_x_______x_xxxx__x_x._x_xxxxx___x___x_xxxxx_<__x_xx_xx__xx__x_x_xxx>(thought, true, false);
                _xxxxxxxxx_xx_x_x_x_x_xx(context, (__xx_xx_______x___xxx___)thought,
                    _xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.ChangedRelation, oldRelation, thought.Relation.ToString());
                context.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_<__x_xx_xx__xx__x_x_xxx>(thought, _xxxx_xx__xxx_x_xxx_xxxx.Update);

                return _x__x_xx_x_____x_______._x__x__x___xx_xxx_xx__(thought);
            }
            catch (Exception e)
            {
                // This path logs under code 6718 and returns e.Message when no debugger is
                // attached.
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(
                    _xx_xx_xxxxxx_xxx___x("°â¤", "\u0016ê*\u00A0\u001E\u001B¾Ü[xi\u0012á"), new object[] {e}), 6718);

                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }

                return _xxx__xxx___xxxxxx__x__<_x__x_xx_x_____x_______>.___xxxx__x____x_x__xxx(new[] {e.Message});
            }
        }
    }
}
