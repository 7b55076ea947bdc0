/*
 * Each method checks the caller's permission, opens a BrainContext through CreateContext on the
 * _x_xx_xxx_xx__xxxxx__xxx field, hands the work to that context and wraps the outcome in a
 * response object. Because each context sits in a using block, it is disposed before the method
 * returns. GetDefinitionExecutions uses a kind-specific access check and turns exceptions into a
 * logged failure, while the other methods check IsAuthorized or CanEdit.
 * AddDefinitionExecutionString parses free text into thought names, adjusts them with markers and
 * the current thought's name, and resolves each one through ResolveThought, collecting thoughts
 * and errors separately.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.Core.Data;
using WelreLio.Core.Models;
using WelreLio.Core.Responses;
using WelreLio.Sys.Logging;
namespace WelreLio.Core
{
    public partial class BrainService
    {
        // Get Definition Executions
        public Task<DefinitionExecutionsResponse> GetDefinitionExecutions(BrainAccess access, Guid brainId, DefinitionExecution.ExecutionKind executionKind, string filter)
        {
            // The check also receives executionKind, so access can differ by kind of execution.
            // The work runs synchronously, and Task.FromResult only wraps the finished response.
            if (!HasDefinitionAccess(access, brainId, executionKind)) { return Task.FromResult(ResponseFactory<DefinitionExecutionsResponse>.Unauthorized()); }
            var executions = new List<DefinitionExecution>();
            try 
            {
                using (BrainContext context = _x_xx_xxx_xx__xxxxx__xxx.CreateContext(access))
                {
                    executions = context.GetDefinitionExecutions(brainId, filter);
                }
            } 
            catch (Exception exception) 
            { 
                // The full exception text goes to the log, but the caller's failure response
                // carries only exception.Message.
                _xx__x_x_xx__xxx_xxxx___.LogError(LogFormatter.Format(DecryptString("ÜÇÝñÃÊ¤¯»·\u0084\u0086\u009B\u0085¿|BrwD\u0008JN^!;&0\u000F\tTU", "ÓÓC°\u0018gd«") + $"{exception}"), 558); 
                return Task.FromResult(ResponseFactory<DefinitionExecutionsResponse>.Fail(new List<string> { exception.Message }));
            }
            return Task.FromResult(DefinitionExecutionsResponse.Success(executions)); 
        }

        // Commit Definition Execution
        public BrainResponse<string> CommitDefinitionExecution(BrainAccess access, Guid executionId, DateTime executionDate)
        {
            if (!access.IsAuthorized) { return ResponseFactory<BrainResponse<string>>.Unauthorized(); }
            using (BrainContext context = _x_xx_xxx_xx__xxxxx__xxx.CreateContext(access))
            {
                var result = context.CommitDefinitionExecution(executionId, executionDate);
                // Only a null result from the context counts as failure, with GeneralError. Any
                // non-null string, including an empty one, is returned as success.
                return result != null ? BrainResponse<string>.Success(result) : ResponseFactory<BrainResponse<string>>.Fail(ErrorCodes.GeneralError, DecryptString("Åýí\u0080ÁÁÀÒ§", ""));
            }
        }

        // Get Definition Execution Next Run Date
        public BrainResponse<DateTime?> GetDefinitionExecutionNextRunDate(BrainAccess access, Guid executionId)
        {
            if (!access.IsAuthorized) { return ResponseFactory<BrainResponse<DateTime?>>.Unauthorized(); }
            using (BrainContext context = _x_xx_xxx_xx__xxxxx__xxx.CreateContext(access))
            {
                // A null date is still returned as success, so the only failure this method
                // produces is the authorization check.
                return BrainResponse<DateTime?>.Success(context.GetDefinitionExecutionNextRunDate(executionId));
            }
        }

        // Get Thought
        public ThoughtResponse GetThought(BrainAccess access, Guid thoughtId)
        {
            if (!access.IsAuthorized) { return ResponseFactory<ThoughtResponse>.Unauthorized(); }
            using (BrainContext context = _x_xx_xxx_xx__xxxxx__xxx.CreateContext(access))
            {
                // Delegates to the overload that takes an existing context; this public entry
                // point owns and disposes its own.
                return GetThought(access, context, thoughtId);
            }
        }
        
        // Add Definition Execution String
        public ThoughtsResponse AddDefinitionExecutionString(BrainSession session, string definitionString, ThoughtKind thoughtKind, ThoughtCreationMode creationMode, Guid? thoughtId, Guid? parentThoughtId, bool titleCase, bool multipleEntries)
        {
            new ThoughtsResponse();
            // Blank input is rejected before the edit-permission check, so such a request gets
            // this failure rather than Unauthorized.
            if (string.IsNullOrWhiteSpace(definitionString))
            {
                return ResponseFactory<ThoughtsResponse>.Fail(ErrorCodes.GeneralError, ResponseMessages.Get(DecryptString("ñÉ°¦¢ù\u008A\u008D\u0083\u0086\u009DjGqz{wIBO(:*2", "¦r(s"), 0, false));
            }
            if (!session.Access.CanEdit) { return ResponseFactory<ThoughtsResponse>.Unauthorized(); }
            var thoughts = new List<Thought>();
            var errors = new List<string>();
            // With multipleEntries, ';' separates entries and blank pieces are skipped below. For
            // example, "Cat|pet;;Dog" yields three entries, of which two are used.
            var entries = multipleEntries ? definitionString.Split(new[] { ';' }) : new[] { definitionString };
            foreach (var entry in entries)
            {
                if (!string.IsNullOrWhiteSpace(entry))
                {
                    // '|' splits the name from the label, and pieces past the second are ignored.
                    // Because empty pieces are removed, "|pet" gives a single part, so the whole
                    // entry "|pet" becomes the name. Without multipleEntries the label is always
                    // null.
                    var parts = multipleEntries ? entry.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries) : new[] { entry };
                    string thoughtName;
                    string label;
                    if (parts.Length > 1)
                    {
                        thoughtName = parts[0].Trim();
                        label = parts[1].Trim();
                    }
                    else
                    {
                        thoughtName = entry.Trim();
                        label = null;
                    }
                    // A name that is empty after trimming is skipped without adding a thought or
                    // an error.
                    if (thoughtName.Length != 0)
                    {
                        // On a leading marker, the first character is dropped and the rest is
                        // trimmed, optionally title-cased and then given a fixed prefix, so title
                        // casing never touches that prefix.
                        if (thoughtName.StartsWith(DecryptString("Å", "w%u×§`¯\u0088³")))
                        {
                            thoughtName = DecryptString(")", "áFÔ\u0008iB\"M\u0093ÌW") + (titleCase ? ThoughtNameHelper.ToTitleCase(thoughtName.Substring(1).Trim()) : thoughtName.Substring(1).Trim());
                        }
                        else
                        {
                            thoughtName = titleCase ? ThoughtNameHelper.ToTitleCase(thoughtName) : thoughtName;
                        }
                        // Only with a non-empty thoughtId: a leading marker puts the existing
                        // thought's name and a separator before the text, otherwise a trailing
                        // marker appends them after it. Each lookup opens its own context through
                        // GetThought.
                        if (thoughtId.HasValue && thoughtId.Value != Guid.Empty)
                        {
                            if (thoughtName.StartsWith(DecryptString(",", "{.qä=é\u0003")))
                            {
                                thoughtName = GetThought(session.Access, thoughtId.Value).Thought.Name + DecryptString("ÀÓ", "") + thoughtName.Substring(1).Trim();
                            }
                            else if (thoughtName.EndsWith(DecryptString("º", "¼K\u009Eï\n`ö#á9\u0088\nÆ")))
                            {
                                var thought = GetThought(session.Access, thoughtId.Value).Thought;
                                thoughtName = thoughtName.Substring(0, thoughtName.Length - 1).Trim() + DecryptString("îé", "") + thought.Name;
                            }
                        }
                        // Normalization runs last, so it applies to the fully assembled name.
                        thoughtName = ThoughtNameHelper.Normalize(thoughtName);
                        var result = ResolveThought(session, thoughtName, label, thoughtKind, creationMode, thoughtId, parentThoughtId);
                        // Entries are resolved independently, so one failure does not stop later
                        // entries.
                        if (result.IsSuccess())
                        {
                            thoughts.Add(result.Thought);
                        }
                        else
                        {
                            errors.AddRange(result.Errors);
                        }
                    }
                }
            }
            // If any thought resolved, only the thoughts are returned and errors from other
            // entries are dropped. If every entry was blank, Fail receives an empty error list.
            if (thoughts.Count != 0)
            {
                return ThoughtsResponse.Success(thoughts);
            }
            return ResponseFactory<ThoughtsResponse>.Fail(errors);
        }
        
        // Add Definition Execution Thoughts
        public DefinitionThoughtsResponse AddDefinitionExecutionThoughts(BrainSession session, Guid definitionId, List<Guid> thoughtIds, ThoughtKind thoughtKind)
        {
            if (!session.Access.CanEdit) { return ResponseFactory<DefinitionThoughtsResponse>.Unauthorized(); }
            // Edit permission is checked here before delegating, with false passed as the final
            // argument.
            return AddThoughtsToDefinition(session, definitionId, thoughtIds, thoughtKind, false);
        }
    }
}
