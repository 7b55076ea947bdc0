// Join: the desktop's command classes in the scrambled folders (_xxxx__x_xxx_x_x_x___x__ ...) and DesktopXwt/CrossPlatform carry these
// names for the command attribute and the command context; their twins (e.g. DesktopXwt/CrossPlatform/Edit.Undo.cs and
// Desktop/Commands/UndoCommand.cs) name them Command and CommandContext, which stand in the core (014_WelreLio/src/Commands).
global using _xx__xxx______x_____x_xx = WelreLio.CommandAttribute;
global using ___________x_xxxxx_xx_x = WelreLio.CommandContext;
// The command base of the scrambled folders: its overrides and statics line up with AppCommand's (DesktopXwt/CrossPlatform/Edit.Undo.cs
// against Desktop/Commands/UndoCommand.cs: CanExecute, OnExecute, GetTitle, RecordsUndo).
global using ____xx___x__x__xxxxxxx__ = WelreLio.Desktop.Commands.AppCommand;
