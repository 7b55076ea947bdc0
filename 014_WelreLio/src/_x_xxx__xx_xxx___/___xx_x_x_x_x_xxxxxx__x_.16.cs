/*
 * Splits a set of known thoughts into connected groups by a breadth-first walk over the links
 * between them. It also gathers what surrounds them: links, tags and types with their tree nodes
 * and links, link types, and attachments. Each pass loads the graph around one known thought and
 * queues linked known thoughts, so one group is finished before the next starts. Tag, type and
 * link-type trees and the tag and type link lists are loaded lazily, at most once per call, and
 * shared by all passes. Any failed attachment load ends the call with those errors.
 */
using WelreLio._x_xxx__xx_xxx___.ServiceResults;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using System.Linq;

namespace WelreLio._x_xxx__xx_xxx___ {

	public partial class ___xx_x_x_x_x_xxxxxx__x_ {

		/// <summary>
		///     Returns the known thoughts grouped by the links between them, together with their tags, types, link types
		///     and the attachments of all of these.
		/// </summary>
		public _x_xxx_x_x__xxx_x_xx____<_xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx_x_x___xx____x__> __xx___x__x_x_x_x_xxxx(
			__x_x___x_xx__xxx__x_                        context,
			System.Guid                                  thoughtId,
			System.Collections.Generic.List<System.Guid> knownThoughtIds,
			bool                                         restrictMeanings){

			var result = new _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx_x_x___xx____x__();
			result._x___xxxxx__xxxx___xx_x = knownThoughtIds;
			result.__x____xx_x_xx_____x_ = context;

			// ToHashSet drops duplicate ids. When no ids are given, the known set comes from the
			// two context helpers instead.
			var curr = knownThoughtIds?.ToHashSet();

			if(curr == null){
				curr = __x_xxx_x_x___xx__xx_x(context, _x__xx_xx_____xx_x__xxx(context));
			}

			// A separate copy tracks the known thoughts not yet visited. curr stays whole, so
			// neighbour checks still see thoughts already removed from the copy.
			var relThoughts = curr.ToHashSet();

			System.Collections.Generic.List<___xxx__xx_x_x_x_xxxx_x> tagLinks = null;
			_xxxx__x___x__x___x_x_x_<___xxxxx_x_xx___xx__xx_, System.Guid> tagTree = null;
			System.Collections.Generic.List<___xxx__xx_x_x_x_xxxx_x> typeLinks = null;
			_xxxx__x___x__x___x_x_x_<___xxxxx_x_xx___xx__xx_, System.Guid> typeTree = null;
			_xxxx__x___x__x___x_x_x_<___xxx__xx_x_x_x_xxxx_x, System.Guid> linkTypeTree = null;
			var thoughts = new System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.Dictionary<System.Guid, ___xxxxx_x_xx___xx__xx_>>();
			var newComponents = new System.Collections.Generic.Queue<System.Guid>();

			// Loads the thoughts of the known set. allThoughts keeps only those without the flag,
			// newest first, and is used only to choose where each new group starts.
			var brainDataContext = _xxxxx__x___xx_x_xxx_xxx(context, curr, true);
			brainDataContext.Succeeded();
			var allThoughts = brainDataContext.Thoughts
				.Where(e => !e._____xx____x______x_x_x__xx_x)
				.OrderByDescending(e => e.ModificationDateTime)
				.ToList();

			// id that corresponds with the current subgraph we're creating
			var curSubgraphId = System.Guid.Empty;

			// start with knowns
			while(newComponents.Count > 0 || relThoughts.Count > 0){

				System.Guid curThoughtId;

				// The queue starts empty, so the first pass always takes the else branch and
				// creates a group before a thought is written to it.
				if(newComponents.Count > 0){
					curThoughtId = newComponents.Dequeue();
				} else{
					// start search at most recent remaining known thought 
					curThoughtId = allThoughts.FirstOrDefault(e => relThoughts.Contains(e.Id))?.Id ?? relThoughts.First();

					// create new dictionary of <known, thought> relationships
					// and assign it a subgraph id
					curSubgraphId = System.Guid.NewGuid();
					thoughts.Add(curSubgraphId, new System.Collections.Generic.Dictionary<System.Guid, ___xxxxx_x_xx___xx__xx_>());
				}

				// SingleOrDefault throws if two loaded thoughts share the id. The id leaves the
				// unvisited set even when no thought is found, so an unloadable id is skipped and
				// the loop still ends.
				var thought = brainDataContext.Thoughts.SingleOrDefault(e => e.Id == curThoughtId);
				relThoughts.Remove(curThoughtId);

				if(thought == null){
					continue;
				}

				// Example: known A, B and C, with one link A–B and A newest. Pass one starts group
				// 1 at A and queues B. Pass two takes B from the queue; A is already in group 1,
				// so it is not queued again. Pass three finds the queue empty and starts group 2
				// at C, giving groups {A, B} and {C}.
				thoughts[curSubgraphId].Add(curThoughtId, thought);

				// Loads the graph around this thought; its links, tags and type feed the steps
				// below.
				var res = ___xx_x_x__x___x__x_xxx_(context, thought.Id, false, true, false, false);
				res.Succeeded();
				var br = res.Data;

				var linkTypeIds = new System.Collections.Generic.HashSet<System.Guid>();

				var touchingRelationships = br.___x_x__xxxx___xxx__xx_x.Where(e => e.ThoughtIdA == thought.Id || e.ThoughtIdB == thought.Id);

				foreach(var link in touchingRelationships){
					if(!restrictMeanings ||
					   link.Meaning == _xxx__xxx__x_____x__xx__.__xxx_x__x__xxx_x_xxxx_x ||
					   link.Meaning == _xxx__xxx__x_____x__xx__.___xx__x_x_xxxx_x_____x ||
					   link.Meaning == _xxx__xxx__x_____x__xx__._xx_xxx__x__xx__x_x_xx_x ||
					   link.Meaning == _xxx__xxx__x_____x__xx__.___xxx_xxxxxx____xxx_xx){

						// A link may already have been collected through a tag or type chain, so
						// it is still followed and counted for link types.
						result.____xx___xxxx_xx_xxx___.Add(link);
						// A far end is queued only if it is a known thought that is neither in the
						// current group nor already waiting in the queue.
						if(link.ThoughtIdA == thought.Id && curr.Contains(link.ThoughtIdB) &&
						   !thoughts[curSubgraphId].ContainsKey(link.ThoughtIdB) &&
						   !newComponents.Contains(link.ThoughtIdB)){
							newComponents.Enqueue(link.ThoughtIdB);
						} else if(link.ThoughtIdB == thought.Id && curr.Contains(link.ThoughtIdA) &&
								  !thoughts[curSubgraphId].ContainsKey(link.ThoughtIdA) &&
								  !newComponents.Contains(link.ThoughtIdA)){
							newComponents.Enqueue(link.ThoughtIdA);
						}

						// A type id equal to the empty Guid is treated as no type.
						if(link.TypeId.HasValue && link.TypeId.Value != System.Guid.Empty){
							linkTypeIds.Add(link.TypeId.Value);
						}
					}
				}

				foreach(var si in br._xx_x__x__xxxx__x__x____){
					result.____x_x_x_x__xxx__xx____.Add(si);

					// The tree and the link list are fetched for the first tag met and then reused
					// for every later thought.
					if(tagTree is null){
						var treeResult = _xx_xx_xx___xxxxxxxx__x_(context, __x_xx_____x___xx_x____x.Tag);
						treeResult.Succeeded();
						tagTree = treeResult.Item;
					}

					if(tagLinks == null){
						using(var connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(context)){
							tagLinks = connection._xxx_xx__x_x___xxxx_____(_xxx__xxx__x_____x__xx__.___xx__x_x_xxxx_x_____x);
						}
					}

					// For every node the tag tree yields for this tag, the node's thought joins
					// the result along with every tag link touching it.
					foreach(_xxxx__x___x__x___x_x_x_<___xxxxx_x_xx___xx__xx_, System.Guid> node in ((__x_xx_x_____xxxxx_xxx<___xxxxx_x_xx___xx__xx_>) tagTree.___x___xx_x__x_xxx___x__(si.Id)).__xx__x_xx_____x__xxxxx()){
						var tag = ((__x_xx_x_____xxxxx_xxx<___xxxxx_x_xx___xx__xx_>) node)._x_xxxx__xxxx____x_x;

						foreach(var tagLink in tagLinks.FindAll(e => e.ThoughtIdA == tag.Id || e.ThoughtIdB == tag.Id)){
							result.____xx___xxxx_xx_xxx___.Add(tagLink);
						}

						result.____x_x_x_x__xxx__xx____.Add(tag);
					}
				}

				// The thought's type is handled like a tag, with its own lazily loaded tree and
				// link list.
				if(br._x___________xxx___x__x != null){
					result.____x_x_x_x__xxx__xx____.Add(br._x___________xxx___x__x);

					if(typeTree is null){
						var treeResult = _xx_xx_xx___xxxxxxxx__x_(context, __x_xx_____x___xx_x____x.Type);
						treeResult.Succeeded();
						typeTree = treeResult.Item;
					}

					if(typeLinks == null){
						using(var connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(context)){
							typeLinks = connection._xxx_xx__x_x___xxxx_____(_xxx__xxx__x_____x__xx__.___xxx_xxxxxx____xxx_xx);
						}
					}

					foreach(_xxxx__x___x__x___x_x_x_<___xxxxx_x_xx___xx__xx_, System.Guid> node in ((__x_xx_x_____xxxxx_xxx<___xxxxx_x_xx___xx__xx_>) typeTree.___x___xx_x__x_xxx___x__(br._x___________xxx___x__x.Id)).__xx__x_xx_____x__xxxxx()){
						var type = ((__x_xx_x_____xxxxx_xxx<___xxxxx_x_xx___xx__xx_>) node)._x_xxxx__xxxx____x_x;

						foreach(var typeLink in typeLinks.FindAll(e => e.ThoughtIdA == type.Id || e.ThoughtIdB == type.Id)){
							result.____xx___xxxx_xx_xxx___.Add(typeLink);
						}

						result.____x_x_x_x__xxx__xx____.Add(type);
					}
				}

				if(linkTypeIds.Count > 0){
					if(linkTypeTree is null){
						var treeResult = ___x_x____x__x__xxx_____(context);
						treeResult.Succeeded();
						linkTypeTree = treeResult.Item;
					}

					foreach(var linkTypeId in linkTypeIds){
						// Ids missing from the link-type tree are skipped. A found node adds its
						// own item plus every node its enumeration yields.
						var linkTypeNode = linkTypeTree.___x___xx_x__x_xxx___x__(linkTypeId);

						if(linkTypeNode is not null){
							result._xxxx__xxx__xxx_x_xx_xxx.Add(((__x_xx_x_____xxxxx_xxx<___xxx__xx_x_x_x_xxxx_x>) linkTypeNode)._x_xxxx__xxxx____x_x);

							foreach(_xxxx__x___x__x___x_x_x_<___xxx__xx_x_x_x_xxxx_x, System.Guid> child in ((__x_xx_x_____xxxxx_xxx<___xxx__xx_x_x_x_xxxx_x>) linkTypeNode).__xx__x_xx_____x__xxxxx()){
								result._xxxx__xxx__xxx_x_xx_xxx.Add(((__x_xx_x_____xxxxx_xxx<___xxx__xx_x_x_x_xxxx_x>) child)._x_xxxx__xxxx____x_x);
							}
						}
					}
				}

				// A failure here returns at once with the errors, discarding everything gathered
				// so far.
				var attachments = __x___x_xxxx_xxxxx__x_(context, thought.Id, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_._xx_xxxx_xx_xxxxxxxxx__x);

				if(attachments.__x_x__x_xxxx__xxxx_____()){
					return ServiceResultBase<_x_xxx_x_x__xxx_x_xx____<_xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx_x_x___xx____x__>>.CreateError(attachments.Errors);
				}

				foreach(var at in attachments.Data.Attachments){
					result.___xx_x_____xx_xx__xx___.Add(at);
				}
			}

			// prune stragglers
			result.____x_x_x_x__xxx__xx____.RemoveWhere(e => e._____xx____x______x_x_x__xx_x);

			// load the attachments of every collected thought and link
			var types = new System.Collections.Generic.HashSet<System.Guid>();
			// types holds the ids of the collected tags and types left after pruning. toTypes adds
			// the ids of links and link types, so those are looked up with the Link meaning.
			var toTypes = new System.Collections.Generic.HashSet<System.Guid>();

			types.UnionWith(result.____x_x_x_x__xxx__xx____.Select(e => e.Id));
			toTypes.UnionWith(types);
			toTypes.UnionWith(result.____xx___xxxx_xx_xxx___.Select(e => e.Id));
			toTypes.UnionWith(result._xxxx__xxx__xxx_x_xx_xxx.Select(e => e.Id));

			// Each id costs one attachment lookup. The first failure returns its errors, dropping
			// the rest of the result.
			foreach(var ti in toTypes){
				var meaning = types.Contains(ti)
					? _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Thought
					: _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Link;

				var ownerAttachments = __x___x_xxxx_xxxxx__x_(context, ti, meaning);

				if(ownerAttachments.__x_x__x_xxxx__xxxx_____()){
					return ServiceResultBase<_x_xxx_x_x__xxx_x_xx____<_xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx_x_x___xx____x__>>.CreateError(ownerAttachments.Errors);
				}

				foreach(var item in ownerAttachments.Data.Attachments){
					result.___xx_x_____xx_xx__xx___.Add(item);
				}
			}

			// Each group's dictionary is flattened into a set of its thoughts; the group ids
			// themselves are not kept.
			foreach(var comp in thoughts){
				var subgraph = new System.Collections.Generic.HashSet<___xxxxx_x_xx___xx__xx_>();

				foreach(var kvp in comp.Value){
					subgraph.Add(kvp.Value);
				}

				result.__x_xx_xxxx__x_x__xx__x.Add(subgraph);
			}

			// Reaching this line means no attachment load failed, so the gathered result is
			// wrapped as a success.
			return _x_xxx_x_x__xxx_x_xx____<_xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx_x_x___xx____x__>._xx_xxx_x_xx_x__x____x_(result);
		}
	}
}
