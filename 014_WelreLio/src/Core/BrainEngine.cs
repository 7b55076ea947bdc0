/*
 * Validates and classifies a proposed link between two thoughts, and looks up statements and type
 * links through the context's repository and cache. CheckCompatibility turns a relation and the
 * kinds of both thoughts into a Meaning. It returns the possibly swapped endpoints and final
 * relation through out parameters. It can also delete the right thought's existing type group or
 * hierarchy link before a replacement. GetStatements resolves ids into entities and hands off to
 * another overload, and HasTypeLink decides whether an existing link in either direction touches a
 * Type thought.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Model;
using WelreLio.Core.Results;

namespace WelreLio.Core {
    
    public partial class BrainEngine
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string Decode(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// The out values are the result and the returned Result carries only success or errors, so
        /// callers must read left, right, finalRelation, meaning and swapped rather than first,
        /// second and relation.
        /// </summary>
        private Result CheckCompatibility(BrainContext context, Thought first, Thought second, Relation relation, out Thought left, out Thought right, out Relation finalRelation, out Meaning meaning, out bool swapped, bool replaceType)
        { 
            meaning = Meaning.Undefined;
            swapped = false;
            left = first;
            right = second;
            finalRelation = relation;
            // Linking a thought to itself is rejected before the relation is examined.
            if (left.Id == right.Id) {
                return Outcome<Result>.Fail(new string[] { Decode(")íëóôú\u0086ÙÛ\u009B®\u00A0¾¼þ\u0091\u0083Ó\u008Ejl0d\u007FHI\u0013N)':15\u0010", "/Ç_&ÁLl]§y") });
            }
            // LeftDirectional and the default relation are both rejected here, so later branches
            // see only Equality, RightDirectional, RightExchange or other values.
            if (finalRelation == Relation.LeftDirectional || finalRelation == default(Relation)) {
                return Outcome<Result>.Fail(new string[] { Decode("eLZU-=p;7\u000B\u0007S", "Kl0>¥\u0091Ë¨L¬h?bl-\u0083\u00148") });
            }
            Thought a;
            // RightExchange is normalised by swapping the endpoints and treating the pair as
            // Equality, and swapped records this for the caller.
            if (finalRelation == Relation.RightExchange) {
                a = left;
                left = right;
                right = a;
                finalRelation = Relation.Equality;
                swapped = true;
            }
            ThoughtKind c = left.Kind;
            ThoughtKind o = right.Kind;
            // An Event on either side fails at once, whatever the relation.
            if (c == ThoughtKind.Event || o == ThoughtKind.Event)
                return Outcome<Result>.Fail(new string[] { Decode("Öð\u0085ÍÇÎ¤¥¿¢ý\u0090\u0084Ò\u009Asmnbx\u0004B\\O!+'1|\u000F\u0003\u001F\u0013_ñìç»ÐÌÁÂÛ¶¸¶¾ÁÅÏ\u0093\u008B`bg:U@@CZ,?r2\t\t\n\u0006\\âøô¸óÃÊÕØ»é¿¹²\u009C", "") });
            // This default error is returned later if no meaning is chosen; only the
            // Type-with-Equality branch replaces it.
            string s = Decode("Öð\u0085ÍÇÎ¤¥¿¢ý\u0090\u0084Ò\u009Asmnbx\u0004B\\O!+'1|\u000F\u0003\u001F\u0013_ñìç»ÐÌÁÂÛ¶¸¶¾ÁÅÏ\u0083\u0093nb|mO\u0008_DR&'74", "?pxoÝ\u001De\u0083iûm\u000C¾üA");
            // Normal and System left thoughts give a statement under any remaining relation, and a
            // Tag or Type left thought needs Equality or RightDirectional.
            if (c == ThoughtKind.Normal) meaning = Meaning.Statement;
            else if (c == ThoughtKind.System) meaning = Meaning.SystemStatement;
            // タグ文
            else if (c == ThoughtKind.Tag) {
                // タググループを作る
                if (finalRelation == Relation.Equality) {
                    // For example, Tag on the left, Normal on the right and Equality give
                    // TagGroup. With RightDirectional the same pair gives Statement instead.
                    if (o == ThoughtKind.Normal || o == ThoughtKind.Type) meaning = Meaning.TagGroup;
                    else if (o == ThoughtKind.Tag) meaning = Meaning.TagHierarchy;
                }
                // タググループにタグをつける
                else if (finalRelation == Relation.RightDirectional) meaning = Meaning.Statement;
            }
            // 型文
            else if (c == ThoughtKind.Type) {
                // 型グループを作る
                if (finalRelation == Relation.Equality) {
                    // For example, Type on the left, Tag on the right and Equality set no meaning
                    // and switch s to this branch's message, so the check at 64 fails with it.
                    if (o == ThoughtKind.Normal) meaning = Meaning.TypeGroup;
                    else if (o == ThoughtKind.Type) meaning = Meaning.TypeHierarchy;
                    else s = Decode("\u00142C\u000B\u0005\u000C\u001Aëýà»ÖÆ\u0090ÔÌ\u00A0\u00AD§¿Á\u0081\u0081\u0080\u009Ciew:MAA]\u001D3*!y\u0012\u0002\u001F\0\u0019ðþôü¿\u008B\u008DÀÚ¥é³¶°\u008B\u0083\u0087Ú`l0v>FDZV%h 0}\u0005K\u0006\0ðâ", "");
                }
                // 型文に要素追加
                else if (finalRelation == Relation.RightDirectional) meaning = Meaning.Statement;
            }
            // This is reached when no branch assigned a meaning, for example a Tag left thought
            // with an Event-free but unsupported right kind.
            if (meaning == default(Meaning)) return Outcome<Result>.Fail(new string[] { s });
            // A hierarchy link is refused when left already appears among right's descendants in
            // the cached hierarchy of that kind.
            if (meaning == Meaning.TypeHierarchy && GetHierarchy(context.Cache, ThoughtKind.Type).Item.GetDescendants(right.Id).Contains(left.Id)) return Outcome<Result>.Fail(new string[] { Decode("·¹©óöþµ¸¾©àãÛÕÏÔÆÐ¿ÉÌ^ó ¡¼üÉÊ¾¿¶×®¬ÆÇÙÓÍÅÅÎÎ\u0088¨²¸¬®£¸ÑûÐÜúÿ\u0081°øºãß»âù\u0012c", " !YVtc") });
            if (meaning == Meaning.TagHierarchy && GetHierarchy(context.Cache, ThoughtKind.Tag).Item.GetDescendants(right.Id).Contains(left.Id)) return Outcome<Result>.Fail(new string[] { Decode("ZL\tQCJ !#.A\u001C\0V\u001EöîóíÅ\u0087ÇÛÊ¢¦¸¼ÿ\u008A\u0084\u009A\u0090#}pk?THEN':$2:EAS\u0019øëãÿþ\u0084ßÓÞ³", "\u009F\u001B\u0004\\éD") });
            // With replaceType, this check writes to the repository. It removes the old group or
            // hierarchy link on right so that the new one takes its place.
            if (replaceType) {
                if (meaning == Meaning.TypeHierarchy || meaning == Meaning.TypeGroup) {
                    List<Link> t = context.Repository.GetLinks(right.Id, ThoughtKind.Type).Where(l => l.Meaning == Meaning.TypeGroup ||
                        l.Meaning == Meaning.TypeHierarchy).ToList();
                    if (t.Count > 0) {
                        // Only the first matching link is considered. If it already comes from
                        // left, the request duplicates it and fails without deleting anything.
                        Link existing = t[0];
                        if (existing.ThoughtIdA == left.Id) return Outcome<Result>.Fail(new string[] { Decode("âçÜÞ §ÊÍ¦¦·´³²£\u00AA©äıÀ¹ìâì°¹·Å¼¾¬Ç\u0080\t0-\u001F$4²»Ä±<?,.:=", "¤ÂÃ\u0082ÁÆÅÌàÌ+å\u0001\u00012") });
                        Result removed = DeleteLinks(context, new List<Guid>() { existing.Id });
                        // A failed deletion passes its own errors up unchanged.
                        if (!removed.IsSuccess()) return Outcome<Result>.Fail(removed.Errors);
                    }
                }
            }
            return Result.Success(null);
        }

        private StatementsResult GetStatements(BrainContext context, Guid thoughtId, List<Guid> thoughtIds, Relation relation, bool includeAll, Dictionary<Link, List<LinkProperty>> linkProperties = null, Dictionary<Guid, List<ThoughtProperty>> thoughtProperties = null, Dictionary<Guid, string> names = null, Dictionary<Guid, List<string>> aliases = null, Func<Guid, string> nameResolver = null)
        { 
            // Without a loaded cache, the lookup reports Disabled instead of touching the
            // repository.
            if (!context.Cache.IsLoaded) {
                return Outcome<StatementsResult>.Disabled();
            }
            _ = context.Session;
            // Find is tried first and Load is used only when Find returns null.
            Thought thought = context.Repository.Find<Thought>(thoughtId);
            if (thought == null) {
                thought = context.Repository.Load<Thought>(thoughtId);
            }
            List<Thought> thoughts = context.Repository.GetThoughts(thoughtIds, true);
            return GetStatements(context, thought, thoughts, relation, includeAll, linkProperties, thoughtProperties, names, aliases, nameResolver);
        }

        private bool HasTypeLink(BrainContext context, Thought first, Thought second)
        { 
            // The link is looked up in both orders, so either argument order finds it.
            Link link = context.Repository.GetLink(first.Id, second.Id) ?? context.Repository.GetLink(second.Id, first.Id);
            if (link == null) {
                return false;
            }
            // The two thoughts are swapped so that first always names the link's ThoughtIdA side.
            if (link.ThoughtIdA != first.Id) {
                Thought other = second;
                second = first;
                first = other;
            }
            // RightDirectional counts if either end is a Type. Equality checks only the B side,
            // and any other relation checks only the A side.
            if (link.Relation == Relation.RightDirectional) {
                if (first.Kind == ThoughtKind.Type || second.Kind == ThoughtKind.Type) {
                    return true;
                }
            }
            else if ((link.Relation == Relation.Equality ? second : first).Kind == ThoughtKind.Type) {
                return true;
            }
            return false;
        }
    }
}
