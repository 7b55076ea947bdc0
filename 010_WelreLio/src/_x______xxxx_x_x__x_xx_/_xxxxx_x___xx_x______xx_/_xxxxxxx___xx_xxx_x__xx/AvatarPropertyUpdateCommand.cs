/*
 * Supplies PropertyUpdateCommand's display name for entities of this class's type argument. It
 * passes the entity, cast to IAttachmentSource, together with a context value to the discord
 * service field's lookup, and uses the Item of the result as the name.
 */
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;

namespace WelreLio._x______xxxx_x_x__x_xx_._xxxxx_x___xx_x______xx_._xxxxxxx___xx_xxx_x__xx
{
    internal sealed class AvatarPropertyUpdateCommand : PropertyUpdateCommand<____xx__xx_x___x_xxxx_x_>
    {
        private readonly _x_xxxxxx______xx_x____x _discordService;
        public AvatarPropertyUpdateCommand(_x_xxxxxx______xx_x____x discordService)
        {
            _discordService = discordService;
        }

        protected override string GetDisplayName(
            _x_x_x__xx____xxxx_ context,
            ____xx__xx_x___x_xxxx_x_ entity)
        {
            return _discordService._xxx_x_x__x___x_xxx_x(
                context.____x_xxxx_xx_xx___x_xxx,
                (IAttachmentSource)entity).Item;
        }
    }
}
