/*
 * Exports stored attachments to disk, and checks attachment names against a length limit, as one
 * part of a partial class. The single and batch export methods follow the same sequence. An
 * internal attachment's source path must first pass a check. An existing target is settled by
 * asking the user to cancel, rename or overwrite. The data is then copied from the attachment's
 * stored path, and each internal directory gets a follow-up call with its source id and type.
 * Results come back as string results that carry a path or an error list, and the file also holds
 * a name helper and a method that acts on thoughts or links for a searchable entity.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using StringResult = WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<string>;
using StringResultBase = WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<string>>;
using CopyResult = WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx;
using CopyResultBase = WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx>;

namespace WelreLio._x_____x_xxxxxx__xx___x
{
    public partial class _xx__x_xx__xx_x_____xx
    {
        /// <summary>
        /// Checks names against a 150-character limit and fills errorMessage when any exceed it;
        /// otherwise it returns true with a null message. For an external directory it walks the
        /// whole tree and measures each path from the root folder's own name, so the parent part of
        /// path never counts. Example: path C:\data\proj gives rootName proj and prefixLength 12 -
        /// 4 = 8, so C:\data\proj\a.txt counts as proj\a.txt, 10 characters. For other types only
        /// the final file name of path is checked.
        /// </summary>
        private bool __x_x_x__xx_xx_x_xxxx__x(_____xxx_xx_xxx_x__x_x_x attachmentType, string path, out string errorMessage)
        {
            const int maxNameLength = 150;
            if (attachmentType == _____xxx_xx_xxx_x__x_x_x.ExternalDirectory)
            {
                // Collection stops as soon as more than this many long entries are found, so the
                // reported list holds at most 11 entries.
                int maxReported = 10;
                string rootName = new DirectoryInfo(path).Name;
                int prefixLength = path.Length - rootName.Length;
                // pending works as a queue: each pass takes and removes its first element and
                // appends subdirectories at the end, giving breadth-first order.
                List<string> pending = new List<string>();
                List<string> tooLong = new List<string>();
                pending.Add(path);
                while (pending.Count > 0)
                {
                    string current = pending.ElementAt(0);
                    pending.Remove(current);
                    // A directory whose relative path is already too long is reported and not
                    // descended into, since every path under it would be longer still.
                    if (current.Length - prefixLength > maxNameLength)
                    {
                        tooLong.Add(current);
                    }
                    else
                    {
                        foreach (string file in Directory.GetFiles(current))
                        {
                            // Files are measured the same way; the inner break leaves only the
                            // file loop, and the check after the subdirectory loop then ends the
                            // whole walk.
                            if (file.Length - prefixLength > maxNameLength)
                            {
                                tooLong.Add(file);
                                if (tooLong.Count > maxReported)
                                {
                                    break;
                                }
                            }
                        }

                        foreach (string directory in Directory.GetDirectories(current))
                        {
                            pending.Add(directory);
                        }
                    }

                    if (tooLong.Count > maxReported)
                    {
                        break;
                    }
                }

                // Each entry is listed relative to the parent folder, followed by a separator
                // string, and the list is appended to the localized message, which receives the
                // limit 150 as its argument.
                if (tooLong.Count > 0)
                {
                    StringBuilder list = new StringBuilder();
                    foreach (string entry in tooLong)
                    {
                        list.Append(entry.Substring(prefixLength) + _x__x__xxx__x__x__xxx_xx("m", "SaÂï-\u0013rR6"));
                    }

                    string messageKey = _x__x__xxx__x__x__xxx_xx("\u008F£ª°\u0094Ã²\u0092ooWwsBHFu#$5$\u001B\u001D\u000F\u0016\u001FåÅîî", "\u001CÜV{,òÝí\u0014ø¶&20,6");
                    errorMessage = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(messageKey, 0, new[] { maxNameLength.ToString() }) + _x__x__xxx__x__x__xxx_xx("¨£", "ÙùúÓµ^^A\u0007") + list.ToString();
                    return false;
                }
            }
            else
            {
                // Only the last segment of path is measured here; directory parts, however long,
                // are not checked.
                string fileName = Path.GetFileName(path);
                if (fileName.Length > maxNameLength)
                {
                    string messageKey = _x__x__xxx__x__x__xxx_xx("\u0095¥¬\u008A\u009EÝ¼keuQqIHVH\u000F)\"3.!\u0013\u0011\u001CåãÃôä", "");
                    errorMessage = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(messageKey, 0, new[] { maxNameLength.ToString() }) + _x__x__xxx__x__x__xxx_xx("t\u008F", "") + fileName;
                    return false;
                }
            }

            errorMessage = null;
            return true;
        }

        /// <summary>
        /// Passes the source id and type on to a single call with a fixed third argument; both
        /// export methods call it after handling an internal directory.
        /// </summary>
        public void _xxx____xxxx______xxx__x(Guid sourceId, __x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x sourceType)
        {
            _x__x_x_____x_xx_x_x_x_._x_xxxxx__xx___xx_xx___x(sourceId, sourceType, _x_xxx___xxx_xx_xx_x___._xx_x_xxx__x_x__x__x__);
        }

        /// <summary>
        /// Exports one attachment to destinationPath and returns that path on success, or the
        /// renamed path if the user chose rename. All work runs inside the using scope opened with
        /// null, so the scope is disposed on every return. A failed source check returns an error
        /// result with a null list. A cancelled conflict returns success with an empty string,
        /// which callers must tell apart from a real path. Only internal files and directories are
        /// copied; any other type returns an error that names the type.
        /// </summary>
        public StringResult _xx_xx_xx_xx___xxxxx__x(__x__x_xxxxxxx__xxx_xxx attachment, string destinationPath, _x____xxxx_x__xx___x__xx options)
        {
            using (______x_x__x_xxxx_xx_._xxxxx_x_xxxx___x_x(null))
            {
                if (attachment.Type == _____xxx_xx_xxx_x__x_x_x.InternalFile || attachment.Type == _____xxx_xx_xxx_x__x_x_x.InternalDirectory)
                {
                    string sourcePath = _x____x_xx____xx_____x.__x__x_x_x___xxxxxx_xx_.__xxx_xxx__xx__xxx____x(attachment);
                    // Internal attachments must pass the check with both flags set; any result
                    // other than Valid stops the export before the user is asked anything.
                    if (___x_xx_xxxxx___x__x__(sourcePath, true, true) != ___xx_x_______x_xx_x___x.Valid)
                    {
                        return StringResultBase._xxx_x_x___xxxx__x__xx((List<string>)null);
                    }
                }

                // An existing file or folder at the target brings up a three-choice prompt. The
                // answer is matched against the localized option strings, so any answer that is
                // neither overwrite nor rename is treated as cancel.
                if (File.Exists(destinationPath) || Directory.Exists(destinationPath))
                {
                    string title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("þ¨©£¹ºÊ\u00AD\u009B\u0095dMw\u007FnPh]W&+'6(M>\u0018\u000C\u0013ã", "HÊ©ý\u0099Þ"), 0, false);
                    string message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("?ëèüøù\u008BêÚÖ¤\u008D·¿®\u0090¨\u009D\u0097gdfui\n\u007FWA4", "W$ ßp\u000E¿¹0àÚ7\u0087?"), new[] { attachment.Name });
                    string overwriteOption = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx(")\u001D\u001Aîæ÷¹ØÌÀÖÿ¹¡¼¢\u009E\u008B\u0085\u0094\u0095hk{8OA[^X#\"", ""), 0, false);
                    string cancelOption = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("òÔ¥§½¾Î¡\u0087\u0099\u0099As{jTdA[Z/#2,q5\u0019\u001B\u000B", ""), 0, false);
                    string renameOption = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("ÄîïùóÄ\u0084÷ÑÓ£\u0088¬²\u0091\u009D³\u0098\u0090`a}xV\u0007{R[5\u000E<.\t", ""), 0, false);
                    string answer = _x_x____x_xxxx__x______x._xxxxx____x_xxx_x(title, message, new[] { cancelOption, renameOption, overwriteOption });
                    if (answer == overwriteOption)
                    {
                        bool deleted;
                        // An internal file target is deleted as a file, and every other type is
                        // deleted as a directory with the true argument; a false result stops the
                        // export with an error naming the path.
                        if (attachment.Type == _____xxx_xx_xxx_x__x_x_x.InternalFile)
                        {
                            deleted = _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.__xxx__xxx_xx_xx_xxx(destinationPath);
                        }
                        else
                        {
                            deleted = _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.__xx____x_x_____xx_x_x_(destinationPath, true);
                        }

                        if (!deleted)
                        {
                            string error = _x__x__xxx__x__x__xxx_xx("ÑøÎ\u0080Ú\u0095Î¦º½¹¼\u0083Í\u0091\u0083jyxkkOCS\u001B#=$6=\r\u0001\u0016\u0014õ¨", "sÖ³\u0094=") + destinationPath + _x__x__xxx__x__x__xxx_xx("6", "");
                            return StringResultBase._xxx_x_x___xxxx__x__xx(new[] { error });
                        }
                    }
                    else if (answer == renameOption)
                    {
                        // Rename replaces the target with the path the helper returns, and that
                        // new path is what the method returns at the end.
                        destinationPath = _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x._xxx_xxx_xxxxx___(destinationPath);
                    }
                    else
                    {
                        return StringResult._x_xxxx__xx__xx_x_xx_x__("");
                    }
                }

                // The stored path is read for every type but is used only by the internal copy
                // below.
                string storedPath = _x_xxx___xxx_xx_xx_x___.____xxxxxx_____x___x_xxx.__xxx_xxx__xx__xxx____x(attachment);
                if (attachment.Type == _____xxx_xx_xxx_x__x_x_x.InternalFile || attachment.Type == _____xxx_xx_xxx_x__x_x_x.InternalDirectory)
                {
                    // The attachment is cast to the type that carries its Id; the copy receives
                    // the id, stored path, destination and options.
                    __xxx_x___xx___xxxx_xx_x._xx__x__xxx____xx__x__x_(___x_x______x_x__x, ((_x___x___xx_xxxxx__x__x_)attachment).Id, storedPath, destinationPath, options);
                    // Only internal directories get the follow-up call; internal files do not.
                    if (attachment.Type == _____xxx_xx_xxx_x__x_x_x.InternalDirectory)
                    {
                        this._xxx____xxxx______xxx__x(attachment.SourceId, attachment.SourceType);
                    }
                }
                else
                {
                    string format = _x__x__xxx__x__x__xxx_xx("\u00A0\u009E\u0081\u009Fjdp;C]DV]-!64\u0015H\u001B\u000F\rá«é©Ý", "XyLË>^GÔ\u009B");
                    return StringResultBase._xxx_x_x___xxxx__x__xx(new[] { string.Format(format, attachment.Type) });
                }

                return StringResult._x_xxxx__xx__xx_x_xx_x__(destinationPath);
            }
        }

        /// <summary>
        /// Exports many attachments into destinationFolder, settling conflicts one by one, then
        /// copies all accepted items in one call that reports progress. Each target path is
        /// destinationFolder combined with the attachment name. Skipped items, whether cancelled or
        /// whose target could not be deleted, are never added to the copy collections. The value
        /// returned carries destinationFolder in every case that reaches the end.
        /// </summary>
        public StringResult ___x_xxxx__x___x_xx___x_(List<__x__x_xxxxxxx__xxx_xxx> attachments, string destinationFolder, _x____xxxx_x__xx___x__xx options, Action<int> progress)
        {
            StringResult result = new StringResult();
            List<Guid> ids = new List<Guid>();
            Dictionary<Guid, string> targetPaths = new Dictionary<Guid, string>();
            Dictionary<Guid, string> storedPaths = new Dictionary<Guid, string>();
            foreach (__x__x_xxxxxxx__xxx_xxx attachment in attachments)
            {
                string targetPath = Path.Combine(destinationFolder, attachment.Name);
                // A failed source check records an error but does not skip the item here: the
                // conflict prompt still runs, and isValid only keeps the item out of the copy
                // collections later.
                bool isValid = true;
                if (attachment.Type == _____xxx_xx_xxx_x__x_x_x.InternalFile || attachment.Type == _____xxx_xx_xxx_x__x_x_x.InternalDirectory)
                {
                    string sourcePath = _x____x_xx____xx_____x.__x__x_x_x___xxxxxx_xx_.__xxx_xxx__xx__xxx____x(attachment);
                    if (___x_xx_xxxxx___x__x__(sourcePath, true, true) != ___xx_x_______x_xx_x___x.Valid)
                    {
                        ((StringResultBase)result).Errors.Add(_x__x__xxx__x__x__xxx_xx("éßÑ¡ë»ªÀ\u008E\u0080Õ\u0089wn2", "8\u0013å~Wføº") + sourcePath);
                        isValid = false;
                    }
                }

                if (File.Exists(targetPath) || Directory.Exists(targetPath))
                {
                    string title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("", "ä\u009Cæ§õ\u008Bóä"), 0, false);
                    string message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("áÅÒÖ®¯á\u0090´\u0088\u008E·\u0081h{{UrJM^P#3`\u00019\u001B\u001E", ""), new[] { attachment.Name });
                    string overwriteOption = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("ÀâóõÏÀ\u0080óÕ¯¯\u0094\u00A0¶\u0095\u0099·\u0094ml}q|R\u0003f^2%14;", "i\u00A0o\u000B\u0003kGé\u008A"), 0, false);
                    string cancelOption = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("ÍùöòÊË\u009Dü¨¤ª\u0093¥\u008D\u0098\u0086ºnfiztG_\u001Cj+.>", "\u0007!\u0016K%"), 0, false);
                    string renameOption = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("\u00151>\n\u0002\u0013UÄàüòÛÝÅÀÎ\u0082§¡°±\u008D\u0088\u0086×Jmjf_K_Z", "\u008DhÅ\u0095ÉRg]ïÇ"), 0, false);
                    string answer = _x_x____x_xxxx__x______x._xxxxx____x_xxx_x(title, message, new[] { cancelOption, renameOption, overwriteOption });
                    if (answer == overwriteOption)
                    {
                        bool deleted;
                        if (attachment.Type == _____xxx_xx_xxx_x__x_x_x.InternalFile)
                        {
                            deleted = _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.__xxx__xxx_xx_xx_xxx(targetPath);
                        }
                        else
                        {
                            deleted = _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.__xx____x_x_____xx_x_x_(targetPath, true);
                        }

                        if (!deleted)
                        {
                            // When deletion fails, the message is logged rather than added to the
                            // errors, and the item is skipped with continue.
                            ____x___x___x__x_xx_xx._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x__x__xxx__x__x__xxx_xx("Òùñ\u0081Ù\u0094É§¹¼¶½\u0080Ì\u0096\u0082kzd~pB\u000CRN5),>0\u0001\u0005\u0006Y", "ðw\"\u0007S\u0008Ä") + targetPath + _x__x__xxx__x__x__xxx_xx(";", "")));
                            continue;
                        }
                    }
                    else if (answer == renameOption)
                    {
                        targetPath = _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x._xxx_xxx_xxxxx___(targetPath);
                    }
                    else
                    {
                        // Cancel skips only this attachment, and the loop goes on with the next
                        // one.
                        continue;
                    }
                }

                // Non-internal types get an error carrying their type name. Valid internal items
                // are gathered under their Id in three collections that the bulk copy reads
                // together.
                if (attachment.Type != _____xxx_xx_xxx_x__x_x_x.InternalFile && attachment.Type != _____xxx_xx_xxx_x__x_x_x.InternalDirectory)
                {
                    ((StringResultBase)result).Errors.Add(_x__x__xxx__x__x__xxx_xx("", "") + string.Format("{0}", attachment.Type));
                }
                else if (isValid)
                {
                    Guid id = ((_x___x___xx_xxxxx__x__x_)attachment).Id;
                    ids.Add(id);
                    // Dictionary.Add throws ArgumentException on a repeated key, so two
                    // attachments sharing an Id would stop the method here.
                    targetPaths.Add(id, targetPath);
                    storedPaths.Add(id, _x_xxx___xxx_xx_xx_x___.____xxxxxx_____x___x_xxx.__xxx_xxx__xx__xxx____x(attachment));
                }
            }

            using (______x_x__x_xxxx_xx_._xxxxx_x_xxxx___x_x(null))
            {
                // One copy call covers every accepted item, with true and the progress callback
                // passed through. When its check returns true, only its first error is wrapped in
                // the localized format and added to the collected errors.
                CopyResult copyResult = __xxx_x___xx___xxxx_xx_x._x___xx_x_xxxx_x__x__x_(___x_x______x_x__x, ids, targetPaths, storedPaths, options, true, progress);
                if (((CopyResultBase)copyResult).__x__xx_x_xx_x_x_____xx_())
                {
                    string format = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("", "Q¸Faê4"), 0, false);
                    StringResult failure = StringResultBase._xxx_x_x___xxxx__x__xx(new[] { string.Format(format, ((CopyResultBase)copyResult).Errors[0]) });
                    ((StringResultBase)result).Errors.AddRange(((StringResultBase)failure).Errors);
                }

                // This loop runs over the whole input list, so internal directories that were
                // skipped or failed still get the follow-up call.
                foreach (__x__x_xxxxxxx__xxx_xxx attachment in attachments)
                {
                    if (attachment.Type == _____xxx_xx_xxx_x__x_x_x.InternalDirectory)
                    {
                        this._xxx____xxxx______xxx__x(attachment.SourceId, attachment.SourceType);
                    }
                }

                return StringResult._x_xxxx__xx__xx_x_xx_x__(destinationFolder);
            }
        }

        /// <summary>
        /// Replaces each occurrence of a constant defined on the attachment type with replacement;
        /// when sanitize is true, the result is also passed through a further helper before it is
        /// returned.
        /// </summary>
        public static string __x__xxx__xx__xx__x_____(string name, string replacement, bool flag, bool sanitize)
        {
            name = name.Replace(__x__x_xxxxxxx__xxx_xxx.__xxxx__x_x___xx____x__, replacement);
            if (sanitize)
            {
                name = _xx____xxx___xxxx_xx_x_.___x_xx__xxxxxxxx_xx__(name);
            }

            return name;
        }

        /// <summary>
        /// Acts on a searchable entity according to its type. A thought passes its own id, and a
        /// link passes the ids of both thoughts it joins, each together with false and true. Other
        /// entity types are ignored.
        /// </summary>
        public void _x_x_____xx__x__x___x_(ISearchableEntity entity)
        {
            if (entity.SearchableEntityType == _xxxx___x___x_x___xx___x.Thought)
            {
                _xx_x_x_x_x__x_xxx___x__._xxxxxxxxx_x____xx_xx_x_(new[] { entity.Id }, false, true);
            }
            else if (entity.SearchableEntityType == _xxxx___x___x_x___xx___x.Link)
            {
                // The link is looked up by the entity's id; when none is found, a message
                // containing that id is logged and nothing else happens.
                _______x____xxxx___x___ link = _x__xxxxxx___xx__xxxx_(entity.Id).Link;
                if (!(link is null))
                {
                    _xx_x_x_x_x__x_xxx___x__._xxxxxxxxx_x____xx_xx_x_(new[] { link.ThoughtIdA, link.ThoughtIdB }, false, true);
                }
                else
                {
                    ____x___x___x__x_xx_xx.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x__x__xxx__x__x__xxx_xx("[U\\J[M0\"<>@\u0013\u0001U\u000Fææôûë\u0086ÁÝÕ©é¤¿¿\u0091Ì\u009A\u0089\"ge{r\u001F\u000C", "p9\u0081îµ`\\6gP@8") + string.Format("{0}", entity.Id)));
                }
            }
        }
    }
}
