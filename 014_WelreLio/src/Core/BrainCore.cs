/*
 * Reads the thoughts linked from a given thought and changes one property at a time on a single
 * link: its name, color, thickness or relation. Every setter follows the same order. It checks the
 * session, loads the link and begins an undoable action. It then records the link change,
 * invalidates its cache entry and begins update tracking. Only after that does it change the
 * property, save the link, log the old and new values to history and end tracking. Any exception
 * is logged and rethrown under an attached debugger, and otherwise returned as a failed result
 * carrying the exception message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.Core.Changes;
using WelreLio.Core.Connection;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Graphics;
using WelreLio.Sys.Logging;

namespace WelreLio.Core
{
    public partial class BrainCore
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string Decrypt(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Returns the ids at the B end of links from the request's thought, ordered by link
        /// modification time with each id once. Ids whose thoughts do not come back from
        /// LoadThoughts are dropped.
        /// </summary>
        public Result<List<Guid>> GetLinkedThoughtIds(BrainRequest request)
        {
            if (!request.CanConnect) return ResultFactory<Result<List<Guid>>>.NotConnected();
            // The using declaration disposes the connection when the method exits, including on
            // the early failure return.
            using var connection = _x_xx_xxx_xx__xxxxx__xxx.GetConnection(request);
            var thoughtIds = connection.Query(LinkQueries.FromThought(request.ThoughtId))
                .OrderBy(link => link.ModificationDateTime)
                .Select(link => link.ThoughtIdB)
                .Distinct()
                .ToList();

            // A load failure fails the whole call rather than returning an unfiltered list.
            var thoughtsResult = LoadThoughts(request, new HashSet<Guid>(thoughtIds), true);
            if (!thoughtsResult.IsSuccessful())
            {
                _xx__x_x_xx__xxx_xxxx___.Error(LogFormatter.Format(Decrypt("]C@\\RZe8<z\r\u0007\u000E\u0012]ðãýìÇÏÚÆ\u009C·¥ñ®¾\u008A\u0084\u0090\u009Awo1hvH^", ""), Array.Empty<object>()));
                return ResultFactory<Result<List<Guid>>>.Failed(new[] { Decrypt("åËØÔÚ¢í\u00A0´Â\u0085\u009F\u0096\u009A&y|tWNXCM", "Aäg\u0016cî#") });
            }

            // Intersect keeps the order of thoughtIds and drops ids with no loaded thought: ids
            // [C, B, D] with loaded thoughts {B, C} give [C, B].
            thoughtIds = thoughtIds.Intersect(thoughtsResult.Thoughts.Select(thought => thought.Id)).ToList();
            return Result<List<Guid>>.Success(thoughtIds);
        }

        #region UpdateLinkProperties

        /// <summary>
        /// Sets a normalized name on the link and records the old and new names in history.
        /// </summary>
        public LinkResult SetLinkName(BrainContext context, Guid linkId, string linkName)
        {
            if (!context.Session.IsOpen) return ResultFactory<LinkResult>.NotConnected();
            try
            {
                var link = context.Store.Get<Link>(linkId);
                // Normalizing happens before the undoable action begins, so an exception here
                // leaves no action or tracking started.
                linkName = NameNormalizer.Normalize(linkName);
                context.BeginUndoableAction(Decrypt("Scpt\u000CzUCr,\"8\u0014\0\u0005\n", "\u0018ôP¨2E\u00195t"), Array.Empty<string>());
                context.Sync.Changes.AddLink(new LinkChange(link.Id));
                context.Cache.InvalidateLinks(new[] { linkId });
                // Tracking begins only after the change is registered and the cache entry is
                // invalidated, and the property is changed between BeginTracking and EndTracking.
                context.Sync.BeginTracking(link, ChangeKind.Update);

                // The old name is captured before overwriting so history gets both values.
                var oldName = link.Name;
                link.Name = linkName;

                // Of the setters here, only this one passes true as the third Save argument.
                context.Store.Save(link, true, true, false);
                LogChange(context, link, EntityHistory.ChangeType.ChangedName, oldName, link.Name);
                context.Sync.EndTracking(link, ChangeKind.Update);

                return LinkResult.FromLink(link);
            }
            catch (Exception e)
            {
                _xx__x_x_xx__xxx_xxxx___.Error(LogFormatter.Format(Decrypt("à\u0092Ô", ""), new object[] { e }));
                // With a debugger attached the exception propagates instead of becoming a failed
                // result.
                if (Debugger.IsAttached) throw;
                return ResultFactory<LinkResult>.Failed(new[] { e.Message });
            }
        }

        /// <summary>
        /// A null linkColor is stored as is. Both the old and new values go through ColorToString
        /// so history holds comparable strings.
        /// </summary>
        public LinkResult SetLinkColor(BrainContext context, Guid linkId, BrainColor? linkColor)
        {
            if (!context.Session.IsOpen) return ResultFactory<LinkResult>.NotConnected();
            try
            {
                var link = context.Store.Get<Link>(linkId);
                context.BeginUndoableAction(Decrypt("", "ÐíÛí¸Lû¶k"), Array.Empty<string>());
                context.Sync.Changes.AddLink(new LinkChange(link.Id));
                context.Cache.InvalidateLinks(new[] { linkId });
                context.Sync.BeginTracking(link, ChangeKind.Update);

                var oldColor = ColorToString(link.Color);
                link.Color = linkColor;

                context.Store.Save(link, true, false, false);
                LogChange(context, link, EntityHistory.ChangeType.ChangedColor, oldColor, ColorToString(link.Color));
                context.Sync.EndTracking(link, ChangeKind.Update);

                return LinkResult.FromLink(link);
            }
            catch (Exception e)
            {
                _xx__x_x_xx__xxx_xxxx___.Error(LogFormatter.Format(Decrypt("d\u0016P", ""), new object[] { e }));
                if (Debugger.IsAttached) throw;
                return ResultFactory<LinkResult>.Failed(new[] { e.Message });
            }
        }

        /// <summary>
        /// The thickness is stored without any range check, and history records both values via
        /// ToString.
        /// </summary>
        public LinkResult SetLinkThickness(BrainContext context, Guid linkId, int linkThickness)
        {
            if (!context.Session.IsOpen) return ResultFactory<LinkResult>.NotConnected();
            try
            {
                var link = context.Store.Get<Link>(linkId);
                context.BeginUndoableAction(Decrypt("", "2¬ÁÒFG5"), Array.Empty<string>());
                context.Sync.Changes.AddLink(new LinkChange(link.Id));
                context.Cache.InvalidateLinks(new[] { linkId });
                context.Sync.BeginTracking(link, ChangeKind.Update);

                var oldThickness = link.Thickness.ToString();
                link.Thickness = linkThickness;

                context.Store.Save(link, true, false, false);
                LogChange(context, link, EntityHistory.ChangeType.ChangedThickness, oldThickness, link.Thickness.ToString());
                context.Sync.EndTracking(link, ChangeKind.Update);

                return LinkResult.FromLink(link);
            }
            catch (Exception e)
            {
                _xx__x_x_xx__xxx_xxxx___.Error(LogFormatter.Format(Decrypt("Ø\u009AÌ", ""), new object[] { e }));
                if (Debugger.IsAttached) throw;
                return ResultFactory<LinkResult>.Failed(new[] { e.Message });
            }
        }

        #endregion

        #region UpdateLinkRelation

        /// <summary>
        /// Unlike the public setters, this one also marks both end thoughts as modified and
        /// invalidates their cache entries along with the link's.
        /// </summary>
        private LinkResult SetLinkRelation(BrainContext context, Guid linkId, LinkRelation linkRelation)
        {
            if (!context.Session.IsOpen) return ResultFactory<LinkResult>.NotConnected();
            try
            {
                var link = context.Store.Get<Link>(linkId);
                context.BeginUndoableAction(Decrypt("", "V÷P\u0011u!xâ\u0085Q(J"), Array.Empty<string>());
                context.Sync.Changes.AddLink(new LinkChange(link.Id));
                context.Sync.Changes.AddThought(ThoughtChange.Modified(link.ThoughtIdA));
                context.Sync.Changes.AddThought(ThoughtChange.Modified(link.ThoughtIdB));
                context.Cache.InvalidateLinks(new[] { linkId });
                context.Cache.InvalidateThoughts(new[] { link.ThoughtIdA, link.ThoughtIdB });
                context.Sync.BeginTracking(link, ChangeKind.Update);

                // The enum's ToString text is what history records for the old and new relation.
                var oldRelation = link.Relation.ToString();
                link.Relation = linkRelation;

                context.Store.Save(link, true, false, false);
                LogChange(context, link, EntityHistory.ChangeType.ChangedRelation, oldRelation, link.Relation.ToString());
                context.Sync.EndTracking(link, ChangeKind.Update);

                return LinkResult.FromLink(link);
            }
            catch (Exception e)
            {
                // The same debugger check as the other setters decides between rethrowing and
                // returning a failed result.
                _xx__x_x_xx__xxx_xxxx___.Error(LogFormatter.Format(Decrypt("øºì", "?põÝ\u0005û´c¬©"), new object[] { e }));
                if (Debugger.IsAttached) throw;
                return ResultFactory<LinkResult>.Failed(new[] { e.Message });
            }
        }

        #endregion
    }
}
