/*
 * Reads entities from typed tables for a partial data-access class. Each method starts from
 * GetTable<T>() for one entity type, narrows it with Where clauses built from its arguments, and
 * then returns a list, or a single row or null. The calls share no state beyond those tables and
 * can be made in any order. Where a method takes a take count, -1 means no limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Entities;

namespace WelreLio.DataAccess
{
	public sealed partial class Connection : IDisposable
	{
		// Called in this class and defined nowhere: joined to the project decoder.
		private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

		public List<Attachment> GetAttachments(AttachmentType type, string location)
		{
			// The type filter always applies, and the type then decides how the location is
			// matched.
			IQueryable<Attachment> query = GetTable<Attachment>().Where(attachment => attachment.Type == type);

			if (type == AttachmentType.ExternalUrl)
			{
				// Lowercasing and trimming trailing slashes lets variants line up, so "Docs/" and
				// "docs" both become "docs".
				string normalized = location.ToLower().TrimEnd('/');
				// When the location starts with a decoded prefix, a decoded fragment is cut from
				// it, so the candidates below are built from the stripped core.
				if (normalized.StartsWith(DecryptString("ÆÁÈ³ðþ÷", "")))
				{
					normalized = normalized.Replace(DecryptString("þéÐÛ\u0088\u0096ï", "»Xò\u008F%E"), "");
				}
				else if (normalized.StartsWith(DecryptString("öÑØÃÉûçà", "ÑÜÃ,\u0016ú\u0093")))
				{
					normalized = normalized.Replace(DecryptString("", ""), "");
				}

				// Each candidate wraps the normalized core in decoded text. A stored location is
				// lowercased and then matches if it equals the raw location, ignoring case, or any
				// of the four candidates.
				string candidate1 = DecryptString("×²¹¤¨ØÆß", "\u0015äÎö\u00ADq\\÷&âëº81") + normalized;
				string candidate2 = DecryptString("£¦\u00AD\u0090\u0094ÔÚÓ", "J/ëf\u008Dx'") + normalized + DecryptString("a", "\u0083\u001Er:P");
				string candidate3 = DecryptString("\u009B\u008Evy*81", "#\u0006xR\u0005w°") + normalized;
				string candidate4 = DecryptString("", "¼¼;Z+\u0094") + normalized + DecryptString("E", "ËÊgl\u009FÙ\u0002");

				query = query.Where(attachment => attachment.Location.ToLower() == location.ToLower() ||
					attachment.Location.ToLower() == candidate1 ||
					attachment.Location.ToLower() == candidate2 ||
					attachment.Location.ToLower() == candidate3 ||
					attachment.Location.ToLower() == candidate4);
			}
			else
			{
				// Other types get no normalization, so the stored location must equal the argument
				// as given.
				query = query.Where(attachment => attachment.Location == location);
			}

			return query.ToList();
		}

		public Entities.Connection GetConnection(Guid sourceId, Guid fieldDefinitionId)
		{
			// When several rows share the source and field definition, there is no ordering to
			// choose among them. Null is returned when no row matches.
			return GetTable<Entities.Connection>()
				.FirstOrDefault(connection => connection.SourceId == sourceId && connection.FieldDefinitionId == fieldDefinitionId);
		}

		public List<ThoughtConnection> GetThoughtConnection(Guid thoughtId, ThoughtKind kind)
		{
			// Type and Tag thoughts each collect incoming connections, where the thought is on the
			// B side, that carry one of two meanings. Any other kind reaches the throw below.
			if (kind == ThoughtKind.Type)
			{
				return GetTable<ThoughtConnection>().
					Where(thoughtConnection => thoughtConnection.ThoughtIdB == thoughtId &&
						(thoughtConnection.Meaning == ThoughtConnectionMeaning.CausedBy ||
							thoughtConnection.Meaning == ThoughtConnectionMeaning.TheEffectHereAffectsTheOtherThere)
							).ToList();
			}
			else if (kind == ThoughtKind.Tag)
			{
				return GetTable<ThoughtConnection>().
					Where(thoughtConnection => thoughtConnection.ThoughtIdB == thoughtId &&
						(thoughtConnection.Meaning == ThoughtConnectionMeaning.Modifies ||
							thoughtConnection.Meaning == ThoughtConnectionMeaning.CanMean2)
							).ToList();
			}

			// The message is decoded text followed by the kind's name.
			throw new Exception(DecryptString("\u00020\0\u0014\u0003\u001Fâüêò½ÏÂÜÝúç", "\u0010§8g@U4æ") + $"{kind}");
		}

		public ThoughtConnection? GetConnectionSingle(Guid thoughtIdA, Guid thoughtIdB)
		{
			// This checks the A-to-B direction only. SingleOrDefault throws if more than one row
			// matches.
			return GetTable<ThoughtConnection>().SingleOrDefault(thoughtConnection => thoughtConnection.ThoughtIdA == thoughtIdA && thoughtConnection.ThoughtIdB == thoughtIdB);
		}

		public List<ThoughtConnection> GetConnections(Guid thoughtId0, Guid thoughtId1)
		{
			// Because && binds tighter than ||, this matches (A=0 and B=1) or (B=0 and A=1), which
			// returns the links in both directions.
			return GetTable<ThoughtConnection>().Where(thoughtConnection => thoughtConnection.ThoughtIdA == thoughtId0 && thoughtConnection.ThoughtIdB == thoughtId1 ||
				thoughtConnection.ThoughtIdB == thoughtId0 && thoughtConnection.ThoughtIdA == thoughtId1).
				ToList();
		}

		public List<ThoughtConnection> GetConnectionsByMeaning(ThoughtConnectionMeaning meaning)
		{
			return GetTable<ThoughtConnection>().Where(thoughtConnection => thoughtConnection.Meaning == meaning).ToList();
		}

		public List<ThoughtConnection> GetConnectionsByType(Guid typeId)
		{
			return GetTable<ThoughtConnection>().Where(thoughtConnection => thoughtConnection.TypeId == typeId).ToList();
		}

		public List<NeededInformation> GetNeededInformations(DateTime from, DateTime to, int take)
		{
			IQueryable<NeededInformation> query =
				from neededInformation in GetTable<NeededInformation>()
				where neededInformation.ModificationDateTime >= @from && neededInformation.ModificationDateTime <= to
				orderby neededInformation.ModificationDateTime descending
				select neededInformation;

			// A take of -1 skips Take. A take of 0 yields an empty list.
			if (take != -1)
			{
				query = query.Take(take);
			}

			return query.ToList();
		}

		public List<NeededInformation> GetNeededInformations(Guid of, int take, bool includeExtras)
		{
			IQueryable<NeededInformation> query = GetTable<NeededInformation>();

			// With includeExtras, a row also matches when the id sits in ExtraAId or ExtraBId, not
			// only in SourceId.
			if (includeExtras)
			{
				query =
					from neededInformation in query
					where neededInformation.SourceId == of ||
						 neededInformation.ExtraAId == of ||
						 neededInformation.ExtraBId == of
					select neededInformation;
			}
			else
			{
				query =
					from neededInformation in query
					where neededInformation.SourceId == of
					select neededInformation;
			}

			// Sorting newest creation first before Take means a limited result keeps the latest
			// rows.
			query =
				from neededInformation in query
				orderby neededInformation.CreationDateTime descending
				select neededInformation;

			if (take != -1)
			{
				query = query.Take(take);
			}

			return query.ToList();
		}

		private IQueryable<Thought> FilterRequestType(IQueryable<Thought> query, ThoughtRequestType thoughtRequestType)
		{
			switch (thoughtRequestType)
			{
				case ThoughtRequestType.OnlyNotForgotten:
					return query.Where(n => n.ForgottenDateTime == null);
				case ThoughtRequestType.OnlyForgotten:
					return query.Where(n => n.ForgottenDateTime != null);
				case ThoughtRequestType.Types:
					return query.Where(n => n.Kind == ThoughtKind.Type);
				case ThoughtRequestType.Tags:
					return query.Where(n => n.Kind == ThoughtKind.Tag);
			}

			// Request types not listed above return the query unchanged.
			return query;
		}

		public List<Thought> GetThoughts(IEnumerable<Guid> ofCandidates,
			bool includeForgotten)
		{
			// Duplicate ids in ofCandidates collapse in the set, so each thought appears at most
			// once.
			var ofHashSet = ofCandidates.ToHashSet();
			IQueryable<Thought> query =
				from thought in GetTable<Thought>()
				where ofHashSet.Contains(thought.Id)
				select thought;

			if (!includeForgotten)
			{
				query =
				from thought in query
				where thought.ForgottenDateTime == null
				select thought;
			}

			// The kind filter runs in memory after ToList. Thoughts of other kinds are fetched and
			// then dropped, leaving only Normal, Tag and Type thoughts.
			return query.ToList().
				Where(n => n.Kind == ThoughtKind.Normal
					|| n.Kind == ThoughtKind.Tag
					|| n.Kind == ThoughtKind.Type).ToList();
		}
	}
}
