namespace WelreLio._x__xx_____x____xx_xx_x_._xx_x_xxxxxx_x__x_x_xxx_.__xxx_xx_xx__xx__x___xx;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
internal sealed class LinkDeletionRecordFixer : DeletionRecordFixer<_x_x__xxxx_xxxx_____x>
{
    private readonly __xx_x___x_x___xx_x__xx service;
    public LinkDeletionRecordFixer(__xx_x___x_x___xx_x__xx service)
    {
        this.service = service;
    }
    protected override string GetDisplayName(_x_xx__xx_xxxx__x__xx context, _x_x__xxxx_xxxx_____x item)
    {
        return service.___x_x_x_______xxxx_xxx_(context.__xx____________xx_xx___, (IAttachmentSource)item).Item;
    }
}
