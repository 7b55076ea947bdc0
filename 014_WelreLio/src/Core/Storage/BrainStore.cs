/*
 * Runs read-only queries over the store's entities. Each method pulls rows through Query<T>,
 * filters them with LINQ, and returns ids, id/text pairs or entity lists. The text searches over
 * thought names and labels, link names and attachment locations all go through FindMatches, which
 * builds one Regex per call and tests the selected text of each item. The orphan and untyped
 * queries first build a set of candidate thought ids, then subtract the ids reached through
 * qualifying links.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace WelreLio.Core.Storage
{
    public sealed partial class BrainStore : System.IDisposable
    {
        public System.Collections.Generic.List<WelreLio.Core.Model.ExternalReference> GetByExternalIds(System.Collections.Generic.IEnumerable<string> externalIds)
        {
            // Duplicate ids collapse in the set, and an empty input yields an empty list; the
            // HashSet makes each Contains check constant-time instead of rescanning the input per
            // reference.
            var externalIdSet = externalIds.ToHashSet();

            return Query<WelreLio.Core.Model.ExternalReference>().Where(reference => externalIdSet.Contains(reference.ExternalId)).ToList();
        }

        /// <summary>
        /// Returns pairs of entity id and the text that matched; Tuple compares by value, so an
        /// identical id and text pair is stored once. Items whose selected text is null are
        /// skipped.
        /// </summary>
        private System.Collections.Generic.HashSet<System.Tuple<System.Guid, string>> FindMatches<T>(System.Collections.Generic.IEnumerable<T> items, string searchText, bool ignoreCase, bool isRegex, System.Func<T, string> textSelector)
            where T : WelreLio.Core.Model.EntityBase
        {
            System.Collections.Generic.HashSet<System.Tuple<System.Guid, string>> result = new System.Collections.Generic.HashSet<System.Tuple<System.Guid, string>>();

            // Without isRegex the text is escaped, so the search is literal: "a.b" then matches
            // only "a.b", not "axb". An invalid pattern throws from the Regex constructor before
            // any item is read.
            string pattern = isRegex ? searchText : Regex.Escape(searchText);

            RegexOptions options = ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None;

            var regex = new Regex(pattern, options);

            foreach (T item in items)
            {
                string text = textSelector(item);

                // IsMatch looks for the pattern anywhere in the text, so this is a substring
                // search, not a whole-string match.
                if (text != null && regex.IsMatch(text))
                {
                    result.Add(new System.Tuple<System.Guid, string>(item.Id, text));
                }
            }

            return result;
        }

        public System.Collections.Generic.HashSet<System.Tuple<System.Guid, string>> FindThoughtsByName(string searchText, bool ignoreCase, bool isRegex)
        {
            return FindMatches<WelreLio.Core.Model.Thought>(Query<WelreLio.Core.Model.Thought>(), searchText, ignoreCase, isRegex, thought => thought.Name);
        }

        public System.Collections.Generic.HashSet<System.Tuple<System.Guid, string>> FindThoughtsByLabel(string searchText, bool ignoreCase, bool isRegex)
        {
            return FindMatches<WelreLio.Core.Model.Thought>(Query<WelreLio.Core.Model.Thought>(), searchText, ignoreCase, isRegex, thought => thought.Label);
        }

        public System.Collections.Generic.HashSet<System.Tuple<System.Guid, string>> FindLinksByName(string searchText, bool ignoreCase, bool isRegex)
        {
            return FindMatches<WelreLio.Core.Model.Link>(Query<WelreLio.Core.Model.Link>(), searchText, ignoreCase, isRegex, link => link.Name);
        }

        public System.Collections.Generic.HashSet<System.Tuple<System.Guid, string>> FindAttachmentsByLocation(string searchText, bool ignoreCase, bool isRegex, WelreLio.Core.Model.AttachmentType attachmentType)
        {
            var query = Query<WelreLio.Core.Model.Attachment>();
            // Asking for ExternalFile also returns ExternalDirectory attachments; any other type
            // matches only attachments of exactly that type.
            if (attachmentType == WelreLio.Core.Model.AttachmentType.ExternalFile)
            {
                query = query.Where(attachment => attachment.Type == WelreLio.Core.Model.AttachmentType.ExternalFile || attachment.Type == WelreLio.Core.Model.AttachmentType.ExternalDirectory);
            }
            else
            {
                query = query.Where(attachment => attachment.Type == attachmentType);
            }
            return FindMatches<WelreLio.Core.Model.Attachment>(query, searchText, ignoreCase, isRegex, attachment => attachment.Location);
        }

        public System.Collections.Generic.HashSet<System.Guid> GetOrphanThoughtIds()
        {
            // Gathers the B side of every Child link whose A side is a not-forgotten thought,
            // skipping InstanceOf and HasTag meanings; these are the thoughts that have a live
            // parent.
            System.Collections.Generic.HashSet<System.Guid> hashSet = new System.Collections.Generic.HashSet<System.Guid>(Query<WelreLio.Core.Model.Link>().Where(link => link.Relation == WelreLio.Core.Model.LinkRelation.Child && link.Meaning != WelreLio.Core.Model.LinkMeaning.InstanceOf && link.Meaning != WelreLio.Core.Model.LinkMeaning.HasTag).Join(Query<WelreLio.Core.Model.Thought>().Where(thought => thought.ForgottenDateTime == null), link => link.ThoughtIdA, thought => thought.Id, (link, thought) => link.ThoughtIdB));
            // Candidates are the not-forgotten thoughts of Normal kind. A thought whose only
            // parent is forgotten is not in the first set, so it still counts as an orphan.
            System.Collections.Generic.HashSet<System.Guid> hashSet2 = new System.Collections.Generic.HashSet<System.Guid>(Query<WelreLio.Core.Model.Thought>().Where(thought => thought.ForgottenDateTime == null).Where(thought => thought.Kind == WelreLio.Core.Model.ThoughtKind.Normal).Select(thought => thought.Id));
            hashSet2.ExceptWith(hashSet);
            return hashSet2;
        }

        public System.Collections.Generic.HashSet<System.Guid> GetUntypedThoughtIds(System.DateTime from, System.DateTime to, WelreLio.Core.Model.ThoughtDateFilter dateFilter)
        {
            // A thought at either end of a SubTypeOf or SubTagOf type link counts as typed. The
            // list is materialized because it is enumerated twice below.
            var typeLinks = Query<WelreLio.Core.Model.Link>().Where(link => link.Kind == WelreLio.Core.Model.LinkKind.Type && (link.Meaning == WelreLio.Core.Model.LinkMeaning.SubTypeOf || link.Meaning == WelreLio.Core.Model.LinkMeaning.SubTagOf)).ToList();

            var linkedThoughtIds = new System.Collections.Generic.HashSet<System.Guid>(
                typeLinks.Select(link => link.ThoughtIdA));
            linkedThoughtIds.UnionWith(
                typeLinks.Select(link => link.ThoughtIdB));

            var activeThoughts = Query<WelreLio.Core.Model.Thought>().Where(thought => thought.ForgottenDateTime == null);

            System.Collections.Generic.HashSet<System.Guid> result;
            // Both bounds at MinValue are treated like no date filter. Only this branch restricts
            // to Normal thoughts; the date branches keep active thoughts of every kind.
            if (dateFilter == WelreLio.Core.Model.ThoughtDateFilter.None || (from == System.DateTime.MinValue && to == System.DateTime.MinValue))
            {
                result = new System.Collections.Generic.HashSet<System.Guid>(
                    activeThoughts.Where(thought => thought.Kind == WelreLio.Core.Model.ThoughtKind.Normal).Select(thought => thought.Id));
            }
            else if (dateFilter == WelreLio.Core.Model.ThoughtDateFilter.Modified)
            {
                // Both bounds are inclusive, so a thought modified exactly at from or at to is
                // kept.
                result = new System.Collections.Generic.HashSet<System.Guid>(
                    activeThoughts.Where(thought => thought.ModificationDateTime >= from && thought.ModificationDateTime <= to).Select(thought => thought.Id));
            }
            else if (dateFilter == WelreLio.Core.Model.ThoughtDateFilter.Created)
            {
                result = new System.Collections.Generic.HashSet<System.Guid>(
                    activeThoughts.Where(thought => thought.CreationDateTime >= from && thought.CreationDateTime <= to).Select(thought => thought.Id));
            }
            else if (dateFilter == WelreLio.Core.Model.ThoughtDateFilter.Visited)
            {
                // Visited dates come from GetVisitedThoughtIds, limited to thoughts that are not
                // forgotten.
                result = GetVisitedThoughtIds(
                    from, to, WelreLio.Core.Model.ForgottenFilter.OnlyNotForgotten);
            }
            else
            {
                // Any other filter value throws, and the value's name is appended to the message.
                throw new System.Exception(GetString("", "") + dateFilter.ToString());
            }

            // The subtraction runs after date filtering, so the result holds thoughts in range
            // that have no type link at either end.
            result.ExceptWith(
                linkedThoughtIds);
            return result;
        }

        /// <summary>
        /// Returns only thoughts that are not forgotten and have Tag kind; GetTypes below does the
        /// same for Type kind.
        /// </summary>
        public System.Collections.Generic.List<WelreLio.Core.Model.Thought> GetTags()
        {
            return Query<WelreLio.Core.Model.Thought>().Where(thought => thought.ForgottenDateTime == null && thought.Kind == WelreLio.Core.Model.ThoughtKind.Tag).ToList();
        }

        public System.Collections.Generic.List<WelreLio.Core.Model.Thought> GetTypes()
        {
            return Query<WelreLio.Core.Model.Thought>().Where(thought => thought.ForgottenDateTime == null && thought.Kind == WelreLio.Core.Model.ThoughtKind.Type).ToList();
        }
    }
}
