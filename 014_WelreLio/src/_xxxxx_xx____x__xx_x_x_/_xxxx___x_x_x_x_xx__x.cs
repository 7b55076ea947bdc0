/*
 * Adds an attachment to a brain. AddAttachment validates the input, then looks for stored
 * attachments at the exact same location and reuses the first one found; only when none is found,
 * or when the check is skipped, does it build a new one. RetryAttachment loads a stored request by
 * id and sends it down the same path. CreateAttachment either makes a new thought to hold the
 * attachment or targets an existing thought, builds the attachment record for the request's type,
 * and hands it to SaveAttachment. SaveAttachment does all its writes inside one try block and
 * turns any exception into an error result unless a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio._xx___x___xxxxxx_xxxxxx;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx;
using WelreLio._xxxxx_xx____x__xx_x_x_._____x__x_x_x_x____x__x_;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_;

namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
    public partial class _xxxx___x_x_x_x_xx__x
    {
        /// <summary>
        /// Input checks run in a fixed order: location length, then the brain flag, then empty name
        /// or location. The first check that fails decides which error is returned.
        /// </summary>
        public _x__xxxxx_x___x__x_ AddAttachment(
            _x_xx___xx_x_x_xxx_xx__x brain, _xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x sourceType,
            Guid sourceId, string name, string location,
            _xx_xx__x_xxx__xx__x__x_ attachmentType, bool allowDuplicate,
            ______x_x___x____xxx___ processingMode, bool skipExistingCheck = false)
        {
            // The limit is inclusive: a 1024-character location passes and a 1025-character one is
            // rejected. The error message has the offending location appended to it.
            if (location.Length > 1024)
                return ___xxx_xxxxx_xxxxx_x_xx<_x__xxxxx_x___x__x_>.__x_xxx_______xxx___x(new[]
                {
                    __x_xx_x__x_____x__xx_("AiN\t@VJ-l6\"\u0002\r\n\u0012\u0018à«ÿøØ\u0087ÂÐÒ¤¾¹âÿ", "l¯_\u0098\u00ADçºØ\u0019\u009BÒÓÜØ") + location
                });

            // When this flag on the brain is false, a distinct failure result comes back before
            // the empty-input check runs.
            if (!brain._x_xx__xxx_x____xxxx_x_x.____xx_xxxx__xx_x___xx_)
                return ___xxx_xxxxx_xxxxx_x_xx<_x__xxxxx_x___x__x_>._xx__x_xxxxx_x_xxx___x__();
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(location))
                return ___xxx_xxxxx_xxxxx_x_xx<_x__xxxxx_x___x__x_>.__x_xxx_______xxx___x(new[]
                {
                    __x_xx_x__x_____x__xx_("c\\O0#??\u007F\u0016\u000C\0\u0013¢æâ·êÌØßß", "Ô\u0097\u0092/_põ")
                });
            // The prefix is added only when IndexOf finds no match. A location that already
            // contains the searched text is left as it is, so calling this twice never stacks the
            // prefix.
            if (attachmentType == _xx_xx__x_xxx__xx__x__x_.__x_xx_xx_x__x_xx_xxx && location.IndexOf(__x_xx_x__x_____x__xx_("A", "")) < 0)
                location = __x_xx_x__x_____x__xx_("Õ°¿¢ãÏÈ", "") + location;

            // The log, with code 4594, runs after any prefix is added but before the name is
            // replaced. It therefore shows the raw name next to the adjusted location.
            _xx_____x__x_x____x_x_._x__x_xx__x__xx_xx_xx___(
                ____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(
                    __x_x_x___xx_xxxxxxxx___x_(@"©½ÇÂü­ÅÓÔïë") + ": {FilePath}, {Content}, {sessionId}",
                    new object[] { name, location, sourceId }),
                4594);
            name = _xxx____xxx____x_____._xx__xx_x_xx_x____xx_xx(name);

            var request = new _x__x____x_x__x___x__x_x(
                name, location,
                sourceType, sourceId,
                attachmentType, processingMode, allowDuplicate);

            // The location type is used both for the lookup below and, in effect, by
            // CreateAttachment. Any attachment type outside the three listed falls to the default
            // branch.
            __x_x_x__xxxx_xxx_x locationType = attachmentType switch
            {
                _xx_xx__x_xxx__xx__x__x_._xxxx___xx_xxxx___x__x => __x_x_x__xxxx_xxx_x.__xxx__xxxxxxxx___xx__x_,
                _xx_xx__x_xxx__xx__x__x_._xx__x_xxxxx_xx__xx_xxxx => __x_x_x__xxxx_xxx_x.______xx____xxx_x_x_x_,
                _xx_xx__x_xxx__xx__x__x_.__x_xx_xx_x__x_xx_xxx => __x_x_x__xxxx_xxx_x.__x_xx_____x__xx_,
                _ => __x_x_x__xxxx_xxx_x.__xx___xxx_x_x_xx_x_x_
            };

            List<_xx_x___x_______xxx__> existingAttachments = new();

            _x__x_x___xx_xx_x__x_ result;

            if (!skipExistingCheck)
            {
                // The connection lives only for the query and is disposed as soon as the list is
                // read.
                using (var connection = _____xx_x_x_xxxx__xx__.___x_x_x______xx____x__x(brain._x_xx__xxx_x____xxxx_x_x))
                    existingAttachments = connection.__xx_x_____xxxxx_x__x__x(locationType, location);

                // This keeps only entries whose Location equals the requested one under ordinal,
                // case-sensitive comparison. Because Except returns distinct elements, it also
                // collapses entries that compare equal.
                existingAttachments = existingAttachments.Except(existingAttachments.Where(
                    a => a.Location != location)).ToList();
                // A duplicate is refused only when an exact-location match already belongs to the
                // same sourceId. Matches owned by other sources fall through to reuse.
                if (!allowDuplicate &&
                    existingAttachments.FirstOrDefault(a => a.SourceId == sourceId) != null)
                    return _x__xxxxx_x___x__x_._x___xxxx_x_x__xx_x_____();

                // Any remaining match is reused, even when allowDuplicate is true. The request is
                // passed to a helper, and the result reports the existing attachment's source type
                // and id rather than the new ones.
                if (existingAttachments.FirstOrDefault() is { } existingAttachment)
                {
                    ____xx_xxxx_x_x_x_xx__x_.___xx_xxxxx_____xxxx_x_(request);

                    return _x__xxxxx_x___x__x_.__x_x___x___xxxx_x_xx_(
                        existingAttachment.SourceType, existingAttachment.SourceId,
                        request._xxxxxx_x_x__x__xx___x__);
                }
            }

            // This line is reached only when skipExistingCheck is true or no stored attachment has
            // this exact location.
            result = CreateAttachment(brain, request);

            // On success the first attachment in the result data is returned. Otherwise the errors
            // from CreateAttachment are passed through unchanged.
            if (result._x__xxx__x__xxx___xxx__x())
                return _x__xxxxx_x___x__x_.__xx__xx_xxx_____xx__xx_(result.Data.Attachments.First());

            return ___xxx_xxxxx_xxxxx_x_xx<_x__xxxxx_x___x__x_>.__x_xxx_______xxx___x(result.Errors);
        }

        /// <summary>
        /// Apart from the brain flag, a retry skips every validation and duplicate check. The
        /// stored request goes straight to CreateAttachment.
        /// </summary>
        public _x__x_x___xx_xx_x__x_ RetryAttachment(_x_xx___xx_x_x_xxx_xx__x brain, Guid requestId)
        {
            if (!brain._x_xx__xxx_x____xxxx_x_x.____xx_xxxx__xx_x___xx_)
                return ___xxx_xxxxx_xxxxx_x_xx<_x__x_x___xx_xx_x__x_>._xx__x_xxxxx_x_xxx___x__();

            _x__x____x_x__x___x__x_x request = ____xx_xxxx_x_x_x_xx__x_.__xxxx_x__xx__xx__xx_xxx(requestId);
            return CreateAttachment(brain, request);
        }

        private _x__x_x___xx_xx_x__x_ CreateAttachment(_x_xx___xx_x_x_xxx_xx__x brain, _x__x____x_x__x___x__x_x request)
        {
            Guid thoughtId;
            // The position stays 0 when a new thought is created. It is only computed for an
            // existing thought.
            double position = 0;
            _xx_x___x_______xxx__ attachment;

            // When this request flag is set, the thought's name, and for one type also its label,
            // comes from the request's text according to the attachment type.
            if (request._xx____x___xx__x__xx)
            {
                string name;
                string label;
                switch (request._xx___x___xx__x_x_x___)
                {
                    case _xx_xx__x_xxx__xx__x__x_._xxxx___xx_xxxx___x__x:
                        // The name is the file name without its extension; for example, a value
                        // ending in report.pdf gives report.
                        name = Path.GetFileNameWithoutExtension(request._xxx_______x_xx___x__xx);
                        label = null;
                        break;
                    case _xx_xx__x_xxx__xx__x__x_._xx__x_xxxxx_xx__xx_xxxx:
                        name = request._xxx_______x_xx___x__xx;
                        label = null;
                        break;
                    case _xx_xx__x_xxx__xx__x__x_.__x_xx_xx_x__x_xx_xxx:
                        name = ___xx_____x_x_x_x_xxx_x._xxxx_xxxx_x_x___xx_xx__(request._xxx_______x_xx___x__xx);
                        label = ___xx_____x_x_x_x_xxx_x.___x__x_x_xx__x__x__xxx(request._xxx_______x_xx___x__xx);
                        break;
                    default:
                        // An unsupported type throws here, before any thought is created.
                        throw new Exception(__x_x_x___xx_xxxxxxxx___x_(@"[Ê\r-\\¹x8£}:<­'4Ë(2ú©(9 Ú") + $"{request._xx___x___xx__x_x_x___}");
                }

                // The helper's result is expected to hold at least one thought. First throws if
                // the collection is empty.
                var newThought = ____xx_xxx____x_xx__xx_(
                        brain, name,
                        __xx_x_______xxx____x_x_._xx_x_x_x_x__xx__x_x__xx, _x__x_x__xxx_x__xx_x_xx_.Normal,
                        request.__x_xx_x____x__x___x___, null, false, false)
                    .Thoughts
                    .First();
                thoughtId = newThought.Id;

                // The label is set only when the helper returned non-blank text; otherwise the
                // thought keeps its current label.
                if (!string.IsNullOrWhiteSpace(label))
                    newThought.Label = label;
            }
            else
            {
                thoughtId = request.__x_xx_x____x__x___x___;
                // The position is the helper's Item minus one. For example, an Item of 3 gives a
                // position of 2.0.
                position = _xx__xx___x_xx_xxxx_xxx(brain._x_xx__xxx_x____xxxx_x_x, thoughtId, request._x__x__x__x_____x_xxx_x).Item - 1.0;
            }

            // For this type, size and last-write time are read from disk. FileInfo.Length throws
            // if the file does not exist, and since this method has no try block, the exception
            // leaves CreateAttachment.
            if (request._xx___x___xx__x_x_x___ == _xx_xx__x_xxx__xx__x__x_._xxxx___xx_xxxx___x__x)
            {
                var fileInfo = new FileInfo(request.___x____x__xxx_x_xxx___);
                attachment = new(brain._x_xx__xxxx_xx_x_x___x_x,
                    thoughtId,
                    request._x__x__x__x_____x_xxx_x,
                    request._xxx_______x_xx___x__xx,
                    request.___x____x__xxx_x_xxx___,
                    fileInfo.Length, fileInfo.LastWriteTimeUtc,
                    __x_x_x__xxxx_xxx_x.__xxx__xxxxxxxx___xx__x_,
                    position);
            }
            else if (request._xx___x___xx__x_x_x___ == _xx_xx__x_xxx__xx__x__x_._xx__x_xxxxx_xx__xx_xxxx)
            {
                // For non-file types the record stores a size of 0 and a null timestamp. Each
                // branch differs only in the location type it records.
                attachment = new(brain._x_xx__xxxx_xx_x_x___x_x,
                    thoughtId,
                    request._x__x__x__x_____x_xxx_x,
                    request._xxx_______x_xx___x__xx,
                    request.___x____x__xxx_x_xxx___,
                    0,
                    null,
                    __x_x_x__xxxx_xxx_x.______xx____xxx_x_x_x_,
                    position);
            }
            else if (request._xx___x___xx__x_x_x___ == _xx_xx__x_xxx__xx__x__x_.__x_xx_xx_x__x_xx_xxx)
            {
                attachment = new(brain._x_xx__xxxx_xx_x_x___x_x,
                    thoughtId,
                    request._x__x__x__x_____x_xxx_x,
                    request._xxx_______x_xx___x__xx,
                    request.___x____x__xxx_x_xxx___,
                    0,
                    null,
                    __x_x_x__xxxx_xxx_x.__x_xx_____x__xx_,
                    position);
            }
            else
                throw new Exception(__x_xx_x__x_____x__xx_("TfjnmAHF\\$g\u000C4/\n\t0\u000C\u000BçîüöÇÇÄãÇµ©éú", "?\u009Ah¾\u0088") + request._xx___x___xx__x_x_x___.ToString());

            // The processing mode stored on the request travels through to SaveAttachment, where
            // it is used when queueing a command.
            return SaveAttachment(brain, attachment, request._x_xxx_x_x_xx_x__xx__xxx);
        }

        /// <summary>
        /// Writes a new attachment to the database, records the change and queues web links for processing
        /// </summary>
        private _x__x_x___xx_xx_x__x_ SaveAttachment(_x_xx___xx_x_x_xxx_xx__x brain, _xx_x___x_______xxx__ attachment,
            ______x_x___x____xxx___ processingMode = ______x_x___x____xxx___._x_xxxxxx_xxx_x__x___x_)
        {
            // Every write below sits in one try block, so a failure at any step becomes an error
            // result instead of escaping. Steps that ran before the failure are not reversed here.
            try
            {
                brain._xxxx__xxxxx_xxx_xxx___(__x_xx_x__x_____x__xx_("µ\u0089\u008A\u009AÒEovXTSOVT./?,", "\\\u009E2³Ou%æÓ"), Array.Empty<string>());
                // This call is given a value built from the attachment's SourceId, and the
                // following call runs right after it, both before the attachment itself is added.
                brain.__x__xxx___xx_x_______x.____xx__x___xxxx_____x_._x__x____x__xxxxx____xx(__xx___xx_x_x_x___xx_x_x._xx____x_x_x__x_____x___(attachment.SourceId));
                brain.__x__xxx___xx_x_______x.____xx__x___xxxx_____x_._xxxxx__xxx_x__xx___x__();
                brain._________x__xx____x__xxx._x_xx_xx_x_x__x__xx___x<_xx_x___x_______xxx__>(attachment);

                // The change is recorded as Created, with null and the attachment's location as
                // its last two arguments.
                _x__xxxx___x__x__xxx_xxx(
                    brain,
                    attachment,
                    _xxxx_____x___xx___xxx._x_____xxx____xxx__xx___.Created,
                    null,
                    attachment.Location);

                brain.__x__xxx___xx_x_______x._xx___xxx__x_x__xxx_x_xx<_xx_x___x_______xxx__>(attachment, ____x_x__xx_x___xxx_xx_x.Delete);
                brain.__x__xxx___xx_x_______x._xx_xxx__x__xxx__xx___<_xx_x___x_______xxx__>(attachment, ____x_x__xx_x___xxx_xx_x.Insert);

                // Follow-up work depends on the source type. The first case also calls a helper
                // with the SourceId and true before notifying. Every other source type skips this
                // step.
                switch (attachment.SourceType)
                {
                    case _xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x.__x___x__x___xx____x__xx:
                        _xxxx_xx__xxxx__xxxx__xx(brain, attachment.SourceId, true);
                        brain._x___x_x__x___xxxx_xx__x._xx__x_x_x____x__xxx____(new[] { attachment.SourceId });
                        break;
                    case _xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x.__xxx_xxx_x_xx__x_______:
                        brain._x___x_x__x___xxxx_xx__x._x__x_xx__x__x__x_xxx___(new[] { attachment.SourceId });
                        break;
                    default:
                        break;
                }

                // This call runs for every source type, after the per-type branch, with the
                // SourceId and false.
                brain._x___x_x__x___xxxx_xx__x.___x_x_x______x_xxx__x(attachment.SourceId, false);
                // Only attachments of this location type get a command, built from the brain's
                // member, the location, the new attachment's id and the processing mode.
                if (attachment.Type == __x_x_x__xxxx_xxx_x.__x_xx_____x__xx_)
                {
                    var command = new _x_x__xxxx_____x__x_xx_x(brain._x_xx__xxx_x____xxxx_x_x, attachment.Location, attachment.Id, processingMode);
                    _x__x_x_x_xxxx__x____xxx._x__x__x__x__x____x_(command, true);
                }

                return _x__x_x___xx_xx_x__x_._x_x_x___x____x_xxxx__xx(attachment);
            }
            catch (Exception ex)
            {
                // The exception is logged with code 4746 before the method decides whether to
                // rethrow it.
                _xx_____x__x_x____x_x_.__x___x_xxxxx_xxx___xx__(
                    ____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(
                        __x_xx_x__x_____x__xx_("}=i", "\u0085sÉC~¶k]½\u0006\u001AÄ>¼"),
                        new object[] { ex }),
                    4746);

                // With a debugger attached, the exception is rethrown with its original stack.
                // Otherwise the caller receives an error result holding ex.ToString().
                if (Debugger.IsAttached) throw;

                return ___xxx_xxxxx_xxxxx_x_xx<_x__x_x___xx_xx_x__x_>.__x_xxx_______xxx___x(new[] { ex.ToString() });
            }
        }
    }
}
