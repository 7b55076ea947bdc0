/*
 * Groups operations that a shared context object carries out on attachments, thoughts and links.
 * Each public method first checks a flag on the context's info object and returns early, before
 * doing any work, when that flag is false. Otherwise it passes a string to the context and
 * prepares the context's nested objects, and only then does the real work. That work is a per-id
 * loop with progress reporting, a single-attachment routine with store writes and optional paired
 * records, a get-or-create of a target thought, a link filter, or a query over a connection opened
 * from the info object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Sys;

// ReSharper disable InconsistentNaming

// ReSharper disable once CheckNamespace

namespace WelreLio.garvabex;

public partial class _xxx_x__xx__xxx_xx____x
{
    /// <summary>
    /// Runs a per-id helper for each id in order and returns a result built from an empty list. The
    /// early return at the guard happens before the string call and the preparation call below, so
    /// a refused request leaves the context untouched.
    /// </summary>
    public __x_xxx__x_x__xxx___xxxx.__x_x_x_xxxxxxx_x_xxx_x _x_x__x_x__x_x__xxxxx_x_(
        _xx__x_x__x___x_xx_x__xx context, List<Guid> ids,
        bool flag, Action<int> progress)
    {
        if (!context.____xx___x_xxxx_xx_xx_x_.__x_xx_xx_________x____x)
        {
            //Analysis disable once IdentifierTypo
            return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__
                <__x_xxx__x_x__xxx___xxxx.__x_x_x_xxxxxxx_x_xxx_x>._x____x_x_x___x____xx__();
        }

        context.___x__xx_xxx__x__xx__xxx(
            _xxx____xxx__x_x_x_x_x_x("", "°ò\u008D^pb\n\u0018\n¢"));

        context.__xx_xx_______._x__xx_xx____x__x_x_xx__.____x__x_____xxx_x____();
        foreach (Guid id in ids)
        {
            ___xx__xx____xx_x__xx_xx(context, id, flag);
            // Progress is reported after each id, from the id's first index in the list. With 4
            // ids the values are 0, 25, 50 and 75, and 100 is never reported here. A duplicate id
            // reports the same value as its first occurrence. An empty list skips the loop, so no
            // division by zero occurs, and a null callback is skipped.
            if (progress != null)
                progress((int) (ids.IndexOf(id)
                                * 100.0 / ids.Count));
        }

        return __x_xxx__x_x__xxx___xxxx.__x_x_x_xxxxxxx_x_xxx_x._x_____xx_x__xx____xx__(
            new List<_x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>());
    }

    /// <summary>
    /// Handles one attachment: it writes a second record built from it, optionally records paired
    /// entries and moves the file, then applies the final store call and reports the change. Any
    /// exception inside the try becomes a result carrying the exception message, not a throw.
    /// </summary>
    private __x_xxx__x_x__xxx___xxxx.__x_x_x_xxxxxxx_x_xxx_x _xx__x_x_x_xxxx_xxxxx_(
        _xx__x_x__x___x_xx_x__xx context, _x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx attachment,
        bool undoable, bool includeFile)
    {
        // Stays empty unless the first SourceType branch runs. The follow-up call after the try
        // depends on it, so only that source type triggers the follow-up.
        var affectedSourceId = Guid.Empty;
        // Runs before the try, so an exception from this call is not turned into a result and
        // propagates to the caller.
        context._xx______xx_xx__xx_x_x._x_x__xx__xx_xx_____xxx(new[] {attachment.Id})
            ._x___xx__x_x_xxx_x___x_(attachment.SourceId, false);
        try
        {
            // This check only applies when undoable is false. When the helper returns true, the
            // message is formatted from Location and SourceId, logged with code 1024 and thrown.
            // The outer catch then logs it again with 1108 and returns it as the result's message.
            if (!undoable && _xx__x_xx____xxx____._____xx_xxxxxx___x_x__x(
                    context.____xx___x_xxxx_xx_xx_x_, attachment))
            {
                var message = string.Format(
                    _xxx____xxx__x_x_x_x_x_x("", "é\u008A±¿}G\u009D[E½Ü&["),
                    (object) attachment.Location, (object) attachment.SourceId);
                _xxxxx_xx___xxxx__xx.__xxx__xx_x____xx__x_xx(
                    _x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(message),
                    1024);
                throw new Exception(message);
            }

            // Each of these two SourceType values leads to its own call on the SourceId. Any other
            // source type makes neither call.
            if (attachment.SourceType ==
                _x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.
                __x_______x_xx__x_xxxx__)
            {
                context._xx______xx_xx__xx_x_x.__x_x___xx__x_x_xxx_x_x_(new[] {attachment.SourceId});
                affectedSourceId = attachment.SourceId;
            }
            else if (attachment.SourceType ==
                     _x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.
                     _xx_x__x____x_xxxx___)
            {
                context._xx______xx_xx__xx_x_x._x__xx__x___x__x_xxxx__(new[]
                {
                    attachment.SourceId
                });
            }

            var deletedAttachment = _x____x___x__x__xx_xx__._x_____x__x_x______xxxxx.___xxxx__xx_x___xxx(
                attachment);

            // If inserting the derived record fails, the error is rethrown only when no record of
            // that type exists for attachment.Id. A record already in place lets the routine carry
            // on as if the insert had worked.
            try
            {
                context.____xx_x_xx__xxx___xx_x.___x___xxxxx__x_x_xx___x
                    <_x____x___x__x__xx_xx__._x_____x__x_x______xxxxx>(deletedAttachment);
            }
            catch
            {
                if (context.____xx_x_xx__xxx___xx_x.__x_x_xx_____xx_x____x
                        <_x____x___x__x__xx_xx__._x_____x__x_x______xxxxx>(
                            attachment.Id) == null)
                    throw;
            }

            // The branches are tested in order: IsWallpaper, then IsBrainIcon, then IsIcon, then
            // the Type check. An attachment with several flags set takes only the first matching
            // branch.
            if (undoable)
            {
                if (attachment.IsWallpaper)
                {
                    context.___x__xx_xxx__x__xx__xxx(
                        _xxx____xxx__x_x_x_x_x_x("Cs@D\u001Ck%*!#94\u000B\u001D\u0014\u000Fçýñé", ""));
                    context.__xx_xx_______._x__xx_xx____x__x_x_xx__._x_xxx___x____x__xxxxx__();
                }
                else if (attachment.IsBrainIcon)
                {
                    context.___x__xx_xxx__x__xx__xxx(
                        _xxx____xxx__x_x_x_x_x_x("", "6â×)Õ\u0012!"));
                }
                else if (attachment.IsIcon)
                {
                    context.___x__xx_xxx__x__xx__xxx(
                        _xxx____xxx__x_x_x_x_x_x("", "\u00A0\nÖJz÷±"));
                    context.__xx_xx_______._x__xx_xx____x__x_x_xx__._x_____xx___xxx___x_xx(
                        garvabex._xx_xx___x_xxxx_xxxx___x.__x_x___xx_x___xxxx__x.
                        ___x_xx_x___x__xx__x_xx_(attachment.SourceId));
                }
                else if (attachment.Type == _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.__x_xxxxx___x____xx_xxxx)
                    context.___x__xx_xxx__x__xx__xxx(
                        _xxx____xxx__x_x_x_x_x_x("#\u0013àä¼ÝÅËËÁÙ\u0091¯¡·\u00AD\u0092", "\u0008å\u0089þ¥¡°41"));
                else
                {
                    context.___x__xx_xxx__x__xx__xxx(
                        _xxx____xxx__x_x_x_x_x_x("\r1\u0002\u0002Z)çäÿáûäØÇÛ¢\u00A0¢³³\u0090", "ò\u00AD}:Q\u008D\u008D"));

                    context.__xx_xx_______._x__xx_xx____x__x_x_xx__._x_____xx___xxx___x_xx(
                        garvabex._xx_xx___x_xxxx_xxxx___x.__x_x___xx_x___xxxx__x.
                        ___x_xx_x___x__xx__x_xx_(attachment.SourceId));
                    context.__xx_xx_______._x__xx_xx____x__x_x_xx__.____x__x_____xxx_x____();
                }

                // This method receives the derived record with Delete and the attachment with
                // Insert. The other method used at the end of this block receives the mirror
                // pairing.
                context.__xx_xx_______.___x___xxx___x__x______<_x____x___x__x__xx_xx__._x_____x__x_x______xxxxx>(
                    deletedAttachment,
                    _x____x___x__x__xx_xx__.___xxxx_x_____xx_x_x__.Delete);
                context.__xx_xx_______.___x___xxx___x__x______<_x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>(
                    attachment, _x____x___x__x__xx_xx__.___xxxx_x_____xx_x_x__.Insert);
                // File handling runs only when includeFile is true and Type is one of the ten
                // listed values. The last of those values is also the type that gets its own
                // string in the branch above.
                if (includeFile)
                    if (attachment.Type ==
                            _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.__xx_xx_xx____xxxxxxx_ ||
                        attachment.Type == _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx._xxx_xxxx___xx_x___xxx_ ||
                        attachment.Type == _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.___xx___xxxxx_xx_x_xxx ||
                        attachment.Type == _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx._x____x_x_xxxx_xxx_x_x_ ||
                        attachment.Type == _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.__xxxxxx__xxx_x_________ ||
                        attachment.Type == _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx._xx_xxx__xx_xxxx_x_xx ||
                        attachment.Type == _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.___x_xx__x_xxx______x___ ||
                        attachment.Type == _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx._x_x___xx_x_xx_xx_xxxx_ ||
                        attachment.Type == _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.____xxx_x___xxx_xx__xxx ||
                        attachment.Type == _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.__x_xxxxx___x____xx_xxxx)
                    {
                        // With the Nowhere setting, a new trash id ties this helper call to the
                        // two records written after it. If the helper throws, the derived record
                        // is passed to the same store call that the end of the try applies to the
                        // attachment, and the exception is rethrown.
                        if (___xxx_xxxx__x_x__x____.__xx____xxxxxx__x__xxx__ ==
                            _x____x___x__x__xx_xx__.__xxx_xxx_x___xxx_xx__xx.Nowhere)
                        {
                            var trashId = Guid.NewGuid();
                            try
                            {
                                _xx__x_xx____xxx____._x__x_xxx_xx_xxx_x_xxx(
                                    context.____xx___x_xxxx_xx_xx_x_,
                                    attachment,
                                    trashId);
                            }
                            catch
                            {
                                context.____xx_x_xx__xxx___xx_x._xx_xxx_xx__xxx___x____
                                    <_x____x___x__x__xx_xx__._x_____x__x_x______xxxxx>(deletedAttachment);
                                throw;
                            }

                            // Both records carry the same trashId, so the restore entry and the
                            // move entry point at one trash item.
                            context.__xx_xx_______.___x___xxx___x__x______<
                                _x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>(attachment,
                                _x____x___x__x__xx_xx__.___xxxx_x_____xx_x_x__.
                                RestoreAttachmentFromTrash, trashId);

                            context.__xx_xx_______.
                                _xxxxx__xx__xxx_xxxxx___<_x____x___x__x__xx_xx__.
                                    ____x_______xxx_x_x__xxx>(
                                    attachment, _x____x___x__x__xx_xx__.
                                        ___xxxx_x_____xx_x_x__.MoveAttachmentToTrash, trashId);
                        }
                        else if (___xxx_xxxx__x_x__x____.__xx____xxxxxx__x__xxx__ ==
                                 _x____x___x__x__xx_xx__.__xxx_xxx_x___xxx_xx__xx.VulcanClient)
                        {
                            // For VulcanClient, and for any other setting value below, the helper
                            // receives the attachment in a one-element set.
                            _xx__x_xx____xxx____._x__xx____xx_xx_x_x_xxxx(
                                context.____xx___x_xxxx_xx_xx_x_,
                                new HashSet<_x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>
                                    {attachment});
                        }
                        else
                        {
                            _xx__x_xx____xxx____._x__xx____xx_xx_x_x_xxxx(
                                context.____xx___x_xxxx_xx_xx_x_,
                                new HashSet<_x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>
                                    {attachment});
                        }
                    }

                // Written after any file handling, so these records only exist once the branch
                // above has finished without throwing.
                context.__xx_xx_______._xxxxx__xx__xxx_xxxxx___<
                    _x____x___x__x__xx_xx__._x_____x__x_x______xxxxx>(deletedAttachment,
                    _x____x___x__x__xx_xx__.___xxxx_x_____xx_x_x__.Insert);
                context.__xx_xx_______._xxxxx__xx__xxx_xxxxx___<
                        _x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>(attachment,
                        _x____x___x__x__xx_xx__.___xxxx_x_____xx_x_x__.Delete);
            }

            context.____xx_x_xx__xxx___xx_x._xx_xxx_xx__xxx___x____<
                _x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>(attachment);
            // Runs only on success: it reports the attachment under its Name with the value
            // derived for Deleted.
            __x____x_x__xxx_xx_xx__x(context, (_x____x___x__x__xx_xx__._x___x__xxx_xx_x____xx__)attachment, 
                _xxx____xx_x_x_xx_xx_xx(attachment, _x____x___x__x__xx_xx__._x_x_x_x_x__x___x_xxx__x._xx_xx____x_x___x___x_xx.Deleted), attachment.Name, null);
        }
        catch (Exception exception)
        {
            // Catches every failure in the try, including the deliberate throw above. The
            // exception is logged with code 1108, and the steps after the try are skipped.
            _xxxxx_xx___xxxx__xx._x_x__xxx_x___x_x______x(
                _x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(
                    _xxx____xxx__x_x_x_x_x_x("Gs7", ""), exception), 1108);
            return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__
                <__x_xxx__x_x__xxx___xxxx.__x_x_x_xxxxxxx_x_xxx_x>._xx__x_____x__xxx_____x_(
                new List<string> {exception.Message});
        }

        // Passes true together with the source id saved by the first SourceType branch.
        if (!affectedSourceId.Equals(Guid.Empty))
            __xxx_x_xxxxxx__xxxx_x__(context, affectedSourceId,
                true);

        // Wallpaper or brain icon changed
        if (attachment.IsWallpaper || attachment.IsBrainIcon)
            _x__xx_xxx__xx_____x_xx_(context);

        return __x_xxx__x_x__xxx___xxxx.__x_x_x_xxxxxxx_x_xxx_x._x_____xx_x__xx____xx__(
            new List<_x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>());
    }

    /// <summary>
    /// Makes sure a target thought exists, then hands the one thought loaded by thoughtId to the
    /// shared helper with a fixed enum value and false.
    /// </summary>
    public __x_xxx__x_x__xxx___xxxx._x_xxx__x__x_xxxx_x_x __x_xxx__xxx____x_xxx_(
        _xx__x_x__x___x_xx_x__xx context, Guid thoughtId)
    {
        if (!context.____xx___x_xxxx_xx_xx_x_.__x_xx_xx_________x____x)
        {
            return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__
                <__x_xxx__x_x__xxx___xxxx._x_xxx__x__x_xxxx_x_x>._x____x_x_x___x____xx__();
        }

        // The target's id is derived from a context value. When no thought is stored under it, one
        // is created from the same value and inserted, so the helper always receives a target.
        var targetThought = context.____xx_x_xx__xxx___xx_x.__x_x_xx_____xx_x____x<_x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x>(
            __x_____xxxx__xxxx_xxxx_._xx_____x_xxx_x__x___x_(context.___xxx_xxx_________x_x_));
        if (targetThought == null)
        {
            targetThought = __x_____xxxx__xxxx_xxxx_.___x_x_x___x_xx_x_xx___(
                context.___xxx_xxx_________x_x_);
            context.____xx_x_xx__xxx___xx_x.___x___xxxxx__x_x_xx___x
                <_x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x>(targetThought);
        }

        context.___x__xx_xxx__x__xx__xxx(
            _xxx____xxx__x_x_x_x_x_x("\u0095©ªºò³\u0083\u009F¬hh{rtW",
                "\u0099i\u000F®äô"));

        // These two preparation calls happen before the thought is loaded and passed on.
        context.__xx_xx_______._x__xx_xx____x__x_x_xx__._xxx__xxx__xxx___xxx_();
        context._xx______xx_xx__xx_x_x.__xxx_xx___x_xx_xxx__x_x();

        var thought =
            context.____xx_x_xx__xxx___xx_x.__x_x_xx_____xx_x____x<_x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x>(
                thoughtId);
        return ___x__xx___xx_____xxx___(context, targetThought,
            new List<_x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x> {thought},
            _x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_._xx__x_____x_____x______, false);
    }

    /// <summary>
    /// Collects the ids of links whose ThoughtIdB equals thoughtId, then does the same string and
    /// preparation calls as the thought method. The list is passed on even when it is empty.
    /// </summary>
    public __x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___ _xx_x_x_xxx_xx___x__x__x(_xx__x_x__x___x_xx_x__xx context, Guid thoughtId)
    {
        var brainInfo = context.____xx___x_xxxx_xx_xx_x_;
        if (!brainInfo.__x_xx_xx_________x____x)
        {
            return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__
                <__x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___>._x____x_x_x___x____xx__();
        }

        // Links are loaded for the id derived from the context, and only the B side is compared.
        // For example, if links A→T and T→X exist and thoughtId is T, only the first link's id is
        // kept.
        var linkIds = context.____xx_x_xx__xxx___xx_x.___x_xxx_x_xx_x___xx_x_x(
                __x_____xxxx__xxxx_xxxx_._xx_____x_xxx_x__x___x_(context.___xxx_xxx_________x_x_))
            .Where(link => link.ThoughtIdB == thoughtId)
            .ToList()
            .Select(link => link.Id)
            .ToList();

        context.___x__xx_xxx__x__xx__xxx(
            _xxx____xxx__x_x_x_x_x_x("", "\u0085ýÑ\\Z«sNoåGBz"));
        context.__xx_xx_______._x__xx_xx____x__x_x_xx__._xxx__xxx__xxx___xxx_();
        context._xx______xx_xx__xx_x_x.__xxx_xx___x_xx_xxx__x_x();

        return _x_xxx_xx__xx___xxx_xx__(context,
            linkIds);
    }

    /// <summary>
    /// Guards on a different flag of the info object than the other methods, then returns the
    /// connection's query result for thoughtId, count and flag, passed through unchanged.
    /// </summary>
    public __x_xxx__x_x__xxx___xxxx.__x__x_x__xxxxxxx_xx_xx<List<_x____x___x__x__xx_xx__._x_x_x_x_x__x___x_xxx__x>> ___xx__x__x_________xx_(__xx_xx___xx__x_xxx____x brainInfo, Guid thoughtId,
        int count, bool flag)
    {
        if (!brainInfo._x_xx_xx__x___xxx_xx)
        {
            //Analysis disable once IdentifierTypo
            return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__
                <__x_xxx__x_x__xxx___xxxx.__x__x_x__xxxxxxx_xx_xx<
                    List<_x____x___x__x__xx_xx__._x_x_x_x_x__x___x_xxx__x>>>._x____x_x_x___x____xx__();
        }

        // The connection is created from brainInfo and disposed when the using block ends, which
        // is after the query result has been wrapped in the return value.
        using (var connection = __x___x_x__x_x__x____x__.__x____xxx____xx__x___xx(
                   brainInfo))
        {
            return __x_xxx__x_x__xxx___xxxx.__x__x_x__xxxxxxx_xx_xx<
                List<_x____x___x__x__xx_xx__._x_x_x_x_x__x___x_xxx__x>>._x__xx_x___x___xx__xx_x(
                connection._x_xx___x__xx___xx_xx_x_(thoughtId,
                    count, flag));
        }
    }
}
