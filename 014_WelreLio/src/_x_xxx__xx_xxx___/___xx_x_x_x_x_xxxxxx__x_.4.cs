/*
 * Creates, links, unlinks and re-links thought nodes, and returns the outcome as operation or node
 * results. Most public methods first check a flag on the services object and stop early when it is
 * false. Name-based methods look a node up in a list fetched from the services, create it as a Tag
 * or Type node when no name matches, and then pass the child ids to the id-based overload, which
 * does the actual linking. The removal and typing methods end by passing every given child id to
 * the same services member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.___;
using WelreLio._xx_x___x_x_x_xx_x_x__x_.___xxx_xx_xx__x__;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___.ServiceResults;
using WelreLio._x_xxx__xx_xxx___._xx___xxxxx_x___xx_xx_;
using WelreLio._x_x_x_x____x__x__xxx_xx__.___x__xxxx;
using WelreLio._x_x_x___x_x_x___.___xxxxx_xxx;
using WelreLio._x___xx_xxx_x_x_________x__._x_x__x__xxxx_xx;
using WelreLio.Systems.Additional;
using OperationResult = WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx;
using NodeResult = WelreLio._x_xxx__xx_xxx___.ServiceResults.__x_xx___x__x____x_x___;
using NodeListResult = WelreLio._x_xxx__xx_xxx___.ServiceResults.__x__xxx__xx_x___xx___xx;
using ThoughtEntity = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_;
using LinkEntity = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x;
using RelationKind = WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___;

namespace WelreLio._x_xxx__xx_xxx___
{
    public partial class ___xx_x_x_x_x_xxxxxx__x_
    {
        /// <summary>
        /// Makes no flag check. Each node is loaded, then the same helper runs twice: once with the
        /// child relationship and true, then with the parent relationship and false. The entity is
        /// updated after that. Success is returned even when nodeIds is empty.
        /// </summary>
        public OperationResult _x_xxx_____xx_x__x_xx_xx(___x_____x_xxxx__xxxxxxx services, List<Guid> nodeIds, RelationKind? parentRelationship, RelationKind? childRelationship)
        {
            services._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("", ""), System.Array.Empty<string>());
            foreach (var nodeId in nodeIds)
            {
                var thought = _x_xxx_xx__x_x_x____xx_(services.__x_xx_x__xxxxxx_xxx_xx, nodeId).Thought;

                // The child call runs before the parent call, and both use the thought loaded
                // above.
                _xxx_x___xx___xx__x_x_x_(services, thought.Id, childRelationship, true);
                _xxx_x___xx___xx__x_x_x_(services, thought.Id, parentRelationship, false);

                services.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.___x__x___xxx___xx_xxx__(__x_x_x____x_x____xx_xx.___xxx__x__x____xxxxxx_x._x_xxx__x__xxxxx_xxxx(thought.Id));
                services.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx<ThoughtEntity>(thought, _xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Update);
            }

            return OperationResult.___xx_x___xx______xx__(null);
        }

        /// <summary>
        /// The result carries the id and the new-node flag of the last name segment only. Every
        /// segment is still resolved and linked. For example, "a; b" gives the segments "a" and "
        /// b"; "b" is handled last, so its id is returned.
        /// </summary>
        public NodeResult _xxx_xxx__xx____xxxx_xx(___x_____x_xxxx__xxxxxxx services, List<Guid> childIds, string nodeNames, bool normalizeNames)
        {
            if (!services.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
                return ServiceResults.ServiceResultBase<NodeResult>._xxx_x_xx_xx_x_xx_x___x();

            NodeListResult xmlNested = _x_______x_x____xxx___x(services.__x_xx_x__xxxxxx_xxx_xx);
            if (!xmlNested.Succeeded())
                return ServiceResults.ServiceResultBase<NodeResult>.CreateError(xmlNested.Errors);

            var thoughts = xmlNested.Thoughts;
            // StringSplitOptions.None keeps empty entries, so "a;;b" yields three segments. The
            // middle one is empty after trimming.
            var relationshipNodes = nodeNames.Split(';', StringSplitOptions.None);
            var resultId = Guid.Empty;
            var isNew = false;

            for (int i = 0; i < relationshipNodes.Length; i++)
            {
                var nodeRelationship = relationshipNodes[i].Trim();
                // Normalizing is done before the lookup, so the match uses the normalized form.
                nodeRelationship = normalizeNames ? __x_xxxxx__xxx__x_____.__xx__x_xx_x___xx_x(nodeRelationship) : nodeRelationship;

                // The match ignores case under the current culture, so "Work" finds an existing
                // "work" node. Only the first match is used.
                var nodeForRelationship = thoughts.FirstOrDefault(thought => string.Equals(thought.Name, nodeRelationship, StringComparison.CurrentCultureIgnoreCase));

                if (nodeForRelationship == null)
                {
                    nodeNames = __x_xxxxx__xxx__x_____._x_xx_xx_x__x_xx____x(nodeNames);
                    // The node is created from the trimmed, possibly normalized segment. It is
                    // made as a Tag-kind node.
                    var result = ___x_xxx__xx_xxxx(services, nodeRelationship, null, _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_._x___xx__xxxx__x_x__xxx, _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Tag, null, null);
                    if (!result.Succeeded())
                        return ServiceResults.ServiceResultBase<NodeResult>.CreateError(result.Errors);

                    nodeForRelationship = result.Thought;
                    resultId = result.Thought.Id;

                    isNew = true;
                }
                else
                {
                    resultId = nodeForRelationship.Id;
                    isNew = false;
                }

                // With an empty childIds list, names are only resolved or created and nothing is
                // linked.
                if (childIds.Count > 0)
                {
                    // The overload is called once per segment, so the same children are linked to
                    // every named node. The first failure ends the loop, and links already made
                    // are kept.
                    var children_relationship_result = _xxx_xxx__xx____xxxx_xx(services, childIds, nodeForRelationship.Id);
                    if (!children_relationship_result.Succeeded())
                        return ServiceResults.ServiceResultBase<NodeResult>.CreateError(children_relationship_result.Errors);
                }
            }

            return NodeResult._xx_____x_x____xxxxx_x(resultId, isNew);
        }

        /// <summary>
        /// Linking goes through a helper given the parent id, the child ids and true. On success
        /// the parent id is returned with the new-node flag always false.
        /// </summary>
        public NodeResult _xxx_xxx__xx____xxxx_xx(___x_____x_xxxx__xxxxxxx services, List<Guid> childIds, Guid parentId)
        {
            if (!services.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
                return ServiceResults.ServiceResultBase<NodeResult>._xxx_x_xx_xx_x_xx_x___x();

            var xmlNested = _xxx_x___xxxxx_x_xx_x__(services, parentId, childIds, _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.___xxxxx__xxx_xx__x____x, true);
            if (xmlNested.Succeeded())
                return NodeResult._xx_____x_x____xxxxx_x(parentId, false);
            return ServiceResults.ServiceResultBase<NodeResult>.CreateError(xmlNested.Errors);
        }

        /// <summary>
        /// For each child, only the first Tag link whose ThoughtIdA equals the parent is removed.
        /// Children with no such link are skipped without error.
        /// </summary>
        public OperationResult _____xx___xx_xxx_x__x__(___x_____x_xxxx__xxxxxxx services, List<Guid> childIds, Guid parentId)
        {
            if (!services.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
                return ServiceResults.ServiceResultBase<OperationResult>._xxx_x_xx_xx_x_xx_x___x();
            services._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_(".ìíÿ¹ÌÀÁÜÌ¤\u009C®±", "\u0090gy\n"), System.Array.Empty<string>());
            foreach (var childId in childIds)
            {
                LinkEntity link = services._xxx__xx_x_x_x___x._xx__x_x_xxx_x__xx_x_x_x(childId, _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Tag).FirstOrDefault(candidate => candidate.ThoughtIdA == parentId);
                if (link != null)
                {
                    // The result of the removal is not checked, so the loop goes on to the next
                    // child either way.
                    _xxx_xxx__x____xxx___xx(services, new List<Guid>() { link.Id });
                }
            }

            // Every child id is passed here, including those with no matching link.
            services.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(childIds.ToArray());

            return OperationResult.___xx_x___xx______xx__(null);
        }

        /// <summary>
        /// When a type is created and there are no children, IsNew is false.
        /// </summary>
        public NodeResult __x__xx_xx_x______xx_(___x_____x_xxxx__xxxxxxx services, List<Guid> childIds, string typeName, bool normalizeName)
        {
            if (!services.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
                return ServiceResults.ServiceResultBase<NodeResult>._xxx_x_xx_xx_x_xx_x___x();

            NodeListResult xmlNested = __xxx__xxxx__x_x_xxxxx_x(services.__x_xx_x__xxxxxx_xxx_xx);
            if (!xmlNested.Succeeded())
                return ServiceResults.ServiceResultBase<NodeResult>.CreateError(xmlNested.Errors);

            typeName = normalizeName ? __x_xxxxx__xxx__x_____.__xx__x_xx_x___xx_x(typeName) : typeName;
            ThoughtEntity typeThought = null;
            bool isNew;

            // The loop stops at the first name that matches, ignoring case under the current
            // culture.
            foreach (var thought in xmlNested.Thoughts)
            {
                if (string.Equals(thought.Name, typeName, StringComparison.CurrentCultureIgnoreCase))
                {
                    typeThought = thought;
                    break;
                }
            }

            isNew = typeThought == null;
            if (typeThought == null)
            {
                services._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("\u009F¿¼°È®\u0086\u009Eb~tLfVH", "\nø\\kJg9J\u0082iv«\u0093·o\u001B\u008E"), System.Array.Empty<string>());
                // The name is passed through a second helper before creating, so the stored name
                // may differ from the name that was looked up.
                typeName = __x_xxxxx__xxx__x_____._x_xx_xx_x__x_xx____x(typeName);
                var result = ___x_xxx__xx_xxxx(services, typeName, null, _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_._x___xx__xxxx__x_x__xxx, _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Type, null, null);
                if (!result.Succeeded())
                    return ServiceResults.ServiceResultBase<NodeResult>.CreateError(result.Errors);
                typeThought = result.Thought;

                services.____xxxx__x__x____x_x_x.__xx__xxx_xx_x_xxx_xx();
            }

            if (childIds.Count > 0)
            {
                // The overload always reports IsNew as false, so it is overwritten with whether
                // this call created the type.
                var typeResult = __x__xx_xx_x______xx_(services, childIds, typeThought.Id);
                typeResult.IsNew = isNew;
                return typeResult;
            }

            return NodeResult._xx_____x_x____xxxxx_x(typeThought.Id, false);
        }

        public NodeResult __x__xx_xx_x______xx_(___x_____x_xxxx__xxxxxxx services, List<Guid> childIds, Guid typeId)
        {
            if (!services.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
                return ServiceResults.ServiceResultBase<NodeResult>._xxx_x_xx_xx_x_xx_x___x();

            services._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("", ""), System.Array.Empty<string>());
            // The type is first fetched through one accessor. When that gives null, a second
            // accessor is tried.
            var nodeForRelationship = services._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<ThoughtEntity>(typeId);
            if (nodeForRelationship == null)
            {
                nodeForRelationship = services._xxx__xx_x_x_x___x._xx___xxxx__x_x_<ThoughtEntity>(typeId);
            }

            var children = services._xxx__xx_x_x_x___x._xx_____xx_xxxxxxxxxx___(childIds, false);

            // Children whose TypeId already equals typeId are collected first, then removed in one
            // pass with RemoveAll. This way the list is not changed while the foreach runs over
            // it. A child with a null TypeId always stays.
            var typesWithMatchingIds = new HashSet<ThoughtEntity>();

            foreach (var child in children)
            {
                if (child.TypeId.HasValue && child.TypeId == typeId)
                {
                    typesWithMatchingIds.Add(child);
                }
            }

            children.RemoveAll(child => typesWithMatchingIds.Contains(child));

            // If every child already has this type, no linking helper is called and the method
            // goes straight to the step after.
            if (children.Count > 0)
            {
                var result = _xxx_x___xxxxx_x_xx_x__(services, nodeForRelationship, children, _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.___xxxxx__xxx_xx__x____x, true);

                // The errors are returned only when this check on the link result holds.
                if (result.__x_x__x_xxxx__xxxx_____())
                    return ServiceResults.ServiceResultBase<NodeResult>.CreateError(result.Errors);
            }

            // All given child ids are passed here, including children skipped because they already
            // had the type.
            services.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(childIds.ToArray());

            return NodeResult._xx_____x_x____xxxxx_x(typeId, false);
        }

        /// <summary>
        /// For each child, the first Type link with either of the two listed meanings is removed.
        /// </summary>
        public OperationResult __x_x___x__x______x_xx_x(___x_____x_xxxx__xxxxxxx services, List<Guid> childIds)
        {
            if (!services.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
                return ServiceResults.ServiceResultBase<OperationResult>._xxx_x_xx_xx_x_xx_x___x();

            // An empty list returns success before the services call below is reached.
            if (childIds.Count == 0)
                return OperationResult.___xx_x___xx______xx__(null);

            services._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("", ""), System.Array.Empty<string>());

            foreach (var childNodeId in childIds)
            {
                LinkEntity relation = services._xxx__xx_x_x_x___x._xx__x_x_xxx_x__xx_x_x_x(childNodeId, _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Type).FirstOrDefault(link => link.Meaning == _xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx__x_____x__xx__._xx_xxx__x__xx__x_x_xx_x || link.Meaning == _xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx__x_____x__xx__.___xxx_xxxxxx____xxx_xx);
                if (relation != null)
                {
                    var result = _xxx_xxx__x____xxx___xx(services, new List<Guid>() { relation.Id });

                    // The first failed removal is returned as it stands. Links removed for earlier
                    // children stay removed, and the final services call is not reached.
                    if (!result.Succeeded())
                        return result;
                }
            }

            // This runs only after every removal has succeeded or been skipped.
            services.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(childIds.ToArray());

            return OperationResult.___xx_x___xx______xx__(null);
        }
    }

}
