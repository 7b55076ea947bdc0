/*
 * Filters a list of entries in two passes: first it drops repeats that match an earlier entry on
 * three fields, then it drops finished-upload entries whose Guid also belongs to an entry of one
 * of the two uncompleted-attachment kinds. The remaining public methods pass the shared field
 * __xx_xx_xxxxx___xx_xxx__ to static methods on ____x_x___x___xx___x____; the time-based queries
 * also pass _xxxxxx_x__xxxxxxxx_xxx_._xxx_x_xxx_xxxxx and a start time, and the callback methods
 * pass an id, a callback and a cancellation source. The private predicate ms decides whether an
 * item passes, based on two boolean fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace WelreLio.____xx_x_xxxxx_xxxxx___
{
    public abstract partial class _xxx__xxx__x____x____x__
    {
        /// <summary>
        /// Returns a new list and leaves the input list unchanged; input order is kept, and an
        /// empty input gives an empty result. Example: if A is uncompleted with Guid X, B is
        /// finished with Guid X and C is finished with Guid Y, the result is A and C.
        /// </summary>
        public List<WelreLio._xxxxxx___xxx____xx_x__x.__x_xx_x_xx__x__x__xx___> _xxxx__xx______x_x___xx_(List<WelreLio._xxxxxx___xxx____xx_x__x.__x_xx_x_xx__x__x__xx___> entries)
        {
            List<WelreLio._xxxxxx___xxx____xx_x__x.__x_xx_x_xx__x__x__xx___> distinctEntries = new();
            foreach (WelreLio._xxxxxx___xxx____xx_x__x.__x_xx_x_xx__x__x__xx___ entry in entries)
            {
                // Each entry is compared with every entry already kept, using == on the enum
                // field, the Guid field and a third field, so the work grows with the square of
                // the list length. Only the first entry of each matching group is kept.
                WelreLio._xxxxxx___xxx____xx_x__x.__x_xx_x_xx__x__x__xx___ duplicate = distinctEntries.FirstOrDefault(e =>
                    e._________x____xx___xx_ == entry._________x____xx___xx_ &&
                    e.___x______xxxx_________ == entry.___x______xxxx_________ &&
                    e._x_xx___xx_x_x__x__xx_x_ == entry._x_xx___xx_x_x__x__xx_x_);
                if (duplicate == null)
                {
                    distinctEntries.Add(entry);
                }
                else
                {
                    _ = _xx__x_xxxxx_x_x_____x_x("", "´;$GîY\u009BðSVIØ«") + duplicate._xx___xxxx_x_x_xx___x_ +
                        _xx__x_xxxxx_x_x_____x_x("»¾", "R&\u0095\u0089Ea´") + duplicate._________x____xx___xx_ +
                        _xx__x_xxxxx_x_x_____x_x("·\u0082", "\"^.ì\u008Ao") + duplicate.___x______xxxx_________ +
                        _xx__x_xxxxx_x_x_____x_x("vA", "\u0016@©ZÃo7o") + duplicate._x_xx___xx_x_x__x__xx_x_ +
                        _xx__x_xxxxx_x_x_____x_x("=.eWNzg", "") + entry._xx___xxxx_x_x_xx___x_ +
                        _xx__x_xxxxx_x_x_____x_x("\u00A0³", "øªÌ\u001C#BY\u008A'+") + entry._________x____xx___xx_ +
                        _xx__x_xxxxx_x_x_____x_x("[^", "q\u000Bs\u0087\rIà-") + entry.___x______xxxx_________ +
                        _xx__x_xxxxx_x_x_____x_x("\u000C\u0007", "") + entry._x_xx___xx_x_x__x__xx_x_;
                }
            }
            // The second pass runs only over the entries that survived the first pass, so each
            // kept entry is checked once.
            List<WelreLio._xxxxxx___xxx____xx_x__x.__x_xx_x_xx__x__x__xx___> result = new();
            // Collects the Guids of entries in either uncompleted-attachment state; a finished
            // entry sharing one of these Guids is left out below.
            List<Guid> uncompletedUploadIds = distinctEntries.Where(e => e._________x____xx___xx_ is WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x__x__xx_xxxx_x__x.GeneralChatUploadUncompletedAttachment or WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x__x__xx_xxxx_x__x.AudioChatUploadUncompletedAttachment).Select(e => e.___x______xxxx_________).ToList();
            foreach (WelreLio._xxxxxx___xxx____xx_x__x.__x_xx_x_xx__x__x__xx___ candidate in distinctEntries)
            {
                // An entry is kept if it is not in the finished state, or if no uncompleted entry
                // has its Guid. Entries of every other state pass unchanged.
                if (candidate._________x____xx___xx_ != WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x__x__xx_xxxx_x__x.AttachmentUploadFinished
                    || !uncompletedUploadIds.Contains(candidate.___x______xxxx_________))
                {
                    result.Add(candidate);
                }
            }
            return result;
        }
        /// <summary>
        /// This query and the four after it differ only in which static method they call; each
        /// passes the same two values and the caller's start time, and returns that method's set of
        /// Guids.
        /// </summary>
        public HashSet<Guid> __xxx_xx_xxx__xx____xxx(DateTime since)
        {
            return ____x_x___x___xx___x____.__x_xxxxxxxxx__xxx_x__x_(__xx_xx_xxxxx___xx_xxx__, _xxxxxx_x__xxxxxxxx_xxx_._xxx_x_xxx_xxxxx, since);
        }
        public HashSet<Guid> ___xx__xxxxx_x__xx_x__x_(DateTime since)
        {
            return ____x_x___x___xx___x____.___x_xx__x___xx__x____x_(__xx_xx_xxxxx___xx_xxx__, _xxxxxx_x__xxxxxxxx_xxx_._xxx_x_xxx_xxxxx, since);
        }
        public HashSet<Guid> _x__xxxx__xx_xx__x_(DateTime since)
        {
            return ____x_x___x___xx___x____._____xxx__x__xx_x_____x_(__xx_xx_xxxxx___xx_xxx__, _xxxxxx_x__xxxxxxxx_xxx_._xxx_x_xxx_xxxxx, since);
        }
        public HashSet<Guid> _____xxx_xxx_xxxx_x_xx__(DateTime since)
        {
            return ____x_x___x___xx___x____.__xx_x_xxx_x____x_____x_(__xx_xx_xxxxx___xx_xxx__, _xxxxxx_x__xxxxxxxx_xxx_._xxx_x_xxx_xxxxx, since);
        }
        public HashSet<Guid> ____x_xx_xxxxxx_xxx_xxx_(DateTime since)
        {
            return ____x_x___x___xx___x____.__x___x_xxxxxx__x_xx_xx(__xx_xx_xxxxx___xx_xxx__, _xxxxxx_x__xxxxxxxx_xxx_._xxx_x_xxx_xxxxx, since);
        }
        /// <summary>
        /// Hands the callback and cancellation source on to the static method with the shared
        /// field; this method does not call the callback itself.
        /// </summary>
        public void _x_x_x___xxxxxxx_x_xx___(Action<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx> callback, CancellationTokenSource cancellation)
        {
            ____x_x___x___xx___x____._x_xxxx_x___xx_____x__(__xx_xx_xxxxx___xx_xxx__, callback, cancellation);
        }
        /// <summary>
        /// These four methods also forward a Guid; they differ in the static method they call and
        /// in the item type their callback receives.
        /// </summary>
        public void _x_x____xxx___xx____xxxx(Guid id, Action<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx> callback, CancellationTokenSource cancellation)
        {
            ____x_x___x___xx___x____.__x_xx_x__xxxxxx___x_x_(__xx_xx_xxxxx___xx_xxx__, id, callback, cancellation);
        }
        public void _x__xx___xxx_x__xx_x_xx(Guid id, Action<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___xx_xxxx_xxxx___x_> callback, CancellationTokenSource cancellation)
        {
            ____x_x___x___xx___x____.__xx___x___x____xxx_x__(__xx_xx_xxxxx___xx_xxx__, id, callback, cancellation);
        }
        public void _xx_xx___xxxx__xx_xxxx_(Guid id, Action<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx> callback, CancellationTokenSource cancellation)
        {
            ____x_x___x___xx___x____.__x_____x_x_x___xxx__x__(__xx_xx_xxxxx___xx_xxx__, id, callback, cancellation);
        }
        public void _xxx__xx_____xx____x_xx_(Guid id, Action<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__> callback, CancellationTokenSource cancellation)
        {
            ____x_x___x___xx___x____.__xxx_xx______xxx___x_x(__xx_xx_xxxxx___xx_xxx__, id, callback, cancellation);
        }
        /// <summary>
        /// Returns true when the first flag is set or the item has no ForgottenDateTime. In that
        /// case, if the second flag is also set, an item whose ACType is Challenge is rejected. An
        /// item with a ForgottenDateTime is rejected when the first flag is clear.
        /// </summary>
        private bool ms(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx item)
        {
            if (_xxx____x_xx_x___xx__xx_ || item.ForgottenDateTime == null)
            {
                if (_____xxxxxx__xxx____x__)
                {
                    return item.ACType != WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x__x__xx_xxxx_x__x.Challenge;
                }
                return true;
            }
            return false;
        }
    }
}
