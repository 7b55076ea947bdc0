/*
 * Provides session-checked reads of thoughts, field definitions and field instances, plus two
 * write paths that reload type links and save a field instance. Each read method checks that the
 * user is logged in, then borrows a pool from _dataContext.LentList inside a using block, so the
 * pool is disposed once the result is built. SaveFieldInstance either inserts the field or
 * overwrites the matching stored instance. It then refreshes the search index, sends change
 * notifications and writes a modification log entry. Exceptions are logged and turned into a
 * failed response.
 */
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json.Linq;
using Pluralize.NET;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Constants;
using WelreLio.Context;
using WelreLio.Extensions;
using WelreLio.Helper;
using WelreLio.Instance;
using WelreLio.Logging;
using WelreLio.Models.DB;
using WelreLio.Nom;
using WelreLio.Notifications;
using WelreLio.Response;
using WelreLio.Response.ModelResponse;

namespace WelreLio.Services.Logic
{
    public partial class NomService
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        public CommandResponse LoadBySearch(RequestContext context, List<Guid> ids)
        {
            // This method checks Session.IsValid, while the read methods below check IsLoggedIn.
            if (!context.Session.IsValid)
            {
                return BrainResponse<CommandResponse>.NotAuthorized();
            }

            // An empty list returns success before anything is logged, reloaded or indexed.
            if (ids.Count == 0)
            {
                return CommandResponse.Succeded(null);
            }

            context.Log("params");

            // For each id, only the first type node whose meaning is the nom instance or this
            // schema value is reloaded. Ids with no such node are skipped here but still indexed
            // below.
            foreach (var id in ids)
            {
                var typeLink = context.Repository.FindNodes(id, NodeKind.Type).FirstOrDefault(n => n.Meaning == Nom.Schema.TYPE_NOM_INSTANCE || n.Meaning == Nom.Schema.TYPE_THIS);
                if (typeLink != null)
                {
                    var response = ReloadLinks(context, new List<Guid> { typeLink.Id });
                    if (!response.IsSucceeded())
                    {
                        // The first failed reload returns at once, so later ids are not reloaded
                        // and none of the ids reach the search index.
                        return response;
                    }
                }
            }

            // Indexing runs only after every reload has succeeded.
            context.SearchIndex.AddThoughts(ids.ToArray());
            return CommandResponse.Succeded(null);
        }

        public DataResponse LoadBylId(UserSession session)
        {
            if (!session.IsLoggedIn)
            {
                return BrainResponse<DataResponse>.NotAuthorized();
            }

            using (var t = _dataContext.LentList(session))
            {
                // ToList builds the list before the using block disposes the pool, so the sorted
                // result does not depend on the pool afterwards.
                return DataResponse.Create(t.GetThoughts().OrderBy(o => o.Name).ToList());
            }
        }

        public DataResponse GetFields(UserSession session)
        {
            if (!session.IsLoggedIn)
            {
                return BrainResponse<DataResponse>.NotAuthorized();
            }

            using (var pool = _dataContext.LentList(session))
            {
                return DataResponse.Create(pool.GetFieldDefinitions());
            }
        }

        public DataResponse<FieldInstance> LoadBytId(UserSession session, Guid id)
        {
            if (!session.IsLoggedIn)
            {
                return BrainResponse<DataResponse<FieldInstance>>.NotAuthorized();
            }

            using (var pool = _dataContext.LentList(session))
            {
                return DataResponse<FieldInstance>.Succeeded(pool.Get<FieldInstance>(id));
            }
        }

        /// <summary>
        /// This overload looks the instance up by both id and nomNodeId through GetFieldInstance,
        /// rather than by id alone.
        /// </summary>
        public DataResponse<FieldInstance> LoadBytId(UserSession session, Guid id, Guid nomNodeId)
        {
            if (!session.IsLoggedIn)
            {
                return BrainResponse<DataResponse<FieldInstance>>.NotAuthorized();
            }

            using (var pool = _dataContext.LentList(session))
            {
                return DataResponse<FieldInstance>.Succeeded(pool.GetFieldInstance(id, nomNodeId));
            }
        }

        public CommandResponse SaveFieldInstance(RequestContext context, FieldInstance field)
        {
            UserSession session = context.Session;
            if (!session.IsValid)
            {
                return BrainResponse<CommandResponse>.NotAuthorized();
            }

            try
            {
                // isType becomes true only for a Thought source whose stored thought has Kind
                // Type. It later triggers the type index rebuild and the types notification.
                bool isType = false;
                FieldInstance existing;
                string oldValue;
                HistoryEntry.ActionType action;
                string newValue;

                if (field.SourceType == FieldInstance.SourceKind.Thought)
                {
                    Thought thought = context.Repository.Get<Thought>(field.SourceId);
                    if (thought != null && thought.Kind == NodeKind.Type)
                    {
                        isType = true;
                    }
                }

                existing = context.Repository.GetFieldInstance(field.SourceId, field.FieldDefinitionId);
                // A stored instance for the same source and definition pair but with a different
                // Id is rejected. This keeps at most one instance per definition on a source.
                if (existing != null && existing.Id != field.Id)
                {
                    _logger.Error(LogMessage.Format(DecodeString("\u00140\u0005\u000B\nU\u000Bêþù¸ûÃËÝÕ«½¹¸°Å", "{ú\u0083XÓÂ)ªx\u0082vÚb") + field.FieldDefinitionId + DecodeString("", "¦¦Í\u0087®") + field.SourceId), 1688);
                    return BrainResponse<CommandResponse>.Failed(new string[] { "" });
                }

                if (existing == null)
                {
                    // If no instance matches the pair, the lookup falls back to the field's own
                    // Id, so a save with an existing Id still updates rather than inserts.
                    existing = context.Repository.Get<FieldInstance>(field.Id);
                }

                oldValue = null;
                if (existing == null)
                {
                    context.Log(DecodeString("ÊÈÉÛ\u0095\u0081»µ¶ª\u0080ª\u009A\u009FnmYymQM]Y$", ""));
                    context.Changes.Track(field, ChangeType.Delete);
                    context.Changes.Commit(field, ChangeType.Insert);
                    context.Repository.Insert(field);
                    action = HistoryEntry.ActionType.CreatedFieldInstance;
                }
                else
                {
                    // The old value is the text value, or the decimal's string form when the text
                    // is null. For example, TextValue null and DecimalValue 2.5 gives "2.5" under
                    // the current culture.
                    string previous = existing.TextValue;
                    if (previous == null)
                    {
                        previous = existing.DecimalValue.ToString();
                    }
                    oldValue = previous;
                    context.Log(DecodeString("Ôæëù³éÄÖÐ¦¾\u0088¼¹\u008F\u008E¸\u0096sso{\u007FF", "&Äí¨v\u0002:$"));
                    // Track is called before the values are overwritten, and Commit after the
                    // repository update.
                    context.Changes.Track(existing, ChangeType.Update);
                    // Only TextValue and DecimalValue are copied from the incoming field; every
                    // other property of the stored instance is kept.
                    existing.TextValue = field.TextValue;
                    existing.DecimalValue = field.DecimalValue;
                    context.Repository.Update(existing, true, true, false);
                    context.Changes.Commit(existing, ChangeType.Update);
                    action = HistoryEntry.ActionType.ChangedFieldInstance;
                }

                // Thought sources refresh the thought index and notify listeners, and type
                // thoughts also rebuild the type index. Link sources refresh the link index. Any
                // other source kind gets no index update or notification.
                if (field.SourceType == FieldInstance.SourceKind.Thought)
                {
                    context.SearchIndex.AddThoughts(new Guid[] { field.SourceId });
                    context.Changes.Notifier.ThoughtChanged(ThoughtNotification.Create(field.SourceId));
                    if (isType)
                    {
                        context.SearchIndex.RebuildTypes();
                        context.Changes.Notifier.TypesChanged();
                    }
                }
                else if (field.SourceType == FieldInstance.SourceKind.Link)
                {
                    context.SearchIndex.AddLinks(new Guid[] { field.SourceId });
                    context.Changes.Notifier.LinkChanged(new LinkNotification(field.SourceId));
                }

                // The new value is derived the same way as the old one, so both log values use the
                // same text-or-decimal rule.
                string current = field.TextValue;
                if (current == null)
                {
                    current = field.DecimalValue.ToString();
                }
                newValue = current;

                // The cast converts SourceType to ObjectType by its underlying numeric value.
                // oldValue stays null for inserts.
                AddModificationLog(context, field.SourceId, (ObjectType)field.SourceType, action, oldValue, newValue, field.Id, ObjectType.FieldInstance, field.FieldDefinitionId, ObjectType.FieldDefinition);
                return CommandResponse.Succeded(null);
            }
            catch (Exception e)
            {
                // Any exception is logged with its message only and falls through to a failure
                // with a null message list. Steps already completed before the exception are not
                // undone here.
                _logger.Error(LogMessage.Format(e.Message), 1734);
            }

            return BrainResponse<CommandResponse>.Failed((List<string>)null);
        }
    }
}
