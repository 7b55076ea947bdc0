// Gap: [CommandDescription("Brain.Sync")] and [CommandDescriptor("Brain.OpenBrain")] mark commands of
// WelreLio.Desktop.Commands in two of its copies, as [Command]/[CommandId] do in the others; declared nowhere.
// Each names the command the class stands for; the command manager registers the class under it: each is the built
// command attribute (014 Commands/CommandAttributes.cs) under another name.
global using CommandDescriptionAttribute = WelreLio.CommandAttribute;
global using CommandDescriptorAttribute = WelreLio.CommandAttribute;
