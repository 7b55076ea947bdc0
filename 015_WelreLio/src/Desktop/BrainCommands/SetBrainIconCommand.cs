/*
 * Lets the user pick one image file and stores it as the current brain's icon through the brain
 * database. The file filter is built from different encoded arguments on Mac than on other
 * platforms, decoded by the same routine as the dialog title.
 */
using Xwt;
using WelreLio.Desktop.BrainCommands;

namespace WelreLio.Desktop.BrainCommands
{
    [BrainMenuId("Brain.SetBrainIcon")]
    public class SetBrainIconCommand : ABrainExplorerMenuCommand
    {
        public override bool IsEnabled(BrainMenuCommandContext context)
        {
            return
            HasBrain &&
            !CurrentBrain.IsReadOnly &&
            IsLocalEditableBrain;
        }

        public override bool IsVisible(BrainMenuCommandContext context)
        {
            return HasBrain;
        }

        protected override void Execute(BrainMenuCommandContext context)
        {
            // The brain is captured before the dialog runs, so the icon goes to the brain that was
            // current when the command started.
            var brain = CurrentBrain;
            var openFileDialog = new OpenFileDialog(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "_uéz;~b\u0082\u0084Ø;"), 0, false));
            openFileDialog.Multiselect = false;
            FileDialogFilter filter;
            if (WelreLio.Common.Platform.IsMac)
            {
                filter = new FileDialogFilter(Decode("", "»Ç\u00940\u0005Äæ²o"),
                Decode("áâþ", "Õö\u0098&5c\u008Ag"),
                Decode("", "]ÀK{\u0007ì´[\u008E"),
                Decode("sdv", "éúÇV»3ËHS¹æÚi"));
            }
            else
            {
                filter = new FileDialogFilter(Decode("µiju|S", "3t\u00AD§\u001B,%q¤\u0018¨+"),
                Decode("¢¡üíÃ", "\u0017NÕMh"),
                Decode("àÿ²¯\u0083\u008A", "yÜ,HS9\u009D\u0081NA©"),
                Decode("\u001C\u00134%5", ""));
            }
            openFileDialog.Filters.Add(filter);
            // The filter is both added and made active, so the dialog opens with it applied.
            openFileDialog.ActiveFilter = filter;
            string fileName = null;
            // If Run returns false, fileName stays null, and a null or empty name skips all
            // database work.
            if (openFileDialog.Run())
            {
                fileName = openFileDialog.FileName;
            }

            if (!string.IsNullOrEmpty(fileName))
            {
                // The database is opened only after a file has been chosen, then SetIcon and Close
                // follow in sequence.
                var database = App.Services.Resolve<WelreLio.Model.BrainDatabase>();
                database.Open(brain);
                database.SetIcon(fileName);
                database.Close(false);
            }
        }

        /// <summary>
        /// Same transform as the GUID command's Decode: each char is XOR-ed with (seed + 7 × index)
        /// mod 255, seed being the first four key chars summed; for example, seed 50 at index 3
        /// uses 71.
        /// </summary>
        static string Decode(string text, string key)
        {
            char[] chars = text.ToCharArray();
            char seed = (char)(key[0] + key[1] + key[2] + key[3]); ;
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
