// Gap: [CommandDescription("Brain.Sync")] and [CommandDescriptor("Brain.OpenBrain")] mark commands of
// WelreLio.Desktop.Commands in two of its copies, as [Command]/[CommandId] do in the others; declared nowhere.
// Each names the command the class stands for; the command manager registers the class under it.
using System;

namespace WelreLio.Desktop.Commands
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class CommandDescriptionAttribute : Attribute
    {
        public CommandDescriptionAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class CommandDescriptorAttribute : Attribute
    {
        public CommandDescriptorAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
