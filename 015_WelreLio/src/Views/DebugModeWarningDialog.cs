/*
 * Builds and runs a modal confirmation for switching the application's debug mode.
 * ConfirmDebugModeChange opens the dialog only when its argument matches the stored setting. When
 * Run returns the expected localized label, it applies the switch to both App.Settings and
 * App.Shell. Every visible text is a resource key recovered at runtime through Unscramble and then
 * looked up in BrainLanguages.
 */
using WelreLio.Localizations;
using Xwt;

namespace WelreLio.Views
{
    /// <summary>
    /// Warns the user that he is changing an important setting
    /// </summary>
    public class DebugModeWarningDialog : BrainDialog
    {
        CheckBox dontAskAgainCheckBox;
        /// <summary>
        /// Chooses which of the two question texts BuildContent shows.
        /// </summary>
        readonly bool debugModeActive;

        public DebugModeWarningDialog (bool debugModeActive)
        {
            this.debugModeActive = debugModeActive;
            App.Shell.RegisterWindow (this, true);
            BuildContent ();
        }


        void BuildContent ()
        {
            Title = BrainLanguages.GetString (Unscramble ("", "\u0014bû8\u009D"), 0, false);
            Width = 450;
            SetInfo (BrainLanguages.GetString (Unscramble ("\t'-\u0014\u0008\0[%æù", ""), 0, false),
                new string[] { BrainLanguages.GetString (Unscramble ("ÂòúáóÍ\u0084ÿ×", "3~|Rq`\u0083M¶YÀ"), 0, false) });
            VBox box = new VBox (){
                Spacing = 20
            };
            Content = box;
            BrainLabel question = new BrainLabel (
                BrainLanguages.GetString (
                    debugModeActive ?
                        Unscramble ("pR#%?0p\"\u001E\u0012\néáìåÙÖÂÄÜ²\u0093«¦¨Í¹\u0084\u009Bcb}f", "")
                        :
                        Unscramble ("\u007F+(<89K+\u0001\u001BñàæõîàÙÛÏ¥µ\u009A°¯\u0097Ä·\u0099ik{gy", ""),
                    0, false)
            );
            box.PackStart (question);
            HBox hbox = new HBox ();
            box.PackStart (hbox);

            BrainButton noButton = new BrainButton (BrainLanguages.GetString (Unscramble ("", ""), 0, false));
            noButton.Clicked += delegate
            {
                // Shows a message without changing any setting.
                App.Shell.ShowMessage (
                    Unscramble ("dgnQ[\u0015\u0019\u00123<%w\u0014\u000F\u000B\u0017\u000Eâãÿ¶üÉÀ\u009Bß\u00ADª£ø©\u008C\u0082\u0097\u0095uz=plD\\[S\";b2/\r\u001D\u0017\u000B\u00ADîýæéÆ", "{TZáuÅDÇî÷\u0093")
                );
            };
            hbox.PackStart (noButton);
            dontAskAgainCheckBox = new BrainCheckBox (BrainLanguages.GetString (Unscramble ("+\u001F\u001Cèäõ·çÕÏÅÔª©¢\u009C\u00AD\u008F\u009B\u0091\u0089Wobl1bBzT6\u001B5:7\u000B\u00082\u001Dàáá", "p{m\u0016k¢®hiç"), 0, false));
            dontAskAgainCheckBox.Toggled += delegate
            {
                // Writes the preference on every toggle, so it is stored whatever the dialog's
                // outcome.
                App.Settings.DoNotAskAgain = dontAskAgainCheckBox.State == CheckBoxState.On;
            };
            box.PackStart (dontAskAgainCheckBox);
        }

        internal static void ConfirmDebugModeChange (bool debugModeOn)
        {
            // True when the argument equals the current DebugMode. For example, passing true while
            // DebugMode is already true shows the dialog, while true with DebugMode false does
            // nothing.
            if (debugModeOn && App.Settings.DebugMode || !debugModeOn && !App.Settings.DebugMode)
            {
                DebugModeWarningDialog dialog = new DebugModeWarningDialog (debugModeOn);
                if (dialog.Run (DialogPlacement.Center) == BrainLanguages.GetString (Unscramble ("x4<;93J2\u0017\n", "\u009AeôE\\S\u001A"), 0, false))
                {
                    // Confirming stores the opposite of the argument, so passing true ends with
                    // debug mode off, and the shell is kept in step with the stored setting.
                    App.Settings.DebugMode = !debugModeOn;
                    App.Shell.SetDebugMode (!debugModeOn);
                }
            }
        }


        /// <summary>
        /// Keyed XOR transform, so the same call both scrambles and unscrambles a text.
        /// </summary>
        static string Unscramble (string text, string key)
        {
            // The seed is the sum of the first four key characters, truncated to a char.
            char seed = (char)(key [0] + key [1] + key [2] +
                              key [3]);
            var array = text.ToCharArray ();
            for (int i = 0; i < array.Length; i++)
            {
                // Each character is XORed with a mask that grows by 7 per position, modulo 255.
                // With seed 100, position 2 uses (100 + 14) % 255 = 114.
                array [i] = (char)(array [i] ^ ((seed + i * 7) % 255));
            }

            return new string (array);
        }
    }
}
