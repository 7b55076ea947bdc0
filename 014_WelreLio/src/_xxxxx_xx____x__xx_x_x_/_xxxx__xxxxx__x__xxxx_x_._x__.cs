/*
 * Creates typed items, deletes them while detaching their members, and fetches links by id, by a
 * list of ids or by a pair of endpoints, always returning result objects rather than throwing. The
 * two methods that take a context first check two flags on `context._x_xx__xxx_x____xxxx_x_x`.
 * Around each change they make two calls on `__x__xxx___xx_x_______x`: the first is passed the
 * inverse operation and the second the one performed. A call to `___xxxx_x_xxx_x__x_x__` then
 * closes the pair. The three lookups take a user access object instead, open a disposable session
 * from it, and apply extra endpoint checks for the `PublicReader` role. In all five methods an
 * exception is logged with a numeric code and rethrown only while a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;

#pragma warning disable CS0436 // Type conflicts with imported type

namespace WelreLio._xxxxx_xx____x__xx_x_x_ {
    public partial class _xxxx___x_x_x_x_xx__x {

        /// <summary>
        /// Builds a new item and stores it under the context's `BrainId`, returning it wrapped in a
        /// success result.
        /// </summary>
        public __x_x_xx__x_____xx_xxxx_ ___xx____________x___x_(_x_xx___xx_x_x_xxx_xx__x context, string name) {
            if (!context._x_xx__xxx_x____xxxx_x_x.____xx_xxxx__xx_x___xx_) {
                return ___xxx_xxxxx_xxxxx_x_xx<__x_x_xx__x_____xx_xxxx_>._xx__x_xxxxx_x_xxx___x__();
            }
            // This second flag is checked only after the first passes, so a context lacking both
            // gets the plain failure from the first check and no `TypesAndTags` call.
            if (!context._x_xx__xxx_x____xxxx_x_x._x___xxx_xxx___x_xx_x_) {
                ___xx_x__x___x_xxxxxx_x._x___x_xx__xxx_xxx__x___(_xx_xx___xx____x__x____x.TypesAndTags);
                return ___xxx_xxxxx_xxxxx_x_xx<__x_x_xx__x_____xx_xxxx_>.__xx_x_xxxx_____xx_x__x_();
            }
            try {
                // The new item gets the context's `BrainId` and a fixed `Kind` before anything is
                // recorded, so both recording calls see a complete object.
                _xxxxxx____x_x__x__xxxxx created = _xxxxxx____x_x__x__xxxxx.___xx___x____xxxx_x__x();
                created.BrainId = context._x_xx__xxxx_xx_x_x___x_x;
                created.Kind = _x_xx___x___x_xxx____xx_._x__x__x_x_x__xxx__x____;
                // The name is replaced by the helper's output before assignment, so the stored
                // name and the name given to the change call below are the processed value, not
                // the caller's.
                name = _xxx____xxx____x_____._xx__xx_x_xx_x____xx_xx(name);
                created.Name = name;
                context._xxxx__xxxxx_xxx_xxx___(__x_xx_x__x_____x__xx_("¤\u0096dh VnFKE]s/#?\u000F\u001B\u0019\u0015", "\u0091Õ£æ\u0007\u0019¢`\"Þ\u000Cwf"));
                // Recorded before the insert with `Delete`, the inverse of the insert that
                // follows; the matching `Insert` call comes after the recorded state is set.
                context.__x__xxx___xx_x_______x._xx___xxx__x_x__xxx_x_xx<_xxxxxx____x_x__x__xxxxx>(created, ____x_x__xx_x___xxx_xx_x.Delete);
                context.__x__xxx___xx_x_______x._xx_xxx__x__xxx__xx___<_xxxxxx____x_x__x__xxxxx>(created, ____x_x__xx_x___xxx_xx_x.Insert);
                context.__x__xxx___xx_x_______x.____xx__x___xxxx_____x_.___xxxx_x_xxx_x__x_x__();
                context._________x__xx____x__xxx._x_xx_xx_x_x__x__xx___x<_xxxxxx____x_x__x__xxxxx>(created);
                // The change is reported as `Created` with a null old value and the new name.
                _x__xxxx___x__x__xxx_xxx(context, created, _xxxx_____x___xx___xxx._x_____xxx____xxx__xx___.Created, null, created.Name);
                context._x___x_x__x___xxxx_xx__x._xxxxx_x_x___x_xxx__x_x();
                return __x_x_xx__x_____xx_xxxx_.___x__x___x____xx__xx__(created);
            } catch (Exception ex) {
                _xx_____x__x_x____x_x_.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(__x_xx_x__x_____x__xx_("C\u000F;", "få©B"), new object[] { ex }), 6911);
                // Under a debugger `throw;` rethrows with the original stack trace; otherwise the
                // exception message becomes the single error string.
                if (System.Diagnostics.Debugger.IsAttached) {
                    throw;
                }
                return ___xxx_xxxxx_xxxxx_x_xx<__x_x_xx__x_____xx_xxxx_>.__x_xxx_______xxx___x(new string[] { ex.Message });
            }
        }

        /// <summary>
        /// Removes the item with id `typeId` and clears `TypeId` on every member that
        /// `__x_xxx_xx__xx__xxx_x_x_` returns for it. Unlike creation, it needs only the first
        /// access flag.
        /// </summary>
        public ____x_xx_x_x_x_x_xxxx_x_ __x_x_x___xxx__x____xx_x(_x_xx___xx_x_x_xxx_xx__x context, Guid typeId) {
            __x____xx__xxx_x____xxxx access = context._x_xx__xxx_x____xxxx_x_x;
            if (!access.____xx_xxxx__xx_x___xx_) {
                return ___xxx_xxxxx_xxxxx_x_xx<____x_xx_x_x_x_x_xxxx_x_>._xx__x_xxxxx_x_xxx___x__();
            }
            try {
                context._xxxx__xxxxx_xxx_xxx___(__x_xx_x__x_____x__xx_("\u001A89\u000BE6\u001CìâúðÐÊÄÚìÆ¶¨", ""));
                _xxxxxx____x_x__x__xxxxx typeItem = context._________x__xx____x__xxx.___x_xx__x_x__xx___x_x_<_xxxxxx____x_x__x__xxxxx>(typeId);
                // An unknown id is reported as an error whose text ends with the id, and nothing
                // is changed.
                if (typeItem == null) {
                    return ___xxx_xxxxx_xxxxx_x_xx<____x_xx_x_x_x_x_xxxx_x_>.__x_xxx_______xxx___x(new string[] { __x_xx_x__x_____x__xx_("°mey9t^^P\u001C-%%x9\t\u0018\u001A\u001F¢³°", "Á\u000C7÷\\\u0097:·") + typeId.ToString() });
                }
                List<_xxxxxx____x_x__x__xxxxx> members = context._________x__xx____x__xxx.__x_xxx_xx__xx__xxx_x_x_(typeId);
                // Each member is handled on its own: `Update` is recorded, `TypeId` is set to
                // `Guid.Empty` and saved, the change is reported as `SetType` with the type's name
                // as the old value, `Update` is recorded again, and the member id is queued. With
                // three members this runs three times before the type itself is touched.
                foreach (_xxxxxx____x_x__x__xxxxx member in members) {
                    context.__x__xxx___xx_x_______x._xx___xxx__x_x__xxx_x_xx<_xxxxxx____x_x__x__xxxxx>(member, ____x_x__xx_x___xxx_xx_x.Update);
                    member.TypeId = Guid.Empty;
                    context._________x__xx____x__xxx._xxxx__xxx_x__x_xx<_xxxxxx____x_x__x__xxxxx>(member, true, false);
                    _x__xxxx___x__x__xxx_xxx(context, member, _xxxx_____x___xx___xxx._x_____xxx____xxx__xx___.SetType, typeItem.Name, null);
                    context.__x__xxx___xx_x_______x._xx_xxx__x__xxx__xx___<_xxxxxx____x_x__x__xxxxx>(member, ____x_x__xx_x___xxx_xx_x.Update);
                    context.__x__xxx___xx_x_______x.____xx__x___xxxx_____x_.___x____xxxxxx_x_xxx_xxx(new _____x__x_x_x_x____x__x_._x____x_xxxx_xxxxx(member.Id));
                }
                // The type is removed only after all members were detached, so no saved member
                // still points at it.
                context._________x__xx____x__xxx._x__xxx_xxx___xxx_xxxx_<_xxxxxx____x_x__x__xxxxx>(typeItem);
                _x__xxxx___x__x__xxx_xxx(context, typeItem, _xxxx_____x___xx___xxx._x_____xxx____xxx__xx___.Deleted, typeItem.Name, null);
                // A tombstone built from the removed item is stored, and both objects are recorded
                // with opposite operations: the tombstone with `Delete` then `Insert`, the type
                // with `Insert` then `Delete`.
                _x_x__xxx___x_x_xx_x__x_ tombstone = _x_x__xxx___x_x_xx_x__x_.___xx___x___x_xxxx_xx__(typeItem);
                context._________x__xx____x__xxx._x_xx_xx_x_x__x__xx___x<_x_x__xxx___x_x_xx_x__x_>(tombstone);
                context.__x__xxx___xx_x_______x._xx___xxx__x_x__xxx_x_xx<_x_x__xxx___x_x_xx_x__x_>(tombstone, ____x_x__xx_x___xxx_xx_x.Delete);
                context.__x__xxx___xx_x_______x._xx___xxx__x_x__xxx_x_xx<_xxxxxx____x_x__x__xxxxx>(typeItem, ____x_x__xx_x___xxx_xx_x.Insert);
                context.__x__xxx___xx_x_______x._xx_xxx__x__xxx__xx___<_x_x__xxx___x_x_xx_x__x_>(tombstone, ____x_x__xx_x___xxx_xx_x.Insert);
                context.__x__xxx___xx_x_______x._xx_xxx__x__xxx__xx___<_xxxxxx____x_x__x__xxxxx>(typeItem, ____x_x__xx_x___xxx_xx_x.Delete);
                context.__x__xxx___xx_x_______x.____xx__x___xxxx_____x_.___xxxx_x_xxx_x__x_x__();
                // These three calls come after the commit: first with the type id, then a call
                // with no arguments, then with the ids of all detached members, for example three
                // ids for three members.
                context._x___x_x__x___xxxx_xx__x.____x____xxxx______x_xxx(new Guid[] { typeId });
                context._x___x_x__x___xxxx_xx__x._xxxxx_x_x___x_xxx__x_x();
                context._x___x_x__x___xxxx_xx__x._x__x_xx__x__x__x_xxx___(members.Select(member => member.Id).ToArray());
                return ____x_xx_x_x_x_x_xxxx_x_.___xxx__xx__xx___xx____(null);
            } catch (Exception ex) {
                _xx_____x__x_x____x_x_.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(__x_xx_x__x_____x__xx_("Ó\u009FË", "ÀÅ½d\u0016°Û\u009B`ñ"), new object[] { ex }), 6967);
                if (System.Diagnostics.Debugger.IsAttached) {
                    throw;
                }
            }
            // Reached only when an exception was caught and no debugger is attached; the failure
            // then carries a null error list instead of the message.
            return ___xxx_xxxxx_xxxxx_x_xx<____x_xx_x_x_x_x_xxxx_x_>.__x_xxx_______xxx___x((List<string>)null);
        }

        /// <summary>
        /// Looks up one link by id. It gates on a different access flag than the context methods
        /// and does no recording.
        /// </summary>
        public __x_x_xx__x_____xx_xxxx_ _x_x__x_xxx_____xxxx_x(__x____xx__xxx_x____xxxx userAccess, Guid linkId) {
            if (!userAccess._xx___x___xxxx__x_x___x_) {
                return ___xxx_xxxxx_xxxxx_x_xx<__x_x_xx__x_____xx_xxxx_>._xx__x_xxxxx_x_xxx___x__();
            }
            // The session is disposed on every return path, including the ones inside the catch
            // block.
            using (_xx_x___x__x_x___xxxx_.__x_____x___xx_xxx___x_x session = _____xx_x_x_xxxx__xx__.___x_x_x______xx____x__x(userAccess)) {
                try {
                    _xxxxxx____x_x__x__xxxxx link = session.___x_xx__x_x__xx___x_x_<_xxxxxx____x_x__x__xxxxx>(linkId);
                    if (link == null) {
                        // A missing link is an error whose text places the id between two fixed
                        // strings.
                        return ___xxx_xxxxx_xxxxx_x_xx<__x_x_xx__x_____xx_xxxx_>.__x_xxx_______xxx___x(new string[] { string.Concat(__x_xx_x__x_____x__xx_("", ""), $"{linkId}", __x_xx_x__x_____x__xx_("s-\0\u001BO\u0018\u0012ð«ôöÕÉÊ\u009B", "ä1ëQ")) });
                    }
                    // Only public readers must pass the endpoint check; other roles get the link
                    // without it.
                    if (userAccess.___xxx_x__xx_________x_x == _x_x__x_x___x_x___x_xxx.PublicReader) {
                        // When `ThoughtIdA` equals `ThoughtIdB` the set holds just one id.
                        __xxxxxxxx_xx__xxxxxx__ thoughtCheck = ___xx_x_______xx_xx_x_x_(userAccess, new HashSet<Guid> { link.ThoughtIdA, link.ThoughtIdB }, true);
                        if (!thoughtCheck._x__xxx__x__xxx___xxx__x()) {
                            return ___xxx_xxxxx_xxxxx_x_xx<__x_x_xx__x_____xx_xxxx_>.__x_xxx_______xxx___x(thoughtCheck.Errors);
                        }
                        // Even with no errors from the check, fewer or more than two thoughts
                        // returned yields the same failure as a missing access flag.
                        if (thoughtCheck.Thoughts.Count != 2) {
                            return ___xxx_xxxxx_xxxxx_x_xx<__x_x_xx__x_____xx_xxxx_>._xx__x_xxxxx_x_xxx___x__();
                        }
                    }
                    return __x_x_xx__x_____xx_xxxx_.___x__x___x____xx__xx__(link);
                } catch (Exception ex) {
                    _xx_____x__x_x____x_x_.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(__x_xx_x__x_____x__xx_("K\u0007C", "cT,Lr\u0014µ\u0003H"), new object[] { ex }), 7003);
                    if (System.Diagnostics.Debugger.IsAttached) {
                        throw;
                    }
                    return ___xxx_xxxxx_xxxxx_x_xx<__x_x_xx__x_____xx_xxxx_>.__x_xxx_______xxx___x(new string[] { ex.Message });
                }
            }
        }

        /// <summary>
        /// Fetches many links at once, using the same access flag and role rules as the single
        /// lookup.
        /// </summary>
        public __xxxxx_x____xxxxx_xx_xx _xxxx__xxxxx__x__xxxx_x_(__x____xx__xxx_x____xxxx userAccess, IEnumerable<Guid> ids) {
            if (!userAccess._xx___x___xxxx__x_x___x_) {
                return ___xxx_xxxxx_xxxxx_x_xx<__xxxxx_x____xxxxx_xx_xx>._xx__x_xxxxx_x_xxx___x__();
            }
            using (_xx_x___x__x_x___xxxx_.__x_____x___xx_xxx___x_x session = _____xx_x_x_xxxx__xx__.___x_x_x______xx____x__x(userAccess)) {
                try {
                    var links = session.__x_x____x__x_______x_x_<_xxxxxx____x_x__x__xxxxx>(ids);
                    if (userAccess.___xxx_x__xx_________x_x == _x_x__x_x___x_x___x_xxx.PublicReader) {
                        // One link that fails the endpoint check fails the whole call, so a public
                        // reader gets either every requested link or none.
                        foreach (_xxxxxx____x_x__x__xxxxx link in links) {
                            __xxxxxxxx_xx__xxxxxx__ thoughtCheck = ___xx_x_______xx_xx_x_x_(userAccess, new HashSet<Guid> { link.ThoughtIdA, link.ThoughtIdB }, true);
                            if (!thoughtCheck._x__xxx__x__xxx___xxx__x()) {
                                return ___xxx_xxxxx_xxxxx_x_xx<__xxxxx_x____xxxxx_xx_xx>.__x_xxx_______xxx___x(thoughtCheck.Errors);
                            }
                            if (thoughtCheck.Thoughts.Count != 2) {
                                return ___xxx_xxxxx_xxxxx_x_xx<__xxxxx_x____xxxxx_xx_xx>._xx__x_xxxxx_x_xxx___x__();
                            }
                        }
                    }
                    return __xxxxx_x____xxxxx_xx_xx.__xxx____x____x___xxxxx_(links);
                } catch (Exception ex) {
                    _xx_____x__x_x____x_x_.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(__x_xx_x__x_____x__xx_("t&`", ""), new object[] { ex }), 7028);
                    if (System.Diagnostics.Debugger.IsAttached) {
                        throw;
                    }
                    // As in deletion, a caught exception outside a debugger yields a null error
                    // list rather than the message.
                    return ___xxx_xxxxx_xxxxx_x_xx<__xxxxx_x____xxxxx_xx_xx>.__x_xxx_______xxx___x((List<string>)null);
                }
            }
        }

        /// <summary>
        /// Finds the link between two thoughts in either direction and reports through `reversed`
        /// whether it was stored as B to A.
        /// </summary>
        public __x_x_xx__x_____xx_xxxx_ _x_x__xx_xx__xx__xx__x(__x____xx__xxx_x____xxxx userAccess, Guid thoughtIdA, Guid thoughtIdB, out bool reversed) {
            // Assigned first because an out parameter must be set on every path, so early returns
            // report false.
            reversed = false;
            if (!userAccess._xx___x___xxxx__x_x___x_) {
                return ___xxx_xxxxx_xxxxx_x_xx<__x_x_xx__x_____xx_xxxx_>._xx__x_xxxxx_x_xxx___x__();
            }
            using (_xx_x___x__x_x___xxxx_.__x_____x___xx_xxx___x_x session = _____xx_x_x_xxxx__xx__.___x_x_x______xx____x__x(userAccess)) {
                try {
                    _xxxxxx____x_x__x__xxxxx link;
                    // For public readers both thoughts are checked before any link query, so a
                    // refused reader never triggers a lookup.
                    if (userAccess.___xxx_x__xx_________x_x == _x_x__x_x___x_x___x_xxx.PublicReader) {
                        __xxxxxxxx_xx__xxxxxx__ thoughtCheck = ___xx_x_______xx_xx_x_x_(userAccess, new HashSet<Guid> { thoughtIdA, thoughtIdB }, true);
                        if (!thoughtCheck._x__xxx__x__xxx___xxx__x()) {
                            return ___xxx_xxxxx_xxxxx_x_xx<__x_x_xx__x_____xx_xxxx_>.__x_xxx_______xxx___x(thoughtCheck.Errors);
                        }
                        if (thoughtCheck.Thoughts.Count != 2) {
                            return ___xxx_xxxxx_xxxxx_x_xx<__x_x_xx__x_____xx_xxxx_>._xx__x_xxxxx_x_xxx___x__();
                        }
                    }
                    link = session.__x_x_x___xxxx_x___x_x_(thoughtIdA, thoughtIdB);
                    if (link == null) {
                        // Only when A to B finds nothing is B to A tried; `reversed` becomes true
                        // only if this second lookup succeeds.
                        link = session.__x_x_x___xxxx_x___x_x_(thoughtIdB, thoughtIdA);
                        reversed = link != null;
                    }
                    // When neither direction exists, `link` is null and is still returned as a
                    // success, unlike the id lookup, which turns a missing link into an error.
                    return __x_x_xx__x_____xx_xxxx_.___x__x___x____xx__xx__(link);
                } catch (Exception ex) {
                    _xx_____x__x_x____x_x_.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(__x_xx_x__x_____x__xx_("*h\"", ""), new object[] { ex }), 7068);
                    if (System.Diagnostics.Debugger.IsAttached) {
                        throw;
                    }
                    return ___xxx_xxxxx_xxxxx_x_xx<__x_x_xx__x_____xx_xxxx_>.__x_xxx_______xxx___x(new string[] { ex.Message });
                }
            }
        }
    }
}

#pragma warning restore CS0436 // Type conflicts with imported type
