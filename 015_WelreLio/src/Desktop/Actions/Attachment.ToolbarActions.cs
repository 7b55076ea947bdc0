/*
 * Attachment toolbar action that leaves enabling to its base class and keeps the toolbar out of
 * both floating and persistent windows.
 */
namespace WelreLio.Desktop.Actions
{
  [WelreLioActionAttribute("Attachment.OpenAttachmentToolbar")]
  public class OpenAttachmentToolbar : ToolbarAction
  {
    public override bool IsEnabled(Context context)
    {
      return base.IsEnabled(context);
    }

    public override bool ShouldDisplayToolbarInFloatingWindow
    {
      get
      {
        return false;
      }
    }

    public override bool ShouldDisplayToolbarInPersistentWindow
    {
      get
      {
        return false;
      }
    }
  }
}
