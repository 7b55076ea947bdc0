/*
 * Reads and edits links between thoughts on behalf of a caller. One method collects the ThoughtIdB
 * values of links looked up from the context, oldest modification first, and keeps only those the
 * reachability helper reports. The edit methods share one sequence: check the session's permission
 * flag, load the link by id, make a session call with a string, register the affected ids, bracket
 * the change with before and after Update notifications, save, and record the old and new values
 * as text. Failures are logged with a numeric code and returned as error results, but rethrown
 * when a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio._x__x____xx___x__x_xx_x_;
using WelreLio.garvabex;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using WelreLio.garvabex.__x___xx____xx__x_xxx_xx;
using static WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx;

namespace WelreLio.garvabex
{
  public partial class _xxx_x__xx__xxx_xx____x
  {
    /// <summary>
    /// Returns the distinct ThoughtIdB values of the links found for the context's id, ordered by
    /// the earliest modification time among each id's links, and limited to thoughts that the
    /// reachability helper returns.
    /// </summary>
    public __x_xxx__x_x__xxx___xxxx.__x__x_x__xxxxxxx_xx_xx<List<Guid>> ____x_x___x_xx__x__x_x_(__xx_xx___xx__x_xxx____x context)
    {
      // When the context flag is false, the failure result is returned before any database context
      // is opened.
      if (!context._x_xx_xx__x___xxx_xx)
        return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx.__x__x_x__xxxxxxx_xx_xx<List<Guid>>>._x____x_x_x___x____xx__();
      // The using block disposes the database context on both return paths inside it.
      using (BrainDatabaseContext e = __x___x_x__x_x__x____x__.__x____xxx____xx__x___xx(context))
      {
        // Distinct keeps the first occurrence, and the sort has already run. Each id therefore
        // sits where its oldest link sits. For example, links B=x at 10:00, B=y at 11:00 and B=x
        // at 12:00 give [x, y].
        List<Guid> s = e.___x_xxx_x_xx_x___xx_x_x(__x_____xxxx__xxxx_xxxx_._xx_____x_xxx_x__x___x_(context.__x_xxxxx_____x_xxxx_xxx)).OrderBy<___xx_____x_xxxx__xxxx__, DateTime>(link => link.ModificationDateTime).Select<___xx_____x_xxxx__xxxx__, Guid>(link => link.ThoughtIdB).Distinct<Guid>().ToList<Guid>();
        // The ids are passed as a set. The list s keeps the order for the final result.
        __x_xxx__x_x__xxx___xxxx._x_x_xx___xx___xxxxx_x_ reachableThoughts = __xxxxxx__x_xxx__xxx_x(context, s.ToHashSet<Guid>(), true);
        // If reachability cannot be resolved, code 6568 is logged and an error result with one
        // message is returned. No partial id list is returned.
        if (!reachableThoughts._xx_x_xxxx__x_x_xxx_x__())
        {
          _xxxxx_xx___xxxx__xx.__xxx__xx_x____xx__x_xx(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xxx____xxx__x_x_x_x_x_x("ëÕÒ®¬´÷ª\u008AÌ\u009F\u0095cm0cvJYTR5;o\"2D\u001D\u0013\u0015éãïáù\u0083ÚØÖÌ", ""), Array.Empty<object>()), 6568);
          return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx.__x__x_x__xxxxxxx_xx_xx<List<Guid>>>._xx__x_____x__xxx_____x_(new string[1]
          {
            _xxx____xxx__x_x_x_x_x_x("", "\u00A0Ó\u0099â«2¥9¡\u0083\u00108²êÝä")
          });
        }
        // Intersect keeps the order of s and yields each id once. For example, s = [x, y, z] and
        // reachable {z, x} give [x, z].
        s = s.Intersect<Guid>(reachableThoughts.Thoughts.Select<_xxxx__xxx__xxxxxxx_x, Guid>(thought => thought.Id)).ToList<Guid>();
        return __x_xxx__x_x__xxx___xxxx.__x__x_x__xxxxxxx_xx_xx<List<Guid>>._x__xx_x___x___xx__xx_x(s);
      }
    }

    /// <summary>
    /// Renames the link identified by linkId and returns it wrapped in a success result. Without
    /// the session permission flag, nothing is loaded or changed.
    /// </summary>
    public __x_xxx__x_x__xxx___xxxx._x_x_____x_x_____xxxxxx _xxx_x_x_xx_x_x__xx_xx_(_xx__x_x__x___x_xx_x__xx session, Guid linkId, string newName)
    {
      if (!session.____xx___x_xxxx_xx_xx_x_.__x_xx_xx_________x____x)
        return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx._x_x_____x_x_____xxxxxx>._x____x_x_x___x____xx__();
      try
      {
        WelreLio.garvabex._x____x___x__x__xx_xx__.___xx_____x_xxxx__xxxx__ thought = session.____xx_x_xx__xxx___xx_x.__x_x_xx_____xx_x____x<___xx_____x_xxxx__xxxx__>(linkId);
        // The name is normalized first. Both the stored name and the recorded new value use the
        // normalized form, not the raw input.
        newName = _______xxx__x_x_x__x____._xxxxxxx_x__x___xxxx(newName);
        session.___x__xx_xxx__x__xx__xxx(_xxx____xxx__x_x_x_x_x_x("\u001B;8\u000CD\"\u001D\u000BÊäúðìÈÝÒ", "µQ*\u001DfcByA"));
        session.__xx_xx_______._x__xx_xx____x__x_x_xx__.__x___x__xx__xx___xx__xx(new _xx_xx___x_xxxx_xxxx___x._xxx_xx___xx_______x__x_(thought.Id));
        session._xx______xx_xx__xx_x_x._x__xx__x___x__x_xxxx__(linkId);
        // Every edit method makes this before-Update call before the field changes and the
        // matching after-Update call once the save and the change record are done.
        session.__xx_xx_______.___x___xxx___x__x______<___xx_____x_xxxx__xxxx__>(thought, ___xxxx_x_____xx_x_x__.Update);
        // The old value is read after the before-Update notification and before the assignment, so
        // the change record holds the prior name.
        string name = thought.Name;
        thought.Name = newName;
        session.____xx_x_xx__xxx___xx_x._x____xxxxxx____xxxxx___<___xx_____x_xxxx__xxxx__>(thought, true, false);
        // The change record takes thought.Name after the assignment, so its new value is the
        // normalized string.
        __x____x_x__xxx_xx_xx__x(session, thought, _x_x_x_x_x__x___x_xxx__x._xx_xx____x_x___x___x_xx.ChangedName, name, thought.Name);
        session.__xx_xx_______._xxxxx__xx__xxx_xxxxx___<___xx_____x_xxxx__xxxx__>(thought, ___xxxx_x_____xx_x_x__.Update);
        return __x_xxx__x_x__xxx___xxxx._x_x_____x_x_____xxxxxx.___x_x_x_xxxxx_xxxx___x_(thought);
      }
      catch (Exception ex)
      {
        // Any exception from loading, saving or the notifications lands here. It is logged with
        // code 6604.
        _xxxxx_xx___xxxx__xx.__xxx__xx_x____xx__x_xx(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xxx____xxx__x_x_x_x_x_x("\u000CNø", ""), ex), 6604);
        // With a debugger attached, the exception is rethrown unchanged instead of becoming an
        // error result.
        if (Debugger.IsAttached)
          throw;
        // Otherwise the caller gets an error result whose single message is the exception's
        // message.
        return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx._x_x_____x_x_____xxxxxx>._xx__x_____x__xxx_____x_(new string[1]{ ex.Message });
      }
    }

    /// <summary>
    /// Sets or clears the link's color and returns the link. The color parameter is nullable and is
    /// assigned as passed, so null is stored without a check.
    /// </summary>
    public __x_xxx__x_x__xxx___xxxx._x_x_____x_x_____xxxxxx _x____xxxx__xx_x_xx_x_xx(_xx__x_x__x___x_xx_x__xx session, Guid linkId, WelreLio._x__x__xxx__xxxx_____xxx._xxxxx__xx__xx_xx_xx____? color)
    {
      if (!session.____xx___x_xxxx_xx_xx_x_.__x_xx_xx_________x____x)
        return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx._x_x_____x_x_____xxxxxx>._x____x_x_x___x____xx__();
      try
      {
        WelreLio.garvabex._x____x___x__x__xx_xx__.___xx_____x_xxxx__xxxx__ thought = session.____xx_x_xx__xxx___xx_x.__x_x_xx_____xx_x____x<___xx_____x_xxxx__xxxx__>(linkId);
        session.___x__xx_xxx__x__xx__xxx(_xxx____xxx__x_x_x_x_x_x("", ""));
        session.__xx_xx_______._x__xx_xx____x__x_x_xx__.__x___x__xx__xx___xx__xx(new _xx_xx___x_xxxx_xxxx___x._xxx_xx___xx_______x__x_(thought.Id));
        session._xx______xx_xx__xx_x_x._x__xx__x___x__x_xxxx__(linkId);
        session.__xx_xx_______.___x___xxx___x__x______<___xx_____x_xxxx__xxxx__>(thought, ___xxxx_x_____xx_x_x__.Update);
        // The same helper turns the old color and the stored new color into text, so both values
        // in the change record use one format.
        string oldColor = _x__x__x____x_xx___xx_xx(thought.__x_________xxxxx_x_x__);
        thought.__x_________xxxxx_x_x__ = color;
        session.____xx_x_xx__xxx___xx_x._x____xxxxxx____xxxxx___<___xx_____x_xxxx__xxxx__>(thought, true, false);
        // The new value is read back from the link after the assignment, not taken from the
        // parameter.
        __x____x_x__xxx_xx_xx__x(session, thought, _x_x_x_x_x__x___x_xxx__x._xx_xx____x_x___x___x_xx.ChangedColor, oldColor, _x__x__x____x_xx___xx_xx(thought.__x_________xxxxx_x_x__));
        session.__xx_xx_______._xxxxx__xx__xxx_xxxxx___<___xx_____x_xxxx__xxxx__>(thought, ___xxxx_x_____xx_x_x__.Update);
        return __x_xxx__x_x__xxx___xxxx._x_x_____x_x_____xxxxxx.___x_x_x_xxxxx_xxxx___x_(thought);
      }
      catch (Exception ex)
      {
        // Logged with code 6639. The debugger rethrow and the error result then follow the same
        // pattern as the other edits.
        _xxxxx_xx___xxxx__xx.__xxx__xx_x____xx__x_xx(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xxx____xxx__x_x_x_x_x_x("°â¤", "§ËS\u0005\u00188"), ex), 6639);
        if (Debugger.IsAttached)
          throw;
        return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx._x_x_____x_x_____xxxxxx>._xx__x_____x__xxx_____x_(new string[1]{ ex.Message });
      }
    }

    /// <summary>
    /// Sets the link's thickness and returns the link. The value is stored as given, with no range
    /// check in this method.
    /// </summary>
    public __x_xxx__x_x__xxx___xxxx._x_x_____x_x_____xxxxxx ____xx__x_xx__xx_xx___(_xx__x_x__x___x_xx_x__xx session, Guid linkId, int thickness)
    {
      if (!session.____xx___x_xxxx_xx_xx_x_.__x_xx_xx_________x____x)
        return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx._x_x_____x_x_____xxxxxx>._x____x_x_x___x____xx__();
      try
      {
        WelreLio.garvabex._x____x___x__x__xx_xx__.___xx_____x_xxxx__xxxx__ thought = session.____xx_x_xx__xxx___xx_x.__x_x_xx_____xx_x____x<___xx_____x_xxxx__xxxx__>(linkId);
        session.___x__xx_xxx__x__xx__xxx(_xxx____xxx__x_x_x_x_x_x("eYZ*b\0?\u0015$\u0006\u0018\u0016ÐãûúËÉËÆÏ", ""));
        session.__xx_xx_______._x__xx_xx____x__x_x_xx__.__x___x__xx__xx___xx__xx(new _xx_xx___x_xxxx_xxxx___x._xxx_xx___xx_______x__x_(thought.Id));
        session._xx______xx_xx__xx_x_x._x__xx__x___x__x_xxxx__(linkId);
        session.__xx_xx_______.___x___xxx___x__x______<___xx_____x_xxxx__xxxx__>(thought, ___xxxx_x_____xx_x_x__.Update);
        // The old thickness is captured as text before the assignment, to pair with the new value
        // in the change record.
        string border = thought.Thickness.ToString();
        thought.Thickness = thickness;
        session.____xx_x_xx__xxx___xx_x._x____xxxxxx____xxxxx___<___xx_____x_xxxx__xxxx__>(thought, true, false);
        __x____x_x__xxx_xx_xx__x(session, thought, _x_x_x_x_x__x___x_xxx__x._xx_xx____x_x___x___x_xx.ChangedThickness, border, thought.Thickness.ToString());
        session.__xx_xx_______._xxxxx__xx__xxx_xxxxx___<___xx_____x_xxxx__xxxx__>(thought, ___xxxx_x_____xx_x_x__.Update);
        return __x_xxx__x_x__xxx___xxxx._x_x_____x_x_____xxxxxx.___x_x_x_xxxxx_xxxx___x_(thought);
      }
      catch (Exception ex)
      {
        // Logged with code 6674 before the same rethrow-or-error handling.
        _xxxxx_xx___xxxx__xx.__xxx__xx_x____xx__x_xx(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xxx____xxx__x_x_x_x_x_x("4f ", "ÖÌÌÞà_NªÐ»\u008E"), ex), 6674);
        if (Debugger.IsAttached)
          throw;
        return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx._x_x_____x_x_____xxxxxx>._xx__x_____x__xxx_____x_(new string[1]{ ex.Message });
      }
    }

    /// <summary>
    /// Changes the link's relation. Unlike the other edits, it also registers both endpoint
    /// thoughts, ThoughtIdA and ThoughtIdB, and passes that pair to a second session call before
    /// the before-Update notification.
    /// </summary>
    private __x_xxx__x_x__xxx___xxxx._x_x_____x_x_____xxxxxx __x___xxxx__x_x_______x_(_xx__x_x__x___x_xx_x__xx session, Guid linkId, _xxx__x_x_xx_x__x____x_ relation)
    {
      if (!session.____xx___x_xxxx_xx_xx_x_.__x_xx_xx_________x____x)
        return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx._x_x_____x_x_____xxxxxx>._x____x_x_x___x____xx__();
      try
      {
        ___xx_____x_xxxx__xxxx__ thought = session.____xx_x_xx__xxx___xx_x.__x_x_xx_____xx_x____x<___xx_____x_xxxx__xxxx__>(linkId);
        session.___x__xx_xxx__x__xx__xxx(_xxx____xxx__x_x_x_x_x_x("\n\u0008\t\u001BUÑìäÛ÷ËÇáß\u00AD©»¿²\u008A", ""));
        session.__xx_xx_______._x__xx_xx____x__x_x_xx__.__x___x__xx__xx___xx__xx(new _xx_xx___x_xxxx_xxxx___x._xxx_xx___xx_______x__x_(thought.Id));
        // Both endpoints are registered through the same static factory, A first and then B.
        session.__xx_xx_______._x__xx_xx____x__x_x_xx__._x_____xx___xxx___x_xx(_xx_xx___x_xxxx_xxxx___x.__x_x___xx_x___xxxx__x.___x_xx_x___x__xx__x_xx_(thought.ThoughtIdA));
        session.__xx_xx_______._x__xx_xx____x__x_x_xx__._x_____xx___xxx___x_xx(_xx_xx___x_xxxx_xxxx___x.__x_x___xx_x___xxxx__x.___x_xx_x___x__xx__x_xx_(thought.ThoughtIdB));
        session._xx______xx_xx__xx_x_x._x__xx__x___x__x_xxxx__(linkId);
        // This call takes the endpoint ids in A, B order, as read from the loaded link.
        session._xx______xx_xx__xx_x_x.__x_x___xx__x_x_xxx_x_x_(thought.ThoughtIdA, thought.ThoughtIdB);
        session.__xx_xx_______.___x___xxx___x__x______<___xx_____x_xxxx__xxxx__>(thought, ___xxxx_x_____xx_x_x__.Update);
        // The prior relation is saved as its ToString text for the change record.
        string border = thought.Relation.ToString();
        thought.Relation = relation;
        session.____xx_x_xx__xxx___xx_x._x____xxxxxx____xxxxx___<___xx_____x_xxxx__xxxx__>(thought, true, false);
        // Old and new relation values are both recorded as ToString text, matching the thickness
        // edit.
        __x____x_x__xxx_xx_xx__x(session, thought, _x_x_x_x_x__x___x_xxx__x._xx_xx____x_x___x___x_xx.ChangedRelation, border, thought.Relation.ToString());
        session.__xx_xx_______._xxxxx__xx__xxx_xxxxx___<___xx_____x_xxxx__xxxx__>(thought, ___xxxx_x_____xx_x_x__.Update);
        return __x_xxx__x_x__xxx___xxxx._x_x_____x_x_____xxxxxx.___x_x_x_xxxxx_xxxx___x_(thought);
      }
      catch (Exception ex)
      {
        // Logged with code 6712. The debugger rethrow and the error result then follow the same
        // pattern as the other edits.
        _xxxxx_xx___xxxx__xx.__xxx__xx_x____xx__x_xx(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xxx____xxx__x_x_x_x_x_x("õ¥á", ""), ex), 6712);
        if (Debugger.IsAttached)
          throw;
        return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx._x_x_____x_x_____xxxxxx>._xx__x_____x__xxx_____x_(new string[1]{ ex.Message });
      }
    }
  }
}
