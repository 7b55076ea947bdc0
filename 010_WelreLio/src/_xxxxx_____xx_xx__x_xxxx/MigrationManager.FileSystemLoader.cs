/*
 * Reads a root folder of per-user subfolders, each holding an optional user metadata file and
 * lineage subfolders with brain metadata files, and writes the result into a data context.
 * TryReadFileSystem walks the tree into two lists. It assigns each brain its lineage number and
 * owning user id, and throws when a lineage number repeats anywhere under the root.
 * ImportFileSystem reads from a root path taken from another member, adds missing users, new brain
 * entities, owners and merged access entries, and saves once at the end. RemoveDuplicateBrains
 * keeps one brain entity per pair of identifying fields and removes and saves the rest.
 */
namespace WelreLio._xxxxx_____xx_xx__x_xxxx
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    
    using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;

    using Ixlerio._xxxx_x_xxxxx_x_x_xxxx;
    using Ixlerio._x___xxxxx_xxxx_x_x_xxx;

    using WelreLio;
    
    public partial class MigrationManager
    {
        /// <summary>
        /// Groups all brain entities from the context by two fields and returns one entity per
        /// group, with single-member groups kept as they are. For example, three entities sharing
        /// the pair with ordering values 5, 2 and 9 keep the one with 2, and the other two are
        /// removed.
        /// </summary>
        private System.Collections.Generic.List<__x_xxxxx_x_xx__xx_._x_xxx____x_x__xxxx_x__x> RemoveDuplicateBrains(WelreLio._xxxxx_____xx_xx__x_xxxx.___xxxxx_xx_xx__x_xxxx_._xx_x__xxx_x__xx__xx__x_ context)
        {
            System.Collections.Generic.List<WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._x_xxx____x_x__xxxx_x__x> keptBrains = new System.Collections.Generic.List<WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._x_xxx____x_x__xxxx_x__x>();

            // Duplicates are only collected during grouping; removal happens after every group has
            // been processed.
            System.Collections.Generic.HashSet<WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._x_xxx____x_x__xxxx_x__x> duplicateBrains = new System.Collections.Generic.HashSet<WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._x_xxx____x_x__xxxx_x__x>();

            foreach (var lineageIdentity in context._xx_x_xxxxx__xx_xx_xx_xx<WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._x_xxx____x_x__xxxx_x__x>().
                GroupBy(x => new { x._x_xx___x___x___x_x_xxx_, x._____xx_x_xxx__xx___xxx }))
            {
                if (lineageIdentity.Count() == 1)
                {
                    keptBrains.Add(lineageIdentity.Single());
                }
                else
                {
                    // OrderBy is ascending and stable, so on equal ordering values the entity met
                    // first in the context's sequence is kept.
                    var originalBrain = lineageIdentity.OrderBy(x => x._xxx_x_xx__x_xxxxx_x__x_).First();

                    keptBrains.Add(originalBrain);

                    // Duplicates are chosen by comparing this field with the kept entity's value,
                    // not by reference; any other entity with the same value stays in the context
                    // but is not in the returned list.
                    foreach (var duplicateBrain in lineageIdentity.Where(x => x.___x_xx_xx__xxxxx_x_xxx_ != originalBrain.___x_xx_xx__xxxxx_x_xxx_))
                    {
                        duplicateBrains.Add(duplicateBrain);
                    }
                }
            }

            // Removal and the save call are skipped entirely when no group had more than one
            // member.
            if (duplicateBrains.Count > 0)
            {
                foreach (WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._x_xxx____x_x__xxxx_x__x duplicateBrain in duplicateBrains)
                {
                    context._x___x_x___xxxx___xx_xx_<WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._x_xxx____x_x__xxxx_x__x>(duplicateBrain);
                }

                context.____xx_xx_x_x__xxxx__x();
            }

            return keptBrains;
        }


        /// <summary>
        /// 
        /// Interprets a file system layout of {root}/{user}/{metaData} and {root}/{user}/{brain}/{metaData}
        /// and fills lists of user meta data and brain meta data entities.
        /// 
        /// </summary>
        public bool TryReadFileSystem(string rootPath, out System.Collections.Generic.List<___x____x___xx_xx___x_xx> userMetaDataList, out System.Collections.Generic.List<___xx_______xxxx__xx__> brainMetaDataList)
        {
            // Both lists are created before the existence check, so the out parameters are empty
            // lists rather than null when false is returned.
            userMetaDataList = new System.Collections.Generic.List<___x____x___xx_xx___x_xx>();
            brainMetaDataList = new System.Collections.Generic.List<___xx_______xxxx__xx__>();
            // A missing root is the only case that returns false; a bad subfolder is logged or
            // skipped instead.
            if (!System.IO.Directory.Exists(rootPath))
            {
                return false;
            }

            // One set for the whole root, so lineage numbers must be unique across all users, not
            // just within one user's folder.
            System.Collections.Generic.HashSet<System.Int32> usedLineageNumbers = new System.Collections.Generic.HashSet<System.Int32>();

            // Each conflict is recorded as (user number, lineage number); the first folder met
            // with a number claims it, and later ones conflict.
            System.Collections.Generic.List<Tuple<System.Int32, System.Int32>> conflictingLineages = new System.Collections.Generic.List<System.Tuple<System.Int32, System.Int32>>();

            // GetDirectories does not guarantee an order, so which folder claims a repeated
            // lineage number depends on enumeration order.
            foreach (var userPath in new DirectoryInfo(rootPath).GetDirectories())
            {
                var userMetaDataPath = System.IO.Path.Combine(userPath.FullName, ___x____x___xx_xx___x_xx._____xxxx_x___xx___xx_x);

                // Subfolders whose names fail this pattern are ignored, along with everything
                // under them.
                var userMatch = ___x___x_xxx____xx_x_x_x.Match(userPath.Name);

                if (userMatch.Success)
                {
                    // int.Parse throws if the captured group text is not a valid Int32, and that
                    // exception leaves this method.
                    var userNumber = int.Parse(userMatch.Groups[_xx_x_x_xxx_x_x_xx___x_("ewUz", "uA$aWv")].Value);

                    // A nonzero user without a metadata file gets a fresh entity carrying only its
                    // number; its lineage folders are not read, because they are only walked in
                    // the else branch.
                    if (!System.IO.File.Exists(userMetaDataPath) && userNumber != 0)
                    {
                        __xxxx_xxx__xxxx__xx__.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(string.Concat(_xx_x_x_xxx_x_x_xx___x_("àÄØÞâ\u00AD¿²\u00ADÅ\u0082\u009C\u008E\"lh~mQ\u000CRNa", "\u00147a\u0011\t1b4"), userMetaDataPath), System.Array.Empty<object>()), 353);

                        var userMetaData = new ___x____x___xx_xx___x_xx();

                        userMetaData._x__xxxx____x___xxxxxxx_(userNumber);

                        userMetaDataList.Add(userMetaData);
                    }
                    else
                    {
                        var userId = default(System.Guid);

                        // User number zero never reads a metadata file, even if one exists, and
                        // takes its id from a fixed static member; its lineage folders are still
                        // read.
                        if (userNumber == 0)
                        {
                            userId = WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_.__xx___x_x__xxxx___x_x._xx__xxxx__x_xx_x_x_x_;
                        }
                        else
                        {

                            var parseFailed = false;

                            var userMetaData = default(___x____x___xx_xx___x_xx);

                            // The parse result comes back through the ref argument; on failure a
                            // fresh entity replaces it.
                            if (!___xx_xxx_________xx_x__._x__xx_x_____xxx____._x_xxx_xx_x_xx_x_xx_x_<___x____x___xx_xx___x_xx>(System.IO.File.ReadAllText(userMetaDataPath), ref userMetaData))
                            {
                                __xxxx_xxx__xxxx__xx__.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(string.Concat(_xx_x_x_xxx_x_x_xx___x_("^~OAQ_b=?w+\u000B\u001C\u0012\u0019ê¨", "?ÐºM¶Ki\u0083\u00ADÛ"), userMetaDataPath), System.Array.Empty<object>()), 370);

                                userMetaData = new ___x____x___xx_xx___x_xx();

                                parseFailed = true;
                            }

                            // The id is taken after the fallback, so a failed parse yields the id
                            // of a freshly constructed entity.
                            userId = userMetaData.UserId;

                            userMetaData._x__xxxx____x___xxxxxxx_(userNumber);

                            userMetaDataList.Add(userMetaData);

                            // A user whose file failed to parse is still listed, but its lineage
                            // folders are skipped.
                            if (parseFailed)
                            {
                                continue;
                            }
                        }

                        foreach (var lineagePath in userPath.GetDirectories())
                        {
                            var lineageMatch = _x___xx_x_x_x___x__x__x_.Match(lineagePath.Name);

                            if (lineageMatch.Success)
                            {
                                var brainMetaDataPath = System.IO.Path.Combine(lineagePath.FullName, ___xx_______xxxx__xx__._x___x__x__xxxx_x__xxx_x);

                                // Load lineage metadata if present.
                                var brainMetaData = default(___xx_______xxxx__xx__);

                                // A missing or unparsable brain file is logged and replaced by a
                                // fresh entity, which still goes through the lineage and BrainId
                                // steps below.
                                if (!System.IO.File.Exists(brainMetaDataPath))
                                {
                                    __xxxx_xxx__xxxx__xx__.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(string.Concat(_xx_x_x_xxx_x_x_xx___x_("LuM9.7{\u0015Y\u0015\u0014U^V6l8b|%ez", "Ù\u009A£J\nåt\u001D3§ÑAKf"), brainMetaDataPath), System.Array.Empty<object>()), 396);

                                    brainMetaData = new ___xx_______xxxx__xx__();
                                }
                                else if (!___xx_xxx_________xx_x__._x__xx_x_____xxx____._x_xxx_xx_x_xx_x_xx_x_<___xx_______xxxx__xx__>(System.IO.File.ReadAllText(brainMetaDataPath), ref brainMetaData))
                                {
                                    __xxxx_xxx__xxxx__xx__.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(string.Concat(_xx_x_x_xxx_x_x_xx___x_("iWT(.6y\u0014\u0008N\0\u0012óëòó¿", "\u0017k\u0010q\u001D%\u001Bi\\"), brainMetaDataPath), System.Array.Empty<object>()), 399);

                                    brainMetaData = new ___xx_______xxxx__xx__();
                                }

                                var lineageNumber = System.Int32.Parse(lineageMatch.Groups[_xx_x_x_xxx_x_x_xx___x_("rT#\"&*", "ì\u0019UÚ\nøé\t")].Value);

                                brainMetaData._x_x_xx___xx_x___x_____(lineageNumber);

                                // The conflict check runs before the BrainId check, so a brain
                                // dropped below for an empty BrainId still claims its lineage
                                // number or records a conflict.
                                if (usedLineageNumbers.Contains(lineageNumber))
                                {
                                    conflictingLineages.Add(new Tuple<System.Int32, System.Int32>(userNumber, lineageNumber));
                                }
                                else
                                {
                                    usedLineageNumbers.Add(lineageNumber);
                                }

                                // The owning user id set here is the one chosen above: the fixed
                                // id for user zero, otherwise the parsed or fallback id.
                                brainMetaData.___x_x_x_____xxxx____xx_(userId);


                                // BrainId is mandatory.
                                if (brainMetaData.BrainId == System.Guid.Empty)
                                {
                                    // A brain without a BrainId is logged and left out of the
                                    // list.
                                    __xxxx_xxx__xxxx__xx__.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(string.Concat(_xx_x_x_xxx_x_x_xx___x_("XypPWG[[c/<(+\u001FM\u0016\tãàþ·÷Á\u008CÒÎá", "S\u001F?-<h"), brainMetaDataPath), System.Array.Empty<object>()), 416);
                                }
                                else
                                {
                                    brainMetaDataList.Add(brainMetaData);
                                }
                            }
                        }
                    }
                }
            }

            // Any conflict ends the read with an exception instead of returning, even though both
            // out lists are already filled.
            if (conflictingLineages.Count != 0)
            {
                var replacementNumbers = new System.Collections.Generic.List<Int32>();

                for (var conflictIndex = 0; conflictIndex < conflictingLineages.Count; conflictIndex++)
                {
                    // Each conflict searches upward from 1 for a free number. For example, with
                    // {1, 2, 4} in use and two conflicts, the first gets 3 and the second gets 5,
                    // because each pick joins the used set before the next search.
                    var candidateNumber = 1;

                    while (true)
                    {
                        if (!usedLineageNumbers.Contains(candidateNumber))
                        {
                            replacementNumbers.Add(candidateNumber);

                            usedLineageNumbers.Add(candidateNumber);

                            break;
                        }

                        candidateNumber++;
                    }
                }

                // The exception carries the conflict pairs and replacement numbers in matching
                // order, index for index.
                throw new _xx_xx_x_xxxxx__x__x___(conflictingLineages, replacementNumbers);
            }
            return true;
        }
        /// <summary>
        /// Reads the tree, then adds users, brains, owners and access entries, in that order.
        /// Nothing is written to the context if the root folder is missing. An exception from
        /// TryReadFileSystem is not caught here.
        /// </summary>
        private void ImportFileSystem(WelreLio._xxxxx_____xx_xx__x_xxxx.___xxxxx_xx_xx__x_xxxx_._xx_x__xxx_x__xx__xx__x_ context)
        {
            System.Collections.Generic.List<___x____x___xx_xx___x_xx> userMetaDataList;

            System.Collections.Generic.List<___xx_______xxxx__xx__> brainMetaDataList;

            if (!TryReadFileSystem(_____x___x__x_x_x_xxx__._xx___x___xx_x_x__x_x_x(), out userMetaDataList, out brainMetaDataList))
            {
                // On a missing root this logs and returns before any entity is created or saved.
                __xxxx_xxx__xxxx__xx__._x_x__xxx_xx_xx_xx__x_x(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_xx_x_x_xxx_x_x_xx___x_("¬\u0086Ð\u009A\u009Brl4\u007FC]Q\u0017X*9=>A\t\u001BV", "}\u0012Zøtì^Ë\u009C") + _____x___x__x_x_x_xxx__._xx___x___xx_x_x__x_x_x() + _xx_x_x_xxx_x_x_xx___x_(",", "ÑgÜëcÁb\u0097à"), System.Array.Empty<object>()), 447);

                return;
            }

            __xxxx_xxx__xxxx__xx__._x_x__xxx_xx_xx_xx__x_x(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_xx_x_x_xxx_x_x_xx___x_("ÿ~GD£à¬£Ñ¥¬\u0001H?;8SXf\u0001^;;Dw5Iÿ5¡£t§¬¤½", "ðð¬¤#«·Ø¿\u007FÚ¾Ë") + _____x___x__x_x_x_xxx__._xx___x___xx_x_x__x_x_x() + _xx_x_x_xxx_x_x_xx___x_("Ö r}pngKEY\u0005f", "") + string.Format("{0}", userMetaDataList.Count) + _xx_x_x_xxx_x_x_xx___x_("", "É\u001C\u001DÒLï") + string.Format("{0}", brainMetaDataList.Count), System.Array.Empty<object>()), 451);

            var usersAdded = 0;

            var brainsAdded = 0;

            var ownersAdded = 0;

            var accessEntriesAdded = 0;

            foreach (___x____x___xx_xx___x_xx userMetaData in userMetaDataList)
            {
                // An existing user is matched by id and left unchanged; SingleOrDefault throws if
                // more than one user already has this id.
                var user = context._xx_x_xxxxx__xx_xx_xx_xx<__x_xxxxx_x_xx__xx_.__xx___x_x__xxxx___x_x>().SingleOrDefault(x => x.__x_xx_xx_x__xx_xxxxx__x == userMetaData.UserId);

                if (user == null)
                {
                    user = new WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_.__xx___x_x__xxxx___x_x();
                    // The entity's own key is a new Guid, separate from the id taken from the
                    // metadata.
                    user.___x_xx_xx__xxxxx_x_xxx_ = System.Guid.NewGuid();
                    user.___x_x___xx_xxxx__xxxx_ = WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._xx_x_____xxx_xx_x_x_x_.__x_xxxxx____xx_xxx;
                    user.__x_xx_xx_x__xx_xxxxx__x = userMetaData.UserId;
                    user.__xx__x_x__xx___xxxxx_xx = userMetaData.Username;
                    user._____x_xxx__x__xx = userMetaData.EmailAddress;
                    user.____x__xx___x_xx_xxxx__ = userMetaData.FirstName;
                    user._xx__xxxx_x____x_xxxx___ = userMetaData.LastName;
                    user.__xx_x_x_x_xx___xx_x___ = userMetaData._x__________x___x_xx_x__;
                    context._x_x_xxxx___xxxx_x_x<WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_.__xx___x_x__xxxx___x_x>(user);
                    usersAdded++;
                    __xxxx_xxx__xxxx__xx__._x_x__xxx_xx_xx_xx__x_x(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_xx_x_x_xxx_x_x_xx___x_("l5$9$k(6.)ê¨ [98\u00133s:\u00107~0\u0014", "â»ñ¨sÎÌ¯^HÆðv") + string.Format("{0}", user.__x_xx_xx_x__xx_xxxxx__x) + _xx_x_x_xxx_x_x_xx___x_("54", "*t!U\u0013Fðì·\u0099rÞ·") + string.Format("{0}", user.__xx_x_x_x_xx___xx_x___) + _xx_x_x_xxx_x_x_xx___x_("G[\\®ªôõþÏÁ\u008E\u009B", "") + user._____x_xxx__x__xx, System.Array.Empty<object>()), 478);
                }
            }

            // Access entries are merged in this in-memory list and are only lookups against it,
            // not against the context; they are added after all brains.
            var accessEntries = new System.Collections.Generic.List<WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_.___xx_xx_xxx_xx__x____>();
            foreach (___xx_______xxxx__xx__ brainMetaData in brainMetaDataList)
            {
                // Every brain metadata entry produces a new entity with no check against existing
                // ones. These three assignments fill the fields that RemoveDuplicateBrains groups
                // by and orders by.
                var brain = new WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._x_xxx____x_x__xxxx_x__x();
                brain.___x_xx_xx__xxxxx_x_xxx_ = System.Guid.NewGuid();
                brain._x_xx___x___x___x_x_xxx_ = brainMetaData.BrainId;
                brain._____xx_x_xxx__xx___xxx = brainMetaData._x__x_xxxx_x____x___;
                brain._xxx_x_xx__x_xxxxx_x__x_ = brainMetaData._____xxxxx__xxx_x__xxxx;
                brain.__xxx_x_xxx_x_xxx_xx_xxx = _xx_____xxxx_x_xx__xx._xx____x____xxx_x_xxx_xx;
                context._x_x_xxxx___xxxx_x_x<WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._x_xxx____x_x__xxxx_x__x>(brain);
                brainsAdded++;
                __xxxx_xxx__xxxx__xx__._x_x__xxx_xx_xx_xx__x_x(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_xx_x_x_xxx_x_x_xx___x_("4êø÷ëÔÂÊ\u0095ÿ¯£´¶«¤\u009F\u0095\u0092m*", "b\u0099V+q¿P") + string.Format("{0}", brain._x_xx___x___x___x_x_xxx_) + _xx_x_x_xxx_x_x_xx___x_("ÎÝ", "I²-Å\r¾R¥\u008EÄ") + string.Format("{0}", brain._xxx_x_xx__x_xxxxx_x__x_) + _xx_x_x_xxx_x_x_xx___x_("", "Ë´-§ñ\u001EÅ") + string.Format("{0}", brain._____xx_x_xxx__xx___xxx), System.Array.Empty<object>()), 498);
                foreach (var kvp in brainMetaData.BrainAccess)
                {
                    // Several brain metadata entries can share a BrainId, for example from
                    // different lineage folders, and their access entries merge. If one grants a
                    // key value 1 and a later one grants the same key 3, a single entry is kept
                    // with 3.
                    var accessEntry = accessEntries.SingleOrDefault(x => x.____xxx__xxx_x_x_____x__ == kvp.Key && x.___x___x_xx___x_x__xxxx_ == brainMetaData.BrainId);
                    if (accessEntry == null)
                    {
                        accessEntry = new WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_.___xx_xx_xxx_xx__x____();
                        accessEntry.___x_xx_xx__xxxxx_x_xxx_ = System.Guid.NewGuid();
                        accessEntry.____xxx__xxx_x_x_____x__ = kvp.Key;
                        accessEntry.___x___x_xx___x_x__xxxx_ = brainMetaData.BrainId;
                        // The dictionary value is cast to the access enum, so a number outside its
                        // defined names passes through unchecked.
                        accessEntry.__xxxx_x___x__xxxx_xx_x_ = (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xx__x___xxxxxxx_x_xxx_)kvp.Value;
                        accessEntries.Add(accessEntry);
                    }
                    else
                    {
                        accessEntry.__xxxx_x___x__xxxx_xx_x_ = (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xx__x___xxxxxxx_x_xxx_)kvp.Value;
                    }
                }
                // An owner is created only when both lookups by BrainId return null, and its key
                // is the BrainId itself. Brains that share a BrainId therefore point to the same
                // owner record.
                WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._xx_xx___x_xxx__x_x____ owner = context._xxxxxxxxx____xx_x__x__<WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._xx_xx___x_xxx__x_x____>(brainMetaData.BrainId);
                if (owner == null)
                {
                    owner = context.__x_x_xx_xx______xx_xxx_<WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._xx_xx___x_xxx__x_x____>(brainMetaData.BrainId);
                    if (owner == null)
                    {
                        owner = new WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._xx_xx___x_xxx__x_x____()
                        {
                            ___x_xx_xx__xxxxx_x_xxx_ = brainMetaData.BrainId,
                            _xxxx_xxx_x__x___x_____ = WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____x_x_x__x_x_xx____xxx._x_xxx_x_x_x__x_x_x_x_x_
                        };
                        context._x_x_xxxx___xxxx_x_x<WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._xx_xx___x_xxx__x_x____>(owner);
                        ownersAdded++;
                        __xxxx_xxx__xxxx__xx__._x_x__xxx_xx_xx_xx__x_x(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_xx_x_x_xxx_x_x_xx___x_("T\u001C\"\u000Ey!>p#]+\u001FR+aY~ê¨>.+KUc\u001F", "%²0\u0091¸SM\u0086") + string.Format("{0}", owner.___x_xx_xx__xxxxx_x_xxx_), System.Array.Empty<object>()), 538);
                    }

                }
            }

            // Access entries are added only after every brain and owner has been processed, so
            // each holds its final merged value.
            foreach (var accessEntry in accessEntries)
            {
                context._x_x_xxxx___xxxx_x_x<WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_.___xx_xx_xxx_xx__x____>(accessEntry);
                accessEntriesAdded++;

                __xxxx_xxx__xxxx__xx__._x_x__xxx_xx_xx_xx__x_x(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_xx_x_x_xxx_x_x_xx___x_("_sWN@M%#n\u00160\n\u000F\u001F\u000C=ôìýõãÊÓÒÍ¶\u0089½®\u0093\u0091ÁÖ\u009Fwmzt\u001B\u0008", "«N\u0004\u0018¶K£g[")
                        + string.Format("{0}", accessEntry.___x___x_xx___x_x__xxxx_) + _xx_x_x_xxx_x_x_xx___x_("\u008EÔß\u00A0¯¢«°\u0094×Ô", "6") + string.Format("{0}", accessEntry.____xxx__xxx_x_x_____x__), System.Array.Empty<object>()), 547);
            }

            // One save call, made after all users, brains, owners and access entries have been
            // added to the context.
            context.____xx_xx_x_x__xxxx__x();

            // The summary counts only entities created in this run; users that already existed are
            // not included.
            __xxxx_xxx__xxxx__xx__._x_x__xxx_xx_xx_xx__x_x(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_xx_x_x_xxx_x_x_xx___x_(" \u0011\u000Fã©ôöêÄ\u008CÁß²¼\u00A0¤¸Ä\u0088\u009D\u0094qdjbx\n\u000BSZ#(;;(\u0010#\u001F\u000B\u001Aôùñÿ\u0098\u0089", 
                    "ÁÁÌ¾£ºÉ\n")  + string.Format("{0}", usersAdded) + _xx_x_x_xxx_x_x_xx___x_(", ", "³ö\u00933±t\tþ\n") + string.Format("{0}", brainsAdded) + _xx_x_x_xxx_x_x_xx___x_("N\u0017\u000EâãÿëÖÈÞÑÉ¶¬´íþ", "AûîB\u001F_¬M?^NW³é") + string.Format("{0}", ownersAdded) + _xx_x_x_xxx_x_x_xx___x_("D\t\0\u0018ééÏöÿÆÙÂýÑ²¿½¾\u0091\u00A0\u009E\u0084\u009Btyq\u007F\u0018\t", "85G¯g¡±\\³¢/5") + string.Format("{0}", accessEntriesAdded), System.Array.Empty<object>()), 552);
        }
    }
}
