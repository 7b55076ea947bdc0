// Join: this folder's window base _xx_xx_xx_x__x_x___x_xxx (the dialog base _xx__x___xx____xx__x_x.cs, ActiveLicenseWindow.cs,
// the guarded window _xxxxx____xx_xx________x.cs ...), declared nowhere under this name.
// _xx__x___xx____xx__x_x.cs, set against its twin Dialogs/DialogWindow.cs, pairs the base with WindowBase (the dialog base whose
// button row DialogBase lays out) and, member by member, __x_xx_xx_xx_xxx__xx__xx with DefaultButton,
// __x___xxxxxxxxx_x_x___ with DefaultAction, sy with CancelButton, _xx_xxx_x__x_____x_xx_x_ with Buttons,
// _xx____xxx___xx_xxxx_xx with LeftButtons (AddLeftButton's row) and _xx___xxxx____xxx__x__xx() with CancelAction. WindowBase
// derives from BaseWindow, which the global alias of this name (ScrambledWindowBases.cs) names, so the blocking windows of
// this folder keep ShouldBlockUI.
using System;
using System.Collections.Generic;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class _xx_xx_xx_x__x_x___x_xxx : WelreLio.Dialogs.WindowBase
    {
        protected Xwt.Button __x_xx_xx_xx_xxx__xx__xx { get => DefaultButton; set => DefaultButton = value; }

        protected Action __x___xxxxxxxxx_x_x___ { get => DefaultAction; set => DefaultAction = value; }

        protected Xwt.Button sy { get => CancelButton; set => CancelButton = value; }

        protected List<Xwt.Button> _xx_xxx_x__x_____x_xx_x_ => Buttons;

        protected List<Xwt.Button> _xx____xxx___xx_xxxx_xx => LeftButtons;

        protected void _xx___xxxx____xxx__x__xx() => CancelAction();
    }
}
