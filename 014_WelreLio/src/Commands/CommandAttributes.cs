// Gap: the command classes of the desktop (015) are marked [Command("..")], [CommandId("..")], [CommandName("..")];
// the attributes are defined nowhere. Each names the command the class stands for; [CommandId] and [CommandName] are
// [Command] under other names.
global using CommandIdAttribute = WelreLio.CommandAttribute;
global using CommandNameAttribute = WelreLio.CommandAttribute;
using System;

namespace WelreLio
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class CommandAttribute : Attribute
    {
        public CommandAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
