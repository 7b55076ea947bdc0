// Types that this folder's IIxlerioNotesEditor names and no file declares (no twin under another
// name). The interface names them only as property and parameter
// types, so they hold no members.

namespace Ixlerio.______x_xx____xxx_xx_x_
{
}
