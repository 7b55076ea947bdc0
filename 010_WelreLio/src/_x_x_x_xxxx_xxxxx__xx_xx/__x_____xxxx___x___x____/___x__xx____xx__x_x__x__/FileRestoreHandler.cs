namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_____xxxx___x___x____.___x__xx____xx__x_x__x__
{
    internal sealed class FileRestoreHandler : MissingEntityRestoreHandler<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___>
    {
        protected override string GetDisplayName(___x___x_x__xxxx__xx__x_ context, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___ entity)
        {
            return entity.Name;
        }
    }
}
