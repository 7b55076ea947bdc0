/*
 * Supplies PropertyUpdateCommand's display name for Attachment entities by returning the entity's
 * own Name, with no service lookup and no use of the context.
 */
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.Client.Database.Repair;

namespace WelreLio._x______xxxx_x_x__x_xx_._xxxxx_x___xx_x______xx_._xxxxxxx___xx_xxx_x__xx
{
    internal sealed class ChannelPropertyUpdateCommand : PropertyUpdateCommand<WelreLio.Core.Model.Attachment>
    {
        protected override string GetDisplayName(
            RepairContext context,
            WelreLio.Core.Model.Attachment entity)
        {
            return entity.Name;
        }
    }
}
