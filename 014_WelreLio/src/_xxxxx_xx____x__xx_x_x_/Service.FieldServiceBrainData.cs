/*
 * Reads, creates or updates, and deletes field definitions. Reading opens its own connection from
 * the window and disposes it after one lookup. The write methods work through the session's store
 * and tracker in the same way field instance deletion does. A session flag is checked first, the
 * tracker receives an undo form and a forward form of each change, and the shared change helper
 * receives the old and new names. The update method decides between creating and changing by
 * whether a definition with the same id is already stored.
 */
using System;
using System.Collections.Generic;

using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_;

namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
    public partial class _xxxx___x_x_x_x_xx__x
    {
        public _x_x_______xx_x___xxx__<_xx___x____xx__xx___x__> BrainData_GetFieldDefinition(__x____xx__xxx_x____xxxx window, Guid fieldDefinitionId)
        {
            // When the window flag is false the early result is returned without opening a
            // connection.
            if (!window._xx___x___xxxx__x_x___x_)
            {
                return ___xxx_xxxxx_xxxxx_x_xx<_x_x_______xx_x___xxx__<_xx___x____xx__xx___x__>>._xx__x_xxxxx_x_xxx___x__();
            }

            // The using block disposes the connection even if the lookup throws. The lookup result
            // is wrapped without a check, so this method does not turn a missing id into an error.
            using (__x_____x___xx_xxx___x_x connection = _____xx_x_x_xxxx__xx__.___x_x_x______xx____x__x(window))
            {
                return _x_x_______xx_x___xxx__<_xx___x____xx__xx___x__>.___x__x_x___xxx_xxxxx_(connection.___x_xx__x_x__xx___x_x_<_xx___x____xx__xx___x__>(fieldDefinitionId));
            }
        }


        public ____x_xx_x_x_x_x_xxxx_x_ BrainData_UpdateFieldDefinition(_x_xx___xx_x_x_xxx_xx__x session, _xx___x____xx__xx___x__ fieldDefinition)
        {
            if (!session._x_xx__xxx_x____xxxx_x_x.____xx_xxxx__xx_x___xx_)
            {
                return ___xxx_xxxxx_xxxxx_x_xx<____x_xx_x_x_x_x_xxxx_x_>._xx__x_xxxxx_x_xxx___x__();
            }

            try
            {
                // The lookup by the incoming Id chooses the path: null leads to a create, anything
                // else to a replacement. For example, a definition with a new Id takes the create
                // branch and reports CreatedFieldDefinition.
                _xx___x____xx__xx___x__ existing = session._________x__xx____x__xxx.___x_xx__x_x__xx___x_x_<_xx___x____xx__xx___x__>(fieldDefinition.Id);
                _xxxx_____x___xx___xxx._x_____xxx____xxx__xx___ changeType;
                if (existing == null)
                {
                    session._xxxx__xxxxx_xxx_xxx___(__x_xx_x__x_____x__xx_("", "\u0098'åê¾Þ"), Array.Empty<string>());
                    // For a create, the undo form is Delete and the forward form is Insert. Both
                    // tracker calls come before the store insert.
                    session.__x__xxx___xx_x_______x._xx___xxx__x_x__xxx_x_xx<_xx___x____xx__xx___x__>(fieldDefinition, ____x_x__xx_x___xxx_xx_x.Delete);
                    session.__x__xxx___xx_x_______x._xx_xxx__x__xxx__xx___<_xx___x____xx__xx___x__>(fieldDefinition, ____x_x__xx_x___xxx_xx_x.Insert);
                    session._________x__xx____x__xxx._x_xx_xx_x_x__x__xx___x<_xx___x____xx__xx___x__>(fieldDefinition);
                    changeType = _xxxx_____x___xx___xxx._x_____xxx____xxx__xx___.CreatedFieldDefinition;
                }
                else
                {
                    session._xxxx__xxxxx_xxx_xxx___(__x_xx_x__x_____x__xx_("KKH\\\u0014\u000C'+?;\u001D-\u001B\u001CìãÊðúÊÄØÌÖ©£", ""), Array.Empty<string>());
                    // The stored copy goes to the tracker before the store update, so the undo
                    // entry holds the values that are about to be overwritten.
                    session.__x__xxx___xx_x_______x._xx___xxx__x_x__xxx_x_xx<_xx___x____xx__xx___x__>(existing, ____x_x__xx_x___xxx_xx_x.Update);
                    session._________x__xx____x__xxx._xxxx__xxx_x__x_xx<_xx___x____xx__xx___x__>(fieldDefinition, true, false);
                    session.__x__xxx___xx_x_______x._xx_xxx__x__xxx__xx___<_xx___x____xx__xx___x__>(fieldDefinition, ____x_x__xx_x___xxx_xx_x.Update);
                    changeType = _xxxx_____x___xx___xxx._x_____xxx____xxx__xx___.ChangedFieldDefinition;
                }

                // existing?.Name is null on create. Creating "Age" passes null and "Age"; renaming
                // "Age" to "Years" passes "Age" and "Years".
                _x__xxxx___x__x__xxx_xxx(session, fieldDefinition.Id, _xx_x____xxxx__x__x_x.__xx___xxx_x_x_____x__, changeType, existing?.Name, fieldDefinition.Name);
                return ____x_xx_x_x_x_x_xxxx_x_.___xxx__xx__xx___xx____(null);
            }
            catch (Exception exception)
            {
                // An exception from any step is reported with code 1825, and the method then
                // returns the failure result built from a null list.
                _xx_____x__x_x____x_x_.__x___x_xxxxx_xxx___xx__(
                    ____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(exception.Message, Array.Empty<object>()),
                    1825
                );
            }

            return ___xxx_xxxxx_xxxxx_x_xx<____x_xx_x_x_x_x_xxxx_x_>.__x_xxx_______xxx___x((List<String>)null);
        }


        public ____x_xx_x_x_x_x_xxxx_x_ BrainData_DeleteFieldDefinition(_x_xx___xx_x_x_xxx_xx__x session, Guid fieldDefinitionId)
        {
            if (!session._x_xx__xxx_x____xxxx_x_x.____xx_xxxx__xx_x___xx_)
            {
                return ___xxx_xxxxx_xxxxx_x_xx<____x_xx_x_x_x_x_xxxx_x_>._xx__x_xxxxx_x_xxx___x__();
            }

            try
            {
                session._xxxx__xxxxx_xxx_xxx___(__x_xx_x__x_____x__xx_("", ""), Array.Empty<string>());
                _xx___x____xx__xx___x__ fieldDefinition = session._________x__xx____x__xxx.___x_xx__x_x__xx___x_x_<_xx___x____xx__xx___x__>(fieldDefinitionId);
                // A missing id returns a failure whose message ends with the id. Nothing is
                // removed or tracked in that case.
                if (fieldDefinition == null)
                {
                    return ___xxx_xxxxx_xxxxx_x_xx<____x_xx_x_x_x_x_xxxx_x_>.__x_xxx_______xxx___x(new string[] { __x_xx_x__x_____x__xx_("I\u007FxHO\u0012}%!';5\u0017\u0003\u001E\u0016_èâà»ÄÆÅÙÚåöó", "") + fieldDefinitionId.ToString() });
                }

                // This follows the same order as field instance deletion: remove the definition,
                // build a record from it, insert that record, then give the tracker the undo pairs
                // followed by the forward pairs. Unlike instance deletion, no source is notified.
                session._________x__xx____x__xxx._x__xxx_xxx___xxx_xxxx_<_xx___x____xx__xx___x__>(fieldDefinition);
                _x_x__xxx___x_x_xx_x__x_ deletedRecord = _x_x__xxx___x_x_xx_x__x_.___xx___x___x_xxxx_xx__(fieldDefinition);
                session._________x__xx____x__xxx._x_xx_xx_x_x__x__xx___x<_x_x__xxx___x_x_xx_x__x_>(deletedRecord);

                session.__x__xxx___xx_x_______x._xx___xxx__x_x__xxx_x_xx<_x_x__xxx___x_x_xx_x__x_>(deletedRecord, ____x_x__xx_x___xxx_xx_x.Delete);
                session.__x__xxx___xx_x_______x._xx___xxx__x_x__xxx_x_xx<_xx___x____xx__xx___x__>(fieldDefinition, ____x_x__xx_x___xxx_xx_x.Insert);
                session.__x__xxx___xx_x_______x._xx_xxx__x__xxx__xx___<_x_x__xxx___x_x_xx_x__x_>(deletedRecord, ____x_x__xx_x___xxx_xx_x.Insert);
                session.__x__xxx___xx_x_______x._xx_xxx__x__xxx__xx___<_xx___x____xx__xx___x__>(fieldDefinition, ____x_x__xx_x___xxx_xx_x.Delete);

                // The name is passed as the old value and null as the new one, the reverse of the
                // create case in the update method.
                _x__xxxx___x__x__xxx_xxx(session, fieldDefinition.Id, _xx_x____xxxx__x__x_x.__xx___xxx_x_x_____x__, _xxxx_____x___xx___xxx._x_____xxx____xxx__xx___.DeletedFieldDefinition, fieldDefinition.Name, (string)null);
                return ____x_xx_x_x_x_x_xxxx_x_.___xxx__xx__xx___xx____(null);
            }
            catch (Exception exception)
            {
                // An exception from any step is reported with code 1864 before the method falls
                // through to the failure result.
                _xx_____x__x_x____x_x_.__x___x_xxxxx_xxx___xx__(
                    ____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(exception.Message, Array.Empty<object>()),
                    1864
                );
            }

            return ___xxx_xxxxx_xxxxx_x_xx<____x_xx_x_x_x_x_xxxx_x_>.__x_xxx_______xxx___x((List<String>)null);
        }
    }
}
