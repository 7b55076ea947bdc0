/*
 * Changes the kind of one thought (among Normal, Type and Tag) and rewires everything that depends
 * on it: the meaning and direction of its links, the TypeId of its children, its label and its tag
 * metadata. The method first rejects read-only brains and treats an unchanged kind as a no-op. It
 * then loads the thought's graph once and runs each kind-specific branch against that snapshot,
 * saving the thought itself last. Each entity change follows the same order: invalidate the cache
 * entry, raise Changing, mutate, save, log the modification, raise Changed, then record it in the
 * change set.
 */
using WelreLio;
using WelreLio.Core;
using WelreLio.Core.Caching;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Common.Text;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using WelreLio.Core.Results;
namespace WelreLio.Core
{
	public partial class ThoughtService
	{
		// Called in this class and defined nowhere: joined to the project decoder.
		private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

		public ThoughtResult UpdateThoughtKind(BrainContext context, Guid thoughtId, ThoughtKind newKind)
		{
			if (!context.Brain.IsEditable)
			{
				return ResultFactory<ThoughtResult>.AccessDenied();
			}
			Thought thought = context.Repository.Get<Thought>(thoughtId);
			// When the kind is unchanged, the current thought is returned without loading the
			// graph, touching links or raising any notification.
			if (thought.Kind == newKind)
			{
				return ThoughtResult.FromThought(thought);
			}
			ThoughtKind oldKind = thought.Kind;
			// The graph supplies the Children, Parents, Jumps and Links used by every branch
			// below. A failure here returns before anything has been modified.
			ThoughtGraphResult graph = GetThoughtGraph(context.Brain, thoughtId, false, true, false, false);
			if (!graph.Succeeded())
			{
				return ResultFactory<ThoughtResult>.Failure(new string[] { DecryptString("îÎßÑ¡¯ò\u00AD\u008FÇ\u0089\u0090\u0088$\u007FzvU@FA\u001C$80(7", "7t\u001Dß") });
			}
			List<Guid> thoughtIds = new List<Guid> { thoughtId };
			context.Trace("ASDF-1 UpdateDocumentItem {0} {1} {2}", Array.Empty<string>());
			// Type and tag caches are invalidated up front and in both directions, so leaving a
			// kind counts the same as entering it.
			if (oldKind == ThoughtKind.Type || newKind == ThoughtKind.Type)
			{
				context.Changes.TypesChanged();
				context.Notifier.Cache.InvalidateTypes();
			}
			if (oldKind == ThoughtKind.Tag || newKind == ThoughtKind.Tag)
			{
				context.Changes.TagsChanged();
				context.Notifier.Cache.InvalidateTags();
			}
			try
			{
				// Only Normal-to-Type and Type-to-Normal switches reach this branch. It rewrites
				// the meaning of the link from the thought's own type to the thought; switches
				// involving Tag leave that link alone.
				if ((oldKind == ThoughtKind.Normal && newKind == ThoughtKind.Type) || (oldKind == ThoughtKind.Type && newKind == ThoughtKind.Normal))
				{
					if (thought.TypeId.HasValue)
					{
						LinkMeaning meaning = (newKind == ThoughtKind.Type) ? LinkMeaning.TypeParent : ((newKind == ThoughtKind.Normal) ? LinkMeaning.Normal : throw new Exception(DecryptString("þÖ§®\u00AD´°Ã\u008F\u0083\u008Aou", "")));
						Guid? typeLinkId = FindLinkId(graph.Data.Links, thought.TypeId.Value, thoughtId);
						SetLinkMeaning(context, typeLinkId.Value, meaning);
					}
				}
				// When leaving Type, the thought's type links are removed and every child that was
				// loaded from the graph has its TypeId cleared. Each child is logged with the old
				// type name and no new one.
				if (oldKind == ThoughtKind.Type)
				{
					DeleteTypeLinks(context, thought.Id, null);
					foreach (Thought item in context.Repository.GetMany<Thought>(graph.Data.Children.Select((Thought child) => child.Id)))
					{
						context.Notifier.Cache.Invalidate(CacheKeys.ForThought(item.Id));
						context.Notifier.RaiseChanging<Thought>(item, ChangeType.Update);
						item.TypeId = null;
						context.Repository.Save<Thought>(item, true, false, false);
						LogModification(context, item, ThoughtModification.Action.SetType, thought.Name, null);
						context.Notifier.RaiseChanged<Thought>(item, ChangeType.Update);
						context.Changes.ThoughtsChanged(new Guid[1] { item.Id });
					}
				}
				// When becoming Type, every child is assigned this thought as its type. A child
				// that already had a different type first loses that type link, and the old type's
				// name is kept for the modification log.
				if (newKind == ThoughtKind.Type)
				{
					foreach (Thought item2 in graph.Data.Children)
					{
						Thought child = item2;
						string oldTypeName = null;
						if (child.TypeId.HasValue)
						{
							if (child.TypeId.Value != thoughtId)
							{
								ThoughtRepository repository = context.Repository;
								Link typeLink = repository.GetLink(child.TypeId.Value, child.Id);
								DeleteLinks(context, new List<Guid> { typeLink.Id });
								BrainInfo brain = context.Brain;
								oldTypeName = LoadThought(brain, child.TypeId.Value).Thought.Name;
								// The child is reloaded after its old type link is deleted, so the
								// save below works from the repository's current copy rather than
								// the graph snapshot.
								child = context.Repository.Get<Thought>(child.Id);
							}
						}
						Guid linkId = FindLinkId(graph.Data.Links, thoughtId, child.Id).Value;
						// Tag children keep their link meaning and only have the link made
						// one-way; they are not given a TypeId.
						if (child.Kind == ThoughtKind.Tag)
						{
							SetLinkDirection(context, linkId, LinkDirection.OneWay);
						}
						else
						{
							SetLinkMeaning(context, linkId, (LinkMeaning)((child.Kind == ThoughtKind.Normal) ? 2 : 3));
							context.Notifier.Cache.Invalidate(CacheKeys.ForThought(child.Id));
							context.Notifier.RaiseChanging<Thought>(child, ChangeType.Update);
							child.TypeId = thoughtId;
							context.Repository.Save<Thought>(child, true, false, false);
							LogModification(context, child, ThoughtModification.Action.SetType, oldTypeName, thought.Name);
							context.Notifier.RaiseChanged<Thought>(child, ChangeType.Update);
						}
						context.Changes.ThoughtsChanged(new Guid[1] { child.Id });
					}
				}
				// When becoming Tag, the thought's own type is cleared. Links to children get a
				// meaning that depends on whether the child is itself a tag, and every parent link
				// becomes TagParent.
				if (newKind == ThoughtKind.Tag)
				{
					if (thought.TypeId.HasValue)
					{
						ClearThoughtTypes(context, thoughtIds);
					}
					foreach (Thought item3 in graph.Data.Children)
					{
						Guid? linkId = FindLinkId(graph.Data.Links, thoughtId, item3.Id);
						SetLinkMeaning(context, linkId.Value, (LinkMeaning)((item3.Kind == ThoughtKind.Tag) ? 7 : 5));
					}
					foreach (Thought item4 in graph.Data.Parents)
					{
						Guid? linkId = FindLinkId(graph.Data.Links, item4.Id, thoughtId);
						SetLinkMeaning(context, linkId.Value, LinkMeaning.TagParent);
					}
				}
				if (newKind == ThoughtKind.Normal)
				{
					foreach (Thought item5 in graph.Data.Children)
					{
						Guid? linkId = FindLinkId(graph.Data.Links, thoughtId, item5.Id);
						SetLinkMeaning(context, linkId.Value, LinkMeaning.NormalChild);
					}
				}
				// This runs after the newKind branches, so parents of a former tag are marked
				// FormerTagParent whether the new kind is Normal or Type.
				if (oldKind == ThoughtKind.Tag)
				{
					foreach (Thought item6 in graph.Data.Parents)
					{
						Guid? linkId = FindLinkId(graph.Data.Links, item6.Id, thoughtId);
						SetLinkMeaning(context, linkId.Value, LinkMeaning.FormerTagParent);
					}
				}
				// The thought itself is updated only after all child and link changes, using the
				// same notification order as the children.
				context.Notifier.Cache.Invalidate(CacheKeys.ForThought(thoughtId));
				context.Notifier.RaiseChanging<Thought>(thought, ChangeType.Update);
				thought.Kind = newKind;
				// For example, a thought named "Person" with no label gets the label "Person" on
				// becoming a Type. When it later becomes Normal, the label is cleared only if it
				// still equals the name, so a custom label survives.
				if (newKind == ThoughtKind.Type && string.IsNullOrEmpty(thought.Label))
				{
					thought.Label = thought.Name;
				}
				else if (oldKind == ThoughtKind.Type && thought.Name == thought.Label)
				{
					thought.Label = null;
				}
				// Tag metadata is rebuilt whenever Tag is entered or left. A failure is only
				// logged, and the thought is still saved with its previous metadata.
				if (newKind == ThoughtKind.Tag || oldKind == ThoughtKind.Tag)
				{
					ItemResult<TagMetadata.Data> tagResult = CreateTagMetadata(context, thought);
					if (tagResult.Succeeded())
					{
						thought.TagMetadata = tagResult.Item;
					}
					else
					{
						Logger.Error(Strings.Format(DecryptString("ÁïüðÆÎ\u0091ÌÐæ®µ·\u0081\u009C\u009C\u0096\u008Ac-`sM\\W_Je%05\u000FH", "P\u000B\t#9,") + (tagResult.Errors.FirstOrDefault() ?? ""), Array.Empty<object>()), 3436);
					}
				}
				context.Repository.Save<Thought>(thought, true, false, false);
				LogModification(context, thought, ThoughtModification.Action.ChangedKind, oldKind.ToString(), newKind.ToString());
				context.Notifier.RaiseChanged<Thought>(thought, ChangeType.Update);
				context.Changes.ThoughtsChanged(new Guid[1] { thoughtId });
				// Link orientation applies only to the new kinds Type and Tag, and only when
				// ShouldOrientLinks allows it. A new Type orients its links to jumps that are
				// themselves types, while a new Tag orients its links from each parent.
				if (newKind == ThoughtKind.Type || newKind == ThoughtKind.Tag)
				{
					if (ShouldOrientLinks(context.Brain, thought))
					{
						Logger.Info(Strings.Format(DecryptString("E+q`CKK\u0015T\"9q::\u0003\u0003T\u001FçýõôêÀÈ\u0093Û§¼ª¤ý\u0087\u0083\u0093\u0097faaq=", "ï0W\u008Co\u001Eô·²ý") + thought.Name + DecryptString("]ðä²", "\u0091ZÚ¶}ÄS5") + string.Format("{0}", newKind) + DecryptString("ÉÔ\001√¯ÖùHÅﬁ≠1ú¯à¿ët±Ωl№ãæ-ï·w¸ûœÜªó≈≤'Ÿ,", "") + string.Format("{0}", newKind) + DecryptString("ÉÔ\001√¯ÖùHÅﬁ≠1ú¯à¿ët±Ωl№ãæ-ï·w¸ûœÜªó≈≤'Ÿ,", ""), Array.Empty<object>()), 3452);
						if (newKind == ThoughtKind.Type)
						{
							foreach (Thought item7 in graph.Data.Jumps.Where((Thought jump) => jump.Kind == ThoughtKind.Type))
							{
								Guid? linkId = FindLinkId(graph.Data.Links, item7.Id, thoughtId);
								OrientLink(context, linkId.Value, item7.Id, thoughtId, LinkDirection.OneWay);
							}
						}
						else
						{
							foreach (Thought item8 in graph.Data.Parents)
							{
								Guid? linkId = FindLinkId(graph.Data.Links, item8.Id, thoughtId);
								OrientLink(context, linkId.Value, item8.Id, thoughtId, LinkDirection.OneWay);
							}
						}
					}
				}
				return ThoughtResult.FromThought(thought);
			}
			catch (Exception ex)
			{
				Logger.Exception(Strings.Format(DecryptString("3\u007F+", ""), new object[] { ex }), 3468);
				if (Debugger.IsAttached)
				{
					throw;
				}
			}
			return ResultFactory<ThoughtResult>.Failure((List<string>)null);
		}
	}
}
