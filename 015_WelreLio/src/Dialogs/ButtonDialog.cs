/*
 * Builds a dialog's buttons from a list of texts and closes it with the clicked button's label as
 * `Result`. Every click, and `DefaultAction`, goes through `CloseWithResult`, which checks
 * `CanClose` first, so a subclass that overrides it can keep the dialog open.
 */
using System;
using WelreLio.UI;

namespace WelreLio.Dialogs
{
    public class ButtonDialog : DialogBase
    {
        public ButtonDialog()
        {
        }

        public void SetButtons(string defaultButtonText, params string[] otherButtonTexts)
        {
            DefaultButton = new ThemedButton(defaultButtonText);
            // `IsDefault` is set only on Windows, or on Mac when the OS major version is 14 or
            // higher.
            if (WelreLio.Common.PlatformInfo.IsWindows || (WelreLio.Common.PlatformInfo.IsMac && Environment.OSVersion.Version.Major >= 14))
                DefaultButton.IsDefault = true;

            DefaultAction = delegate
            {
                CloseWithResult(DefaultButton.Label);
            };

            DefaultButton.Clicked += delegate
            {
                CloseWithResult(DefaultButton.Label);
            };

            global::Xwt.Button[] array = new global::Xwt.Button[otherButtonTexts.Length];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = new ThemedButton(otherButtonTexts[i]);
                // The label is copied into a per-iteration local because `i` is one variable
                // shared by every iteration. A handler that read `array[i]` would run after the
                // loop, when `i` equals `array.Length`, and index out of range.
                string buttonText = array[i].Label;
                array[i].Clicked += delegate
                {
                    CloseWithResult(buttonText);
                };
                Buttons.Add(array[i]);
            }
        }

        public virtual bool CanClose
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// When `CanClose` is false, `Result` stays unchanged and the dialog stays open.
        /// </summary>
        private void CloseWithResult(string result)
        {
            if (!CanClose)
                return;
            Result = result;
            Close();
        }
    }
}
