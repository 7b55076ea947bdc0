/*
 * Menu command that shows the assistant in the property browser, not for its first target, and
 * then synchronously creates an empty document with default settings, whose key list holds only
 * the assistant's target GUID.
 */
using System;
using System.Collections.Generic;
using WelreLio.CoreUi;

namespace WelreLio.Commands.Notes
{
    [Command("Notes.CreateDocument")]
    public class CreateDocument : TextAssistantCommandBase
    {
        public override void Run(TextAssistant parent)
        {
            parent.OpenInPropertyBrowser(forFirstTarget: false);
            List<Guid> keyring = new();
            keyring.Add(parent.TargetGuid);
            var command = new NewEmptyDocument(Tb.Nb, keyring, Tb.DocumentDefaults.Create());
            command.DoSynchronously(Tb.RethrowAll);
        }
    }
}
