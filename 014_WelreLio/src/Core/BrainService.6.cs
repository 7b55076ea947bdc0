/*
 * Handles link types and link reads for a brain session: creating a type-kind link, deleting a
 * type and clearing it from each link returned for it, and fetching one link, several links or the
 * link between two thoughts. Write methods take a BrainSession, check its Access flags, start an
 * operation with BeginOperation, record history before and after the store changes, flush the
 * pending history, log the change and raise notifier events. Read methods take a BrainAccess and
 * open a store over it for the call only. For public readers, they also require that GetThoughts
 * return both endpoint thoughts. Each method catches exceptions, logs them with a numeric code,
 * rethrows only when a debugger is attached, and otherwise returns a failure result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Common.Logging;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Core.Updates;

namespace WelreLio.Core {
    public partial class BrainService {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string Decrypt(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        public LinkResult CreateLinkType(
            BrainSession session,
            string name)
        {
            // Edit rights are checked before the feature flag, so a caller lacking both gets
            // NotAuthorized rather than a feature request.
            if(!session.Access.
                CanEdit)
                return ResultFactory<LinkResult>.NotAuthorized();
            // Without the types-and-tags feature, a feature request is raised and
            // FeatureNotAvailable is returned, and nothing is created.
            if(!session.Access.
                HasTypesAndTags) {
                __x___x__x_xx__xxx_x__x_.RequestFeature(
                    Feature.
                    TypesAndTags);
                return ResultFactory<LinkResult>.FeatureNotAvailable();
            }
            try {
                // The new link stands for a type: it takes the session's brain id, Kind Type and
                // the sanitized name. The stored and logged name is therefore the sanitized one,
                // not the caller's raw text.
                var tag = Link.Create();
                tag.BrainId =
                    session.
                        BrainId;
                tag.Kind = LinkKind.Type;
                name = TextUtil.
                    Sanitize(name);
                tag.Name = name;
                session.BeginOperation(
                    Decrypt("4\u0006\u000B\u0019SÇù÷øÔÂâÜÒ¨\u009E¨¨º", "Á\u0019o\u0017F"));
                // The history pairs a Delete before-state with an Insert after-state for the new
                // link. It is flushed before the store insert here, the reverse of the order
                // DeleteLinkType uses.
                session.History.RecordBefore
                <Link>(tag,
                        ChangeOperation.Delete);
                session.History.RecordAfter
                <Link>(tag,
                        ChangeOperation.Insert);
                session.History.Pending
                    .Flush();
                session.Store.Insert
                <Link>(tag);
                // The log entry goes from no old value to the new name.
                LogChange(session,
                    tag,
                    ChangeLog.ChangeKind.Created,
                    null,
                    tag.Name);
                session.Notifier.TypesChanged();
                return LinkResult.Success(tag);
            }
            catch(Exception ex) {
                // The error is logged with a numeric code. Outside a debugger, the exception
                // message becomes the failure result instead of propagating.
                _xxxxx_xx___xxxx__xx.Error(
                    LogText.Format(Decrypt(
                        "þ¼î", "Éû¡Ý"), ex), 6905);
                if(System.Diagnostics.Debugger.IsAttached)
                    throw;
                return ResultFactory<LinkResult>.Failure(ex.Message);
            }
        }

        /// <summary>
        /// Unlike CreateLinkType, only CanEdit is checked, so deleting a type does not require the
        /// types-and-tags feature.
        /// </summary>
        public OperationResult DeleteLinkType(
            BrainSession session,
            Guid typeId)
        {
            var e = session.Access;
            if(!e.CanEdit)
                return ResultFactory<OperationResult>.NotAuthorized();
            try {
                session.BeginOperation(
                    Decrypt("\u009C¾³±Ë¨\u0096\u0096g}u[wKGgC1-", "m\"\u00037P"));
                var tag = session.Store.
                    Get<Link>(typeId);
                // An unknown id ends the call with a failure whose message ends with the id.
                // BeginOperation has already run by this point.
                if(tag == null)
                    return ResultFactory<OperationResult>.Failure(
                        Decrypt("\u009A´\u008A\u0080Ò\u00ADxxj6sK_\u0012_/2 1|YJ",
                            "Ò\u001D9\u00ADm}\u0085k") + typeId.ToString());
                var cs = session.Store.
                    GetLinksOfType(typeId);
                // Each link of this type is retyped to Guid.Empty in this order: its before-state
                // is recorded while TypeId still names the type, the store is updated, a SetType
                // log goes from the type's name to null, the after-state is recorded, and a
                // LinkUpdate for the link is queued in the pending history.
                foreach(var row in cs) {
                    session.History.RecordBefore
                        <Link>
                        (row,
                            ChangeOperation.Update);
                    row.TypeId = Guid.Empty;
                    session.Store.
                        Update
                        <Link>
                        (row, true, false);
                    LogChange(session,
                        row,
                        ChangeLog.ChangeKind.SetType,
                        tag.Name,
                        null);
                    session.History.RecordAfter
                        <Link>
                        (row, ChangeOperation.Update);
                    session.History.Pending
                        .Enqueue(new LinkUpdate(row.Id));
                }
                // The type link itself is deleted and logged only after every link returned for it
                // has been cleared.
                session.Store.
                    Delete<Link>(tag);
                LogChange(session,
                    tag,
                    ChangeLog.ChangeKind.Deleted,
                    tag.Name,
                    null);
                // The deleted link is copied into a LinkType row and inserted. The history records
                // the LinkType as Delete-then-Insert and the Link as Insert-then-Delete, so the
                // single flush holds both sides of the change.
                var tt = LinkType.FromLink(tag);
                session.Store.
                    Insert<LinkType>(tt);
                session.History.RecordBefore
                    <LinkType>
                    (tt,
                        ChangeOperation.Delete);
                session.History.RecordBefore
                    <Link>
                    (tag,
                        ChangeOperation.Insert);
                session.History.RecordAfter
                    <LinkType>
                    (tt,
                        ChangeOperation.Insert);
                session.History.RecordAfter
                    <Link>
                    (tag,
                        ChangeOperation.Delete);
                session.History.Pending
                    .Flush();
                // Listeners hear of the removed type id, the changed type list, and the ids of the
                // links whose type was cleared.
                session.Notifier.LinksDeleted(
                    new[] { typeId });
                session.Notifier.TypesChanged();
                session.Notifier.LinksChanged
                    (cs.Select(
                        link => link.Id).
                        ToArray());
                return OperationResult.Ok(null);
            }
            catch(Exception ex) {
                // On failure, the call falls through to a Failure with a null error list rather
                // than the exception message.
                _xxxxx_xx___xxxx__xx.Error(
                    LogText.Format(Decrypt(
                        "Ë\u0087Ã", "\u00ADÔ¢\u008Bà\u001C"), ex), 6961);
                if(System.Diagnostics.Debugger.IsAttached)
                    throw;
            }
            return ResultFactory<OperationResult>.Failure((List<string>)null);
        }

        public LinkResult GetLink(
            BrainAccess access,
            Guid linkId)
        {
            if(!access.CanRead)
                return ResultFactory<LinkResult>.NotAuthorized();
            // The try sits inside the using, so the opened store is disposed on both the success
            // and failure paths.
            using(var e = __x___x_x__x_x__x____x__.Open(
                access))
                try {
                    var tag = e.Get<
                        Link>
                    (linkId);
                    if(tag == null)
                        return ResultFactory<LinkResult>.Failure(
                            Decrypt("ìÎÀÞ\u009C", "úç¯£")
                            + linkId + Decrypt(
                                ". ÆÝÎÇÏÆÔÑÉÇÎ Î.", "ÕjS\u0093\u009BJ"));
                    // A public reader may see a link only when GetThoughts returns both endpoints.
                    // A failed lookup passes its errors on, and any other count means not
                    // authorized. A self-link puts a single id in the set, yet the count must
                    // still be 2.
                    if(access.Role ==
                        BrainRole.PublicReader)
                    {
                        var er = GetThoughts(access,
                            new HashSet<Guid>(new []{ tag.ThoughtIdA, tag.ThoughtIdB }), true);
                        if (!er.IsSuccess())
                            return ResultFactory<LinkResult>.Failure(er.Errors);
                        if (er.Thoughts.Count != 2)
                            return ResultFactory<LinkResult>.NotAuthorized();
                    }
                    return LinkResult.Success(tag);
                }
                catch(Exception ex) {
                    _xxxxx_xx___xxxx__xx.Error(
                        LogText.Format(Decrypt("?{/",
                            "\u0088þsI_öÁ\u0084"), ex), 6997);
                    if(System.Diagnostics.Debugger.IsAttached)
                        throw;
                    return ResultFactory<LinkResult>.Failure(ex.Message);
                }
        }

        public LinksResult GetLinks(
            BrainAccess access,
            IEnumerable<Guid> linkIds)
        {
            if(!access.CanRead)
                return ResultFactory<LinksResult>.NotAuthorized();
            using(var e = __x___x_x__x_x__x____x__.Open(
                access))
                try {
                    var links = e.GetMany<Link>(linkIds);
                    // Public readers are checked link by link. The first link whose endpoints are
                    // not both returned ends the whole call, so no partial list comes back.
                    if(access.Role ==
                        BrainRole.PublicReader)
                        foreach(var tag in links) {
                            var er = GetThoughts(access,
                                new HashSet<Guid>(new []{ tag.ThoughtIdA, tag.ThoughtIdB }), true);
                            if (!er.IsSuccess())
                                return ResultFactory<LinksResult>.Failure(er.Errors);
                            if (er.Thoughts.Count != 2)
                                return ResultFactory<LinksResult>.NotAuthorized();
                        }
                    return LinksResult.FromLinks(
                        links);
                }
                catch(Exception ex) {
                    _xxxxx_xx___xxxx__xx.Error(
                        LogText.Format(Decrypt("\u009DÝ\u0089",
                            "D:À§@;ãp"), ex), 7022);
                    if(System.Diagnostics.Debugger.IsAttached)
                        throw;
                    // Errors here return a Failure with a null error list instead of the exception
                    // message.
                    return ResultFactory<LinksResult>.Failure((List<string>)null);
                }
        }

        public LinkResult GetLinkBetween(
            BrainAccess access,
            Guid thoughtIdA, Guid thoughtIdB,
            out bool reversed)
        {
            // reversed is set first so that every return, including the early ones, leaves it
            // false unless a reverse match is found.
            reversed = false;
            if(!access.CanRead)
                return ResultFactory<LinkResult>.NotAuthorized();
            using(var e = __x___x_x__x_x__x____x__.Open(
                access))
                try {
                    // For public readers, the endpoint check runs before any search, so the search
                    // is never reached when either thought is not returned.
                    if(access.Role ==
                        BrainRole.PublicReader)
                    {
                        var t = GetThoughts(access,
                            new HashSet<Guid>(new[] { 
                                thoughtIdA, thoughtIdB }), true);
                        if (!t.IsSuccess())
                            return ResultFactory<LinkResult>.Failure(t.Errors);
                        if (t.Thoughts.Count != 2)
                            return ResultFactory<LinkResult>.NotAuthorized();
                    }
                    // The A-to-B direction is tried first, and B-to-A only when that finds
                    // nothing. Example: if only a link from B to A exists, that link is returned
                    // with reversed true. If neither exists, the result is Success with a null
                    // link and reversed false.
                    var tag = e.FindLinkBetween(thoughtIdA, thoughtIdB);
                    if (tag == null) {
                        tag = e.FindLinkBetween(thoughtIdB, thoughtIdA);
                        reversed = tag != null;
                    }
                    return LinkResult.Success(tag);
                }
                catch(Exception ex) {
                    // The error is logged with a numeric code. Outside a debugger, the exception
                    // message becomes the failure result.
                    _xxxxx_xx___xxxx__xx.Error(
                        LogText.Format(Decrypt("É\u0089½",
                            "\u007FuÛá ©®Ñ{"), ex), 7062);
                    if(System.Diagnostics.Debugger.IsAttached)
                        throw;
                    return ResultFactory<LinkResult>.Failure(ex.Message);
                }
        }
    }
}
