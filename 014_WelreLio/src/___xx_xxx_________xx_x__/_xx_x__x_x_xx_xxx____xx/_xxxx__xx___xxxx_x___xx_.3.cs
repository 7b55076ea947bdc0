/*
 * Answers read-only queries over stored thoughts, links, attachments, notes and external items,
 * each drawn from _xx______x___xxx____xxx<T>() and filtered with LINQ. The text searches on names,
 * labels and attachment locations all go through FindMatches, which builds one regex and returns
 * the id and matched text of each hit. The two graph queries first collect ids from qualifying
 * links, then subtract them from a set of candidate thought ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;

namespace WelreLio.___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx
{
	public sealed partial class _xxxx__xx___xxxx_x___xx_ : IDisposable
	{
		public List<WelreLioExternalItem> GetByExternalIds(IEnumerable<string> externalIds)
		{
			// Distinct drops repeated ids, and ToArray enumerates the caller's sequence once, so
			// the filter below does not enumerate it again.
			string[] distinctIds = externalIds.Distinct().ToArray();
			return this._xx______x___xxx____xxx<WelreLioExternalItem>().Where((WelreLioExternalItem item) => distinctIds.Contains(item.ExternalId)).ToList();
		}
		private HashSet<Tuple<Guid, string>> FindMatches<T>(IEnumerable<T> items, string pattern, bool ignoreCase, bool useRegex, Func<T, string> selector) where T : WelreLioResult
		{
			HashSet<Tuple<Guid, string>> matches = new HashSet<Tuple<Guid, string>>();
			// With useRegex false the pattern is escaped, so "a.b" matches only that literal text
			// and not "axb". With useRegex true, an invalid pattern makes the Regex constructor
			// throw before any item is read.
			string regexPattern = (!useRegex) ? Regex.Escape(pattern) : pattern;
			RegexOptions options = (ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
			Regex regex = new Regex(regexPattern, options);
			foreach (T item in items)
			{
				string value = selector(item);
				// Items whose selected text is null are skipped. Tuple pairs compare by value, so
				// a repeated id and text pair is stored only once.
				if (value != null && regex.IsMatch(value))
				{
					matches.Add(new Tuple<Guid, string>(item.Id, value));
				}
			}
			return matches;
		}
		public HashSet<Tuple<Guid, string>> FindThoughtsByName(string pattern, bool ignoreCase, bool useRegex)
		{
			return this.FindMatches(this._xx______x___xxx____xxx<WelreLioThought>(), pattern, ignoreCase, useRegex, (WelreLioThought thought) => thought.Name);
		}
		public HashSet<Tuple<Guid, string>> FindThoughtsByLabel(string pattern, bool ignoreCase, bool useRegex)
		{
			return this.FindMatches(this._xx______x___xxx____xxx<WelreLioThought>(), pattern, ignoreCase, useRegex, (WelreLioThought thought) => thought.Label);
		}
		public HashSet<Tuple<Guid, string>> FindLinksByName(string pattern, bool ignoreCase, bool useRegex)
		{
			return this.FindMatches(this._xx______x___xxx____xxx<WelreLioLink>(), pattern, ignoreCase, useRegex, (WelreLioLink link) => link.Name);
		}
		public HashSet<Tuple<Guid, string>> FindAttachmentsByLocation(string pattern, bool ignoreCase, bool useRegex, WelreLioAttachmentType attachmentType)
		{
			IQueryable<WelreLioAttachment> attachments = this._xx______x___xxx____xxx<WelreLioAttachment>();
			// Asking for ExternalFile also includes InternalFile, so both file kinds are searched.
			// Any other type must match exactly.
			if (attachmentType == WelreLioAttachmentType.ExternalFile)
			{
				attachments = from attachment in attachments
				where attachment.Type == WelreLioAttachmentType.ExternalFile || attachment.Type == WelreLioAttachmentType.InternalFile
				select attachment;
			}
			else
			{
				attachments = from attachment in attachments
				where attachment.Type == attachmentType
				select attachment;
			}
			return this.FindMatches(attachments, pattern, ignoreCase, useRegex, (WelreLioAttachment attachment) => attachment.Location);
		}
		public HashSet<Guid> GetParentlessThoughtIds()
		{
			// A thought counts as a child if it is the B end of a Child link whose meaning is not
			// InstanceOf or TagOf and whose A end is not forgotten. A thought whose only parent is
			// forgotten therefore stays parentless.
			HashSet<Guid> childIds = new HashSet<Guid>(from link in this._xx______x___xxx____xxx<WelreLioLink>()
			where link.Relation == WelreLioLinkRelation.Child && link.Meaning != WelreLioLinkMeaning.InstanceOf && link.Meaning != WelreLioLinkMeaning.TagOf
			join thought in this._xx______x___xxx____xxx<WelreLioThought>()
			on link.ThoughtIdA equals thought.Id
			where thought.ForgottenDateTime == null
			select link.ThoughtIdB);
			// Only non-forgotten Normal-kind thoughts are candidates, so tags and types never
			// appear in the result.
			System.Collections.Generic.HashSet<Guid> thoughtIds = new HashSet<Guid>(from thought in (from thought in this._xx______x___xxx____xxx<WelreLioThought>()
			where thought.ForgottenDateTime == null
			select thought).Where((WelreLioThought thought) => thought.Kind == WelreLioThoughtKind.Normal)
			select thought.Id);
			thoughtIds.ExceptWith(childIds);
			return thoughtIds;
		}
		public HashSet<Guid> GetUnconnectedThoughtIds(DateTime from, DateTime to, WelreLioDateRangeFilter dateRangeFilter)
		{
			// Only Normal-kind links with Normal or Jump meaning count as connections. Either end
			// of such a link marks that thought as connected, even if the other end is forgotten.
			List<WelreLioLink> links = (from link in this._xx______x___xxx____xxx<WelreLioLink>()
			where link.Kind == WelreLioLinkKind.Normal && (link.Meaning == WelreLioLinkMeaning.Normal || link.Meaning == WelreLioLinkMeaning.Jump)
			select link).ToList();
			HashSet<Guid> connectedIds = new HashSet<Guid>(from link in links
			select link.ThoughtIdA);
			connectedIds.UnionWith(from link in links
			select link.ThoughtIdB);
			IQueryable<WelreLioThought> activeThoughts = from thought in this._xx______x___xxx____xxx<WelreLioThought>()
			where thought.ForgottenDateTime == null
			select thought;
			HashSet<Guid> thoughtIds;
			// With Any, or with both bounds at DateTime.MinValue, no date test applies and only
			// Normal-kind thoughts are candidates. The Modified and Created branches test an
			// inclusive range and do not filter by kind.
			if (dateRangeFilter == WelreLioDateRangeFilter.Any || (from == DateTime.MinValue && to == DateTime.MinValue))
			{
				thoughtIds = new HashSet<Guid>(from thought in (from thought in activeThoughts
				where thought.Kind == WelreLioThoughtKind.Normal
				select thought)
				select thought.Id);
			}
			else if (dateRangeFilter == WelreLioDateRangeFilter.Modified)
			{
				thoughtIds = new HashSet<Guid>(from thought in (from thought in activeThoughts
				where thought.ModificationDateTime >= @from && thought.ModificationDateTime <= to
				select thought)
				select thought.Id);
			}
			else if (dateRangeFilter == WelreLioDateRangeFilter.Created)
			{
				thoughtIds = new HashSet<Guid>(from thought in (from thought in activeThoughts
				where thought.CreationDateTime >= @from && thought.CreationDateTime <= to
				select thought)
				select thought.Id);
			}
			else
			{
				// Accessed is the last supported filter, and any other value throws with its name
				// appended to the message. For Accessed, _xxxxxxxx_xxxxxx_x___xx_ supplies the
				// ids, limited to thoughts that are not forgotten.
				if (dateRangeFilter != WelreLioDateRangeFilter.Accessed)
				{
					throw new Exception(_x___xxx_xxxxx_____xxxx_("ýÁÅÈ´»½«\u0094\u0082\u008AÕ\u0088mfw_IKZPN\u00173!=eF", "") + dateRangeFilter.ToString());
				}
				thoughtIds = _xxxxxxxx_xxxxxx_x___xx_(from, to, WelreLioForgottenFilter.OnlyNotForgotten);
			}
			// Example: candidates {1,2,3} and one Normal link between 1 and 4 leave {2,3}.
			thoughtIds.ExceptWith(connectedIds);
			return thoughtIds;
		}
		public List<WelreLioThought> GetTags()
		{
			return (from thought in this._xx______x___xxx____xxx<WelreLioThought>()
			where thought.ForgottenDateTime == null && thought.Kind == WelreLioThoughtKind.Tag
			select thought).ToList();
		}
		public List<WelreLioThought> GetTypes()
		{
			return (from thought in this._xx______x___xxx____xxx<WelreLioThought>()
			where thought.ForgottenDateTime == null && thought.Kind == WelreLioThoughtKind.Type
			select thought).ToList();
		}
		public List<WelreLioLink> GetPinLinks()
		{
			// Selects Pin-kind links whose A end is Guid.Empty.
			return (from link in this._xx______x___xxx____xxx<WelreLioLink>()
			where link.ThoughtIdA == Guid.Empty && link.Kind == WelreLioLinkKind.Pin
			select link).ToList();
		}
		public WelreLioNote GetUserNote(Guid userId)
		{
			// Returns null when the user has no note. If there are several, the source's order
			// decides which one is returned.
			return this._xx______x___xxx____xxx<WelreLioNote>().Where((WelreLioNote note) => note.UserId == userId).FirstOrDefault();
		}
	}
}
