// Namespaces that the main window DesktopMainWindow.cs imports and that no file of the project declares:
// declared here, empty, so that those imports resolve; the types it needs are filled where they belong.
namespace WelreLio.Core.Logic.AutomationRules.Extensions { }
namespace WelreLio.Core.Logic.AutomationRules.Models { }
namespace WelreLio.Core.Logic.Core { }
namespace WelreLio.Core.Logic.Platform { }
namespace WelreLio_MUI_Client_API.Models { }
