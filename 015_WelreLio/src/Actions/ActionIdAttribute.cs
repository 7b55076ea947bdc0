// Gap: [ActionId("Attachment.Decrypt")] marks the actions of the desktop (WelreLio.Desktop.Actions, .Actions.Attachment,
// .Commands.Attachments, .UI.Plugins.Tables.Actions ...); declared nowhere. It names the action the class stands for.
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
}
