/*
 * Lets the user pick one image file and sets it as the current brain's icon, using a temporary
 * BrainSession opened and closed around the call. The file filter differs on Windows and on other
 * systems, and its label and extensions are built by the local Decode helper. A cancelled dialog
 * or empty file name leaves the brain unchanged.
 */
using Xwt;
using WelreLio.Core;
using WelreLio.Model;
using Brain = WelreLio.Model.Brain;

namespace WelreLio.Desktop.Commands
{
    [CommandId("Brain.SetBrainIcon")]
    public class SetBrainIconCommand : BrainCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return HasBrain && !CurrentBrain.IsReadOnly && CanEdit;
        }

        public override bool IsVisible(CommandContext context)
        {
            return HasBrain;
        }

        protected override void Execute(CommandContext context)
        {
            // The brain is captured before the modal dialog, so the icon goes to the brain that
            // was current when the command started.
            Brain brain = CurrentBrain;
            OpenFileDialog openFileDialog = new OpenFileDialog(Localizer.GetText(Decode("", "\u0091\u0018sPQ"), 0, false));
            openFileDialog.Multiselect = false;
            FileDialogFilter item;
            if (SystemInfo.IsWindows)
            {
                item = new FileDialogFilter(Decode("ÃüùøÃÞ", "Í'¼Øsø<\u009B\u00A0\u0083¯*K"), new string[]
                {
                    Decode("", "\u009ER3>¿à@6ËS\u0013\u0097¬"),
                    Decode("Ôµ©´", "µ\u0086y\tK"),
                    Decode("Î««", "#;ðo¡W5È")
                });
            }
            else
            {
                item = new FileDialogFilter(Decode("", "ÏÞËã\u009Añ´y\u008BD¢Ã"), new string[]
                {
                    Decode("Ñ-`a\u007F", "®±ÄÖ'\u0012¯="),
                    Decode("", "\u000BF´Ë\u009DõÞ\u0088"),
                    Decode("\u009B\u0096Ï¨ª", "¾\u0013Ô\u000BúÊ¢ûÓ¦")
                });
            }
            openFileDialog.Filters.Add(item);
            // Making the only filter active limits the initial listing to its extensions.
            openFileDialog.ActiveFilter = item;
            string fileName = null;
            if (openFileDialog.Run())
            {
                fileName = openFileDialog.FileName;
            }
            // Both a cancelled dialog and an empty selection skip opening a session.
            if (!string.IsNullOrEmpty(fileName))
            {
                BrainSession session = (BrainSession)App.Services.Get<IBrainSession>();
                session.Open(brain, null, false);
                session.SetBrainIcon(fileName);
                session.Close(false);
            }
        }

        /// <summary>
        /// Same XOR routine as in AssignGuidCommand: each position i uses the mask (sum of the
        /// key's first four chars + 7*i) mod 255.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char num = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ (num + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
