// Join: this folder's button dialog base _____xxx_xxxxx___xx_xx_, declared nowhere. Token alignment of its dialogs with
// their readable twins pairs it with the button dialog (___x____x__xx_xxx_xxxx.cs against Dialogs/SearchFrame.cs 80%:
// DialogWindow; _____XXXXXX__XX_X_XX.cs against Dialogs/MultipleUsers.cs 88%), and its calls with that class's: the
// default button (OkButton) and its label/action (AddOkButton), the cancel button, a labelled button with its action.
// It derives from DialogWindow and hands them on.
namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
}
