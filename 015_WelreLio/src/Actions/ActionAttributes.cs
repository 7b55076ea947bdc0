// Gap: [ActionId("Attachment.Decrypt")] and [Action("Edit.Undo")] mark the actions of the desktop
// (WelreLio.Desktop.Actions, .AppActions, .EditActions, .Actions.Attachment, .Shell.Actions, .UI.Plugins.Tables.Actions ...);
// declared nowhere. Each names the action the class stands for. [ActionId], [ActionExport], [ActionType] and
// [WelreLioActionAttribute] (Desktop/Actions) are [Action] under other names.
global using ActionIdAttribute = WelreLio.ActionAttribute;
global using ActionExportAttribute = WelreLio.ActionAttribute;
global using WelreLioActionAttribute = WelreLio.ActionAttribute;
using System;

namespace WelreLio
{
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
