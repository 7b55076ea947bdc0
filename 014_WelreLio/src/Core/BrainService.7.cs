/*
 * Carries out write and read operations on a brain's thoughts, links and attachments. Each
 * operation first checks the brain's read or write permission and returns an access-denied result
 * if it is missing. Remembering loads the requested thoughts and clears the forgotten timestamp on
 * those that have one. It saves each of them between changing and changed events, records an
 * event, and then refreshes the search index. Linking reuses or creates one link per source
 * thought and deletes surplus links between the same pair. Attachment content calls fetch the
 * attachment, then hand the work to another component.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio.Core.Caching;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Sys.Logging;

namespace WelreLio.Core
{
	public partial class BrainService
	{
		public OperationResult RememberThoughts(Brain brain, List<Guid> thoughtIds)
		{
			if (!brain.Info.CanWrite)
			{
				return ResultFactory<OperationResult>.AccessDenied();
			}
			ThoughtsResult loaded = LoadThoughts(brain.Info, new HashSet<Guid>(thoughtIds), true);
			if (!loaded.IsSuccess())
			{
				return ResultFactory<OperationResult>.Failure(loaded.Errors);
			}
			List<Thought> thoughts = loaded.Thoughts;
			// Exactly one thought gets an operation label that includes its name; zero or several
			// thoughts get a different label with no arguments.
			if (thoughts.Count == 1)
			{
				brain.BeginOperation(GetString("§\u0097eg!DxIN_[%5\u001A=3\u0016\r\u0019\u000C", "eÅ\u009C+\u0005CÓì»"), new String[1]
				{
					thoughts[0].Name
				});
			}
			else
			{
				brain.BeginOperation(GetString("eÅ\u009C+\u0005CÓì»", "\u0015\\}²Ë!¼hó±"), Array.Empty<string>());
			}
			try
			{
				foreach (Thought thought in thoughts)
				{
					DateTime? forgottenDateTime = thought.ForgottenDateTime;
					if (forgottenDateTime.HasValue)
					{
						// The cache is invalidated and OnChanging raised before the field is
						// cleared, so listeners run before the change; OnChanged follows the save.
						forgottenDateTime = null;
						brain.Events.Cache.Invalidate(CacheKey.ForThought(thought.Id));
						brain.Events.OnChanging<Thought>(thought, ChangeType.Update);
						thought.ForgottenDateTime = forgottenDateTime;
						brain.Repository.Save<Thought>(thought, true, true, false);
						RecordEvent(brain, (BrainItem)thought, ThoughtEvent.EventType.Remembered, null, null);
						brain.Events.OnChanged<Thought>(thought, ChangeType.Update);
					}
				}
				// The index is updated with every requested id, including thoughts that were not
				// forgotten.
				brain.SearchIndex.Update(thoughtIds.ToArray());
				return OperationResult.Succeeded(null);
			}
			catch (Exception ex)
			{
				__x__xx_xxx__xx__xx_x__.LogError(LogMessage.Format(GetString("Áñµ", "{aI]uCtCJpT{"), new object[] { ex }), 7183);
				// With a debugger attached the exception is rethrown; otherwise it is logged and
				// turned into a failure carrying no error list.
				if (Debugger.IsAttached)
				{
					throw;
				}
				return ResultFactory<OperationResult>.Failure((List<string>)null);
			}
		}

		public Result<List<Guid>> LinkThoughts(Brain brain, List<Guid> sourceThoughtIds, Guid targetThoughtId, LinkRelation relation)
		{
			List<string> errors;
			List<Guid> linkIds;
			BrainInfo info = brain.Info;
			if (!info.CanWrite)
			{
				return ResultFactory<Result<List<Guid>>>.AccessDenied();
			}
			errors = new List<string>();
			linkIds = new List<Guid>();
			List<Thought> sourceThoughts = brain.Repository.GetThoughts(sourceThoughtIds, true).ToList();
			List<Thought> typeThoughts = sourceThoughts.Where((Thought thought) => thought.Kind == ThoughtKind.Type).ToList();
			// Ordering by position in sourceThoughtIds lets Last() pick the type thought listed
			// last; for ids [T1, X, T2] where T1 and T2 are types, the order is [T1, T2].
			List<Thought> orderedTypeThoughts = typeThoughts.OrderBy((Thought thought) => sourceThoughtIds.IndexOf(thought.Id)).ToList();
			using (List<Guid>.Enumerator enumerator = sourceThoughtIds.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Guid sourceThoughtId = enumerator.Current;
					Thought sourceThought = sourceThoughts.FirstOrDefault((Thought thought) => thought.Id == sourceThoughtId);
					// Ids the repository did not return are skipped. For a Parent relation with
					// several type thoughts, only the last-listed type is linked, so in the
					// example T1 is skipped while X and T2 are processed.
					if (sourceThought == null || (relation == LinkRelation.Parent && typeThoughts.Count > 1 && typeThoughts.Contains(sourceThought) && sourceThoughtId != orderedTypeThoughts.Last().Id))
					{
						continue;
					}
					// A link matches in either direction between source and target.
					List<Link> existingLinks = brain.Repository.GetLinks(sourceThoughtId).Where((Link link) => (link.ThoughtIdA == sourceThoughtId && link.ThoughtIdB == targetThoughtId) || (link.ThoughtIdB == sourceThoughtId && link.ThoughtIdA == targetThoughtId)).ToList();
					if (existingLinks.Count > 1)
					{
						// The first match is kept and the rest are deleted; with three matches,
						// one stays and two are removed.
						List<Link> duplicateLinks = existingLinks.GetRange(1, existingLinks.Count - 1);
						foreach (Link duplicateLink in duplicateLinks)
						{
							existingLinks.Remove(duplicateLink);
						}
						List<Guid> duplicateLinkIds = duplicateLinks.Select((Link link) => link.Id).ToList();
						DeleteLinks(brain, duplicateLinkIds);
					}
					Link existingLink = existingLinks.Count > 0 ? existingLinks[0] : null;
					if (existingLink != null)
					{
						Guid thoughtIdA;
						Guid thoughtIdB;
						LinkRelation linkRelation;
						// When the stored link runs from target to source, the endpoints are
						// swapped and the relation reversed, so the update keeps the stored
						// orientation.
						if (existingLink.ThoughtIdA == sourceThoughtId)
						{
							thoughtIdA = sourceThoughtId;
							thoughtIdB = targetThoughtId;
							linkRelation = relation;
						}
						else
						{
							thoughtIdA = targetThoughtId;
							thoughtIdB = sourceThoughtId;
							linkRelation = Link.ReverseRelation(relation);
						}
						LinkResult updateResult = UpdateLink(brain, existingLink.Id, thoughtIdA, thoughtIdB, linkRelation);
						if (updateResult.IsSuccess())
						{
							linkIds.Add(existingLink.Id);
						}
						else
						{
							errors.AddRange(updateResult.Errors);
						}
					}
					else
					{
						CreateLinkResult createResult = CreateLinks(brain, sourceThoughtId, new List<Guid>
						{
							targetThoughtId
						}, relation);
						if (createResult.IsSuccess())
						{
							linkIds.Add(createResult.Id);
						}
						else
						{
							errors.AddRange(createResult.Errors);
						}
					}
				}
			}
			// Succeeds if at least one link was created or updated, discarding errors from other
			// sources; it fails only when none succeeded.
			if (linkIds.Count > 0)
			{
				return Result<List<Guid>>.Success(linkIds);
			}
			return ResultFactory<Result<List<Guid>>>.Failure(errors.ToArray());
		}

		public AttachmentResult UpdateAttachmentContent(Brain brain, Guid attachmentId, FileStream content)
		{
			if (!brain.Info.CanWrite)
			{
				return ResultFactory<AttachmentResult>.AccessDenied();
			}
			Attachment attachment = brain.Repository.Get<Attachment>(attachmentId);
			return _____xx__xxxxxx_x_x__xx.StoreAttachmentContent(brain.Info, attachment, content, false);
		}

		public AttachmentContentResult GetAttachmentContent(BrainInfo info, Guid attachmentId)
		{
			Attachment attachment;
			if (!info.CanRead)
			{
				return ResultFactory<AttachmentContentResult>.AccessDenied();
			}
			// The connection is disposed right after the lookup, before the content is retrieved.
			using (IBrainDataConnection connection = _xxxxxxx__x_x_xxxxxx_x_x.OpenConnection(info))
			{
				attachment = connection.Get<Attachment>(attachmentId);
			}
			return _____xx__xxxxxx_x_x__xx.GetAttachmentContent(info, attachment);
		}
	}
}
