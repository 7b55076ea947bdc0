// The kind of item a link points at (ItemLink.Type; its copies ItemReference, LinkToken, ResourceAddress and
// _xxxxx_____xx_xx__x_xxxx/.../____x_x_xxx_xx_x_xx__x__ name it
// under scrambled names and LinkAddress as LinkTargetType); no file of the tree declares it. Written from its
// callers, with the members they compare with and parse by name.
namespace WelreLio.Client.Linking
{
    public enum ItemLinkType
    {
        Attachment,
        CalendarEvent
    }
}
