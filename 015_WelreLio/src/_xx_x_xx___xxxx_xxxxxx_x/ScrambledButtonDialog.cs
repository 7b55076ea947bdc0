// Gap: the dialog base _x___x__xxxxxxxxx__x_ that this folder's option dialogs derive from (About_CommonDialog.cs,
// _xxx_xxxxxxxx__x___xx.cs, _xx_xxxxxxxx___xx_x_xx.cs, ImportSkiaAnkiDeckForm.Form.cs ...) is declared nowhere. Its
// callers add an OK button that runs an action (with a label, or the default one) and a Cancel button, over the built
// dialog window _x_x__x____x_x_xx_xx_x_, whose OK button and button row they then read: the readable twins name it
// ButtonDialog (Desktop/ButtonDialog.cs: AddOkButton, AddCancelButton). The default labels are the localized texts.
using System;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class _x___x__xxxxxxxxx__x_ : WelreLio.Dialogs.DialogBase
    {
        /// <summary>Adds the OK button, with the default label, running the given action.</summary>
        public void _x___xxx_xxxxxxxxx_x_xx_(Action onOk) =>
            _x___xxx_xxxxxxxxx_x_xx_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText("", 0, false), onOk);

        /// <summary>Adds the OK button with a label, running the given action.</summary>
        public void _x___xxx_xxxxxxxxx_x_xx_(string label, Action onOk)
        {
            this.primaryButton = new ______x_xx____x__x__xx_(label);
#pragma warning disable CS0429
            if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows || (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs && Environment.OSVersion.Version.Major >= 14))
                this.primaryButton.IsDefault = true;
#pragma warning restore CS0429
            this.primaryButton.Clicked += delegate { onOk(); };
            this.acceptAction = onOk;
        }

        /// <summary>Adds the Cancel button: it closes the dialog.</summary>
        public void _xx_x__x_x_______xx_x_xx()
        {
            var cancelButton = new ______x_xx____x__x__xx_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText("", 0, false));
            cancelButton.Clicked += delegate { Close(); };
            this.buttons.Add(cancelButton);
        }
    }
}
