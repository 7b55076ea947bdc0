/*
 * Copies the active thought to the system clipboard as a serialized export package under the app's
 * thoughts data type, then shows a notification naming the thought. The action is shown and
 * enabled only while there is an active thought, and its menu title includes that thought's
 * display name. Failures during export or copying are logged and reported to the user instead of
 * being thrown.
 */
using WelreLio;
using WelreLio.Client;
using WelreLio.Desktop;

namespace WelreLio.DesktopApp.Actions;

/// <summary>
/// The copy thought onto system clipboard action.
/// </summary>
[Name("Edit.ContextCopyThought")]
public class ContextCopyThought : BrainAction
{
    private static readonly WelreLio.Diagnostics.Logging.ILogger Logger = WelreLio.Diagnostics.Logging.LogManager.GetLogger(Decode("", ""));

    /// <summary>
    /// The is enabled.
    /// </summary>
    /// <param name="controller">
    /// The controller.
    /// </param>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    public override bool IsEnabled(MainWindowController controller)
    {
        return BrainAction.HasActiveThought;
    }

    public override bool IsVisible(MainWindowController controller)
    {
        return BrainAction.HasActiveThought;
    }

    public override string GetTitle(MainWindowController controller)
    {
        // A missing active thought yields an empty display name rather than a null reference.
        var displayName = BrainAction.ActiveThought == null
                                          ? ""
                                          : BrainAction.ActiveThought.DisplayName;

        // The display name is both appended to the lookup text and passed as the formatting
        // argument.
        return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("@e|u~HI\u001A", "±±«óçi") + displayName,
            new[] { displayName });
    }

    protected override void Perform(MainWindowController controller)
    {
        // Without a current brain nothing happens; a null active thought inside the try surfaces
        // as a caught exception and an error message.
        if (BrainAction.CurrentBrain != null)
        {
            try
            {
                // Exports a list holding only the active thought's id, and the package is taken
                // from the result's Item.
                var package = ((WelreLio.Brains.Brain)
                    BrainAction.CurrentBrain).ExportThoughts(
                    new System.Collections.Generic.List<System.Guid>() { BrainAction.ActiveThought.Id },
                    false).Item;
                // The package is prepared before it is serialized, so the clipboard receives the
                // prepared form.
                ExportHelper.Prepare(package);

                Xwt.Clipboard.SetData(App.ThoughtsDataType,
                    package.Serialize(), true);
                var notification = WelreLio.Common.Notification.Create(
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "ByºÕ,HG@\u009C\u0010"), 
                    new[] { BrainAction.ActiveThought.Name }),
                    ((WelreLio.Brains.Brain)BrainAction.CurrentBrain).
                    Id, ((WelreLio.Brains.Brain)BrainAction.CurrentBrain).Entry.SyncServerId,
                    WelreLio.Common.Notification.Level.
                        Error,
                    WelreLio.Common.NotificationPriority.Normal);
                App.Notifications.Show(notification);
            }
            catch (System.Exception exception)
            {
                // The exception is logged through a formatted message before its Message is shown
                // to the user.
                Logger.Write(
                    WelreLio.Diagnostics.Logging.LogMessage.Format(
                        Decode("ÄðìóíÐÂÝ×à°¦¼°\u0086Ê\u0092\u0097p~g{{\u0019\nJ\u0008B", "ÕéwJ\u0091B\u001FÏ"),
                        new object[] { exception }),
                    52);
                App.Notifications.ShowError(
                     global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("VGZCVY b\u0016>\u0008\u001CA5\u0012ôòÆñÏÒÉÝÈ\u0086¸£·\u00AD", "»D¯k|\u0006p^t\u0010×"), 0, false),
                     exception.Message);
            }
        }
    }

    public override bool IsUndoable => false;

    public override bool IsRepeatable => false;

    private static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

        return new string(chars);
    }
}
