/*
 * Deletes field instances and field definitions, saves field definitions, and reads one field
 * definition through a context. Each write method checks a flag on the connection, then inside a
 * try passes a string to the connection, changes the stored record, and makes paired calls on one
 * connection member with Delete, Insert or Update kinds. It ends with a shared call that receives
 * the record ID, a change kind and the old and new values. Any exception thrown inside the try
 * goes to a handler with a numeric code, and the method then returns a failure result with a null
 * list.
 */
using System;
using System.Collections.Generic;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx;

public partial class __x_x__x_xx_______xxx_
{
    /// <summary>
    /// Deletes field instance by ID
    /// </summary>
    public __xxxxx_xxx_xxxx_xxxx_x_ _xxxxxxx____x____x_(__x_x__xxx_x_xxxxxxx connection, Guid fieldInstanceId) {
        // When this flag is false the method returns at once, so nothing in the try block runs and
        // no data is touched.
        if (!connection._xx_xx_x___x_xx_x___xx__._xxx____xx___xxx_x_xx__)
            return _xx__x__xx_xx__xxxxxx_<__xxxxx_xxx_xxxx_xxxx_x_>.___xx_xxx__x__xx___xx___();

        try
        {
            // This call runs before the lookup, so it also happens when the ID is not found and
            // the method returns early below.
            connection.__x______xx__xxxxxx__(_____xx_____x_xx_x_x_xxx("ì®£¡û\u0098\u0086\u0086\u0094\u008CeAgppGc_KK'#7>", ""));
            var fieldInstance = connection._xxxx__x_x_x_xx___xxxx__.__xxxxx_x_xx___x_xx<_xx__x___x__xxx_xx_xxx_.____xx______x_xxxxx____>(fieldInstanceId);
            // A missing instance is not an error here: the method returns a failure result whose
            // message is a string with the requested ID appended.
            if (fieldInstance == null)
                return _xx__x__xx_xx__xxxxxx_<__xxxxx_xxx_xxxx_xxxx_x_>._____xx_xxx_xxxxx_xxx_x(new[] { _____xx_____x_xx_x_x_xxx("", "~®¯z¾h") + fieldInstanceId });
            // The instance is removed first, and only then is a record built from it and stored.
            connection._xxxx__x_x_x_xx___xxxx__.___xx_x_xx_xxxx__xx_xx(fieldInstance);
            var deletedRecord = _xx__x___x__xxx_xx_xxx_._xx__x_xxx_x_x_xx_xxx_x._xx______xx_x_x_____xx_(fieldInstance);
            connection._xxxx__x_x_x_xx___xxxx__._x_x______xxx_xx_xx__x(
                deletedRecord
            );
            // These four calls mirror each other. The first member gets the built record with
            // Delete and the original with Insert. The second member gets the built record with
            // Insert and the original with Delete.
            connection._xxx_______xxxx__xx_____.____xxx__x_x_xxxxxx_xxx(
                deletedRecord, _xx__x___x__xxx_xx_xxx_._x__x___xx___xxxx_x_x.Delete
            );
            connection._xxx_______xxxx__xx_____.____xxx__x_x_xxxxxx_xxx(
                fieldInstance, _xx__x___x__xxx_xx_xxx_._x__x___xx___xxxx_x_x.Insert
            );
            connection._xxx_______xxxx__xx_____.__x__xx__x_x_____x___xxx(
                deletedRecord, _xx__x___x__xxx_xx_xxx_._x__x___xx___xxxx_x_x.Insert
            );
            connection._xxx_______xxxx__xx_____.__x__xx__x_x_____x___xxx(
                fieldInstance, _xx__x___x__xxx_xx_xxx_._x__x___xx___xxxx_x_x.Delete
            );

            // Only these two SourceType values lead to follow-up calls on SourceId. Any other
            // source type goes straight to capturing the old value.
            if (fieldInstance.SourceType == _xx__x___x__xxx_xx_xxx_.____xx______x_xxxxx____._xx_xxxx_xxxx__x_x_x._x___xx_x_x_xx_xx_x_x_x_) {
                connection._xxx__xxxx___x_xx_x_x_.__x_x____x_____x_xxxxx_(new[] { fieldInstance.SourceId });
                connection._xxx_______xxxx__xx_____._x__x_x__xxxxx_xxx__x__.____x_x___x__x_xxxxx(
                    ___x_xxx_x_x_x__xx_xxx.___xx_xxxx_x__xx_x_x__._xx_xxx_xxx___x____x____(fieldInstance.SourceId)
                );
            } else if (fieldInstance.SourceType == _xx__x___x__xxx_xx_xxx_.____xx______x_xxxxx____._xx_xxxx_xxxx__x_x_x.___xxx__xx_xxx____xxx_xx) {
                connection._xxx__xxxx___x_xx_x_x_.__x__xxxxx_xxxxx_xx_x_x_(new[] { fieldInstance.SourceId });
                connection._xxx_______xxxx__xx_____._x__x_x__xxxxx_xxx__x__.___xxxx___x_xx_xxx__xx_(
                    new ___x_xxx_x_x_x__xx_xxx.___xx_x_x__xxxxx_x____xx(fieldInstance.SourceId)
                );
            }

            // TextValue is used whenever it is non-null, even if empty. Only a null TextValue
            // falls back to the ToString text of DecimalValue.
            var value = fieldInstance.TextValue;
            if (value == null)
                value = fieldInstance.DecimalValue.ToString();
            var oldValue = value;

            // SourceType is cast to a different enum type for this call. The new value is null
            // because the instance no longer exists, and both the instance Id and its
            // FieldDefinitionId are passed with their own kind constants.
            __x__xx_xxx_x___xx_xxx_x(
                connection, fieldInstance.SourceId, (_xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_)fieldInstance.SourceType,
                _xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.DeletedFieldInstance, oldValue, null,
                fieldInstance.Id, _xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_._xx_x_x_xx____xxxxxxx, fieldInstance.FieldDefinitionId,
                _xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_._xx_x_xx____x_xx____xx_
            );

            // Success carries a null payload.
            return __xxxxx_xxx_xxxx_xxxx_x_._xxx__xxx_xx_x__xx_x(null);
        }
        catch (Exception ex) { ____x_x__x_xx__________x.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(ex.Message), 1778); }

        // This is reached only after the catch has passed the exception message on with code 1778.
        // The cast gives the null argument the static type List<string> for overload resolution.
        return _xx__x__xx_xx__xxxxxx_<__xxxxx_xxx_xxxx_xxxx_x_>._____xx_xxx_xxxxx_xxx_x((List<string>)null);
    }

    /// <summary>
    /// Obtains field definition by ID
    /// </summary>
    public _xxxx_xx_x_x__xx_xx__x<_xx__x___x__xxx_xx_xxx_.__xx__x_x_xx_x_x___x_x__> __x______x_xxxx_x_x__(_xx_x___xx__xx___x__ context, Guid fieldDefinitionId) {
        // If the context flag is false, the method returns before any data connection is opened.
        if (!context._x_xx_xx__xxxxx____)
            return _xx__x__xx_xx__xxxxxx_<_xxxx_xx_x_x__xx_xx__x<_xx__x___x__xxx_xx_xxx_.__xx__x_x_xx_x_x___x_x__>>.___xx_xxx__x__xx___xx___();

        // The using block disposes the data connection after the lookup. The wrapper receives
        // whatever the lookup returns.
        using (_xx_xxx___x_xx_xx_x_x___.__x_x___x__xx_x__x_xx_x_ dataConnection = ____x_xxx_x___xxx_x_x_xx.__x_xx_x__________x_x_xx(context))
            return _xxxx_xx_x_x__xx_xx__x<_xx__x___x__xxx_xx_xxx_.__xx__x_x_xx_x_x___x_x__>._____xxx_xx__x_x_x_x__x_(dataConnection.__xxxxx_x_xx___x_xx<_xx__x___x__xxx_xx_xxx_.__xx__x_x_xx_x_x___x_x__>(fieldDefinitionId));
    }

    /// <summary>
    /// Creates a new field definition or updates an existing one
    /// </summary>
    public __xxxxx_xxx_xxxx_xxxx_x_ _____x__x__xxxxx___x__xx(__x_x__xxx_x_xxxxxxx connection, _xx__x___x__xxx_xx_xxx_.__xx__x_x_xx_x_x___x_x__ fieldDefinition) {
        if (!connection._xx_xx_x___x_xx_x___xx__._xxx____xx___xxx_x_xx__)
            return _xx__x__xx_xx__xxxxxx_<__xxxxx_xxx_xxxx_xxxx_x_>.___xx_xxx__x__xx___xx___();

        try
        {
            // The Id on the incoming object decides the branch: no stored match means create, a
            // match means update.
            var existing = connection._xxxx__x_x_x_xx___xxxx__.__xxxxx_x_xx___x_xx<_xx__x___x__xxx_xx_xxx_.__xx__x_x_xx_x_x___x_x__>(fieldDefinition.Id);

            // Both branches assign t, which C# definite assignment requires before it is passed to
            // the shared call below.
            _xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x t;

            if (existing == null)
            {
                // In the create branch both paired calls are made before the new definition is
                // stored. The Delete and Insert kinds follow the same order as in the delete
                // methods.
                connection.__x______xx__xxxxxx__(_____xx_____x_xx_x_x_xxx("y]^.f\u000C$8\u0005\u001F\u0017?éââñØÆÌØÖÖ²¤»µ", ""));
                connection._xxx_______xxxx__xx_____.____xxx__x_x_xxxxxx_xxx(
                    fieldDefinition, _xx__x___x__xxx_xx_xxx_._x__x___xx___xxxx_x_x.Delete
                );
                connection._xxx_______xxxx__xx_____.__x__xx__x_x_____x___xxx(
                    fieldDefinition, _xx__x___x__xxx_xx_xxx_._x__x___xx___xxxx_x_x.Insert
                );
                connection._xxxx__x_x_x_xx___xxxx__._x_x______xxx_xx_xx__x(
                    fieldDefinition
                );
                
                t = _xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x
                    .CreatedFieldDefinition;
            }
            else
            {
                // In the update branch the first call receives the stored state before the write.
                // The second call receives the incoming object after it has been written with the
                // flags true and false.
                connection.__x______xx__xxxxxx__(_____xx_____x_xx_x_x_xxx("ôÆËÙ\u0093\u0089¤¶°\u0086\u009E¨\u009C\u0099hoV|FN@\\H*%?", "4bh¢5ô\u0011§×\u000Fïñ"));
                connection._xxx_______xxxx__xx_____.____xxx__x_x_xxxxxx_xxx(
                    existing, _xx__x___x__xxx_xx_xxx_._x__x___xx___xxxx_x_x.Update
                );
                connection._xxxx__x_x_x_xx___xxxx__.__xxxx______xx_xx_x_xx_(
                    fieldDefinition, true, false
                );
                connection._xxx_______xxxx__xx_____.__x__xx__x_x_____x___xxx(
                    fieldDefinition, _xx__x___x__xxx_xx_xxx_._x__x___xx___xxxx_x_x.Update
                );
                t = _xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x
                    .ChangedFieldDefinition;
            }

            // existing?.Name makes the old value null on create. For example, renaming A to B
            // passes A and B, while creating B passes null and B.
            __x__xx_xxx_x___xx_xxx_x(
                connection, fieldDefinition.Id, _xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_._xx_x_xx____x_xx____xx_, t,
                existing?.Name, fieldDefinition.Name
            );

            return __xxxxx_xxx_xxxx_xxxx_x_._xxx__xxx_xx_x__xx_x(null);
        }
        catch (Exception ex) { ____x_x__x_xx__________x.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(ex.Message), 1825); }

        // This is reached only after an exception has been handed to the handler with code 1825.
        return _xx__x__xx_xx__xxxxxx_<__xxxxx_xxx_xxxx_xxxx_x_>._____xx_xxx_xxxxx_xxx_x((List<string>)null);
    }

    /// <summary>
    /// Deletes field definition
    /// </summary>
    public __xxxxx_xxx_xxxx_xxxx_x_ _x_x___xxx_x__xxx__xx(__x_x__xxx_x_xxxxxxx connection, Guid fieldDefinitionId) {
        // A false flag stops the method before the string is passed and before any lookup.
        if (!connection._xx_xx_x___x_xx_x___xx__._xxx____xx___xxx_x_xx__)
            return _xx__x__xx_xx__xxxxxx_<__xxxxx_xxx_xxxx_xxxx_x_>.___xx_xxx__x__xx___xx___();

        try
        {
            connection.__x______xx__xxxxxx__(_____xx_____x_xx_x_x_xxx("NLM_\u0019z  6.\u0004.\u0006\u0013\u0011àÏ÷ÿÉÉÇÁÕ¬¤", "z÷ÝÊ\u000Eö É8"));
            var fieldDefinition = connection._xxxx__x_x_x_xx___xxxx__.__xxxxx_x_xx___x_xx<_xx__x___x__xxx_xx_xxx_.__xx__x_x_xx_x_x___x_x__>(fieldDefinitionId);
            // An unknown definition ID yields a failure result carrying a string with the ID
            // appended, not an exception.
            if (fieldDefinition == null)
                return _xx__x__xx_xx__xxxxxx_<__xxxxx_xxx_xxxx_xxxx_x_>._____xx_xxx_xxxxx_xxx_x(new[] { _____xx_____x_xx_x_x_xxx("", "B>\u0006\\#®") + fieldDefinitionId });
            // The removal, built-record storage and four mirrored calls follow the same order as
            // the field instance deletion above.
            connection._xxxx__x_x_x_xx___xxxx__.___xx_x_xx_xxxx__xx_xx(fieldDefinition);
            var deletedRecord = _xx__x___x__xxx_xx_xxx_._xx__x_xxx_x_x_xx_xxx_x._xx______xx_x_x_____xx_(fieldDefinition);
            connection._xxxx__x_x_x_xx___xxxx__._x_x______xxx_xx_xx__x(
                deletedRecord
            );
            connection._xxx_______xxxx__xx_____.____xxx__x_x_xxxxxx_xxx(
                deletedRecord, _xx__x___x__xxx_xx_xxx_._x__x___xx___xxxx_x_x.Delete
            );
            connection._xxx_______xxxx__xx_____.____xxx__x_x_xxxxxx_xxx(
                fieldDefinition, _xx__x___x__xxx_xx_xxx_._x__x___xx___xxxx_x_x.Insert
            );
            connection._xxx_______xxxx__xx_____.__x__xx__x_x_____x___xxx(
                deletedRecord, _xx__x___x__xxx_xx_xxx_._x__x___xx___xxxx_x_x.Insert
            );
            connection._xxx_______xxxx__xx_____.__x__xx__x_x_____x___xxx(
                fieldDefinition, _xx__x___x__xxx_xx_xxx_._x__x___xx___xxxx_x_x.Delete
            );
            // The definition's name becomes the old value and null the new one. Unlike instance
            // deletion, no follow-up calls on a source are made.
            __x__xx_xxx_x___xx_xxx_x(
                connection, fieldDefinition.Id, _xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_._xx_x_xx____x_xx____xx_,
                _xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.DeletedFieldDefinition, fieldDefinition.Name, null
            );
            return __xxxxx_xxx_xxxx_xxxx_x_._xxx__xxx_xx_x__xx_x(null);
        }
        catch (Exception ex) { ____x_x__x_xx__________x.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(ex.Message), 1864); }

        // This is reached only after an exception has been handed to the handler with code 1864.
        return _xx__x__xx_xx__xxxxxx_<__xxxxx_xxx_xxxx_xxxx_x_>._____xx_xxx_xxxxx_xxx_x((List<string>)null);
    }
}
