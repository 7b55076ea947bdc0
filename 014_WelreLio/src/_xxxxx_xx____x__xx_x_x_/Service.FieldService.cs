/*
 * Deletes one field instance inside a session. If the session flag checked first is false it
 * returns early; otherwise it loads the instance by id, removes it from the session's store, adds
 * a record built from it, and gives the session's tracker an undo form and a forward form of both
 * changes. It then notifies one of two session members, chosen by the instance's source type, and
 * passes the removed value to the change helper that the field definition methods also call.
 * Exceptions are reported with a numeric code and end in a failure result.
 */
using System;
using System.Collections.Generic;

using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using WelreLio._xxxxx_xx____x__xx_x_x_._____x__x_x_x_x____x__x_;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx;

namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
    public partial class _xxxx___x_x_x_x_xx__x
    {
        public ____x_xx_x_x_x_x_xxxx_x_ BrainData_DeleteFieldInstance(_x_xx___xx_x_x_xxx_xx__x session, Guid fieldInstanceId)
        {
            // When the session flag is false the early result is returned before any lookup, store
            // change or tracking happens.
            if (!session._x_xx__xxx_x____xxxx_x_x.____xx_xxxx__xx_x___xx_)
            {
                return ___xxx_xxxxx_xxxxx_x_xx<____x_xx_x_x_x_x_xxxx_x_>._xx__x_xxxxx_x_xxx___x__();
            }

            try
            {
                session._xxxx__xxxxx_xxx_xxx___(__x_xx_x__x_____x__xx_("", ""), Array.Empty<string>());
                _x__xxx_xx___x_x_xx__ fieldInstance = session._________x__xx____x__xxx.___x_xx__x_x__xx___x_x_<_x__xxx_xx___x_x_xx__>(fieldInstanceId);
                // A null lookup means no instance has this id. The failure message ends with the
                // id, and nothing is removed or tracked.
                if (fieldInstance == null)
                {
                    return ___xxx_xxxxx_xxxxx_x_xx<____x_xx_x_x_x_x_xxxx_x_>.__x_xxx_______xxx___x(new string[] { __x_xx_x__x_____x__xx_("ÜÈÍÃÒ\u009D\u008D¥¡\u00AD\u0081\u0089\u008D\u0090Üjdf9FH[[Xcpq", "Nz\u000CÅ\u0093\u0097E¼ý") + fieldInstanceId.ToString() });
                }

                // The instance is removed first. The record built from it is then added through
                // the same store call that inserts a new field definition.
                session._________x__xx____x__xxx._x__xxx_xxx___xxx_xxxx_<_x__xxx_xx___x_x_xx__>(fieldInstance);
                _x_x__xxx___x_x_xx_x__x_ deletedRecord = _x_x__xxx___x_x_xx_x__x_.___xx___x___x_xxxx_xx__(fieldInstance);
                session._________x__xx____x__xxx._x_xx_xx_x_x__x__xx___x<_x_x__xxx___x_x_xx_x__x_>(deletedRecord);

                // The first tracker method gets the operation that would undo each change: delete
                // the new record and reinsert the instance. The second tracker method gets the
                // changes as performed. Keep both pairs in step if the store steps change.
                session.__x__xxx___xx_x_______x._xx___xxx__x_x__xxx_x_xx<_x_x__xxx___x_x_xx_x__x_>(deletedRecord, ____x_x__xx_x___xxx_xx_x.Delete);
                session.__x__xxx___xx_x_______x._xx___xxx__x_x__xxx_x_xx<_x__xxx_xx___x_x_xx__>(fieldInstance, ____x_x__xx_x___xxx_xx_x.Insert);
                session.__x__xxx___xx_x_______x._xx_xxx__x__xxx__xx___<_x_x__xxx___x_x_xx_x__x_>(deletedRecord, ____x_x__xx_x___xxx_xx_x.Insert);
                session.__x__xxx___xx_x_______x._xx_xxx__x__xxx__xx___<_x__xxx_xx___x_x_xx__>(fieldInstance, ____x_x__xx_x___xxx_xx_x.Delete);

                // Only these two source types get a follow-up, and any other type skips it. One
                // branch passes SourceId in a one-element array and the other wraps it in a new
                // object.
                if (fieldInstance.SourceType == _x__xxx_xx___x_x_xx__._____x_x_xx_xxxxx__x___x.__x___x__x___xx____x__xx)
                {
                    session._x___x_x__x___xxxx_xx__x._xx__x_x_x____x__xxx____(new Guid[] { fieldInstance.SourceId });
                    session.__x__xxx___xx_x_______x.____xx__x___xxxx_____x_._x__x____x__xxxxx____xx(__xx___xx_x_x_x___xx_x_x._xx____x_x_x__x_____x___(fieldInstance.SourceId));
                }
                else if (fieldInstance.SourceType == _x__xxx_xx___x_x_xx__._____x_x_xx_xxxxx__x___x.__xxx_xxx_x_xx__x_______)
                {
                    session._x___x_x__x___xxxx_xx__x._x__x_xx__x__x__x_xxx___(new Guid[] { fieldInstance.SourceId });
                    session.__x__xxx___xx_x_______x.____xx__x___xxxx_____x_.___x____xxxxxx_x_xxx_xxx(new _x____x_xxxx_xxxxx(fieldInstance.SourceId));
                }

                String text = fieldInstance.TextValue;
                // When TextValue is null the decimal value's text is used, so a numeric instance
                // still reports its former value.
                if (text == null)
                {
                    text = fieldInstance.DecimalValue.ToString();
                }

                String oldValue = text;
                // SourceType is cast to the helper's enum by its numeric value, so the two enums
                // must keep matching values. The new value is null because nothing replaces the
                // deleted instance.
                _x__xxxx___x__x__xxx_xxx(
                    session,
                    fieldInstance.SourceId,
                    (_xx_x____xxxx__x__x_x)fieldInstance.SourceType,
                    _xxxx_____x___xx___xxx._x_____xxx____xxx__xx___.DeletedFieldInstance,
                    oldValue,
                    (string)null,
                    fieldInstance.Id,
                    _xx_x____xxxx__x__x_x._xxx_xx_x_______xx___xxx,
                    fieldInstance.FieldDefinitionId,
                    _xx_x____xxxx__x__x_x.__xx___xxx_x_x_____x__);
                return ____x_xx_x_x_x_x_xxxx_x_.___xxx__xx__xx___xx____(null);
            }
            catch (Exception exception)
            {
                // An exception from any step in the try, including the store and tracker calls, is
                // reported with code 1778. The method then falls through to the failure result
                // built from a null list.
                _xx_____x__x_x____x_x_.__x___x_xxxxx_xxx___xx__(
                    ____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(exception.Message, Array.Empty<object>()),
                    1778
                );
            }

            return ___xxx_xxxxx_xxxxx_x_xx<____x_xx_x_x_x_x_xxxx_x_>.__x_xxx_______xxx___x((List<String>)null);
        }
    }
}
