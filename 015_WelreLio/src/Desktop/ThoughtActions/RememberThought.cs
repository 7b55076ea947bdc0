/*
 * Offers to bring back a forgotten thought. The action is visible only when there is a current
 * thought whose record has a forgotten timestamp. It is enabled only if that thought is also not
 * locked. Execute tells the brain to remember the thought and then refreshes the forgotten list
 * when one exists.
 */
using WelreLio.Core;
using WelreLio.Core.Entities;

namespace WelreLio.Desktop.ThoughtActions
{
    [ATransmitTag("Thought.RememberThought")]
    public class RememberThought : BaseThoughtAction
    {
        public override bool IsEnabled(ThoughtActionContext context)
        {
            return this.IsVisible(context) && !BaseThoughtAction.Brain.IsThoughtLocked(BaseThoughtAction.CurrentThought.Id);
        }

        public override bool IsVisible(ThoughtActionContext context)
        {
            if (!BaseThoughtAction.HasCurrentThought)
            {
                return false;
            }
            // A null Thought from the lookup hides the action instead of throwing.
            Thought thought = BaseThoughtAction.Brain.FindThought(BaseThoughtAction.CurrentThought.Id).Thought;
            if (thought != null)
            {
                return thought.ForgottenDateTime != null;
            }
            return false;
        }

        public override string GetText(ThoughtActionContext context)
        {
            // The translation key is a decoded prefix plus ActionName, and the current thought's
            // name is its argument, or an empty string when there is no current thought.
            return LanguageDatabase.Translate(DecodeString("ÜÉÀÙÚ¬\u00ADþ", ".¿;v¥à\re\u0002") + ActionName, BaseThoughtAction.CurrentThought == null ? "" : BaseThoughtAction.CurrentThought.Name);
        }

        protected override void Execute(ThoughtActionContext context)
        {
            // The refresh comes after Remember, so the list is rebuilt from the updated brain.
            BaseThoughtAction.Brain.Remember(BaseThoughtAction.CurrentThought.Id);
            if (BaseThoughtAction.Brain.ForgottenList != null)
            {
                BaseThoughtAction.Brain.ForgottenList.Refresh();
            }
        }

        /// <summary>
        /// This is the same per-character XOR decoder used by the other actions, with its mask
        /// taken from the sum of the first four key characters.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
