// Gap: the kind of target a BrainLink (LinkFile.cs.cs) points at, declared nowhere; the link's own properties test
// these two members, and its address text carries the member's name.
namespace WelreLio._xx_xx_x__xx______x____x.__x_xx__xx__x_x_xxxxx___
{
    public enum ___x_xx_x__xx__xx_xx_x_x
    {
        Attachment,
        CalendarEvent
    }
}
