/*
 * Reconciles stored brain records and the users and minds found in a directory tree. One method
 * groups the repository's brains by a key built from two fields, keeps one brain per group and
 * removes the rest, committing once at the end. Another fetches a record by id and, when asked,
 * creates it through an external check and creation call, then reads it again. The directory scan
 * reads each brain folder and its mind folders into user and mind objects, tracking mind numbers
 * across every brain. If any number repeats, it works out free replacement numbers and throws them
 * in an exception instead of returning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using Path = System.IO.Path;

namespace WelreLio.____xx_x_xxxxx_xxxxx___
{
    public partial class ___xxx_x___x__xx___xx_xx : IClientLogic
    {
        /// <summary>
        /// De-dupes brains that share the same user.
        /// Gets a list of real brains and saves a list of duplicate ones that need to be deleted
        /// </summary>
        /// <param name="repository"></param>
        /// <returns></returns>
        private List<_x__x_x___x___x_____xx_x.__x_x____x___xxxx_x_x__> _x__x_x______x_xx_x_____(_xxx____x_x_xx_xx__x_x__._x__x_xx___xxxx_x_x__x_ repository)
        {
            // Only brains that are kept go in this list, and single brains are kept as well, so
            // the caller gets one brain per key.
            var realBrains = new List<_x__x_x___x___x_____xx_x.__x_x____x___xxxx_x_x__>(); // our list of real ones
            var duplicates = new HashSet<_x__x_x___x___x_____xx_x.__x_x____x___xxxx_x_x__>(); // our list of duplicates

            // group the brains that share the same key
            foreach (var group in repository._____________x____xx__x<_x__x_x___x___x_____xx_x.__x_x____x___xxxx_x_x__>()
                         .GroupBy(brain => brain.__x_____xxxxx___xxxxx_xx.ToString() + _x___xx__xx_x___xxxxx__x("Ì", "BQÊ\u0082RO¹÷\u0004a·ûë\u008F") + brain._xxx___x__x___xx__xxx__x.ToString()))
            {
                // Count() walks the group once more; a group of exactly one needs no choice of
                // preferred brain.
                if (group.Count() == 1)
                {
                    // if there's only one, then it's a good brain
                    realBrains.Add(group.Single());
                    continue;
                }

                // otherwise, here is our correct brain that should remain
                #region ... =========== determine the real preferred brain
                var preferred = group.OrderBy(brain => brain._x___xxxx____x___xx_x_x_).First();

                // OrderBy is ascending and stable, so the brain with the smallest ordering value
                // wins; on a tie the one enumerated first from the repository wins.
                realBrains.Add(preferred);
                #endregion
                // all others are duplicates
                foreach (var duplicate in group.Where(brain => brain.__x__xxxx_x_xx__x_x__x != preferred.__x__xxxx_x_xx__x_x__x))
                {
                    // Brains are marked by comparing one identifying field with the preferred
                    // brain's, so any brain sharing that value with the preferred one is kept out
                    // of the delete set.
                    duplicates.Add(duplicate);
                }
            }


            // save the list of ones to delete
            if (duplicates.Count > 0)
            {
                // Removals are queued one by one, and the single commit below writes them
                // together, so nothing is committed when no duplicates were found.
                foreach (var duplicate in duplicates)
                {
                    repository.__xxx_x__x___xxx_x_x___(duplicate);
                }
                repository._xx__x_xxxx_x__xxxx__x__(); // save the list, in case we get killed in the middle of the process at any point
            }

            // Removed duplicates never appear here, so the caller works only with the kept brains.
            return realBrains; // these are cool
        }

        private _x__x_x___x___x_____xx_x._x_xx__xxx______x____xx_ _x__x__xx_x___x__x_x__xx(_xxx____x_x_xx_xx__x_x__._x__x_xx___xxxx_x_x__x_ repository, Guid id, Guid? ownerId = null, bool createIfMissing = false)
        {
            // The first lookup runs in every case; without createIfMissing the method just returns
            // this, which may be null.
            var result = repository._x__x_____x_xx___x__xxx_<_x__x_x___x___x_____xx_x._x_xx__xxx______x____xx_>(id);
            if (createIfMissing)
            {
                // The owner is checked before the lookup result, so asking to create without an
                // owner throws even when the record already exists.
                if (!ownerId.HasValue)
                {
                    throw new ArgumentNullException(nameof(ownerId));
                }

                // Creation happens only when the record is missing and the external check passes
                // for this id and owner; otherwise a null result is returned as is.
                if (result == null && WelreLio._xxxxxx___xxx____xx_x__x._xxx_____xx___x____x__x_.____xx__xx_x_x_xxx____(id, ownerId.Value))
                {
                    _xx__x_xxxxxxxx___x_xx(id, ownerId.Value, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___xxx__x___xx_x__x.____xxxx_x_xx____x__);
                    // The record is read again after creation so that the returned object comes
                    // from the repository.
                    result = repository._x__x_____x_xx___x__xxx_<_x__x_x___x___x_____xx_x._x_xx__xxx______x____xx_>(id);

                    // A null here means creation did not produce a readable record, and this is
                    // reported by throwing rather than by returning null.
                    if (result == null)
                    {
                        throw new Exception(_x___xx__xx_x___xxxxx__x("¡\u008F\u009C\u0090ao2mO\u0007MGY\">4x\u001D\u0014\u000C\u001D\u0015¢ïÿå¾ÈÉÇÛ£º®¿³", "ÿÙ"));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Scans the given directory, loads all users and minds and assigns the minds to their owners.
        /// Returns false if the directory does not exist.
        /// </summary>
        public bool _____xxx_x_x__x_xxx_x_x_(string usersDirectory,
                                                              out List<___x_xxx____x_x__xx_x_x> users,
                                                              out List<_x__xx_xxx_xxx__xxxxxxx> minds)
        {
            // Both out lists are assigned first, so callers get empty lists when the directory is
            // missing and partly filled lists when the duplicate exception is thrown.
            users = new List<___x_xxx____x_x__xx_x_x>();
            minds = new List<_x__xx_xxx_xxx__xxxxxxx>();

            if (!Directory.Exists(usersDirectory))
            {
                return false;
            }

            var usedMinds = new HashSet<int>(); // minds that are already used
            var duplicateMinds = new List<Tuple<int, int>>(); // brain and mind numbers of minds whose number is already used
            ___x_xxx____x_x__xx_x_x user = default;
            _x__xx_xxx_xxx__xxxxxxx mind = default;

            // GetDirectories gives no guaranteed order, so which of two minds with the same number
            // counts as the duplicate depends on the order of enumeration.
            foreach (var brainDirectory in new DirectoryInfo(usersDirectory).GetDirectories())
            {
                var brainFile = Path.Combine(brainDirectory.FullName, ___x_xxx____x_x__xx_x_x._xxx_x_xxxxxx_xxxxxxxx__);
                // Folders whose names don't match the brain pattern are skipped entirely, along
                // with anything inside them.
                var brainMatch = _x_xx___xxx_x_x_x_xxx_.Match(brainDirectory.Name);
                if (brainMatch.Success)
                {
                    // This _could_ be a brain directory, but it might just be a mind directory as well
                    var brainNumber = Int32.Parse(brainMatch.Groups[_x___xx__xx_x___xxxxx__x("ÚÌËÚÎ²", "-\u009E\u0003ÏÁ")].Value);

                    // Brain number 0 needs no brain file; for any other number a missing file
                    // still yields a bare user carrying only its number, and its mind folders are
                    // not scanned.
                    if (!File.Exists(brainFile) && brainNumber != 0)
                    {
                        ___x_xx_xxxx___x____x_.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__xx_x___xxxxx__x("\u0018\u000C\0\u0016Zåçêå½ÊÄÆ\u0099¥¿§¦¨Ã\u008B\u0085Ø", "\t¥ÞÐ") + brainFile));

                        user = new ___x_xxx____x_x__xx_x_x();
                        user.___xxxxx____xx_xxx__xxx_(brainNumber);

                        users.Add(user);
                    }
                    else
                    {
                        Guid ownerId;
                        if (brainNumber == 0)
                        {
                            // For brain 0 the owner is a fixed static id and no user is added, but
                            // its minds are still loaded.
                            ownerId = _x__x_x___x___x_____xx_x.__x__x_xxxx_x_xx___x__x_._______x_xx___x__x_____;
                        }
                        else
                        {
                            var failed = false;
                            // The user is passed by ref, so the deserializer fills or replaces the
                            // variable; on failure it is reset to a new user below.
                            if (!_xxxxxx___xxx____xx_x__x.____x_x___xxxxx__x_x__xx.____x_____x_xxxxxx__xxx<___x_xxx____x_x__xx_x_x>(File.ReadAllText(brainFile), ref user))
                            {
                                ___x_xx_xxxx___x____x_.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__xx_x___xxxxx__x("=ãàüòú\u0085ØÜ\u009A´¦¿·¾\u008FË", "ñê\u008F\u000FJÃë") + brainFile));
                                user = new ___x_xxx____x_x__xx_x_x();
                                failed = true;
                            }

                            // The owner id is taken from the loaded user before its number is set;
                            // for a user that failed to load it is whatever a new instance holds.
                            ownerId = user.UserId;
                            user.___xxxxx____xx_xxx__xxx_(brainNumber);

                            users.Add(user);

                            // A user that failed to load is still listed, but its minds are
                            // skipped so they are not linked to an unknown owner.
                            if (failed)
                            {
                                continue;
                            }
                        }

                        foreach (var mindDirectory in brainDirectory.GetDirectories())
                        {
                            var mindMatch = _x__xxxxxxx_x__x_xxxx__.Match(mindDirectory.Name);
                            if (mindMatch.Success)
                            {
                                var mindFile = Path.Combine(mindDirectory.FullName, _x__xx_xxx_xxx__xxxxxxx._xxxx_______x______xx);
                                // A mind with a missing or unreadable file still gets a fresh
                                // object and goes through numbering and owner assignment.
                                if (!File.Exists(mindFile))
                                {
                                    ___x_xx_xxxx___x____x_.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__xx_x___xxxxx__x("Å", "ÑKÓn\u001Bµ9JÇ") + mindFile));
                                    mind = new _x__xx_xxx_xxx__xxxxxxx();
                                }
                                else
                                {
                                    if (!_xxxxxx___xxx____xx_x__x.____x_x___xxxxx__x_x__xx.____x_____x_xxxxxx__xxx<_x__xx_xxx_xxx__xxxxxxx>(File.ReadAllText(mindFile), ref mind))
                                    {
                                        ___x_xx_xxxx___x____x_.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__xx_x___xxxxx__x("÷", "´ó¢JûÕ") + mindFile));
                                        mind = new _x__xx_xxx_xxx__xxxxxxx();
                                    }
                                }

                                // mind directories are under the corresponding brain directory, so they will have the same owner as welrelio
                                var mindNumber = Int32.Parse(mindMatch.Groups[_x___xx__xx_x___xxxxx__x("4\u001E\u0019ìøà", "ùà{\u001Ac\u0091¯ùÚ")].Value);
                                mind._xxx_xxxx_x_______x__(mindNumber);
                                // Numbers are tracked across all brains, so brain 1 and brain 2
                                // each having mind 3 produces one duplicate entry (2, 3) when
                                // brain 1 is seen first.
                                if (usedMinds.Contains(mindNumber))
                                {
                                    duplicateMinds.Add(new Tuple<int, int>(brainNumber, mindNumber));
                                }
                                else
                                {
                                    usedMinds.Add(mindNumber);
                                }

                                mind._xxxx__xx__x__x_xxxxx___(ownerId);
                                // A mind whose BrainId is still empty after the owner is set is
                                // logged and left out of the returned list, but its number stays
                                // reserved.
                                if (mind.BrainId == Guid.Empty)
                                {
                                    ___x_xx_xxxx___x____x_.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__xx_x___xxxxx__x("ê«®¾¥µ\u008D\u008DÑ\u009Dmwzl<AXPQQf$0{\u0003\u001DP", "ÿ") + mindFile));
                                }
                                else
                                {
                                    minds.Add(mind);
                                }
                            }
                        }
                    }
                }
            }

            if (duplicateMinds.Count != 0)
            {
                var newNumbers = new List<int>();

                for (var index = 0; index < duplicateMinds.Count; index++)
                {
                    // Each duplicate gets the smallest positive number still free, and that number
                    // is reserved at once; with used numbers {1, 2, 4} and two duplicates the new
                    // numbers are 3 and then 5.
                    var candidate = 1;
                    while (true)
                    {
                        if (!usedMinds.Contains(candidate))
                        {
                            newNumbers.Add(candidate);
                            usedMinds.Add(candidate);
                            break;
                        }
                        candidate++;
                    }
                }

                // The exception pairs each (brain, mind) duplicate with its new number by
                // position, so the caller has to renumber the minds and scan again.
                throw new ___xxx_x___x__xx___xx_xx.__x_x_x_x__xx_x_x_xx_xx_(duplicateMinds, newNumbers);
            }
            // True is returned only when the directory exists and no mind number repeats.
            return true;
        }
    }
}
