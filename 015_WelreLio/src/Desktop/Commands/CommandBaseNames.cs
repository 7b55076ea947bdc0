// The command base AppCommand (WelreLio.Desktop.Commands) is named bare by commands and option panels in the
// neighbouring namespaces (WelreLio.Desktop.Options, .NotesCommands, .SelectionCommands, WelreLio.Commands.*),
// and CommandBase by the twin copies of the same commands (UpgradeCommand.cs is Application.Upgrade.cs ...).
global using AppCommand = WelreLio.Desktop.Commands.AppCommand;
global using CommandBase = WelreLio.Desktop.Commands.AppCommand;
// The option panels' commands (Desktop/Options: CanExecute(CommandParameter parameter) ...) and a few twins take the
// command's context as CommandParameter.
global using CommandParameter = WelreLio.CommandContext;
