/*
 * Moves or copies the external file and folder attachments of the selected thoughts into the brain
 * on a background task. Subclasses choose the mode by setting transferMode in their constructors.
 * The attachment list is rebuilt from the controller on every access, so availability, labels and
 * execution each query it afresh. Execute posts a progress notification, updates it from the
 * transfer callback and marks it completed. It then shows a summary whose failure count is the
 * total minus the last count that the callback reported.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Sys;

namespace WelreLio.Desktop.Actions
{
  public abstract class BaseMoveAttachments : BackgroundAction
  {
    /// <summary>
    /// Each subclass constructor sets this field, and TitleKey, the operation wording and the
    /// transfer call all depend on it.
    /// </summary>
    protected BrainTypes.TransferMode transferMode;

    /// <summary>
    /// The attachments of each selected thought are filtered to ExternalFile and ExternalFolder, so
    /// internal files and web links never count.
    /// </summary>
    private List<GuidAttachment> ExternalAttachments
    {
      get
      {
        List<GuidAttachment> result = new List<GuidAttachment>();
        foreach (Guid thoughtId in App.Selection.ThoughtIds)
        {
          List<BrainTypes.Attachment> attachments = ((ClientController)App.Controller).GetAttachments(thoughtId, BrainTypes.Attachment.LoadMode.All, false).Item;
          List<GuidAttachment> guidAttachments = App.Controller.ToGuidAttachments(attachments);
          result.AddRange(guidAttachments.FindAll(attachment => attachment.Type == BrainTypes.AttachmentType.ExternalFile || attachment.Type == BrainTypes.AttachmentType.ExternalFolder));
        }
        return result;
      }
    }

    public override bool IsAvailable(Context context)
    {
      return IsEnabled(context) && App.ShowAttachmentActions;
    }

    public override bool IsEnabled(Context context)
    {
      return App.IsBrainOpen && ExternalAttachments.Count > 0;
    }

    public override string Path
    {
      get
      {
        return base.TitleKey + Decode("", "P¬Ù|\u0090\u0097");
      }
    }

    public override string TitleKey
    {
      get
      {
        // transferMode.ToString() is placed in the middle of the key, which gives Move and Copy
        // different resource keys.
        return Decode("1\u0016íêïûø\u008DëÅÌÞ¥¥¹¾\u008C\u009DÞ", "") + transferMode.ToString() + Decode("¾\u0091\u0097fieqpHl@O#*8:;\u000B\u0018\03ïüàÔïÅÂÜ", "");
      }
    }

    protected override void Execute(Context context)
    {
      // The transfer runs on a thread-pool task that is handed to
      // TaskHelper.EnableExceptionLogging, and Execute returns without waiting for it.
      TaskHelper.EnableExceptionLogging(Task.Run(() =>
      {
        int done = 0;
        // ExternalAttachments is evaluated here for the total and again below to build the
        // transfer list, and each evaluation queries the controller.
        int total = ExternalAttachments.Count;
        string operation = transferMode == BrainTypes.TransferMode.Copy
          ? Catalog.GetString(Decode("\u0008:;\r\u0007\u0008X0ëý÷ÖÒäÁÅÅ\u0085£½½¬¯\u0083\u0080\u0094Axpqq\u0008n[K+,4", "\u008DuJþ\u0085p"), 0, false)
          : Catalog.GetString(Decode("àÂÓÕ¯\u00A0à\u0098³\u0095\u008F¾\u008ACh~lZJFTKv(9;\u0019\u0010\u0008\u0019\u0019PÈãåÿÅ", "\tÀcwöO\n\u008ECy\">9"), 0, false);
        Guid activityId = Services.Activities.Begin(string.Format(Catalog.GetString(Decode("VpAKAR\u0012\u000E%'=\u0010\u0014.\u001B\u000BûÏùûûÖåÝÎ®\u008A½·´\u008AÅ¢\u008Bno}snW", "S|\u0097ª¿¼»ýô"), 0, false), done, total, operation));
        NotificationCenter notifications = Services.Notifications;
        ClientController controller = (ClientController)App.Controller;
        // The notification is posted with zero progress before the transfer starts, and the same
        // Notification object is then changed and posted again on each update.
        Notification notification = Notification.Create(string.Format(Catalog.GetString(Decode("\0\"35\u000F\0@8\u0013õïÞêÜÉÝÍý«¥µ¤\u0097\u008B\u0098\u009C¸phyy0u^\\]3-<%", ""), 0, false), done, total, operation), controller.BrainId, controller.Brain.Name, Notification.NotificationState.InProgress, NotificationType.Progress);
        notifications.Post(notification);

        List<BrainTypes.Attachment> attachments = new List<BrainTypes.Attachment>();
        foreach (GuidAttachment guidAttach in ExternalAttachments)
        {
          attachments.Add(guidAttach.Attachment);
        }

        App.Controller.TransferAttachments(attachments, transferMode, count =>
        {
          // The callback reports a running count, so done is assigned the count rather than
          // incremented.
          done = count;
          // The percentage uses float division, so 3 of 4 done gives 0.75 * 100 = 75.
          notification.Progress = (int)((float)done / total * 100f);
          notification.Text = string.Format(Catalog.GetString(Decode("\u00173\0\u0004\0\u0011SÉääüïÕíÚÌº\u008C¸´º\u0095¤\u009A\u008FlHcyvH\u0003dI-.\"2-\u0016", "ÕªC\u008F0i"), 0, false), done, total, operation);
          notifications.Post(notification);
        });

        notification.Status = Notification.NotificationState.Completed;
        notifications.Post(notification);

        string message = "";
        // If the callback last reported 3 of 5, failed is 2 and the two-part message is built. If
        // the callback never fired, done stays 0 and every attachment counts as failed.
        int failed = total - done;
        if (failed > 0)
        {
          message = string.Format(Catalog.GetString(Decode("\r962\n\u000B]7îþêÙïçÄÂÀ\u0086®¢°¯ª\u0084\u0085\u0097Buo|r\rbTY[#?", "ãhá\u001BÌntjn2["), 0, false), done, operation)
            + Decode("\u0080", "H\u0012Iü[T\u0091e°")
            + string.Format(Catalog.GetString(Decode("BduwMN\u001EzQ3)\u001C(\"\u0007\u001F\u000F;íç÷êéÉÚÚþ±«¸¶ñ£\u009F\u0086\u0094q", "Ö\u001B¶]ìIÕ,"), 0, false), failed, operation);
        }
        else
        {
          message = string.Format(Catalog.GetString(Decode("", "\u0094¶nº\u000CùW¿"), 0, false), done, operation);
        }

        Services.Notifications.ShowMessage(Catalog.GetString(Decode("\u0007#040\u0001C9\u0014ôìßåÝÊÜÊü¨¤ª¥\u0094\u008A\u009F\u009D»sifx3", "") + transferMode.ToString() + Decode("sGAP&", ""), 0, false), message);
        Services.Activities.End(activityId);
      }));
    }

    /// <summary>
    /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the first four
    /// key characters, so the key needs at least four characters.
    /// </summary>
    private static string Decode(string text, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++)
      {
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }

    public override string GetLabel(Context context)
    {
      // Without edit rights, the label is the TitleKey format with one extra catalog string filled
      // in. Otherwise, the label is keyed by the count of external attachments.
      if (!App.CanEditBrain)
      {
        return string.Format(Catalog.GetString(TitleKey, 0, false), Catalog.GetString(Decode("\n+&/\u0002\r\u0014V0äçñøÖ", "\u001FHèöÔ"), 0, false));
      }
      int count = ExternalAttachments.Count;
      return Catalog.GetString(GetResourceKey(count, null), new string[] { count.ToString() });
    }

    public override string GetDescription(Context context)
    {
      int count = ExternalAttachments.Count;
      return Catalog.GetString(GetResourceKey(count, null), 1, new string[] { count.ToString() });
    }
  }

  /// <summary>
  /// This class only fixes transferMode; all its behaviour comes from BaseMoveAttachments.
  /// </summary>
  [WelreLioActionAttribute("Attachment.MoveSelectionAttachmentsIntoBrain")]
  public class MoveSelectionAttachmentsIntoBrain : BaseMoveAttachments
  {
    public MoveSelectionAttachmentsIntoBrain()
    {
      transferMode = BrainTypes.TransferMode.Move;
    }
  }

  [WelreLioActionAttribute("Attachment.CopySelectionAttachmentsIntoBrain")]
  public class CopySelectionAttachmentsIntoBrain : BaseMoveAttachments
  {
    public CopySelectionAttachmentsIntoBrain()
    {
      transferMode = BrainTypes.TransferMode.Copy;
    }
  }
}
