/*
 * Forwards thought, link and event requests to the repository for this instance's BrainId, and
 * turns a free-text search string into a stored report. ParseSearch splits the query with
 * TokenPattern and reads recognised keyword tokens through SplitKeyword into report type, access,
 * type and tag filters and a time range. It then strips those tokens to leave the plain search
 * text and passes the resulting SearchQuery to SaveReport. SaveReport writes the query as JSON to
 * a report file, uploads it as an attachment and returns the attachment record. The remaining
 * methods keep the shared timestamps dictionary, event list and expanded-thought state in step
 * with repository results, then refresh the affected panels.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;
using Newtonsoft.Json;

namespace WelreLio.Licensing
{
	public abstract partial class AttachmentProviderBase
	{
	    /// <summary>
	    /// Every keyword literal in this file goes through this helper, passing the encoded text
	    /// and its key to EncodedStringTable.
	    /// </summary>
	    private static string DecodeString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

		/// <summary>
		/// Inserts the timestamp or overwrites an existing one, so repeated calls for one id keep
		/// only the latest value.
		/// </summary>
		public void SetTimestamp(Guid thoughtId, DateTime timestamp)
		{
			if (timestamps.ContainsKey(thoughtId))
			{
				timestamps[thoughtId] = timestamp;
				return;
			}
			timestamps.Add(thoughtId, timestamp);
		}

		public ThoughtNode.Maybe.ThoughtEntry GetEvent(ThoughtNode.ConnectionStatus.ThoughtFilter filter)
		{
			return Repository.GetEvent(BrainId, filter);
		}

		public ThoughtNode.Maybe.ThoughtResult GetEventInstance(ThoughtNode.ConnectionStatus.ThoughtFilter filter, ThoughtNode.ConnectionStatus.DateRange range, ThoughtNode.ConnectionStatus.InstanceOptions options)
		{
			// A virtual filter stands for one occurrence of a recurring event, so it is looked up
			// by the series id plus its local start time. RecurringEventId must have a value in
			// that case or .Value throws.
			if (filter.IsVirtual)
			{
				return Repository.GetEventInstance(BrainId, filter.RecurringEventId.Value, filter.LocalStartDateTime, range, options);
			}
			return Repository.GetEventInstance(BrainId, filter.Id, null, range, options);
		}

		public ThoughtNode.Maybe.ApiResult<int> QueryThoughts(List<ThoughtNode.ConnectionStatus.ThoughtFilter> filters, Action<int> progress)
		{
			return Repository.QueryThoughts(BrainId, filters, progress);
		}

		public void SplitKeyword(Match match, out string keyword, out string value)
		{
			// Both outputs start empty, and stay that way when the token's prefix is not in
			// KeywordPrefixes, so callers' switches fall to their defaults.
			keyword = (value = "");
			string token = match.Value;
			string prefix = Regex.Match(token, DecodeString("¯\u008D)3", "@D)F\u0084ª×7")).Value;
			if (KeywordPrefixes.ContainsKey(prefix))
			{
				keyword = prefix.ToLowerInvariant();
				// The value is everything after the prefix, lowercased. For example, a token with
				// a 4-character recognised prefix and 36 more characters yields a 36-character
				// lowercase value.
				value = token.Substring(keyword.Length).ToLowerInvariant();
			}
		}

		public ThoughtNode.ConnectionStatus.Account ParseSearch(string name, string queryText)
		{
			ThoughtNode.ConnectionStatus.SearchQuery query = new ThoughtNode.ConnectionStatus.SearchQuery(name);
			if (string.IsNullOrEmpty(queryText))
			{
				// An empty query still produces a saved report, holding only the name with the
				// SearchQuery defaults.
				return SaveReport(query, true);
			}
			MatchCollection matchCollection = TokenPattern.Matches(queryText);
			ThoughtNode.ConnectionStatus.ReportKind reportType = ThoughtNode.ConnectionStatus.ReportKind.Thoughts;
			// Only the first matching token counts; later tokens with the same prefix are ignored.
			Match typeMatch = matchCollection.FirstOrDefault((Match m) => m.Value.StartsWith(DecodeString("", "\u0004°x»5\u0017Ñ")));
			if (typeMatch != null)
			{
				SplitKeyword(typeMatch, out string keyword, out string text);
				// The value is already lowercased, so differently cased spellings match these
				// cases too.
				switch (text)
				{
				case "type":
					reportType = ThoughtNode.ConnectionStatus.ReportKind.ByType;
					break;
				case "tag":
					reportType = ThoughtNode.ConnectionStatus.ReportKind.ByTag;
					break;
				default:
					reportType = ThoughtNode.ConnectionStatus.ReportKind.Thoughts;
					break;
				}
			}
			ThoughtNode.ConnectionStatus.ThoughtAccess access = ThoughtNode.ConnectionStatus.ThoughtAccess.All;
			Match accessMatch = matchCollection.FirstOrDefault((Match m) => m.Value.StartsWith(DecodeString("ôÿÀÏÂË\u0085", "")));
			if (accessMatch != null)
			{
				SplitKeyword(accessMatch, out string keyword, out string text);
				switch (text)
				{
				case "public":
					access = ThoughtNode.ConnectionStatus.ThoughtAccess.Public;
					break;
				case "private":
					access = ThoughtNode.ConnectionStatus.ThoughtAccess.Private;
					break;
				default:
					access = ThoughtNode.ConnectionStatus.ThoughtAccess.All;
					break;
				}
			}
			List<Guid> types = new List<Guid>();
			List<Guid> withTags = new List<Guid>();
			List<Guid> withoutTags = new List<Guid>();
			foreach (Match item in matchCollection)
			{
				if (item.Value.StartsWith(DecodeString("¢¤\u0094\u008EÈ", "oôh\nt\u000C;á\u009CÄ\u0095ie")))
				{
					SplitKeyword(item, out string keyword, out string value);
					if (Guid.TryParse(value, out Guid typeId))
					{
						types.Add(typeId);
					}
				}
				else if (item.Value.StartsWith(DecodeString("¡½\u0084Ð", "2\u0090#ï¨")))
				{
					SplitKeyword(item, out string keyword, out string tagValue);
					// Remove(item.Index) keeps the text before this token. A trailing marker there
					// turns the tag into an exclusion, so the same GUID lands in withoutTags
					// instead of withTags.
					string before = queryText.Remove(item.Index).Trim();
					if (before.EndsWith(DecodeString("K_", "")) || before.EndsWith(DecodeString(";lfd", "e,¡ç\u0084Âc")))
					{
						if (Guid.TryParse(tagValue, out Guid excludedTagId))
						{
							withoutTags.Add(excludedTagId);
						}
					}
					else if (Guid.TryParse(tagValue, out Guid tagId))
					{
						withTags.Add(tagId);
					}
				}
			}
			DateTime startTime = DateTime.MinValue;
			DateTime endTime = DateTime.MaxValue;
			ThoughtNode.ConnectionStatus.TimeFilterType timeFilter = ThoughtNode.ConnectionStatus.TimeFilterType.None;
			Match createdMatch = matchCollection.FirstOrDefault((Match m) => m.Value.StartsWith(DecodeString("ËÝÓÜ°®¶ã", "")));
			Match modifiedMatch = matchCollection.FirstOrDefault((Match m) => m.Value.StartsWith(DecodeString("ÌÇËßÛ\u00AD®¶ã", "ÐÁ\u0001\u000EÞ=")));
			// When both time keywords are present, the created token wins and the modified token
			// is ignored.
			if (createdMatch == null)
			{
				createdMatch = modifiedMatch;
			}
			Match dateMatch = createdMatch;
			if (dateMatch != null)
			{
				SplitKeyword(dateMatch, out string dateKeyword, out string dateValue);
				// The keyword comes back lowercased with its trailing colon, which is why the
				// cases include the colon.
				switch (dateKeyword)
				{
				case "created:":
					timeFilter = ThoughtNode.ConnectionStatus.TimeFilterType.Created;
					break;
				case "modified:":
					timeFilter = ThoughtNode.ConnectionStatus.TimeFilterType.Modified;
					break;
				default:
					timeFilter = ThoughtNode.ConnectionStatus.TimeFilterType.None;
					break;
				}
				MatchCollection dateMatches = TimestampPattern.Matches(dateValue);
				// The first timestamp in the value sets the start and the second sets the end. A
				// missing or unparseable one leaves MinValue or MaxValue, so the range stays open
				// on that side.
				if (dateMatches.Count > 0)
				{
					Match first = dateMatches[0];
					Match second = first.NextMatch();
					if (DateTime.TryParse(first.Value, out DateTime start))
					{
						startTime = start;
					}
					// When there is only one timestamp, NextMatch returns an unsuccessful match
					// whose Value is empty, so TryParse fails and endTime is left unchanged.
					if (DateTime.TryParse(second.Value, out DateTime end))
					{
						endTime = end;
					}
				}
			}
			string searchText = queryText;
			// Tokens are removed from last to first, so the Index of each earlier token still
			// points into the unchanged front of searchText.
			for (int i = matchCollection.Count - 1; i >= 0; i--)
			{
				Match token = matchCollection[i];
				if (KeywordPrefixes.Keys.FirstOrDefault((string prefix) => token.Value.StartsWith(prefix)) != null)
				{
					searchText = searchText.Remove(token.Index) + searchText.Substring(token.Index + token.Length);
				}
			}
			query.ReportType = reportType;
			// The sort order and attachment fields are fixed here. Only the filters parsed above
			// vary with the query.
			query.ReportSortOrder = ThoughtNode.ConnectionStatus.SortOrder.ModifiedDescending;
			query.ReportThoughtAccessType = access;
			query.SelectedTypes = types;
			query.WithTags = withTags;
			query.WithoutTags = withoutTags;
			query.StartTime = startTime;
			query.EndTime = endTime;
			query.TimeFilterType = timeFilter;
			query.AttachmentFilter = ThoughtNode.ConnectionStatus.AttachmentFilter.All;
			query.AttachmentsQueryTextEntry = "";
			query.AttachmentsSizeTextEntry = "";
			query.SearchFilterTextEntry = searchText;
			// The raw query is kept beside the stripped search text, so the report still holds the
			// original string.
			query.ReportQuery = queryText;
			return SaveReport(query, true);
		}

		public ThoughtNode.ConnectionStatus.Account SaveReport(ThoughtNode.ConnectionStatus.SearchQuery query, bool isSaved)
		{
			string path = Search.GetReportFilePath();
			// The writer is opened with append false so an earlier report file is replaced. It is
			// disposed before FileInfo reads the length and write time, so those reflect the
			// finished file.
			using (StreamWriter streamWriter = new StreamWriter(path, false))
			{
				streamWriter.Write(JsonConvert.SerializeObject(query));
			}
			FileInfo fileInfo = new FileInfo(path);
			ThoughtNode.ConnectionStatus.Account report = new ThoughtNode.ConnectionStatus.Account(Source.SourceId, BrainId, ThoughtNode.ConnectionStatus.Account.ChangeAction.Add, query.Name, "", fileInfo.Length, fileInfo.LastWriteTimeUtc, isSaved ? ThoughtNode.ConnectionStatus.AttachmentType.SavedReport : ThoughtNode.ConnectionStatus.AttachmentType.Report, 0.0);
			// The location is the report prefix followed by the new record's own Id.
			report.Location = ThoughtNode.Constants.Locations.ReportPrefix + ((ThoughtNode.ConnectionStatus.Thought)report).Id;
			using (FileStream fileStream = File.OpenRead(path))
			{
				ThoughtNode.Maybe.BrainDocument document = Repository.UploadAttachment(Source.SourceId, report, true, ThoughtNode.ConnectionStatus.ItemKind.Attachment, fileStream, path);
				// On success the first attachment of the upload result is returned after an
				// information message is shown. A failed upload returns null without a message.
				if (document.Succeeded())
				{
					Repository2.ShowMessage(ThoughtNode.ErrorMessage.Create(ThoughtNode.Messages.Get(DecodeString("é§¹¿¥ªË¿\u0092\u008CgJ\u007FyxL^^[5! 8", ""), 0, false), BrainId, Source.DisplayName, ThoughtNode.ErrorMessage.ProgressLevel.Completed, ThoughtNode.MessageCategory.Information));
					return document.Data.Attachments[0];
				}
				return null;
			}
		}

		public void RemoveEvents(HashSet<Guid> updatedIds, HashSet<Guid> removedIds)
		{
			// Removed ids are dropped first. Each updated id is then fetched again, and its
			// calendar event is added only when the fetch succeeds and an event exists.
			ThoughtLoader.Events.RemoveRange(removedIds);
			foreach (Guid item in updatedIds)
			{
				ThoughtNode.Maybe.ThoughtEntry result = Repository.GetEntry(BrainId, item);
				if (((ThoughtNode.Maybe.AsyncLoadHandle<ThoughtNode.Maybe.ThoughtEntry>)result).Succeeded() && result.CalendarEvent != null)
				{
					ThoughtLoader.Events.Add(result.CalendarEvent);
				}
			}
			// The panel is refreshed once after all changes, not per item.
			EventPanel.Refresh();
		}

		public ThoughtNode.ConnectionStatus.BelleRen FindThought(Guid thoughtId)
		{
			return Repository.FindThought(BrainId, thoughtId).Item;
		}

		public ThoughtNode.ConnectionStatus.BelleRen FindLink(Guid thoughtIdA, Guid thoughtIdB)
		{
			return Repository.FindLink(BrainId, thoughtIdA, thoughtIdB).Item;
		}

		public void AddThought(ThoughtNode.ConnectionStatus.BelleRen item)
		{
			Repository.AddThought(BrainId, item);
		}

		public void RemoveThought(Guid thoughtId)
		{
			Repository.RemoveThought(BrainId, thoughtId);
		}

		private ThoughtNode.ConnectionStatus.ThoughtRecord LoadThought(Guid thoughtId)
		{
			return Repository.LoadThought(BrainId, thoughtId).Item;
		}

		private void StoreThought(ThoughtNode.ConnectionStatus.ThoughtRecord record)
		{
			Repository.StoreThought(BrainId, record);
		}

		public void DeleteThought(Guid thoughtId)
		{
			Repository.DeleteThought(BrainId, thoughtId);
		}

		public void EnsureThought(ThoughtNode.ChangeSet.ChangeEntry entry)
		{
			// The thought id is derived from the change entry. A record is created and stored only
			// when none exists yet, so repeated calls for the same entry store it once.
			ThoughtNode.ConnectionStatus.ThoughtRecord result = LoadThought(ThoughtNode.ChangeSet.GetThoughtId(BrainId, entry));
			if (result == null)
			{
				result = ThoughtNode.ChangeSet.CreateThought(BrainId, entry);
				StoreThought(result);
			}
		}

		public ThoughtNode.Maybe.ThoughtGroup ResolveThoughtGroup(List<Guid> thoughtIds, Guid parentId, Dictionary<Guid, Guid> idMap, bool activate)
		{
			ThoughtNode.Maybe.ThoughtGroup group = Repository.ResolveThoughtGroup(BrainId, thoughtIds, parentId, idMap, ExportNote);
			if (group.Succeeded())
			{
				ThoughtNode.ConnectionStatus.Thought2 thought = group.Thoughts[0];
				// An explicit activation, or a current entity with a ForgottenDateTime, opens the
				// first resolved thought directly instead of only expanding it.
				if (activate || CurrentEntity.ForgottenDateTime.HasValue)
				{
					OpenThought(((ThoughtNode.ConnectionStatus.Thought)thought).Id, true, null);
				}
				else
				{
					// The currently primary expanded item is read before the new thought is
					// expanded. It is then expanded again afterwards so it stays open alongside
					// the new one.
					Guid? primaryExpandedItemId = ThoughtTracker.GetPrimaryExpandedItemId();
					ThoughtLoader.History.Push(((ThoughtNode.ConnectionStatus.Thought)thought).Id);
					ThoughtTracker.Expand(((ThoughtNode.ConnectionStatus.Thought)thought).Id);
					if (primaryExpandedItemId.HasValue)
					{
						ThoughtTracker.Expand(primaryExpandedItemId.Value);
					}
					ThoughtLoader.Refresh();
				}
				BrainPanel.Refresh();
			}
			// The group is returned whether or not resolution succeeded, so callers must check
			// Succeeded themselves.
			return group;
		}
	}
}
