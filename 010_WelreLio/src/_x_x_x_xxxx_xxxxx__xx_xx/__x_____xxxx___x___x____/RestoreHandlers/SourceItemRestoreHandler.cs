namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_____xxxx___x___x____.RestoreHandlers
{
    internal sealed class SourceItemRestoreHandler : MissingEntityRestoreHandler<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx>
    {
        private readonly WelreLio._x__x__xx_______xxxxx__x.______x___x_______x__ _fileService;

        public SourceItemRestoreHandler(WelreLio._x__x__xx_______xxxxx__x.______x___x_______x__ fileService)
        {
            _fileService = fileService;
        }

        protected override string GetDisplayName(___x___x_x__xxxx__xx__x_ context, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx entity)
        {
            return _fileService._x___x__x_xxxx__x_xx_x(context.__x__xx__xx__xxx___xxxx_, (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.IAttachmentSource)entity).Item;
        }
    }
}
