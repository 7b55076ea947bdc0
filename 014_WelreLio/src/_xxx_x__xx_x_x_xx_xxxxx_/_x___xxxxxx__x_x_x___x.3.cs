/*
 * Adds attachments to an owning entity for a connection and returns a result object that reports
 * success or errors. The public method with the long parameter list checks the location length,
 * the connection flag, empty input and an optional lookup of existing attachments before building
 * a request. The second public method builds its request from a single Guid and goes straight to
 * the shared private path. That private path picks or creates the owner, builds the attachment
 * object for its file type and hands it to a saving method, which runs a fixed series of calls on
 * the connection and turns any exception into an error result.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using System.Linq;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx____x_xx_xxxx___x_x_xx;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x___xxxxxx_x_x_x__x___;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x_x_x_xxxxxx__x_x_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using System.IO;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_
{
    /// <summary>
    /// API methods for managing attachments.
    /// </summary>
    public partial class _x___xxxxxx__x_x_x___x
    {
        /// <summary>
        /// Creates an attachment out of the given location and adds it to welrelio.
        /// </summary>
        /// <param name="_x______xx_____xx_xxxxx">Connection that points to a specific brain.</param>
        /// <param name="____xxx___xxx_xxx_x_xx">Type of the entity that will own the attachment.</param>
        /// <param name="___xx_x_x_xxx_x____xxx">Guid of the entity that will own the attachment.</param>
        /// <param name="_xx_x__xxxx_x_xxx_____xx">Name of the file, including the extension.</param>
        /// <param name="_xx__x_x__x_x____xx____">Location of the file or URL of the link.</param>
        /// <param name="_xx_xxxxxx_xxx_xxxxxx__">Type of attachment that corresponds to the values of the enum.</param>
        /// <param name="__x_x__xx_x___x_xx__xx__">Whether an attachment of the same owner at this location is allowed.</param>
        /// <param name="_xx__xxx_xx__x_xx__x_xxx">Reference to the entity that owns this attachment.</param>
        /// <param name="_x_x__x_xx_____x___x_">Whether the search for existing attachments is skipped.</param>
        /// <returns>The result of the operation that includes the attachment object that has been created.</returns>
        public _x_________xxx___xx_xxx_._x_x_x___x_xx__x_____x_ _x_____x_x__x_____x_x_x(_x_x____x___xxx_xxx__xx_ _x______xx_____xx_xxxxx, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x ____xxx___xxx_xxx_x_xx, Guid ___xx_x_x_xxx_x____xxx, string _xx_x__xxxx_x_xxx_____xx, string _xx__x_x__x_x____xx____, ______xx_____xx______xxx._x__x____xx_xx__x_x_x_ _xx_xxxxxx_xxx_xxxxxx__, bool __x_x__xx_x___x_xx__xx__, ______xx_____xx______xxx._x_x___xxx______xx_xx._x_x_x_x__x_x_x____x_ _xx__xxx_xx__x_xx__x_xxx, bool _x_x__x_xx_____x___x_ = false)
        {
            // A null location skips this length check and is caught by the emptiness check below.
            // A location of 1025 characters or more returns an error whose text ends with the
            // location itself.
            if (_xx__x_x__x_x____xx____ != null && _xx__x_x__x_x____xx____.Length > 1024)
            {
                return _x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_._x_x_x___x_xx__x_____x_>._xxx_x_x___xxxx__x__xx(new string[]
                {
                    _x___xxxx_xx_x_xxxx____("ÎÐÅ\u0090Çß±¤ó¿\u0099\u008B\u008A\u0093\u0099`h3w@P\u000FZX*,&1ZG", "\u000EPLðªïS") + _xx__x_x__x_x____xx____
                });
            }
            // When this connection flag is false nothing is validated or written, and the method
            // returns the result from `_xxxx___xx_____x____x__x` right away.
            if (!_x______xx_____xx_xxxxx.__x_x_x_xxxxxx__x_x_.__xx__x_xxx_xxx_xxxxxxx_)
            {
                return _x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_._x_x_x___x_xx__x_____x_>._xxxx___xx_____x____x__x();
            }
            // Both the name and the location must be non-empty. Only the location may be null on
            // the first check, so this is the first point where a null name is rejected.
            if (string.IsNullOrEmpty(_xx_x__xxxx_x_xxx_____xx) || string.IsNullOrEmpty(_xx__x_x__x_x____xx____))
            {
                return _x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_._x_x_x___x_xx__x_____x_>._xxx_x_x___xxxx__x__xx(new string[]
                {
                    _x___xxxx_xx_x_xxxx____("ÞóÒÛÆØÚä»³\u00AD\u0088Ç\u0081\u0087ÜpbfuE", "")
                });
            }
            // Only the `__xx_x_x_x_____x__xx_x__` type is changed here. If the location does not
            // contain the text searched for, the helper's result is put in front of it, so every
            // later step, including the lookup and the request, sees the changed location.
            if (_xx_xxxxxx_xxx_xxxxxx__ == ______xx_____xx______xxx._x__x____xx_xx__x_x_x_.__xx_x_x_x_____x__xx_x__
                && _xx__x_x__x_x____xx____.IndexOf(_x___xxxx_xx_x_xxxx____("\u001C", "qò\u0087:¤ç\u0008ÉõãØ")) < 0)
            {
                _xx__x_x__x_x____xx____ = _x___xxxx_xx_x_xxxx____("", "") + _xx__x_x__x_x____xx____;
            }

            // The log entry (code 4527) records the name as passed in, because it runs before the
            // name is transformed on the next line.
            ____xx___xx___x_xxxxx_xx._xx_xx___x__xx_x_xx_xx__(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x___xxxx_xx_x_xxxx____("", "7\u0083²ç\u001Bj¾Ñ)"), new object[]
            {
                _xx_x__xxxx_x_xxx_____xx, _xx__x_x__x_x____xx____, ___xx_x_x_xxx_x____xxx
            }), 4527);

            // The transformed name is the one stored in the request, so the created attachment
            // carries this value and not the caller's original.
            _xx_x__xxxx_x_xxx_____xx = ___xxx_____x____x_xx__x_._xxx___xxx___x__x_x_xx(_xx_x__xxxx_x_xxx_____xx);

            var request = new ______xx_____xx______xxx._x_x___xxx______xx_xx._xx__x__x_xxxx__x____x__(_xx_x__xxxx_x_xxx_____xx, _xx__x_x__x_x____xx____, ____xxx___xxx_xxx_x_xx, ___xx_x_x_xxx_x____xxx, _xx_xxxxxx_xxx_xxxxxx__, _xx__xxx_xx__x_xx__x_xxx, __x_x__xx_x___x_xx__xx__);
            // This switch maps the caller's file-type enum to the attachment-type enum used by the
            // lookup. A value not listed here leaves the enum's default, and the lookup then runs
            // with that default.
            ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x attachmentType = default(______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x);
            switch (_xx_xxxxxx_xxx_xxxxxx__)
            {
                case ______xx_____xx______xxx._x__x____xx_xx__x_x_x_._x_xx_x_x_xxx_xxx__x_x:
                    attachmentType = ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.__xxxx_xx_x_xxx_xxx___x;
                    break;
                case ______xx_____xx______xxx._x__x____xx_xx__x_x_x_.__xxx_xxxxxx___xxx_x__x:
                    attachmentType = ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._xx_xx__x__xxxxx_x__xx_;
                    break;
                case ______xx_____xx______xxx._x__x____xx_xx__x_x_x_.__xx_x_x_x_____x__xx_x__:
                    attachmentType = ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._xxx_____xxx__x__x_x__xx;
                    break;
            }

            // The empty list is only replaced when the lookup runs. When the search is skipped, no
            // existing attachment is checked and a new one is always attempted.
            List<______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx> existingAttachments = new List<______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx>();
            if (!_x_x__x_xx_____x___x_)
            {
                // The data context is disposed when the using block ends, so the query must finish
                // inside it. It fetches the attachments of the mapped type at this location.
                using (______x_____xxxxx_xxx___ dataContext = _xxx_x__xxxxx_x__xx__x_.____x_____x_x__x__xxxx(_x______xx_____xx_xxxxx.__x_x_x_xxxxxx__x_x_))
                {
                    existingAttachments = dataContext.___xx_x__xxxxx_x_xxx__x(attachmentType, _xx__x_x__x_x____xx____);
                }


                // Removing every element whose Location differs keeps only exact matches of the
                // location. Because Except is a set operation, duplicate entries are also
                // collapsed.
                existingAttachments = Enumerable.ToList(Enumerable.Except(existingAttachments, Enumerable.Where(existingAttachments, attachment => attachment.Location != _xx__x_x__x_x____xx____)));

                // With duplicates disallowed, any match owned by the same Guid ends the call here.
                // When duplicates are allowed, or the owner differs, control reaches the else
                // branch instead.
                if (!__x_x__xx_x___x_xx__xx__ && Enumerable.FirstOrDefault(existingAttachments, attachment => attachment.SourceId == ___xx_x_x_xxx_x____xxx) != null)
                {
                    //Already exists, don't create a data object
                    return _x_________xxx___xx_xxx_._x_x_x___x_xx__x_____x_._xx____xxx__xx________xx();
                }
                else
                {
                    // In either branch, any attachment left in the list leads to an early return.
                    // So a new attachment is created only when none of this type exists at this
                    // location, or when the search was skipped. For example, a link already owned
                    // by another entity makes this call return that entity's type and Guid.
                    var existingAttachment = Enumerable.FirstOrDefault(existingAttachments);
                    if (existingAttachment != null)
                    {
                        // The request is passed to `__x__xx_xxx_x_x__x____x_` before returning.
                        // The returned result combines the existing owner's type and Guid with a
                        // value taken from the request.
                        __x__xx_xxx_x_x__x____x_.__x_xx__x_xx___xxxxxx___(request);
                        return _x_________xxx___xx_xxx_._x_x_x___x_xx__x_____x_._x_______xx_xx___x___x_x(existingAttachment.SourceType, existingAttachment.SourceId, request._xxx_x_x_x_xxxxx___xxxx_);
                    }
                }
            }
            // This is the same private creation path the Guid-based overload uses. Its result is
            // inspected rather than returned directly so it can be rewrapped in the richer result
            // type.
            var result = ______x_xxxxx__xxxx__x__(_x______xx_____xx_xxxxx, request);

            if (result._x_xx__x_x__x_xx____x())
            {
                // Only the first attachment in the returned data is reported. `Enumerable.First`
                // throws if a success result carries an empty Attachments collection.
                return _x_________xxx___xx_xxx_._x_x_x___x_xx__x_____x_._____x___x______x______x(Enumerable.First(result.Data.Attachments));
            }
            else
            {
                return _x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_._x_x_x___x_xx__x_____x_>._xxx_x_x___xxxx__x__xx(result.Errors);
            }
        }


        /// <summary>
        /// This overload skips the length, emptiness and duplicate checks. It only tests the
        /// connection flag before building the request from the Guid.
        /// </summary>
        public _x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx __x_xxx____x__x___xx___x(_x_x____x___xxx_xxx__xx_ __xx__x__x_xx_x___x____, Guid _x__xx___xxx_x_xxx___x__)
        {
            if (!__xx__x__x_xx_x___x____.__x_x_x_xxxxxx__x_x_.__xx__x_xxx_xxx_xxxxxxx_)
            {
                return _x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx>._xxxx___xx_____x____x__x();
            }
            var request = __x__xx_xxx_x_x__x____x_.__xx_x_x__xx____x__xx(_x__xx___xxx_x_xxx___x__);
            return ______x_xxxxx__xxxx__x__(__xx__x__x_xx_x___x____, request);
        }

        /// <summary>
        /// Either creates a new owner entry named after the attachment or reuses the request's
        /// owner and computes a position. It then builds the attachment for its type and saves it.
        /// An unknown file type throws from either switch instead of returning an error result.
        /// </summary>
        private _x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx ______x_xxxxx__xxxx__x__(_x_x____x___xxx_xxx__xx_ connection, ______xx_____xx______xxx._x_x___xxx______xx_xx._xx__x__x_xxxx__x____x__ request)
        {
            Guid thoughtId;
            // Position stays 0 when a new owner entry is created. It is only computed when an
            // existing owner is reused.
            double position = 0;
            ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx attachment;
            ______xx_____xx______xxx._x__x____xx_xx__x_x_x_ fileType;
            if (request._xxx_____xx_____x____xxx)
            {
                fileType = request._x____x___xx_x_x_x_____;
                string name, label;
                switch (fileType)
                {
                    case ______xx_____xx______xxx._x__x____xx_xx__x_x_x_._x_xx_x_x_xxx_xxx__x_x:
                        // For a file the name is the file name without its extension, for example
                        // "report.pdf" becomes "report". A URL-type value is used unchanged.
                        name = Path.GetFileNameWithoutExtension(request._xx__xxx_x_xxx_x_x___xxx);
                        label = null;
                        break;
                    case ______xx_____xx______xxx._x__x____xx_xx__x_x_x_.__xxx_xxxxxx___xxx_x__x:
                        name = request._xx__xxx_x_xxx_x_x___xxx;
                        label = null;
                        break;
                    case ______xx_____xx______xxx._x__x____xx_xx__x_x_x_.__xx_x_x_x_____x__xx_x__:
                        name = WelreLio._xxx______xxxxx_xx__xxx_._xx____xxx___xxxx_xx_x_.___xxxx___xxxxxx__xx____(request._xx__xxx_x_xxx_x_x___xxx);
                        label = WelreLio._xxx______xxxxx_xx__xxx_._xx____xxx___xxxx_xx_x_._xxx_x_x_xx_x__x___x____(request._xx__xxx_x_xxx_x_x___xxx);
                        break;
                    default:
                        throw new Exception(_x___xxxx_xx_x_xxxx____("n,,(';\u0006\u0018\u0016\u001E¡ÊîåôÇêÆÍ¡¤¦¸¹\u008D\u009E¥\u0081pb45", "\u0081èýÒ\u001E\u001FYäåoüDÞ") + string.Format("{0}", request._x____x___xx_x_x_x_____));
                }
                // The created entry's Thoughts are read with First, so an empty collection throws
                // here. The label is assigned to the returned object afterwards, and only when it
                // holds non-whitespace text.
                var thought = Enumerable.First(__x___x_xx_xxxxx__xx_x_x(connection, name, ______xx_____xx______xxx._x_xxx__xxx_xx__xxxxx_.__x___x_xx__x__xx___,
                    ______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Normal, request._x__x_xxx_x_x___xxxx_x__, null, false, false).Thoughts);
                thoughtId = thought.Id;
                if (!string.IsNullOrWhiteSpace(label))
                    thought.Label = label;
            }
            else
            {
                thoughtId = request._x__x_xxx_x_x___xxxx_x__;
                // Position is one less than the Item returned for this owner, so an Item of 3
                // gives a position of 2.
                position = _xx_x__xxxxxxx__xx__x__(connection.__x_x_x_xxxxxx__x_x_, thoughtId, request.____x____x_x__x____xxx).Item - 1;
            }
            switch (request._x____x___xx_x_x_x_____)
            {
                case ______xx_____xx______xxx._x__x____xx_xx__x_x_x_._x_xx_x_x_xxx_xxx__x_x:
                    // For a file, the size and last write time come from the file on disk.
                    // `FileInfo.Length` throws if the file is missing at this point. The other two
                    // types pass 0 and null instead.
                    var fileInfo = new FileInfo(request.__xxx_xx_x__x_xxx_xxxx_);
                    attachment = new ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx(connection.__x___xxx_xx_xxx___, thoughtId, request.____x____x_x__x____xxx, request._xx__xxx_x_xxx_x_x___xxx, request.__xxx_xx_x__x_xxx_xxxx_, fileInfo.Length, fileInfo.LastWriteTimeUtc, ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.__xxxx_xx_x_xxx_xxx___x, position);
                    break;
                case ______xx_____xx______xxx._x__x____xx_xx__x_x_x_.__xxx_xxxxxx___xxx_x__x:
                    attachment = new ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx(connection.__x___xxx_xx_xxx___, thoughtId, request.____x____x_x__x____xxx, request._xx__xxx_x_xxx_x_x___xxx, request.__xxx_xx_x__x_xxx_xxxx_, 0, null, ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._xx_xx__x__xxxxx_x__xx_, position);
                    break;
                case ______xx_____xx______xxx._x__x____xx_xx__x_x_x_.__xx_x_x_x_____x__xx_x__:
                    attachment = new ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx(connection.__x___xxx_xx_xxx___, thoughtId, request.____x____x_x__x____xxx, request._xx__xxx_x_xxx_x_x___xxx, request.__xxx_xx_x__x_xxx_xxxx_, 0, null, ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._xxx_____xxx__x__x_x__xx, position);
                    break;
                default:
                    string message = _x___xxxx_xx_x_xxxx____("÷ÇÕÏÎ\u00A0¯§¿\u0085È\u00AD\u0097\u008EloRnUIL^P!%&\r\u0019\u0017\u000BO\\", "");
                    fileType = request._x____x___xx_x_x_x_____;
                    throw new Exception(message + fileType);
            }

            // The request's owner reference is passed through. When the saving method is called
            // without one, its default value applies.
            return __x____xx_x__xxxxxx___xx(connection, attachment, request._x__xx____xx_____x__xxx_);
        }

        /// <summary>
        /// Runs the connection calls in a fixed order, adds the attachment, records the change,
        /// triggers owner-specific updates and, for the `_xxx_____xxx__x__x_x__xx` type, registers
        /// a relationship.
        /// </summary>
        private _x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx __x____xx_x__xxxxxx___xx(_x_x____x___xxx_xxx__xx_ connection, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx attachment, ______xx_____xx______xxx._x_x___xxx______xx_xx._x_x_x_x__x_x_x____x_
            owner = ______xx_____xx______xxx._x_x___xxx______xx_xx._x_x_x_x__x_x_x____x_._xx_x___xx__x___xxxxx___)
        {
            try
            {
                connection.____xxxx_xxx___x_x____(_x___xxxx_xx_x_xxxx____("\u00033\0\u0004\\8äãÏáèÂÉÙÕÚ¨¹", ""));
                // These two calls run before the attachment is added. The first is given only the
                // owner's Guid.
                connection._xxxx____x__xx_xxxxxxx_._xx_x___x_x_x_xxx_xxxx_x._x_xx_xxxxxx__x_xx__(_x_x_x_xxxxxxx___x____x.__xx_x_xxx__x__x_xxx_x._x__x__x____xxxxx_x__x(attachment.SourceId));
                connection._xxxx____x__xx_xxxxxxx_._xx_x___x_x_x_xxx_xxxx_x._x_x__xxx_xx_x_____x_xx();
                connection._x_xxx_x_xxx_xxx_xx__x_x._x___xx_xxxx_xxx_x_x____(attachment);
                // The change is recorded as Created, with a null string and the attachment's
                // location as the two text values.
                _xxxxx_xxxxx_x____x_xx__(connection, (______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)attachment, ______xx_____xx______xxx._x___xx__xx___x__xx_xxx_._xx_x__x_xxx__xx_xxx__xx.Created, (string)null, attachment.Location);
                // The same attachment is passed first with Delete and then with Insert, in that
                // order.
                connection._xxxx____x__xx_xxxxxxx_._xxxxxx_xxx__xxxx__xx___(attachment, ______xx_____xx______xxx._x_x_xxxxx___x___x_x_x.Delete);
                connection._xxxx____x__xx_xxxxxxx_.__x__xx__x___xxxxx__x_x_(attachment, ______xx_____xx______xxx._x_x_xxxxx___x___x_x_x.Insert);

                // Only the two owner types tested here get extra calls. The call on the next line
                // after this branch runs for every owner type.
                if (attachment.SourceType == ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x._x_x_x_xxx__x__x___x_x__)
                {
                    __x__x_x_xxx_xx_x_x_x_(connection, attachment.SourceId, true);
                    connection._xxxxx_x_x__x_xxx_x_xx_.__x___x__x__x_x_xxx_x__(new[] { attachment.SourceId });
                }
                else if (attachment.SourceType == ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x._xxx____x_xxx_____x_x_x_)
                {
                    connection._xxxxx_x_x__x_xxx_x_xx_._x_xx__x__x_x__x__x(new[] { attachment.SourceId });
                }

                connection._xxxxx_x_x__x_xxx_x_xx_.__x_x_x__xx________xx_xx(attachment.SourceId, false);

                if (attachment.Type == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._xxx_____xxx__x__x_x__xx)
                {
                    // The relationship is built from the location, the attachment's Id and the
                    // owner reference, so it is only created for the type whose name and label
                    // were derived from the location.
                    var relationship = new ______xx_____xx______xxx._x_x___xxx______xx_xx._x_xx_x__xxx_xx__x__(connection.__x_x_x_xxxxxx__x_x_, attachment.Location, attachment.Id, owner);
                    _xxx_x_xx_x____x_x__xxxx._x___x_xxx___xxxx_x_(relationship, true);
                }

                return _x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx._x___x_x_x__xx_xx_xx___x(attachment);
            }
            catch (Exception exception)
            {
                // The exception is logged with code 4679. The catch block itself undoes none of
                // the steps that ran before the failure.
                ____xx___xx___x_xxxxx_xx._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x___xxxx_xx_x_xxxx____("\u009FÛ\u008F", ""), new object[] { exception }), 4679);
                // With a debugger attached the exception is rethrown with its original stack
                // trace. Without one, the caller receives an error result holding the exception's
                // full text.
                if (System.Diagnostics.Debugger.IsAttached)
                    throw;

                return _x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx>._xxx_x_x___xxxx__x__xx(new string[]
                {
                    exception.ToString()
                });
            }
        }


    }
}
