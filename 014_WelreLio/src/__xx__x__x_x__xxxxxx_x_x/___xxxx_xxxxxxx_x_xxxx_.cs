/*
 * Saves, deletes and reads field instance records, each tied to a source by SourceId, SourceType
 * and FieldDefinitionId, through a holder object passed in on every call. The save and delete
 * methods share one shape. Each checks a flag on the holder's session, writes through the holder's
 * members, and passes the record to a pair of calls tagged Delete, Insert or Update. Each then
 * refreshes data for the source according to SourceType and records the old and new value through
 * _xxxxxxxxx_xx_x_x_x_x_xx. Exceptions and the duplicate-pair case are logged with a numeric code
 * and returned as failure results. The read method has no catch and opens its own connection.
 */
using System;
using System.Collections.Generic;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxxx_xxxxx_x___xxxxx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x____xxxx_x_x____xxxx_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x___xx_xxxxx_xxxxxx_____;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x___xxxxxxxxxx__x_____x._xx_x_xxxx_x_xxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_xxxxx___x_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x____xxx_____xxxx__x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxxxx_xxxxx_____xx__x_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.__x____xxx_x______xx__x;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.___xx__________x_x_xx_._xx_xxx_x__x_xxx_______;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.__x_x__xxxxxx_____x__;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.___xxxxxxxxxxx_____;
namespace WelreLio.__xx__x__x_x__xxxxxx_x_x
{
    public partial class ___xxxx_xxxxxxx_x_xxxx_
    {
        /// <summary>
        /// Creates or updates one field instance from the passed record, keeping at most one
        /// instance per SourceId and FieldDefinitionId pair. It returns a success result with null,
        /// or a failure result when the session flag is off, the pair already belongs to a
        /// different Id, or any step throws.
        /// </summary>
        public _x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x _xxxx___x___x_x_xx(__x_xx_x__x_xx_x__x__xx_ __x_x___x_x_xx___x_xxx_, _xx_xx__xxx___xxxx_x_x_x _xx_xx_____xx_x_x_x_____)
        {
            var session = __x_x___x_x_xx___x_xxx_.___xx__x_xxxx____xx_xx;
            // When the session flag is false, nothing is read or written and the parameterless
            // failure result is returned.
            if (!session.__xxxxxxxxxx_x__x_xxxx_x)
            {
                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>._x_x__xxx_xxx_xxx_x__xxx();
            }

            try
            {
                // Decided before any write; it is used only later, to trigger two extra calls for
                // the first SourceType.
                var createdField = false;
                _xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx changeType;
                if (_xx_xx_____xx_x_x_x_____.SourceType == _xx_xx__xxx___xxxx_x_x_x._x_x___x_xx_xx_x_x__x_._x_xx_x__xxx___xx___x_xx)
                {
                    // For the first SourceType only, SourceId is loaded as a
                    // _____xxxxx______xx_x___. The flag is set when that record exists and its
                    // Kind equals _xx_xx_x__xx_x__xx_xx__x.Type; a missing record leaves it false.
                    var portfolio = __x_x___x_x_xx___x_xxx_.__x_x_______x_xxxx__x_x._xx_x___x__xx_x_xxxx_x_<_____xxxxx______xx_x___>(_xx_xx_____xx_x_x_x_____.SourceId);
                    if (portfolio != null && portfolio.Kind == _xx_xx_x__xx_x__xx_xx__x.Type)
                    {
                        createdField = true;
                    }
                }

                // Looking up by the SourceId and FieldDefinitionId pair finds an instance already
                // holding that definition on that source, even when the caller sent a new Id.
                var existingFieldInstance = __x_x___x_x_xx___x_xxx_.__x_x_______x_xxxx__x_x._xxx____xxxx__x(_xx_xx_____xx_x_x_x_____.SourceId, _xx_xx_____xx_x_x_x_____.FieldDefinitionId);
                // Example: an instance with Id A already holds the pair and the record arrives
                // with Id B. This logs code 1684 with the definition and source ids, returns one
                // message and writes nothing. A matching Id falls through to the update branch.
                if (existingFieldInstance != null && existingFieldInstance.Id != _xx_xx_____xx_x_x_x_____.Id)
                {
                    _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(string.Concat(_xx_xx_xxxxxx_xxx___x("ÊØ¶Ç¼¹®¹³ÉÐ\u009A\u0083\u0089\u0088)-{c#u/&\u0019\u0019i\u001C\u0016\u0014pxxàã×á×Î", "iSFBJbûÈì\u0087"), $"{_xx_xx_____xx_x_x_x_____.FieldDefinitionId}", _xx_xx_xxxxxx_xxx___x("\u0093Û\u00ADºª·¹\u009DË\u0097\u0081h{{e=KE\u0012J/2<69C", ""), $"{_xx_xx_____xx_x_x_x_____.SourceId}")), 1684);
                    return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>.___xxxx__x____x_x__xxx(new string[] { _xx_xx_xxxxxx_xxx___x("Æîëùø\u0083ËÝÊÚ§©\u00ADû\u0087\u0091\u0099\u0084\u008Au-{u\u0002]X^Me?</\u0013\u000B\n", "¾ªÔBø]Î") });
                }

                // Falls back to a lookup by the record's own Id, so a record whose pair is unused
                // but whose Id already exists is still handled as an update.
                if (existingFieldInstance == null)
                    existingFieldInstance = __x_x___x_x_xx___x_xxx_.__x_x_______x_xxxx__x_x._xx_x___x__xx_x_xxxx_x_<_xx_xx__xxx___xxxx_x_x_x>(_xx_xx_____xx_x_x_x_____.Id);

                // Stays null on create, so the logged change carries no old value.
                string? oldValue = null;
                if (existingFieldInstance == null)
                {
                    // Called on the holder before any write in this branch, as in the update
                    // branch.
                    __x_x___x_x_xx___x_xxx_._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("\u0098º¿\u008DÇ³\u0085\u009Bgyq]KL\\Sw+?';\u000F\u000B\n", "ÞíÛç¯äÄô÷"));
                    // The new record goes to the first call tagged Delete and to the second tagged
                    // Insert, both before __x__x_x__x_x__xxxx__ receives it.
                    __x_x___x_x_xx___x_xxx_.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_(_xx_xx_____xx_x_x_x_____, _xxxx_xx__xxx_x_xxx_xxxx.Delete);
                    __x_x___x_x_xx___x_xxx_.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_(_xx_xx_____xx_x_x_x_____, _xxxx_xx__xxx_x_xxx_xxxx.Insert);
                    __x_x___x_x_xx___x_xxx_.__x_x_______x_xxxx__x_x.__x__x_x__x_x__xxxx__(_xx_xx_____xx_x_x_x_____);
                    changeType = _xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.CreatedFieldInstance;
                }
                else
                {
                    // Text wins over the decimal: only when TextValue is null is DecimalValue
                    // formatted under the current culture. This is captured before the values are
                    // overwritten below.
                    oldValue = existingFieldInstance.TextValue is null ? $"{existingFieldInstance.DecimalValue}" : $"{existingFieldInstance.TextValue}";
                    __x_x___x_x_xx___x_xxx_._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("\u0097§´¸ð¨\u0083\u0097\u0093dpV~{IHzT2<.8>\u0001", "®\u00AD\u0014R¹\u0087\u001Eîpä<â\u000C["));

                    // The first call receives the instance while it still holds the old values,
                    // and the second receives it after the copy. Moving either call across the
                    // assignments would hand both calls the same values.
                    __x_x___x_x_xx___x_xxx_.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_(existingFieldInstance, _xxxx_xx__xxx_x_xxx_xxxx.Update);
                    // Only the two value fields are copied, so the stored instance keeps its own
                    // Id, SourceId and FieldDefinitionId.
                    existingFieldInstance.TextValue = _xx_xx_____xx_x_x_x_____.TextValue;
                    existingFieldInstance.DecimalValue = _xx_xx_____xx_x_x_x_____.DecimalValue;
                    __x_x___x_x_xx___x_xxx_.__x_x_______x_xxxx__x_x._x_xxxxx___x___x_xxxxx_(existingFieldInstance, true, false);
                    __x_x___x_x_xx___x_xxx_.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_(existingFieldInstance, _xxxx_xx__xxx_x_xxx_xxxx.Update);
                    changeType = _xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.ChangedFieldInstance;
                }

                // The source is refreshed by type. The first SourceType gets calls keyed by
                // SourceId; the second gets calls with SourceId wrapped in _x___xx___x___x_____.
                // Any other SourceType gets neither.
                if (_xx_xx_____xx_x_x_x_____.SourceType == _xx_xx__xxx___xxxx_x_x_x._x_x___x_xx_xx_x_x__x_._x_xx_x__xxx___xx___x_xx)
                {
                    __x_x___x_x_xx___x_xxx_.___x___x_x_x____x_xx__x._x__xxx___xx_x__x____xx(new[] { _xx_xx_____xx_x_x_x_____.SourceId });
                    __x_x___x_x_xx___x_xxx_.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx._xx_x_x_x___x___x_x_xx_x(____xx_________xx_x_x___.__xx_x__x___xxxx_____xx_(_xx_xx_____xx_x_x_x_____.SourceId));
                    // These two parameterless calls run only when the source loaded earlier
                    // matched _xx_xx_x__xx_x__xx_xx__x.Type.
                    if (createdField)
                    {
                        __x_x___x_x_xx___x_xxx_.___x___x_x_x____x_xx__x._x___xx_xxx_xx____x_____();
                        __x_x___x_x_xx___x_xxx_.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx._x_xxxxx_x____x__x__xx_();
                    }
                }
                else if (_xx_xx_____xx_x_x_x_____.SourceType == _xx_xx__xxx___xxxx_x_x_x._x_x___x_xx_xx_x_x__x_._xx_xxxxx_xx___x__x_xx)
                {
                    __x_x___x_x_xx___x_xxx_.___x___x_x_x____x_xx__x._x_xxx_x__x__xxx__x__xxx(new[] { _xx_xx_____xx_x_x_x_____.SourceId });
                    __x_x___x_x_xx___x_xxx_.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx.__xxxx_xxxxxx_x_xx_(new _x___xx___x___x_____(_xx_xx_____xx_x_x_x_____.SourceId));
                }

                // Uses the same text-over-decimal rule as the old value, applied to the incoming
                // record.
                var newValue = _xx_xx_____xx_x_x_x_____.TextValue ?? $"{_xx_xx_____xx_x_x_x_____.DecimalValue}";
                // SourceType is cast to __xx___xxx_____x___x_xx, which converts by numeric value,
                // so both enums must number their members alike.
                _xxxxxxxxx_xx_x_x_x_x_xx(__x_x___x_x_xx___x_xxx_, _xx_xx_____xx_x_x_x_____.SourceId, (__xx___xxx_____x___x_xx)_xx_xx_____xx_x_x_x_____.SourceType, changeType, oldValue, newValue, _xx_xx_____xx_x_x_x_____.Id, __xx___xxx_____x___x_xx._xx__xxx___x__x_x_x_x_x, _xx_xx_____xx_x_x_x_____.FieldDefinitionId, __xx___xxx_____x___x_xx._xxxxx_xxx_x__xxx_x_x__);
                return _x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x.___x_____xxxxx___x_x_x_x(null);
            }
            catch (Exception ex)
            {
                // Any exception is logged with its message and code 1730 and then swallowed;
                // control falls through to the failure return below.
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(ex.Message), 1730);
            }

            // Reached only after a caught exception. The cast to List<string> selects the list
            // overload of the failure factory with a null list, so no message is returned.
            return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>.___xxxx__x____x_x__xxx((List<string>)null);
        }

        /// <summary>
        /// Deletes the field instance with the given Guid, refreshes its source and logs the
        /// removed value. It returns failure when the session flag is off, the Guid matches
        /// nothing, or a step throws.
        /// </summary>
        public _x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x _xx__x__x_xxx______xx_x_(__x_xx_x__x_xx_x__x__xx_ _x___x___xxxx_x_xx_x___, Guid _xxx_xxx_xxxxx_______x)
        {
            if (!_x___x___xxxx_x_xx_x___.___xx__x_xxxx____xx_xx.__xxxxxxxxxx_x__x_xxxx_x)
            {
                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>._x_x__xxx_xxx_xxx_x__xxx();
            }

            try
            {
                // Called on the holder before the lookup, mirroring the save path.
                _x___x___xxxx_x_xx_x___._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("", "R´\u0085PÚÏs"));
                var fieldInstance = _x___x___xxxx_x_xx_x___.__x_x_______x_xxxx__x_x._xx_x___x__xx_x_xxxx_x_<_xx_xx__xxx___xxxx_x_x_x>(_xxx_xxx_xxxxx_______x);
                if (fieldInstance == null)
                {
                    // An unknown Guid is an ordinary failure whose message ends with the Guid
                    // text; nothing is written.
                    return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>.___xxxx__x____x_x__xxx(new string[] { _xx_xx_xxxxxx_xxx___x("@dqwF\tyYM1-=9\u0004H\u0001\u0019\t¤íýìÎÃ\u008E\u008F\u009C", "X5¹¾²Ë|? ") + _xxx_xxx_xxxxx_______x.ToString() });
                }

                // The found instance goes to __x_xxxxx__x_______xx_x. The object built from it
                // goes to __x__x_x__x_x__xxxx__, the same call the create path uses for a new
                // record.
                _x___x___xxxx_x_xx_x___.__x_x_______x_xxxx__x_x.__x_xxxxx__x_______xx_x(fieldInstance);
                var deletedFieldInstance = ___xx____xxxxxxxx___._xxxx_xxx_xx_xx_xxx_x(fieldInstance);
                _x___x___xxxx_x_xx_x___.__x_x_______x_xxxx__x_x.__x__x_x__x_x__xxxx__(deletedFieldInstance);
                // The pair of calls is tagged in opposite ways. The built object gets Delete and
                // then Insert, and the original gets Insert and then Delete, keeping the
                // first-call-then-second-call order used on save.
                _x___x___xxxx_x_xx_x___.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_(deletedFieldInstance, _xxxx_xx__xxx_x_xxx_xxxx.Delete);
                _x___x___xxxx_x_xx_x___.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_(fieldInstance, _xxxx_xx__xxx_x_xxx_xxxx.Insert);
                _x___x___xxxx_x_xx_x___.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_(deletedFieldInstance, _xxxx_xx__xxx_x_xxx_xxxx.Insert);
                _x___x___xxxx_x_xx_x___.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_(fieldInstance, _xxxx_xx__xxx_x_xxx_xxxx.Delete);

                // Same per-type source refresh as on save, without the extra calls that depend on
                // the source's Kind.
                if (fieldInstance.SourceType == _xx_xx__xxx___xxxx_x_x_x._x_x___x_xx_xx_x_x__x_._x_xx_x__xxx___xx___x_xx)
                {
                    _x___x___xxxx_x_xx_x___.___x___x_x_x____x_xx__x._x__xxx___xx_x__x____xx(new[] { fieldInstance.SourceId });
                    _x___x___xxxx_x_xx_x___.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx._xx_x_x_x___x___x_x_xx_x(____xx_________xx_x_x___.__xx_x__x___xxxx_____xx_(fieldInstance.SourceId));
                }
                else if (fieldInstance.SourceType == _xx_xx__xxx___xxxx_x_x_x._x_x___x_xx_xx_x_x__x_._xx_xxxxx_xx___x__x_xx)
                {
                    _x___x___xxxx_x_xx_x___.___x___x_x_x____x_xx__x._x_xxx_x__x__xxx__x__xxx(new[] { fieldInstance.SourceId });
                    _x___x___xxxx_x_xx_x___.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx.__xxxx_xxxxxx_x_xx_(new _x___xx___x___x_____(fieldInstance.SourceId));
                }

                // The removed value, text first and decimal otherwise; the new value is logged as
                // null.
                var oldValue = fieldInstance.TextValue ?? $"{fieldInstance.DecimalValue}";
                _xxxxxxxxx_xx_x_x_x_x_xx(_x___x___xxxx_x_xx_x___, fieldInstance.SourceId, (__xx___xxx_____x___x_xx)fieldInstance.SourceType, _xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.DeletedFieldInstance, oldValue, null, fieldInstance.Id, __xx___xxx_____x___x_xx._xx__xxx___x__x_x_x_x_x, fieldInstance.FieldDefinitionId, __xx___xxx_____x___x_xx._xxxxx_xxx_x__xxx_x_x__);
                return _x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x.___x_____xxxxx___x_x_x_x(null);
            }
            catch (Exception ex)
            {
                // Logged with code 1778 and swallowed, after which the null-list failure below is
                // returned.
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(ex.Message), 1778);
            }

            return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>.___xxxx__x____x_x__xxx((List<string>)null);
        }

        /// <summary>
        /// Reads one ___x___x__x__xxx__x_x_x_ by Guid and wraps it in a result. The boolean on the
        /// passed object must be true, or the parameterless failure is returned.
        /// </summary>
        public _x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<___x___x__x__xxx__x_x_x_> _____x__x____x_xx_x_xx__(_xxx____xx_____xx___x_ _x_______xx_xx_xxxx_x___, Guid _xx____xxxxxxxx___x_xxx_)
        {
            if (!_x_______xx_xx_xxxx_x___._______x_xxx_x_xx___x_x_)
            {
                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<___x___x__x__xxx__x_x_x_>>._x_x__xxx_xxx_xxx_x__xxx();
            }

            // The using declaration disposes the connection when the method returns, after the
            // read result has been wrapped. With no try block here, an exception from opening or
            // reading reaches the caller instead of becoming a failure result.
            using var connection = __x_xx__x_x_xx____x__xxx.__x_x____x_x_x_____x_(_x_______xx_xx_xxxx_x___);
            return _x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<___x___x__x__xxx__x_x_x_>.__xxx__xxx____xxx___x_xx(connection._xx_x___x__xx_x_xxxx_x_<___x___x__x__xxx__x_x_x_>(_xx____xxxxxxxx___x_xxx_));
        }
    }
}
