/*
 * Loads single records for a session, marks batches of records as forgotten, and merges
 * comma-separated lists. The batch method checks a session flag, loads the requested records
 * through a helper, and keeps only those without a forgotten time. For each of them it makes
 * session calls with the record and its linked ids, stamps the forgotten time, and clears the sync
 * ids. Failures in the two record methods are logged with a numeric code, rethrown only when a
 * debugger is attached, and otherwise turned into a failure result with a null error list.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.Linq;
using WelreLio.Sys;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;

namespace WelreLio.____x___xxxxx_x_xx_xxxx
{
    public partial class __x__x_x__x____xxx__xx
    {
        /// <summary>
        /// Returns a failure with one message when the store has no record for the id. When the
        /// session's role is PublicReader and the record's ACType is 1, it returns the
        /// parameterless result instead of the record. Otherwise it wraps the loaded record.
        /// </summary>
        private _x___x_xxx__x_x__x__x._xxxx_x_x_xxxxx______xx_ _x____xx__xxxx_x__xxx(__x_x_xxxxxxxxx_xxx__x_ session, _x_____xx__xxx_xxxx__x.___xx_xx_xxx___xxx___ store, Guid thoughtId)
        {
            try
            {
                var sentence = store._xx___x_x_x_xxx___xxx__x<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>(thoughtId);
                if (sentence == null)
                {
                    return _x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<_x___x_xxx__x_x__x__x._xxxx_x_x_xxxxx______xx_>.__xxxx__xx___x__x__x_x_x(new[] { __xxxx__xxx__x_xx____xx_("ÉÌÄÇÞ¨³î»³\u0097Ê\u0097\u0097uij", "\u000B}ÅO\u0082¤¶\u009F") });
                }
                if (session.____x_xx_xx_x____xx__x_ == _xxx____x_xx_xx___x__xxx._x_x_x_x___x_xxxx______.PublicReader && sentence.ACType == 1)
                {
                    return _x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<_x___x_xxx__x_x__x__x._xxxx_x_x_xxxxx______xx_>.___x__x_x_xxxxx_xxxx__xx();
                }
                return _x___x_xxx__x_x__x__x._xxxx_x_x_xxxxx______xx_._xx______x____xx_xx__(sentence);
            }
            catch (Exception x)
            {
                _xx__x___xx_xxx_xx____x_.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_("c/[", "ÉôâvÁ"), x), 2387);
                if (Debugger.IsAttached)
                {
                    throw;
                }
            }
            // Reached only after an exception was caught and logged with no debugger attached.
            return _x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<_x___x_xxx__x_x__x__x._xxxx_x_x_xxxxx______xx_>.__xxxx__xx___x__x__x_x_x((List<string>)null);
        }

        public _x___x_xxx__x_x__x__x.__x__x__xxxx_xx______x_ _xx_xxxxx__xx_xx_______(__x__xxxxxxxxx_xxx____x session, List<Guid> thoughtIds)
        {
            // When the session flag is false, nothing is loaded and the parameterless result comes
            // back at once.
            if (!session._____x_x_xx___xx______x._xxxx_xx_x_x__x_x_x__x_)
            {
                return _x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<_x___x_xxx__x_x__x__x.__x__x__xxxx_xx______x_>.___x__x_x_xxxxx_xxxx__xx();
            }

            // The HashSet drops duplicate ids before loading. The later call at the end of the
            // method still passes the caller's full list, duplicates included.
            var result = ____xx_x__xxxx__xx_xx_x(session._____x_x_xx___xx______x, new HashSet<Guid>(thoughtIds), false);
            if (!result._x__xxxx___x_xxx__xxx__())
            {
                return _x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<_x___x_xxx__x_x__x__x.__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x(result.Errors);
            }
            // This is a deferred query, so Count, ElementAt and the foreach each run the filter
            // over result.Thoughts again.
            var remembered = result.Thoughts.Where(t => !t.ForgottenDateTime.HasValue);
            switch (remembered.Count())
            {
                case 0:
                    // Returns success when every loaded record is already forgotten. This skips
                    // the final call that takes all the ids.
                    return _x___x_xxx__x_x__x__x.__x__x__xxxx_xx______x_._x__x_x_x_x______x_x__xx(null);
                case 1:
                    // Exactly one record passes its name along. With two or more, the next branch
                    // passes an empty array.
                    session.________x_x_x__x__xxx_x(__xxxx__xxx__x_xx____xx_("", "T\u0094:êü"), new string[] { remembered.ElementAt(0).Name });
                    break;
                default:
                    session.________x_x_x__x__xxx_x(__xxxx__xxx__x_xx____xx_("k+(<t'\u0007\u001D\u0011\u0018ðØ÷õÅÄÚÜÓ\u00AD", "fmlýø"), new string[] { });
                    break;
            }
            try
            {
                foreach (var thought in remembered)
                {
                    session.__xxxx_____xx___xxxx_xx._xx_x____x__xxx____x___.__xx_xx_x_xxxx__xx____x_(_x___xxxxx_xxxx______x._x__xx___xxxx__xx__xx__.__x___xxxxx__xxxx__xx__x(thought.Id)._x__x_x_xxxx____x___x());
                    session.__xxxx_____xx___xxxx_xx._xx_x____x__xxx____x___.__xx_xx_x_xxxx__xx____x_(_x___xxxxx_xxxx______x._x__xx___xxxx__xx__xx__.___x__x______x__xx_x__xx(thought).__xx___xxx____x__x_xxxxx());
                    // Fetches the ids linked to this record so that each one gets the same session
                    // call as the record.
                    var linked = __xxx_x______xxxxxxx__x(session._____x_x_xx___xx______x, thought.Id, true, true, true);
                    if (linked._x__xxxx___x_xxx__xxx__())
                    {
                        foreach (var id in linked.Item)
                        {
                            session.__xxxx_____xx___xxxx_xx._xx_x____x__xxx____x___.__xx_xx_x_xxxx__xx____x_(_x___xxxxx_xxxx______x._x__xx___xxxx__xx__xx__.__x___xxxxx__xxxx__xx__x(id).__xx___xxx____x__x_xxxxx());
                        }
                    }
                    else
                    {
                        // A failed link lookup is only logged with code 2431. The record is still
                        // marked forgotten.
                        _xx__x___xx_xxx_xx____x_.___xxxxx_xxxxxxxx___x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_("", "\\BØæÕ\u001BÝÉ;k") + string.Format("{0}", thought.Id) + __xxxx__xxx__x_xx____xx_("A\u001F\u0006\u001A\u0011¤åýí\u0080ÒÞÑÝ·¯ñ¬·\u0083Í\u0090\u0092pz}yfV_[K';<.", ""), new object[] { }), 2431);
                    }
                    // The same session call is made with Update before and after the fields
                    // change, so the record is passed in its old and new states.
                    session.__xxxx_____xx___xxxx_xx.__xxxx__xx__x_xx__x__xx(thought, _xxx____x_xx_xx___x__xxx._x__x__x___xxx___x_x___.Update);
                    thought.ForgottenDateTime = DateTime.UtcNow;
                    thought.SyncUpdateDateTime = DateTime.UtcNow;
                    // Clearing both sync ids along with the new SyncUpdateDateTime leaves the
                    // record without its previous sent or received sync ids.
                    thought.SyncReceivedId = null;
                    thought.SyncSentId = null;
                    session._x____x_xxx_xxxx__x_x._____x_xxx_x__xx_____xx_(thought, false, true, false);
                    ____x_____xx_x_x_x__x_xx(session, (_xxx____x_xx_xx___x__xxx._x_xxx___x_xxxxxx__xxxxx)thought, _xxx____x_xx_xx___x__xxx.__xx__x_xx___xxx_____x.__x_xxx___xxxx__x__xxx__.Forgot, null, null);
                    session.__xxxx_____xx___xxxx_xx.__x_x__xxx_x_xxxxx___x__(thought, _xxx____x_xx_xx___x__xxx._x__x__x___xxx___x_x___.Update);
                }

                // Runs only after the loop has finished without an exception, and it receives
                // every requested id.
                session._xxx_x__xxx__xxxx_xx____._xx___x_____xx___xxxx(thoughtIds.ToArray());
                return _x___x_xxx__x_x__x__x.__x__x__xxxx_xx______x_._x__x_x_x_x______x_x__xx(null);
            }
            catch (Exception ex)
            {
                _xx__x___xx_xxx_xx____x_.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_("Ì\u008E¸", "\u0005êÐö²É\\ælt\u0012Ä»"), ex), 2448);
                if (Debugger.IsAttached)
                {
                    throw;
                }
            }
            return _x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<_x___x_xxx__x_x__x__x.__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x((List<string>)null);
        }
        /// <summary>
        /// Appends each item of added that existing does not already contain, comparing trimmed
        /// items without regard to case, and returns the existing text with its casing kept. If
        /// either input is null, the other is returned. Example: existing "a, B" and added "b,c"
        /// give the lookup list ["a","b"]. "b" is skipped and "c" is appended after the separator.
        /// </summary>
        static string _xx_xxxx___xxx______xxx_(string existing, string added)
        {
            if (existing == null)
                return added;
            if (added == null)
                return existing;
            // Lowercased and trimmed copies are used only for lookup. The returned string is built
            // from the original existing text.
            List<string> sp1 = existing.ToLower().Split(new[] { ',' }).ToList();
            for (int e = 0; e < sp1.Count; e++)
            {
                sp1[e] = sp1[e].Trim();
            }
            var sp2 = added.Split(new[] { ',' });
            for (int e = 0; e < sp2.Length; e++)
            {
                sp2[e] = sp2[e].Trim();
            }

            foreach (var e in sp2)
            {
                if (!sp1.Contains(e.ToLower()))
                {
                    existing += __xxxx__xxx__x_xx____xx_("ÄÏ", "\u001Eë\u009ADë-6©") + e;
                    // Recording each appended item means that a repeat within added, such as
                    // "c,C", is appended only once.
                    sp1.Add(e.ToLower());
                }
            }

            return existing;
        }
    }
}
