// Gap: the runtime info of this scrambled copy (015's ValviDexApp takes it as RuntimeInfo and reads its platform flags),
// declared nowhere; its error report (_xx____x___x__xx____x/_x________x_xx___x_x___.cs) records the client's version from
// it, as the built ErrorReport does from the platform info's application version. Partial, with only that member; set by
// whoever makes it.
namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
}
