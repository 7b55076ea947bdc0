// Gap: the two drag-data payloads that the app class __x_xx___x__xxx____xx_ (015 __x_x___xx_x_x_x___xx__x) registers as
// transfer types (typeof only), declared nowhere; its readable twin Desktop/DesktopServices.cs names them
// TransferFormats.AttachmentPayload and TransferFormats.ItemPayload, also declared nowhere. No built file reads a member.
namespace WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx
{
    public class ___x__x_______x___xx____
    {
    }

    public class _x__x__xxxx_x___xxx_xxx
    {
    }
}
