/*
 * Adds an attachment to a source. The public entry point validates the name and location,
 * normalises them and maps the kind to an attachment type. Unless told to skip, it then looks for
 * attachments already stored under that exact location. A match for the same source ends the call
 * early unless force is set, and any other match is returned after handing the request off, so
 * nothing new is created. Otherwise, as with the entry point that takes a request id, a private
 * builder may create a new source, fills an attachment (file size and timestamp for the file
 * kind), and a private save step stores it, records a Created event and queues the third type.
 */
using System.Diagnostics;
using System.IO;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace WelreLio._x_xxx__xx_xxx___
{
    public partial class ___xx_x_x_x_x_xxxxxx__x_
    {
        /// <summary>
        /// Checks run in a fixed order: location length first, then the context flag, then empty
        /// name or location. An over-long location is therefore rejected even when the flag is off,
        /// and a null location passes the length check only to fail the emptiness check. With
        /// skipLookup set, the search for existing attachments is bypassed and the call always goes
        /// to creation.
        /// </summary>
        public WelreLio._x_xxx__xx_xxx___.ServiceResults._xx____x_x__x_xxxx____xx _x_x_xx_x_x_xx_xxx_x___(___x_____x_xxxx__xxxxxxx context, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ sourceType, System.Guid sourceId, string name, string location, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_x_xxxx_x_xx_xx_xx_ kind, bool force, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x__xxxxxxx__x__xx_x__ mode, bool skipLookup = false)
        {
            // The limit is 1024 characters; a 1025-character location returns an error whose
            // message ends with the whole location string.
            if (location != null && location.Length > 1024)
            {
                return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults._xx____x_x__x_xxxx____xx>.CreateError(new string[]{___x_xx_x___x_x___xx_xx_("dJSf=5/\nI\u0015\u000F\u001Dàé÷ÿÅ\u0088Â×Åä§··\u0087\u0093\u0086ÏÜ", "Ï\räoH\u0016\u00A0") + location});
            }
            // When this flag on the context is false, the call returns a preset result from the
            // result base class without logging, looking up or creating anything.
            if (!context.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
            {
                return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults._xx____x_x__x_xxxx____xx>._xxx_x_xx_xx_x_xx_x___x();
            };
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(location))
            {
                return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults._xx____x_x__x_xxxx____xx>.CreateError(new string[]{___x_xx_x___x_x___xx_xx_("ÿÐ³´§»»Ã\u009A\u0090\u008Ch'ag<WCETZ", "")});
            };
            if (kind == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_x_xxxx_x_xx_xx_xx_.___xxxx____x_x_xxxx____)
            {
                // For the third kind only, a location that lacks the marker string gets a fixed
                // prefix; locations already containing it are left as they are.
                if (location.IndexOf(___x_xx_x___x_x___xx_xx_("f", "")) < 0)
                {
                    location = ___x_xx_x___x_x___xx_xx_(" ;\"-^D]", "nZÄº÷\u0010}d") + location;
                }
            };
            // The log entry uses the name as given, before the helper below rewrites it.
            __xx_x_xxx_xxx___xx_x__x.__xxx___x_x_x_xxxxx__xxx(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("-\u0007\u000Eàëç¶ÍÅßÚ\u0099»÷³õñÃ\u0091À\u0085 Sa5HKED_W2wt P\u0014", ""), new object[]{name, location, sourceId}), 4606);
            name = __x_xxxxx__xxx__x_____._x_xx_xx_x__x_xx____x(name);
            // The request carries the rewritten name with the other inputs unchanged, and the same
            // object serves both the lookup branch and creation.
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x_x_xxx__xxx_x__xxx_x__ request = new WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x_x_xxx__xxx_x__xxx_x__(name, location, sourceType, sourceId, kind, mode, force);
            // Kinds other than the three tested below keep this default type for the lookup; the
            // builder later throws for them if it reaches creation.
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_ attachmentType = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.__x_x____x__xxxxxxxx_xxx;
            if (kind == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_x_xxxx_x_xx_xx_xx_.___xx______x____xx__x_xx)
            {
                attachmentType = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_._xxx_____xx_xx____x_x;
            }
            else if (kind == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_x_xxxx_x_xx_xx_xx_._x_xxx__x_xx_xx__x__xx_x)
            {
                attachmentType = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.____x_xxxx_xx_x_x__x_xxx;
            }
            else if (kind == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_x_xxxx_x_xx_xx_xx_.___xxxx____x_x_xxxx____)
            {
                attachmentType = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.___xxxx__x_x___x_x_x___x;
            }
            List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__> attachments = new List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__>();
            WelreLio._x_xxx__xx_xxx___.ServiceResults._xx_xx_______xx___xx_x__ result;
            if (!skipLookup)
            {
                // The connection is built from the context's sub-object and disposed as soon as
                // the lookup returns, before any filtering or creation.
                using (WelreLio._x_xxx__xx_xxx___.CoreStorage.______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(context.__x_xx_x__xxxxxx_xxx_xx))
                {
                    attachments = connection._x_x___xx__x__x_xx____x_(attachmentType, location);
                };
                // Keeps only entries whose Location equals the requested one under ordinal,
                // case-sensitive string equality, e.g. a stored "A.txt" is dropped when "a.txt" is
                // requested; Except also collapses entries equal under the element type's equality
                // into one.
                attachments = attachments.Except(attachments.Where(a => a.Location != location)).ToList();
                // Force only skips this early return: a match for the same sourceId is still
                // picked up as existing just below, so with the lookup enabled a found match is
                // returned rather than duplicated.
                if (!force && attachments.FirstOrDefault(a => a.SourceId == sourceId) != null)
                {
                    return WelreLio._x_xxx__xx_xxx___.ServiceResults._xx____x_x__x_xxxx____xx._xxxxxxx_xx____xxxxxx_x_();
                };
                {
                    // The first remaining match wins even when it belongs to another source, and
                    // its SourceType and SourceId, not the caller's, go into the returned result.
                    WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ existing = attachments.FirstOrDefault();
                    if (existing != null)
                    {
                        // The request is passed to the same object from which the id-based entry
                        // point obtains requests by id.
                        __xxxx___xxx_xxxx_xx____._x_xxx_xx__x_x_xxx_____(request);
                        return WelreLio._x_xxx__xx_xxx___.ServiceResults._xx____x_x__x_xxxx____xx._x__xxxxxxxxxx_xxxx_x___(existing.SourceType, existing.SourceId, request.__x_x_xxx___xx_x__x__x);
                    };
                }
            }
            // Reached with no match or with skipLookup; exceptions from the builder, such as an
            // unknown kind, are not caught here and reach the caller.
            result = _xx_xx__x________xx_x___(context, request);
            if (result.Succeeded())
            {
                // First throws if the created result holds no attachment; on failure the builder's
                // error strings are passed through unchanged.
                return WelreLio._x_xxx__xx_xxx___.ServiceResults._xx____x_x__x_xxxx____xx.__xx_xx__x____xxxx_xx_x_(result.Data.Attachments.First());
            }
            else
            {
                return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults._xx____x_x__x_xxxx____xx>.CreateError(result.Errors);
            };
        }

        /// <summary>
        /// Performs the same flag check, then runs creation from a request obtained by id, skipping
        /// validation, name rewriting and the existing-attachment lookup.
        /// </summary>
        public WelreLio._x_xxx__xx_xxx___.ServiceResults._xx_xx_______xx___xx_x__ ___xx____xx_x___x__xx_x(___x_____x_xxxx__xxxxxxx context, System.Guid requestId)
        {
            if (!context.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
            {
                return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults._xx_xx_______xx___xx_x__>._xxx_x_xx_xx_x_xx_x___x();
            }
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x_x_xxx__xxx_x__xxx_x__ request = __xxxx___xxx_xxxx_xx____.__x__xx_x_x_____xx_xx_(requestId);
            return _xx_xx__x________xx_x___(context, request);
        }

        /// <summary>
        /// Resolves the source id, either by creating a new source or by taking the one in the
        /// request, builds the attachment for the kind and hands it to the save step with the
        /// request's mode.
        /// </summary>
        private WelreLio._x_xxx__xx_xxx___.ServiceResults._xx_xx_______xx___xx_x__ _xx_xx__x________xx_x___(___x_____x_xxxx__xxxxxxx context, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x_x_xxx__xxx_x__xxx_x__ request)
        {
            Guid sourceId;
            // Passed as the attachment's last constructor value; it stays 0 when a new source is
            // created.
            double s = 0;
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ t;
            // When this request flag is set, a new source is created under a label derived from
            // the kind, and its id is used instead of the request's source id.
            if (request.___x___x__xx_x__xx_x_x)
            {
                string label;
                string store;
                if (request._xx_xx___x_x___xx_xx__ == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_x_xxxx_x_xx_xx_xx_.___xx______x____xx__x_xx)
                {
                    // For the first kind the label is the file name without directory or
                    // extension, e.g. "C:\docs\report.pdf" gives "report".
                    label = System.IO.Path.GetFileNameWithoutExtension(request.__xxx__xxxx____xxxx____x);
                    store = null;
                }
                else if (request._xx_xx___x_x___xx_xx__ == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_x_xxxx_x_xx_xx_xx_._x_xxx__x_xx_xx__x__xx_x)
                {
                    label = request.__xxx__xxxx____xxxx____x;
                    store = null;
                }
                else if (request._xx_xx___x_x___xx_xx__ == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_x_xxxx_x_xx_xx_xx_.___xxxx____x_x_xxxx____)
                {
                    // For the third kind both the label and a separate store value come from
                    // static helpers applied to the same request string.
                    label = WelreLio._x_x_xxx__xx__x_xxx_x___._xxxx_xxx_x_x_x_xx___xx_._x_____x_x_xx___xx_x___(request.__xxx__xxxx____xxxx____x);
                    store = WelreLio._x_x_xxx__xx__x_xxx_x___._xxxx_xxx_x_x_x_xx___xx_._xxxxx_____xx_x_xxx_xxxx(request.__xxx__xxxx____xxxx____x);
                }
                else
                {
                    throw new System.Exception(___x_xx_x___x_x___xx_xx_("ç×¥¿¾°¿\u0097\u008F\u0095ØBf}|\u007Fb^EY\\. 15\u0016=\t\u0007\u001B¿¬", "IÞdJj¨\u000C") + $"{request._xx_xx___x_x___xx_xx__}");
                };
                // First throws InvalidOperationException if the creation call returns no items.
                var thought = _xx__x_x_x_x___x_x__xx__(context, label, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.___xxxxx__xxx_xx__x____x, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Normal, request.___xxxx___x__xxxx_x, null, false, false).Thoughts.First();
                sourceId = thought.Id;
                // A non-whitespace store value replaces the label on the returned object after
                // creation; a null or blank one leaves the creation label in place.
                if (!string.IsNullOrWhiteSpace(store))
                {
                    thought.Label = store;
                }
            }
            else
            {
                sourceId = request.___xxxx___x__xxxx_x;
                // For an existing source the value is one less than the Item returned by the
                // lookup, e.g. 5 gives 4.
                s = _x_xxx__xxxx_xx_xx______(context.__x_xx_x__xxxxxx_xxx_xx, sourceId, request.___xx____x_x_xxx_xxxxxxx).Item - 1;
            }
            // The attachment type set in each branch matches the kind-to-type mapping of the
            // public entry point.
            if (request._xx_xx___x_x___xx_xx__ == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_x_xxxx_x_xx_xx_xx_.___xx______x____xx__x_xx)
            {
                // Only the first kind reads file metadata, Length in bytes and LastWriteTimeUtc;
                // FileInfo.Length throws FileNotFoundException for a missing file, before the save
                // step's try, so it reaches the caller.
                System.IO.FileInfo fi = new System.IO.FileInfo(request._x__xxx__x_____x__xx_xxx);

                t = new WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__(context.___x_x__xxxxx_x_x__xxx_, sourceId, request.___xx____x_x_xxx_xxxxxxx, request.__xxx__xxxx____xxxx____x, request._x__xxx__x_____x__xx_xxx, fi.Length, fi.LastWriteTimeUtc, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_._xxx_____xx_xx____x_x, s);
            }
            else if (request._xx_xx___x_x___xx_xx__ == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_x_xxxx_x_xx_xx_xx_._x_xxx__x_xx_xx__x__xx_x)
            {
                // The other recognised kinds store a size of 0 and no timestamp.
                t = new WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__(context.___x_x__xxxxx_x_x__xxx_, sourceId, request.___xx____x_x_xxx_xxxxxxx, request.__xxx__xxxx____xxxx____x, request._x__xxx__x_____x__xx_xxx, 0, default(Nullable<DateTime>), WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.____x_xxxx_xx_x_x__x_xxx, s);
            }
            else if (request._xx_xx___x_x___xx_xx__ == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_x_xxxx_x_xx_xx_xx_.___xxxx____x_x_xxxx____)
            {
                t = new WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__(context.___x_x__xxxxx_x_x__xxx_, sourceId, request.___xx____x_x_xxx_xxxxxxx, request.__xxx__xxxx____xxxx____x, request._x__xxx__x_____x__xx_xxx, 0, default(Nullable<DateTime>), WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.___xxxx__x_x___x_x_x___x, s);
            }
            else
            {
                // Reached when the source-creation flag was off and the kind is unrecognised.
                throw new System.Exception(___x_xx_x___x_x___xx_xx_("ç×¥¿¾°¿\u0097\u008F\u0095ØBf}|\u007Fb^EY\\. 15\u0016=\t\u0007\u001B¿¬", "") + $"{request._xx_xx___x_x___xx_xx__}");
            }
            return ___xx__x_x__xx_x_x__xx_(context, t, request._xx_x_x___xxx_xxx_x__xx_);
        }

        /// <summary>
        /// Every persistence step runs inside one try; mode defaults to the value shown and is used
        /// only for the queued third type.
        /// </summary>
        private WelreLio._x_xxx__xx_xxx___.ServiceResults._xx_xx_______xx___xx_x__ ___xx__x_x__xx_x_x__xx_(___x_____x_xxxx__xxxxxxx context, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ attachment, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x__xxxxxxx__x__xx_x__ mode = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x__xxxxxxx__x__xx_x__._x_xxxxx_xxxx___xxxx_x)
        {
            try
            {
                context._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("\u001A89\u000BE3\u001DäÆúáýÀÂÜÝÑ²", "a«CþÆTm'\u009C"), Array.Empty<string>());
                context.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.___x__x___xxx___xx_xxx__(WelreLio._x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx.___xxx__x__x____xxxxxx_x._x_xxx__x__xxxxx_xxxx(attachment.SourceId));
                context.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x._xxxxxx__xxx_xxxx__xx_xx();
                // After adding, a Created event records no old value and the Location as the new
                // one, then Delete and Insert notifications follow in that order.
                context._xxx__xx_x_x_x___x._xx_xxxxx____xx__x__x__<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__>(attachment);
                ___xxxxx_xxx___x__xxx(context, attachment, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.Created, null, attachment.Location);
                context.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__>(attachment, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Delete);
                context.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__>(attachment, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Insert);
                // Only two source types get extra source-level calls; the call after the branches
                // runs with false for every source type.
                if (attachment.SourceType == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_._xx_xxxx_xx_xxxxxxxxx__x)
                {
                    _xxx__xxxx_xxxx__xxx(context, attachment.SourceId, true);
                    context.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(new Guid[]{attachment.SourceId});
                }
                else if (attachment.SourceType == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.__x_xxxx_xx___x_x_xx____)
                {
                    context.____xxxx__x__x____x_x_x._xx_xxx___xx_x____x(new Guid[]{attachment.SourceId});
                }
                context.____xxxx__x__x____x_x_x._xx___x___x___xx_xx__x__(attachment.SourceId, false);
                // Queueing is the last step, so an exception in any earlier step means nothing is
                // queued; the item carries the location, the attachment's Id and the mode, and is
                // submitted with true.
                if (attachment.Type == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.___xxxx__x_x___x_x_x___x)
                {
                    WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx____x__xx_x_x__xxx queueItem = new WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx____x__xx_x_x__xxx(context.__x_xx_x__xxxxxx_xxx_xx, attachment.Location, attachment.Id, mode);
                    __x_x__x__xx_xxx_xxx____.__xxx_xxx____x_x_x_xxx_x(queueItem, true);
                }
                return WelreLio._x_xxx__xx_xxx___.ServiceResults._xx_xx_______xx___xx_x__.____x_x__x_x_xx_x__x__xx(attachment);
            }
            catch (Exception ex)
            {
                __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("1a%", "Þ\u0008á\u0081'e?é\t§÷\u001Dm"), new object[]{ex}), 4758);
                // With a debugger attached the exception is rethrown with its original stack;
                // otherwise the caller gets an error result holding ex.ToString(), stack trace
                // included, and steps completed before the failure are not undone here.
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults._xx_xx_______xx___xx_x__>.CreateError(new string[]{ex.ToString()});
            }
        }
    }
}
