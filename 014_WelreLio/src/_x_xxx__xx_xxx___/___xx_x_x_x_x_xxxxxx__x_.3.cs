/*
 * Handles a batch of link ids, and reads thoughts for a session; both methods return a service
 * result object and log exceptions instead of passing them on. For each link it finds, the batch
 * method first processes the link's children and detaches its calendar events. It then records the
 * link as Deleted, stores a record built from the link, and passes both to the context's paired
 * change calls. Some link meanings also clear the second thought's type or trigger extra context
 * calls. The read method opens a connection from the session, queries thoughts and filters them by
 * the session's role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_x_xxx__xx__x_xxx_x___;

namespace WelreLio._x_xxx__xx_xxx___
{
  public partial class ___xx_x_x_x_x_xxxxxx__x_
  {
    /// <summary>
    /// Processes every id in linkIds in order, and stops at the first link that is not found or the
    /// first child that fails. Links handled before that point keep all their changes. If the batch
    /// completes, the same result is returned as for an empty list.
    /// </summary>
    public WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx _xxx_xxx__x____xxx___xx(___x_____x_xxxx__xxxxxxx context, System.Collections.Generic.List<System.Guid> linkIds)
    {
      __x_x___x_xx__xxx__x_ session = context.__x_xx_x__xxxxxx_xxx_xx;
      // When this session flag is false, no work is done and the base class's factory result is
      // returned.
      if (!session.__xx____x_xx_xxx__xxx___)
      {
        return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>._xxx_x_xx_xx_x_xx_x___x();
      }
      // An empty list returns at once, so the context call below and the final call at the end are
      // skipped.
      if (System.Linq.Enumerable.Count(linkIds) == 0)
      {
        return WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx.___xx_x___xx______xx__(null);
      }
      try
      {
        // A single id and a batch pass different first arguments to the same context call. Both
        // pass an empty array as the second argument.
        if (linkIds.Count == 1)
        {
          context._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("¥\u0099\u009Ai#F~OFFRr,\"8", "´XÊ\u0019s\u0099"), System.Array.Empty<string>());
        }
        else
        {
          context._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("", ""), System.Array.Empty<string>());
        }
        foreach (System.Guid current in linkIds)
        {
          // Ids for which this store check returns true are skipped entirely. They are still
          // included in the array passed after the loop.
          if (!context._xxx__xx_x_x_x___x.__x_x___x__x_xx_x_x_xx_x<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x>(current))
          {
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x link = context._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x>(current);
            if (link == null)
            {
              // The error message ends with the missing id. Returning here also skips the call
              // after the loop for the whole batch.
              return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>.CreateError(new string[] { ___x_xx_x___x_x___xx_xx_("xI<ÿ®x", "ÈÒ^ÜçßÊ`f{o]ó\u008B\u0095¬") + current.ToString() });
            }
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxxx_x_xx___xxxxx_xxx record;
            // Each child is handled through the shared method with true before the link itself is
            // touched. The first failed result ends the batch with that result's Errors.
            foreach (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ child in context._xxx__xx_x_x_x___x.__x_x_xx_x_xxxxxxx_x_x_(link.Id))
            {
              WelreLio._x_xxx__xx_xxx___.ServiceResults._xx_xx_______xx___xx_x__ result = __x____x__x_x___xxx_xx(context, child.Id, true);
              if (!result.Succeeded())
              {
                return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>.CreateError(result.Errors);
              }
            }
            // Every calendar event returned for this link loses its SourceId and gets a fixed
            // SourceType. Each is then passed on by id with the ProcessSearch value and no date.
            foreach (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x calendarEvent in ___xx___x__x___x_x___(context.__x_xx_x__xxxxxx_xxx_xx, link.Id, false).CalendarEvents)
            {
              calendarEvent.SourceId = default(System.Nullable<System.Guid>);
              calendarEvent.SourceType = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x.__x__xxxxxx_xxx_x__x_x__.___x____x_____x__x__x_x;
              __x____xx__xx__xxxxxx_(context, calendarEvent.Id, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.ProcessSearch._xx____xx_x_xxxxx_____x, default(System.Nullable<System.DateTime>));
            }
            _x__x___x____x____xx_x_x.___xxxx______xx_x___xxx_(context.__x_xx_x__xxxxxx_xxx_xx, link.Id);
            // The link is stored first, and then the Deleted entry is written with the link's
            // name.
            context._xxx__xx_x_x_x___x.____xxxxxx_x_xxx____xxx<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x>(link);
            ___xxxxx_xxx___x__xxx(context, link, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.Deleted, link.Name, (string)null);
            // The record is built from the link and saved to the store. It then goes through the
            // paired change calls below together with the link.
            record = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxxx_x_xx___xxxxx_xxx._x_x____xx_x_x___x_xx_(link);
            context._xxx__xx_x_x_x___x._xx_xxxxx____xx__x__x__<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxxx_x_xx___xxxxx_xxx>(record);
            // The same call is made once for each end of the link, using a value derived from
            // ThoughtIdA and then from ThoughtIdB.
            context.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.___x__x___xxx___xx_xxx__(WelreLio._x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx.___xxx__x__x____xxxxxx_x._x_xxx__x__xxxxx_xxxx(link.ThoughtIdA));
            context.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.___x__x___xxx___xx_xxx__(WelreLio._x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx.___xxx__x__x____xxxxxx_x._x_xxx__x__xxxxx_xxxx(link.ThoughtIdB));
            // The two methods get opposite operations. The first takes the record as Delete and
            // the link as Insert. The second takes the record as Insert and the link as Delete.
            context.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxxx_x_xx___xxxxx_xxx>(record, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Delete);
            context.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x>(link, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Insert);
            context.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxxx_x_xx___xxxxx_xxx>(record, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Insert);
            context.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x>(link, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Delete);
            if (link.Meaning == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx__x_____x__xx__._xx_xxx__x__xx__x_x_xx_x || link.Meaning == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx__x_____x__xx__.___xxx_xxxxxx____xxx_xx)
            {
              WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ thoughtB = context._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_>(link.ThoughtIdB);
              // A missing thoughtB is only logged. The link changes above stand, and the loop goes
              // on.
              if (thoughtB == null)
              {
                __xx_x_xxx_xxx___xx_x__x.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(string.Concat(new string[]
                {
                  ___x_xx_x___x_x___xx_xx_("\u007F,?=<\u007F\u0008\u0002\0[äàþó¾ÑÄÜÏ¦\u00A0»\u0094ý", "&Î\\êkÍg8êLÚÀU0"),
                  $"{link.ThoughtIdB}",
                  ___x_xx_x___x_x___xx_xx_("\u0004M]K`+';7C", "Õ~\u0010¿_\u008D3y°Ê]"),
                  $"{link.Id}",
                  ___x_xx_x___x_x___xx_xx_("ÝrdzvD\u0008KSQ!?;7\u0007G\u0002\u001C\u0012è¤", "õvê¦£ò\u00ADu©")
                }), System.Array.Empty<object>()), 734);
              }
              else
              {
                WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ thoughtA = context._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_>(link.ThoughtIdA);
                context.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_>(thoughtB, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Update);
                thoughtB.TypeId = default(System.Nullable<System.Guid>);
                // The save runs whether or not thoughtA exists.
                context._xxx__xx_x_x_x___x.__x_x__x__xxxx_xxxxx_<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_>(thoughtB, true, false);
                // If thoughtA is missing, the change is only logged. The SetType entry and the
                // second Update call are skipped, but thoughtB already has its TypeId cleared and
                // saved.
                if (thoughtA == null)
                {
                  __xx_x_xxx_xxx___xx_x__x.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(string.Concat(new string[]
                  {
                    ___x_xx_x___x_x___xx_xx_("ïÜÏ\u00AD¬ï¸²\u0090Ë\u0094\u0090ol/buK^UQ4\u0006n", ""),
                    $"{link.ThoughtIdA}",
                    ___x_xx_x___x_x___xx_xx_("\u0018Y)?t7\u000B\u0007\u001BW", "M0\u0005µì\u0017"),
                    $"{link.Id}",
                    ___x_xx_x___x_x___xx_xx_("\u000BEQ)++u8\u0006\u0006\u0014\u000C\u0016èê´÷ËÇÛ\u0099", "")
                  }), System.Array.Empty<object>()), 744);
                }
                else
                {
                  // The SetType entry is recorded against thoughtB and carries thoughtA's name.
                  ___xxxxx_xxx___x__xxx(context, thoughtB, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.SetType, thoughtA.Name, (string)null);
                  context.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_>(thoughtB, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Update);
                }
              }
            }
            // For this meaning, two further context calls run after any type change above.
            if (link.Meaning == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx__x_____x__xx__.___xxx_xxxxxx____xxx_xx)
            {
              context.____xxxx__x__x____x_x_x.__xx__xxx_xx_x_xxx_xx();
              context.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.__xx_xxx__xx___xx_xxx_x_();
            }
            // For this meaning, two different context calls run.
            if (link.Meaning == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx__x_____x__xx__.___xx__x_x_xxxx_x_____x)
            {
              context.____xxxx__x__x____x_x_x.___xxx__xx_x___x__xx___();
              context.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x._xxx______x___x__x____xx();
            }
            // Both ends of every link that is handled are passed together, once per link.
            context.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(new System.Guid[]
            {
              link.ThoughtIdA,
              link.ThoughtIdB
            });
          }
        }
        context.____xxxx__x__x____x_x_x._x__xx_x_xx____x_x(linkIds.ToArray<System.Guid>());
        return WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx.___xx_x___xx______xx__(null);
      }
      catch (System.Exception ex)
      {
        // The full exception text is logged, and control falls through to the generic error below.
        __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(ex.ToString(), System.Array.Empty<object>()), 765);
      }
      // This error result carries no messages.
      return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>.CreateError((System.Collections.Generic.List<string>)null);
    }

    /// <summary>
    /// Queries thoughts by id set and includeAll, then applies a role filter before wrapping the
    /// list in a result.
    /// </summary>
    public WelreLio._x_xxx__xx_xxx___.ServiceResults.__x__xxx__xx_x___xx___xx _xxxxx__x___xx_x_xxx_xxx(__x_x___x_xx__xxx__x_ session, System.Collections.Generic.HashSet<System.Guid> thoughtIds, bool includeAll)
    {
      // When this session flag is false, the base factory result is returned and no connection is
      // opened.
      if (!session._x__x_x_x___x_x_xx_xx_xx)
      {
        return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__x__xxx__xx_x___xx___xx>._xxx_x_xx_xx_x_xx_x___x();
      }
      // The connection is disposed when the using block ends, and that includes the path through
      // the catch block.
      using (WelreLio._x_xxx__xx_xxx___.CoreStorage.______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(session))
      {
        try
        {
          System.Collections.Generic.List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> list = connection._xx_____xx_xxxxxxxxxx___(thoughtIds, includeAll);
          // Only the PublicReader role is filtered. Every other role gets the full list.
          bool flag = session._xxx__xx___x__xxxx_x == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x_xxx__xxx_xxx__xxxxxx_.PublicReader;
          if (flag)
          {
            // For example, thoughts with ACType 0, 1 and 2 leave two thoughts in the list, those
            // with 0 and 2.
            list.RemoveAll((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ thought) => thought.ACType == 1);
          }
          return WelreLio._x_xxx__xx_xxx___.ServiceResults.__x__xxx__xx_x___xx___xx._x____x_x_xxxx____xxx_x_(list);
        }
        catch (System.Exception ex)
        {
          // The exception is logged as an argument to a format string.
          __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("X\u001AL", "8£@\u00070"), new object[] { ex }), 787);
          if (System.Diagnostics.Debugger.IsAttached)
          {
            // With a debugger attached, the exception is rethrown unchanged. Otherwise execution
            // continues to the error result below.
            throw;
          }
        }
      }
      // Reached only after a caught exception, and returns an error with no messages.
      return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__x__xxx__xx_x___xx___xx>.CreateError((System.Collections.Generic.List<string>)null);
    }
  }
}
