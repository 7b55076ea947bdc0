/*
 * Adds nodes or attachments to the context's store, reads and saves per-node settings, and walks
 * the versions of one or several nodes. Adding an item validates its lengths and checks a context
 * flag. It then optionally opens undo recording, cleans the name, and writes content from a stream
 * or by a store helper. Next it inserts the item, raises a Created notification, registers paired
 * undo operations, and refreshes dependent state according to the item's source. The settings save
 * relies on the settings getter to decide between update and insert. The multi-node version walk
 * calls the single-node walk once per id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
// CLASS: Store
// Text operations performed by methods below can potentially modify (e.g. clean) 
// the text supplied by the caller.
// ----------------------------------------------------------------------------------
namespace WelreLio.___xx_x_x_x_x__xx____x__
{
    /// <summary>
    /// This object encapsulates the management of nodes and attachments.
    /// </summary>
    public partial class _x_xxxxxx______xx_x____x
    {
        /// <summary>
        /// Add a new node or attachment.
        /// </summary>
        /// <param name="currentContext">Current brain context</param>
        /// <param name="item">Data to add</param>
        /// <param name="recordUndo">Should the operation be recorded for undo</param>
        /// <param name="tempFile">Optional stream posistioned on the data content</param>
        /// <param name="moveToPath">Should we move attachment to save it?</param>
        /// <param name="attachmentPath">Path to save attachment to (if moveToPath)</param>
        /// <returns>Result holding the added item</returns>
        public _x_xx______x_xx_xx_x_x__ _xx_xxxx__x___x_x_xx_x_x(_x_xxx_xxxxxx__x_x_xxx currentContext,
            __xx__xxx_xx___xxxxx___x item,
            bool recordUndo,
            Stream tempFile = null,
            bool moveToPath = true,
            string attachmentPath = "")

        // Basic parameter validation 
        {

            // Error if attachment location is too big 
            if (item.Location.Length > 1024)
                return ___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>
                    .__xxx___xx_x_xx_xxx_x(new[]
                    {
                        ___xxx__x___x__xx_x_x("", "kÛõ\u009FZï\u0092c\u0013ªþæg|øÆF")
                    });

            // Error if note name is too big 
            if (item.Name != null && item.Name.Length > _____x_xxxx_x__x___xx__x)
            {
                // An over-long name is rejected only for these two types; items of any other type
                // pass through with the long name. The error text embeds the configured limit and
                // the item's Location.
                if (item.Type == _xx_xx__xxxxx_x_xxxxx_x._x___xx_xx_x_x__xxx___ ||
                    item.Type == _xx_xx__xxxxx_x_xxxxx_x.___x_xx_xx____x__x_x_x_)
                    return ___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>
                        .__xxx___xx_x_xx_xxx_x(new[]
                        {
                            ___xxx__x___x__xx_x_x("", "") +
                            string.Format("{0}", _____x_xxxx_x__x___xx__x) +
                            ___xxx__x___x__xx_x_x("ëÆÙ", "Rº\u001D\u009B]V_D¨ú") +
                            item.Location
                        });
            }
            // When the brain context flag is false, the method returns the parameterless failure
            // from __x_x__x_x____x_x_xxxxx before anything is written or recorded.
            if (!currentContext.___x__x_xx__xxx______xxx.__x__xxx_______x_x__x)
                return ___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>.__x_x__x_x____x_x_xxxxx();

            // Everything from here on runs under one handler, so a failure in any store, undo or
            // notification step becomes an error result. The validation above is outside this
            // handler.
            try
            {
                // These undo preparations run before the item is inserted; the matching undo
                // registrations are made after the insert further down.
                if (recordUndo)
                {
                    // The branches are tested in order and only the first match runs, so a
                    // wallpaper item never reaches the attachment-type branches even if its Type
                    // would match them.
                    if (item.IsWallpaper)
                    {
                        // Passes the context a text built by ___xxx__x___x__xx_x_x from two
                        // literals, with an empty argument array. The same call pattern, with a
                        // different text, opens every branch here.
                        currentContext
                            .__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("", "ÔÛH¿;®\u000C³\u0005xö"),
                                                      Array.Empty<string>());

                        // Unlike the brain icon and ____x_x__xxx_xx_xxxx branches, wallpaper also
                        // triggers this call on __x_x__x___x_xxxxx_x__xx.
                        currentContext.___xxx_x_xxx_x_xxx_xxx
                            .__x_x__x___x_xxxxx_x__xx
                            ._x_xx_xx____x_xxx_xx__xx();
                    }
                    else if (item.IsBrainIcon)
                    {
                        // Brain icons make only the context call and touch nothing under
                        // ___xxx_x_xxx_x_xxx_xxx.
                        currentContext
                            .__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("\u0010\"75O;\n\u0002?öêû÷éÄÁÛ", ""),
                                                      Array.Empty<string>());
                    }
                    else if (item._xxx_x_xxxxx___xxx__x)
                    {
                        // For items where _xxx_x_xxxxx___xxx__x holds, the item's SourceId is
                        // converted by __xxx__x__xxx___xxxx__ and passed to
                        // __x_x___x_xx_x_xx_xxx__x after the context call.
                        currentContext
                            .__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("¸\u009A\u009Fl$B}koN[U",
                                                                            "<ÚP\u0086áwÃTn\u00A0µÊ£%Û\u0003"),
                                                      Array.Empty<string>());

                        // Same SourceId conversion as in the general branch below, but without the
                        // trailing _xx_x_x_x_xx_x_x__xxxxx_ call.
                        currentContext.___xxx_x_xxx_x_xxx_xxx
                            .__x_x__x___x_xxxxx_x__xx
                            .__x_x___x_xx_x_xx_xxx__x(
                                ___xx__xxxxxx_x_xx___x_x._xxx_x__x_x_x_xxxx_x_xx_
                                    .__xxx__x__xxx___xxxx__(item.SourceId));
                    }
                    else if (item.Type == _xx_xx__xxxxx_x_xxxxx_x.____x_x__xxx_xx_xxxx)
                    {
                        // Items of this type get only the context call, with no SourceId-based
                        // call.
                        currentContext
                            .__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("'\u0017äè\u00A0ÆýÕÏãÝÏ©¿\u00A0",
                                                                            "(g\u0080bt|¡\u0001"),
                                                      Array.Empty<string>());
                    }
                    else
                    {
                        // Fallback for every other item: the context call, then the SourceId call,
                        // then _xx_x_x_x_xx_x_x__xxxxx_, in that order.
                        currentContext
                            .__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("\u000F\u000F\u000C\0X<àïÓíÔÆÍÝÑ¦¤¥",
                                                                            "¸¯\u0001ðIéYÀ¹"),
                                                      Array.Empty<string>());

                        currentContext.___xxx_x_xxx_x_xxx_xxx
                            .__x_x__x___x_xxxxx_x__xx
                            .__x_x___x_xx_x_xx_xxx__x(
                                ___xx__xxxxxx_x_xx___x_x._xxx_x__x_x_x_xxxx_x_xx_
                                    .__xxx__x__xxx___xxxx__(item.SourceId));

                        currentContext.___xxx_x_xxx_x_xxx_xxx
                            .__x_x__x___x_xxxxx_x__xx
                            ._xx_x_x_x_xx_x_x__xxxxx_();
                    }
                }

                // Names of these three types are kept verbatim; all others go through
                // ___x__x_____x_xx__xxxx_. This happens after the length check, so the limit was
                // applied to the uncleaned name.
                if (item.Type != _xx_xx__xxxxx_x_xxxxx_x._xxx_x_x___xxx__xx__xxx_ &&
                    item.Type != _xx_xx__xxxxx_x_xxxxx_x.___xx_____xxx_xx__xxxx_ &&
                    item.Type != _xx_xx__xxxxx_x_xxxxx_x.____xx_xx___xxx____x_xx)
                    item.Name = ___x__x_____x_xx__xxxx_._x_xx___xx_xx__xxxx_xxx(item.Name);

                // A supplied stream takes priority: its content is written for the item regardless
                // of type, with false as the last argument. Without a stream, only the two types
                // tested below get the content helper.
                if (tempFile != null)
                {

                    // Receives the brain context, the item and the stream still positioned on its
                    // content, so the caller must not move the stream between opening it and this
                    // call.
                    ___xxxx_xxxxxx_x_x_x_xx_.__xx___x_xx_xxx_x_x_____(
                        currentContext.___x__x_xx__xxx______xxx,
                        item,
                        tempFile,
                        false);
                }
                else
                {
                    // These are the same two types that the version walk treats as containers of
                    // prefixed children.
                    if (item.Type == _xx_xx__xxxxx_x_xxxxx_x.___x_xx_xx____x__x_x_x_ ||
                        item.Type == _xx_xx__xxxxx_x_xxxxx_x.__xxxx__xxx_x_x__xxxxxxx)

                        ___xxxx_xxxxxx_x_x_x_xx_._xx___xxxx__xxx_xxx__(
                            currentContext.___x__x_xx__xxx______xxx,
                            item);
                }

                // The item is inserted only after its name and content are prepared, so the store
                // receives the cleaned name.
                currentContext.__xx_xxx_____x_x____x_
                    ._x_x_x___x_xx__xxx__xx_x<__xx__xxx_xx___xxxxx___x>(item);

                // Raises a Created notification. It receives the item cast to
                // _x__x__xxxxxx_x__x_x, a value derived from the item and the Created kind, null,
                // and the cleaned name.
                ____xxxxx_xxxx_xxxx_(
                    currentContext,
                    (_x__x__xxxxxx_x__x_x)item,
                    ________x_x__x_xx_xx_x_x(item, _xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.Created),
                    null,
                    item.Name);

                // Undo registrations are made after the insert so they describe an item that now
                // exists in the store.
                if (recordUndo)
                {
                    // Wallpaper and brain icon items skip the attachment file undo step but still
                    // get the Delete/Insert pair below.
                    if (!item.IsWallpaper &&
                        !item.IsBrainIcon)
                    {
                        // Only these four types carry a file that the undo step must move away and
                        // bring back.
                        if (item.Type == _xx_xx__xxxxx_x_xxxxx_x._x___xx_xx_x_x__xxx___ ||
                            item.Type == _xx_xx__xxxxx_x_xxxxx_x.___x_xx_x_xxxxx__xx__ ||
                            item.Type == _xx_xx__xxxxx_x_xxxxx_x.___x_xx_xx____x__x_x_x_ ||
                            item.Type == _xx_xx__xxxxx_x_xxxxx_x.____x_x__xxx_xx_xxxx)
                        {
                            // With a non-empty attachmentPath and moveToPath set, the file is
                            // moved to that path; otherwise, including when moveToPath is true but
                            // the path is null or empty, the trash route is used.
                            if (moveToPath &&
                                !string.IsNullOrEmpty(attachmentPath))
                            {
                                // Registers MoveAttachmentToPath through _xxxxx__x_x___x___xx_xxx
                                // and its counterpart RestoreAttachmentFromPath through
                                // __x_x______xx___x_x_, both with the same attachmentPath, so the
                                // two steps refer to one location.
                                currentContext.___xxx_x_xxx_x_xxx_xxx
                                    ._xxxxx__x_x___x___xx_xxx
                                    <__xx__xxx_xx___xxxxx___x>(
                                        item,
                                        _x___x__xxxxx_xx_____x_.MoveAttachmentToPath,
                                        attachmentPath);

                                // Counterpart to the call above, using the same path.
                                currentContext.___xxx_x_xxx_x_xxx_xxx
                                    .__x_x______xx___x_x_
                                    <__xx__xxx_xx___xxxxx___x>(
                                        item,
                                        _x___x__xxxxx_xx_____x_.RestoreAttachmentFromPath,
                                        attachmentPath);
                            }
                            else
                            {
                                // One fresh Guid is shared by both registrations, so the restore
                                // step looks up exactly the trash entry the move step created; a
                                // new Guid per call would break that link.
                                Guid trashId = Guid.NewGuid();

                                // Registers MoveAttachmentToTrash through
                                // _xxxxx__x_x___x___xx_xxx, keyed by trashId.
                                currentContext.___xxx_x_xxx_x_xxx_xxx
                                    ._xxxxx__x_x___x___xx_xxx
                                    <__xx__xxx_xx___xxxxx___x>(
                                        item,
                                        _x___x__xxxxx_xx_____x_.MoveAttachmentToTrash,
                                        trashId);

                                // RestoreAttachmentFromTrash is keyed by the same trashId.
                                currentContext.___xxx_x_xxx_x_xxx_xxx
                                    .__x_x______xx___x_x_
                                    <__xx__xxx_xx___xxxxx___x>(
                                        item,
                                        _x___x__xxxxx_xx_____x_.RestoreAttachmentFromTrash,
                                        trashId);
                            }
                        }
                    }

                    // Each recorded add ends with this pair: Delete through
                    // _xxxxx__x_x___x___xx_xxx and Insert through __x_x______xx___x_x_, the latter
                    // carrying the item's Type. The same two methods paired the attachment steps
                    // above.
                    currentContext.___xxx_x_xxx_x_xxx_xxx
                        ._xxxxx__x_x___x___xx_xxx
                        <__xx__xxx_xx___xxxxx___x>(
                            item,
                            _x___x__xxxxx_xx_____x_.Delete);

                    // Insert receives item.Type in addition to the item.
                    currentContext.___xxx_x_xxx_x_xxx_xxx
                        .__x_x______xx___x_x_
                        <__xx__xxx_xx___xxxxx___x>(
                            item,
                            _x___x__xxxxx_xx_____x_.Insert,
                            item.Type);
                }


                // Refreshes state that depends on the new item. Wallpaper and icon items take a
                // single context-wide refresh. Items of the two excluded types get nothing. All
                // others are handled according to SourceType.
                if (item.IsWallpaper ||
                    item.IsBrainIcon)
                    __x_x__xxx__xxxx_xxxx_x_(currentContext);
                else if (item.Type != _xx_xx__xxxxx_x_xxxxx_x.___xx_____xxx_xx__xxxx_ &&
                         item.Type != _xx_xx__xxxxx_x_xxxxx_x.____xx_xx___xxx____x_xx)
                    if (item.SourceType ==
                        __xx__xxx_xx___xxxxx___x.__x________x__xxxxx____._x_xx___xxx____xx___)
                    {
                        // For this source type the source is processed with true, then refreshed
                        // as a one-element batch, then, for items without _xxx_x_xxxxx___xxx__x,
                        // passed to _xx___x_xx_______x__x_xx with false.
                        ___x_x_x___x_xxx_xxx_x(currentContext, item.SourceId, true);

                        // Wraps the single SourceId in an array because the call accepts a batch
                        // of ids.
                        currentContext.__x_x__xxxxx____x____xx
                            ._x_xx_xxx_xxxx_xx_xx__(new[] {item.SourceId});

                        // Items where _xxx_x_xxxxx___xxx__x holds stop after the batch refresh.
                        if (!item._xxx_x_xxxxx___xxx__x)
                            currentContext.__x_x__xxxxx____x____xx
                                ._xx___x_xx_______x__x_xx(item.SourceId, false);
                    }
                    else if (item.SourceType ==
                             __xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.__xx_______x_x___x_x_xxx)
                    {
                        // Here the batch call returns an object that is itself asked to run
                        // _xx___x_xx_______x__x_xx for the same id with false.
                        currentContext.__x_x__xxxxx____x____xx
                            .__xx__x____xxxx_xxx(new[] {item.SourceId})
                            ._xx___x_xx_______x__x_xx(item.SourceId, false);
                    }
                    else if (item.SourceType ==
                             __xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.__x___xx_xxx__xx_xxxxxx)
                    {
                        // This source type triggers a parameterless call rather than one scoped to
                        // the id.
                        currentContext.__x_x__xxxxx____x____xx
                            .__xxx__xx_x______xxx__();
                    }

                // On success the result holds a one-element list containing the inserted item,
                // with its cleaned name.
                return _x_xx______x_xx_xx_x_x__
                    .__x_x__x__xxxx__xxxxxx__(new List<__xx__xxx_xx___xxxxx___x> {item});
            }
            catch (Exception ex)
            {
                // Any exception in the steps above is logged with the exception as the format
                // argument and the numeric code 876.
                ____xxxx___x__xx_x_xxxxx
                    ._xxxxxx_xxx____________x(
                        _xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("p\"d", ""),
                                                                    new object[]
                                                                    {
                                                                        ex
                                                                    }),
                        876);

                // Rethrowing under an attached debugger keeps the original stack at the throw
                // site; without a debugger the caller gets an error result instead.
                if (Debugger.IsAttached) throw;
                // The error text is the full exception string, including its stack trace.
                return ___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>.__xxx___xx_x_xx_xxx_x(new[] {ex.ToString()});
            }
        }

        /// <summary>
        /// Get the settings of a node from the database.
        /// </summary>
        /// <param name="currentContext">Current brain context</param>
        /// <param name="id">The node id</param>
        /// <returns>The settings or an error if not found</returns>
        public _xx_x_xxxx__xx_____x___<__x__x_xx_xx_x__x__x____> _____xx__xxxxx_____xxxx(_x___x__xxxx___xx__x___x currentContext,
            Guid id)

        // Basic parameter validation
        {

            // Here the flag is read directly on the context passed in, since this method takes the
            // brain context rather than the wider one.
            if (!currentContext._xxxxxx_xx______xx_x_xx_)
                return ___xxx__xxx_x__xxx_x_xxx<_xx_x_xxxx__xx_____x___<__x__x_xx_xx_x__x__x____>>
                    .__x_x__x_x____x_x_xxxxx();

            // Try to get the settings from the database
            using (_x_xx_x_xx_xx_xx__xx_x connection =
                   _xx__xx_____x__x____xx__.__x_xx_xxx_xxx_xx__xx_xx(currentContext))
            {
                // The connection from __x_xx_xxx_xxx_xx__xx_xx is disposed by the using block once
                // the read has finished. A null read becomes an error with code
                // __x_x_x_xx_xxx____x_x__x.
                __x__x_xx_xx_x__x__x____ settings =
                    connection._x___x____xxx__x_xx__x__(id);

                // Check for success
                return settings != null
                    ? _xx_x_xxxx__xx_____x___<__x__x_xx_xx_x__x__x____>.______belretec_(settings)
                    : ___xxx__xxx_x__xxx_x_xxx<_xx_x_xxxx__xx_____x___<__x__x_xx_xx_x__x__x____>>
                        .__xxx___xx_x_xx_xxx_x(_x_xxxxxxx_xx____x_x__xx.__x_x_x_xx_xxx____x_x__x,
                                               ___xxx__x___x__xx_x_x("zT6i68+\u000B\u0008", ""));
            }
        }

        /// <summary>
        /// Save the settings of a node.
        /// </summary>
        /// <param name="currentContext">Current brain context</param>
        /// <param name="data">The settings to store</param>
        /// <returns>Result of the operation</returns>
        public ___xx_xx___x_x__xx____x _x_x_xx_xxx____xx__x__x(_x_xxx_xxxxxx__x_x_xxx currentContext,
            __x__x_xx_xx_x__x__x____ data)

        // Basic parameter verification
        {
            // This check happens before the settings lookup, which repeats the same flag test on
            // the same context.
            if (!currentContext.___x__x_xx__xxx______xxx.__x__xxx_______x_x__x)
                return ___xxx__xxx_x__xxx_x_xxx<___xx_xx___x_x__xx____x>
                    .__x_x__x_x____x_x_xxxxx();

            // Get existing settings first (to save replicated data)
            _xx_x_xxxx__xx_____x___<__x__x_xx_xx_x__x__x____> existing = _____xx__xxxxx_____xxxx(currentContext.___x__x_xx__xxx______xxx
                ,data.UserId);

            // Save settings
            if (existing._x_x__xx_____x__x__x_x__())
            {
                // Existing settings are looked up by data.UserId. When the result passes
                // _x_x__xx_____x__x__x_x__, the stored copy in Item becomes the base for an
                // update; otherwise the data is inserted as new.
                __x__x_xx_xx_x__x__x____ stored = existing.Item;
                // The Id is copied before the comparison, so both Equals and the update below see
                // the incoming data carrying the stored row's Id.
                data.Id = stored.Id;

                // Check if there are any changes
                if (stored.Equals(data))
                    return ___xx_xx___x_x__xx____x
                        .____x__xxxxx____x__x_xx_(null); // Signal no error but no changes
                // Updates through _xx_x____xxxxxxx__x__xx with flags false, true, false. This is
                // reached only when Equals reports a difference, so unchanged settings cause no
                // write.
                currentContext.__xx_xxx_____x_x____x_
                    ._xx_x____xxxxxxx__x__xx<__x__x_xx_xx_x__x__x____>(data, false, true, false);
            }
            else
            {
                // Any lookup result that fails the check, including not found, leads to this
                // insert path.
                currentContext.__xx_xxx_____x_x____x_
                    ._x_x_x___x_xx__xxx__xx_x<__x__x_xx_xx_x__x__x____>(data);
            }

            // Signal no error
            return ___xx_xx___x_x__xx____x.____x__xxxxx____x__x_xx_(null);
        }

        /// <summary>
        /// Get all the versions of a node within welrelio.
        /// </summary>
        /// <param name="currentContext">Current brain context</param>
        /// <param name="id">Id of the node to get</param>
        /// <param name="includeDeletedVersions">Should we also include all deleted versions</param>
        /// <returns>Empty list on success or the first error</returns>
        public _x_xx______x_xx_xx_x_x__ _xxx______xxxxxx_xx_(
            _x_xxx_xxxxxx__x_x_xxx currentContext, 
            Guid id,
            bool includeDeletedVersions)
        // Basic parameter validation
        {
            // The brain context is pulled from the wider context once and reused for the flag
            // check.
            _x___x__xxxx___xx__x___x brainContext = currentContext.
                                         ___x__x_xx__xxx______xxx;

            // When the flag is false, nothing is looked up and the parameterless failure is
            // returned.
            if (!brainContext.__x__xxx_______x_x__x)
            {

                return ___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>.
                    __x_x__x_x____x_x_xxxxx();
            }

            // Find node
            __xx__xxx_xx___xxxxx___x node = currentContext.__xx_xxx_____x_x____x_.
                           __x_xxxx_x_xx_xx___x_xx_<__xx__xxx_xx___xxxxx___x>(id);

            // An unknown id returns an error result and never reaches the version helper.
            if (node == null)
            {
                // Error node not found
                return ___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>.
                    __xxx___xx_x_xx_xxx_x(new[] {
                        ___xxx__x___x__xx_x_x("", "o;ý,i\u008Aì¸ý") });
            }


            // The node itself is processed with true as the last argument, while children below
            // use false.
            _x_xx______x_xx_xx_x_x__ res1 =
                _xxx___xxx__x_xx__x__x(
              currentContext,
              node,
              includeDeletedVersions,
              true);

            // Handle error
            if (res1.__xxx_x_xx_xx__x_xx_xxx_())
            {
                // An error on the node itself stops the walk before any child is visited.
                return res1;
            }

            // Only these two types have children found by location prefix; for other types only
            // the node is processed.
            if (node.Type == _xx_xx__xxxxx_x_xxxxx_x.___x_xx_xx____x__x_x_x_ ||
                node.Type == _xx_xx__xxxxx_x_xxxxx_x.__xxxx__xxx_x_x__xxxxxxx)
            {
                // ToLower on both sides makes the prefix match ignore letter case, using the
                // current culture's casing rules. The appended suffix from ___xxx__x___x__xx_x_x
                // keeps the node from matching siblings whose Location merely begins with the same
                // text.
                string prefix = node.Location.ToLower() + ___xxx__x___x__xx_x_x("\u009E", "");

                // Example: for a node whose Location is "Docs", a candidate whose Location starts
                // with "DOCS" in any case followed by the suffix is selected.
                Func<__xx__xxx_xx___xxxxx___x, bool> pk =
                    candidate => candidate.Location.ToLower()
                        .StartsWith(prefix);

                // Candidates come from items sharing the node's SourceId and are then filtered by
                // the prefix.
                IEnumerable<__xx__xxx_xx___xxxxx___x> items =
                    currentContext.__xx_xxx_____x_x____x_.
                        ___xxxx___xx___xxx___xxx(node.SourceId)
                        .Where(pk);

                // ToList materializes the filtered set once before the loop, so the helper calls
                // run against a fixed list.
                foreach (__xx__xxx_xx___xxxxx___x item in items.ToList())
                {
                    // The first child error is returned immediately and the remaining children are
                    // skipped.
                    _x_xx______x_xx_xx_x_x__ res =
                        _xxx___xxx__x_xx__x__x(currentContext,
                                               item,
                                               includeDeletedVersions,
                                               false);

                    // Handle error
                    if (res.__xxx_x_xx_xx__x_xx_xxx_())
                        return res;
                }
            }

            // Signal success
            return _x_xx______x_xx_xx_x_x__
                .__x_x__x__xxxx__xxxxxx__(new List<__xx__xxx_xx___xxxxx___x>());
        }

        /// <summary>
        /// Get all the versions of several nodes within welrelio.
        /// </summary>
        /// <param name="currentContext">Current brain context</param>
        /// <param name="ids">Ids of the nodes to get</param>
        /// <param name="includeDeletedVersions">Should we also include all deleted versions</param>
        /// <param name="progress">Optional progress callback (percent)</param>
        /// <returns>Empty list on success</returns>
        public _x_xx______x_xx_xx_x_x__ _xxxxxx_x_xxxx_xxx__xxx_(_x_xxx_xxxxxx__x_x_xxx currentContext,
            List<Guid> ids,
            bool includeDeletedVersions,
            Action<int> progress)
        {
            // The flag check runs once for the whole batch, not per id.
            if (!currentContext.___x__x_xx__xxx______xxx.__x__xxx_______x_x__x)
                return ___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>.__x_x__x_x____x_x_xxxxx();

            // The context call and the _xx_x_x_x_xx_x_x__xxxxx_ call run once before the loop,
            // even when ids is empty.
            currentContext.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("", "Zú\u0086¢>\u0098"),
                                                    Array.Empty<string>());

            // After this call the loop starts; it is the same call that closes the general branch
            // of the add method.
            currentContext.___xxx_x_xxx_x_xxx_xxx
                .__x_x__x___x_xxxxx_x__xx
                ._xx_x_x_x_xx_x_x__xxxxx_();
            // Each id's result is discarded, so an error for one id doesn't stop later ids and the
            // method still returns an empty success list.
            foreach (Guid item in ids)
            {

                // Each call repeats the flag check and node lookup of the single-node walk.
                _xxx______xxxxxx_xx_(currentContext,
                                     item,
                                     includeDeletedVersions);

                // Progress is reported after each id from its position before that id. Four ids
                // report 0, 25, 50 and 75. Three ids report 0, 33 and 66, since 100d keeps the
                // division fractional and the cast truncates it. A repeated id reports the
                // position of its first occurrence.
                if (progress != null)
                    progress(
                        (int) (ids.IndexOf(item) * 100d /
                               ids.Count));
            }

            // The returned list is always empty; the work done is visible only through the store
            // and the progress callback.
            return _x_xx______x_xx_xx_x_x__
                .__x_x__x__xxxx__xxxxxx__(
                    new List<__xx__xxx_xx___xxxxx___x>());
        }
    }
}
