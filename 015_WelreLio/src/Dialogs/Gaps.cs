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
// name. align.py pairs OptionsDialog.2.cs with its scrambled copy _x_x__xxx_x____xxx_x_xx/OptionsDialog.cs (89%):
// there the base is _x__xx__xx______x_xx_xxx, whose OK and button calls are the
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
