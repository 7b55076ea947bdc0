/*
 * Implements two attachment operations on a shared context object, and both return an empty
 * success when the flag on the context's brain object is false. The batch operation works out a
 * target path for each listed attachment and passes the copy to a per-item helper. It collects
 * errors instead of stopping, and reports a running count through an optional callback. The rename
 * operation renames the file on disk according to the attachment's type, then updates Location and
 * Name between paired recording calls and saves. It also shifts nested attachments' locations and
 * refreshes the owning source. Both log unexpected exceptions and rethrow them only under a
 * debugger.
 */
namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xx______xx_xxxxxxxx;
	using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
	using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
	using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;

	public partial class __xxxx_x_x_xx_x_xx_x___
	{
        /// <summary>
        /// Copies or moves each listed attachment to a destination, one at a time, and returns a
        /// single result that collects the errors from every item. The progress callback is
        /// optional and receives the count of items handled so far, not a percentage.
        /// </summary>
        public __xx_xxxxx_x___x_xx__x__ ___x_xxx_____xx_xx_x_( __xx____xxx___x_x__x_x_ ____x_____x_x_x_x_x__x__, List<Guid> _xxx_xx___xx__xxxxxx____, Dictionary<Guid, string> ___xx_xx__xx_xxx_x_xx_xx, Dictionary<Guid, string> _x_x__x__xxxx___xxxxx, __xxx__xxx__x__x_x_____x _xx___xxx___xxxxxx_____, bool _x____xx_xxxxx_x__x____x, Action<int> __x_xxxxx_xx_x_xx__x_x)
        {
            _x_x______x_x__xx_xxx__ brain = ____x_____x_x_x_x_x__x__.___xxxx__xx___xx_____x_x;
            if (!brain._xxx__xx_xxxxxxx_x_x__x_)
            {
                return LogicResponse<__xx_xxxxx_x___x_xx__x__>.CreateSuccessResponse();
            }
            // This message is skipped only when the mode is Copy and the flag is set; the
            // non-short-circuit & has no side effects here. Otherwise mode value 0 selects the
            // first text and any other mode selects the second.
            if (!(_xx___xxx___xxxxxx_____ == __xxx__xxx__x__x_x_____x.Copy & _x____xx_xxxxx_x__x____x))
            {
                if ((int)_xx___xxx___xxxxxx_____ == 0)
                {
                    ____x_____x_x_x_x_x__x__._xx__x_xxx__xxx__x___x_x(___x___x____xxx_xxxxx__x("þÜÝ¯é\u0083ºª\u0086«\u0085\u008CadfxyM^BqQ2\"\u0016)\u0003\0\u001E", "Lf¶Bñ6"), Array.Empty<string>());
                }
                else
                {
                    ____x_____x_x_x_x_x__x__._xx__x_xxx__xxx__x___x_x(___x___x____xxx_xxxxx__x("Xz\u007FM\u0007sXN<\r'.\0\u000B\u0007\u001B\u0018êÿáÐÎÓÁ÷Î¢£¿", ""), Array.Empty<string>());
                }
            }
            __xx_xxxxx_x___x_xx__x__ result = new __xx_xxxxx_x___x_xx__x__();
            int done = 0;
            // Each item gets its own try, so a failing attachment adds errors but does not stop
            // the rest of the batch.
            foreach (Guid attachmentId in _xxx_xx___xx__xxxxxx____)
            {
                try
                {
                    _x__xx_x_x_x_xxx_x______ attachment = ____x_____x_x_x_x_x__x__.__x_x_xx__xxxxx_____xx_x.__x_x__x_xx__xxxxx__xx_x<_x__xx_x_x_x_xxx_x______>(attachmentId);
                    string targetPath = null;
                    // With the flag set, the first dictionary holds a complete target path;
                    // otherwise its value is a file name placed under a folder derived from the
                    // attachment's source. An id missing from either dictionary throws
                    // KeyNotFoundException, which the catch below turns into an error for that
                    // item.
                    if (_x____xx_xxxxx_x__x____x)
                    {
                        targetPath = ___xx_xx__xx_xxx_x_xx_xx[attachmentId];
                    }
                    else
                    {
                        string folder = __x__x_xxx_x__x_xxx__x__._______xx__x__xxxx_x(brain).__x__xxxx__xxx__xxxxx__x(attachment.SourceId);
                        // The folder is created before the copy so the helper always has a
                        // directory to write into; CreateDirectory does nothing when the folder
                        // already exists.
                        System.IO.Directory.CreateDirectory(folder);
                        targetPath = System.IO.Path.Combine(folder, ___xx_xx__xx_xxx_x_xx_xx[attachmentId]);
                    }
                    // The second dictionary supplies the helper's third argument, looked up by the
                    // same attachment id, and the mode is passed through unchanged.
                    __xx_xxxxx_x___x_xx__x__ copyResult = __xx___xxxxx____xx__x__(____x_____x_x_x_x_x__x__, attachmentId, _x_x__x__xxxx___xxxxx[attachmentId], targetPath, _xx___xxx___xxxxxx_____);
                    if (copyResult.HasAnyErrors())
                    {
                        result.Errors.AddRange(copyResult.Errors);
                    }
                }
                catch (Exception ex)
                {
                    _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x(";w3", "^m¾µ\u0006_à¬å"), new object[]
                        {
                            ex
                        }), 3851);
                    // Under a debugger the exception is rethrown with its stack intact; otherwise
                    // its message becomes one more error in the batch result.
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }
                    result.Errors.AddRange(LogicResponse<__xx_xxxxx_x___x_xx__x__>.CreateErrorResponse(new string[]
                        {
                            ex.Message
                        }).Errors);
                }
                // This tests the accumulated result, not only the current item, so once the batch
                // result stops reporting success no later item raises the count or calls the
                // callback.
                if (result.Succeeded())
                {
                    done++;
                    if (__x_xxxxx_xx_x_xx__x_x != null)
                    {
                        __x_xxxxx_xx_x_xx__x_x(done);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Renames one attachment to the given name, keeping the file on disk and the stored record
        /// in step. Returns the updated attachment on success, or an error response when the
        /// attachment is missing, the file operation raises IOException, or anything later throws.
        /// </summary>
        public __xx_xxxxx_x___x_xx__x__ _x_xxx__xx_x_xxxxxxx_(__xx____xxx___x_x__x_x_ __x__xx_x__xxx_xx_x_xx, Guid _xx__xxxxxx_____xx_xxxx_, string _x_x_x__xx_xx_______x)
        {
            if (!__x__xx_x__xxx_xx_x_xx.___xxxx__xx___xx_____x_x._xxx__xx_xxxxxxx_x_x__x_)
            {
                return LogicResponse<__xx_xxxxx_x___x_xx__x__>.CreateSuccessResponse();
            }
            try
            {
                _x__xx_x_x_x_xxx_x______ attachment = __x__xx_x__xxx_xx_x_xx.__x_x_xx__xxxxx_____xx_x.__x_x__x_xx__xxxxx__xx_x<_x__xx_x_x_x_xxx_x______>(_xx__xxxxxx_____xx_xxxx_);
                if (attachment == null)
                {
                    return LogicResponse<__xx_xxxxx_x___x_xx__x__>.CreateErrorResponse(new string[]
                    {
                        ___x___x____xxx_xxxxx__x("", "À\u0007GÞ\u0088/")
                    });
                }
                // The name is normalized first, so every later length, extension and path check
                // uses the cleaned value.
                _x_x_x__xx_xx_______x = _x__xxxxxxx_xx_x__x___x._x__xxxxxx_xxx_____x_xxx(_x_x_x__xx_xx_______x);
                if (attachment.Type != _x_xx__x___x_x_x_x____x_.__x_x__xx___x_x___xx)
                {
                    string extension = System.IO.Path.GetExtension(attachment.Name);
                    // Applies only when the new name is exactly the limit length and its extension
                    // differs from the current one. In that case as many trailing characters as
                    // the old extension has are dropped and the old extension is appended, so the
                    // length stays the same. For example, with a current name of a.txt, the last
                    // four characters of the new name become .txt.
                    if (_x_x_x__xx_xx_______x.Length == _x_x__x_xx_x_x_xx____xxx && System.IO.Path.GetExtension(attachment.Name) != System.IO.Path.GetExtension(_x_x_x__xx_xx_______x))
                    {
                        _x_x_x__xx_xx_______x = _x_x_x__xx_xx_______x.Substring(0, _x_x_x__xx_xx_______x.Length - extension.Length) + extension;
                    }
                }
                // The current path is read before any field changes, because the Location update
                // and the move/restore recording below both need the pre-rename path.
                string currentPath = __x__x_xxx_x__x_xxx__x__._______xx__x__xxxx_x(__x__xx_x__xxx_xx_x_xx.___xxxx__xx___xx_____x_x).__xx_xxxxx__xxxx________(attachment);
                try
                {
                    // The file-level rename depends on the attachment type: two helper methods
                    // split the known types between them, and any other type has no file operation
                    // here.
                    if (attachment.Type == _x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x || attachment.Type == _x_xx__x___x_x_x_x____x_._x_xxxxx_xx_x__x_xxxx__x)
                    {
                        __xxxxxx___x___xxx__.___xxxxxxxx_xx_x_xx__xxx(__x__xx_x__xxx_xx_x_xx.___xxxx__xx___xx_____x_x, attachment, _x_x_x__xx_xx_______x);
                    }
                    else
                    {
                        if (attachment.Type == _x_xx__x___x_x_x_x____x_._xxxx_xx___x_x__x__xxxx_ || attachment.Type == _x_xx__x___x_x_x_x____x_.____xxx_____xx__xx____xx)
                        {
                            __xxxxxx___x___xxx__._xxxxxxx_xx_xx__x__xx_(__x__xx_x__xxx_xx_x_xx.___xxxx__xx___xx_____x_x, attachment, _x_x_x__xx_xx_______x);
                        }
                        else
                        {
                            if (attachment.Type == _x_xx__x___x_x_x_x____x_.___xxx__x___xxxx_____x_x)
                            {
                                __xxxxxx___x___xxx__.___xxxxxxxx_xx_x_xx__xxx(__x__xx_x__xxx_xx_x_xx.___xxxx__xx___xx_____x_x, attachment, _x_x_x__xx_xx_______x);
                            }
                            else
                            {
                                if (attachment.Type == _x_xx__x___x_x_x_x____x_._x_xx___xx____xx__xxxxx_)
                                {
                                    __xxxxxx___x___xxx__._xxxxxxx_xx_xx__x__xx_(__x__xx_x__xxx_xx_x_xx.___xxxx__xx___xx_____x_x, attachment, _x_x_x__xx_xx_______x);
                                }
                            }
                        }
                    }
                }
                catch (System.IO.IOException)
                {
                    // An IOException from the file operation returns a localized error before any
                    // recording or saving starts, so the stored record keeps its old name and
                    // location.
                    return LogicResponse<__xx_xxxxx_x___x_xx__x__>.CreateErrorResponse(new string[]
                    {
                        _x___xx__x_____x__xxxxxx.GetText(___x___x____xxx_xxxxx__x("¾qx~j1kBB^\u0004(9;;\u0001*\u001A\u0016äÅîïÿÁçÝÚ«¢ª", "¹ \u008B\u0096"), 0, false)
                    });
                }
                __x__xx_x__xxx_xx_x_xx._xx__x_xxx__xxx__x___x_x(___x___x____xxx_xxxxx__x("", "G\nÏr"), Array.Empty<string>());
                __x__xx_x__xxx_xx_x_xx._x_____xx_xx__x_.__xx___x___x_x_x_x._xxxx__x_x__xx__x__xx_xx();
                __x__xx_x__xxx_xx_x_xx._x_____xx_xx__x_.__xx___x___x_x_x_x._xxx__x____xx___xx_xxxx(new _x_____xxxx____x_xxx_(attachment.Id));
                // This Update call runs before Location and Name change, and its counterpart runs
                // after the save. The two calls therefore see the state before and after the
                // rename.
                __x__xx_x__xxx_xx_x_xx._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx<_x__xx_x_x_x_xxx_x______>(attachment, ___x_xxx___x_x_x___.Update);
                string oldLocation = attachment.Location;
                // Location is rebuilt per type: two types store the bare new name, and two join it
                // to the directory of the current path. The remaining two join it to the directory
                // of the old Location.
                if (attachment.Type == _x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x || attachment.Type == _x_xx__x___x_x_x_x____x_._xxxx_xx___x_x__x__xxxx_)
                {
                    attachment.Location = _x_x_x__xx_xx_______x;
                }
                else
                {
                    if (attachment.Type == _x_xx__x___x_x_x_x____x_._x_xxxxx_xx_x__x_xxxx__x || attachment.Type == _x_xx__x___x_x_x_x____x_.____xxx_____xx__xx____xx)
                    {
                        attachment.Location = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(currentPath), _x_x_x__xx_xx_______x);
                    }
                    else
                    {
                        if (attachment.Type == _x_xx__x___x_x_x_x____x_.___xxx__x___xxxx_____x_x || attachment.Type == _x_xx__x___x_x_x_x____x_._x_xx___xx____xx__xxxxx_)
                        {
                            attachment.Location = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(attachment.Location), _x_x_x__xx_xx_______x);
                            // On a backslash-separator platform the combined path is normalized to
                            // forward slashes. For example, Location docs/old.md gives directory
                            // docs, Combine gives docs\new.md, and the stored value becomes
                            // docs/new.md.
                            if (System.IO.Path.DirectorySeparatorChar == '\\')
                            {
                                attachment.Location = attachment.Location.Replace('\\', '/');
                            }
                        }
                    }
                }
                string oldName = attachment.Name;
                attachment.Name = _x_x_x__xx_xx_______x;
                // For every type except the one excluded above, the pre-rename path is recorded
                // with the move marker before the save and with the restore marker after it.
                if (attachment.Type != _x_xx__x___x_x_x_x____x_.__x_x__xx___x_x___xx)
                {
                    __x__xx_x__xxx_xx_x_xx._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx<_x__xx_x_x_x_xxx_x______>(attachment, ___x_xxx___x_x_x___.MoveAttachmentToPath, currentPath);
                    __x__xx_x__xxx_xx_x_xx._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_<_x__xx_x_x_x_xxx_x______>(attachment, ___x_xxx___x_x_x___.RestoreAttachmentFromPath, currentPath);
                }
                // Saves the attachment with its new Name and Location; the three flags are passed
                // as they stand.
                __x__xx_x__xxx_xx_x_xx.__x_x_xx__xxxxx_____xx_x.__x_____x__x_xx_x__x_x__<_x__xx_x_x_x_xxx_x______>(attachment, true, true, false);
                // Passes the old and new names together with the ChangedName kind, so both values
                // are available after Name has been overwritten.
                __xxxxx______xx_x_(__x__xx_x__xxx_xx_x_xx, attachment, __x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.ChangedName, oldName, attachment.Name);
                __x__xx_x__xxx_xx_x_xx._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_<_x__xx_x_x_x_xxx_x______>(attachment, ___x_xxx___x_x_x___.Update);
                // For these two types, other attachments of the same source whose Location begins
                // with the old Location are moved under the new one.
                if (attachment.Type == _x_xx__x___x_x_x_x____x_._xxxx_xx___x_x__x__xxxx_ || attachment.Type == _x_xx__x___x_x_x_x____x_._x_xx___xx____xx__xxxxx_)
                {
                    __xx_xxxxx_x___x_xx__x__ sourceResult = _xxxx__x__x_xxxx_xx__x_x(__x__xx_x__xxx_xx_x_xx.___xxxx__xx___xx_____x_x, attachment.SourceId, attachment.SourceType);
                    if (sourceResult.___x_xxx_x_xx__xx_xxxxxx)
                    {
                        // If loading the source sets the failure flag, this exception goes to the
                        // outer catch and becomes the error response.
                        throw new Exception(___x___x____xxx_xxxxx__x("ðÜ\u00AD§·½À\u0093\u0081Õ\u009Ba\u007F2xTSOVT./?,,F\u001A\u001C\u0012îì°öêÑÉÞÊµ¡¡±ý\u0090\u0084Ò\u008Cqlnbx\u0004H]W4&';9\u0007J\u0010\u000C\u000BçîüöÇÇÄÄ", "WTà*\u0085õÖþ\u001Aô[[ô"));
                    }
                    // Every attachment except this one that has a Location starting with the old
                    // prefix gets that prefix replaced. For example, with old a/old and new a/new,
                    // a/old/x.png becomes a/new/x.png. Each child is recorded, updated and saved
                    // the same way as the parent.
                    foreach (_x__xx_x_x_x_xxx_x______ child in sourceResult.Data.Attachments.Where(child => child.Id != attachment.Id && child.Location != null && child.Location.StartsWith(oldLocation)))
                    {
                        __x__xx_x__xxx_xx_x_xx._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx<_x__xx_x_x_x_xxx_x______>(child, ___x_xxx___x_x_x___.Update);
                        child.Location = attachment.Location + child.Location.Substring(oldLocation.Length);
                        __x__xx_x__xxx_xx_x_xx.__x_x_xx__xxxxx_____xx_x.__x_____x__x_xx_x__x_x__<_x__xx_x_x_x_xxx_x______>(child, true, true, false);
                        __x__xx_x__xxx_xx_x_xx._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_<_x__xx_x_x_x_xxx_x______>(child, ___x_xxx___x_x_x___.Update);
                    }
                }
                // Only for this source type is the owning source refreshed by this extra call.
                if (attachment.SourceType == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.__xxx_xx____x__x_xx__xxx)
                {
                    ___xxx_xx_x_x_x___xxx_x(__x__xx_x__xxx_xx_x_xx, attachment.SourceId, true);
                }
                // Calls the source-level service for the owning source id and then for this
                // attachment's id, after all saves are done.
                __x__xx_x__xxx_xx_x_xx._xx_xxx__xx_x____xx_xxx_._x__x_x__x__xxx__x__x_x(new Guid?(attachment.SourceId), false);
                __x__xx_x__xxx_xx_x_xx._xx_xxx__xx_x____xx_xxx_.__xxxxx__xx_xx_x__x__x_x(new Guid[]
                {
                    attachment.Id
                });
                // On success the response carries the renamed attachment as a one-element list.
                return __xx_xxxxx_x___x_xx__x__._____xxxxxxxxxxx___x____(new List<_x__xx_x_x_x_xxx_x______>
                {
                    attachment
                });
            }
            catch (Exception ex)
            {
                _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x("í\u00ADÙ", "WÌ\u0094Ý"), new object[]
                {
                    ex
                }), 3968);
                // As in the batch method, a debugger sees the original exception; otherwise the
                // caller receives the message as an error response.
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return LogicResponse<__xx_xxxxx_x___x_xx__x__>.CreateErrorResponse(new string[]
                {
                    ex.Message
                });
            }
        }
	}
}
