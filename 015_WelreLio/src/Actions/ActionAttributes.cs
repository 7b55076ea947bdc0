// Gap: [ActionId("Attachment.Decrypt")] and [Action("Edit.Undo")] mark the actions of the desktop
// (WelreLio.Desktop.Actions, .AppActions, .EditActions, .Actions.Attachment, .Shell.Actions, .UI.Plugins.Tables.Actions ...);
// declared nowhere. Each names the action the class stands for.
using System;

namespace WelreLio
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ActionIdAttribute : Attribute
    {
        public ActionIdAttribute(string id)
        {
            Id = id;
        }

        public string Id { get; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ActionAttribute : Attribute
    {
        public ActionAttribute(string id)
        {
            Id = id;
        }

        public string Id { get; }
    }
}
