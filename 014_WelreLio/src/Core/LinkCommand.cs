/*
 * Reads the thoughts linked from a given thought, and changes a link's name, color, thickness or
 * relation. Each setter runs the same steps in order: confirm the brain is open, fetch the link
 * from the store, open an undo step, request the link, invalidate its cached copy, bracket the
 * edit with BeforeChange and AfterChange, save, and record the old and new values in history. An
 * exception in a setter is logged and returned as an error result carrying its message. Under an
 * attached debugger it is rethrown instead. The lookup method reads links through a connection and
 * keeps only the ids whose thoughts load.
 */
using System;

using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Core.Requests;
using WelreLio.Core.Results;
using WelreLio.Graphics;
using WelreLio.Sys.Logging;

namespace WelreLio.Core;

public partial class LinkCommand
{
    // Called in this class and defined nowhere: joined to the project decoder.
    private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

    /// <summary>
    /// Builds the list from the B end of each link that the filter returns for context.ThoughtId.
    /// Several links to the same thought collapse into one id, and the list is trimmed to thoughts
    /// that load.
    /// </summary>
    public Result<List<Guid>> GetLinkedThoughtIds(BrainQueryContext context)
    {
        // Returns before any connection is opened, so a closed brain costs no data access.
        if (!context.IsBrainOpen)
        {
            return ResultFactory<Result<List<Guid>>>.BrainNotOpen();
        }

        using BrainDataConnection connection = _x__x_x__x___x__xx______.OpenConnection(context);

        // Sorts by ModificationDateTime before projecting and de-duplicating. For links to X, Y
        // and X again, the result holds X and Y once each.
        List<Guid> linkedThoughtIds = connection
            .GetLinks(LinkFilter.ForThought(context.ThoughtId))
            .OrderBy(link => link.ModificationDateTime)
            .Select(link => link.ThoughtIdB)
            .Distinct()
            .ToList();

        // The ids are handed over as a set, because only membership matters for the load.
        ThoughtSet thoughtSet = LoadThoughts(context, new HashSet<Guid>(linkedThoughtIds), true);
        // On a failed load the gathered ids are dropped: the event is logged and an error made of
        // three concatenated string-table entries is returned.
        if (!thoughtSet.Succeeded())
        {
            __xxxx_x_x___x____x___x_.LogEvent(
                LogFormat.Format(
                    DecodeString("3\u001Dêæôü¿ÒÂ\u0094×\u00AD¨´÷ª\u008D\u0083\u0086\u009Dj}c7jJ\u000CE[-!+7)\u0001K\u0002\u0010îô", "\u0013V\u000Eý"),
                    Array.Empty<object>()),
                6586);

            return ResultFactory<Result<List<Guid>>>.Error(new[]
            {
                StringTable.Get(29920) +
                StringTable.Get(29970) +
                StringTable.Get(19713)
            });
        }

        // Intersect keeps the order of linkedThoughtIds and drops ids missing from the loaded set.
        // For [X, Y, Z] with X and Z loaded, the result is [X, Z].
        linkedThoughtIds = linkedThoughtIds.Intersect(thoughtSet.Thoughts.Select(thought => thought.Id)).ToList();

        return Result<List<Guid>>.Success(linkedThoughtIds);
    }

    /// <summary>
    /// The caller's name is sanitized before it is stored, so the returned link and the history
    /// entry show the sanitized form, not the raw argument.
    /// </summary>
    public LinkResult SetLinkName(CommandContext context, Guid linkId, string name)
    {
        if (!context.Brain.IsOpen)
        {
            return ResultFactory<LinkResult>.BrainNotOpen();
        }

        try
        {
            var link = context.Store
                .Get<Link>(linkId);

            // Sanitizing happens after the lookup, so a missing link fails before the name is
            // processed.
            name = NameSanitizer.Sanitize(name);

            // Opens the undo step before any change request or cache invalidation touches the
            // link.
            context.BeginUndoStep(
                DecodeString("\u000C\u000E\u0003\u0001[/æþÝññÍãÕÖ§", "üOÅG[êî&\u000B6ñAæ\u0093"),
                Array.Empty<string>());

            context.Changes.Requests.RequestObject
                (new RequestObjectId(link.Id));

            context.Cache.InvalidateLinks(
                new[] { linkId });

            // Runs before the assignment, so it sees the link with its old name. AfterChange runs
            // only after the save.
            context.Changes.BeforeChange(link, ChangeType.Update);

            // The old name must be captured here, because the next line overwrites it and history
            // needs both values.
            string oldName = link.Name;
            link.Name = name;

            context.Store.Save(link, true, false);

            RecordHistory(context, link, HistoryEntry.HistoryAction.ChangedName, oldName, link.Name);

            context.Changes.AfterChange(link, ChangeType.Update);

            return LinkResult.FromLink(link);
        }
        catch (Exception exception)
        {
            // The exception object is the only format argument, so the logged text depends on how
            // it converts to a string.
            __xxxx_x_x___x____x___x_.LogEvent(
                LogFormat.Format(DecodeString("÷£ç", "íªë\u0008q\u008Cü"), new object[] { exception })
                , 6622);

            // Normal exception handling if not running in the Debugger
            if (Debugger.IsAttached)
            {
                throw;
            }

            // Outside a debugger the exception message becomes the single error entry.
            return ResultFactory
                <LinkResult>.Error(new[] { exception.Message });
        }
    }

    /// <summary>
    /// Color is nullable, and null is assigned to the link as it is.
    /// </summary>
    public LinkResult SetLinkColor(CommandContext context, Guid linkId,
                                   Color? color)
    {
        if (!context.Brain.IsOpen)
        {
            return ResultFactory
                <LinkResult>.BrainNotOpen();
        }

        try
        {
            var link = context
                .Store
                .Get<Link>(linkId);

            context.BeginUndoStep(
                DecodeString("é\u00AD®¾ö\u008C\u0083\u0099¸\u0092maRwsI_", "F¹\u0001»½\u008E)sHX"),
                Array.Empty<string>());

            context.Changes.Requests.RequestObject
                (new RequestObjectId(link.Id));

            context.Cache.InvalidateLinks(
                new[] { linkId });

            context.Changes.BeforeChange(link, ChangeType.Update);

            // Old and new colors both pass through ColorToString, so history stores the two values
            // in the same string form.
            string oldColor = ColorToString(link.Color);
            link.Color = color;

            context.Store.Save(link, true, false);

            RecordHistory(context, link, HistoryEntry.HistoryAction.ChangedColor, oldColor, ColorToString(link.Color));

            context.Changes.AfterChange(link, ChangeType.Update);

            return LinkResult.FromLink(link);
        }
        catch (Exception exception)
        {
            __xxxx_x_x___x____x___x_.LogEvent(
                LogFormat.Format(DecodeString("Í\u008D¹", "KÏm.¢"), new object[] { exception })
                , 6657);
            // Normal exception handling if not running in the Debugger
            if (Debugger.IsAttached)
            {
                throw;
            }

            return ResultFactory
                <LinkResult>.Error(new[] { exception.Message });
        }
    }

    /// <summary>
    /// The thickness is stored exactly as given; this method applies no range check.
    /// </summary>
    public LinkResult SetLinkThickness(CommandContext context, Guid linkId,
                                       int thickness)
    {
        if (!context.Brain.IsOpen)
        {
            return ResultFactory
                <LinkResult>.BrainNotOpen();
        }

        try
        {
            var link = context
                .Store
                .Get<Link>(linkId);

            context.BeginUndoStep(
                DecodeString("\u0093£°´Ìº\u0095\u0083²oc\u007FOJ@S\\P ? ", "r«$\u0084Wzá\u009DL0Ðyö\u0094"),
                Array.Empty<string>()
            );

            context.Changes.Requests.RequestObject
                (new RequestObjectId(link.Id));


            context.Cache.InvalidateLinks(
                new[] { linkId });

            context.Changes.BeforeChange(link, ChangeType.Update);

            // Integer thickness is recorded as text, so a change from 2 to 4 is logged as "2" and
            // "4".
            string oldThickness = link.Thickness.ToString();
            link.Thickness = thickness;

            context.Store.Save(link, true, false);

            RecordHistory(context, link, HistoryEntry.HistoryAction.ChangedThickness, oldThickness, link.Thickness.ToString());

            context.Changes.AfterChange(link, ChangeType.Update);

            return LinkResult.FromLink(link);
        }
        catch (Exception exception)
        {
            __xxxx_x_x___x____x___x_.LogEvent(
                LogFormat.Format(DecodeString("\u008BÇ\u0083", "]%zó,\u008F%Çí\u0095\tÚû¢"), new object[] { exception })
                , 6692);
            // Normal exception handling if not running in the Debugger
            if (Debugger.IsAttached)
            {
                throw;
            }

            return ResultFactory
                <LinkResult>.Error(new[] { exception.Message });
        }
    }

    /// <summary>
    /// Unlike the other setters, this one also requests and invalidates both end thoughts,
    /// ThoughtIdA and ThoughtIdB, along with the link itself.
    /// </summary>
    private LinkResult SetLinkRelation(CommandContext context, Guid linkId,
                                       LinkRelation relation)
    {
        if (!context.Brain.IsOpen)
        {
            return ResultFactory
                <LinkResult>.BrainNotOpen();
        }

        try
        {
            var link = context
                .Store
                .Get<Link>(linkId);


            context.BeginUndoStep(
                DecodeString("\u008B\u008B\u0088\u009CÔQld[wKGa_-);?2\n", "¸â«\u0097D,KÈ"),
                Array.Empty<string>()
            );

            context.Changes.Requests.RequestObject
                (new RequestObjectId(link.Id));

            context.Changes.Requests.RequestThought(
                ThoughtRequest.ForThought(link.ThoughtIdA));

            context.Changes.Requests.RequestThought(
                ThoughtRequest.ForThought(link.ThoughtIdB));

            context.Cache.InvalidateLinks(
                new[] { linkId });

            // Both end thoughts are invalidated together in a single call, alongside the link's
            // own invalidation.
            context.Cache.InvalidateThoughts(
                new[] { link.ThoughtIdA, link.ThoughtIdB });

            context.Changes.BeforeChange(link, ChangeType.Update);

            // Old and new relations are recorded through ToString, matching the string form the
            // other setters pass to RecordHistory.
            string oldRelation = link.Relation.ToString();
            link.Relation = relation;

            context.Store.Save(link, true, false);

            RecordHistory(context, link, HistoryEntry.HistoryAction.ChangedRelation, oldRelation, link.Relation.ToString());

            context.Changes.AfterChange(link, ChangeType.Update);

            return LinkResult.FromLink(link);
        }
        catch (Exception exception)
        {
            __xxxx_x_x___x____x___x_.LogEvent(
                LogFormat.Format(DecodeString("\u0011A\u0005", ""), new object[] { exception })
                , 6730);
            // Normal exception handling if not running in the Debugger
            if (Debugger.IsAttached)
            {
                throw;
            }

            return ResultFactory
                <LinkResult>.Error(new[] { exception.Message });
        }
    }
}
