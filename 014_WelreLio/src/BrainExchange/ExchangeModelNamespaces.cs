// Gap: the exchange manifests (BrainExchangeIndex, BrainExchangeManifest, BrainExchangeInfo, BrainFileSynchronization)
// import these namespaces, which no file declares, and name AttachmentFileState, which stands in WelreLio.Core.Model.
global using AttachmentFileState = WelreLio.Core.Model.AttachmentFileState;

namespace WelreLio.BrainExchange.Model { }

// BrainFileSynchronization imports this namespace for nothing it uses; its declaring file
// (Backup/FileManagement/BrainFilePathResolverFactory.cs) is not built yet.
namespace WelreLio.Backup.FileManagement { }
