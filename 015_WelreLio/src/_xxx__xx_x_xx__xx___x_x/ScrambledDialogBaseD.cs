// Join: this folder's window base __xxxx_xx_x__x___x_x_xx (ButtonDialog.cs, GuardedWindow in __x.cs, the import and report
// dialogs ...), declared nowhere under this name. Token alignment of ButtonDialog.cs against its twin Dialogs/DialogWindow.cs
// (72%) pairs the base with WindowBase (the dialog base whose button row DialogBase lays out) and its members with
// WindowBase's: __xxx_x__xxx_xxx_x_x_x is DefaultButton, __x_____xxx_x_x_____xxx_ DefaultAction, sy CancelButton,
// __x_x______x__xxxxxxxxxx Buttons, _x_x_x__xx_xxxxx_xxxx___ LeftButtons (AddExtraButton's row) and _xx_x_x_x__x__x__x_xx_x()
// runs CancelAction. WindowBase derives from BaseWindow, which the global alias of this name (ScrambledWindowBases.cs) names,
// so the blocking windows of this folder keep ShouldBlockUI.
using System;
using System.Collections.Generic;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public class __xxxx_xx_x__x___x_x_xx : WelreLio.Dialogs.WindowBase
    {
        protected Xwt.Button __xxx_x__xxx_xxx_x_x_x { get => DefaultButton; set => DefaultButton = value; }

        protected Action __x_____xxx_x_x_____xxx_ { get => DefaultAction; set => DefaultAction = value; }

        protected Xwt.Button sy { get => CancelButton; set => CancelButton = value; }

        protected List<Xwt.Button> __x_x______x__xxxxxxxxxx => Buttons;

        protected List<Xwt.Button> _x_x_x__xx_xxxxx_xxxx___ => LeftButtons;

        protected void _xx_x_x_x__x__x__x_xx_x() => CancelAction();
    }
}
