// Join: [CommandDescriptor("Brain.Import")] (Commands/Import.cs) marks a desktop command by its name; it is
// [Command] (014 Commands/CommandAttributes.cs) under another name, which AppCommand.GetName reads.
global using CommandDescriptorAttribute = WelreLio.CommandAttribute;
