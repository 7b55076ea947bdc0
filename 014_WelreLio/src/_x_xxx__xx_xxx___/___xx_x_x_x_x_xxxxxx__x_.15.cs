/*
 * Three public methods on a session's brain, and each returns an early failure result when a flag
 * on the brain is false. The first loads the thoughts with the given ids and reports progress to
 * the session. It locks every thought, then unbinds each one's cloud information, rebinds its
 * attachments other than events, passes on its calendar events and rewrites its rows in a fixed
 * order. The other two search for an attachment, stream the first match into a file stream the
 * caller gives them and then make one more session call. They differ in the last search argument,
 * and the first of them makes one extra call before searching.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.IO.Compression;
using System.Linq;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__x_xxxx__xx_xx_x___x__;
using WelreLio.Infra._e________xxx_x___.__xxxxx__x__xxx_x_x_x_;
using WelreLio.Infra.ShareTypes.Control;
using WelreLio.Infra.ShareTypes.Control.__x_xxxx__xxx____x___x_;
using WelreLio.Infra.ShareTypes.Control.__x_xxxx__xxx____x___x_._x_x_x_x___xx_xxx___x___;
using WelreLio._x_xxx__xx_xxx___.CoreStorage;
using WelreLio._x_xxx__xx_xxx___._xxxx_x_xx___xxxxx_xxx;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_______x_xx_xx_xx;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x__x__xx_xx__x_xxx_;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x_x_x__x_xxxx_xx__xx;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxxx_x_x______xx_xx_x;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxxx_x_xx___xxxxx_xxx;
namespace WelreLio._x_xxx__xx_xxx___ {
    public partial class ___xx_x_x_x_x_xxxxxx__x_ {
        /// <summary>
        /// Overrides the current thought binding with an existing external binding
        /// </summary>
        public Control_ThoughtBindExternalResult _x__xxxx_x_xxx___x_x_x__(___x_____x_xxxx__xxxxxxx session, List<Guid> thoughtIds) {
            // Validate all is ok
            __x_x___x_xx__xxx__x_ brain = session.__x_xx_x__xxxxxx_xxx_xx;
            // The flag is checked before the ids are used, so a false flag returns without loading
            // or locking anything.
            if (!brain.__xx____x_xx_xxx__xxx___) {
                return ServiceResultBase<Control_ThoughtBindExternalResult>._xxx_x_xx_xx_x_xx_x___x();
            }
            // Copying into a HashSet drops duplicate ids, so a list such as {a, a, b} asks for two
            // thoughts.
            HashSet<Guid> ids = new HashSet<Guid>(thoughtIds);
            ServiceResults.__x__xxx__xx_x___xx___xx loadResult = _xxxxx__x___xx_x_xxx_xxx(brain, ids, true);
            // A failed load returns the load's own errors before any progress message, lock or
            // database change.
            if (!loadResult.Succeeded()) {
                return ServiceResultBase<Control_ThoughtBindExternalResult>.CreateError(loadResult.Errors);
            }

            List<Thought> thoughts = loadResult.Thoughts;
            // With exactly one thought, that thought's name is the message's single argument. Zero
            // or several thoughts send no arguments, and with zero thoughts both loops are skipped
            // and success is returned.
            if (thoughts.Count == 1) {
                session._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("", "+\u0017@0ÚC\u0012"), new string[] { thoughts[0].Name });
            } else {
                session._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("°\u0082\u0097\u0095,Mu{{QI`_--,\"4\u000B\u0005", "g´\u00945ÔÁ°"), Array.Empty<string>());
            }

            // Lock down all the changed nodes
            foreach (Thought lockedThought in thoughts) {
                // Every loaded thought is locked in this first pass, before the second loop
                // changes any of them.
                session.____xxxx__x__x____x_x_x.__xx_xxxxx_x___xxx___x__(lockedThought.Id);
            }
            foreach (Thought thought in thoughts) {
                List<TypeThoughtCloudInformation> cloudInformation = session._xxx__xx_x_x_x___x.__xxxx_xx_x_xx_xx_x__x_x(thought.Id);
                // All of the thought's cloud information ids go in one call. The first
                // unsuccessful unbind result is returned unchanged, which stops work on this
                // thought and on any thoughts after it.
                Control_ThoughtBindExternalResult unbindResult = _xxx_xxx__x____xxx___xx(session, cloudInformation.Select(info => info.Id).ToList());
                if (!unbindResult.Succeeded()) {
                    return unbindResult;
                }
                foreach (TypeThoughtAttachment attachment in session._xxx__xx_x_x_x___x.__x_x_xx_x_xxxxxxx_x_x_(thought.Id)) {
                    // Event and CalendarEvent attachments are left out of the bind here; the
                    // calendar events are handled further down through the list fetched for the
                    // thought.
                    if (attachment.Type != EntityType.Event &&
                        attachment.Type != EntityType.CalendarEvent) {
                        Control_ThoughtBindResult bindResult = __x____x__x_x___xxx_xx(session, attachment.Id, true);
                        if (!bindResult.Succeeded()) {
                            // Bind errors are copied into the external result type so the method
                            // keeps one return type.
                            return ServiceResultBase<Control_ThoughtBindExternalResult>.CreateError(bindResult.Errors);
                        }
                    }
                }
                // Get a copy of every calendar event
                List<TypeThoughtCloudInformation> calendarEvents = ___xx___x__x___x_x___(session.__x_xx_x__xxxxxx_xxx_xx, thought.Id, false).CalendarEvents;
                // The calendar events of this thought go in with a null third argument.
                _xx__xx__xxxxxx__x______(session, calendarEvents, null);
                _x__x___x____x____xx_x_x.___xxxx______xx_x___xxx_(session.__x_xx_x__xxxxxx_xxx_xx, thought.Id);
                // Only the steps inside this block are caught. An exception is logged with its
                // message and the code 4833, and a generic error result is returned. Exceptions
                // from the unbind, bind or calendar steps above are not caught here.
                try {
                    session._xxx__xx_x_x_x___x.____xxxxxx_x_xxx____xxx(thought);
                    ___xxxxx_xxx___x__xxx(session, thought, XxxThingThoughtChangeTypes.Deleted, thought.Name);
                    // The owner relationship is built from the thought before the row actions
                    // below use it.
                    ThoughtOwnerRelationship ownerRelationship = ThoughtOwnerRelationship._x_x____xx_x_x___x_xx_(thought);
                    session._xxx__xx_x_x_x___x._xx_xxxxx____xx__x__x__(ownerRelationship);
                    session.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.___x__x___xxx___xx_xxx__(__x_x_x____x_x____xx_xx.___xxx__x__x____xxxxxx_x._x_x_x_xx__xx__x__xx_x__(thought.Id).__x_xx__xx_x_xx__x__xxx_());
                    // Has to be done in a specific order to avoid depencency errors.
                    session.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx(ownerRelationship, DatabaseEntryRowAction.Delete);
                    // The thought insert follows the relationship delete on the same call. The
                    // second call then inserts the relationship and deletes the thought last,
                    // mirroring the first pair.
                    session.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx(thought, DatabaseEntryRowAction.Insert);
                    session.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____(ownerRelationship, DatabaseEntryRowAction.Insert);
                    session.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____(thought, DatabaseEntryRowAction.Delete);
                } catch (Exception ex) {
                    __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(ex.Message), 4833);
                    return ServiceResultBase<Control_ThoughtBindExternalResult>.CreateError();
                }

                // Only Type and Tag thoughts make extra calls, one pair for each kind; thoughts of
                // any other kind skip both pairs.
                if (thought.Kind == ThoughtKind.Type) {
                    session.____xxxx__x__x____x_x_x.__xx__xxx_xx_x_xxx_xx();
                    session.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.__xx_xxx__xx___xx_xxx_x_();
                }
                if (thought.Kind == ThoughtKind.Tag) {
                    session.____xxxx__x__x____x_x_x.___xxx__xx_x___x__xx___();
                    session.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x._xxx______x___x__x____xx();
                }
            }

            // Success with null data is reached only after every thought has passed all the steps
            // above.
            return Control_ThoughtBindExternalResult.___xx_x___xx______xx__(null);
        }

        /// <summary>
        /// Download a attachment from the set external binding
        /// </summary>
        public Control_ThoughtBindExternalResult ____x_x_x__xx_x_xx_x_xxx(___x_____x_xxxx__xxxxxxx session, FileStream targetStream) {
            // Validate all is ok
            if (!session.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___) {
                // This is the same early return as in the binding method, reached before any
                // message or search.
                return ServiceResultBase<Control_ThoughtBindExternalResult>._xxx_x_xx_xx_x_xx_x___x();
            }

            // Find the first attachment and download it locally
            session._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("\u00077\u0004\u0008@6\u0014âäöýÈÇÁØË£¹µ¥", ""), Array.Empty<string>());
            // This call runs only in this download method, between the progress message and the
            // search.
            session.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x._____xx_x_x_x___x___x_xx();
            // .Result blocks until the search task finishes, so the method runs synchronously.
            Control_ThoughtBindSearchResult searchResult = _xx__x__x_xxxxx_xxx_xx(session.__x_xx_x__xxxxxx_xxx_xx, session.___x_x__xxxxx_x_x__xxx_, TypeThoughtAttachment._xx__x___xxxxxxx_xx__xx_.____x_x_xx____x___x_x__x
                , TypeThoughtAttachment.__x_x_x_x___xxx__x_x).Result;
            // Only the first attachment is used; an empty Attachments list throws
            // ArgumentOutOfRangeException here.
            TypeThoughtAttachment attachment = searchResult.Data.Attachments[0];
            Control_ThoughtBindExternalResult downloadResult = _xx_xx_x_x_x_xx_xx____(session, attachment, targetStream);
            // When this check on the download result is true, that result is returned and the
            // closing session call is skipped.
            if (downloadResult.__x_x__x_xxxx__xxxx_____()) {
                return downloadResult;
            }
            __x_xx_xx_x__x_x__x____(session);
            return Control_ThoughtBindExternalResult.___xx_x___xx______xx__(null);
        }
        
        /// <summary>
        /// Download a attachment from the set external binding
        /// </summary>
        public Control_ThoughtBindExternalResult _xxx___x_xxx_x_x__x_xx_x(___x_____x_xxxx__xxxxxxx session, FileStream targetStream) {
            // Validate all is ok
            if (!session.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___) {
                return ServiceResultBase<Control_ThoughtBindExternalResult>._xxx_x_xx_xx_x_xx_x___x();
            }

            // Find the first attachment and download it locally
            session._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("", "K#æ]\u001C]a"), Array.Empty<string>());
            // The search differs from the one in the method above only in its last argument.
            Control_ThoughtBindSearchResult searchResult = _xx__x__x_xxxxx_xxx_xx(session.__x_xx_x__xxxxxx_xxx_xx, session.___x_x__xxxxx_x_x__xxx_, TypeThoughtAttachment._xx__x___xxxxxxx_xx__xx_.____x_x_xx____x___x_x__x
                , TypeThoughtAttachment._xx_x_xx_xxxxx_x___x_x__).Result;
            // As above, the first attachment is taken and an empty list throws.
            TypeThoughtAttachment attachment = searchResult.Data.Attachments[0];
            Control_ThoughtBindExternalResult downloadResult = _xx_xx_x_x_x_xx_xx____(session, attachment, targetStream);
            if (downloadResult.__x_x__x_xxxx__xxxx_____()) {
                return downloadResult;
            }
            // This session call runs only after the download check is false, and then success with
            // null data is returned.
            __x_xx_xx_x__x_x__x____(session);
            return Control_ThoughtBindExternalResult.___xx_x___xx______xx__(null);
        }
    }
}
