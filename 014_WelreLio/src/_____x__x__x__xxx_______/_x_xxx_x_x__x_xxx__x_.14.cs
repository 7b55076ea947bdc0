/*
 * Reads and edits thought links. One method collects the far-side thought ids of links that match
 * a request. Four methods each change one property of a single link: name, color, thickness or
 * relation. Every edit method runs the same fixed sequence on the passed context: check a context
 * flag, load the link, register it, call a generic hook with Update, capture the old value as
 * text, assign and save, record the old/new change, then call a second generic hook with Update.
 * Exceptions are logged and returned as an error result holding their message, or rethrown when a
 * debugger is attached.
 */
namespace WelreLio._____x__x__x__xxx_______ {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WelreLio._____x__x__x__xxx_______;
    using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
    using WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_;

public partial class _x_xxx_x_x__x_xxx__x_ {
        public _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<System.Collections.Generic.List<System.Guid>> _xx_x_xxxxx___x__x_x__x_(__x___x_x__x_x_xx_x_x_ request) {
            // The request flag is checked before any connection is opened, so a rejected request
            // costs no data access.
            if (!request.__x___xxxxxxx_x_x_x__) {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<System.Collections.Generic.List<System.Guid>>>.__xxx_xxx___x______xx_();
            }
            // The using block disposes the connection on every exit path, including the early
            // error return inside it.
            using (__xx___x_xxx__x__x_x__ connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(request)) {
                // OrderBy sorts links by ModificationDateTime ascending, and Distinct keeps the
                // first occurrence of each id, so each id takes the position of its oldest link.
                // Example: links (B=X, t=3), (B=Y, t=1), (B=X, t=2) sort to Y, X, X and reduce to
                // [Y, X].
                System.Collections.Generic.List<System.Guid> thoughtIds = System.Linq.Enumerable.ToList<System.Guid>(System.Linq.Enumerable.Distinct<System.Guid>(System.Linq.Enumerable.Select<__xxxx___x_xx___x_xx_xx_.ThoughtLink, System.Guid>((System.Collections.Generic.IEnumerable<__xxxx___x_xx___x_xx_xx_.ThoughtLink>)System.Linq.Enumerable.OrderBy<__xxxx___x_xx___x_xx_xx_.ThoughtLink, System.DateTime>((System.Collections.Generic.IEnumerable<__xxxx___x_xx___x_xx_xx_.ThoughtLink>)connection.__x_x_x_xxxxx_x_xxxx_xx_(_x_x_x_______x____x__xx.____x_x_xx__xx__xxxx__(request.__xx_xxx__xx_xxx__xxx_)), new System.Func<__xxxx___x_xx___x_xx_xx_.ThoughtLink, System.DateTime>((__xxxx___x_xx___x_xx_xx_.ThoughtLink link) => {
                    return link.ModificationDateTime;
                } )), new System.Func<__xxxx___x_xx___x_xx_xx_.ThoughtLink, System.Guid>((__xxxx___x_xx___x_xx_xx_.ThoughtLink link) => {
                    return link.ThoughtIdB;
                } ))));
                // The ids are passed as a HashSet together with a true flag; the list itself keeps
                // its order for the intersection below.
                _xxxxxxxxxxx__x__x_x_x_.______xx_xxx____xxx_____ thoughtsResult = _x_x_xx_x___xxxxxx__x__x(request, new System.Collections.Generic.HashSet<System.Guid>((System.Collections.Generic.IEnumerable<System.Guid>)thoughtIds), true);
                // If the lookup fails, the same message text is written to the log and returned as
                // the error result's only message.
                if (!thoughtsResult.IsSuccess()) {
                    __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("ZBC]][f9;{\u000E\u0006\u0011\u0013^ñäüïÆÀÛÅ", "\u0003oÕÓDT9Le"), System.Array.Empty<object>()), 6501);
                    return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<System.Collections.Generic.List<System.Guid>>>.__xxxx_xx_xxxxx_xx_x__(new string[]{_x____xx_x__xx_xx__xxx_("ZBC]][f9;{\u000E\u0006\u0011\u0013^ñäüïÆÀÛÅ", "\u0003oÕÓDT9Le")});
                }
                // Intersect keeps the order of thoughtIds and drops any id with no returned
                // thought. Example: [Y, X] with only X returned becomes [X]. If no thoughts come
                // back, the result is an empty list.
                thoughtIds = System.Linq.Enumerable.ToList<System.Guid>(System.Linq.Enumerable.Intersect<System.Guid>((System.Collections.Generic.IEnumerable<System.Guid>)thoughtIds, System.Linq.Enumerable.Select<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__, System.Guid>((System.Collections.Generic.IEnumerable<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>)thoughtsResult.Thoughts, new System.Func<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__, System.Guid>((__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought) => {
                    return thought.Id;
                } ))));
                return _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<System.Collections.Generic.List<System.Guid>>.__xxxxxxx____xx___x____x(thoughtIds);
            }
        }
        /// <summary>
        /// Renames one link. The steps follow the shared sequence, and the name is transformed
        /// before it is stored.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___ _xxx__xxxxx_____x_x___xx(_xx_xx_xxxxxx_x_x_x_x_x context, System.Guid linkId, string name) {
            // The flag is read from the context before the link is loaded, so a false flag returns
            // without any side effects on the context.
            if (!context._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x) {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___>.__xxx_xxx___x______xx_();
            }
            try {
                __xxxx___x_xx___x_xx_xx_.ThoughtLink link = context._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(linkId);
                // The argument is replaced by its transformed form, so the stored value and the
                // recorded new value are both the transformed name rather than the raw input.
                name = __xxx_______xxxx__xx____.__x_xxxxxx_x_xxx______x_(name);
                context.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("?~%", "\u0087Kaà_Cü"), System.Array.Empty<string>());
                context._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x._x__x_xx_x_x___x__xx__x(new _xx_x_xx__x_x_x_x___xx_x._xxxx_xxxx_________x_x(link.Id));
                context._x_xx_xx_xxx_x_xxx_xxxx_.______xx__x_x_xx_xxxx__(new System.Guid[]{linkId});
                // This Update hook runs while the link still holds its old value. The matching
                // call at the end runs after the change, so the two calls bracket the edit.
                context._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);
                // The old name is captured after the first hook but before the assignment, so the
                // change record shows the value that was replaced.
                string oldName = link.Name;
                link.Name = name;
                // Only the rename passes true as the second save flag. The color, thickness and
                // relation edits pass false there.
                context._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, true, true, false);
                // The new value is read back from the link after the save, so the record shows
                // what was actually stored.
                _xx____x_xxxxx__x_____x_(context, (__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)link, __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedName, oldName, link.Name);
                context._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);
                return _xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___.___x_x__xx_xxxx__x___x(link);
            } catch (System.Exception ex) {
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("\u00856p", "h08.L°\u001C\u0083"), new object[]{ex}), 6537);
                if (System.Diagnostics.Debugger.IsAttached) {
                    // A bare throw rethrows the exception with its original stack trace, but only
                    // when a debugger is attached.
                    throw;
                }
                // Without a debugger, the caller gets an error result whose only message is the
                // exception's Message.
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___>.__xxxx_xx_xxxxx_xx_x__(new string[]{ex.Message});
            }
        }
        /// <summary>
        /// Sets or clears the link's color. The parameter is nullable, so null is assigned and
        /// saved like any other value.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___ __xx__xxx_x___x__xxxxxx(_xx_xx_xxxxxx_x_x_x_x_x context, System.Guid linkId, System.Nullable<_x__xx________xx___x___x._xx__xxx__x_x______x_> color) {
            if (!context._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x) {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___>.__xxx_xxx___x______xx_();
            }
            try {
                __xxxx___x_xx___x_xx_xx_.ThoughtLink link = context._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(linkId);
                context.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_(">\u001C\u001Dï©ÝðèïÃßÓü©¡»©", "~\b\u0010\u0014V"), System.Array.Empty<string>());
                context._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x._x__x_xx_x_x___x__xx__x(new _xx_x_xx__x_x_x_x___xx_x._xxxx_xxxx_________x_x(link.Id));
                context._x_xx_xx_xxx_x_xxx_xxxx_.______xx__x_x_xx_xxxx__(new System.Guid[]{linkId});
                context._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);
                string oldColor = _xx____x__xx__x___x____x(link._x_x_x_x__xxxxxxxx___xxx);
                link._x_x_x_x__xxxxxxxx___xxx = color;
                // Saves with the same flag pattern as the thickness and relation edits.
                context._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, true, false, false);
                _xx____x_xxxxx__x_____x_(context, (__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)link, __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedColor, oldColor, _xx____x__xx__x___x____x(link._x_x_x_x__xxxxxxxx___xxx));
                context._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);
                return _xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___.___x_x__xx_xxxx__x___x(link);
            } catch (System.Exception ex) {
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("[\u0017S", "rfÌz\u008C"), new object[]{ex}), 6572);
                if (System.Diagnostics.Debugger.IsAttached) {
                    throw;
                }
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___>.__xxxx_xx_xxxxx_xx_x__(new string[]{ex.Message});
            }
        }
        /// <summary>
        /// Sets the link's thickness. No range check appears here, so any int, including zero or a
        /// negative value, is assigned and saved.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___ _x____xxx_xx__x_x_xx__x_(_xx_xx_xxxxxx_x_x_x_x_x context, System.Guid linkId, int thickness) {
            if (!context._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x) {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___>.__xxx_xxx___x______xx_();
            }
            try {
                __xxxx___x_xx___x_xx_xx_.ThoughtLink link = context._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(linkId);
                context.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("Ç÷ÄÈ\u0080æÙ·\u0086¸¶´²\u0085\u009D\u0098hdtkl", "\u0095\u0016\"ÄÁg"), System.Array.Empty<string>());
                context._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x._x__x_xx_x_x___x__xx__x(new _xx_x_xx__x_x_x_x___xx_x._xxxx_xxxx_________x_x(link.Id));
                context._x_xx_xx_xxx_x_xxx_xxxx_.______xx__x_x_xx_xxxx__(new System.Guid[]{linkId});
                context._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);
                // The old and new thickness are recorded as decimal strings, for example 2 becomes
                // "2" and 5 becomes "5".
                string oldThickness = link.Thickness.ToString();
                link.Thickness = thickness;
                context._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, true, false, false);
                _xx____x_xxxxx__x_____x_(context, (__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)link, __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedThickness, oldThickness, link.Thickness.ToString());
                context._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);
                return _xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___.___x_x__xx_xxxx__x___x(link);
            } catch (System.Exception ex) {
                // The catch block mirrors the other edits: it logs, rethrows under a debugger, and
                // otherwise returns the message as an error.
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("{7s", "â8@¤\u001An"), new object[]{ex}), 6607);
                if (System.Diagnostics.Debugger.IsAttached) {
                    throw;
                }
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___>.__xxxx_xx_xxxxx_xx_x__(new string[]{ex.Message});
            }
        }
        /// <summary>
        /// Changes the link's relation. Unlike the other edits, it also registers the link's two
        /// endpoint thoughts alongside the link.
        /// </summary>
        private _xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___ _x___x_xxxx_xxx_xxx_x__x(_xx_xx_xxxxxx_x_x_x_x_x context, System.Guid linkId, __xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__ relation) {
            if (!context._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x) {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___>.__xxx_xxx___x______xx_();
            }
            try {
                __xxxx___x_xx___x_xx_xx_.ThoughtLink link = context._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(linkId);
                context.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("vDUW\u0011\u0015( \u0017\u000B\u0007\u001B%\u001BéíçóÎÆ", "bêli¨\u0084á"), System.Array.Empty<string>());
                context._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x._x__x_xx_x_x___x__xx__x(new _xx_x_xx__x_x_x_x___xx_x._xxxx_xxxx_________x_x(link.Id));
                // Both ThoughtIdA and ThoughtIdB are registered through the same factory call, one
                // after the other, after the link itself.
                context._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x.___x___x__xxx_x_xxx_x(_xx_x_xx__x_x_x_x___xx_x._x__x_x_xxx_xxx_xxxx____.___x__xxxxxxx_x____x_x(link.ThoughtIdA));
                context._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x.___x___x__xxx_x_xxx_x(_xx_x_xx__x_x_x_x___xx_x._x__x_x_xxx_xxx_xxxx____.___x__xxxxxxx_x____x_x(link.ThoughtIdB));
                context._x_xx_xx_xxx_x_xxx_xxxx_.______xx__x_x_xx_xxxx__(new System.Guid[]{linkId});
                // Both endpoint ids are passed together here, in addition to the link id passed on
                // the line before.
                context._x_xx_xx_xxx_x_xxx_xxxx_._x_x___x_xx__xx__xx___(new System.Guid[]{link.ThoughtIdA, link.ThoughtIdB});
                context._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);
                // ToString on the relation value produces its text form, and that text is recorded
                // for both the old and the new relation.
                string oldRelation = link.Relation.ToString();
                link.Relation = relation;
                // The relation is saved before the change is recorded, the same order used by the
                // other three edits.
                context._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, true, false, false);
                _xx____x_xxxxx__x_____x_(context, (__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)link, __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedRelation, oldRelation, link.Relation.ToString());
                context._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);
                return _xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___.___x_x__xx_xxxx__x___x(link);
            } catch (System.Exception ex) {
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_(":x2", ""), new object[]{ex}), 6645);
                if (System.Diagnostics.Debugger.IsAttached) {
                    throw;
                }
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___>.__xxxx_xx_xxxxx_xx_x__(new string[]{ex.Message});
            }
        }
    }
}
