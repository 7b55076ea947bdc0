/*
 * Checks and normalises a proposed link between two thoughts, and tests whether an existing link
 * between two thoughts gives a Type thought a particular role. The validator rejects self links,
 * some relations and Event thoughts, and may flip the direction and relation. It then works out
 * the link meaning from the source and target kinds. When asked to replace, it removes a
 * conflicting existing link before it reports success. The id-based overload loads the thoughts
 * from the context's store and passes them to the overload that takes thought objects.
 */
namespace WelreLio._x_x___xxx_xx___xxx__x_ {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WelreLio._x_x___xxx_xx___xxx__x_;
    using WelreLio.Sys._x_xxxxx___x_x_xx_x;
    using WelreLio.Sys._xx_x__xxx_xx_xx_x__._x_xx___xxx_x_x_;

    public partial class _x_x__xx_xx_xxxx_xxx_xxx {
        /// <summary>
        /// All out values are assigned before any return, so callers can read source, target,
        /// resultRelation and swapped even on failure. On success they hold the direction and
        /// relation the link should be stored with, which may differ from the inputs. The result
        /// carries null on success and one error message on failure.
        /// </summary>
        private WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx ___xx__x_xxxx__xx_xx__x_(_x_x___xx__xx___x_x_xx_ context, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ firstThought, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ secondThought, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_ relation, out WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ source, out WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ target, out WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_ resultRelation, out WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_ meaning, out bool swapped, bool replaceExisting) {
            // Meaning starts with this default and is overwritten only by the kind and relation
            // branches below.
            meaning = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_.___x_xx_xxxx__x_xxxxx__x;
            swapped = false;
            source = firstThought;
            target = secondThought;
            resultRelation = relation;
            // Thoughts are compared by Id, so two different instances that share an Id also count
            // as a self link.
            if (source.Id == target.Id) {
                return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new[] { _x__x___xxxx__xx___xx_xx("óÃÕÙ®¬ð£±Å\u0080\u009A\u0094i)dx>QDV\u001A2)\"3}\u0010\u0003\u001D\u000Cçïú", "") });
            }

            // The numeric 0 check rejects a relation value left at its default, as well as the
            // named member.
            if (resultRelation == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_.__x____xx___x__x_xxxx__ || resultRelation == 0) {
                return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new[] { _x__x___xxxx__xx___xx_xx("", "Ç7\u0086Ô\u008EôD-ò") });
            }

            // This relation is turned into its reverse so that every later branch sees only one
            // direction. For example, first = Normal A, second = Type B and this relation become
            // source B, target A with the other relation, and swapped is true.
            if (resultRelation == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_.____xxx_________xxxxx) {
                var temp = source;
                source = target;
                target = temp;
                resultRelation = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_._____xx_x_x____xx___xx__;
                swapped = true;
            }

            var sourceKind = source.Kind;
            var targetKind = target.Kind;
            // Either side being an Event ends validation here, before any meaning is chosen.
            if (sourceKind == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Event || targetKind == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Event) {
                return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new[] { _x__x___xxxx__xx___xx_xx("ôÒã«¥¬º\u008B\u009D\u0080Ûwe1{mCL@^b >!?\t\u0005\u0017Zíááý½ÓÊÁ\u0099²¢¿\u00A0¹\u0090\u009E\u0094\u009C *.pjFDE\u0018K.\"!<\n\u001DP\u001C\u0017ëèàºÀÚÊ\u0096Ñ¡¬³º\u0099Ç\u0081\u009B\u0090}", "\u0083Í\u0013QZÒpÅØ|") });
            }

            // Default error message, returned only if no branch below sets a meaning. Only the
            // Type source with an unsupported target replaces it.
            var error = _x__x___xxxx__xx___xx_xx("^H\rUO6,='*E\u0018\u001CZâúê÷éÁ\u008BÛ×¶¦¢¼¸Ã\u0086\u0098\u0096k'yto\u0003XTIJ#> >\u0006I]W\u000BëçýõÖÆ\u008FÆÏ«©¾¼\u008D", "çpïÖ(*\u0092");
            // A Normal or System source gets a fixed meaning whatever the target kind or relation.
            if (sourceKind == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Normal) {
                meaning = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_._____xxx_xxxx__xxx__xxx;
            } else if (sourceKind == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.System) {
                meaning = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_.__xx_____xxx_xxxxx_xx__;
            } else if (sourceKind == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Tag) {
                // A Tag source is checked only after any swap. With the relation produced by the
                // swap, a Normal or Type target gives one meaning and a Tag target gives another.
                // With the other named relation, it gets the same meaning as a Normal source.
                if (resultRelation == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_._____xx_x_x____xx___xx__) {
                    if (targetKind == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Normal || targetKind == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Type) {
                        meaning = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_._______xxxx__xx_x_xx____;
                    } else if (targetKind == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Tag) {
                        meaning = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_._xxxx_xxxx_x_xx_xx__xxx_;
                    }
                } else if (resultRelation == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_.__xxxx_x_x_xx___xxx_x_x_) {
                    meaning = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_._____xxx_xxxx__xxx__xxx;
                }
            } else if (sourceKind == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Type) {
                // A Type source pointing at a Normal target and one pointing at a Type target get
                // different meanings. Any other target kind swaps in a more specific error
                // message, while meaning keeps its value.
                if (resultRelation == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_._____xx_x_x____xx___xx__) {
                    if (targetKind == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Normal) {
                        meaning = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_._x___x_x_x_x_x__xx___xxx;
                    } else if (targetKind == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Type) {
                        meaning = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_.___xxx__x__xxx____x_x__x;
                    } else {
                        error = _x__x___xxxx__xx___xx_xx("Gc4zV]UZN1l'5A\u000B\u001D\u0013\u001Cðî²ðÎÑÏÙÕ§ê½±±\u008DÍ\u0083\u009Ap*c}nSHGO'-pz~\u0011\r\u0014ZâéáøòÐ\u008BÐÜà¦î¶´\u008A\u0086\u0095Øoa.t<WSA]", "\u0083]®vmü\u0001¶[£H");
                    }
                } else if (resultRelation == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_.__xxxx_x_x_xx___xxx_x_x_) {
                    meaning = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_._____xxx_xxxx__xxx__xxx;
                }
            }

            // Meaning equal to 0 here means no branch matched the combination of kinds and
            // relation, and the message held in error is returned.
            if (meaning == 0) {
                return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new[] { error });
            }

            // A Type-to-Type meaning is refused when a lookup keyed by Type kind, queried with the
            // target Id, reports a match for the source Id.
            if (meaning == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_.___xxx__x__xxx____x_x__x && ___x_xx__xx___xx_x_xx__(context._x_xxxx______________x, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Type).Item.__x____xx_____x_x_xx_(target.Id)._xx_x____xxx_xx_xxx___x(source.Id)) {
                return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new[] { _x__x___xxxx__xx___xx_xx("/\u001B\\âþåýòÖÙ\u0094Ï\u00ADé³¥»\u0084\u0098\u0096ÚkgfvrLH\u0013V(&$v*\u0005\u0018R\u000Båöûðï×ÏÕ\u0098\u0092æ®\u00AD¸\u008E\u0080\u0093×\u008A\u007F}qh", "\u0091¬lÃ\u00A0¾}GÇ\u0099\u0005ïr") });
            }

            // This is the same refusal for Tag-to-Tag links, using the lookup built for the Tag
            // kind.
            if (meaning == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_._xxxx_xxxx_x_xx_xx__xxx_ && ___x_xx__xx___xx_x_xx__(context._x_xxxx______________x, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Tag).Item.__x____xx_____x_x_xx_(target.Id)._xx_x____xxx_xx_xxx___x(source.Id)) {
                return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new[] { _x__x___xxxx__xx___xx_xx("\u0002$q9+\u0012\u0008\u0019\u000Bö©äø¾ÆÞÖÛµ\u00ADï¿³\u0092\u008A\u009E\u0090e(c\u007FsO\u000BEX3g<0-\u0016\u000F\u0002\u000C\u001Aâ\u00AD¹»ÁÐÓÛ×¦ì§»\u0086\u009B", "") });
            }

            // Replacement is considered only for the two meanings a Type source can produce, and
            // only among the target's existing Type links that carry either of those meanings.
            if (replaceExisting) {
                if (meaning == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_.___xxx__x__xxx____x_x__x || meaning == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_._x___x_x_x_x_x__xx___xxx) {
                    var existingLinks = context.__x_x_x___xx_xxx_xx_xx_x.___xxx___x_xx__x_x__x__(target.Id, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Type).Where(link => {
                        return link.Meaning == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_._x___x_x_x_x_x__xx___xxx || link.Meaning == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_.___xxx__x__xxx____x_x__x;
                    }).ToList();
                    // Only the first matching link is looked at. If it already runs from this
                    // source, the request fails instead of removing and recreating the same link.
                    if (existingLinks.Count > 0) {
                        var existingLink = existingLinks[0];
                        if (existingLink.ThoughtIdA == source.Id) {
                            return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new[] { _x__x___xxxx__xx___xx_xx("", "¡TgËÎ¢`|Ñ°") });
                        }

                        // The old link is removed before success is reported, and any failure from
                        // the removal is passed straight back with its own errors.
                        var removeResult = _xxxx_x__xxxx____xx_x__x(context, new List<Guid> { existingLink.Id });
                        if (!removeResult._xxx__x_xxxx__xxxxxx_xx()) {
                            return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(removeResult.Errors);
                        }
                    }
                }
            }

            return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx._xxxxx__x_xx___________x(null);
        }

        /// <summary>
        /// Resolves thought ids to thought objects and hands them, with every optional map and
        /// resolver unchanged, to the overload that takes thought objects.
        /// </summary>
        private WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xxx____xxxx___xxxx__ ____x__xxx__xxx_x(_x_x___xx__xx___x_x_xx_ context, Guid thoughtId, List<Guid> thoughtIds, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_ relation, bool flag, Dictionary<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x, List<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>> linkAttachments = null, Dictionary<Guid, List<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__>> thoughtItems = null, Dictionary<Guid, string> thoughtNames = null, Dictionary<Guid, List<string>> thoughtLabels = null, Func<Guid, string> nameResolver = null) {
            // When this context flag is not set, the method returns early without any store
            // lookups.
            if (!context._x_xxxx______________x._xx_x_x_xx____x_xx__xx__) {
                return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xxx____xxxx___xxxx__>.___x____xxx_x_x_x___xx();
            }

            // The property is read and its value discarded.
            _ = context._x__xxx_xx_x_x_x__x;
            // If the first lookup finds nothing, a second store lookup is tried. The thought may
            // still be null when it is passed on.
            var thought = context.__x_x_x___xx_xxx_xx_xx_x.____xxx_____x__xx_x____<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>(thoughtId);
            if (thought == null) {
                thought = context.__x_x_x___xx_xxx_xx_xx_x._xx__xx_x___xx_x_xx_xx__<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>(thoughtId);
            }

            // All of the listed ids are loaded in one store call, with true passed as the second
            // argument.
            var thoughts = context.__x_x_x___xx_xxx_xx_xx_x._xxxx____xxx_x_x_x_x___(thoughtIds, true);
            return ____x__xxx__xxx_x(context, thought, thoughts, relation, flag, linkAttachments, thoughtItems, thoughtNames, thoughtLabels, nameResolver);
        }

        /// <summary>
        /// Returns true when a stored link between the two thoughts, in either direction, gives a
        /// Type thought the role checked below. It returns false when no link exists.
        /// </summary>
        private bool ___x__x_xx_x___x_x___x__(_x_x___xx__xx___x_x_xx_ context, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ first, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ second) {
            // The A-to-B lookup is tried first, and the reversed pair is tried only when that
            // returns null.
            var link = context.__x_x_x___xx_xxx_xx_xx_x._x_xxxx_xx__x_x__x_x__x_(first.Id, second.Id) ?? context.__x_x_x___xx_xxx_xx_xx_x._x_xxxx_xx__x_x__x_x__x_(second.Id, first.Id);
            if (link == null) {
                return false;
            }

            // After this swap, first is always the thought stored as ThoughtIdA on the link,
            // whichever order the caller passed.
            if (link.ThoughtIdA != first.Id) {
                var temp = second;
                second = first;
                first = temp;
            }

            // For this relation, a Type thought on either end is enough.
            if (link.Relation == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_.__xxxx_x_x_xx___xxx_x_x_) {
                if (first.Kind == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Type || second.Kind == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Type) {
                    return true;
                }
            } else {
                // For the relation that the validator produces by swapping, only the second
                // thought's kind decides. For any other relation, only the first thought's kind
                // decides. For example, a link from Tag A to Type B with that relation returns
                // true.
                if ((link.Relation == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_._____xx_x_x____xx___xx__ ? second : first).Kind == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Type) {
                    return true;
                }
            }

            // This is reached when neither the relation nor the thought kinds matched, as well as
            // after the early false for a missing link.
            return false;
        }
    }
}
