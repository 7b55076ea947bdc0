/*
 * Restores a forgotten thought. The command is enabled only when the active thought's brain entry
 * has a forgotten date. It is visible only when the workspace's access rules also allow editing
 * for the item's shared flag and id. Execute un-forgets the thought in the brain and then
 * refreshes the forgotten list if one is loaded.
 */
using WelreLio.Core;
using WelreLio.Core.Model;

namespace WelreLio.Commands.ThoughtContextSpecific
{
    /// <summary>
    /// Remember (Un-forget) a forgotten thought.
    /// </summary>
    [CommandId("Thought.RememberThought")]
    public class RememberThought : AppCommand
    {
        /// <inheritdoc/>
        public override bool IsVisible(CommandContext context)
        {
            // IsEnabled runs first, so the access check is reached only with an active, forgotten
            // thought.
            return IsEnabled(context) && Workspace.Access.CanEdit(ActiveItem.IsShared, ActiveItem.Id);
        }

        /// <inheritdoc/>
        public override bool IsEnabled(CommandContext context)
        {
            if (!HasActiveThought)
            {
                return false;
            }

            // The thought is read from the brain entry for the id rather than from ActiveItem; a
            // non-null ForgottenDateTime is what marks it as forgotten.
            Thought thought = Brain.GetEntry(ActiveItem.Id).Thought;
            return thought is not null && thought.ForgottenDateTime is not null;
        }

        /// <inheritdoc/>
        public override string GetCaption(CommandContext context)
        {
            // The localization key is a decoded prefix followed by NameSuffix. The item's name is
            // the single text argument, or an empty string when there is no active item.
            return Localizer.GetText(Decode("äÁØÑ¢¤µö", "¤I\u001A\u009F©·±") + NameSuffix, new string[] { ActiveItem is null ? "" : ActiveItem.Name });
        }

        /// <inheritdoc/>
        protected override void Execute(CommandContext context)
        {
            Brain.RememberThought(ActiveItem.Id);
            if (Brain.ForgottenList is not null)
            {
                Brain.ForgottenList.Refresh();
            }
        }

        /// <summary>
        /// Each character is XORed with (seed + 7 × position) % 255, where seed is the char sum of
        /// the key's first four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = text.ToCharArray();
            for (int position = 0; position < characters.Length; position++)
            {
                int mask = (seed + position * 7) % 255;
                characters[position] = (char)(characters[position] ^ mask);
            }
            return new string(characters);
        }
    }
}
