/*
 * Two public operations on attachments, both gated on the same boolean from the user context and
 * both returning a HandleResultDto. The batch method works out a target path for each id, hands
 * the per-item work to _xxx_x_x__xx__xxxx__x_x_, and merges item errors and caught exceptions into
 * one result while reporting a running count. The rename method normalizes the new name, renames
 * the underlying item by attachment type, rewrites Location and Name, records change entries
 * before and after saving, and for some folder types rewrites the Location prefix of other
 * attachments from the same source. In both, exceptions are logged and turned into error results
 * unless a debugger is attached, in which case they are rethrown.
 */
using System.Diagnostics;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x_xxx_x_x_x__xx_xxx;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx;

public partial class __x_x__x_xx_______xxx_
{
    /// <summary>
    /// Each id is handled on its own: a failure on one item, including a missing key in targetNames
    /// or sourcePaths, is caught and recorded, and the loop goes on with the next id. progress may
    /// be null. When it is given, it receives a running count, not a total.
    /// </summary>
    public HandleResultDto _x__xx__x__x_____xxxx_x_(
        UserContext userContext, List<Guid>
            attachmentIds,
        Dictionary<Guid, string> targetNames,
        Dictionary<Guid, string> sourcePaths,
        AttachmentMoveTypeEnum moveType, bool
            useFullPaths, Action<int>
            progress)
    {
        bool hasAccess = userContext
            ._xx_xx_x___x_xx_x___xx__._xxx____xx___xxx_x_xx__;
        // Without the flag nothing is read or changed, and the caller gets the result built by
        // ___xx_xxx__x__xx___xx___.
        if (!hasAccess)
        {
            return HandleResultDto.___xx_xxx__x__xx___xx___();
        }
        // The context call is skipped only for a Copy with full paths. A Copy without full paths
        // and every other move type each pass a different text.
        if (!(moveType ==
            AttachmentMoveTypeEnum.Copy && useFullPaths))
        {
            if (moveType ==
                AttachmentMoveTypeEnum.Copy)
            {
                userContext.__x______xx__xxxxxx__(
                    _____xx_____x_xx_x_x_xxx(
                        "\u00A0\u0092`d<TOQKtH7+202\u0003\u0003\0\u0008ËçäøÜ×ÍÚÔ",
                        "]P\u0098¯\u0005B"),
                    Array.Empty<string>());
            }
            else
            {
                userContext.__x______xx__xxxxxx__(
                    _____xx_____x_xx_x_x_xxx("",
                        "Ç9#þQÕ\u0084t^"), Array.Empty<string>());
            }
        }
        HandleResultDto result = new HandleResultDto();
        int processedCount = 0;
        foreach (Guid id in
            attachmentIds)
        {
            try
            {
                AttachmentXDto attachment =
                    userContext
                        ._xxxx__x_x_x_xx___xxxx__
                        .__xxxxx_x_xx___x_xx<AttachmentXDto>(id);
                string? targetPath =
                    null;
                // With useFullPaths the entry in targetNames is used as the whole target path.
                // Otherwise it is only a name placed under a folder derived from the attachment's
                // SourceId.
                if (useFullPaths)
                {
                    targetPath =
                        targetNames[id];
                }
                else
                {
                    string folder =
                        _x_x__xxxx_x____xx_x____
                            ._x_xx_x___x_xx_xx_____xx(
                                userContext
                                    ._xx_xx_x___x_xx_x___xx__)
                            ._xxxxx__x_xx_x_____x_x_x(
                                attachment
                                    .SourceId);
                    // The folder is created before the item operation runs, so the target
                    // directory exists. CreateDirectory does nothing if the folder is already
                    // there.
                    Directory.CreateDirectory(
                        folder);
                    targetPath =
                        Path.Combine(folder,
                            targetNames[id]);
                }

                // sourcePaths[id] must exist for every id. A missing key throws
                // KeyNotFoundException, which the catch below records as an error for this item.
                HandleResultDto
                    itemResult =
                        _xxx_x_x__xx__xxxx__x_x_(userContext,
                            id,
                            sourcePaths
                            [id],
                            targetPath,
                            moveType);
                // Only item results for which ___xxx_x____xxx_xxx__xx_ holds add their Errors to
                // the batch result.
                if (itemResult.___xxx_x____xxx_xxx__xx_())
                {
                    result.Errors.AddRange(itemResult
                        .Errors);
                }
            }
            catch (Exception ex)
            {
                // Logs the exception with code 3862. Under a debugger it is rethrown and ends the
                // batch; otherwise its message becomes an error entry and the loop continues.
                ____x_x__x_xx__________x.____xx____x____xx_______(_____xx_____x_xx_x_x_xxx("×\u0083Ç",
                    ">a\u001Dïa0ë¡")
                    .___xxx___x_x__xxx____x(
                        ex),
                    3862);
                if (Debugger.IsAttached)
                {
                    throw;
                }

                result.Errors.AddRange(HandleResultDto._____xx_xxx_xxxxx_xxx_x(new[]
                {
                    ex
                        .Message
                }).Errors);
            }

            // The check runs on the accumulated batch result rather than on itemResult, so
            // processedCount only advances when that whole result passes it.
            if (result.___xxx___xxx__xx______x())
            {
                processedCount++;
                if (progress != null)
                {
                    progress(
                        processedCount);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Renames one attachment. With nameOnly, a non-Url attachment is handed to
    /// _xxx__xx__xx__xxxx__x___ right after the extension step, and every later step of this method
    /// is skipped. Failures return an error result instead of throwing, except under an attached
    /// debugger.
    /// </summary>
    public HandleResultDto __x__________x_x__(
        UserContext userContext,
        Guid attachmentId, string newName,
        bool nameOnly = false)
    {
        if (!userContext
                ._xx_xx_x___x_xx_x___xx__._xxx____xx___xxx_x_xx__)
        {
            return HandleResultDto.___xx_xxx__x__xx___xx___();
        }

        try
        {
            AttachmentXDto attachment =
                userContext
                    ._xxxx__x_x_x_xx___xxxx__
                    .__xxxxx_x_xx___x_xx<AttachmentXDto>(attachmentId);
            // A missing attachment and an unchanged name each return an error result before
            // anything is modified.
            if (attachment == null)
            {
                return HandleResultDto._____xx_xxx_xxxxx_xxx_x(
                    new[]
                    {
                        _____xx_____x_xx_x_x_xxx("rN5),>0\u0001\u0005\u0006YîèúµúÌßßÜ",
                            "ò\u0095\u0002¨")
                    });
            }

            // Normalization runs before the comparison, so a name that differs from the current
            // one only in what ____xx_____x_x__xx__xx changes is treated as unchanged.
            newName =
                ____x__x____x___x_x_xxxx
                    .____xx_____x_x__xx__xx(
                        newName);
            if (newName == attachment.Name)
            {
                return HandleResultDto._____xx_xxx_xxxxx_xxx_x(
                    new[]
                    {
                        _____xx_____x_xx_x_x_xxx("",
                            "\u0080ÕHé/¶ë\\")
                    });
            }

            if (attachment.Type !=
                AttachmentTypeEnum.Url)
            {
                // The extension step applies only when newName has exactly _xx_xx___xx_x____xxxx_x
                // characters and its extension differs from the current one. In that case the last
                // extension.Length characters are replaced by the old extension. Example: old name
                // "a.txt" and a newName "abcd.pdf" of that length give Substring(0, 8 - 4) +
                // ".txt" = "abcd.txt". If the old name has no extension, extension is empty and
                // newName is left as it is.
                string? extension = Path.GetExtension(
                    attachment.Name);
                if (newName.Length ==
                    _xx_xx___xx_x____xxxx_x && Path.GetExtension(attachment.Name) !=
                    Path.GetExtension(
                        newName))
                {
                    newName =
                        newName.Substring(0,
                            newName.Length -
                            extension.Length) +
                        extension;
                }

                // nameOnly is ignored for Url attachments, which go through the full rename.
                if (nameOnly)
                {
                    return _xxx__xx__xx__xxxx__x___(
                        userContext, attachment,
                        newName);
                }
            }

            // File, LinkedFile and ExternalFile go to one rename call, and Folder, LinkedFolder
            // and ExternalFolder go to another. Url attachments match no branch. An IOException
            // from either call becomes a localized error result before any record is updated.
            try
            {
                if (attachment.Type ==
                    AttachmentTypeEnum.File ||
                    attachment.Type ==
                    AttachmentTypeEnum.LinkedFile)
                {
                    _xxx_xx_xx_x_x_xx__x_.__x_x_x__x__xxx_x_xx_x_(
                        userContext
                            ._xx_xx_x___x_xx_x___xx__, attachment,
                        newName);
                }
                else if (attachment.Type ==
                         AttachmentTypeEnum.Folder ||
                         attachment.Type ==
                         AttachmentTypeEnum.LinkedFolder)
                {
                    _xxx_xx_xx_x_x_xx__x_.__xxxxxxxx_xxx_xx__xx_xx(
                        userContext
                            ._xx_xx_x___x_xx_x___xx__, attachment,
                        newName);
                }
                else if (attachment.Type ==
                         AttachmentTypeEnum.ExternalFile)
                {
                    _xxx_xx_xx_x_x_xx__x_.__x_x_x__x__xxx_x_xx_x_(
                        userContext
                            ._xx_xx_x___x_xx_x___xx__, attachment,
                        newName);
                }
                else if (attachment.Type ==
                         AttachmentTypeEnum.ExternalFolder)
                {
                    _xxx_xx_xx_x_x_xx__x_.__xxxxxxxx_xxx_xx__xx_xx(
                        userContext
                            ._xx_xx_x___x_xx_x___xx__, attachment,
                        newName);
                }
            }
            catch (IOException)
            {
                return HandleResultDto._____xx_xxx_xxxxx_xxx_x(new[]
                {
                    _xxxx_x_x__xx_x___x____.GetText(
                        _____xx_____x_xx_x_x_xxx(
                            "ÉáèÎÚ\u0081ûÒ²®\u0094¸\u0089\u008B\u008B\u0091ºmgwTA^LPp,):=;",
                            "1Í;R3<\u001A\u008C½"), 0, false)
                });
            }

            userContext.__x______xx__xxxxxx__(
                _____xx_____x_xx_x_x_xxx(
                    "Ôæëù³÷ÎÆø´³¯¶´\u008E\u008F\u009F\u008CNfcp",
                    ""),
                Array.Empty<string>());
            userContext
                ._xxx_______xxxx__xx_____
                ._x__x_x__xxxxx_xxx__x__
                ._xx_x_x__x_xx__x_x___x_x();
            userContext
                ._xxx_______xxxx__xx_____
                ._x__x_x__xxxxx_xxx__x__
                ._x_x_x_xx___xx_xx_____(
                    new CommandDto(attachment.Id));
            // An Update entry is recorded through ____xxx__x_x_xxxxxx_xxx before Location and Name
            // change, and a matching one through __x__xx__x_x_____x___xxx after saving. Each child
            // below uses the same before/after pairing.
            userContext
                ._xxx_______xxxx__xx_____
                .____xxx__x_x_xxxxxx_xxx(attachment,
                    ChangeTypeEnum.Update);
            // oldLocation is captured before Location is rewritten, because the child loop below
            // needs it to match and strip the old prefix.
            string oldLocation = attachment.Location;
            // File and Folder store just the new name as Location. Linked types build a path next
            // to the resolved current path. External types keep their directory and replace the
            // last segment.
            if (attachment.Type ==
                AttachmentTypeEnum.File ||
                attachment.Type ==
                AttachmentTypeEnum.Folder)
            {
                attachment.Location = newName;
            }
            else if (attachment.Type ==
                     AttachmentTypeEnum.LinkedFile ||
                     attachment.Type ==
                     AttachmentTypeEnum.LinkedFolder)
            {
                // When this flag is set, a linked attachment is refused. The thrown exception
                // lands in the outer catch and is returned as an error result.
                if (_xxx_xx_xx_x_x_xx__x_.____x__x_x____xxx_x_xx__)
                {
                    throw new Exception(
                        _____xx_____x_xx_x_x_xxx("/\u0019T\u0012ñ©þøê\u0085ÜÜÉ²¡\u00ADº¸Ä\u009F\u009DÙsmawpA\u000BSW`\"6!9\u0011\u0004\u0010\u0014_çùàúÁÁÝÒÐ±¿ó\u00AD\u0088\u009C\u0087Ö\u0089mi3xMGM\u0016N0$ <N",
                            "y¿:ò\u0089Åøp"));
                }

                string resolvedPath =
                    _x_x__xxxx_x____xx_x____
                        ._x_xx_x___x_xx_xx_____xx(
                            userContext
                                ._xx_xx_x___x_xx_x___xx__)
                        .____x__x_xxxxx__x__xx(attachment);
                attachment.Location =
                    Path.Combine(Path.GetDirectoryName(resolvedPath),
                        newName);
            }
            else if (attachment.Type ==
                     AttachmentTypeEnum.ExternalFile ||
                     attachment.Type ==
                     AttachmentTypeEnum.ExternalFolder)
            {
                attachment.Location =
                    Path.Combine(Path.GetDirectoryName(attachment.Location),
                        newName);
                // On Windows, Path.Combine joins with a backslash, so separators are turned into
                // forward slashes. For example, Location "docs/a.txt" and newName "b.txt" give
                // "docs\b.txt" and then "docs/b.txt".
                if (Path.DirectorySeparatorChar == '\\')
                {
                    attachment.Location =
                        attachment.Location.Replace('\\', '/');
                }
            }

            // oldName is kept for the activity entry, which logs the change from oldName to the
            // new name.
            string oldName = attachment.Name;
            attachment.Name = newName;
            if (attachment.Type !=
                AttachmentTypeEnum.Url)
            {
                string sourcePath;
                // The path recorded for the move and restore entries is the resolved path when the
                // flag is set, and the stored Location otherwise.
                if (_xxx_xx_xx_x_x_xx__x_.____x__x_x____xxx_x_xx__)
                {
                    sourcePath =
                        _x_x__xxxx_x____xx_x____
                            ._x_xx_x___x_xx_xx_____xx(
                                userContext
                                    ._xx_xx_x___x_xx_x___xx__)
                            .____x__x_xxxxx__x__xx(attachment);
                }
                else
                {
                    sourcePath = attachment.Location;
                }

                userContext
                    ._xxx_______xxxx__xx_____
                    .____xxx__x_x_xxxxxx_xxx(attachment,
                        ChangeTypeEnum.MoveAttachmentToPath, sourcePath);
                userContext
                    ._xxx_______xxxx__xx_____
                    .__x__xx__x_x_____x___xxx(attachment,
                        ChangeTypeEnum.RestoreAttachmentFromPath, sourcePath);
            }

            // The save runs after both Location and Name are set, so a single save carries both
            // changes.
            userContext
                ._xxxx__x_x_x_xx___xxxx__
                .__xxxx______xx_xx_x_xx_(attachment, true, false);
            __x__xx_xxx_x___xx_xxx_x(userContext,
                attachment,
                ActivityDto.ActivityTypeEnum.ChangedName,
                oldName, attachment.Name);
            userContext
                ._xxx_______xxxx__xx_____
                .__x__xx__x_x_____x___xxx(attachment,
                    ChangeTypeEnum.Update);
            // Only Folder and ExternalFolder rewrite other attachments; LinkedFolder does not. If
            // the source's result has ___x___x_x__x__x_x_xx_xx set, the thrown exception is caught
            // below and returned as an error.
            if (attachment.Type ==
                AttachmentTypeEnum.Folder ||
                attachment.Type ==
                AttachmentTypeEnum.ExternalFolder)
            {
                HandleResultDto sourceResult =
                    __x_x___xx_x_x_x____x__(
                        userContext
                            ._xx_xx_x___x_xx_x___xx__,
                        attachment.SourceId,
                        attachment.SourceType);
                if (sourceResult
                    .___x___x_x__x__x_x_xx_xx)
                {
                    throw new Exception(
                        _____xx_____x_xx_x_x_xxx("\u0005+84:\u0002M\0\u0014¢îõã¾ÄØÇÛ¢\u00A0¢³³\u0090\u0098Ò\u008Eiacs=E_F\\-7:<2\u0004J\u0005\u0017_óýðúÖÌ\u0090ÔÑ«¸²³\u008F\u008D\u008BÖ\u009CqxryIEJXI7",
                            "Z5\u0011¢Ñ÷ÅHÇÇ\u0086T$"));
                }

                // Every other attachment of the same source whose Location begins with oldLocation
                // gets the new prefix. For example, with oldLocation "Docs" and new Location
                // "Papers", "Docs/x.pdf" becomes "Papers" + "/x.pdf". Each child is saved on its
                // own, between its own Update records.
                foreach (AttachmentXDto child in sourceResult
                             .Data.Attachments
                             .Where(other =>
                                 other.Id != attachment.Id &&
                                 other.Location != null &&
                                 other.Location.StartsWith(oldLocation)))
                {
                    userContext
                        ._xxx_______xxxx__xx_____
                        .____xxx__x_x_xxxxxx_xxx(child,
                            ChangeTypeEnum.Update);
                    child.Location = attachment.Location +
                                     child.Location.Substring(oldLocation.Length);
                    userContext
                        ._xxxx__x_x_x_xx___xxxx__
                        .__xxxx______xx_xx_x_xx_(child, true, false);
                    userContext
                        ._xxx_______xxxx__xx_____
                        .__x__xx__x_x_____x___xxx(child,
                            ChangeTypeEnum.Update);
                }
            }

            // Thought sources get an extra call with the source id before the two final calls,
            // which take the source id and the renamed id.
            if (attachment.SourceType ==
                AttachmentXDto.SourceTypeEnum.Thought)
            {
                ____x___x_x__________xx(userContext,
                    attachment.SourceId, true);
            }

            userContext
                ._xxx__xxxx___x_xx_x_x_
                .____x_xxxxxxx__x__x__x__(attachment.SourceId, false);
            userContext
                ._xxx__xxxx___x_xx_x_x_
                ._xx___xxx_xxx_x_xx_xx__(new[] { attachment.Id });
            // On success the result holds the updated attachment, with its new Name and Location,
            // as its only item.
            return HandleResultDto.___x_x_xxxxxxxx__xxx___x(
                new List<AttachmentXDto> { attachment });
        }
        catch (Exception ex)
        {
            // Logged with code 4003. As in the batch method, the exception is rethrown under a
            // debugger and otherwise returned as an error carrying its message.
            ____x_x__x_xx__________x.____xx____x____xx_______(_____xx_____x_xx_x_x_xxx("Ø\u009AÌ",
                    "\u0099å\u00ADve®¨Ï")
                .___xxx___x_x__xxx____x(
                    ex), 4003);
            if (Debugger.IsAttached)
            {
                throw;
            }

            return HandleResultDto._____xx_xxx_xxxxx_xxx_x(new[]
            {
                ex
                    .Message
            });
        }
    }
}
