// Gap: the setting the dialogs of WelreLio.Dialogs read as AppSettings (ErrorReportDialog: whether sending error
// reports is turned off), declared nowhere; inside WelreLio.Dialogs the name AppSettings would otherwise fall on the
// namespace WelreLio.AppSettings. No stored value stands in the tree: it stays false until the program sets it.
namespace WelreLio.Dialogs
{
    public static class AppSettings
    {
        public static bool ReportingDisabled { get; set; }
    }
}

// Join: the OK/cancel dialog of the options dialog (OptionsDialog.2.cs: class ... : OkCancelDialog,
// SetOkAction(...), InitializeButtons(), Result = DefaultButton.Label), declared nowhere under this
// name. In the scrambled copy of OptionsDialog.2.cs, _x_x__xxx_x____xxx_x_xx/OptionsDialog.cs,
// the base is _x__xx__xx______x_xx_xxx, whose OK and button calls are the
// built DialogWindow's SetDefaultButton and AddCancelButton, and Result is DialogBase's result.
namespace WelreLio.Dialogs
{
    public class OkCancelDialog : DialogWindow
    {
        protected string Result { get => result; set => result = value; }

        public void SetOkAction(System.Action action) => SetDefaultButton(action);

        public void InitializeButtons() => AddCancelButton();
    }
}

// Gap: the helpers TextInputDialog calls through WelreLio.Common, declared nowhere: WidgetUtil.SetMaxLength (the entries
// of EventDialog, CalendarEventPopup and SearchAndPromptWindow are capped the same way, as entry.SetMaxLength(n)) and
// TextUtil.Sanitize(name, allowPathSeparators, replaceWithUnderscore), the file-name filter the core holds as
// Utils.FilterIllegalFilenameCharacters (010 and 014 call it under other names with the same arguments).
namespace WelreLio.Common
{
    public static class WidgetUtil
    {
        /// <summary>Keeps the entry's text at most maxLength characters long: longer text, typed or set, is cut.</summary>
        public static void SetMaxLength(Xwt.TextEntry entry, int maxLength)
        {
            entry.Changed += (sender, e) =>
            {
                if (entry.Text.Length > maxLength)
                    entry.Text = entry.Text.Substring(0, maxLength);
            };
        }
    }

    public static class TextUtil
    {
        public static string Sanitize(string text, bool allowPathSeparators, bool replaceWithUnderscore) =>
            WelreLio.Core.Utils.FilterIllegalFilenameCharacters(text, allowPathSeparators, replaceWithUnderscore);
    }
}

// Join: the message-box dialog ExcludedFileAskDialog derives from (MessageBoxDialog: Title, Width, Content and
// Buttons(label)), declared nowhere. Its one-label call is the dialog's button row as the built button dialog
// _xx_x_xx___xxxx_xxxxxx_x/___xx_____xx_xx____x__.cs sets it (its ___x____x___x_x_xxx_____(default label, other labels), the
// SetButtons of its readable copy ButtonChoiceDialog.cs: each button closes the dialog with its label as the result);
// the like dialogs of the tree (BlockColorsDialog's SetHeader, ColorSchemeDialog's SetDescription, with a default
// label and an array of others) call the same row under other names.
namespace WelreLio.Dialogs
{
    public class MessageBoxDialog : WelreLio._xx_x_xx___xxxx_xxxxxx_x.___xx_____xx_xx____x__
    {
        public void Buttons(string defaultLabel, params string[] otherLabels) => ___x____x___x_x_xxx_____(defaultLabel, otherLabels);
    }

    /// <summary>
    /// Gap: the machine's settings as ExcludedFileAskDialog reads them (ApplicationSettings.Instance), declared nowhere:
    /// whether the files asked about are not to be shown on this computer any more (its check box). No stored value
    /// stands in the tree: it holds for the session.
    /// </summary>
    public sealed class ApplicationSettings
    {
        public static ApplicationSettings Instance { get; } = new ApplicationSettings();

        public bool ShouldNotShowAskedFilesOnThisComputerAnymore { get; set; }
    }

    /// <summary>
    /// Join: the texts as ExcludedFileAskDialog reads them inside WelreLio.Dialogs (Strings.GetString(key, index,
    /// fallback)) are the tree's localization (WelreLio.___xx_xxx_________xx_x__.Localization.GetText, as the
    /// Localizations' Strings.Get hands on to it).
    /// </summary>
    internal static class Strings
    {
        public static string GetString(string key, int index, bool useFallback) => Localization.GetText(key, index, useFallback);
    }
}
