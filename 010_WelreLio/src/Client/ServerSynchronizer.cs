/*
 * Saves server attachments to local disk and checks name lengths and target paths along the way.
 * DownloadAttachment handles one item. DownloadAttachments collects many items into id-to-path and
 * id-to-name maps and passes them to one batch download. Both check the attachment name, ask the
 * user what to do when the target already exists, and send an upload confirmation for link
 * attachments. TryValidateNameLength walks a folder tree to enforce a 150-character limit,
 * IsPathInsideFolder keeps batch targets under the chosen folder, and ForceSync asks
 * ThoughtSynchronizer to request the thoughts behind an entity again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Shared;
using WelreLio.Shared.Logging;
using WelreLio.Common;
using WelreLio.Common.Models;
using WelreLio.Common.Results;
using WelreLio.Common.FileSystem;

namespace WelreLio.Client
{
    public partial class ServerSynchronizer
    {
        /// <summary>
        /// Passes the text and key on to EncodedStringTable.Decode. Most localization keys and
        /// message literals in this file go through it.
        /// </summary>
        private static string DecryptString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// проверяет длину имен файлов и папок, при превышении возвращает сообщение об ошибке
        /// </summary>
        /// <param name="attachmentType">тип данных</param>
        /// <param name="path">путь к файлу или папке</param>
        /// <param name="error">сообщение об ошибке или null</param>
        /// <returns>true, если все имена допустимой длины</returns>
        private bool TryValidateNameLength(AttachmentType attachmentType, string path, out string error)
        {
            // Folders are scanned in full. For any other type, only the last segment of the path
            // is measured against the limit.
            if (attachmentType == AttachmentType.UploadedFolder)
            {
                int maxReportedNames = 10;
                string rootName = new DirectoryInfo(path).Name;
                // Lengths are measured from the root folder's own name, not from the drive. For
                // example, with path "C:\data\Photos" the root name is "Photos" and prefixLength
                // is 14 - 6 = 8, so "C:\data\Photos\a.jpg" counts as 12 characters.
                int prefixLength = path.Length - rootName.Length;
                List<string> pendingFolders = new List<string>();
                List<string> tooLongNames = new List<string>();
                pendingFolders.Add(path);
                while (pendingFolders.Count > 0)
                {
                    // Taking index 0 and appending subfolders at the end makes the walk
                    // breadth-first. Remove drops the first equal entry, which is the one just
                    // taken.
                    string currentFolder = pendingFolders.ElementAt(0);
                    pendingFolders.Remove(currentFolder);
                    // A folder whose relative path is already too long is reported once, and its
                    // contents are not scanned, because every child path would be longer still.
                    if (currentFolder.Length - prefixLength > 150)
                    {
                        tooLongNames.Add(currentFolder);
                    }
                    else
                    {
                        foreach (var file in Directory.GetFiles(currentFolder))
                        {
                            if (file.Length - prefixLength > 150)
                            {
                                tooLongNames.Add(file);
                                // The break only leaves this folder's file loop. The check after
                                // the subfolders are queued then stops the whole walk, so at most
                                // 11 names are collected.
                                if (tooLongNames.Count > maxReportedNames)
                                {
                                    break;
                                }
                            }
                        }

                        foreach (string folder in Directory.GetDirectories(currentFolder))
                        {
                            pendingFolders.Add(folder);
                        }
                    }
                    if (tooLongNames.Count > maxReportedNames)
                    {
                        break;
                    }
                }
                if (tooLongNames.Count > 0)
                {
                    var namesText = new System.Text.StringBuilder();
                    foreach (var name in tooLongNames)
                    {
                        // Each reported name has the shared prefix stripped, so the user sees
                        // paths that start at the uploaded folder's name, each followed by the
                        // decoded separator.
                        namesText.Append(name.Substring(prefixLength) + DecryptString("D", "dÃ²s¢S¥"));
                    }
                    error = Localization.GetText(DecryptString("", "\u0013oIQ5Ï\u0017"), 0, new string[] { 150.ToString() }) + DecryptString("\u000E\u0001", "") +
                        namesText.ToString();
                    return false;
                }
            }
            else
            {
                // Path.GetFileName returns the part after the last separator, so a long directory
                // part does not count here.
                var fileName = Path.GetFileName(path);
                if (fileName.Length > 150)
                {
                    error = Localization.GetText(DecryptString("»t\u007F{i\u000CoY[[\u0003#?>\u0004\u001A!\u0017\u0010áø×áÃÂËÑñ¢²", "tÏWc=Xõ"), 0, new string[] { 150.ToString() })
                        + DecryptString("\u008A\u008D", "ä#\u009EÙQ!y") + fileName;
                    return false;
                }
            }
            error = null;
            return true;
        }

        public void SendUploadConfirmation(Guid sourceId, Attachment.SourceKind sourceType)
        {
            __xxxx_x__x_____xx_xxx.SendConfirmation(sourceId, sourceType, _x_x___xx__x__x__xxx__x.ConnectionId);
        }

        /// <summary>
        /// Сохраняет данные по указанному пути. Если файл или папка уже существуют, спрашивает пользователя, что делать.
        /// </summary>
        /// <param name="attachment">Данные для сохранения</param>
        /// <param name="filePath">Путь на диске</param>
        /// <param name="settings">Настройки</param>
        /// <returns>Путь, по которому сохранены данные</returns>
        public Result<string> DownloadAttachment(Attachment attachment, string filePath, UploadSettings settings)
        {
            // The operation scope is disposed on every return path, including the early failures
            // below.
            using (_x__xxx_____x_xxx__xx__x.BeginOperation(null))
            {
                // Only data and link attachments have their stored file name checked. A failing
                // name ends the call with a failed result that carries no message list.
                if (attachment.Type == AttachmentType.UploadedData || attachment.Type == AttachmentType.UploadedLink)
                {
                    var attachmentName = Storage.AttachmentNaming.GetFileName(attachment);
                    if (CheckFileName(attachmentName, true, true) != FileNameCheckResult.Ok)
                    {
                        return Result<string>.Fail((List<string>)null);
                    }
                }

                if (File.Exists(filePath) || Directory.Exists(filePath))
                {
                    var title = Localization.GetText(DecryptString("ÅáîúòÃ\u0085ôÐ¬¢\u008B\u00ADµ\u0090\u009E²\u0097nab|\u007FW\u0004eQK*(", "»»ª_5Qôü½\u0098ß"), 0, false);
                    var message = Localization.GetText(DecryptString("dNOYS$d\u001713\u0003(\u000C\u0012ñýÓøðÃÀÚÙµæ\u009B³¥\u0090", ",r·Éß\u0081\u0095°L"), new string[] { attachment.Name });
                    var replaceAnswer = Localization.GetText(DecryptString("", "Ê¿\"±U\u0090Ù|D"), 0, false);
                    var cancelAnswer = Localization.GetText(DecryptString("", ""), 0, false);
                    var keepBothAnswer = Localization.GetText(DecryptString("", "Ô-Ç`ãì«¬J"), 0, false);
                    // The answer is matched by string equality against the three localized labels.
                    // Anything other than replace or keep-both, including cancel, returns Ok with
                    // an empty path, so callers can tell a cancelled save apart from a saved one.
                    var answer = _x_xx_x___x_x_xx_x_x_x.ShowQuestion(title, message, new string[] { cancelAnswer, keepBothAnswer, replaceAnswer });
                    if (answer == replaceAnswer)
                    {
                        bool isDeleted;
                        // A data attachment occupies a file, so a file is deleted. Any other type
                        // is removed as a directory, recursively.
                        if (attachment.Type == AttachmentType.UploadedData)
                        {
                            isDeleted = FileSystemHelper.TryDeleteFile(filePath);
                        }
                        else
                        {
                            isDeleted = FileSystemHelper.TryDeleteDirectory(filePath, true);
                        }
                        if (!isDeleted)
                        {
                            return Result<string>.Fail(new string[] { DecryptString("v]-m%x-\u0003\u001D\u0018\u001Aáì°òæÌßÚÉµ¡¡±ý\u0085\u009F\u0086\u0098b`bssP\u000B", "ß\u000Eê\\Ói") + filePath + DecryptString("N", "+oÏõ4\u000F") });
                        }
                    }
                    else if (answer == keepBothAnswer)
                    {
                        // Keep-both leaves the existing entry alone and writes to a new path from
                        // GetUniquePath, which is the path the result reports.
                        filePath = FileSystemHelper.GetUniquePath(filePath);
                    }
                    else
                    {
                        return Result<string>.Ok("");
                    }
                }
                string serializedName = _x_x___xx__x__x__xxx__x.FileNames.GetFileName(attachment);
                if (attachment.Type == AttachmentType.UploadedData || attachment.Type == AttachmentType.UploadedLink)
                {
                    _xxxx_xx___x_xxxx___x___.DownloadFile(____x_xxxx_____xxx_xxxx_, attachment.Id, serializedName, filePath, settings);
                    // A confirmation for link attachments is sent only after DownloadFile returns.
                    if (attachment.Type == AttachmentType.UploadedLink)
                    {
                        SendUploadConfirmation(attachment.SourceId, attachment.SourceType);
                    }
                }
                else
                {
                    return Result<string>.Fail(new string[] { string.Format(DecryptString("±nqoyuG\nPLK'.<6\u0007\u0007\u0004W\nüüöºÚ\u0098Ò", "Yk\u008D¦\u007F\nÏS"), attachment.Type) });
                }
                return Result<string>.Ok(filePath);
            }
        }

        /// <summary>
        /// Сохраняет список данных - файлы и папки - в указанную папку.
        /// </summary>
        /// <param name="attachments">Сохраняемые данные</param>
        /// <param name="folder">Папка назначения</param>
        /// <param name="settings">Настройки</param>
        /// <param name="progressCallback">коллбэк для оповещения о ходе скачивания</param>
        /// <returns>Папка назначения и список ошибок</returns>
        public Result<string> DownloadAttachments(List<Attachment> attachments, string folder, UploadSettings settings, Action<int> progressCallback)
        {
            var result = new Result<string>();
            var datasAddedSuccessfully = new List<Guid> { };
            var id__path = new Dictionary<Guid, string> { };
            var id__name = new Dictionary<Guid, string> { };
            foreach (var attachment in attachments)
            {
                // Path.Combine returns the second argument unchanged when the name is rooted, so
                // names like "..\x" or "C:\x" can point outside folder. The next check rejects
                // those names with an error and skips them.
                var path = System.IO.Path.Combine(folder, attachment.Name);
                if (!IsPathInsideFolder(folder, path))
                {
                    result.Errors.Add("Invalid attachment name: " + attachment.Name);
                    continue;
                }
                // A bad stored name is recorded as an error, but the item still goes through the
                // conflict prompt. It is left out of the batch only at the end.
                var isNameCorrect = true;
                if (attachment.Type == AttachmentType.UploadedData || attachment.Type == AttachmentType.UploadedLink)
                {
                    var attachmentName = Storage.AttachmentNaming.GetFileName(attachment);
                    if (CheckFileName(attachmentName, true, true) != FileNameCheckResult.Ok)
                    {
                        result.Errors.Add(DecryptString("", "") + attachmentName);
                        isNameCorrect = false;
                    }
                }

                if (System.IO.File.Exists(path) || Directory.Exists(path))
                {
                    var title = Localization.GetText(DecryptString("ÒôÅÇÝÞî\u0081§¹¹¦\u0092\u0098\u008BtDa{zOCRL\u0011\u0012$ 7\u0007", ""), 0, false);
                    var message = Localization.GetText(DecryptString("ÄîïùóÄ\u0084÷ÑÓ£\u0088¬²\u0091\u009D³\u0098\u0090`a}xV\u0007dRF1", "M¡U<õÖgßï¦É\r¶H"), new string[] { attachment.Name });
                    var replaceAnswer = Localization.GetText(DecryptString("", "Î\u00AD\u0012R#U"), 0, false);
                    var cancelAnswer = Localization.GetText(DecryptString("", "ÏÀK\u0007ú\u009B·±VÒ¾\u001AV»"), 0, false);
                    var keepBothAnswer = Localization.GetText(DecryptString("\u009C¶\u0087\u0081\u009B\u009C-LxtzcU]H6\n?98\t\u0005\u0010\u000E¯ÃêóíæÄÆÑ", "\u0083Àp$?^ë¼9\u0012"), 0, false);
                    // The user is asked again for every conflicting item. Cancel skips just that
                    // item with no error added.
                    var answer = _x_xx_x___x_x_xx_x_x_x.ShowQuestion(title, message, new string[] { cancelAnswer, keepBothAnswer, replaceAnswer });
                    if (answer == replaceAnswer)
                    {
                        bool isDeleted;
                        if (attachment.Type == AttachmentType.UploadedData)
                        {
                            isDeleted = FileSystemHelper.TryDeleteFile(path);
                        }
                        else
                        {
                            isDeleted = FileSystemHelper.TryDeleteDirectory(path, true);
                        }
                        if (!isDeleted)
                        {
                            // A target that cannot be deleted is only logged, and the item is
                            // skipped so the existing entry stays untouched.
                            ____xxxxx_x_xx_xxxxxxx_.Error(LogMessage.Create(DecryptString("", "hWÝ\u00AD§\u0091Ó±") + path + DecryptString("\u0005", "õÇ3:¤ME\u008E½*\u0093â"), Array.Empty<object>()), 1452);
                            continue;
                        }
                    }
                    else if (answer == keepBothAnswer)
                    {
                        path = FileSystemHelper.GetUniquePath(path);
                    }
                    else
                    {
                        continue;
                    }
                }

                if (attachment.Type != AttachmentType.UploadedData && attachment.Type != AttachmentType.UploadedLink)
                {
                    // Types other than data or link are never downloaded. Only an error naming the
                    // type is added.
                    result.Errors.Add(DecryptString("úÔ·©£¿¹Ä\u008A\u0086\u008D`kg{xJ_\u0012M97+o|", "æ¥\u0084¢J") + $"{attachment.Type}");
                }
                else if (isNameCorrect)
                {
                    datasAddedSuccessfully.Add(attachment.Id);
                    // Dictionary.Add throws ArgumentException if the same attachment Id appears
                    // twice in the list.
                    id__path.Add(attachment.Id, path);
                    id__name.Add(attachment.Id, _x_x___xx__x__x__xxx__x.FileNames.GetFileName(attachment));
                }
            }
            using (_x__xxx_____x_xxx__xx__x.BeginOperation(null))
            {
                // All accepted items go to the server in one call, with progress reported through
                // progressCallback.
                BatchResult downloadResult = _xxxx_xx___x_xxxx___x___.DownloadFiles(____x_xxxx_____xxx_xxxx_, datasAddedSuccessfully, id__path, id__name, settings, true, progressCallback);
                if (downloadResult.HasErrors())
                {
                    // Only the first batch error is formatted into the localized message.
                    result.Errors.AddRange(Result<string>.Fail(new string[] { string.Format(Localization.GetText(DecryptString("ÁùàöÒ\u0089ûÛÙ»º´»«\u0083\u0089±\u0089qec", ""), 0, false), downloadResult.Errors[0]) }).Errors);
                }
                // This loop runs over the full input list, not just the items that were
                // downloaded.
                foreach (var attachment in attachments)
                {
                    if (attachment.Type == AttachmentType.UploadedLink)
                    {
                        SendUploadConfirmation(attachment.SourceId, attachment.SourceType);
                    }
                }
                return Result<string>.Ok(folder);
            }
        }

        /// <summary>
        /// Both paths are made absolute before comparing. The base gets a trailing separator so
        /// that a folder such as "C:\outer" is not treated as inside "C:\out".
        /// </summary>
        private static bool IsPathInsideFolder(string folder, string path)
        {
            // An empty or null folder is resolved against the current directory.
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            var fullPath = Path.GetFullPath(path);
            // The Length check rejects the folder itself. For example, with folder "C:\out" the
            // base is "C:\out\" (7 characters), so "C:\out\a.txt" passes, while "C:\out" and
            // "C:\out\..\x" (which resolves to "C:\x") fail. The comparison ignores case.
            return fullPath.Length > basePath.Length && fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        public static string ReplaceNamePlaceholder(string text, string value, bool unused, bool normalize)
        {
            // Every occurrence of the placeholder is replaced. Normalization runs afterward, so it
            // also applies to the inserted value.
            text = text.Replace(Attachment.NamePlaceholder, value);
            if (normalize)
            {
                text = TextHelper.Normalize(text);
            }
            return text;
        }

        /// <summary>
        /// принудительная синхронизация мысли или обеих мыслей связи
        /// </summary>
        public void ForceSync(ISearchableEntity entity)
        {
            // A thought is requested again by its own Id.
            if (entity.SearchableEntityType == SearchableEntityType.Thought)
            {
                ThoughtSynchronizer.RequestThoughts(new Guid[] { entity.Id }, false, true);
                return;
            }
            if (entity.SearchableEntityType == SearchableEntityType.BelleRen)
            {
                // For a BelleRen entity, the link is looked up by the entity's Id, and both of its
                // thoughts are requested together.
                var link = GetLinkInfo(entity.Id).Link;
                if (link != null)
                {
                    ThoughtSynchronizer.RequestThoughts(new Guid[] { link.ThoughtIdA, link.ThoughtIdB }, false, true);
                    return;
                }

                // When no link is found, a warning with the entity Id is logged and nothing is
                // requested. Other entity types fall through with no effect.
                ____xxxxx_x_xx_xxxxxxx_.Warning(LogMessage.Create(DecryptString("", "\u008B)+ð<ÆÐÅårä\u0004") + $"{entity.Id}", Array.Empty<object>()), 1510);
            }
        }
    }
}
