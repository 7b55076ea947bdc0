/*
 * Looks up, soft-deletes and merges tag-like text for thoughts. GetThought loads one thought and
 * refuses public readers when its ACType is 1. ForgetThoughts checks edit rights and loads the
 * requested thoughts. For each thought not yet forgotten, it removes search index entries, stamps
 * the thought forgotten, saves it and logs the activity, wrapped in change-tracking calls;
 * listeners are notified at the end. MergeCommaSeparated appends comma-separated items that are
 * not already present, ignoring case. Exceptions are logged and turned into failure results, but
 * are rethrown while a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Entities;
using WelreLio.Core.Results;
using WelreLio.Core.Search;
using WelreLio.Core.Storage;
using WelreLio.Sys.Logging;

#nullable enable

namespace WelreLio.Core
{
    public partial class ThoughtService
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecodeText(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        private ThoughtResult GetThought(SecurityContext securityContext, DataStore dataStore, Guid thoughtId)
        {
            try
            {
                Thought? thought = dataStore.Get<Thought>(thoughtId);

                // A missing id gives a failure result carrying one error message, not a null
                // thought.
                if (thought == null)
                {
                    return
                        ResultFactory<ThoughtResult>.Failure(new[] { DecodeText("ïª¦¥°¶\u0091Ì\u009D\u0095v)vxkKH", "ÒÑÞÜÍá.<") });
                }

                // Only the pairing of a public reader with ACType 1 is forbidden; any other access
                // type, or any other ACType, returns the thought.
                return
                    securityContext.AccessType == AccessType.PublicReader && thought.ACType == 1
                        ? ResultFactory<ThoughtResult>.Forbidden()
                        : ThoughtResult.FromThought(thought);
            }
            catch (Exception exception)
            {
                ____x__x_xxxxxxxxx_xx_xx.Error(LogMessage.Format(DecodeText("ù¹í", "µ\u0083¥£SSµn:<"), exception));

                // With no debugger attached, control falls through to the failure result below,
                // which carries no error list.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
            }

            return ResultFactory<ThoughtResult>.Failure((List<string>?)null);
        }

        public OperationResult ForgetThoughts(OperationContext context, List<Guid> thoughtIds)
        {
            if (!context.Security.CanEdit)
            {
                return ResultFactory<OperationResult>.Forbidden();
            }

            // The HashSet collapses duplicate ids, so a thought listed twice is processed once.
            ThoughtsResult thoughtsResult = GetThoughts(context.Security, new HashSet<Guid>(thoughtIds), false);

            if (!thoughtsResult.IsSuccess())
            {
                return ResultFactory<OperationResult>.Failure(thoughtsResult.Errors);
            }

            // Already-forgotten thoughts are filtered out, so calling this again with the same ids
            // succeeds without changing anything.
            IEnumerable<Thought> thoughts = thoughtsResult.Thoughts.Where(thought => !thought.ForgottenDateTime.HasValue);

            // The count picks the action name: zero returns success at once, one records that
            // thought's name, and two or more use a single generic name.
            switch (thoughts.Count())
            {
                case 0:

                    return OperationResult.Success(null);

                case 1:

                    context.SetActionName(DecodeText("3\u0003\u0010\u0014¬ÏÿåùÀØçÒ®½¨¾©", ""), thoughts.ElementAt(0).Name);
                    break;

                default:

                    context.SetActionName(DecodeText("òäßÖö", "è\u0003Â½"));
                    break;
            }

            try
            {
                foreach (Thought thought in thoughts)
                {
                    // Index entries are removed for the thought's children and for the thought
                    // itself, then for each linked id.
                    context.Changes.Index.DeleteByQuery(SearchQueries.ForId(thought.Id).ToChildrenQuery());
                    context.Changes.Index.DeleteByQuery(SearchQueries.ForThought(thought).ToQuery());

                    Result<HashSet<Guid>> linkedIds = GetLinkedIds(context.Security, thought.Id, true, true, true);

                    // If the linked-id lookup fails, only a warning is logged and the thought is
                    // still forgotten.
                    if (linkedIds.IsSuccess())
                    {
                        foreach (Guid linkedId in linkedIds.Item)
                        {
                            context.Changes.Index.DeleteByQuery(SearchQueries.ForId(linkedId).ToQuery());
                        }
                    }
                    else
                    {
                        ____x__x_xxxxxxxxx_xx_xx.Warning(LogMessage.Format(DecodeText("ÄÉüùò", "Å\u001F\\ZlÓZ") + $"{thought.Id}" +

                        DecodeText("â¾¹»²Å\u0082\u009C\u008E\"|`s\u007FQI\u0013N)-o24\u0017\u001B\u001E\u0018ù÷üúìÆØÝÁ", "±³ùcÖôí")));
                    }

                    // OnChanging runs before any field is touched and OnChanged runs after the
                    // save and the activity log, so the tracker brackets the whole update.
                    context.Changes.OnChanging<Thought>(thought, ChangeKind.Update);

                    thought.ForgottenDateTime = DateTime.UtcNow;
                    thought.SyncUpdateDateTime = DateTime.UtcNow;
                    thought.SyncReceivedId = null;
                    thought.SyncSentId = null;

                    context.Store.Save<Thought>(thought, false, false);

                    LogActivity(context, thought, Activity.ActivityType.Forgot, null, null);

                    context.Changes.OnChanged<Thought>(thought, ChangeKind.Update);
                }

                // The notification uses the caller's original list, which can include duplicate
                // and already-forgotten ids.
                context.Notifier.NotifyThoughtsChanged(thoughtIds.ToArray());

                return OperationResult.Success(null);
            }
            catch (Exception exception)
            {
                ____x__x_xxxxxxxxx_xx_xx.Error(LogMessage.Format(DecodeText("\u001E\\\u000E", "hRO[\u0008\u0011-x¦t"), exception));

                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
            }

            return ResultFactory<OperationResult>.Failure((List<string>?)null);
        }

        /// <summary>
        /// If either argument is null, the other is returned unchanged. Example: existing "a, B"
        /// with additions "b,c, a" compares against ["a","b"]. "b" and "a" are skipped and only "c"
        /// is appended, after the decoded separator, to the original "a, B".
        /// </summary>
        private static string? MergeCommaSeparated(string? existing, string? additions)
        {
            if (existing is null)
            {
                return additions;
            }

            if (additions is null)
            {
                return existing;
            }

            // Lowercased, trimmed copies are used only for comparison; the returned string keeps
            // the existing text's casing and spacing.
            List<string?> lowerArray = existing.ToLower().Split(',').ToList();

            for (int lowerIndex = 0; lowerIndex < lowerArray.Count; lowerIndex++)
            {
                lowerArray[lowerIndex] = lowerArray[lowerIndex].Trim();
            }

            string[] additionItems = additions.Split(',');

            for (int additionIndex = 0; additionIndex < additionItems.Length; additionIndex++)
            {
                additionItems[additionIndex] = additionItems[additionIndex].Trim();
            }

            foreach (string item in additionItems)
            {
                if (!lowerArray.Contains(item.ToLower()))
                {
                    existing += DecodeText("ÃÖ", "\u0089ÈÏÍ \u0014") + item;

                    // Recording each appended item stops a repeat within the additions themselves
                    // from being appended twice.
                    lowerArray.Add(item.ToLower());
                }
            }

            return existing; 
        }
    }
}
