/*
 * Command that opens the link dialog for the link held as its model, available whenever the model
 * is valid. It uses the existing-link initializer when the main view has a link entry for its
 * current thought and the plain one otherwise; the entry is only tested and never passed on. Its
 * title text is produced by the private Decode helper.
 */
namespace WelreLio.Links
{
    using Xwt;
    using WelreLio.Data;

    [UiCommandType("Link.ShowLinkProperties")]
    public class ShowLinkProperties : UiCommandBase
    {
        public override bool CanExecute(CommandContext context)
        {
            return IsModelValid;
        }

        /// <summary>
        /// Decoded again on every read, since the property has no backing field.
        /// </summary>
        public override string TitleText => Decode("¿kf\u007FxNC\0wN\"#?v\u0013\u000F\u0003\u001F+ðæàòìÑÅÖÉ", "YÅÔ\tp\u001B");

        protected override void ExecuteImpl(CommandContext commandContext)
        {
            var form = new LinkDialog(Instance, Brains, null, (LinkInfo)Model, false, null);
            UIContext.MainView.GetLinkEntry(UIContext.MainView.CurrentThought.Id, out LinkEntry entry);
            if (entry != null)
            {
                form.InitializeExisting();
            }
            else
            {
                form.Initialize();
            }

            form.Show();
        }

        /// <summary>
        /// Same scheme as the emoji command: the seed is the sum of the first four key characters,
        /// so shorter keys throw, and each character i is XORed with (seed + 7i) % 255.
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
