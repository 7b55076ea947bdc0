using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.Engine.Suggestions.Answers {
    /// <summary>
    /// Answer is structured as a DAG with edges from answer to thoughts.
    /// There are two modes, PathRestricted and PathIgnorant.
    /// PathRestricted forbids edges along paths (first entry is the seed thought), where as the PathIgnorant allows links between any two nodes in the DAG.
    /// In the latter case, ValidOptionIds refers to a different DAG. We still want the seed node which is used for rendering, which is reason why we didn't want a full streamline of the code.
    /// We might also want this in the PathRestricted case in the future.
    /// </summary>
    public class Answer {
        public Feeling Seed { get; set; }

        public List<Feeling> Primary { get; private set; }

        public List<Feeling> Secondary { get; private set; }

        public List<Feeling> Supporting { get; private set; }

        public List<Feeling> Tertiary { get; private set; }

        public List<Feeling> Animated { get; private set; }

        public Feeling Highlight { get; set; }

        public List<Link> Links { get; private set; }

        public List<SyncItem> Items { get; private set; }

        public Dictionary<System.Guid, int[]> Positions { get; set; }

        public bool IsPathIgnorant { get; private set; }

        #region Constructor.

        public Answer(bool isPathIgnorant) {
            IsPathIgnorant = isPathIgnorant;
            Primary = new();
            Secondary = new();
            Supporting = new();
            Tertiary = new();
            Animated = new();
            Links = new List<Link>();
            Items = new List<SyncItem>();
            Positions = new Dictionary<System.Guid, int[]>();
        }

        #endregion

        /// <summary>
        /// Yields Primary, then Secondary, then Tertiary. Supporting, Animated and Highlight are
        /// never included.
        /// </summary>
        public IEnumerable<Feeling> Options {
            get {
                foreach (var i in Primary) yield return i;
                foreach (var i in Secondary) yield return i;
                foreach (var i in Tertiary) yield return i;
            }
        }

        /// <summary>
        /// All the feelings.
        /// The seed is included only if there is one.
        /// </summary>
        public IEnumerable<Feeling> AllFeelings {
            // Order is seed, Primary, Secondary, Tertiary, Supporting. GetById and
            // RedistributeLayers depend on this, so with duplicate ids the first match in this
            // order wins.
            get {
                if (Seed != null) yield return Seed;
                foreach (var i in Primary) yield return i;
                foreach (var i in Secondary) yield return i;
                foreach (var i in Tertiary) yield return i;
                foreach (var i in Supporting) yield return i;
            }
        }
        
        
        public IEnumerable<Feeling> SeedAndOptions {
            get {
                if (Seed != null) yield return Seed;
                foreach (var i in Primary) yield return i;
                foreach (var i in Secondary) yield return i;
                foreach (var i in Tertiary) yield return i;
            }
        }

        #region Queries.

        /// <summary>
        ///     Does any of the feelings have any of the given ids.
        /// </summary>
        public bool HasFeeling(params System.Guid[] ids) {
            // The seed is searched only when set; the other lists are searched either way. Animated
            // and Highlight are never searched.
            if (Seed != null) {
                foreach (var i in ids)
                    if (Seed.Id == i)
                        return true;
            }

            foreach (var fi in Primary)
                foreach (var i in ids)
                    if (fi.Id == i)
                        return true;

            foreach (var fi in Secondary)
                foreach (var i in ids)
                    if (fi.Id == i)
                        return true;

            foreach (var fi in Supporting)
                foreach (var i in ids)
                    if (fi.Id == i)
                        return true;

            foreach (var fi in Tertiary)
                foreach (var i in ids)
                    if (fi.Id == i)
                        return true;

            return false;
        }

        /// <summary>
        ///     Does any of the links have any of the given ids.
        /// </summary>
        public bool HasLink(params System.Guid[] ids) {
            foreach (var m in Links)
            foreach (var i in ids)
                if (m.Id == i)
                    return true;
            return false;
        }

        #endregion

        #region Remove.

        /// <summary>
        ///     Remove feelings that are not linked to the given thought.
        /// </summary>
        void RemoveLinked(List<Feeling> feelings,
            System.Guid thoughtId) {
            // Ids are collected first and removed afterwards, so the list is not changed while it
            // is being enumerated. Every entry sharing a removed id goes.
            var r = new HashSet<System.Guid>();
            // A link counts in either direction, A to B or B to A.
            foreach (var feeling in feelings)
                if (!Links.Any(e => e.ThoughtIdA == feeling.Id && e.ThoughtIdB == thoughtId ||
                                    e.ThoughtIdB == feeling.Id && e.ThoughtIdA == thoughtId))
                    r.Add(feeling.Id);
            feelings.RemoveAll(f => r.Contains(f.Id));
        }

        void RemoveLinked(List<Feeling> feelings) {
            var r = new HashSet<System.Guid>();
            foreach (var feeling in feelings) {
                // Any link touching the feeling keeps it, whatever the other end is.
                if (!Links.Any(e =>
                        e.ThoughtIdA == feeling.Id || e.ThoughtIdB == feeling.Id))
                    r.Add(feeling.Id);
            }

            feelings.RemoveAll(f => r.Contains(f.Id));
        }

        void RemoveDanglingLinks() {
            // Valid endpoints are the seed, the options and Supporting. A link whose end is
            // anywhere else, including Animated, is removed.
            var s = new HashSet<System.Guid>(Options.Select(f => f.Id))
            {
                Seed.Id
            };

            foreach (var j in Supporting.Select(f => f.Id))
                s.Add(j);
            var deathRow = new HashSet<System.Guid>();
            foreach (var link in Links)
                if (!s.Contains(link.ThoughtIdA) || !s.Contains(link.ThoughtIdB))
                    deathRow.Add(link.Id);
            Links.RemoveAll(l => deathRow.Contains(l.Id));
        }

        #endregion

        #region Option gardening.

        /// <summary>
        ///     Remove invalid options from the list according to the option precedence rules from below.
        /// </summary>
        public void PruneOptions(HashSet<System.Guid> exemptIds, ILayout layout,
            bool redistribute) {
            // A hierarchical link survives only when its normalized parent A sits on a shallower
            // layer than its child B. Equal or inverted layers remove the link. Non-hierarchical
            // links are never touched here.
            var deathRow = new HashSet<System.Guid>();
            foreach (var i in Links) {
                if (!Link.IsHierarchical(i.Relation))
                    continue;
                var idA = i.ThoughtIdA;
                var idB = i.ThoughtIdB;
                //Normalize order.
                if (Link.IsReversed(i.Relation)) {
                    idA = i.ThoughtIdB;
                    idB = i.ThoughtIdA;
                }

                // Exemption is checked on the parent end only. An exempt child with a non-exempt
                // parent can still lose its link.
                if (exemptIds != null && exemptIds.Contains(idA))
                    continue;
                var aa = GetById(idA);
                var bb = GetById(idB);
                // Links to thoughts outside this answer are left for RemoveDanglingLinks rather
                // than judged by layer.
                if (aa == null || bb == null)
                    continue;
                var aD = layout.GetLayer(aa.Id);
                var bD = layout.GetLayer(bb.Id);
                //Remove links where B is not on a deeper layer than A.
                if (aD < bD)
                    continue;
                deathRow.Add(i.Id);
            }

            // Cleanup order matters. Primary is first trimmed to those still linked to the seed.
            // Links to the dropped primaries then become dangling and are removed. Only after that
            // are Supporting, Secondary and Tertiary trimmed to those with any remaining link.
            if (deathRow.Count > 0) {
                Links.RemoveAll(l => deathRow.Contains(l.Id));
                RemoveLinked(Primary, Seed.Id);
                RemoveDanglingLinks();
                RemoveLinked(Supporting);
                RemoveLinked(Secondary);
                RemoveLinked(Tertiary);
            }

            // Redistribution runs whether or not anything was pruned.
            if (redistribute)
                RedistributeLayers(layout);
        }

        /// <summary>
        /// The smaller Guid always comes first, so a link stored as A-B or B-A gives the same key.
        /// For example, keys for (x, y) and (y, x) are equal.
        /// </summary>
        string ConnectionKey(System.Guid first, System.Guid second) {
            if (first.CompareTo(second) < 0)
                return first.ToString() + second;
            return second.ToString() + first;
        }

        /// <summary>
        /// Re-distributes options that wrongly ended up on the wrong layer after pasting.
        /// </summary>
        void RedistributeLayers(ILayout layout) {
            // Feelings are grouped by the layer the layout reports. The seed normally lands on
            // layer 0 after Expand.
            var feelingsByLayer = new Dictionary<int, List<Feeling>>();
            var maxLayer = 0;
            //Collect per layer.
            foreach (var i in AllFeelings) {
                var i_ = layout.GetLayer(i.Id);
                if (i_ > maxLayer)
                    maxLayer = i_;
                if (!feelingsByLayer.ContainsKey(i_))
                    feelingsByLayer.Add(i_, new List<Feeling>());
                feelingsByLayer[i_].Add(i);
            }
            //Collect all connections we have.
            var connections = new HashSet<string>();
            foreach (var n in Links)
                connections.Add(ConnectionKey(n.ThoughtIdA, n.ThoughtIdB));
            //The seed is always on level 0.
            for (var level = maxLayer; level > 0; level--) {
                if (!feelingsByLayer.ContainsKey(level) || !feelingsByLayer.ContainsKey(level - 1))
                    continue;
                //Find scrambled connections.
                var layer = feelingsByLayer[level];
                var layerLower = feelingsByLayer[level - 1];
                var oldParents = new List<string>();
                var newParents = new List<string>();
                for (var j = 0; j < layer.Count; j++) {
                    var i = layer[j];
                    // The seed is never given new parents.
                    if (ReferenceEquals(i, Seed))
                        continue;
                    var parents = i.Parents;
                    // Only feelings whose parent text contains this marker, compared ignoring
                    // case, are considered for repair.
                    if (parents.IndexOf(Decode("\u0011", "x ÍÖ^RBØª"), System.StringComparison.OrdinalIgnoreCase) == -1)
                        continue;
                    oldParents.Clear();
                    //Find the connections in question.
                    for (var k = 0; k < layerLower.Count; k++) {
                        var i2 = layerLower[k];
                        // Only lower-layer feelings actually linked to this one contribute their
                        // own parents to the set to strip.
                        if (!connections.Contains(ConnectionKey(i2.Id, i.Id)))
                            continue;
                        var parents2 = i2.Parents;
                        var s = SplitParents(parents2);
                        oldParents.AddRange(s);
                    }

                    //Find all parents in the right layer (note, some of the mentioned dependencies migh have broken which is why we need to count as we go).
                    if (oldParents.Count == 0)
                        continue;
                    // A parent entry is dropped if it, or its resolved form, matches a parent of a
                    // linked feeling one layer up. What remains becomes the new parent list.
                    var spl = SplitParents(parents);
                    newParents.Clear();
                    foreach (var s in spl) {
                        var t = ParentNames.Resolve(s, out var rest);
                        if (!oldParents.Any(p => p == s || p == t))
                            newParents.Add(s);
                    }

                    // If every parent would be stripped, the old text is left unchanged rather
                    // than set to empty.
                    if (newParents.Count <= 0)
                        continue;
                    parents = WelreLio.Text.TextTools.Tidy(string.Join(Decode("çò", "Å×ÙT"), newParents));
                    layout.SetParents(i, parents);
                }
            }
        }

        /// <summary>
        /// Splits on commas but rejoins numeric runs. A piece starting with a digit is appended to
        /// the previous element when that element ended with a digit, so "a1,2,b" gives "a1,2" and
        /// "b". Empty pieces from adjacent commas are merged with a separator and the following
        /// piece, which is then skipped via i++.
        /// </summary>
        List<string> SplitParents(string text) {
            //Split string into individual elements, taking hashes into account.
            var paramsp = text.Split(',');
            var params_ = new List<string>();
            var lastWasNumber = false;
            for (var i = 0; i < paramsp.Length; i++) {
                var p = paramsp[i];
                if (p.Length == 0) {
                    // An empty first piece either stands alone, when the text is empty, or is
                    // prefixed onto the second piece.
                    if (params_.Count == 0) {
                        if (paramsp.Length == 1)
                            params_.Add(Decode("\u000B", "4l²ÓXÐ_c"));
                        else {
                            params_.Add(Decode("÷", "\u0084ÖÙ¦@¦å2?Ê\nñg") + paramsp[i + 1]);
                            i++;
                        }
                    }
                    else if (i == paramsp.Length - 1) {
                        params_[params_.Count - 1] += Decode("\u008E", "&ç\u0095þ");
                    }
                    else {
                        params_[params_.Count - 1] += Decode("Ð(", "ß>!½¼u½\u0087í\n<UÏ½");
                        params_[params_.Count - 1] += paramsp[i + 1];
                        i++;
                    }
                }
                else {
                    var i_ = p[p.Length - 1];
                    var i_0 = p[0];
                    // Tests whether the last character is a digit, using '0' through '9' only.
                    var isNumber = i_ >= '0' && !(i_ > '9');
                    if (i_0 >= '0' && !(i_0 > '9') && lastWasNumber)
                        params_[params_.Count - 1] += "," + p.Trim();
                    else
                        params_.Add(p.Trim());
                    lastWasNumber = isNumber;
                }
            }

            return params_;
        }

        /// <summary>
        /// The key needs at least four characters, and only the first four are used. Each char is
        /// XORed with (sum of those four + 7 * index) % 255, so applying the same call twice
        /// restores the text.
        /// </summary>
        static string Decode(string text, string key) {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        #endregion

        #region Transformations.

        /// <summary>
        ///     Expand answer graph with links.
        /// </summary>
        public void Expand(HashSet<System.Guid> exemptIds, ILayout layout,
            int layer, bool redistribute) {
            // With no seed, nothing is placed or pruned.
            if (Seed == null)
                return;
            // The seed goes on the given layer and every option one below it. Supporting feelings
            // are not placed here.
            layout.PlaceSeed(Seed.Id, layer);
            foreach (var r in Options)
                layout.SetLayer(r.Id, layer + 1);
            PruneOptions(exemptIds, layout, redistribute);
        }

        #endregion

        #region Get by id.

        Feeling GetById(System.Guid id) {
            foreach (var i in AllFeelings) {
                if (i.Id == id)
                    return i;
            }

            return null;
        }

        #endregion


        #region Getters/Setters.

        /// <summary>
        ///     The root feeling.
        ///     This is here because sometimes we need to sometimes need to run through the tree
        ///     (say, option pruning), but we don't have the seed handy (hence, it's here).
        /// </summary>
        public void SetSeed(Feeling seed) {
            Seed = seed;
        }

        #endregion

        #region Iteration.

        /// <summary>
        /// Returns the first encountered thought Id that matches the predicate, where top thoughts are testes first.
        /// </summary>
        public System.Guid FindOption(System.Predicate<System.Guid> match) {
            // Search order is Primary, then Secondary, then Tertiary.
            foreach (var i in Primary) {
                if (match(i.Id))
                    return i.Id;
            }

            foreach (var i in Secondary) {
                if (match(i.Id))
                    return i.Id;
            }

            foreach (var i in Tertiary) {
                if (match(i.Id))
                    return i.Id;
            }

            // Guid.Empty means no option matched. A real empty id cannot be told apart from this.
            return default;
        }

        public System.Guid FirstPrimaryId() {
            foreach (var i in Primary) {
                return i.Id;
            }

            // Guid.Empty when Primary is empty. The same holds for the two methods below.
            return default;
        }


        public System.Guid FirstSecondaryId() {
            foreach (var i in Secondary) {
                return i.Id;
            }

            return default;
        }
        
        public System.Guid FirstTertiaryId() {
            foreach (var i in Tertiary) {
                return i.Id;
            }

            return default;
        }


        /// <summary>
        /// Mark a thought as being in the multithought animation.
        /// </summary>
        public void AddAnimated(Feeling feeling) {
            Animated.Add(feeling);
            // The list is replaced by a freshly sorted one on every add. References held to the
            // old list do not see later additions.
            Animated =
                Animated.OrderBy(f =>
                    f.Name).ToList();
        }

        public void Add(Feeling feeling, FeelingKind kind) {
            // Any other kind, such as Animated, is ignored without error.
            switch (kind) {
                case FeelingKind.Secondary:
                    Secondary.Add(feeling);
                    break;
                case FeelingKind.Tertiary:
                    Tertiary.Add(feeling);
                    break;
                case FeelingKind.Primary:
                    Primary.Add(feeling);
                    break;
                case FeelingKind.Supporting:
                    Supporting.Add(feeling);
                    break;
            }
        }

        #endregion

        public bool IsSameAs(Answer other) {
            // Equal only when both hold the same item ids with identical sync and modification
            // timestamps. Links and feelings are not compared.
            if (Items.Count != other.Items.Count)
                return false;
            var otherItems = new Dictionary<System.Guid, SyncItem>();
            foreach (var i in other.Items) {
                // With duplicate ids in the other answer, the last one wins, while the count check
                // still counts each duplicate.
                otherItems[i.Id] = i;
            }

            foreach (var i in Items) {
                if (!otherItems.ContainsKey(i.Id))
                    return false;
                var o = otherItems[i.Id];
                if (!i.SyncUpdateDateTime.Equals(o.SyncUpdateDateTime))
                    return false;
                if (!i.ModificationDateTime.Equals(o.ModificationDateTime))
                    return false;
            }

            return true;
        }

        #region Log

        /// <summary>
        /// Describe the answer in human readable form.
        /// </summary>
        public override string ToString() {
            // Reports counts only, plus the seed itself and whether a highlight is set.
            return string.Format(
                Decode("æ\u0090£½¬\u0087\u008F\u009A²\u008Ee{z#\0fMAU5/\u000500\u0013\n\u001C\u000F¿ò\u00A0ê²\u0085üÒÈ¤¦»¥à\u009FÚ\u008FÕ!Kg\u007Fq@YWW}<|(pC9\u0018\u001A\u0013ïãóè\u009FÒ\u0083Ê\u0092å\u0086¦·\u0091\u009BÒ\u008DÉx 3N@O\\\u000BFq6~y(\u0006\u001D!\u0005óï¬ã©Û\u0081\u0094÷«§»¤ã\u009EÛ\u008EÖ\"Hdc\u007FFD^_/<<k&\\\u0016/", "\u0091m\u0093+Ëc"),
                Seed == null ? null : Seed, Primary == null ? 0 : Primary.Count,
                Secondary == null ? 0 : Secondary.Count, Supporting == null ? 0 : Supporting.Count,
                Tertiary == null ? 0 : Tertiary.Count, Animated == null ? 0 : Animated.Count,
                Highlight != null, Links == null ? 0 : Links.Count,
                Items == null ? 0 : Items.Count);
        }

        #endregion
    }
}
