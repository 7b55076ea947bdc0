/*
 * Reads a storage directory tree of user folders, each holding a metadata file and brain
 * subfolders with their own metadata files, and turns it into lists of user and brain metadata. A
 * registration method then adds those to the client's data context as user, brain, access and
 * load-state records, and a separate method removes brain records that share the same two-part
 * identity. Folder names are matched against two regular expressions, whose named groups give a
 * numeric user value and a brain position. Brain positions must be unique across all users: the
 * scan collects every clash, picks free positions for them and throws instead of returning.
 * Strings passed to the logger and used as group names are produced at run time by a XOR helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace WelreLio.____xxxxx_x_x__x_x___
{
    public partial class ___xx_xxxxxxxxx_x____xxx:IClientLogic
    {
        /// <summary>
        /// Scan all brains that are being tracked by the client.
        /// Make sure that there are no duplicate brains being tracked;
        /// of each set of duplicates the first one is kept and the others are removed.
        /// </summary>
        private List<___x___xxx___x_x__xx_.___xxx_xx_x_______> ___xxx__x__xx_x_x_xxxxx(
            __x_x_xxxx__x_xxxxx_xxx_.__x_x______xxxx_xx_xxx__ context)
        {
            // Kept brains go into the result, and the extras go into a set so that each one is
            // removed only once, even if the context yields it more than once.
            var result = new List<___x___xxx___x_x__xx_.___xxx_xx_x_______>();
            var duplicates = new HashSet<___x___xxx___x_x__xx_.___xxx_xx_x_______>();
            // Brains are grouped by a text key made of the two properties joined by a run-time
            // separator string, so brains with equal values in both properties fall into one
            // group. For example, two brains that both have the values A and 3 produce the same
            // key and form a group of two.
            foreach (var group in context.__xx__x___xx_xx_____xx_x<___x___xxx___x_x__xx_.___xxx_xx_x_______>()
                         .GroupBy(
                             brain =>
                                 brain._xxx_xx_x_xxxx__x____xx.ToString()+__x_xxxxx___xx_x_x___x("µ", "ª\"\u007FM\u0089Vl¿")+brain._xxxxx______xxxxx______x.ToString()))
            {
                // A group with one member needs no ordering and is kept as it is.
                if (group.Count() == 1)
                {
                    result.Add(group.Single());
                }
                else
                {
                    // Among duplicates, the brain with the lowest value of ___x_xxx_x__x_xxx_xx__
                    // is kept. OrderBy is stable, so on a tie the brain that comes earlier in the
                    // context's order wins.
                    var first = group.OrderBy(brain => brain.___x_xxx_x__x_xxx_xx__).First();
                    result.Add(first);
                    // Members are compared by __x____xxx_x__x____x_xxx rather than by reference,
                    // so any member that shares the kept brain's value stays in the context too.
                    foreach (var duplicate in group.Where(brain => brain.__x____xxx_x__x____x_xxx
                                 != first.__x____xxx_x__x____x_xxx))
                    {
                        duplicates.Add(duplicate);
                    }
                }
            }
            // The removals and the parameterless context call that follows happen only when at
            // least one duplicate was found, so without duplicates the method makes no calls on
            // the context after reading it.
            if (duplicates.Count>0)
            {
                foreach (var duplicate in duplicates)
                {
                    context.__xx_xx____x__x____xxx_x<___x___xxx___x_x__xx_.___xxx_xx_x_______>(duplicate);
                }
                context.__x__x___x_xx_____x_xx__();
            }

            // The result holds one brain per key, in group order, which follows the first
            // appearance of each key in the context's sequence.
            return result;
        }

        /// <summary>
        /// Transforms each character by XOR with a mask built from the key. The first four key
        /// characters are summed into one char, and character i is XORed with (that sum + 7·i) mod
        /// 255. Because the mask depends only on the key and the index, running the output through
        /// again with the same key gives back the input. For key characters with codes 65, 66, 67
        /// and 68 the sum is 266, so index 0 uses 266 mod 255 = 11 and index 1 uses 273 mod 255 =
        /// 18.
        /// </summary>
        private static string __x_xxxxx___xx_x_x___x(
            string value,
            string key)
        {
            var generatedKey = (char) (key[0] +
                                  key[1] +
                                  key[2] +
                                  key[3]);

            // The characters are copied into an array and changed there, and a new string is built
            // from it, because strings are immutable.
            var encryptedPassword = value.ToCharArray();

            for (var i = 0; i < encryptedPassword.Length; i++)
                encryptedPassword[i] = ((char) (encryptedPassword[i] ^ ((generatedKey + i * 7) % 255)));

            return new string(encryptedPassword);
        }

        /// <summary>
        /// Scan the user directories in storage and locate the users and
        /// the brains that we are persisting.
        /// </summary>
        public bool __xx____x_x____xxxx__(
            string storagePath,
            out List<__xx_x__xxx_xxx_x_x_x__> users,
            out List<____x_xx_____x_____xxxx_> brains)
        {
            // Both out lists are assigned first. Callers therefore get empty lists when the
            // directory is missing, and the partly filled lists when the duplicate-position
            // exception is thrown.
            users = new List<__xx_x__xxx_xxx_x_x_x__>();
            brains = new List<____x_xx_____x_____xxxx_>();

            // A missing storage directory is the only case that returns false.
            if (!Directory.Exists(storagePath))
                return false;

            // Positions are tracked across every user folder, so brains of two different users
            // with the same position count as a clash. Each clash records the user number and the
            // position.
            var knownPositions = new HashSet<int>();
            var duplicatePositions = new List<Tuple<int, int>>();

            foreach (var userDir in new DirectoryInfo(storagePath).GetDirectories())
            {
                var userMetaPath = Path.Combine(userDir.FullName,
                    __xx_x__xxx_xxx_x_x_x__._xx_xxx_x_xx____x___xx_);

                // A folder whose name does not match the user pattern is skipped entirely,
                // including its brain folders.
                var userMatch = _xxx_xx__xxx_x_xxx__x_x.Match(userDir.Name);

                if (userMatch.Success)
                {
                    // The number comes from a named regex group. int.Parse throws if the captured
                    // text is not a valid int.
                    var dni =
                        int.Parse(userMatch.Groups[__x_xxxxx___xx_x_x___x("Dni|hP","º¸x\u0014\u001A")].Value);

                    // A fresh metadata object supplies the default UserId, which is kept when no
                    // file is loaded.
                    var userMeta = new __xx_x__xxx_xxx_x_x_x__();
                    var userId = userMeta.UserId;

                    // File doesn't exist. create from scratch
                    if (!File.Exists(userMetaPath) && dni != 0)
                    {
                        // With no metadata file and a nonzero number, the folder is logged with
                        // code 428. A new record is given the number and added, and the folder's
                        // brain folders are not scanned.
                        __x__x_x___x_xxx__x_x
                            ._xxxx_x_x__xx_xx_x__x_(
                                WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x
                                    .___xxx___x_x__xxx____x(__x_xxxxx___xx_x_x___x("Ñ÷ÉÉ\u0093Þ®\u00AD¼ö³\u008B\u009FÒ\u009Cya|b=E_\u0012",
                                                   "")+
                                               userMetaPath),                            428);

                        userMeta.___xxxxxxxxxxx__x__x_(dni);

                        users.Add(userMeta);
                        continue;
                    }

                    // File exists. load it
                    if (dni == 0)
                    {
                        // A zero number skips both loading the file and adding a user entry. Its
                        // brains are owned by a fixed user id taken from a static member.
                        userId = ___x___xxx___x_x__xx_._____x__x_________x__xxx.
                            _x___xxxxx__x__xx__xx__x;
                    }
                    else
                    {
                        // A metadata file that fails to parse still yields a user entry, with
                        // default values plus the number. The folder's brain folders are skipped.
                        var loadFailed = false;

                        if (
                            !WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_________xxxxxx_.__xxx_xxxxxxxx___xx_____<__xx_x__xxx_xxx_x_x_x__>
                                (File.ReadAllText(userMetaPath), ref userMeta))
                        {
                            __x__x_x___x_xxx__x_x
                                ._xxxx_x_x__xx_xx_x__x_(
                                    WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x
                                        .___xxx___x_x__xxx____x(__x_xxxxx___xx_x_x___x("5\u001Bèäêò½ÐÄ\u0092Ì®·¯¶·Ã",
                                                       "")+
                                                   userMetaPath),
                                    445);
                            // A new object replaces whatever the failed call left in the ref
                            // argument, so the user entry starts from defaults.
                            userMeta = new __xx_x__xxx_xxx_x_x_x__();
                            loadFailed = true;
                        }

                        // The brains below are tied to the user id read from the loaded file.
                        userId = userMeta.UserId;
                        userMeta.___xxxxxxxxxxx__x__x_(dni);
                        users.Add(userMeta);

                        if (loadFailed) continue;
                    }

                    // Only brain folders that match the second pattern are read; all others are
                    // ignored.
                    foreach (var brainDir in userDir.GetDirectories())
                    {
                        var brainMatch = __x_______x_x___xxxxx___.Match(brainDir.Name);

                        if (!brainMatch.Success) continue;
                        {
                            var brainMetaPath = Path.Combine(brainDir.FullName,
                                ____x_xx_____x_____xxxx_.____xxx_x___x_xxx_xxx_x_);

                            ____x_xx_____x_____xxxx_ brainMeta = default;

                            // Missing brain metadata (code 471) or metadata that fails to parse
                            // (code 474) is logged and replaced by a default object. Such a folder
                            // still goes through the position and id handling below.
                            if (!File.Exists(brainMetaPath))
                            {
                                __x__x_x___x_xxx__x_x
                                    ._xxxx_x_x__xx_xx_x__x_(
                                        WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x
                                            .___xxx___x_x__xxx____x(__x_xxxxx___xx_x_x___x("",
                                                           "1<\u000Fè")+
                                                       brainMetaPath),
                                        471);

                                brainMeta = new ____x_xx_____x_____xxxx_();
                            }
                            else if (
                                !WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_________xxxxxx_.__xxx_xxxxxxxx___xx_____<____x_xx_____x_____xxxx_>
                                    (File.ReadAllText(brainMetaPath), ref brainMeta))
                            {
                                __x__x_x___x_xxx__x_x
                                    ._xxxx_x_x__xx_xx_x__x_(
                                        WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x
                                            .___xxx___x_x__xxx____x(__x_xxxxx___xx_x_x___x("",
                                                           "\t]\u0080õ¸\u0005ÕXe¨")+
                                                       brainMetaPath),
                                        474);

                                brainMeta = new ____x_xx_____x_____xxxx_();
                            }

                            // The position is taken from the folder name, and it is applied to the
                            // metadata through the setter call even when the file was read.
                            var position = int.Parse(
                                brainMatch.Groups[__x_xxxxx___xx_x_x___x("0\u0012åàää","")].Value);

                            brainMeta.__x_x___xxx__x_xxxxx__x(position);

                            // The first folder seen with a position owns it, and each later one is
                            // recorded as a clash. This check runs before the id check, so a brain
                            // that is dropped for an empty id can still clash or hold a position.
                            if (knownPositions.Contains(position))
                            {
                                duplicatePositions.Add(new Tuple<int, int>(dni,
                                    position));
                            }
                            else
                            {
                                knownPositions.Add(position);
                            }

                            brainMeta.__xxx__x_xx___xxx_xxxx(userId);

                            // A brain with an empty id is logged with code 491 and left out of the
                            // brain list.
                            if (brainMeta.BrainId == Guid.Empty)
                            {
                                __x__x_x___x_xxx__x_x
                                    ._xxxx_x_x__xx_xx_x__x_(
                                        WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x
                                            .___xxx___x_x__xxx____x(__x_xxxxx___xx_x_x___x("",
                                                           "à\u00AD1\u00028")+
                                                       brainMetaPath),
                                        491);
                            }
                            else
                            {
                                brains.Add(brainMeta);
                            }
                        }
                    }
                }
            }

            // Every clash gets a replacement: the smallest positive integer not yet taken. Each
            // pick is marked as taken, so the next clash skips it. With positions 1, 2 and 4 taken
            // and two clashes, the picks are 3 and then 5. Each pick has the same index in its
            // list as its clash.
            if (duplicatePositions.Count!=0)
            {
                var newPositions = new List<int>();

                for (var i = 0; i < duplicatePositions.Count; i++)
                {
                    var candidate = 1;

                    while (true)
                    {
                        if (!knownPositions.Contains(candidate))
                        {
                            newPositions.Add(candidate);
                            knownPositions.Add(candidate);
                            break;
                        }

                        candidate++;
                    }
                }

                // Whenever any clash exists, the method ends with this exception, which carries
                // the clash list and the replacement positions. True is returned only for a tree
                // without clashes.
                throw new __x__x_xx__xxx__x(duplicatePositions, newPositions);
            }

            return true;
        }

        /// <summary>
        /// Load the users and brains found in storage and register the ones
        /// that are not yet known, together with their access rights and load state.
        /// </summary>
        private void __x__x_x___x_x_x___x_x_(
            __x_x_xxxx__x_xxxxx_xxx_.__x_x______xxxx_xx_xxx__ context)
        {
            // The storage path comes from a static helper. An exception from the scan, such as the
            // duplicate-position one, is not caught here, and it propagates before this method has
            // changed the context.
            var found = __xx____x_x____xxxx__(__x___xx_xxx___x___x_xx_._xx__xx_xx_xxx___xx__x_(),
                out var userMetas, out var brainMetas);

            // When the directory is missing, a single log line containing the path is the only
            // action taken.
            if (!found)
            {
                __x__x_x___x_xxx__x_x
                    .______x_x_____x____x___x(
                        WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x
                            .___xxx___x_x__xxx____x(__x_xxxxx___xx_x_x___x("E}9MBZT\u001C'+%9\u007F\0\u0002\u0001\u0015æ©ñã¾", "")+
                                               __x___xx_xxx___x___x_xx_._xx__xx_xx_xxx___xx__x_()+__x_xxxxx___xx_x_x___x("\u0003", "")));
            }
            else
            {
                // Logs the path together with the number of users and brains found.
                __x__x_x___x_xxx__x_x
                    .______x_x_____x____x___x(
                        WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x
                            .___xxx___x_x__xxx____x(__x_xxxxx___xx_x_x___x("½´\u008DÚI^òù×", "½´\u008DÚI^òù×")+
                                           __x___xx_xxx___x___x_xx_._xx__xx_xx_xxx___xx__x_()+__x_xxxxx___xx_x_x___x("°t^â", "°t^â")+
                                           userMetas.Count+__x_xxxxx___xx_x_x___x(".wnBC_|^2,n{", "j\u00A0R°ÖÆ")+
                                           brainMetas.Count));

                // These counters feed only the summary log line at the end.
                var usersAdded = 0;
                var brainsAdded = 0;
                var loadStatesAdded = 0;
                var accessAdded = 0;

                foreach (var userMeta in userMetas)
                {
                    // An existing user record is matched by user id. SingleOrDefault throws if the
                    // context holds more than one match, and when a match exists the record is
                    // left as it is.
                    var user = context.__xx__x___xx_xx_____xx_x<___x___xxx___x_x__xx_._____x__x_________x__xxx>()
                        .SingleOrDefault(existing =>
                            existing.__xxx_x___xx__xxxxx_x_xx == userMeta.UserId);

                    if (user == null)
                    {
                        // A new user gets a fresh Guid key, a fixed enum value and the fields
                        // copied from the metadata.
                        user = new WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._____x__x_________x__xxx();
                        user.__x____xxx_x__x____x_xxx = Guid.NewGuid();
                        user.____x_____xxx_xxx___x = WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_.__xxx__x_xx_xxx__x_xxxx.
                            __xxx____xx________xx;
                        user.__xxx_x___xx__xxxxx_x_xx = userMeta.UserId;
                        user.__x_xxx_xx__x___xxx_x_xx = userMeta.Username;
                        user._xx_xxxxxx__x___xx_x_x_ = userMeta.EmailAddress;
                        user.___xxx_xxxx__xx_x_x___x = userMeta.FirstName;
                        user._x____x____xxx_x__x_x_x = userMeta.LastName;
                        user._xxxxxxx__x___x_x_xxxxx_ = userMeta.__xx___x_____xxx_x_x_xx;

                        context._x_xx__xx__x__xx_xx_x_<WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._____x__x_________x__xxx>
                            (user);
                        usersAdded++;
                        __x__x_x___x_xxx__x_x
                            .______x_x_____x____x___x(
                                WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x
                                    .___xxx___x_x__xxx____x(__x_xxxxx___xx_x_x___x("2ìúõåêÀÈ\u0093û¢«\u00A0£³\u0090Ë",
                                                   "\u0013sY\u009B¯ì<")+
                                               $"{user.__xxx_x___xx__xxxxx_x_xx}"+__x_xxxxx___xx_x_x___x("¾\u008D","î;ùzSÙO7üÜÏ")
                                               +$"{user._xxxxxxx__x___x_x_xxxxx_}"+__x_xxxxx___xx_x_x___x("C_XR¦èùúËÅ\u008A\u0097","")+
                                               user._xx_xxxxxx__x___xx_x_x_));
                    }
                }

                // Access records are collected in memory first, one per pair of user key and brain
                // id. They are added to the context only after all brains are processed.
                var accessList = new List<___x___xxx___x_x__xx_.__xxxx______xxxx___xx___>();

                foreach (var brainMeta in brainMetas)
                {
                    // Each brain metadata entry produces a new brain record with its own Guid.
                    // Unlike users, the context is not searched for an existing brain.
                    var brain = new ___x___xxx___x_x__xx_.___xxx_xx_x_______();
                    brain.__x____xxx_x__x____x_xxx = Guid.NewGuid();
                    brain._xxx_xx_x_xxxx__x____xx = brainMeta.BrainId;

                    brain._xxxxx______xxxxx______x =
                        brainMeta.__x_xx_x____xxxx_x_x;

                    brain.___x_xxx_x__x_xxx_xx__ = brainMeta.______xx_x_x_xx__xxxx_x;

                    brain._xxxxx___xxx__x___xx___ = __x_xxxx______x___xxx_x.
                        _xx_xxxxx_xxx__x_x_x;

                    context._x_xx__xx__x__xx_xx_x_<WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_.___xxx_xx_x_______>
                        (brain);

                    brainsAdded++;
                    __x__x_x___x_xxx__x_x
                        .______x_x_____x____x___x(
                            WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x
                                .___xxx___x_x__xxx____x(__x_xxxxx___xx_x_x___x("4êø÷ëÔÂÊ\u0095ÿ¯£´¶«¤\u009F\u0095\u0092m*",
                                               "y5\u0001ÍáJßÉ\u00ADü")+
                                           $"{brain._xxx_xx_x_xxxx__x____xx}"
                                           +__x_xxxxx___xx_x_x___x("GF","")+$"{brain.___x_xxx_x__x_xxx_xx__}"
                                           +__x_xxxxx___xx_x_x___x("&8=QXWKzg","\r}_%Î\u0003\u00A0¡Ù")
                                           +$"{brain._xxxxx______xxxxx______x}"));

                    foreach (var entry in brainMeta.BrainAccess)
                    {
                        // The list never holds two records for the same key and brain id, so
                        // SingleOrDefault finds at most one. If a record already exists, for
                        // example from a second metadata entry with the same brain id, its value
                        // is overwritten, so the last value read wins.
                        var access = accessList.SingleOrDefault(
                            existing =>
                                existing._xxxx_xxxxxx__x_x_x___x == entry.Key && existing._x_xxx_x_x__x_xx_xx_x_xx == brainMeta.BrainId);

                        if (access == null)
                        {
                            access = new ___x___xxx___x_x__xx_.__xxxx______xxxx___xx___();
                            access.__x____xxx_x__x____x_xxx = Guid.NewGuid();
                            access._xxxx_xxxxxx__x_x_x___x = entry.Key;

                            access._x_xxx_x_x__x_xx_xx_x_xx =
                                brainMeta.BrainId;

                            // The stored value is the entry's value cast to the access enum type.
                            access.__x_xx___xx_x___x_xx_x__ =
                                (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._____xx_x____xx__x_)
                                entry.Value;

                            accessList.Add(access);
                        }
                        else
                        {
                            access.__x_xx___xx_x___x_xx_x__
                                = (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._____xx_x____xx__x_)
                                    entry.Value;
                        }
                    }

                    // A load state is looked up by brain id with one context method and then with
                    // another. A new NotLoaded state keyed by the brain id is added only when both
                    // lookups return null.
                    var loadState =
                        context.____x___x_xxxxxx_xxx__x_<WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_.__xxx_xxx_x_xx_______x>
                            (brainMeta.BrainId);

                    if (loadState == null)
                    {
                        loadState =
                            context._x_xxx___xx__xx__xx__x__<WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_.__xxx_xxx_x_xx_______x>
                                (brainMeta.BrainId);

                        if (loadState == null)
                        {
                            loadState =
                                new ___x___xxx___x_x__xx_.__xxx_xxx_x_xx_______x
                                {
                                    __x____xxx_x__x____x_xxx = brainMeta.BrainId,
                                    __x___x__xxxxx_x_xxxx_x = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x___x__x__xxx_xxx__x.NotLoaded
                                };

                            context._x_xx__xx__x__xx_xx_x_<WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_.__xxx_xxx_x_xx_______x>
                                (loadState);

                            loadStatesAdded++;
                            __x__x_x___x_xxx__x_x
                                .______x_x_____x____x___x(
                                    WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x
                                        .___xxx___x_x__xxx____x(__x_xxxxx___xx_x_x___x("",
                                                       "")+
                                                   $"{loadState.__x____xxx_x__x____x_xxx}"));
                        }
                    }
                }

                // Each collected access record is added to the context and logged one at a time.
                foreach (var access in accessList)
                {
                    context._x_xx__xx__x__xx_xx_x_<WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_.__xxxx______xxxx___xx___>
                        (access);
                    accessAdded++;
                    __x__x_x___x_xxx__x_x
                        .______x_x_____x____x___x(
                            WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x
                                .___xxx___x_x__xxx____x(__x_xxxxx___xx_x_x___x("",
                                               "y¶Xaû\u000B")+
                                           $"{access._x_xxx_x_x__x_xx_xx_x_xx}"
                                           +__x_xxxxx___xx_x_x___x("Ó\u009BajudmJ^\t\u001A","Æ÷ÍgÔ\u009Aý½")+
                                           $"{access._xxxx_xxxxxx__x_x_x___x}"));
                }

                // One parameterless context call follows all additions, and then a log line
                // reports the four counts.
                context.__x__x___x_xx_____x_xx__();
                __x__x_x___x_xxx__x_x
                    .______x_x_____x____x___x(
                        WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x
                            .___xxx___x_x__xxx____x(__x_xxxxx___xx_x_x___x("",
                                           "")+
                                       $"{usersAdded}"+__x_xxxxx___xx_x_x___x("","_\u0085tR[\u009A\u000B£ü")
                                       +$"{brainsAdded}"+__x_xxxxx___xx_x_x___x("H\r\u0004\u001CíåáÐÎÔËÇÈ¦®ëø",
                                               "øqÀ=ÅZ¸ÙÍ\u00ADÀ")+
                                       $"{loadStatesAdded}"+__x_xxxxx___xx_x_x___x("","")+$"{accessAdded}"));
            }
        }
    }
}
