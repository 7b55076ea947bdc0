// Gap: the exchange manifests (BrainExchangeIndex, BrainExchangeManifest, BrainExchangeInfo, BrainFileSynchronization)
// import these namespaces, which no file declares, and name AttachmentFileState, which stands in WelreLio.Core.Model.
global using AttachmentFileState = WelreLio.Core.Model.AttachmentFileState;

namespace WelreLio.BrainExchange.Model { }

namespace WelreLio.Synchronization.Model { }
