/*
 * Saves and deletes source field definitions in a record's store and returns an APIResult. Both
 * methods first check a flag on the record and return early when it is false, then look the
 * definition up by its Id. Each change goes to two calls on the same record member with opposite
 * actions: the first gets the reverse step and the second the forward one. The change is then
 * passed, with the old and new names, to one shared helper. Exceptions are caught, their message
 * is passed to a static helper, and an error result with no messages is returned.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using WelreLio.Sys;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
    public partial class __xx_x__x_xxx__x________
    {
        /// <summary>
        /// Inserts the definition when no stored one has its Id, otherwise updates the stored one.
        /// The result carries the created or changed kind.
        /// </summary>
        public APIResult SaveSourceFieldDefinition(RecordInfo recordInfo, SourceFieldDefinition fieldDefinition)
        {
            if (!recordInfo._xxx__x__x_xxx_x_xxxx__x.__xx__x___xx_xxx_xx) return APIResult._x__________x_x__xxx_x();
            try
            {
                var s = recordInfo._xxx__x_xxx_xx___xxx_x__.__xx_x_______x___xxx__xx<SourceFieldDefinition>(fieldDefinition.Id);
                t_SourceFieldDefinition t;
                // A null lookup means the Id is new. For example, a fresh Guid takes the insert
                // branch and sets t to CreatedFieldDefinition.
                if (s==null)
                {
                    recordInfo.__xxxx_x_xxx_x__x_______(_xx___xxx_xxx_x_x_xx_("\n\u0008\t\u001BUÁûõöêÀêÚß\u00AD¬\u008B³»\u008D\u0085\u009B\u008Dhga", ""));
                    // For an insert, the first call gets Delete and the second gets Insert for the
                    // same object, so the two actions mirror each other.
                    recordInfo._x_x____x__x___xxxxx_x_._x_xxxx__x_x_xxx_x__xxx(fieldDefinition, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx.Delete);
                    recordInfo._x_x____x__x___xxxxx_x_._xxx_xx__xx__x_________x(fieldDefinition, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx.Insert);
                    recordInfo._xxx__x_xxx_xx___xxx_x__.__x_x_____xx__xx_x_x__x_(fieldDefinition);
                    t = t_SourceFieldDefinition.CreatedFieldDefinition;
                }
                else
                {
                    recordInfo.__xxxx_x_xxx_x__x_______(_xx___xxx_xxx_x_x_xx_("k+(<t,\u0007\u000B\u001F\u001BýÍûüÌÃêÐÚª¤¸¬¶\u0089\u0083", "òÙvúnç\u0086&óoJ\u0014\u001D"));
                    // The stored instance s is passed before the update call runs. The new
                    // definition is passed after it.
                    recordInfo._x_x____x__x___xxxxx_x_._x_xxxx__x_x_xxx_x__xxx(s, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx.Update);
                    recordInfo._xxx__x_xxx_xx___xxx_x__._xxx___x_xx_x_x__x_x_xxx<SourceFieldDefinition>(fieldDefinition, true, false);
                    recordInfo._x_x____x__x___xxxxx_x_._xxx_xx__xx__x_________x(fieldDefinition, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx.Update);
                    t = t_SourceFieldDefinition.ChangedFieldDefinition;
                }
                // s?.Name yields null on the insert branch, so a new definition is reported with
                // no old name.
                _x___x__xx_x___xxxx_x_x_(recordInfo, fieldDefinition.Id, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x__x__xx_xxxx_x__x._x_xx_x__x___x__xx_x_x_x, t, s?.Name, fieldDefinition.Name);
                return APIResult.___x__x_x_xxxxxxxx_x____(null);
            }
            catch (Exception ex)
            {
                // Execution then leaves the catch and reaches the error return below.
                _xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(ex.Message));
            }
            // Reached only after an exception. The null list means the caller gets an error with
            // no messages.
            return APIResult.CreateError((List<string>)null);
        }
        /// <summary>
        /// Removes the stored definition and adds an object built from it by a static helper. An
        /// unknown Id returns an error before anything is removed.
        /// </summary>
        public APIResult DeleteSourceFieldDefinition(RecordInfo recordInfo, Guid fieldDefinitionId)
        {
            if (!recordInfo._xxx__x__x_xxx_x_xxxx__x.__xx__x___xx_xxx_xx) return APIResult._x__________x_x__xxx_x();
            try
            {
                recordInfo.__xxxx_x_xxx_x__x_______(_xx___xxx_xxx_x_x_xx_("", ""));
                var s = recordInfo._xxx__x_xxx_xx___xxx_x__.__xx_x_______x___xxx__xx<SourceFieldDefinition>(fieldDefinitionId);
                // The error text ends with the Id that was not found.
                if (s == null) return APIResult.CreateError(new[] { _xx___xxx_xxx_x_x_xx_("", "e\u0010]\u0019*7ç") + fieldDefinitionId.ToString() });
                recordInfo._xxx__x_xxx_xx___xxx_x__.___x_xxx_xxx___xx<SourceFieldDefinition>(s);

                // t is built from s after s is removed from the store and is then added in its
                // place.
                var t = _x_x_x__xx_____xx_xx___x._x__xx_xxxxx_x_x_x___x_(s);
                recordInfo._xxx__x_xxx_xx___xxx_x__.__x_x_____xx__xx_x_x__x_(t);
               // Each call pair gets opposite actions. The first call gets t Delete and s Insert,
               // and the second gets t Insert and s Delete.
               recordInfo._x_x____x__x___xxxxx_x_._x_xxxx__x_x_xxx_x__xxx(t, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx.Delete);
                recordInfo._x_x____x__x___xxxxx_x_._x_xxxx__x_x_xxx_x__xxx(s, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx.Insert);
                recordInfo._x_x____x__x___xxxxx_x_._xxx_xx__xx__x_________x(t, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx.Insert);
                recordInfo._x_x____x__x___xxxxx_x_._xxx_xx__xx__x_________x(s, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx.Delete);
                // The new name is null because the definition no longer exists. The old name comes
                // from the removed instance.
                _x___x__xx_x___xxxx_x_x_(
                    recordInfo,
                    s.Id,
                    WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x__x__xx_xxxx_x__x._x_xx_x__x___x__xx_x_x_x,
                    t_SourceFieldDefinition.DeletedFieldDefinition,
                    s.Name,
                    null
                );
                return APIResult.___x__x_x_xxxxxxxx_x____(null);
            }
            catch (Exception ex)
            {
                _xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(ex.Message));
            }
            // Reached only after an exception, as in SaveSourceFieldDefinition.
            return APIResult.CreateError((List<string>)null);
        }

    }
}
