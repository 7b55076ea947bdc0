namespace WelreLio._x__xx_____x____xx_xx_x_._xx_x_xxxxxx_x__x_x_xxx_.__xxx_xx_xx__xx__x___xx;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio.Client.Database.Repair;
internal sealed class AttachmentDeletionRecordFixer : DeletionRecordFixer<WelreLio.Core.Model.Attachment>
{
    protected override string GetDisplayName(RepairContext context, WelreLio.Core.Model.Attachment item)
    {
        return item.Name;
    }
}
