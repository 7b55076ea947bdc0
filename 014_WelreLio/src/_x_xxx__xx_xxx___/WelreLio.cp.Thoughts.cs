/*
 * Four service operations on thoughts and attachments in a brain, each starting with a boolean
 * flag check on the brain that returns an early result when the flag is false. RememberThoughts
 * loads the requested thoughts, clears ForgottenDateTime on those that have one, and records each
 * change. LinkThoughtsToTarget links each source thought to one target, reusing and updating a
 * link that already exists and creating one otherwise. The two attachment methods load an
 * attachment record by id and pass it to a static helper, which either copies its content to a
 * stream or returns it.
 */
namespace WelreLio._x_xxx__xx_xxx___;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using Humanizer;

public partial class ___xx_x_x_x_x_xxxxxx__x_
{
	/// <summary>
	/// Returns the loader's errors if loading fails and a null error list if the loop throws,
	/// unless a debugger is attached. Otherwise it returns a success result.
	/// </summary>
	public WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx RememberThoughts(___x_____x_xxxx__xxxxxxx context,List<Guid> thoughtIds)
    {
        if (!context.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
        {
            return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>._xxx_x_xx_xx_x_xx_x___x();
        }
        // Wrapping the ids in a HashSet drops duplicate ids before loading, so a thought listed
        // twice is processed once.
        WelreLio._x_xxx__xx_xxx___.ServiceResults.__x__xxx__xx_x___xx___xx mono_ret = _xxxxx__x___xx_x_xxx_xxx(context.__x_xx_x__xxxxxx_xxx_xx, new HashSet<Guid>(thoughtIds),true);
        if (!mono_ret.Succeeded()) {
            return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>.CreateError(mono_ret.Errors);
        }

        List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> thoughts = mono_ret.Thoughts;
        // With exactly one thought, its Name is passed as the single argument. For zero or several
        // thoughts, an empty argument array is passed instead.
        if (thoughts.Count == 1)
        {
            context._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("Ýáòò\u008Aù×Ô¥ª¬°®·\u0082\u009E\u008Dgoz", ""),new string[]{thoughts[0].Name});
        }
        else
        {
            context._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("", "X\u001C$E°þG!\u009Bàl"),Array.Empty<string>());
        }
        try
        {
            foreach (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ thought in thoughts)
            {
                DateTime? forgottenDateTime = thought.ForgottenDateTime;
                // Thoughts without a ForgottenDateTime are skipped without any call. Asking to
                // remember an already remembered thought does nothing and still succeeds.
                if (forgottenDateTime.HasValue)
                {
                    // The call taking Update runs before ForgottenDateTime is cleared, and the
                    // second call with Update runs after the save. Together they bracket the
                    // change, so moving either one past the mutation changes what each receives.
                    context.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.___x__x___xxx___xx_xxx__(WelreLio._x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx.___xxx__x__x____xxxxxx_x._x_xxx__x__xxxxx_xxxx(thought.Id));
                    context.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx(thought,WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Update);
                    WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ rememberedThought = thought;
                    // rememberedThought refers to the same object as thought, so clearing it
                    // through the local variable also changes the thought that is saved next.
                    forgottenDateTime = default(DateTime?);
                    rememberedThought.ForgottenDateTime = forgottenDateTime;
                    context._xxx__xx_x_x_x___x.__x_x__x__xxxx_xxxxx_(thought,true,false);
                    // Records the Remembered event for this thought, with both optional string
                    // arguments left null.
                    ___xxxxx_xxx___x__xxx(context,(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_xx________xx_x__xx)thought, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.Remembered,(string)null,(string)null);
                    context.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____(thought, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Update);
                }
            }
            // Passes the caller's original list, not the de-duplicated set. It also includes ids
            // that were skipped because they were not forgotten.
            context.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(thoughtIds.ToArray());
            return WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx.___xx_x___xx______xx__(null);
        }
        catch (Exception exception) {
            __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("÷£ç", ""),new object[]{exception}),7315);
            // Rethrowing only under a debugger keeps the original stack trace during debugging.
            // Otherwise the exception is logged and converted into an error result.
            if (System.Diagnostics.Debugger.IsAttached) {
                throw;
            }

            return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>.CreateError((List<string>)null);
        }
    }

    /// <summary>
    /// Returns the ids of every link created or updated. If none succeeded, it returns an error
    /// built from the collected messages instead.
    /// </summary>
    public WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<List<Guid>> LinkThoughtsToTarget(___x_____x_xxxx__xxxxxxx context,List<Guid> sourceThoughtIds,Guid targetThoughtId,WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_ relation)
    {
        __x_x___x_xx__xxx__x_ brain = context.__x_xx_x__xxxxxx_xxx_xx;
        if (!brain.__xx____x_xx_xxx__xxx___)
        {
            return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<List<Guid>>>._xxx_x_xx_xx_x_xx_x___x();
        }
        List<string> errors = new List<string>();
        List<Guid> linkIds = new List<Guid>();
        // Source thoughts are loaded once. Each id is then matched against this list, so an id
        // with no loaded thought is skipped silently.
        List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> sourceThoughts = context._xxx__xx_x_x_x___x.
            _xx_____xx_xxxxxxxxxx___(sourceThoughtIds, true).ToList();
        List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> typeThoughts = sourceThoughts.Where(thought => thought.Kind == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Type).ToList();
        // Type-kind sources are ordered by their position in sourceThoughtIds. The last one in
        // caller order is what the filter below compares against.
        List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> orderedTypeThoughts = typeThoughts.OrderBy(thought =>sourceThoughtIds.IndexOf(thought.Id)).ToList();
        using (var enumerator = sourceThoughtIds.GetEnumerator())
        {
            while (enumerator.MoveNext()) {
                Guid sourceThoughtId = enumerator.Current;
                WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ sourceThought = sourceThoughts.FirstOrDefault(thought => thought.Id == sourceThoughtId);
                if (sourceThought is { })
                {
                    // With that particular relation and two or more type-kind sources, only the
                    // type-kind source that comes last is linked. Non-type sources are always
                    // linked. Example: ids [T1, N, T2] with T1 and T2 type-kind gives links for N
                    // and T2 only.
                    if (relation != WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.___xxxxx__xxx_xx__x____x || (typeThoughts.Count <= 1 || !typeThoughts.Contains(sourceThought) || !(sourceThoughtId != orderedTypeThoughts.Last().Id)))
                    {
                        // A link counts as matching in either direction, with the source as A and
                        // the target as B or the other way round.
                        List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x> links = context._xxx__xx_x_x_x___x.__xxxx_xx_x_xx_xx_x__x_x
                            (sourceThoughtId)
                            .Where(link => (link.ThoughtIdA == sourceThoughtId && link.ThoughtIdB == targetThoughtId) || (link.ThoughtIdB == sourceThoughtId && link.ThoughtIdA == targetThoughtId)).ToList();
                        WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x existingLink;
                        // When several links join the same pair, the first is kept and the rest
                        // are passed by id to a helper. This leaves at most one link to update.
                        if (links.Count > 1)
                        {
                            List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x> duplicateLinks = links.GetRange(1, links.Count - 1);
                            foreach (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x item in duplicateLinks) {links.Remove(item); }
                            List<Guid> duplicateLinkIds = duplicateLinks.Select(link =>link.Id).ToList();
                            _xxx_xxx__x____xxx___xx(context,duplicateLinkIds);
                        }
                        existingLink = links.Count > 0 ? links[0] : null;
                        if (existingLink is { })
                        {
                            Guid thoughtIdA; Guid thoughtIdB; WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_ linkRelation;
                            // The update keeps the stored orientation of the existing link. If the
                            // source is stored as B, the ids are swapped and the relation is
                            // passed through a static conversion on the link type so that it
                            // matches the reversed direction.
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
                                linkRelation = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x.____________xxx__xx_xx_x(relation);
                            }

                            WelreLio._x_xxx__xx_xxx___.ServiceResults._xx__x___x__x_xx__xxxxxx updateResult = __x_____xx_xx_x_xx_xxx(context,existingLink.Id,thoughtIdA,thoughtIdB,linkRelation);
                            if (updateResult.Succeeded()) {
                                linkIds.Add(existingLink.Id);
                            } else {
                                errors.AddRange(updateResult.Errors);
                            }
                        }
                        else
                        {
                            // No link exists yet, so one is created from the source to a
                            // single-element target list using the requested relation.
                            WelreLio._x_xxx__xx_xxx___.ServiceResults.__x_xx___x__x____x_x___ createResult = _x__x____x_x_xx_x_xx___(context,sourceThoughtId,new List<Guid> {targetThoughtId},relation);
                            if (createResult.Succeeded()) {
                                linkIds.Add(createResult.Id);
                            } else {
                                errors.AddRange(createResult.Errors);
                            }
                        }
                    }
                }
            }
        }

        // A single success wins. Errors from the other sources are dropped in that case. An empty
        // error list is returned when no id matched a thought or every source was filtered out.
        if (linkIds.Count > 0)
        {
            return WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<List<Guid>>._xx_xxx_x_xx_x__x____x_(linkIds);
        }
        return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<List<Guid>>>.CreateError(errors.ToArray());
    }
    /// <summary>
    /// The attachment is loaded through the context and handed, with false, to the copy helper. The
    /// stream belongs to the caller and is not disposed here.
    /// </summary>
    public WelreLio._x_xxx__xx_xxx___.ServiceResults.__x_x___x_____xx__xx___ CopyAttachmentToStream(___x_____x_xxxx__xxxxxxx context,Guid attachmentId,FileStream targetStream)
    {
        if (!context.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
        {
            return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__x_x___x_____xx__xx___>._xxx_x_xx_xx_x_xx_x___x();
        }
        WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ attachment = context._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__>(attachmentId);
        return _x__x___x____x____xx_x_x.___x_x_xx_x__x_x__xx__x_(context.__x_xx_x__xxxxxx_xxx_xx,attachment,targetStream,false);
    }
    public WelreLio._x_xxx__xx_xxx___.ServiceResults.___x__xxx_x__xxx_xx__xx GetAttachmentContent(__x_x___x_xx__xxx__x_ brain,Guid attachmentId)
    {
        // Unlike the other methods, this one checks a different flag and takes the brain directly
        // rather than a context.
        if (!brain._x__x_x_x___x_x_xx_xx_xx)
        {
            return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.___x__xxx_x__xxx_xx__xx>._xxx_x_xx_xx_x_xx_x___x();
        }
        WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ attachment;
        // The connection is opened only to load the attachment record and is disposed before the
        // helper reads the content. The helper therefore receives the attachment object and not
        // this connection.
        using (WelreLio._x_xxx__xx_xxx___.CoreStorage.______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(brain))
        {
            attachment = connection._xx___xx_x______xxxx_x<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__>(attachmentId);
        }
        return _x__x___x____x____xx_x_x.___xx_______xxx_xx_xxx__(brain,attachment);
    }
}
