/*
 * Uploads clipboard items as attachments of a source, either one item at a time with user prompts
 * or as a batch. Each item is first checked to still exist on disk, may have its filter text
 * validated, and has its name or path lengths checked by ZipClipboardItem. Its stored name is then
 * taken from its path, or from an existing attachment with the same name. The single-item method
 * asks the user how to handle a name clash and copies the item into the source's cache folder
 * under a wait dialog. The batch method collects Ids, names and source paths per item and passes
 * them all to one ReplaceAttachments call. Failures found here come back as error lists in Return
 * results.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.DataObjects;
using WelreLio.Core.Results;

namespace WelreLio.Client
{
    public partial class Client
    {
        /// <summary>
        /// Passes the text and key to EncodedStringTable.Decode; every literal in this class goes
        /// through it, and most results then go through Core.Language.Translate.
        /// </summary>
        private static string LocalizeString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        public Return<string> UploadClipboardItem(ClipboardItem ClipboardItem, SourceType SourceType)
        {
            //validate
            if (!File.Exists(ClipboardItem.Location) && !Directory.Exists(ClipboardItem.Location))
            {
                _xxx_____xx__xx.ShowError(Core.Language.Translate(LocalizeString("\\}lULS^l\u0008$#?\u0006\u0004\u001E\u001Fïü¡ÐôÈÎüÖ´\u0081¡\u00A0²\u0087", "p\u0080¥z\u009Dû·"), 0, false), Core.Language.Translate(LocalizeString("-\u0002\u001D\u0006\u001Däï¿ÙëÒÌ×Ó¯¬¾£ð¦\u008D\u009D\u0094m}_g{KaZI2!!1\u001B\r\u0007\u0017", "ñ,'\u001B^2ÚJÄ6{"), 1, false));
                return Return<string>.FromErrors(new string[] { Core.Language.Translate(LocalizeString("\t!(\u000E\u001AA0\u0014èîÜöÔáÁÀÒ§", "æ\u0005R\u000E!w"), 0, false) });
            }

            if (ClipboardItem.Type == TypeOption.InternalFile || ClipboardItem.Type == TypeOption.InternalFolder)
            {
                // Internal items must pass filter validation with both flags true; any result
                // other than ValidationResult.Success stops the upload.
                var ValidationMessage = ValidateSearchFilters(ItemHelpers.ClipboardItemHelper.GetFilterText(ClipboardItem), true, true);
                if (ValidationMessage != ValidationResult.Success)
                {
                    return Return<string>.FromErrors((List<string>)null); //null means silent failure and user will not be prompted
                }
            }

            //check path lengths first
            var temp = ClipboardItem.Location;
            // Only checks lengths and fills ErrorMessage; nothing is zipped, and temp is still the
            // original path.
            if (!ZipClipboardItem(ClipboardItem.Type, temp, out string ErrorMessage))
            {
                return Return<string>.FromErrors(new string[] { ErrorMessage });
            }
            var login = "";
            // Both branches take the last path segment, e.g. C:\in\report.pdf gives report.pdf;
            // this becomes the stored name unless the user picks the existing attachment's name
            // below.
            if (ClipboardItem.Type == TypeOption.ExternalFolder)
            {
                login = Path.GetFileName(temp);
            }
            else
            {
                login = new DirectoryInfo(temp).Name;
            }

            //find if any attachment with this exact name already exists; if so, we are adding a new version
            var response = CachedAttachments(ClipboardItem.SourceId, ClipboardItem.SourceType, false, false);
            if (response.HasErrors())
            {
                return Return<string>.FromErrors(response.Errors);
            }

            // The name match ignores case because both sides are lowered, and SingleOrDefault
            // throws InvalidOperationException if more than one internal attachment matches.
            Core.Attachment existingAttachment = response.Item.SingleOrDefault(attach => (attach.Type == TypeOption.InternalFile || attach.Type == TypeOption.InternalFolder) && attach.Name.ToLower() == ClipboardItem.Name.ToLower());

            //ask whether to replace the previous one or to use its attached name
            if (existingAttachment != null)
            {
                string stop = Core.Language.Translate(LocalizeString("Ìæ÷ñËÌ\u009Cÿ©««\u0090¤\u008A\u0099\u0085»oihyu@^\u001FlV2!1", "\u0089uÅÃ"), 0, false);
                string prompt = Core.Language.Translate(LocalizeString("|V'!;<L/\u0019\u001B\u001BÀôúéÕëÀØÛ¨¢±\u00ADÎ³\u008B\u008D\u0088", "6íU¾åG?¦;\r"), new string[] { ClipboardItem.Name });
                string go = Core.Language.Translate(LocalizeString("", "¨mYhÓ@\u0013"), 0, false);
                string noNameChange = Core.Language.Translate(LocalizeString("Overwrite the file below with the same name?", "\u0084ÙÌ:\u000BE¤Ì"), 0, false);
                string noExtMatch = Core.Language.Translate(LocalizeString("", ""), 0, false);
                // The user's answer is matched against the three option labels; any answer other
                // than go or noExtMatch ends in the final else.
                string response2 = _xxx_____xx__xx.ShowChoice(stop, prompt, new string[] { noNameChange, noExtMatch, go });
                if (response2 == go)
                {
                    //they confirmed replacing an existing attachment so we will add as a new version
                    var response3 = CachedAttachmentVersions(existingAttachment.AttachmentId, true);
                    if (response3.HasErrors()) { return Return<string>.FromErrors(response3.Errors); }
                }
                else if (response2 == noExtMatch)
                {
                    // Reuses the file name of the existing attachment's normalized original
                    // source, so the copy is stored under that name.
                    login = Path.GetFileName(Core.IO.PathHelper.Normalize(existingAttachment.OriginalSource));
                }
                else
                {
                    // Returns success with an empty string, so the caller gets no location and
                    // nothing is copied.
                    return Return<string>.Success("");
                }
            }
            string location = null;
            //copy file or entire folder to brain
            using (___x____xx__xxx__xx__x.ShowWaitDialog(null))
            {
                // The cache folder is keyed by the item's SourceId; Directory.CreateDirectory does
                // nothing if the folder already exists.
                string sourceDir = _xxxxx__x__x_x___xxx_x.FilePaths.CacheDir(ClipboardItem.SourceId);
                Directory.CreateDirectory(sourceDir);

                //copy files to attachments folder
                if (ClipboardItem.Type == TypeOption.ExternalFile || ClipboardItem.Type == TypeOption.ExternalFolder)
                {
                    location = Path.Combine(sourceDir, login);
                    Return response4 = _xxx__xxx___xxx__xxxxx_.ReplaceAttachment(____xxxx_x_xx_x__x____, ClipboardItem.Id, temp, location, SourceType);
                    if (response4.IsSuccess())
                    {
                        if (ClipboardItem.Type == TypeOption.ExternalFolder)
                        {
                            // Attachment info is saved for the source only after a successful
                            // folder copy, not after a file copy.
                            SaveAttachmentsInfo(ClipboardItem.SourceId, ClipboardItem.SourceType);
                        }
                    }
                    else if (response4.HasErrors())
                    {
                        // Only the first error of the replace response is shown to the user.
                        _xxx_____xx__xx.ShowError(Core.Language.Translate(LocalizeString("eU\\ZNm\u001F?='\u0016\u0008\u0017\u000FçíÕåìÊÞ", "\u009C+yÞq@ÂA\u0013ÁDKÞ"), 0, false), response4.Errors[0], new string[] { Core.Language.Translate(LocalizeString("uK18<4O'$", "q5\u0013}&@ºYÄ_Jsë|\u0081j"), 0, false) });
                    }
                }
                else
                {
                    return Return<string>.FromErrors(new string[] { string.Format(LocalizeString("s/>.:4\0K\u0013\rôæíýñÆÄÅ\u0098Ë¿½±û\u0099Ù\u008D", ""), ClipboardItem.Type) });
                }
            }
            //was successful, return results
            return Return<string>.Success(location);
        }

        public Return<string> UploadClipboardItems(List<ClipboardItem> ClipboardItems, SourceType SourceType, Action<int> progress)
        {
            // Collects errors from every item and from the batch call; this method never sets an
            // Item on it.
            var Return = new Core.Results.Return<string>();

            //validate
            var Locations = new List<Guid>();
            var Names = new Dictionary<Guid, string>();
            var Sources = new Dictionary<Guid, string>();
            foreach (var attachment in ClipboardItems)
            {
                var include = true;
                if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
                {
                    Return.Errors.AddRange(Core.Results.Return<int>.FromErrors(new string[] { Core.Language.Translate(LocalizeString("\t!(\u000E\u001AA0\u0014èîÜöÔáÁÀÒ§", "\rkòàÊ\u0013ÑT\u00105{(\u0083X+"), 0, false) }).Errors);
                    // A missing item is skipped entirely, so it gets no length check and no name
                    // lookup.
                    continue;
                }
                // Filter validation depends on the SourceType parameter, not on the item's type,
                // and uses false as the third argument, unlike the single-item method.
                if (SourceType == SourceType.Class)
                {
                    var ValidationMessage = ValidateSearchFilters(ItemHelpers.ClipboardItemHelper.GetFilterText(attachment), true, false);
                    if (ValidationMessage != ValidationResult.Success)
                    {
                        Return.Errors.AddRange(Core.Results.Return<int>.FromErrors((List<string>)null).Errors);
                        include = false;
                    }
                }

                //check path lengths first
                var temp = attachment.Location;
                if (!ZipClipboardItem(attachment.Type, temp, out string ErrorMessage))
                {
                    Return.Errors.Add(ErrorMessage);
                    include = false;
                }
                var login = "";
                if (attachment.Type == TypeOption.ExternalFolder)
                {
                    login = Path.GetFileName(temp);
                }
                else
                {
                    login = new DirectoryInfo(temp).Name;
                }

                // Unlike the single-item method, no prompt is shown here: a same-named internal
                // attachment always supplies its original file name.
                Core.Attachment existingAttachment = CachedAttachments(attachment.SourceId, attachment.SourceType, false, false).Item.SingleOrDefault(a => (a.Type == TypeOption.InternalFile || a.Type == TypeOption.InternalFolder) && a.Name.ToLower() == attachment.Name.ToLower());
                if (existingAttachment != null)
                {
                    login = Path.GetFileName(Core.IO.PathHelper.Normalize(existingAttachment.OriginalSource));
                }

                // An item that failed validation or the length check keeps its recorded error but
                // is left out of the upload, while the other items are still sent.
                if (include)
                {
                    Locations.Add(attachment.Id);
                    Names.Add(attachment.Id, login);
                    Sources.Add(attachment.Id, temp);
                }
            }

            //copy file or entire folder to brain
            using (___x____xx__xxx__xx__x.ShowWaitDialog(null))
            {
                //upload all attachments
                var response4 = _xxx__xxx___xxx__xxxxx_.ReplaceAttachments(____xxxx_x_xx_x__x____, Locations, Names, Sources, SourceType, false, progress);
                // Only the first error of the batch response is formatted into the message added
                // to the result.
                if (response4.HasErrors())
                { Return.Errors.AddRange(Core.Results.Return<int>.FromErrors(new string[] { string.Format(Core.Language.Translate(LocalizeString("\u0014*-\t\u001FZ.ììèçûÆØÖÞ\u0084º½¹¯", ""), 0, false), response4.Errors[0]) }).Errors); }
            }
            //was successful, return results
            return Return;
        }

        /// <summary>
        /// Checks that an item's names are short enough to upload and returns false with a
        /// translated message if they are not. For an external folder it walks the whole tree,
        /// measuring each path from the folder's own name onward. For any other type it measures
        /// only the file name.
        /// </summary>
        private bool ZipClipboardItem(TypeOption attachment_Type, string sourcelocation, out string ErrorMessage)
        {
            if (attachment_Type == TypeOption.ExternalFolder)
            {
                // The walk stops once more than this many too-long paths are found, so the message
                // lists at most 11.
                const int maxErrorFilesCount = 10;
                //Make sure no file to be uploaded is > 150 characters length
                var nameLength = new DirectoryInfo(sourcelocation).Name.Length;
                // pathLength is the length of the parent prefix. For C:\data\Proj (12 characters,
                // name Proj with 4), pathLength is 8, and C:\data\Proj\a.txt (18) measures 10,
                // which is Proj\a.txt.
                var pathLength = sourcelocation.Length - nameLength;
                var errorFiles = new List<string>();
                var workFolders = new List<string>();
                workFolders.Add(sourcelocation);
                while (workFolders.Count > 0)
                {
                    // Taking from the front and adding subfolders at the back makes this a
                    // breadth-first walk.
                    var work = workFolders.ElementAt(0);
                    workFolders.Remove(work);
                    // A folder over the limit is recorded and its contents are not examined.
                    if (work.Length - pathLength > 150)
                    {
                        errorFiles.Add(work);
                    }
                    else   //look at work's files
                    {
                        foreach (var file in Directory.GetFiles(work))
                        {
                            if (file.Length - pathLength > 150)
                            {
                                errorFiles.Add(file);
                                // This break leaves only the file loop; the check after the
                                // subfolder loop then ends the whole walk.
                                if (errorFiles.Count > maxErrorFilesCount) { break; }
                            }
                        }
                        foreach (var d in Directory.GetDirectories(work))
                        {
                            workFolders.Add(d); //look at it's directories (sub folders)
                        }
                    }

                    if (errorFiles.Count > maxErrorFilesCount) { break; }
                }

                if (errorFiles.Count > 0)
                {
                    var message = "";
                    foreach (var file in errorFiles)
                    {
                        // Each listed path is shown relative to the parent prefix, followed by a
                        // separator string.
                        message += file.Substring(pathLength) + LocalizeString("\u0081", "åc#\u001F\u00A0\u0081eÏ¨9eD:ñ");
                    }
                    // The message is the translated text with 150 as its argument, then a
                    // separator, then the list of paths.
                    ErrorMessage = Core.Language.Translate(LocalizeString("ÚÔßÛÉì\u008F¹»»£\u0083\u009F\u009Eg{^vs@_vB\"-*2\u0010\u0005\u0013", "\u0003Èen´Î"), 0, new string[] { 150.ToString() }) + LocalizeString("íä", "") + message;
                    return false;
                }
            }
            else
            {
                // Only the file name is measured here, so a 151-character name fails no matter how
                // short its folder path is.
                var name = Path.GetFileName(sourcelocation);
                if (name.Length > 150)
                {
                    var prefix = Core.Language.Translate(LocalizeString("âõÃôàÈæÀ`w0@Ef<\bH4XE@Nv}GAhrw@ 150<vruAMADWArbr<vz`@}eè ³¨ùÜÊ°áHÉ¥éåÊõCäÚ:VOIYJ", "<\u0005RG"), 0, new string[] { 150.ToString() });
                    ErrorMessage = prefix + LocalizeString("\u008B\u0082", "\n\u0081\u0083r¸\t±N¥") + name;
                    return false;
                }
            }

            // On success ErrorMessage is null, which callers never read in that case.
            ErrorMessage = null;
            return true;
        }
    }
}
