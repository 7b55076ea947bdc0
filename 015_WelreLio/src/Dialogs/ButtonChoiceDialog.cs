/*
 * Turns labels into dialog buttons. Each click, and the default action, closes the dialog with the
 * clicked label as Result, unless CanClose says no.
 */
using Xwt;

namespace WelreLio.Dialogs;

public class ButtonChoiceDialog : DialogBase
{
    public ButtonChoiceDialog()
    {
    }

    public void SetButtons(string defaultLabel, params string[] otherLabels)
    {
        DefaultButton = new ThemedButton(defaultLabel);
        // IsDefault is set only on Windows or on macOS with an OS major version of 14 or higher;
        // elsewhere it is left as it was.
        if (Shared.Platform.IsWindows || (Shared.Platform.IsMac && System.Environment.OSVersion.Version.Major >= 14))
        {
            DefaultButton.IsDefault = true;
        }
        DefaultAction = delegate
        {
            CloseWith(DefaultButton.Label);
        };
        DefaultButton.Clicked += delegate
        {
            CloseWith(DefaultButton.Label);
        };
        Button[] array = new Button[otherLabels.Length];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = new ThemedButton(otherLabels[i]);
            // A local copy is made on each pass so every handler closes with its own button's
            // label.
            string label = array[i].Label;
            array[i].Clicked += delegate
            {
                CloseWith(label);
            };
            ExtraButtons.Add(array[i]);
        }
    }

    /// <summary>
    /// A subclass returning false here keeps the dialog open and leaves Result unset for every
    /// button and the default action.
    /// </summary>
    public virtual bool CanClose
    {
        get
        {
            return true;
        }
    }

    private void CloseWith(string label)
    {
        if (CanClose)
        {
            Result = label;
            Close();
        }
    }
}
