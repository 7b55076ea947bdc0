// Joins for CannotDeleteMountcludeDialog (this folder):
// - its base InfoDialog (Title, Width, Content and SetDescription(label)), declared nowhere: the one-label call is the
//   dialog's button row, as the built button dialog ___xx_____xx_xx____x__ sets it (its ___x____x___x_x_xxx_____, the SetButtons of its
//   readable copy Dialogs/ButtonChoiceDialog.cs: each button closes the dialog with its
//   label as the result), the call the like dialogs ExcludedFileAskDialog (Buttons) and ColorSchemeDialog
//   (SetDescription, with a default label and others) make under these names;
// - UserPreferences.Current, the user's preferences: the built preferences class __x_xxxxxx__x__xx____x_, whose instance
//   the start resolves (StartupGap.cs); the dialog's don't-show-again flag is not among its stored values (their keys
//   are hidden text), so it is kept for the session, as the folder ____x_xxx__xxx___x_x_ keeps its ignored ids.
global using UserPreferences = WelreLio._xxxxx_xx____x___x_____.__x_xxxxxx__x__xx____x_;

namespace WelreLio.CommonUI
{
    public class InfoDialog : WelreLio._xx_x_xx___xxxx_xxxxxx_x.___xx_____xx_xx____x__
    {
        public void SetDescription(string defaultLabel, params string[] otherLabels) => ___x____x___x_x_xxx_____(defaultLabel, otherLabels);
    }
}

namespace WelreLio._xxxxx_xx____x___x_____
{
    public partial class __x_xxxxxx__x__xx____x_
    {
        public static __x_xxxxxx__x__xx____x_ Current => _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_;

        public bool DontShowCannotDeleteMountcludeAgain { get; set; }
    }
}
