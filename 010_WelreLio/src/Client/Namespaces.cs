// Namespaces that files of this part import and that no file of the tree declares: declared so
// the imports resolve. No caller names a type in them so far.

namespace CoreFx.Base { }

namespace CoreFx.Graphics { }

namespace CoreFx.System.Geometry { }

namespace SkFx { }

namespace KC.Models { }

namespace HttpCommon { }

namespace Ipc { }

namespace DataExchangeProtocol { }

namespace KzIxlerio.Common { }
