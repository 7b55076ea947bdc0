/*
 * Deletes a batch of thoughts and imports file streams into newly created attachments. Each public
 * method first checks a flag on the context's brain and returns a failure result when it is unset.
 * Deletion loads the requested thoughts and posts one message for a single thought or another for
 * several. For each thought it passes its links, its attachments except two types, and its
 * calendar events to their handlers, then stores a record built from the thought. The two import
 * methods share one shape and differ only in the attachment kind they create and one extra call in
 * the primary import.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx;
using WelreLio._x_xx__xx_____xxx___x__x._x_____x__x____xx__x__x_;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;

namespace WelreLio._x_xx__xx_____xxx___x__x;

public partial class ____xxxxx_xx_xx___x_x_x_
{
    /// <summary>
    /// Returns the first failure it meets. Thoughts handled before that failure stay processed,
    /// since nothing is rolled back. The ids go into a HashSet, so a repeated id is loaded once and
    /// the caller's order is not kept.
    /// </summary>
    public ___x_xxx___x___xx_x_x___ DeleteThoughts(__xxxxx__x_xxxx_____x___ context, List<Guid> thoughtIds)
    {
        ________x__xxx_x____x_ brain = context.__xxx_xx_xxxxxx_xx_x__x_;
        // Without the flag nothing is loaded or changed.
        if (!brain.___xxx___x___x_xxxxx_xx)
        {
            return __x_xx_x_xxx__xx_x_xx_xx<___x_xxx___x___xx_x_x___>._xxx_xx__xxxxxx_x_x___xx();
        }
        _x____xx_xxx_____xxx__x loadResult = ______x_xx_xxx_xxxx__(context.__xxx_xx_xxxxxx_xx_x__x_, new HashSet<Guid>(thoughtIds), true);
        if (!loadResult.___xxx_xxxxx___x_xxx_xxx())
        {
            return __x_xx_x_xxx__xx_x_xx_xx<___x_xxx___x___xx_x_x___>._x__x______xxxxx_xx__x__(loadResult.Errors);
        }
        List<____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x> thoughts = loadResult.Thoughts;
        // With one thought its name is passed as the message argument, and with two or more a
        // fixed message with no arguments is used. Zero loaded thoughts also take the else branch,
        // after which both loops do nothing and the method returns success.
        if (thoughts.Count == 1)
        {
            context.__x___xxxx__x__xxxxxx_(__x_____x__xx_x__xx_xx(">\u001C\u001Dï©ÊððÆÞÔì×©¸³³\u0096", "2\u0092ëºà\u001D¦p£"), new string[1] { thoughts[0].Name });
        }
        else
        {
            context.__x___xxxx__x__xxxxxx_(__x_____x__xx_x__xx_xx("", "\u008B\u0017DÍ"));
        }
        // This pass covers every thought before any per-thought work below, so it has already been
        // applied to all ids even if a later step fails.
        foreach (____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x thought in thoughts)
        {
            context._xxxxx___xx_x__x__xx___._xx__x_xxxx__x_xxx__x___(thought.Id);
        }
        foreach (____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x thought in thoughts)
        {
            List<____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx> links = context._xxx_xxx_x_xx____xx_x_x._xxxxxx_x_x_xx_x_xx_x(thought.Id);
            // A failing link step returns its own result at once, so this thought and all later
            // ones skip the remaining steps.
            ___x_xxx___x___xx_x_x___ linkResult = _x_xxxx_xxx__x__xxx__x_(context, links.Select((____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx link) => link.Id).ToList());
            if (!linkResult.___xxx_xxxxx___x_xxx_xxx())
            {
                return linkResult;
            }
            foreach (____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_ attachment in context._xxx_xxx_x_xx____xx_x_x.__xxxxx_x_x_xx___xxxx_x_(thought.Id))
            {
                // Attachments of the two listed types are skipped. Every other attachment goes
                // through the handler with true, and any errors are rewrapped into this method's
                // result type.
                if (attachment.Type != ____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.____x__x_x_xxx_____x__xx && attachment.Type != ____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_._x_xx__xx_x__xxx_____xx)
                {
                    _x___x__xx___xx__x_xxxx_ attachmentResult = ____x_xxxxx__x_x_x_x__x(context, attachment.Id, true);
                    if (!attachmentResult.___xxx_xxxxx___x_xxx_xxx())
                    {
                        return __x_xx_x_xxx__xx_x_xx_xx<___x_xxx___x___xx_x_x___>._x__x______xxxxx_xx__x__(attachmentResult.Errors);
                    }
                }
            }
            // Calendar events are fetched with false, and only the event list is kept and handed
            // on.
            List<____xx__xxxx__x__x_xx_x.______xxxxx_xxx__x___x_x> calendarEvents = __x_x____x____x__xx___x_(context.__xxx_xx_xxxxxx_xx_x__x_, thought.Id, false).CalendarEvents;
            ____xxx__x__x_x___x_xxx_(context, calendarEvents);
            _xxxxxxxxxx_xx___xx__x_.__x_x_x__x_x___xxxx_x__(context.__xxx_xx_xxxxxx_xx_x__x_, thought.Id);
            try
            {
                // These calls run in order inside one try, so an exception partway through leaves
                // the earlier calls in effect.
                context._xxx_xxx_x_xx____xx_x_x.___xxxx______x_xx__xxxxx(thought);
                _x_xx____xxxx________xx_(context, thought, ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.Deleted, thought.Name);
                // The record built from the thought is stored. The record and the thought are then
                // reported with opposite Delete and Insert values: in the first pair of calls the
                // record gets Delete and the thought Insert, and in the second pair this is
                // reversed.
                ____xx__xxxx__x__x_xx_x._xx__xxx_x____x_xxx__xxx deletedRecord = ____xx__xxxx__x__x_xx_x._xx__xxx_x____x_xxx__xxx.__x______xxxxxxxx_x_x_x_(thought);
                context._xxx_xxx_x_xx____xx_x_x._xx___xxxxx_xxx_xxx__x_x(deletedRecord);
                context._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x._x_x_xxxxxx___xxxx__xx__(____x_xx_xxx____xxxxxxx_.__xx__xxx__x_x___xxxxxxx(thought.Id)._xxx_xxx_x_x_xx_x_xx_xx());
                context._x___xx___x__xx_x___xx_x._xx___x__xx_x__xxx_xxx_x(deletedRecord, ____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Delete);
                context._x___xx___x__xx_x___xx_x._xx___x__xx_x__xxx_xxx_x(thought, ____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Insert);
                context._x___xx___x__xx_x___xx_x.___xx____xx_xx________(deletedRecord, ____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Insert);
                context._x___xx___x__xx_x___xx_x.___xx____xx_xx________(thought, ____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Delete);
            }
            catch (Exception ex)
            {
                // An exception is logged by its message only and becomes a failure with a null
                // error list.
                _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(ex.Message));
                return __x_xx_x_xxx__xx_x_xx_xx<___x_xxx___x___xx_x_x___>._x__x______xxxxx_xx__x__((List<string>)null);
            }
            // Thoughts of kind Type or Tag each trigger two extra context calls, repeated once per
            // such thought.
            if (thought.Kind == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Type)
            {
                context._xxxxx___xx_x__x__xx___.___x_x___x_xx__xxx___xxx();
                context._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x._x__xxx_x_x___xx__xx();
            }
            if (thought.Kind == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Tag)
            {
                context._xxxxx___xx_x__x__xx___.__x_xxx_x___xx_xxxx_xxxx();
                context._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x._x______xxxx__x_xx_x_x_x();
            }
        }
        return ___x_xxx___x___xx_x_x___.__x______x_xx__xx_x_xxx(null);
    }

    /// <summary>
    /// Unlike the secondary import, this method makes one extra nested call before it creates the
    /// attachment.
    /// </summary>
    public ___x_xxx___x___xx_x_x___ ImportPrimaryFile(__xxxxx__x_xxxx_____x___ context, FileStream stream)
    {
        if (!context.__xxx_xx_xxxxxx_xx_x__x_.___xxx___x___x_xxxxx_xx)
        {
            return __x_xx_x_xxx__xx_x_xx_xx<___x_xxx___x___xx_x_x___>._xxx_xx__xxxxxx_x_x___xx();
        }
        context.__x___xxxx__x__xxxxxx_(__x_____x__xx_x__xx_xx("@rGE\u001F{W'#3>5\u0008\u001C\u001B\u000Eäüöè", ""));
        context._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x._xx_xx_x_xx_xx__xxxx__xx();
        // Only the first attachment in the returned data is used, and an empty list would throw
        // here.
        ____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_ attachment = ___x_xxx_xxxx_xxxxx_xxx_(context.__xxx_xx_xxxxxx_xx_x__x_, context._xx__x_xxx____x_xx_x_x_x, ____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x._xxx_x_x_xxxxx___xxx, ____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_.__xx_xxxxxx__________x_x).Result.Data.Attachments[0];
        ___x_xxx___x___xx_x_x___ result = ____x_xxxxxxx__x__xxx__(context, attachment, stream);
        // When this check on the result holds, the result is returned unchanged and the follow-up
        // step is skipped.
        if (result.___x__xx______x_xxx___())
        {
            return result;
        }
        // This runs only when the stream step did not return early, and it is the same follow-up
        // used by the secondary import.
        ___x___xxx_x___x____x_(context);
        return ___x_xxx___x___xx_x_x___.__x______x_xx__xx_x_xxx(null);
    }

    public ___x_xxx___x___xx_x_x___ ImportSecondaryFile(__xxxxx__x_xxxx_____x___ context, FileStream stream)
    {
        if (!context.__xxx_xx_xxxxxx_xx_x__x_.___xxx___x___x_xxxxx_xx)
        {
            return __x_xx_x_xxx__xx_x_xx_xx<___x_xxx___x___xx_x_x___>._xxx_xx__xxxxxx_x_x___xx();
        }
        context.__x___xxxx__x__xxxxxx_(__x_____x__xx_x__xx_xx("", "øL¼ä\u001A]%\u001D"));
        // This is the same creation call as in the primary import except for the final kind
        // argument.
        ____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_ attachment = ___x_xxx_xxxx_xxxxx_xxx_(context.__xxx_xx_xxxxxx_xx_x__x_, context._xx__x_xxx____x_xx_x_x_x, ____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x._xxx_x_x_xxxxx___xxx, ____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_.__xxxxxx__x__x_xxxxx__x_).Result.Data.Attachments[0];
        ___x_xxx___x___xx_x_x___ result = ____x_xxxxxxx__x__xxx__(context, attachment, stream);
        if (result.___x__xx______x_xxx___())
        {
            return result;
        }
        ___x___xxx_x___x____x_(context);
        return ___x_xxx___x___xx_x_x___.__x______x_xx__xx_x_xxx(null);
    }
}
