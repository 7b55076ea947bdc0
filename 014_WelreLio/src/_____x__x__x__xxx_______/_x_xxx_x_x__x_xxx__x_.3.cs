/*
 * Reads and writes field instances, each keyed by its own Id and tied to a source and a field
 * definition. The three read methods share one shape: they check a flag on brain, open a data
 * context for a single lookup, and wrap the entity in a result. The save and delete methods work
 * through a session instead. Each checks a different flag on the session's brain, writes through
 * session members, and makes paired calls that receive the object with an Insert, Update or Delete
 * value. Each then runs a source-specific follow-up and passes old and new values to
 * _xx____x_xxxxx__x_____x_. Any exception in either writer is logged and becomes a failure result.
 */
using System;
using System.Collections.Generic;
using WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;

namespace WelreLio._____x__x__x__xxx_______ {
    public partial class _x_xxx_x_x__x_xxx__x_ {
        /// <summary>
        /// Looks up one field instance by its own Id. If the brain flag __x___xxxxxxx_x_x_x__ is
        /// false, no data context is opened and a failure result comes back. The using block
        /// disposes the context once the lookup returns, so the result wraps the entity that was
        /// already loaded.
        /// </summary>
        public _xx_xxxx_x_x_x_x_x_x<__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x> ______xxx___x_x__xxx_(__x___x_x__x_x_xx_x_x_ brain, Guid fieldInstanceId) {
            if (!brain.__x___xxxxxxx_x_x_x__) {
                return ServiceResult<_xx_xxxx_x_x_x_x_x_x<__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x>>.__xxx_xxx___x______xx_();
            }
            using (__xx___x_xxx__x__x_x__ dataContext = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain)) {
                return _xx_xxxx_x_x_x_x_x_x<__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x>.__xxxxxxx____xx___x____x(dataContext.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x>(fieldInstanceId));
            }
        }

        /// <summary>
        /// Has the same shape as the Id lookup, but finds the instance by the pair of source Id and
        /// field definition Id. The save method calls the same pair lookup to keep at most one
        /// instance per pair.
        /// </summary>
        public _xx_xxxx_x_x_x_x_x_x<__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x> ___x___xx_xxx__x___xxx_x(__x___x_x__x_x_xx_x_x_ brain, Guid sourceId, Guid fieldDefinitionId) {
            if (!brain.__x___xxxxxxx_x_x_x__) {
                return ServiceResult<_xx_xxxx_x_x_x_x_x_x<__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x>>.__xxx_xxx___x______xx_();
            }
            using (__xx___x_xxx__x__x_x__ dataContext = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain)) {
                return _xx_xxxx_x_x_x_x_x_x<__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x>.__xxxxxxx____xx___x____x(dataContext.___xx_x__x_xx_x_x_____(sourceId, fieldDefinitionId));
            }
        }

        /// <summary>
        /// Creates or updates a field instance from the values passed in. Writes are gated by the
        /// flag _xx___x______xxx_x_xx__x, not the flag the read methods check.
        /// </summary>
        public ___xxx_xxxxx_x__xx__x_xx _____x__xxx__xx____xxx(_xx_xx_xxxxxx_x_x_x_x_x session, __xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x fieldInstance) {
            __x___x_x__x_x_xx_x_x_ brain = session._xx_xx___x_x_x_x_x___x_x;
            if (!brain._xx___x______xxx_x_xx__x) {
                return ServiceResult<___xxx_xxxxx_x__xx__x_xx>.__xxx_xxx___x______xx_();
            }
            try {
                // sourceIsType is settled before any write. It is true only when SourceType is
                // _x__xxx_x____x__xx_____x and the loaded source exists with Kind Type. It decides
                // whether the two extra calls after the save run.
                bool sourceIsType = false;
                if (fieldInstance.SourceType == __xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x._xx__xxxxx__xxxx_____x__._x__xxx_x____x__xx_____x) {
                    __xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ source = session._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(fieldInstance.SourceId);
                    if (source != null && source.Kind == __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Type) {
                        sourceIsType = true;
                    }
                }
                // Take an instance with Id B that already holds source S and definition D. Saving
                // an instance with Id A for S and D logs, returns a failure and writes nothing.
                // Saving B itself passes this check and goes on to update B.
                __xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x existing = session._xx_____x___xx__xx_x_x__.___xx_x__x_xx_x_x_____(fieldInstance.SourceId, fieldInstance.FieldDefinitionId);
                if (existing != null && existing.Id != fieldInstance.Id) {
                    __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("", "") + fieldInstance.FieldDefinitionId + _x____xx_x__xx_xx__xxx_("\u0081ÉÃÄØ¥¯«ù\u0085\u009F\u0087\u0086\u0088w+}w\0TA@N /q", "") + fieldInstance.SourceId, Array.Empty<object>()), 1688);
                    return ServiceResult<___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(new string[] { _x____xx_x__xx_xx__xxx_("", "»þiÙK-\u008Dò,!") });
                }
                // When the pair lookup finds nothing, a lookup by Id decides between insert and
                // update. An instance found this way keeps its own source and field definition,
                // because only TextValue and DecimalValue are copied onto it below.
                if (existing == null) {
                    existing = session._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x>(fieldInstance.Id);
                }
                string oldValue = null;
                __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx changeType;
                // On the insert path, the first paired call gets Delete and the second gets
                // Insert, with the entity added between them. oldValue stays null here.
                if (existing == null) {
                    session.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("NLM_\u0019}7)2.\u0004.\u0006\u0013\u0011àÂüêÔÆÀÖÙ", "S±X½"), Array.Empty<string>());
                    session._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x>(fieldInstance, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Delete);
                    session._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x>(fieldInstance, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Insert);
                    session._xx_____x___xx__xx_x_x__._xx_xx_xx_x_x_x_xx_x____<__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x>(fieldInstance);
                    changeType = __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.CreatedFieldInstance;
                } else {
                    // A set TextValue wins: TextValue "abc" gives "abc" whatever DecimalValue
                    // holds. Only a null TextValue falls back to DecimalValue.ToString().
                    oldValue = existing.TextValue ?? existing.DecimalValue.ToString();
                    session.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("", ""), Array.Empty<string>());
                    // This call comes before the values are overwritten, so it runs while existing
                    // still holds the old values. The matching call after the write sees the new
                    // ones.
                    session._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x>(existing, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);
                    existing.TextValue = fieldInstance.TextValue;
                    existing.DecimalValue = fieldInstance.DecimalValue;
                    session._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x>(existing, true, true, false);
                    session._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x>(existing, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);
                    changeType = __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedFieldInstance;
                }
                // The follow-up depends on SourceType. For _x__xxx_x____x__xx_____x, the source Id
                // goes to a session member and into a value built by ___x__xxxxxxx_x____x_x, and
                // the two further calls run only if sourceIsType was set. For
                // _x_x__x_xx__xx_x_xxxxxx_, a different pair of calls gets the source Id. Any
                // other SourceType gets no follow-up.
                if (fieldInstance.SourceType == __xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x._xx__xxxxx__xxxx_____x__._x__xxx_x____x__xx_____x) {
                    session._x_xx_xx_xxx_x_xxx_xxxx_._x_x___x_xx__xx__xx___(new Guid[] { fieldInstance.SourceId });
                    session._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x.___x___x__xxx_x_xxx_x(_xx_x_xx__x_x_x_x___xx_x._x__x_x_xxx_xxx_xxxx____.___x__xxxxxxx_x____x_x(fieldInstance.SourceId));
                    if (sourceIsType) {
                        session._x_xx_xx_xxx_x_xxx_xxxx_._xxx_x_x______xx__xxxxx_();
                        session._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x._xxxxxxx_xxxxx_xx__xx();
                    }
                } else if (fieldInstance.SourceType == __xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x._xx__xxxxx__xxxx_____x__._x_x__x_xx__xx_x_xxxxxx_) {
                    session._x_xx_xx_xxx_x_xxx_xxxx_.______xx__x_x_xx_xxxx__(new Guid[] { fieldInstance.SourceId });
                    session._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x._x__x_xx_x_x___x__xx__x(new _xx_x_xx__x_x_x_x___xx_x._xxxx_xxxx_________x_x(fieldInstance.SourceId));
                }
                // newValue follows the same text-then-decimal rule as oldValue.
                string newValue = fieldInstance.TextValue ?? fieldInstance.DecimalValue.ToString();
                // SourceType is cast to _xxx_x____x__xx__xxxxx_. The argument after the instance
                // Id and the last argument are fixed members of that enum, each sitting next to
                // one of the Ids passed: the instance Id and the field definition Id.
                _xx____x_xxxxx__x_____x_(session, fieldInstance.SourceId, (__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_)fieldInstance.SourceType, changeType, oldValue, newValue, fieldInstance.Id, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.___xxx_____x_x_x_x_x__xx, fieldInstance.FieldDefinitionId, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_._____xxxx_x__xx_______x);
                return ___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
            } catch (Exception exception) {
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(exception.Message, Array.Empty<object>()), 1734);
            }
            // This line is reached only after an exception is caught and logged. The failure
            // carries a null error list, unlike the earlier failures, which carry a message.
            return ServiceResult<___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(default(List<string>));
        }

        /// <summary>
        /// Deletes one instance by Id, behind the same write flag as the save method. There is no
        /// pair check here.
        /// </summary>
        public ___xxx_xxxxx_x__xx__x_xx ___xxxx_xxxxx_x_xxxx____(_xx_xx_xxxxxx_x_x_x_x_x session, Guid fieldInstanceId) {
            if (!session._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x) {
                return ServiceResult<___xxx_xxxxx_x__xx__x_xx>.__xxx_xxx___x______xx_();
            }
            try {
                session.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("", "WÁ&*êÝ"), Array.Empty<string>());
                __xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x fieldInstance = session._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x>(fieldInstanceId);
                // A missing Id returns a failure whose message ends with that Id, and nothing is
                // written.
                if (fieldInstance == null) {
                    string[] errors = new string[] { _x____xx_x__xx_xx__xxx_("Qw@@W\u001A\u0008&<\"<\n\u0008\u0017YîèúµúÌßßÜ\u009Füí", "\u00082\"ºÔï4") + fieldInstanceId.ToString() };
                    return ServiceResult<___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(errors);
                }
                session._xx_____x___xx__xx_x_x__.__x_x_xxx_____x_x__x_x__<__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x>(fieldInstance);
                // A deletion record is built from the instance. It is added with the same session
                // call that the insert path uses for new instances.
                __xxxx___x_xx___x_xx_xx_.____x_xx_xx_x____x______ deletion = __xxxx___x_xx___x_xx_xx_.____x_xx_xx_x____x______._x__xx_x_x__xx______xx_x(fieldInstance);
                session._xx_____x___xx__xx_x_x__._xx_xx_xx_x_x_x_xx_x____<__xxxx___x_xx___x_xx_xx_.____x_xx_xx_x____x______>(deletion);
                // The paired calls here cover both objects. The first call gets the deletion
                // record with Delete and the instance with Insert. The second gets the deletion
                // record with Insert and the instance with Delete. This matches the insert path's
                // pattern of the opposite operation first.
                session._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<__xxxx___x_xx___x_xx_xx_.____x_xx_xx_x____x______>(deletion, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Delete);
                session._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x>(fieldInstance, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Insert);
                session._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<__xxxx___x_xx___x_xx_xx_.____x_xx_xx_x____x______>(deletion, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Insert);
                session._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x>(fieldInstance, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Delete);
                // The follow-up matches the save method's, except that the extra calls tied to
                // sourceIsType are never made here.
                if (fieldInstance.SourceType == __xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x._xx__xxxxx__xxxx_____x__._x__xxx_x____x__xx_____x) {
                    session._x_xx_xx_xxx_x_xxx_xxxx_._x_x___x_xx__xx__xx___(new Guid[] { fieldInstance.SourceId });
                    session._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x.___x___x__xxx_x_xxx_x(_xx_x_xx__x_x_x_x___xx_x._x__x_x_xxx_xxx_xxxx____.___x__xxxxxxx_x____x_x(fieldInstance.SourceId));
                } else if (fieldInstance.SourceType == __xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x._xx__xxxxx__xxxx_____x__._x_x__x_xx__xx_x_xxxxxx_) {
                    session._x_xx_xx_xxx_x_xxx_xxxx_.______xx__x_x_xx_xxxx__(new Guid[] { fieldInstance.SourceId });
                    session._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x._x__x_xx_x_x___x__xx__x(new _xx_x_xx__x_x_x_x___xx_x._xxxx_xxxx_________x_x(fieldInstance.SourceId));
                }
                // The value is read from the in-memory instance after its removal call. newValue
                // is passed as null for a deletion.
                string oldValue = fieldInstance.TextValue ?? fieldInstance.DecimalValue.ToString();
                _xx____x_xxxxx__x_____x_(session, fieldInstance.SourceId, (__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_)fieldInstance.SourceType, __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.DeletedFieldInstance, oldValue, null, fieldInstance.Id, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.___xxx_____x_x_x_x_x__xx, fieldInstance.FieldDefinitionId, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_._____xxxx_x__xx_______x);
                return ___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
            } catch (Exception exception) {
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(exception.Message, Array.Empty<object>()), 1782);
            }
            return ServiceResult<___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(default(List<string>));
        }

        /// <summary>
        /// Uses the same read pattern as the Id lookup, for the _x_xx_x_xx_xx_x_x__xxxx_ entity
        /// type.
        /// </summary>
        public _xx_xxxx_x_x_x_x_x_x<__xxxx___x_xx___x_xx_xx_._x_xx_x_xx_xx_x_x__xxxx_> __xx____xx__x_xxx_xx__xx(__x___x_x__x_x_xx_x_x_ brain, Guid id) {
            if (!brain.__x___xxxxxxx_x_x_x__) {
                return ServiceResult<_xx_xxxx_x_x_x_x_x_x<__xxxx___x_xx___x_xx_xx_._x_xx_x_xx_xx_x_x__xxxx_>>.__xxx_xxx___x______xx_();
            }
            using (__xx___x_xxx__x__x_x__ dataContext = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain)) {
                return _xx_xxxx_x_x_x_x_x_x<__xxxx___x_xx___x_xx_xx_._x_xx_x_xx_xx_x_x__xxxx_>.__xxxxxxx____xx___x____x(dataContext.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_._x_xx_x_xx_xx_x_x__xxxx_>(id));
            }
        }
    }
}
