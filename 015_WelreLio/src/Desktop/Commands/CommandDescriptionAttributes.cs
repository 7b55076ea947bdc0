// Gap: [CommandDescription("Brain.Sync")] marks commands of WelreLio.Desktop.Commands in one of its copies, as
// [Command]/[CommandId] do in the others; declared nowhere. It names the command the class stands for; the command
// manager registers the class under it: it is the built command attribute (014 Commands/CommandAttributes.cs) under
// another name.
global using CommandDescriptionAttribute = WelreLio.CommandAttribute;
