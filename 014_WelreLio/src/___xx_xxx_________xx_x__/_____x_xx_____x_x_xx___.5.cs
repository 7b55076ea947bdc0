/*
 * Maps a generic created, deleted or content-changed event to a type-specific change kind, and
 * updates items loaded through the context's store: retyping an item and setting its location,
 * setting a boolean or an integer field in a thought's extensible data, and recomputing that data
 * as a whole. The update methods follow one shape. They check or look up first and return a
 * failure early, then change the item in memory, save it through the context's store, and finally
 * pass the item's id to a notification call. A failure on the save path is logged with a numeric
 * code and turned into a failed result, unless a debugger is attached, in which case the exception
 * is rethrown. The field setters skip the save when the stored value already equals the new one,
 * and the recompute method skips it when a comparison value of the old and new data matches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__;

namespace WelreLio.___xx_xxx_________xx_x__ {
    public partial class _____x_xx_____x_x_xx___ {
        /// <summary>
        /// Refines a change kind using the item's type: each of the three accepted kinds splits
        /// into icon, note, note asset, markdown image and dynamic wallpaper image variants.
        /// </summary>
        private _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx _xxxx_x__xx_x_xx_____(_xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx item, _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx changeType) {
            switch (changeType) {
                case _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.ChangedContent:
                    switch (item.Type) {
                        case _x__xxxxx___x____x___xxx.__xx__x__xx_x___xx_x___x:
                            return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.ChangedIcon;

                        case _x__xxxxx___x____x___xxx.__x__xx_xxxxxx___xx_x_:
                            return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.ChangedNote;

                        case _x__xxxxx___x____x___xxx._xxxxxxxx_xxx_______xxx_:
                            return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.ChangedNoteAsset;

                        case _x__xxxxx___x____x___xxx._x___x__xxxxx_____:
                            return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.ChangedMarkdownImage;

                        case _x__xxxxx___x____x___xxx._x__xx__x_xx__xxxx_x___x:
                            return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.ChangedDynamicWallpaperImage;

                        default:
                            // Items of any other type are still reported as notes when this flag
                            // is set, so ChangedContent for such an item becomes ChangedNote; with
                            // the flag off the kind comes back unchanged.
                            if (item.___xxx_xx__x__xx__x_xxxx) {
                                return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.ChangedNote;
                            }

                            return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.ChangedContent;
                    }

                case _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.Deleted:
                    switch (item.Type) {
                        case _x__xxxxx___x____x___xxx.__xx__x__xx_x___xx_x___x:
                            return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.DeletedIcon;

                        case _x__xxxxx___x____x___xxx.__x__xx_xxxxxx___xx_x_:
                            return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.DeletedNote;

                        case _x__xxxxx___x____x___xxx._xxxxxxxx_xxx_______xxx_:
                            return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.DeletedNoteAsset;

                        case _x__xxxxx___x____x___xxx._x___x__xxxxx_____:
                            return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.DeletedMarkdownImage;

                        case _x__xxxxx___x____x___xxx._x__xx__x_xx__xxxx_x___x:
                            return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.DeletedDynamicWallpaperImage;

                        default:
                            if (item.___xxx_xx__x__xx__x_xxxx) {
                                return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.DeletedNote;
                            }

                            // For example, Deleted for an item whose type matches none of the
                            // cases and whose flag is false stays Deleted.
                            return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.Deleted;
                    }

                case _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.Created:
                    switch (item.Type) {
                        case _x__xxxxx___x____x___xxx.__xx__x__xx_x___xx_x___x:
                            return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.CreatedIcon;

                        case _x__xxxxx___x____x___xxx.__x__xx_xxxxxx___xx_x_:
                            return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.CreatedNote;

                        case _x__xxxxx___x____x___xxx._xxxxxxxx_xxx_______xxx_:
                            return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.CreatedNoteAsset;

                        case _x__xxxxx___x____x___xxx._x___x__xxxxx_____:
                            return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.CreatedMarkdownImage;

                        case _x__xxxxx___x____x___xxx._x__xx__x_xx__xxxx_x___x:
                            return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.CreatedDynamicWallpaperImage;

                        default:
                            if (item.___xxx_xx__x__xx__x_xxxx) {
                                return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.CreatedNote;
                            }

                            return _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.Created;
                    }
            }

            // Any kind other than the three handled above raises an exception naming that kind,
            // including the type-specific kinds this method returns, so passing ChangedIcon back
            // in throws instead of returning ChangedIcon.
            throw new Exception(__x_xxxx___x_xxxxx_xx__x("%\u001D\u000Càäæò½ÀÎÔØµ«ºõ±\u008C\u008E\u0098\u009EidoauLD\u0011LF6(t", "§Ð<·²&\\Þ") + string.Format("{0}", changeType));
        }
        /// <summary>
        /// Converts an item between two pairs of types and records a new location for it; when the
        /// context flag checked first is off, a failure is returned without touching the store.
        /// </summary>
        public _____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx _xxx__x__x_xx__xx_xxxx(___xxxxx__xxx___x_x___xx context, Guid itemId, string location) {
            if (!context._xx___xxx_x_x__xxx__x_x_._____x__xxxxx__x____) {
                return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx>._xx_xx__x_x_x_xxx_x__xx_();
            }
            try {
                // Anything that throws from here on, the load included, is logged and reported as
                // a failure carrying the exception message.
                var nugget = context.__xxxx___x___xx_xxx_x___.___xxx_xx_x_x_xx__x_x_x_<_x____x____x_xx_x___x_xx>(itemId);
                // Only two source types are accepted, each mapped to one fixed target type; any
                // other type returns a failure before the location is changed or anything is
                // saved.
                if (nugget.Type == _x__xxxxx___x____x___xxx._x_x_xxxxxx_x___x___xxx_) {
                    nugget.Type = _x__xxxxx___x____x___xxx.__xx___xxxx_xxxx_x_xx___;
                } else if (nugget.Type == _x__xxxxx___x____x___xxx._x_x_x__xx_x_x_____xx__x) {
                    nugget.Type = _x__xxxxx___x____x___xxx._x___x__x__xxxxxxx__xxx;
                } else {
                    return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx>.__xx_xx_xx___x_x_xx_x_(new[] { __x_xxxx___x_xxxxx_xx__x("t*=35\t\u0003N\u0014\u0008÷ëòðòÃÃÀ\u009B¶°\u00A0²", "ë¶ÆÓ3ã\u0013\u009DÌ") });
                }

                nugget.Location = location;
                // One save persists both the new type and the location; all three flags are false
                // here, whereas the thought setters below pass true first.
                context.__xxxx___x___xx_xxx_x___.__________x__xx_xxxxxxx(nugget, false, false, false);
                // Listeners are told about the id only after the save has returned without
                // throwing.
                context.__xx____x___xx__xx_x___._x_xxxxxx____x_x_x_xxxx_(new[] { nugget.Id });
                return _____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx.__x_xxx_______x_x_x_xx_x(null);
            } catch (Exception ex) {
                ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("*h\"", "\u0094F\u00A0Õ\u0003Î"), new object[] { ex }), 4248);
                // With a debugger attached, the exception propagates to the caller after being
                // logged, instead of becoming a failure result.
                if (Debugger.IsAttached) {
                    throw;
                }

                return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx>.__xx_xx_xx___x_x_xx_x_(new[] { ex.Message });
            }
        }
        /// <summary>
        /// Sets one boolean field in a thought's extensible data; the thought comes from a lookup
        /// helper, and an unsuccessful lookup gives a failure with no messages.
        /// </summary>
        public _____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx _xxxx_xxx_xx___xxx_x_(___xxxxx__xxx___x_x___xx context, Guid thoughtId, bool value) {
            _____xxxxx____x_x_____x_._x_x_______xx_xxx_____x temp = _______x_xx________x_xx_(context._xx___xxx_x_x__xxx__x_x_, thoughtId);
            if (!temp.___x_x_x_______x_x_x_x__()) {
                return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx>.__xx_xx_xx___x_x_xx_x_((List<string>)null);
            }

            _xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x thought = temp.Thought;
            // An unchanged value returns success at once, so writing true over true triggers no
            // save or notification.
            if (thought.__x____x__xxxx_x__xx___._x__x____x__x_xx_x__xx_x == value) {
                return _____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx.__x_xxx_______x_x_x_xx_x(null);
            }

            // The data is read out, changed and assigned back through the thought's property, so
            // the new value reaches the thought even if reading the property yields a copy.
            _xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.__x___xxxxxxxxxx_x__x_x alteredExtensible = thought.__x____x__xxxx_x__xx___;
            alteredExtensible._x__x____x__x_xx_x__xx_x = value;
            thought.__x____x__xxxx_x__xx___ = alteredExtensible;
            try {
                // The thought is already changed in memory before this save, and nothing here
                // restores the old value if the save throws.
                context.__xxxx___x___xx_xxx_x___.__________x__xx_xxxxxxx(thought, true, false, false);
                context.__xx____x___xx__xx_x___._xx_xx_x_xx___x_xx_xx_(new[] { thought.Id });
            } catch (Exception ex) {
                // Each update method logs with its own code; here the caller gets a failure with
                // no messages, not the exception text.
                ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("1a%", ""), new object[] { ex }), 4280);
                if (Debugger.IsAttached) {
                    throw;
                }

                return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx>.__xx_xx_xx___x_x_xx_x_((List<string>)null);
            }

            return _____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx.__x_xxx_______x_x_x_xx_x(null);
        }
        /// <summary>
        /// Integer counterpart of the boolean setter above, with the same lookup, unchanged-value
        /// shortcut, write-back, save and notification order; writing 3 when the field already
        /// holds 3 returns success without saving.
        /// </summary>
        public _____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx _xxx__xx____xxxx_x_x__xx(___xxxxx__xxx___x_x___xx context, Guid thoughtId, int value) {
            _____xxxxx____x_x_____x_._x_x_______xx_xxx_____x temp = _______x_xx________x_xx_(context._xx___xxx_x_x__xxx__x_x_, thoughtId);
            if (!temp.___x_x_x_______x_x_x_x__()) {
                return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx>.__xx_xx_xx___x_x_xx_x_((List<string>)null);
            }

            _xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x thought = temp.Thought;
            if (thought.__x____x__xxxx_x__xx___.__x_xxxx_____x____x_xxx == value) {
                return _____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx.__x_xxx_______x_x_x_xx_x(null);
            }

            _xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.__x___xxxxxxxxxx_x__x_x alteredExtensible = thought.__x____x__xxxx_x__xx___;
            alteredExtensible.__x_xxxx_____x____x_xxx = value;
            thought.__x____x__xxxx_x__xx___ = alteredExtensible;
            try {
                context.__xxxx___x___xx_xxx_x___.__________x__xx_xxxxxxx(thought, true, false, false);
                context.__xx____x___xx__xx_x___._xx_xx_x_xx___x_xx_xx_(new[] { thought.Id });
            } catch (Exception ex) {
                ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("\u00865q", "°÷üX°@"), new object[] { ex }), 4313);
                if (Debugger.IsAttached) {
                    throw;
                }

                return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx>.__xx_xx_xx___x_x_xx_x_((List<string>)null);
            }

            return _____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx.__x_xxx_______x_x_x_xx_x(null);
        }
        /// <summary>
        /// Recomputes a thought's extensible data, stores it when it differs, and returns the
        /// resulting data; track is passed to the save as its second flag and defaults to true.
        /// </summary>
        public _____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<_xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.__x___xxxxxxxxxx_x__x_x> _xx_xx_____xx__xxx___x__(___xxxxx__xxx___x_x___xx context, Guid thoughtId, bool track = true) {
            if (!context._xx___xxx_x_x__xxx__x_x_._____x__xxxxx__x____) {
                return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<_xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.__x___xxxxxxxxxx_x__x_x>>._xx_xx__x_x_x_xxx_x__xx_();
            }

            // The second loader is used only when the first returns null.
            _xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x nugget = context.__xxxx___x___xx_xxx_x___.___xxx_xx_x_x_xx__x_x_x_<_xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x>(thoughtId);
            if (nugget == null) {
                nugget = context.__xxxx___x___xx_xxx_x___._xxx_______x_x_x_xx_x__<_xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x>(thoughtId);
            }

            _____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<_xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.__x___xxxxxxxxxx_x__x_x> temp;
            _xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.__x___xxxxxxxxxx_x__x_x alteration;
            if (nugget == null) {
                // When neither loader finds the thought, this message with the id appended is both
                // logged and returned as the only error.
                string result = __x_xxxx___x_xxxxx_xx__x("\u000837\u000E\u0008\u001AU\u001FâæäôþÒÈ\u0094Ò¡¦¾÷¸\u008A\u009EÓ\u0097kzc~pB\u000CGR.=(>)JK&\u0011ïòéýèêÎ\u008B\u0098", "D\u0082V.uµ") + string.Format("{0}", thoughtId);
                ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(result, Array.Empty<object>()), 4339);
                return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<_xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.__x___xxxxxxxxxx_x__x_x>>.__xx_xx_xx___x_x_xx_x_(new[] { result });
            }

            // The new data comes from the overload taking the loaded thought, and its errors are
            // passed through unchanged when it fails.
            temp = _xx_xx_____xx__xxx___x__(context, nugget);
            if (!temp.___x_x_x_______x_x_x_x__()) {
                return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<_xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.__x___xxxxxxxxxx_x__x_x>>.__xx_xx_xx___x_x_xx_x_(temp.Errors);
            }

            alteration = temp.Item;
            // Old and new data are compared by the value this method yields; when the two match,
            // nothing is saved or notified and the current data is returned.
            if (nugget.__x____x__xxxx_x__xx___._x_x__x_x_x__x__x__x__x_() != alteration._x_x__x_x_x__x__x__x__x_()) {
                try {
                    // An observer, when present, sees the thought before the new data is assigned
                    // and again after the save; with no observer, both calls and the queued id are
                    // skipped.
                    context.__xxx____x_xxxx__x__x__?._xxx______x_xxx_x_xx_xx(nugget, _xx_xxxx___xx_x____xxx_.__xxx_____xxxx_xx_x___x.Update);
                    nugget.__x____x__xxxx_x__xx___ = alteration;
                    // Unlike the other saves in this class, the last flag is true here.
                    context.__xxxx___x___xx_xxx_x___.__________x__xx_xxxxxxx(nugget, track, false, true);
                    if (context.__xxx____x_xxxx__x__x__ != null) {
                        context.__xxx____x_xxxx__x__x__._xxxxx__xxx__xx___xxxxxx(nugget, _xx_xxxx___xx_x____xxx_.__xxx_____xxxx_xx_x___x.Update);
                        // The thought's id is wrapped and queued with the observer only after the
                        // post-save notice.
                        context.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_._xx___xxx_x______x_xxxx_(__x___xx_x_x_____x_xx._x_xx__x__xxx_x____xx___._x_____xxxxx__xx_xxxx(nugget.Id));
                    }
                    // Listeners get the id last, after the save and any observer calls.
                    context.__xx____x___xx__xx_x___._xx_xx_x_xx___x_xx_xx_(new[] { nugget.Id });
                } catch (Exception ex) {
                    ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("Ú\u0098Ò", "\u009ACæÜ\u00A0W"), new object[] { ex }), 4371);
                    if (Debugger.IsAttached) {
                        throw;
                    }

                    // If the save threw, the new data stays assigned in memory, because assignment
                    // happens before the save.
                    return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<_xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.__x___xxxxxxxxxx_x__x_x>>.__xx_xx_xx___x_x_xx_x_((List<string>)null);
                }
            }

            // On success this returns the thought's current data: the new data when it was saved,
            // or the earlier data when the comparison matched.
            return _____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<_xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.__x___xxxxxxxxxx_x__x_x>.__x_xx_x____xx_xx____xxx(nugget.__x____x__xxxx_x__xx___);
        }
    }
}
