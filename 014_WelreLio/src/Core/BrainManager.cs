/*
 * BrainManager exposes operations on a brain's thoughts, ideas and graph. Each public method first
 * checks access on the connection or user context and returns an AccessDenied result before any
 * data is touched. Data work goes through an IBrainDataProcedures object from GetProcedures, held
 * in a using block so it is disposed once the call returns. Outcomes are wrapped in result types
 * through ResultFactory or the FromX helpers. CreateThoughts splits its input into entries, builds
 * a name for each, and creates the entries one at a time through CreateThought.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.Core.Data;
using WelreLio.Core.Models;
using WelreLio.Core.Results;
using WelreLio.Sys.Logging;

namespace WelreLio.Core
{
    public partial class BrainManager
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecodeText(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        #region Ideas (Responses)

        /// <summary>
        /// Async only in its signature: the work runs synchronously and an already-completed task
        /// is returned on every path.
        /// </summary>
        public Task<IdeaResponsesResult> GetIdeaResponsesAsync(
            BrainConnection brain, Guid thoughtId,
            IdeaResponse.AccessKind accessKind,
            string prompt)
        {

            // Access depends on the specific thought and the requested access kind, not just on
            // the connection's read flag.
            if (!HasIdeaAccess(brain, thoughtId,
                                accessKind))
            {
                return Task.FromResult<IdeaResponsesResult>(ResultFactory<IdeaResponsesResult>.AccessDenied());
            }

            List<IdeaResponse> responses =
                                    new List<IdeaResponse>();

            try
            {
                // Of the public methods here, only this one catches exceptions; the others let
                // failures from the procedures propagate to the caller.
                using (IBrainDataProcedures procedures = __x_xx__x_x_xx____x__xxx.GetProcedures(brain))
                {
                    responses = procedures.GetIdeaResponses(thoughtId,
                                                    prompt);
                }
            }
            catch (Exception ex)
            {
                // The full exception text goes to the log, while the caller only gets ex.Message
                // in the failure result.
                _xx____xx________xxxx__.Error(LogMessage.Format(DecodeText("><\u0010tU2³ÕÿBÈí'èª=S¬ò±Ô8³¨|Ç1¸Ü»",
                    "ú\u0002Ûã\u000CAR") + ex.ToString()), 547);

                return Task.FromResult<IdeaResponsesResult>(ResultFactory<IdeaResponsesResult>.Failure(new List<string>() { ex.Message }));
            }

            return Task.FromResult<IdeaResponsesResult>(IdeaResponsesResult.FromResponses(responses));
        }

        #endregion

        #region Thoughts / Concepts

        public ValueResult<string> GetThoughtContentAt(
    BrainConnection brain, Guid thoughtId, DateTime date)
        {

            if (!brain.HasReadAccess)
            {
                return ResultFactory<ValueResult<string>>.AccessDenied();
            }

            using (IBrainDataProcedures procedures = __x_xx__x_x_xx____x__xxx.GetProcedures(brain))
            {
                string content = procedures.GetThoughtContentAt(thoughtId, date);

                // A null from the procedures means no content exists for that thought at that date
                // and becomes an InvalidRequest failure; an empty string still counts as found.
                if (content != null)
                {
                    return ValueResult<string>.FromValue(content);
                }
                else
                {
                    return ResultFactory<ValueResult<string>>.Failure(ErrorCodes.InvalidRequest, DecodeText("s\u007FNç\\\u0087ÞZïì´A",
                        "î\u0093?\u0018æÒÀ"));
                }
            }
        }

        public ValueResult<DateTime?> GetThoughtModificationDate(
    BrainConnection brain, Guid thoughtId)
        {

            if (!brain.HasReadAccess)
            {
                return ResultFactory<ValueResult<DateTime?>>.AccessDenied();
            }

            using (IBrainDataProcedures procedures = __x_xx__x_x_xx____x__xxx.GetProcedures(brain))
            {
                // A null date is passed back as a successful value, unlike the null content case
                // in GetThoughtContentAt.
                return ValueResult<DateTime?>.FromValue(procedures.GetThoughtModificationDate(thoughtId));
            }
        }

        public ThoughtResult GetThought(
            BrainConnection brain, Guid thoughtId)
        {

            if (!brain.HasReadAccess)
            {
                return ResultFactory<ThoughtResult>.AccessDenied();
            }

            using (IBrainDataProcedures procedures = __x_xx__x_x_xx____x__xxx.GetProcedures(brain))
            {
                // The open procedures object is handed on, so GetThoughtInternal works through the
                // same instance before it is disposed.
                return GetThoughtInternal(brain, procedures, thoughtId);
            }
            
        }

        public ThoughtsResult CreateThoughts(BrainUserContext context, string text,
            ThoughtKind kind, ThoughtAccess access,
            Guid? parentId, Guid? relatedId, bool capitalize, bool allowMultiple)
        {

            new ThoughtsResult();

            if (string.IsNullOrWhiteSpace(text))
            {
                return ResultFactory<ThoughtsResult>.Failure(ErrorCodes.InvalidRequest, MessageText.Localize(DecodeText("wK2(<{\u0008\u000B\u0005\u0004\u001F\u0017ÈìùþðÌÁÂ×·©·",
                                    "\u0081@H(\tØÑ[K"), 0, false));
            }

            /* Check permissions */
            if (!context.Brain.HasWriteAccess)
            {
                return ResultFactory<ThoughtsResult>.AccessDenied();
            }

            List<Thought> createdThoughts =
                        new List<Thought>();

            List<string> errors = new List<string>();
            string[] entries = new string[] { };

            // With allowMultiple, ';' separates entries, so "a;;b" gives three entries and the
            // empty middle one is skipped below.
            if (allowMultiple) { entries = text.Split(';'); } else { entries = new string[] { text }; }

            foreach (string id in entries)
            {
                if(string.IsNullOrWhiteSpace(id)) { continue; }

                string[] parts = new string[] { };

                // Parts after the second are ignored: "Name|Label|x" gives name "Name" and label
                // "Label". When only one part remains, the name comes from the whole entry.
                if (allowMultiple) { parts = id.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries); } else { parts = new string[] { id }; }

                string name, label;
                if (parts.Length > 1)
                {
                    name = parts[0].Trim();
                    label = parts[1].Trim();
                }
                else
                {
                    name = id.Trim();
                    label = null;
                }

                // Whitespace-only parts are not removed by the split, so " |x" yields a name that
                // trims to empty, and that entry is skipped.
                if (name.Length == 0) { continue; }


                //  Take a reference ID
                if (name.StartsWith(DecodeText("o", "\u0007z#\u009Eãµ")))
                {
                    // The one-character marker is dropped and a different prefix is put in front,
                    // so capitalization applies only to the text after the marker.
                    name = DecodeText("~", "DõFÑ¾ëêó^\u0008$vÖ\u0018") + (capitalize ? TextHelper.Capitalize(name.Substring(1).Trim()) : name.Substring(1).Trim());
                }
                else
                {
                    name = (capitalize ? TextHelper.Capitalize(name) : name);
                }

                // Guid.Empty is treated the same as having no parent, so no parent-name joining
                // happens.
                if (parentId.HasValue && parentId.Value != Guid.Empty)
                {
                        //  Check for begining and end of strings, if present, replace with previous / last concepts
                        if (name.StartsWith(DecodeText("\u008C", "/ÅûJÕë")))
                        {
                            // This test comes first, so a name carrying both markers is only
                            // joined at the front. Each branch calls GetThought, which opens its
                            // own procedures and checks read access again.
                            name = GetThought(context.Brain, parentId.Value).Thought.Name + DecodeText("øû", "ð\u0080\u009EÄ!-M\u000B*") +
                                name.Substring(1).Trim();
                        }
                        else if (name.EndsWith(DecodeText("\u0002", "\u0019d\u008C$%È")))
                        {

                            Thought parentThought = GetThought(context.Brain, parentId.Value).Thought;

                            name = name.Substring(0, name.Length - 1).Trim() + DecodeText("¹¼", ")±µ\u0005à´º") +
                                parentThought.Name;
                        }

                }

                // Cleaning runs after all prefixing and joining, so it applies to the final
                // combined name.
                name = TextHelper.CleanName(name);

                // Every entry shares the same kind, access, parent and related id.
                ThoughtResult result = CreateThought(context, name,

                                            label, kind, access,
                                            parentId, relatedId);

                if (result.IsSuccess())
                {
                    createdThoughts.Add(result.Thought);
                }
                else
                {
                    errors.AddRange(result.Errors);
                }
            }

            // Partial success returns only the created thoughts, and the errors from failed
            // entries are dropped. If every entry was skipped, as with ";;", the failure has an
            // empty error list.
            if (createdThoughts.Count > 0)
            {
                return ThoughtsResult.FromThoughts(createdThoughts);
            }

            return ResultFactory<ThoughtsResult>.Failure(errors);
        }

        public GraphResult GetGraph(
            BrainUserContext context, Guid thoughtId,
            List<Guid> thoughtIds,
            ThoughtKind kind)
        {

            // Building a graph requires write access, not just read access.
            if (!context.Brain.HasWriteAccess)
            {
                return ResultFactory<GraphResult>.AccessDenied();
            }

            return BuildGraph(context, thoughtId, thoughtIds, kind, false);
        }

        #endregion
    }
}
