// Gap: the command manager's register of commands (CommandManager.Commands, Get<T>()), called by
// the shortcut editor, views and commands and declared nowhere. Every AppCommand class of the program (and of
// an assembly built on it) that is marked [Command]/[CommandId]/[CommandName] ... is registered once, under that
// name, on first use; where copies of one command carry one name, the copy whose class name sorts first holds it
// (the others are reached by their type, Get<T>()). The desktop's actions are commands under another base name
// (Desktop/Actions/ActionBase.cs) and are held the same way; where an action and a command carry one name
// (Thought.SetDynamicWallpaper, Thought.RemoveDynamicWallpaper), the command keeps it, as it held it before.
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Desktop.Commands;

namespace WelreLio.Desktop
{
    public partial class CommandManager
    {
        private static Dictionary<string, AppCommand> _commands;

        private static List<AppCommand> _all;

        /// <summary>Every command class, one instance each, copies of one command included.</summary>
        private static List<AppCommand> All => _all ??= AppDomain.CurrentDomain.GetAssemblies()
            .Where(assembly => assembly == typeof(AppCommand).Assembly
                || assembly.GetReferencedAssemblies().Any(name => name.FullName == typeof(AppCommand).Assembly.FullName))
            .SelectMany(assembly => assembly.GetTypes())
            .OrderBy(type => typeof(Actions.ActionBase).IsAssignableFrom(type))
            .ThenBy(type => type.FullName, StringComparer.Ordinal)
            .Where(type => typeof(AppCommand).IsAssignableFrom(type) && !type.IsAbstract && AppCommand.GetName(type) != null
                && type.GetConstructor(Type.EmptyTypes) != null)
            .Select(type => (AppCommand)Activator.CreateInstance(type))
            .ToList();

        private static Dictionary<string, AppCommand> Registered => _commands ??= All
            .GroupBy(command => command.Name)
            .ToDictionary(group => group.Key, group => group.First());

        public static IEnumerable<AppCommand> Commands => Registered.Values;

        public static AppCommand Get(string name)
        {
            return name != null && Registered.TryGetValue(name, out AppCommand command) ? command : null;
        }

        public static T Get<T>() where T : AppCommand
        {
            return All.OfType<T>().FirstOrDefault();
        }

        /// <summary>Runs the command registered under the name; answers whether it ran.</summary>
        public static bool Execute(string name, CommandContext context)
        {
            AppCommand command = Get(name);
            return command != null && command.Run(context);
        }
    }
}
