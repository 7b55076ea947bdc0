// Join: AppCommand's members under the names the commands of _xxx_xxxx_xxxxx_x__x___/ override and read (as their readable twins name them:
// Desktop/Commands/BackupToBrainArchiveCommand.cs: CanExecute, IsVisible, Execute; NotesThemeCommand.cs with
// Desktop/Options/NotesThemeCommand.cs: CreatesUndo, RestoresFocus; JustifyRowLeftCommand.cs with Ui/Plugins/Tables/Actions/JustifyRowLeft.cs:
// Title, ToolTip; with Brains.__x__x__xxxx_x_x_x_____x.cs
// against Desktop/Commands/BrainCommand.cs: ActiveSession). The readable members run through them.
namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        public virtual bool __xxxx_xxx__x__xxx____x_(CommandContext context) => IsEnabledInternal(MenuCommand.ActiveBrainScreen);

        public virtual bool _x_xx___xx_xxxx_x_xx(CommandContext context) => IsVisibleInternal(MenuCommand.ActiveBrainScreen);

        protected virtual void ___x_xx___x__xx_x__x_xx_(CommandContext context) => OnExecute(context);

        public virtual bool _x__x_x_x__x__xxxxxx__xx => true;

        public virtual bool _x_xx_xxxx_xxx__x_xxxxxx => false;

        public virtual string _x_xxx__x__xxx___xx_x__ => Name;

        public virtual string _x____xx___x___xxxx_xxx => Description;
    }
}
