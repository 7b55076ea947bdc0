/*
 * Assembles a map context for one thought from its links to other thoughts. This abstract base
 * class does the traversal and sorting, while derived classes supply the lookups of links,
 * thoughts and related items through six abstract members, and may post-process the result through
 * a virtual hook. The public method loads the thought's direct links and sorts each other end into
 * parent, child, jump, sibling, tag or type sets. It can also pull in the children's own links,
 * then loads every collected thought in one batch and adjusts the sets by the thought's Kind.
 * Finally it filters the entries and places each one into the map context. A static set shared by
 * all instances keeps warnings about ids that could not be loaded from repeating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_ {
    /// <summary>
    /// Builds the MapContext of a single Thought, containing incoming and outgoing relations to/from other thoughts.
    /// </summary>
    public abstract class MapContextBuilder {
        /// <summary>
        /// Set once in the constructor from the Guid it is given; protected so derived classes can
        /// read it.
        /// </summary>
        protected readonly Guid _xx_xx_xx_xx___xx__x_x__;

        /// <summary>
        /// Gate checked first with the thought id and the child-loading flag; a false result makes
        /// the public method return null unless the fourth flag is set.
        /// </summary>
        protected abstract bool __x_xx_xxxx___x_xxxxxxx(Guid _xxxx________xx__x____x_, bool __x__xxx___xx_x_x_x__x_x);
        /// <summary>
        /// Loads thoughts for a set of ids; the result may hold fewer entries than ids requested,
        /// which the caller detects by comparing counts.
        /// </summary>
        protected abstract List<__xx_xxxxxxxxx_xxxx_xxxx> ___xxx_xxx___x__xxxxx__(HashSet<Guid> __xxxx____xxxx_x_______x);
        /// <summary>
        /// Returns links of the given thought, where it may appear as either ThoughtIdA or
        /// ThoughtIdB.
        /// </summary>
        protected abstract List<__x_xxxx__x_xx_x_xx___x> _xxxxx__xx_x_x_xxxx__x_(Guid __x__xx____x_x_xx___, bool _xx_____xxxxxx_x__x_xxx);
        protected abstract List<_x__xx_x_x_x_xxx_x______> __x_x___x_x_xxxxx__x_x_x(Guid _x___x_x_x__x_x__x_xxxx_, bool __xx__x__x_xxx___x__xx_);
        /// <summary>
        /// Returns links for a whole set of ids; used for children, type children and incoming
        /// tags, and the callers keep only links whose ThoughtIdA is in that set.
        /// </summary>
        protected abstract List<__x_xxxx__x_xx_x_xx___x> _xxxx_xx__xx_xxxx_xxx_xx(HashSet<Guid> __xx_xxxxxx_xx___x_xx_, bool _xxx_x_____x_xx_xxxx__);
        /// <summary>
        /// When type-of filtering is requested, ids for which this returns true are kept out of the
        /// children of a Normal thought.
        /// </summary>
        protected abstract bool _xxx_x__x_x__xxxx(Guid _x_xxxxx_x_x___xxxxxx_xx);

        private static readonly ILogger Logger = _xx_x_x__xxx____x_x__.GetLogger(DecodeString("¿\u009A\u009CCzn\u007Fs\nh]K%i\u001A=3\u0016\r\u0019\u000C8ôìäóàÜÙÛÚ\u00A0¾", "\u0082ó.GÐ"));
        /// <summary>
        /// Static, so it is shared by every builder and every call and only grows; it holds each
        /// missing id already logged.
        /// </summary>
        private static readonly HashSet<Guid> ReportedMissingIds = new HashSet<Guid>();

        /// <summary>
        /// Instantiate a new MapContext builder for a Thought
        /// </summary>
        public MapContextBuilder(Guid _x__x________xx_xx___x_) {
            _xx_xx_xx_xx___xx__x_x__ = _xxxxx_x__x__x_xxx___xxx.__xx_xx__x_xx_xx__xxx___(_x__x________xx_xx___x_, _xxxxx_x__x__x_xxx___xxx.__xxxx__xx__xx_xx_xxxxx_.___x_xx___x_xx_x__x_x_);
        }

        /// <summary>
        /// Gets the MapContext of the given Thought
        /// </summary>
        /// <param name="_xx_______x__xx___x_xxx_">
        /// Controls if the relations of the child thoughts are loaded as well.
        /// This is skipped when the thought has more than 50 children, which keeps load times short for large maps.
        /// </param>
        /// <param name="_x__xx__xxx__xxxxx___xx">
        /// Whether to throw an exception if this thought has access type 1, and to leave out other thoughts of that access type.
        /// </param>
        public __xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._x_x____xxx_xxx__x__x_x ____xxx_xx_x_____xx___x(Guid _xx_x___xx___x_x_xxxxxx_, bool _xx_______x__xx___x_xxx_, bool ___xx__xxxx_xx_x__xxx_x, bool ____x_x_xx__xx_xx_xx_, bool _x__xx__xxx__xxxxx___xx, bool __x_xx_x_x__x____x__x_xx) {
            // The gate is skipped entirely when the fourth flag is true; that same flag also
            // disables the missing-id warning and the not-found exception further down.
            if (!____x_x_xx__xx_xx_xx_ && !__x_xx_xxxx___x_xxxxxxx(_xx_x___xx___x_x_xxxxxx_, _xx_______x__xx___x_xxx_)) {
                return null;
            }

            var links = new HashSet<__x_xxxx__x_xx_x_xx___x>();
            var thoughtIds = new HashSet<Guid>();
            var childIds = new HashSet<Guid>();
            var parentIds = new HashSet<Guid>();
            var jumpIds = new HashSet<Guid>();
            var siblingIds = new HashSet<Guid>();
            var incomingTagIds = new HashSet<Guid>();
            var outgoingTagIds = new HashSet<Guid>();
            var typeChildIds = new HashSet<Guid>();
            var typeOtherIds = new HashSet<Guid>();
            var typeOfIds = new HashSet<Guid>();

            // The focused thought's own id joins the batch so it is loaded in the same call as its
            // neighbours.
            thoughtIds.Add(_xx_x___xx___x_x_xxxxxx_);
            List<__x_xxxx__x_xx_x_xx___x> directLinks = _xxxxx__xx_x_x_xxxx__x_(_xx_x___xx___x_x_xxxxxx_, ____x_x_xx__xx_xx_xx_).Where(candidate => candidate.Meaning != __xx_x_xxx___xxx___xx_._x___x__x_xxx_x_____x && !(candidate.Meaning == __xx_x_xxx___xxx___xx_._xx_x__x_x__x_xxx_x__xxx)).ToList();
            foreach (__x_xxxx__x_xx_x_xx___x tr in directLinks) {
                Guid otherId;
                _x___x_x__x__xxxx_x_xxx_ relation;
                // The other end is whichever side is not the thought. When the thought is
                // ThoughtIdB, the stored relation is passed through the link type's static
                // conversion instead of being used as stored, so the relation checks below compare
                // converted values.
                if (tr.ThoughtIdB == _xx_x___xx___x_x_xxxxxx_) {
                    otherId = tr.ThoughtIdA;
                    relation = __x_xxxx__x_xx_x_xx___x.___x_xxxx___xxxxxx_x_xx(tr.Relation);
                } else {
                    otherId = tr.ThoughtIdB;
                    relation = tr.Relation;
                }
                // Tag links are split by direction. A link whose ThoughtIdB is the thought counts
                // as incoming, and that check comes first, so a link with the thought on both ends
                // counts only as incoming.
                if (tr.Meaning == __xx_x_xxx___xxx___xx_._x_xxx__x_xxx__xxxx || tr.Meaning == __xx_x_xxx___xxx___xx_.__xx_x__xxx_x_xxx_x) {
                    if (tr.ThoughtIdB == _xx_x___xx___x_x_xxxxxx_) {
                        incomingTagIds.Add(otherId);
                    } else if (tr.ThoughtIdA == _xx_x___xx___x_x_xxxxxx_) {
                        outgoingTagIds.Add(otherId);
                    }
                } else if (tr.Meaning == __xx_x_xxx___xxx___xx_._xx____x____xxxxx_xx_xx) {
                    // For this meaning, only the child relation value goes to typeChildIds; every
                    // other relation value goes to typeOtherIds.
                    if (relation == _x___x_x__x__xxxx_x_xxx_._xx_x_xx_xxx_xxx_x___) {
                        typeChildIds.Add(otherId);
                    } else {
                        typeOtherIds.Add(otherId);
                    }
                } else if (tr.Meaning == __xx_x_xxx___xxx___xx_._x_x_xxxxx_x_xx__xxx___x) {
                    typeOfIds.Add(otherId);
                } else if (tr.Meaning == __xx_x_xxx___xxx___xx_._x__x___x__xxx_xxx_x__) {
                    // Relation values other than these three cases put the id in none of the three
                    // sets, but it still reaches thoughtIds and links below.
                    switch (relation) {
                        case _x___x_x__x__xxxx_x_xxx_._x_____xx__xx_x_xx:
                            jumpIds.Add(otherId);
                            break;
                        case _x___x_x__x__xxxx_x_xxx_._x_xx_x___xxx_x__xxxx___:
                            parentIds.Add(otherId);
                            break;
                        case _x___x_x__x__xxxx_x_xxx_._xx_x_xx_xxx_xxx_x___:
                            childIds.Add(otherId);
                            break;
                    }
                }
                // Every kept direct link is recorded and its other end queued for loading,
                // whatever its meaning.
                thoughtIds.Add(otherId);
                links.Add(tr);
            }

            // A thought with exactly 50 children still loads their links; with 51 the flag turns
            // false, and the map context constructed below receives that effective value.
            _xx_______x__xx___x_xxx_ = _xx_______x__xx___x_xxx_ && childIds.Count <= 50; // described in doc string of this func.
            if (_xx_______x__xx___x_xxx_) {
                foreach (var related in _xxxx_xx__xx_xxxx_xxx_xx(childIds, ____x_x_xx__xx_xx_xx_)) {
                    // Only links of the same meaning starting at a child are kept, and links
                    // pointing back at the thought are skipped; their ThoughtIdB ends become
                    // siblingIds.
                    if (related.Meaning == __xx_x_xxx___xxx___xx_._x__x___x__xxx_xxx_x__ && childIds.Contains(related.ThoughtIdA) && related.ThoughtIdB != _xx_x___xx___x_x_xxxxxx_) {
                        siblingIds.Add(related.ThoughtIdB);
                        thoughtIds.Add(related.ThoughtIdB);
                        links.Add(related);
                    }
                }
            }

            var mapContext = new __xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._x_x____xxx_xxx__x__x_x(_xx_______x__xx___x_xxx_);
            var thoughts = ___xxx_xxx___x__xxxxx__(thoughtIds);
            // Fewer loaded thoughts than requested ids means some ids are missing; this is checked
            // only when the fourth flag is false.
            if (!____x_x_xx__xx_xx_xx_ && thoughts.Count != thoughtIds.Count) {
                var loadedIds = new HashSet<Guid>(thoughts.Select(loaded => loaded.Id));
                var missingIds = thoughtIds.Where(candidateId => !loadedIds.Contains(candidateId)).ToList();
                // Logs only if at least one missing id has not been reported yet. For example,
                // with missing {a, b} and reported {a}, one of two is known, so it logs both ids
                // and then records b.
                if (missingIds.Count > 0 && ReportedMissingIds.Count(reportedId => missingIds.Contains(reportedId)) != missingIds.Count) {
                    String joinedIds = String.Join(DecodeString("u@", "eÆ×U"), missingIds);
                    Logger.__x_xx____xx__xx____x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("", "øº\u0097\u0097´"), new object[] { missingIds.Count, thoughtIds.Count, joinedIds }), 133);
                    ReportedMissingIds.UnionWith(missingIds);
                }
            }

            // SingleOrDefault throws if more than one loaded entry carries the thought's id.
            var thought = thoughts.SingleOrDefault(loaded => loaded.Id == _xx_x___xx___x_x_xxxxxx_);
            if (thought != null) {
                // Access type 1 on the focused thought throws only when the fifth flag asks for
                // it.
                if (_x__xx__xxx__xxxxx___xx && thought.ACType == 1) {
                    throw new _____x_x_xx__x_xxx___x_(_xx_x___xx___x_x_xxxxxx_);
                }
                mapContext.____x__xx_x__x_xxx_xxxx_(thought);
                var extraIds = new HashSet<Guid>();

                // For a Type thought, type children count as children and the other type links
                // count as jumps. The type children's own links supply siblings, and any sibling
                // not already loaded is queued in extraIds.
                if (thought.Kind == _xxx_xxxxxx_x__xx_x_x_x.Type) {
                    childIds.UnionWith(typeChildIds);
                    jumpIds.UnionWith(typeOtherIds);
                    jumpIds.UnionWith(typeOfIds);
                    foreach (var related in _xxxx_xx__xx_xxxx_xxx_xx(typeChildIds, ____x_x_xx__xx_xx_xx_)) {
                        if (related.Meaning == __xx_x_xxx___xxx___xx_._xx____x____xxxxx_xx_xx && typeChildIds.Contains(related.ThoughtIdA) && related.ThoughtIdB != _xx_x___xx___x_x_xxxxxx_) {
                            siblingIds.Add(related.ThoughtIdB);
                            links.Add(related);
                            if (!thoughtIds.Contains(related.ThoughtIdB)) {
                                extraIds.Add(related.ThoughtIdB);
                            }
                        }
                    }
                } else if (thought.Kind == _xxx_xxxxxx_x__xx_x_x_x.Tag) {
                    jumpIds.UnionWith(outgoingTagIds);
                    childIds.UnionWith(incomingTagIds);
                    foreach (var related in _xxxx_xx__xx_xxxx_xxx_xx(incomingTagIds, ____x_x_xx__xx_xx_xx_)) {
                        if (related.Meaning == __xx_x_xxx___xxx___xx_.__xx_x__xxx_x_xxx_x && incomingTagIds.Contains(related.ThoughtIdA) && related.ThoughtIdB != _xx_x___xx___x_x_xxxxxx_) {
                            siblingIds.Add(related.ThoughtIdB);
                            links.Add(related);
                            if (!thoughtIds.Contains(related.ThoughtIdB)) {
                                extraIds.Add(related.ThoughtIdB);
                            }
                        }
                    }
                } else if (thought.Kind == _xxx_xxxxxx_x__xx_x_x_x.Normal) {
                    // For a Normal thought, type-of ids become children, minus those the abstract
                    // predicate rejects when the sixth flag is set. Thought kinds other than these
                    // three merge no sets.
                    if (__x_xx_x_x__x____x__x_xx) {
                        var filteredIds = new HashSet<Guid>();
                        foreach (var typeOfId in typeOfIds) {
                            if (!_xxx_x__x_x__xxxx(typeOfId)) {
                                filteredIds.Add(typeOfId);
                            }
                        }
                        childIds.UnionWith(filteredIds);
                    } else {
                        childIds.UnionWith(typeOfIds);
                    }
                }

                if (extraIds.Count > 0) {
                    // The extra sibling thoughts are loaded in a second batch and appended; this
                    // batch is not checked for missing ids.
                    var extraThoughts = ___xxx_xxx___x__xxxxx__(extraIds);
                    thoughts.AddRange(extraThoughts);
                }

            } else if (!____x_x_xx__xx_xx_xx_) {
                // A thought that could not be loaded throws unless the fourth flag is set; with
                // the flag the method continues and no thought is set on the map context.
                throw new __x_x_xxx_xx_x_xx___xxx_(_xx_x___xx___x_x_xxxxxx_);
            }

            if (!___xx__xxxx_xx_x__xxx_x || _x__xx__xxx__xxxxx___xx) {
                var excludedIds = new List<Guid>();
                if (!___xx__xxxx_xx_x__xxx_x) {
                    excludedIds.AddRange(thoughts.Where(loaded => loaded.ForgottenDateTime.HasValue).Select(loaded => loaded.Id));
                }
                if (_x__xx__xxx__xxxxx___xx) {
                    excludedIds.AddRange(thoughts.Where(loaded => loaded.ACType == 1).Select(loaded => loaded.Id));
                }
                // Links touching any excluded thought are dropped first, so that the next step can
                // drop thoughts left without any remaining link.
                links.RemoveWhere(candidate => excludedIds.Contains(candidate.ThoughtIdA) || excludedIds.Contains(candidate.ThoughtIdB));

                HashSet<Guid> linkedIds = new HashSet<Guid>();
                foreach (__x_xxxx__x_xx_x_xx___x akk in links) {
                    linkedIds.Add(akk.ThoughtIdA);
                    linkedIds.Add(akk.ThoughtIdB);
                }

                // This also removes the focused thought from the list if none of its links
                // survive, although it was already set on the map context.
                thoughts.RemoveAll(loaded => excludedIds.Contains(loaded.Id) || !linkedIds.Contains(loaded.Id));
            }

            // Each entry gets at most one relation, with precedence parent, child, jump, then
            // sibling. The tag and type checks that follow form a separate chain.
            foreach (__xx_xxxxxxxxx_xxxx_xxxx entry in thoughts) {
                if (parentIds.Contains(entry.Id)) {
                    mapContext.__xxx_xxxxx____x_xxx_(entry, _x___x_x__x__xxxx_x_xxx_._x_xx_x___xxx_x__xxxx___);
                } else if (childIds.Contains(entry.Id)) {
                    mapContext.__xxx_xxxxx____x_xxx_(entry, _x___x_x__x__xxxx_x_xxx_._xx_x_xx_xxx_xxx_x___);
                } else if (jumpIds.Contains(entry.Id)) {
                    mapContext.__xxx_xxxxx____x_xxx_(entry, _x___x_x__x__xxxx_x_xxx_._x_____xx__xx_x_xx);
                } else if (siblingIds.Contains(entry.Id)) {
                    mapContext.__xxx_xxxxx____x_xxx_(entry, _x___x_x__x__xxxx_x_xxx_._x_xx__xx__xx_x_x_xx_x);
                }

                if (incomingTagIds.Contains(entry.Id)) {
                    mapContext._____x__x___x__xxx_x_(entry);
                } else if (mapContext._x_____x_x___x____x_ != null && mapContext._x_____x_x___x____x_.Kind == _xxx_xxxxxx_x__xx_x_x_x.Type && typeChildIds.Contains(entry.Id)) {
                    mapContext.____x____xx____xxx_xx_x = entry;
                } else if (mapContext._x_____x_x___x____x_ != null && mapContext._x_____x_x___x____x_.Kind != _xxx_xxxxxx_x__xx_x_x_x.Type && typeOfIds.Contains(entry.Id)) {
                    mapContext.____x____xx____xxx_xx_x = entry;
                }
            }

            mapContext._x_xxx_x_x_xx__xxxxx_.AddRange(links);
            List<_x__xx_x_x_x_xxx_x______> relatedItems = __x_x___x_x_xxxxx__x_x_x(_xx_x___xx___x_x_xxxxxx_, ____x_x_xx__xx_xx_xx_);
            mapContext.__x_x___x_x_x__x___x__x_.AddRange(relatedItems);
            // Hook called last with the final, filtered thoughts list.
            ____x____x_xxxx__xxx_x(mapContext, thoughts);

            return mapContext;
        }

        /// <summary>
        /// Does nothing in the base class; derived classes override it to act on the finished map
        /// context.
        /// </summary>
        protected virtual void ____x____x_xxxx__xxx_x(__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._x_x____xxx_xxx__x__x_x _x_xxxx_x_x_____xxx_x_, List<__xx_xxxxxxxxx_xxxx_xxxx> _xx__x_xx____x__x__xxx_x) {
        }

        private static string DecodeString(String encoded, String key) {
            // The key must have at least four characters, or indexing throws. The char cast keeps
            // only the low 16 bits of the sum.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (int x = 0; x < chars.Length; x++) {
                // Each character is XORed with a mask that steps by 7 per position and is reduced
                // modulo 255, so it always lies in 0 to 254. Because XOR undoes itself, applying
                // the same key twice returns the input.
                chars[x] = (char)(chars[x] ^ ((seed + (x * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
