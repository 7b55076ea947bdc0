/*
 * Reads open a connection from the caller's context, run one query and wrap the result, while the
 * two writes go through a session and keep a change tracker, per-source state and a change log in
 * step. Each read first checks a boolean on the context and returns a fixed error result without
 * opening a connection when it is false. The save and delete methods check a different context
 * flag, read the current stored record, write through the session's store, and register the record
 * with the tracker twice in a set order. They then run follow-up calls chosen by SourceType and
 * finish by logging old and new values as text. Any exception in a write is logged by message and
 * turned into an error result with a null list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WelreLio._x_xxx__xx_xxx___.CoreStorage;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x;

#nullable disable 
namespace WelreLio._x_xxx__xx_xxx___
{
  public partial class ___xx_x_x_x_x_xxxxxx__x_
  {
    /// <summary>
    /// Returns every item from the connection's listing call, sorted by Name with the default
    /// string comparer; OrderBy is stable, so items with equal names keep the order the connection
    /// gave.
    /// </summary>
    public ServiceResults.__x__xxx__xx_x___xx___xx _x_______x_x____xxx___x(__x_x___x_xx__xxx__x_ context)
    {
      if (!context._x__x_x_x___x_x_xx_xx_xx)
        return ServiceResults.ServiceResultBase<ServiceResults.__x__xxx__xx_x___xx___xx>._xxx_x_xx_xx_x_xx_x___x();
      // OrderBy is lazy, so ToList must run inside the using block to read everything before the
      // connection is disposed.
      using (______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(context))
        return ServiceResults.__x__xxx__xx_x___xx___xx._x____x_x_xxxx____xxx_x_(((IEnumerable<___xxxxx_x_xx___xx__xx_>) connection.__x_x__xxx_x___xx____xx()).OrderBy(thought => thought.Name).ToList());
    }

    /// <summary>
    /// Unlike the listing above, this result is wrapped exactly as the connection returns it, with
    /// no sorting or copying here.
    /// </summary>
    public ServiceResults.__x__xxx__xx_x___xx___xx __xxx__xxxx__x_x_xxxxx_x(__x_x___x_xx__xxx__x_ context)
    {
      if (!context._x__x_x_x___x_x_xx_xx_xx)
        return ServiceResults.ServiceResultBase<ServiceResults.__x__xxx__xx_x___xx___xx>._xxx_x_xx_xx_x_xx_x___x();
      using (______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(context))
        return ServiceResults.__x__xxx__xx_x___xx___xx._x____x_x_xxxx____xxx_x_(connection._____xx__xxxx__x___x__x_());
    }

    /// <summary>
    /// Whatever the lookup by id returns, including any null, goes unchanged into the single-item
    /// wrapper.
    /// </summary>
    public ServiceResults._x_xxx_x_x__xxx_x_xx____<__x_x_xxx_x__xxxxx_xx_xx> _xx_x__xxxxxxxxxxxx__(__x_x___x_xx__xxx__x_ context, Guid id)
    {
      if (!context._x__x_x_x___x_x_xx_xx_xx)
        return ServiceResults.ServiceResultBase<ServiceResults._x_xxx_x_x__xxx_x_xx____<__x_x_xxx_x__xxxxx_xx_xx>>._xxx_x_xx_xx_x_xx_x___x();
      using (______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(context))
        return ServiceResults._x_xxx_x_x__xxx_x_xx____<__x_x_xxx_x__xxxxx_xx_xx>._xx_xxx_x_xx_x__x____x_(connection._xx___xx_x______xxxx_x<__x_x_xxx_x__xxxxx_xx_xx>(id));
    }

    /// <summary>
    /// Looks a record up by the pair of source id and field definition id, the same pair the save
    /// method uses to detect a clash.
    /// </summary>
    public ServiceResults._x_xxx_x_x__xxx_x_xx____<__x_x_xxx_x__xxxxx_xx_xx> _x___xx___xxx_xx_xxx_(__x_x___x_xx__xxx__x_ context, Guid sourceId, Guid fieldDefinitionId)
    {
      if (!context._x__x_x_x___x_x_xx_xx_xx)
        return ServiceResults.ServiceResultBase<ServiceResults._x_xxx_x_x__xxx_x_xx____<__x_x_xxx_x__xxxxx_xx_xx>>._xxx_x_xx_xx_x_xx_x___x();
      using (______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(context))
        return ServiceResults._x_xxx_x_x__xxx_x_xx____<__x_x_xxx_x__xxxxx_xx_xx>._xx_xxx_x_xx_x__x____x_(connection._x_xx_xx_x__xx_x_x_x_x__(sourceId, fieldDefinitionId));
    }

    /// <summary>
    /// Saves one field instance: it creates it when no stored record matches and otherwise copies
    /// its values onto the stored one. Writes done before an exception are not undone in this
    /// method.
    /// </summary>
    public ServiceResults.__xx____x__xxxx_xx_xxxx _____xxx___x__xx_x_x_xxx(___x_____x_xxxx__xxxxxxx session, __x_x_xxx_x__xxxxx_xx_xx fieldInstance)
    {
      __x_x___x_xx__xxx__x_ context = session.__x_xx_x__xxxxxx_xxx_xx;
      if (!context.__xx____x_xx_xxx__xxx___)
        return ServiceResults.ServiceResultBase<ServiceResults.__xx____x__xxxx_xx_xxxx>._xxx_x_xx_xx_x_xx_x___x();
      try
      {
        // Computed before anything is written, and only for the first SourceType; it is true only
        // when the source is found and its Kind is Type. A missing source leaves it false instead
        // of failing.
        bool sourceIsType = false;
        __x_x_xxx_x__xxxxx_xx_xx existing;
        string oldValue;
        ____x__x____x__x_x__x changeType;
        string newValue;
        if (fieldInstance.SourceType == __x_x_xxx_x__xxxxx_xx_xx._xxx__xx___xx______x_._xx_xxxx_xx_xxxxxxxxx__x)
        {
          ___xxxxx_x_xx___xx__xx_ source = session._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<___xxxxx_x_xx___xx__xx_>(fieldInstance.SourceId);
          if (source != null && source.Kind == __x_xx_____x___xx_x____x.Type)
            sourceIsType = true;
        }
        existing = session._xxx__xx_x_x_x___x._x_xx_xx_x__xx_x_x_x_x__(fieldInstance.SourceId, fieldInstance.FieldDefinitionId);
        // A stored record holding the same source and field definition under another Id blocks the
        // save. For example, incoming Id A and stored Id B for one pair gives an error, and
        // nothing is written.
        if (existing != null && existing.Id != fieldInstance.Id)
        {
          __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(string.Concat(___x_xx_x___x_x___xx_xx_("\u00104\u0001\u0007\u0016Y÷îúý¼ÇÏ×ÑÑ¯¹½´\u008CÉ", "ö\u0095de\n\u009CR"), $"{fieldInstance.FieldDefinitionId}", ___x_xx_x___x_x___xx_xx_("\u0094Ú®»µ¶º\u009CÌ\u0096\u0082kzdd>JB\u0013I.==58D", "\u0080Ü\u009F·"), $"{fieldInstance.SourceId}"), Array.Empty<object>()), 1684);
          return ServiceResults.ServiceResultBase<ServiceResults.__xx____x__xxxx_xx_xxxx>.CreateError(new string[1]
          {
            ___x_xx_x___x_x___xx_xx_("'\u0001\n\u001A\u0019¤êþëÅÆÊÌ\u009C¦²¸««\u0095Í\u009B\u0095#~yql\u0006^[N0*5", "$A&Õ¾Õ\u0094ä´")
          });
        }
        // When the pair lookup finds nothing, an earlier record with this Id still counts as
        // existing. Only TextValue and DecimalValue are then copied, so its stored SourceId and
        // FieldDefinitionId stay as they were.
        if (existing == null)
          existing = session._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<__x_x_xxx_x__xxxxx_xx_xx>(fieldInstance.Id);
        oldValue = (string) null;
        // Create path: the incoming object is registered with the tracker as Delete and then as
        // Insert before the store inserts it, so oldValue stays null.
        if (existing == null)
        {
          session._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("", "ý¬Dhhe\u0004"), Array.Empty<string>());
          session.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx<__x_x_xxx_x__xxxxx_xx_xx>(fieldInstance, __xx_____x__x_xx__x_xx__.Delete);
          session.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____<__x_x_xxx_x__xxxxx_xx_xx>(fieldInstance, __xx_____x__x_xx__x_xx__.Insert);
          session._xxx__xx_x_x_x___x._xx_xxxxx____xx__x__x__<__x_x_xxx_x__xxxxx_xx_xx>(fieldInstance);
          changeType = ____x__x____x__x_x__x.CreatedFieldInstance;
        }
        else
        {
          // The old value is TextValue when it is not null, else DecimalValue as text. For
          // example, TextValue "abc" gives "abc" even when DecimalValue is set.
          string previous = existing.TextValue;
          if (previous == null)
            previous = existing.DecimalValue.ToString();
          oldValue = previous;
          session._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("\u0092\u00A0±³Í§\u009E\u009CiawSuFFUqQ5955\u0001\u000C", "\u0011®\u008Dzý"), Array.Empty<string>());
          // This registration comes before the value copy, while existing still holds the old
          // values; the second registration follows the update call.
          session.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx<__x_x_xxx_x__xxxxx_xx_xx>(existing, __xx_____x__x_xx__x_xx__.Update);
          existing.TextValue = fieldInstance.TextValue;
          existing.DecimalValue = fieldInstance.DecimalValue;
          session._xxx__xx_x_x_x___x.__x_x__x__xxxx_xxxxx_<__x_x_xxx_x__xxxxx_xx_xx>(existing, true, false);
          session.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____<__x_x_xxx_x__xxxxx_xx_xx>(existing, __xx_____x__x_xx__x_xx__.Update);
          changeType = ____x__x____x__x_x__x.ChangedFieldInstance;
        }
        // Follow-up calls depend on SourceType: each of the two handled kinds passes SourceId in a
        // one-element array and a tracker call, and any other kind gets neither.
        if (fieldInstance.SourceType == __x_x_xxx_x__xxxxx_xx_xx._xxx__xx___xx______x_._xx_xxxx_xx_xxxxxxxxx__x)
        {
          session.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(new Guid[1]
          {
            fieldInstance.SourceId
          });
          session.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.___x__x___xxx___xx_xxx__(__x_x_x____x_x____xx_xx.___xxx__x__x____xxxxxx_x._x_xxx__x__xxxxx_xxxx(fieldInstance.SourceId));
          // Only a source whose Kind is Type triggers these two extra calls, which take no
          // arguments.
          if (sourceIsType)
          {
            session.____xxxx__x__x____x_x_x.__xx__xxx_xx_x_xxx_xx();
            session.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.__xx_xxx__xx___xx_xxx_x_();
          }
        }
        else if (fieldInstance.SourceType == __x_x_xxx_x__xxxxx_xx_xx._xxx__xx___xx______x_.__x_xxxx_xx___x_x_xx____)
        {
          session.____xxxx__x__x____x_x_x._xx_xxx___xx_x____x(new Guid[1]
          {
            fieldInstance.SourceId
          });
          session.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x._____x____x____x___x_x_x(new __x_x_x____x_x____xx_xx.____x_x__xxx__xxx___x_x(fieldInstance.SourceId));
        }
        // The new value follows the same rule as the old one, taken from the incoming object, so
        // the log entry holds the incoming values.
        string current = fieldInstance.TextValue;
        if (current == null)
          current = fieldInstance.DecimalValue.ToString();
        newValue = current;
        // The two enum constants placed after fieldInstance.Id and FieldDefinitionId are passed
        // with those ids into the change entry.
        ___xxxxx_xxx___x__xxx(session, fieldInstance.SourceId, (____x__x_x__x___x_x_xx_x) fieldInstance.SourceType, changeType, oldValue, newValue, fieldInstance.Id, ____x__x_x__x___x_x_xx_x._xx___x________xxx_xxxx_, fieldInstance.FieldDefinitionId, ____x__x_x__x___x_x_xx_x._xx__x_xx____xx_x_xx__x_);
        return ServiceResults.__xx____x__xxxx_xx_xxxx.___xx_x___xx______xx__(null);
      }
      catch (Exception ex)
      {
        // Every exception, including ones from the tracker or the store, is logged by message only
        // with the code 1730, and control falls through to the error result below.
        __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(ex.Message, Array.Empty<object>()), 1730);
      }
      return ServiceResults.ServiceResultBase<ServiceResults.__xx____x__xxxx_xx_xxxx>.CreateError((List<string>) null);
    }

    /// <summary>
    /// Deletes one field instance by id and keeps a deleted-record copy of it; a missing id gives
    /// an error with the id appended and no deletion.
    /// </summary>
    public ServiceResults.__xx____x__xxxx_xx_xxxx ___x_x_xxx__x_xxxxx_x___(___x_____x_xxxx__xxxxxxx session, Guid fieldInstanceId)
    {
      if (!session.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
        return ServiceResults.ServiceResultBase<ServiceResults.__xx____x__xxxx_xx_xxxx>._xxx_x_xx_xx_x_xx_x___x();
      try
      {
        // This session call runs before the lookup, so it also runs when the id turns out to be
        // missing.
        session._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("sCPTl\r5;;\u0011\t5\u0013ääëßó×ßÓ×£¢", "\u00ADÖm4"), Array.Empty<string>());
        __x_x_xxx_x__xxxxx_xx_xx fieldInstance = session._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<__x_x_xxx_x__xxxxx_xx_xx>(fieldInstanceId);
        if (fieldInstance == null)
          return ServiceResults.ServiceResultBase<ServiceResults.__xx____x__xxxx_xx_xxxx>.CreateError(new string[1]
          {
            ___x_xx_x___x_x___xx_xx_("K}~NM\u0010~P6824\u0002\rO\u0018\u0012ð«ôöÕÉÊ\u0095\u0086ã", "å\u001AÇE-cÔAæÊb") + fieldInstanceId.ToString()
          });
        // The record is removed first, and a deleted-record copy built from it is then inserted.
        session._xxx__xx_x_x_x___x.____xxxxxx_x_xxx____xxx<__x_x_xxx_x__xxxxx_xx_xx>(fieldInstance);
        _xxxx_x_xx___xxxxx_xxx deletedRecord = _xxxx_x_xx___xxxxx_xxx._x_x____xx_x_x___x_xx_(fieldInstance);
        session._xxx__xx_x_x_x___x._xx_xxxxx____xx__x__x__<_xxxx_x_xx___xxxxx_xxx>(deletedRecord);
        // The tracker calls mirror the create path in reverse: the copy is registered as Delete
        // then Insert, and the removed instance as Insert then Delete.
        session.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx<_xxxx_x_xx___xxxxx_xxx>(deletedRecord, __xx_____x__x_xx__x_xx__.Delete);
        session.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx<__x_x_xxx_x__xxxxx_xx_xx>(fieldInstance, __xx_____x__x_xx__x_xx__.Insert);
        session.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____<_xxxx_x_xx___xxxxx_xxx>(deletedRecord, __xx_____x__x_xx__x_xx__.Insert);
        session.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____<__x_x_xxx_x__xxxxx_xx_xx>(fieldInstance, __xx_____x__x_xx__x_xx__.Delete);
        // Same follow-up calls as in the save method for each SourceType, but with no extra step
        // for Type sources, since no source Kind is read here.
        if (fieldInstance.SourceType == __x_x_xxx_x__xxxxx_xx_xx._xxx__xx___xx______x_._xx_xxxx_xx_xxxxxxxxx__x)
        {
          session.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(new Guid[1]
          {
            fieldInstance.SourceId
          });
          session.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.___x__x___xxx___xx_xxx__(__x_x_x____x_x____xx_xx.___xxx__x__x____xxxxxx_x._x_xxx__x__xxxxx_xxxx(fieldInstance.SourceId));
        }
        else if (fieldInstance.SourceType == __x_x_xxx_x__xxxxx_xx_xx._xxx__xx___xx______x_.__x_xxxx_xx___x_x_xx____)
        {
          session.____xxxx__x__x____x_x_x._xx_xxx___xx_x____x(new Guid[1]
          {
            fieldInstance.SourceId
          });
          session.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x._____x____x____x___x_x_x(new __x_x_x____x_x____xx_xx.____x_x__xxx__xxx___x_x(fieldInstance.SourceId));
        }
        // The old value is taken from the removed record by the TextValue-else-DecimalValue rule,
        // and the new value is logged as null.
        string text = fieldInstance.TextValue;
        if (text == null)
          text = fieldInstance.DecimalValue.ToString();
        string oldValue = text;
        ___xxxxx_xxx___x__xxx(session, fieldInstance.SourceId, (____x__x_x__x___x_x_xx_x) fieldInstance.SourceType, ____x__x____x__x_x__x.DeletedFieldInstance, oldValue, (string) null, fieldInstance.Id, ____x__x_x__x___x_x_xx_x._xx___x________xxx_xxxx_, fieldInstance.FieldDefinitionId, ____x__x_x__x___x_x_xx_x._xx__x_xx____xx_x_xx__x_);
        return ServiceResults.__xx____x__xxxx_xx_xxxx.___xx_x___xx______xx__(null);
      }
      catch (Exception ex)
      {
        // Exceptions are logged by message with the code 1778; work done before the failure is not
        // undone here.
        __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(ex.Message, Array.Empty<object>()), 1778);
      }
      return ServiceResults.ServiceResultBase<ServiceResults.__xx____x__xxxx_xx_xxxx>.CreateError((List<string>) null);
    }

    /// <summary>
    /// Looks a record of another type up by id and passes the result unchanged to the single-item
    /// wrapper, behind the same context check as the other reads.
    /// </summary>
    public ServiceResults._x_xxx_x_x__xxx_x_xx____<__x_____xx_xx_x__x_x_xx_> _xxxx_xx_xx_xxx_x_x__xxx(__x_x___x_xx__xxx__x_ context, Guid id)
    {
      if (!context._x__x_x_x___x_x_xx_xx_xx)
        return ServiceResults.ServiceResultBase<ServiceResults._x_xxx_x_x__xxx_x_xx____<__x_____xx_xx_x__x_x_xx_>>._xxx_x_xx_xx_x_xx_x___x();
      using (______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(context))
        return ServiceResults._x_xxx_x_x__xxx_x_xx____<__x_____xx_xx_x__x_x_xx_>._xx_xxx_x_xx_x__x____x_(connection._xx___xx_x______xxxx_x<__x_____xx_xx_x__x_x_xx_>(id));
    }
  }
}
