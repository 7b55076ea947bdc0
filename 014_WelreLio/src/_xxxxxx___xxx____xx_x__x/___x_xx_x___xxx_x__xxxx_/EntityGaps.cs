// Gap: entity types of this namespace (the brain entities, as 015 names it) that the response classes of
// BrainLogicResponses carry (a brain, a calendar event, a calendar data item, an item map entry, an operation's
// data, the brain settings) and that no file declares; no caller here reads a member of them.
namespace WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_
{
    public class ____x_xxx__x_xx_x___x__
    {
    }

    public class __x__xxxxx_xx__x__x_x___
    {
    }

    public class ____x_xxxxxx_xxx__x___x_
    {
    }

    // The value type of the interaction info's items (_xxxx_x___xxxx_x_xx_x__x in _xxx__x__x_x_xxx names it here by its
    // full name); no caller here reads a member of it.
    public enum ____xxxxxx____x___x__x_
    {
    }

    // The access an accessor holds on a brain (BrainAccessGrant.AccessType), declared nowhere; the account identity
    // of _xxx__x__x_x_xxx (IxviTix.cs) reads it as the account's rank and names these members.
    public enum _x_x_x___xxxxxxx_x__x_x_
    {
        Admin,
        Branch,
        Headquarters,
        DigiFormula,
    }

    // The kind of a note that NoteResponse (BrainLogicResponses) carries beside its text; no caller reads a member.
    public enum ____x____xx_xxxxxx____
    {
    }
}

namespace WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x
{
    public class BrainEntity
    {
    }

    public class _xxx__x__x_x___x_xxx_x
    {
    }
}

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
    public class __xx___xxxx_____xxxx__x_
    {
    }
}
