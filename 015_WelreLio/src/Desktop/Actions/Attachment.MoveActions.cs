/*
 * Three actions place the attachments in ActionItems under a thought: the first two target
 * ActiveThought directly, and the third first lets the user pick one child thought. Each resolves
 * a location and kind per attachment through GetAttachmentTarget and then calls the client
 * controller. The first two keep only the change set from the last controller call and save it
 * through App.Storage when SaveAfterAttachmentMove is on. The picker-based action saves nothing.
 */
using System;
using System.Collections.Generic;
using WelreLio.Client;
using WelreLio.Core;

namespace WelreLio.Desktop.Actions
{
  [WelreLioActionAttribute("Attachment.MoveFromInboxToActionItem")]
  public class MoveAttachmentFromInboxToActionItem : DefaultAction
  {
    public override string GetLabel(Context context)
    {
      return Catalog.GetString(GetResourceKey(ActionItems.Count, null), new string[] { ActiveThought.Name });
    }

    public override string GetDescription(Context context)
    {
      return Catalog.GetString(GetResourceKey(ActionItems.Count, null), 1, false);
    }

    public override bool IsAvailable(Context context)
    {
      return ShowCentralAttachmentActions;
    }

    public override bool IsEnabled(Context context)
    {
      return EnableCentralAttachmentActions;
    }

    public override string Path
    {
      get
      {
        return base.Path + Decode("ØÈÆËßÓ£", "©ãRºÐy\u0092");
      }
    }

    protected override void Execute(Context context)
    {
      // This is overwritten on each iteration, so only the last attachment's change set reaches
      // the save step. It stays null when ActionItems is empty.
      ConsolidatedBrainModel.ChangeSet cbrain = null;

      foreach (GuidAttachment guidAttach in ActionItems)
      {
        string location;
        BrainTypes.AttachmentKind kind;

        GetAttachmentTarget(guidAttach, true, out location, out kind);

        // The location and kind from GetAttachmentTarget are replaced here: internal files and
        // folders use FilePath as a File, and web links use Url as a Url.
        if (guidAttach.Type == BrainTypes.AttachmentType.InternalFile || guidAttach.Type == BrainTypes.AttachmentType.InternalFolder)
        {
          location = guidAttach.FilePath;
          kind = BrainTypes.AttachmentKind.File;
        }
        else if (guidAttach.Type == BrainTypes.AttachmentType.WebLink)
        {
          location = guidAttach.Url;
          kind = BrainTypes.AttachmentKind.Url;
        }
        else
        {
          // Any other attachment type throws and aborts the loop, and attachments moved in earlier
          // iterations stay moved.
          throw new Exception(string.Concat(Decode("¡\u0095fra}|RHP\u001B#=$6=\r\u0001\u0016\u0014õ¨ûïíÁ\u0091\u0092", "VÞ\u0098'"), $"{guidAttach.Type}"));
        }

        cbrain = ((ClientController)App.Controller).MoveAttachment(guidAttach.AttachmentId, ActiveThought, kind, TransferFlags.None, false, location);
      }

      if (cbrain != null && Services.Settings.SaveAfterAttachmentMove)
      {
        App.Storage.Save(cbrain);
      }
    }

    /// <summary>
    /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the first four
    /// key characters cast to char; % binds tighter than ^. For seed 100, index 2 is XORed with
    /// 114. The key needs at least four characters or indexing throws.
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
  }

  [WelreLioActionAttribute("Attachment.MoveFromInboxToChild")]
  public class MoveAttachmentFromInboxToChild : DefaultAction
  {
    public override string GetLabel(Context context)
    {
      return Catalog.GetString(GetResourceKey(ActionItems.Count, null), 0, false);
    }

    public override string GetDescription(Context context)
    {
      return Catalog.GetString(GetResourceKey(ActionItems.Count, null), 1, false);
    }

    public override bool IsAvailable(Context context)
    {
      return ShowCentralAttachmentActions;
    }

    public override bool IsEnabled(Context context)
    {
      return EnableCentralAttachmentActions;
    }

    protected override void Execute(Context context)
    {
      ConsolidatedBrainModel.ChangeSet cbrain = null;
      // The id is read once, so every attachment goes to the same thought.
      Guid id = ActiveThought.Id;

      foreach (GuidAttachment guidAttach in ActionItems)
      {
        string location;
        BrainTypes.AttachmentKind kind;

        GetAttachmentTarget(guidAttach, true, out location, out kind);

        cbrain = ((ClientController)App.Controller).AddAttachmentToThought(kind, TransferFlags.None, guidAttach.AttachmentId, location, false, id);
      }

      if (cbrain != null && Services.Settings.SaveAfterAttachmentMove)
      {
        App.Storage.Save(cbrain);
      }
    }
  }

  [WelreLioActionAttribute("Attachment.MoveSelectionFromInboxToChild")]
  public class MoveSelectionFromInboxToChild : DefaultAction
  {
    /// <summary>
    /// Availability also requires IsEnabled, so selecting a single attachment hides the action.
    /// </summary>
    public override bool IsAvailable(Context context)
    {
      return IsEnabled(context) && ShowCentralAttachmentActions;
    }

    public override bool IsEnabled(Context context)
    {
      return EnableCentralAttachmentActions && ActionItems.Count > 1;
    }

    protected override void Execute(Context context)
    {
      // The list is captured in a local so the picker callback uses ActionItems as they stood when
      // Execute ran.
      List<GuidAttachment> items = ActionItems;
      ThoughtPicker.Show(BrainTypes.PickerMode.Single, BrainTypes.PickerScope.Children, true, delegate (List<BrainTypes.Thought> thoughts)
      {
        // Only the first returned thought is used, and an empty pick moves nothing.
        BrainTypes.Thought target = thoughts.Count > 0 ? thoughts[0] : null;
        if (target != null)
        {
          // The change set from each MoveAttachment call is discarded, so nothing is saved
          // afterwards.
          foreach (GuidAttachment guidAttach in items)
          {
            string location;
            BrainTypes.AttachmentKind kind;

            GetAttachmentTarget(guidAttach, true, out location, out kind);

            ((ClientController)App.Controller).MoveAttachment(guidAttach.AttachmentId, (BrainTypes.IAttachmentSource)target, kind, TransferFlags.None, false, location);
          }
        }
      });
    }
  }
}
