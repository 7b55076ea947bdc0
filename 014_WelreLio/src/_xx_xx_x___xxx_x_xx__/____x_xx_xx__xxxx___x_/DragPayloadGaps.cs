// Gap: the two drag-data payloads that the app class _xx_xxx__x_xx__x__x__x__ (015 __x__xx_xxx_x___x_xxxxx_) registers as
// transfer types (typeof only), declared nowhere; its readable twin Desktop/DesktopServices.cs names them
// TransferFormats.AttachmentPayload and TransferFormats.ItemPayload, also declared nowhere. No built file reads a member.
namespace WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___
{
    public class _x___xxx_xxxx_x___x_xx_x
    {
    }

    public class __xx_______xxxx__x
    {
    }
}
