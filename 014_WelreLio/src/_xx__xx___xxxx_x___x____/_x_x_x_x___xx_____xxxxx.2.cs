/*
 * Methods of this partial class change fields of a file record loaded by its Guid and carry the
 * change over to the record named by its SourceId. All three return a failure result without
 * touching data when a context flag is false. Otherwise each assigns the new values, saves with
 * arguments true and false, and writes a change entry holding old and new values before the
 * follow-up calls keyed by SourceId and Id. Any exception is logged and returned as a failure
 * carrying its message, or rethrown while a debugger is attached.
 */
namespace WelreLio._xx__xx___xxxx_x___x____ {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
    using WelreLio._x_x_x_xx____xx__x_xx___;
    using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
    using static WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_;
    using static WelreLio._x_x_x_xx____xx__x_xx___.____x__x___xxxx__xxxxx;

    public partial class _x_x_x_x___xx_____xxxxx {

        /// <summary>
        /// mod Name of a NodeFile DBO and of its source Node DBO, logging the orig values
        /// </summary>
        /// <returns></returns>
        public Task<__x_xxx_xx__x_xxx___x> ___xx_xxx__x_x_xxx__x_xx(___x_xxxx___xx_xxx____x_ context, Guid fileId, String newName) {
            // The flag is checked before the try block, so a false flag gives the failure result
            // without the context call, lookup or save below.
            if (!context._xxxx_x_xx_xxxxx_xxxxxxx.____xxxxx__x___x_______x) { return Task.FromResult(___xxx_____xxxx___x_x_x<__x_xxx_xx__x_xxx___x>.____xx___x__x_______x__x()); }
            try {
                context._xxxxx_xxx_x_xx_xxxx_x__(_xx_xx__x_xx_x_xx___xx("ê¨©»õ±\u008C\u0084¶\u008ArlwsOL^Cp$!6", ""));
                _____xx_xx_xxx___xx_x s = context.__xxxxx____x___x__xxx_x._x___xx_xxx__xx_xx_x_<_____xx_xx_xxx___xx_x>(fileId);
                // Paired with the same call after the change entry is written; both brackets pass
                // Update and the same object, so any step added to the edit belongs between them.
                context._x___xxxx_______xx__._x__xxx__xx_xx_x_x_xxx_<_____xx_xx_xxx___xx_x>(s, _x_____x____x___xxxxx_.Update);
                // From here on the transformed value is the one stored on the file and logged as
                // its new name, not the caller's raw string.
                newName = __xx_x___x_xx_xxxxx____x.__xxx____xx_xxxxx_xx____(newName);
                var oldName = s.Name;
                s.Name = newName;
                context.__xxxxx____x___x__xxx_x._xx_xxxxx___x__x_x__xx_x<_____xx_xx_xxx___xx_x>(s, true, false);
                _xx_____xxx_xxxx_x_x_x(context, s, __x__x_x____x_x____xxx.__x__xx_xx______xx_xx.ChangedName, oldName, s.Name);
                context._x___xxxx_______xx__._x_xx__xx__xx___x__<_____xx_xx_xxx___xx_x>(s, _x_____x____x___xxxxx_.Update);
                // Called with the source's Id and false before the source is loaded, and whether
                // or not the source is renamed below.
                context._xxxx_____xx_x_xx__x_x__.__xx_xx_xxx_xxx___xxx___(s.SourceId, false);
                _xx__x_x_x_x___xx__ sourceNode = context.__xxxxx____x___x__xxx_x._x___xx_xxx__xx_xx_x_<_xx__x_x_x_x___xx__>(s.SourceId);
                // If any entry returned for the source's Id with arguments 20 and false has
                // ModType ChangedName, only a message naming the source is logged and the source
                // keeps its name and label. The file rename above still stands, and the method
                // still returns success.
                if (context.__xxxxx____x___x__xxx_x._x_xx__x___x__xx_xx___x_(sourceNode.Id, 20, false).FirstOrDefault(m => m.ModType == __x__x_x____x_x____xxx.__x__xx_xx______xx_xx.ChangedName) != null) {
                    _xx_x__xxxxxxx_x_xxxxxx_.__x__x__xx_xx_xx___xx__(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xx_xx__x_xx_x_xx___xx("", "Ð4¡ \u0004e") + sourceNode.Name + _xx_xx__x_xx_x_xx___xx("z\u0003\t\u001C\u0013\u0019¤äü¹ÁÓÚÔß«§´¶«Æ\u008F\u0091\u0098b\u007Fb}?OY\u0014S#:p62\u0017\t\u0012\u001Eø¨íóøÊ\u008BÀÜ®¦£°¸", "r\u000E_zY")));
                }
                else {
                    context._x___xxxx_______xx__._xxxxxxxx______x__x__x._xxx_xx_xxx_x_xxx_xx_xxx(_x_xx___xxxx_xx__xx._xxx_x________xx_____x_.__xxxx_x__xx_xx_xxx__xx_(sourceNode.Id));
                    context._x___xxxx_______xx__._x__xxx__xx_xx_x_x_xxx_<_xx__x_x_x_x___xx__>(sourceNode, _x_____x____x___xxxxx_.Update);
                    // A label is derived from the transformed name; an empty result leaves the
                    // source's Label and the name as they are.
                    var label = ____x__x___xxxx__xxxxx._x_xxx_x_______x_______(newName);
                    if (label.Length > 0) {
                        // Only when a label was found is newName transformed again, so the
                        // source's Name can differ from the Name just saved on the file.
                        newName = ____x__x___xxxx__xxxxx._xx_xx_xx_x__xxx__x(newName);
                        var oldLabel = sourceNode.Label;
                        sourceNode.Label = label;
                        _xx_____xxx_xxxx_x_x_x(context, sourceNode, __x__x_x____x_x____xxx.__x__xx_xx______xx_xx.ChangedLabel, oldLabel, sourceNode.Label);
                    }
                    var oldNodeName = sourceNode.Name;
                    sourceNode.Name = newName;
                    context.__xxxxx____x___x__xxx_x._xx_xxxxx___x__x_x__xx_x<_xx__x_x_x_x___xx__>(sourceNode, true, false);
                    _xx_____xxx_xxxx_x_x_x(context, sourceNode, __x__x_x____x_x____xxx.__x__xx_xx______xx_xx.ChangedName, oldNodeName, sourceNode.Name);
                    context._x___xxxx_______xx__._x_xx__xx__xx___x__<_xx__x_x_x_x___xx__>(sourceNode, _x_____x____x___xxxxx_.Update);
                    context._xxxx_____xx_x_xx__x_x__._x_xxx_x_x__x_xxx__x__(new[] { sourceNode.Id });
                }
                // The success result lists only the file record, even when the source record was
                // changed too.
                return Task.FromResult(__x_xxx_xx__x_xxx___x._xx_x______x_xx___xxx_x(new List<_____xx_xx_xxx___xx_x>() { s }));
            }
            catch (Exception ex) {
                _xx_x__xxxxxxx_x_xxxxxx_.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xx_xx__x_xx_x_xx___xx("ã¯Û", ""), ex));
                // With a debugger attached the exception is rethrown and leaves the method;
                // otherwise it becomes a failure result. Task.FromResult means the work is done
                // synchronously before the Task is returned.
                if (System.Diagnostics.Debugger.IsAttached) { throw; }
                return Task.FromResult(___xxx_____xxxx___x_x_x<__x_xxx_xx__x_xxx___x>.__x_xx__xx_x_xxx__xxxx_x(new[] { ex.Message }));
            }
        }

        /// <summary>
        /// mod the Location column of a NodeFile DBO
        /// </summary>
        /// <returns></returns>
        public ___x_xxx____x_x_____x_xx __xxxx__xxx_x___x_(___x_xxxx___xx_xxx____x_ context, Guid fileId, _xx___xxx____xxxxxxxxxxx kind, String location) {
            // The length checks run before the flag check, so an overlong location is refused even
            // when the flag is false. Any location longer than 1024 characters is refused for
            // every kind, and the rejected text goes into the message.
            if (location.Length > 1024) { return ___xxx_____xxxx___x_x_x<___x_xxx____x_x_____x_xx>.__x_xx__xx_x_xxx__xxxx_x(new[] { _xx_xx__x_xx_x_xx___xx("", "\u008A\u0016Ýô\u00A0") + location }); }
            if (location.Length > _xxx_xx___x___x_x___xxxx) {
                // A location longer than the class constant but at most 1024 characters is refused
                // only for these two kinds. Any other kind with such a location passes on to the
                // update.
                if (kind == _xx___xxx____xxxxxxxxxxx._x__x__x_x_xx__x_xxxxx_ || kind == _xx___xxx____xxxxxxxxxxx.___xx_xx_xxxx__x___x__) {
                    return ___xxx_____xxxx___x_x_x<___x_xxx____x_x_____x_xx>.__x_xx__xx_x_xxx__xxxx_x(new[] { _xx_xx__x_xx_x_xx___xx("", "ÔiXÇ-\u0099²Ê\u0091") + $"{_xxx_xx___x___x_x___xxxx}" + _xx_xx__x_xx_x_xx___xx("îÍÄ", "a+¤\u008FUc\u0099t") + location });
                }
            }
            if (!context._xxxx_x_xx_xxxxx_xxxxxxx.____xxxxx__x___x_______x) { return ___xxx_____xxxx___x_x_x<___x_xxx____x_x_____x_xx>.____xx___x__x_______x__x(); }
            try {
                // Here the record is loaded before the context call with the text argument, the
                // reverse of the order used in the rename.
                _____xx_xx_xxx___xx_x t = context.__xxxxx____x___x__xxx_x._x___xx_xxx__xx_xx_x_<_____xx_xx_xxx___xx_x>(fileId);
                context._xxxxx_xxx_x_xx_xxxx_x__(_xx_xx__x_xx_x_xx___xx("âÐ¡£ý\u0089\u0084\u009C®\u0082\u0089do{wDF[zR'*&0\u000F\t", "KùT\u001E#"));
                // The call with no arguments runs before the one that adds an object built from
                // fileId, on the same member.
                context._x___xxxx_______xx__._xxxxxxxx______x__x__x._x____x__x_xx_xx_xx____x();
                context._x___xxxx_______xx__._xxxxxxxx______x__x__x.__x_xxxxxxx___x_x__x_x_x(new _x_xx___xxxx_xx__xx._x__x___xx_x_xxx_x_____(fileId));
                context._x___xxxx_______xx__._x__xxx__xx_xx_x_x_xxx_<_____xx_xx_xxx___xx_x>(t, _x_____x____x___xxxxx_.Update);
                var oldLocation = t.Location;
                t.Location = location;
                context.__xxxxx____x___x__xxx_x._xx_xxxxx___x__x_x__xx_x<_____xx_xx_xxx___xx_x>(t, true, false);
                _xx_____xxx_xxxx_x_x_x(context, t, __x__x_x____x_x____xxx.__x__xx_xx______xx_xx.ChangedLocation, oldLocation, t.Location);
                context._x___xxxx_______xx__._x_xx__xx__xx___x__<_____xx_xx_xxx___xx_x>(t, _x_____x____x___xxxxx_.Update);

                // The helper is given the source's Id and true after the file's change entry is
                // written and before the calls below.
                ___xxxxxxxx_xx__xxx(context, t.SourceId, true);
                context._xxxx_____xx_x_xx__x_x__._x_xxx_x_x__x_xxx__x__(new[] { t.SourceId });
                context._xxxx_____xx_x_xx__x_x__.__xx_xx_xxx_xxx___xxx___(t.SourceId, false);
                // Calls for the source go out first, keyed by SourceId, and this last one passes
                // the file's own Id.
                context._xxxx_____xx_x_xx__x_x__.______x_xx_x_x_x_xx____(new[] { t.Id });
                // Success carries null, unlike the rename, which returns the record.
                return ___x_xxx____x_x_____x_xx._x_x__xx_xx__xxx_x_xx_x_(null);
            }
            catch (Exception ex) {
                _xx_x__xxxxxxx_x_xxxxxx_.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xx_xx__x_xx_x_xx___xx("g\u0013W", ""), ex));
                if (System.Diagnostics.Debugger.IsAttached) { throw; }
                return ___xxx_____xxxx___x_x_x<___x_xxx____x_x_____x_xx>.__x_xx__xx_x_xxx__xxxx_x(new[] { ex.Message });
            }
        }

        /// <summary>
        /// mod only the NodeFile DataLength and FileModificationDateTime fields
        /// </summary>
        public ___x_xxx____x_x_____x_xx ____x_xx_xxxxxx_x__xxxx_(___x_xxxx___xx_xxx____x_ context, Guid fileId, DateTime modificationDate, Int64 dataLength) {
            if (!context._xxxx_x_xx_xxxxx_xxxxxxx.____xxxxx__x___x_______x) { return ___xxx_____xxxx___x_x_x<___x_xxx____x_x_____x_xx>.____xx___x__x_______x__x(); }
            try {
                _____xx_xx_xxx___xx_x s = context.__xxxxx____x___x__xxx_x._x___xx_xxx__xx_xx_x_<_____xx_xx_xxx___xx_x>(fileId);
                // Both values are stored as given, with no range check, so a negative or zero
                // length is saved unchanged.
                s.FileModificationDateTime = modificationDate;
                s.DataLength = dataLength;
                context.__xxxxx____x___x__xxx_x._xx_xxxxx___x__x_x__xx_x<_____xx_xx_xxx___xx_x>(s, true, false);
                // The entry type comes from the helper given the record and ChangedContent, and
                // old and new values are both null. Unlike the other two methods, there is no
                // Update bracket around this edit.
                _xx_____xxx_xxxx_x_x_x(context, s, ___x_xxx__x___xx_x_xxx(s, __x__x_x____x_x____xxx.__x__xx_xx______xx_xx.ChangedContent), null, null);
                context._xxxx_____xx_x_xx__x_x__.__xx_xx_xxx_xxx___xxx___(s.SourceId, false);
                context._xxxx_____xx_x_xx__x_x__.______x_xx_x_x_x_xx____(new[] { s.Id });
                return ___x_xxx____x_x_____x_xx._x_x__xx_xx__xxx_x_xx_x_(null);
            }
            catch (Exception ex) {
                _xx_x__xxxxxxx_x_xxxxxx_.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xx_xx__x_xx_x_xx___xx("\u0096Ä\u0086", ""), ex));
                if (System.Diagnostics.Debugger.IsAttached) { throw; }
                // Failures here are logged and returned in the same way as in the other two
                // methods.
                return ___xxx_____xxxx___x_x_x<___x_xxx____x_x_____x_xx>.__x_xx__xx_x_xxx__xxxx_x(new[] { ex.Message });
            }
        }

    }
}
