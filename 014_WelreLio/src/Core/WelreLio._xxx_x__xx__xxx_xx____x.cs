/*
 * Saves and deletes field definitions for a session, and both operations require the
 * CanEditFieldDefinitions right. Each method reads and writes through session.Database and records
 * audit entries through session.Audit. Each then calls RecordGroupFieldChange with the field's id,
 * a change kind and its old and new names. An exception inside either try block is logged and
 * turned into a generic error response, so callers learn of failure only through the returned
 * response, never through a thrown exception.
 */
using System;

namespace WelreLio.Core
{
    public partial class PgSQLManager
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Acts as an upsert: whether a stored row with the same Id exists decides between insert
        /// and update.
        /// </summary>
        public WelreLio.Core.Responses.EmptyResponse SaveFieldDefinition(AppSession session, WelreLio.Core.Models.FieldDefinition fieldDefinition)
        {
            // The rights check runs before any database access, so a denied session gets
            // AccessDenied and nothing is read or written.
            if(! session.Rights.CanEditFieldDefinitions)
            {
                return WelreLio.Core.Responses.ApiResponse<WelreLio.Core.Responses.EmptyResponse>.AccessDenied();
            }
            try
            {
                // A null result means no row has this Id, and the incoming definition is treated
                // as new.
                var existing = session.Database.Get<WelreLio.Core.Models.FieldDefinition>(fieldDefinition.Id);
                // Set in both branches below, so RecordGroupFieldChange always learns whether the
                // definition was created or changed.
                WelreLio.Core.Models.GroupFieldChange.GroupKind groupKind;
                if(existing == null)
                {
                    session.LogDebug(DecryptString("", "¹|í«ÒJ\u0008¿\u001BåÂ;¯"), System.Array.Empty<string>());
                    session.Audit.TrackBefore<WelreLio.Core.Models.FieldDefinition>(fieldDefinition, WelreLio.Core.Models.AuditEventType.Delete);
                    session.Audit.TrackAfter<WelreLio.Core.Models.FieldDefinition>(fieldDefinition, WelreLio.Core.Models.AuditEventType.Insert);
                    session.Database.Insert<WelreLio.Core.Models.FieldDefinition>(fieldDefinition);
                    groupKind = 
                        WelreLio.Core.Models.GroupFieldChange.GroupKind.CreatedFieldDefinition;
                }
                else
                {
                    session.LogDebug(DecryptString("\u001F?<0H \u001B\u001FëïéÑ÷ÀÀ×þ¤®¦¸´\u0090\u0082\u009D\u0097", ""), System.Array.Empty<string>());
                    // The before-snapshot is taken from the stored row rather than the incoming
                    // object, so the audit pairs the old state with the new state recorded after
                    // the update.
                    session.Audit.TrackBefore<WelreLio.Core.Models.FieldDefinition>(existing, WelreLio.Core.Models.AuditEventType.Update);
                    session.Database.Update<WelreLio.Core.Models.FieldDefinition>(fieldDefinition, true, false);
                    session.Audit.TrackAfter<WelreLio.Core.Models.FieldDefinition>(fieldDefinition, WelreLio.Core.Models.AuditEventType.Update);
                    groupKind = 
                        WelreLio.Core.Models.GroupFieldChange.GroupKind.ChangedFieldDefinition;
                }
                // existing?.Name is null for a new definition, so no old name is recorded; on a
                // rename from "Cost" to "Price", the old name is "Cost" and the new name is
                // "Price".
                RecordGroupFieldChange(
                    session,
                    fieldDefinition.Id,
                    WelreLio.Core.Models.ChangeTarget.FieldDefinition,
                    groupKind,
                    existing?.Name,
                    fieldDefinition.Name);
                return WelreLio.Core.Responses.EmptyResponse.Success(null);
            }
            catch(Exception ex)
            {
                // Only the exception message is logged; control then falls through to the generic
                // error return below.
                _xxxxx_xx___xxxx__xx.Error(WelreLio.Sys.Logging.LogText.Format(ex.Message, System.Array.Empty<object>()), 1825);
            }
            // Reached only after an exception has been caught, and it passes no message list.
            return WelreLio.Core.Responses.ApiResponse<WelreLio.Core.Responses.EmptyResponse>.Error((System.Collections.Generic.List<string>)null);
        }
        public WelreLio.Core.Responses.EmptyResponse DeleteFieldDefinition(AppSession session, Guid fieldDefinitionId)
        {
            if(! session.Rights.CanEditFieldDefinitions)
            {
                return WelreLio.Core.Responses.ApiResponse<WelreLio.Core.Responses.EmptyResponse>.AccessDenied();
            }
            try
            {
                session.LogDebug(DecryptString(
                    "óÃÐÔì\u008Dµ»»\u0091\u0089µ\u0093getS{CE]S5! 8",
                    "ãa\u0005\\à\u001B\u007F~\u000C>"
                ), System.Array.Empty<string>());
                var fieldDefinition = session.Database.Get<WelreLio.Core.Models.FieldDefinition>(fieldDefinitionId);
                // An unknown id produces an error whose message ends with that id, and nothing is
                // deleted or audited.
                if(fieldDefinition == null)
                {
                    return WelreLio.Core.Responses.ApiResponse<WelreLio.Core.Responses.EmptyResponse>.Error(new string[] { DecryptString("½jo}|?bHRR, $>1\u000BL\u001D\u0015õ¨éùèÊÏ\u0092\u0083à", "") + fieldDefinitionId.ToString() });
                }
                session.Database.Delete<WelreLio.Core.Models.FieldDefinition>(fieldDefinition);
                // The tombstone is built from the object already loaded in memory, which is why it
                // can still be created after its row has been deleted.
                WelreLio.Core.Models.FieldDefinitionTombstone tombstone = WelreLio.Core.Models.FieldDefinitionTombstone.From(fieldDefinition);
                session.Database.Insert<WelreLio.Core.Models.FieldDefinitionTombstone>(tombstone);
                session.Audit.TrackBefore<WelreLio.Core.Models.FieldDefinitionTombstone>(tombstone, WelreLio.Core.Models.AuditEventType.Delete);
                session.Audit.TrackBefore<WelreLio.Core.Models.FieldDefinition>(fieldDefinition, WelreLio.Core.Models.AuditEventType.Insert);
                session.Audit.TrackAfter<WelreLio.Core.Models.FieldDefinitionTombstone>(tombstone, WelreLio.Core.Models.AuditEventType.Insert);
                session.Audit.TrackAfter<WelreLio.Core.Models.FieldDefinition>(fieldDefinition, WelreLio.Core.Models.AuditEventType.Delete);
                // The new name is null because the definition no longer exists; the old name is
                // its last stored name.
                RecordGroupFieldChange(
                    session, 
                    fieldDefinition.Id, 
                    WelreLio.Core.Models.ChangeTarget.FieldDefinition, 
                    WelreLio.Core.Models.GroupFieldChange.GroupKind.DeletedFieldDefinition, 
                    fieldDefinition.Name, 
                    (string)null);
                return WelreLio.Core.Responses.EmptyResponse.Success(null);
            }
            catch(Exception ex)
            {
                _xxxxx_xx___xxxx__xx.Error(WelreLio.Sys.Logging.LogText.Format(ex.Message, System.Array.Empty<object>()), 1864);
            }
            // As in SaveFieldDefinition, this is reached only after a caught exception.
            return WelreLio.Core.Responses.ApiResponse<WelreLio.Core.Responses.EmptyResponse>.Error((System.Collections.Generic.List<string>)null);
        }
    }
}
