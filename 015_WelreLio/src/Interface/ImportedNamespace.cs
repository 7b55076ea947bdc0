// Ten files import WelreLio.Interface (Shell/Actions/TutorialsAction.cs ...); the files of this folder that declare it
// are not built yet, so it is declared here, empty, for those imports to resolve.
namespace WelreLio.Interface { }
