namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_____xxxx___x___x____.RestoreHandlers
{
    internal sealed class FileRestoreHandler : MissingEntityRestoreHandler<WelreLio.Core.Model.Attachment>
    {
        protected override string GetDisplayName(WelreLio.Client.Database.Repair.RepairContext context, WelreLio.Core.Model.Attachment entity)
        {
            return entity.Name;
        }
    }
}
