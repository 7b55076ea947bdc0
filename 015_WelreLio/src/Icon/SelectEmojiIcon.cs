/*
 * Command that opens the platform emoji picker for an ordinary, type or tag thought in the main
 * window, and is hidden whenever ink support is on. Its selected, disabled and locked states all
 * mirror the ShowEmojiIcon setting. On its first run for each command instance it also shows a
 * message dialog after the picker opens.
 */
namespace WelreLio.Icon
{
    using System;
    using WelreLio.Data;

    [UiCommandType("Icon.SelectEmojiIcon")]
    public class SelectEmojiIcon : UiCommandBase
    {
        /// <summary>
        /// Set after the first execution so the message dialog appears once per command instance;
        /// nothing resets it.
        /// </summary>
        private bool _isInitialized;

        public override bool CanExecute(CommandContext context)
        {
            if (!this.IsVisible(context) || !IsEnabled)
            {
                return false;
            }

            return true;
        }

        public override bool IsVisible(CommandContext context)
        {
            if (SystemInfo.InkSupport)
            {
                return false;
            }

            // Casts Model to Thought, so a model of another type throws here; only the three
            // listed kinds make the command visible.
            return IsMainWindowCommand && ((Thought)Model).Kind is ThoughtKind.Normal or ThoughtKind.Type or ThoughtKind.Tag;
        }

        public override bool IsSelected => SystemInfo.ShowEmojiIcon;

        public override bool IsDisabled => SystemInfo.ShowEmojiIcon;

        public override bool IsLocked => SystemInfo.ShowEmojiIcon;

        protected override void ExecuteImpl(CommandContext commandContext)
        {
            Platform.EmojiPicker.Show();

            if (_isInitialized)
            {
                return;
            }

            Platform.Dialogs.ShowMessage(
                Localization.GetText("Preferences: Appearance", 0, false),
                Localization.GetText(Decode("ãÇÔÐ¬\u00ADÿ\u0091¼\u0089\u0083Ú¾{z}yvHhYT( \u0014%1\u0015", "\u0003ø>mZ¹\u000BNV¯\u000E\u0089¡"), 1, false),
                new string[] { Localization.GetText(Decode("QoU\\@X\u0013\u000B\0", "}Ä;\u0095L\u0005PÇ"), 0, false) });
            _isInitialized = true;
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, so a shorter key throws; character
        /// i is XORed with (seed + 7i) % 255, because % binds tighter than ^. Example: seed 300 and
        /// i = 2 give 314 % 255 = 59.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
