// Join: the text lookup this folder's files call as WelreLio.___xx_x_x_x_x__xx____x__._x__x_xxx_x_xxx_xx_x__._xxx____x_x_x_xxxx__
// (key, 0, false) is Localization.GetText (as the readable twins of the folder's files
// name it); declared nowhere under this name (the files that import it do so
// with `using static`), it hands on to the built class WelreLio.___xx_xxx_________xx_x__.Localization.
namespace WelreLio.___xx_x_x_x_x__xx____x__
{
}
