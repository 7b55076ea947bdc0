// Gaps of EntryListResult.cs (declared nowhere in the tree): the entry type of its list (in the namespace the file names;
// the notes view of 015 reads a note of that type) and the type of its details, which the file initializes to null.
// No built file names a member of them; both are partial for the members their other callers name.
namespace WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___
{
    public partial class AttachmentEntity
    {
    }
}

namespace WelreLio._x_x___x_xx_xx_xx______x
{
    public partial class __xxxxxx____x__xxxx_xx_x
    {
    }
}
