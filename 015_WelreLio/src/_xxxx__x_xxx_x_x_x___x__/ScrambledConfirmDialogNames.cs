// Join: the confirmation dialogs of this folder (_x_x__x_x_x_xxx____xx_.cs, _xxxxxxx____xxx__x____xx.cs ...) name their base,
// its OK button and button row, and their label and check box under names declared nowhere. Set against their
// built twins ValviDex/ConfirmationDialog.cs and ValviDex/AcknowledgementDialog.cs, they pair the base with
// ConfirmDialogBase, __x_xx_xx_xx_xxx__xx__xx with OkButton, __xx__xxx_x__x_xxx_xxxxx with SetButtons, ______x_x_xxx______x__x
// with DialogLabel and _____x_xxx____x_xx___x with DialogCheckBox. The base's name is also a namespace of the tree (its
// imports), so it stands here as a class that hands on to ConfirmDialogBase rather than as an alias. The static class they
// import from WelreLio.___xx_x__xxxx_xxxxxxx_ stands nowhere and none of its members is called: declared empty, as the
// imported namespaces are.
global using ______x_x_xxx______x__x = WelreLio.Widgets.StyledLabel;
global using _____x_xxx____x_xx___x = WelreLio.Widgets.StyledCheckBox;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
}

namespace WelreLio.___xx_x__xxxx_xxxxxxx_
{
}
