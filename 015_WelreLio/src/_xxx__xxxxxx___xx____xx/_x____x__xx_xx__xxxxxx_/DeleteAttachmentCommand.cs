/*
 * Registered as "Attachment.DeleteAttachment", this command deletes attachments through a backend
 * object. Its two texts are looked up from a key built from the collection count. When run, it
 * takes the attachment list and the backend from an alternate source. If that source is missing or
 * empty, it takes them from the inherited selection and the shared object instead. One attachment
 * is deleted at once, with a message and a refresh of the editors tied to its path. Several are
 * deleted on a background task that posts progress notifications. Afterwards it may call a method
 * when a nested list is empty, and it clears a shared reference to any deleted attachment.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._xxxx__xxx_x___x__xx_xx;

namespace WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_;

[__xxx_xx_x__x______x_("Attachment.DeleteAttachment")]
public class DeleteAttachmentCommand : _x_x_xxxxx___x___x__xxxx
{
  public override string ___xxx__xx__(_x_xxxx_xxxx_xx_xxxx__xx context)
  {
    // Entry 0 of the looked-up text is used here and entry 1 for the description below. Both come
    // from the same key, built from the count and null.
    return _xx___x_xx__x__xx_xxxxx_.GetText(__xxx_xx_______xxx_xx__x(_x___x___x_x_xxxx__xxx_x.Count, null), 0, false);
  }

  public override string __xx_x__x__xxxx___xx___(_x_xxxx_xxxx_xx_xxxx__xx context)
  {
    return _xx___x_xx__x__xx_xxxxx_.GetText(__xxx_xx_______xxx_xx__x(_x___x___x_x_xxxx__xxx_x.Count, null), 1, false);
  }

  public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context)
  {
    return _xx___x___x_x_x_______x_;
  }

  protected override void _x____x____xxx__xx_xxx(_x_xxxx_xxxx_xx_xxxx__xx context)
  {
    // The null-conditional read gives a null backend when the alternate source is absent. The
    // check below covers this case by replacing the list and the backend together.
    List<_x__xx_x_x_xx_x_x____xxx> attachments = __xx__x__x_xxx_x_x___xx_;
    _x_x___xxxxx_x_x___x_xxx brain = _x_x_xxxxx___x___x__xxxx._xxx_xxx_x__x_x___x_xxxx?._xx_x_xxx_xx_xxxxx_xx__;
    // The fallback pairs the inherited selection with the shared object's backend, so the list and
    // the backend always come from the same side.
    if (_x_x_xxxxx___x___x__xxxx._xxx_xxx_x__x_x___x_xxxx == null || __xx__x__x_xxx_x_x___xx_.Count == 0) {
      attachments = _x___x___x_x_xxxx__xxx_x;
      brain = _x_x_x__xx__xxx___x_xx__.__x___xx___xxxx_x_xxx__;
    }
    DeleteAttachments(brain, attachments);
    // Runs only when the static object is present and the collection reached through it has zero
    // items. The method then gets a value from that same object.
    if (______x_xxx____xx__xx_xx.___xx__x___xxxx_______x_ != null && ______x_xxx____xx__xx_xx.___xx__x___xxxx_______x_.____xx______x__x_x___x__._____x__xx_____xx_x__x__._xx____xxxx_x___x__x____().Count == 0) {
      __x__x___x_xx_x__xxx__x_.__xxx_x_x_xxxx_x_x__(______x_xxx____xx__xx_xx.___xx__x___xxxx_______x_.__x__xxx_x_____x__x___x_._xxxx_x_x____x__x____x__);
    }

    // The `is { }` pattern skips this when any link in the chain is null. Otherwise, if the
    // referenced identifier matches one in the list just processed, the reference is set to null.
    if (_x_x_x__xx__xxx___x_xx__._x___xx_x_x_xx_xxxx__x__?._x__x_x__x_xxxx_x__xx__x is { } && attachments.Find(attachment => attachment._xx____x__x__x____x__x_ == _x_x_x__xx__xxx___x_xx__._x___xx_x_x_xx_xxxx__x__._x__x_x__x_xxxx_x__xx__x._xxxx__xxxx_xxx__xx_x.Value) != null) {
      _x_x_x__xx__xxx___x_xx__._x___xx_x_x_xx_xxxx__x__._x__x_x__x_xxxx_x__xx__x = null;
    }
  }

  void DeleteAttachments(_x_x___xxxxx_x_x___x_xxx brain, List<_x__xx_x_x_xx_x_x____xxx> attachments)
  {
    // An empty list returns here, so no backend call and no notification happen.
    if (attachments.Count == 0)
    {
      return;
    }

    if (attachments.Count == 1)
    {
      // Both editor lists are gathered by the attachment's file path before the delete call is
      // made.
      List<____x__xxxxx______x_x__> attachmentInfoEditors = ____x__xxxxx______x_x__._xxx_x_xxxxxxxxx_xx_x_xx(attachments[0]._x_xx_xx_x__xxxx__xxx___);
      List<__x____xxx__x_x_x__xxx> attachmentEditors = __x____xxx__x_x_x__xxx._x_____xx_____x_x_xxxxx_(attachments[0]._x_xx_xx_x__xxxx__xxx___);
      // Deletes by identifier, with true as the second argument. The returned result decides the
      // branch below.
      ServiceResults._xx_xx_______xx___xx_x__ ipcCallResult = brain._x_xx__x_x__xx_x__(attachments[0]._xx____x__x__x____x__x_, true);
      // When the result's check is true, a message is shown. It uses the first error if the result
      // has any and a localized fallback otherwise. Then each gathered editor is given the path.
      if (ipcCallResult.__x_x__x_xxxx__xxxx_____())
      {
        __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._x_x_x_xx_x__xxxxxxxx_xx(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("", ""), 1, false), ipcCallResult.Errors is not null && ipcCallResult.Errors.Count != 0 ? ipcCallResult.Errors[0] : _xx___x_xx__x__xx_xxxxx_.GetText(Decode("", ""), 1, false));
        foreach (____x__xxxxx______x_x__ attachmentInfoEditor in attachmentInfoEditors)
        {
          attachmentInfoEditor.__x_xx_xx__xx__x___x_xxx(attachments[0]._x_xx_xx_x__xxxx__xxx___);
        }
        foreach (__x____xxx__x_x_x__xxx attachmentEditor in attachmentEditors)
        {
          attachmentEditor._xxxxxxxx__xx_____xxxxxx(attachments[0]._x_xx_xx_x__xxxx__xxx___);
        }
      }
      // The single case always ends here and never reaches the background task.
      return;
    }
    // Two or more attachments are handled on a thread-pool task, so this method returns at once.
    // The task is wrapped by the exception-logging helper instead of being awaited.
    _x_x_xxx__xx__x_xxx_x___.__x____xx___xxxxx__x___x.EnableExceptionLogging(Task.Run(() =>
    {
      // The Guid taken here is handed back by the last call of the task. If anything in between
      // throws, that last call is skipped.
      Guid guid = __x__x_xx__x_x_xx___x_x._xxx__x_xxx_xx__x__x_x.__x_____x___x_x__xxxxxxx(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("", ""), 0, false));
      __x_xx__xxxx_x_x_x_x_x__ bulkToolEditorRequest = __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__;
      // The notification starts as Running with Progress style and is posted before the bulk call
      // begins.
      _xxx__x_x_x__x_xx__x_x_x notification = _xxx__x_x_x__x_xx__x_x_x.___x_x_xx_x_xxxx_____x_x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("1\u0003\näïû÷ÄÆÛ\u0098ù¡§·\u00AD\u0089\u0089\u0089´\u0088pjqqMB@AO", ""), 0, false), brain.__xx_xxxx__xxxx_x__xxx_, brain._x_xxx_x__x_x_xxx__x____.____x_x__x_xx_xxx_xxxx_x, _xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.Running, __x_______x__xxx_x__xxxx.Progress);
      bulkToolEditorRequest.__xxxxx__xxxx____xx_x___(notification);
      // Only identifiers go to the bulk call. Its callback writes each progress value onto the
      // same notification object and posts it again.
      List<Guid> list = new List<Guid>();
      foreach (_x__xx_x_x_xx_x_x____xxx attachmentInformation in attachments)
      {
        list.Add(attachmentInformation._xx____x__x__x____x__x_);
      }
      brain._xxxxxx_xxxxxxx_xx__x__x(list, true, progress =>
      {
        notification._xx_xxxxxx__xx_x_x__xxx_ = progress;
        __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__.__xxxxx__xxxx____xx_x___(notification);
      });
      // When the bulk call returns, the same notification is set to Done and posted once more.
      // After that, a separate notification of kind Message with Text style is posted.
      notification._____xxxxx__xx_x_____xx = _xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.Done;
      bulkToolEditorRequest.__xxxxx__xxxx____xx_x___(notification);
      string message = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("$\u0018\u0007\u001BâàâóóÐ\u0085óÍ´¦\u00AD½±\u0086\u0084\u0085\u008BDbbphFN", "'´a(¨\u001C\t\u008AO';"), 0, false);
      __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__.__xxxxx__xxxx____xx_x___(_xxx__x_x_x__x_xx__x_x_x.___x_x_xx_x_xxxx_____x_x(message, brain.__xx_xxxx__xxxx_x__xxx_, brain._x_xxx_x__x_x_xxx__x____.____x_x__x_xx_xxx_xxxx_x, _xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.Message, __x_______x__xxx_x__xxxx.Text));
      __x__x_xx__x_x_xx___x_x._xxx__x_xxx_xx__x__x_x.____x_x_xxx_xxx_xxx__x_x(guid);
    }));
  }

  /// <summary>
  /// Each character is XORed with (seed + 7·i) mod 255, with the seed being the char sum of the
  /// first four key characters. Keys shorter than four characters throw on indexing.
  /// </summary>
  static string Decode(string encoded, string key)
  {
    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
    char[] chars = encoded.ToCharArray();
    for (int i = 0; i < chars.Length; i++)
    {
      chars[i] = (char)(chars[i] ^ ((uint)(seed + (i * 7)) % 255u));
    }

    return new string(chars);
  }
}
