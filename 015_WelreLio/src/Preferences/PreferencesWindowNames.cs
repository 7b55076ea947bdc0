// Join: the preferences window's base and its page, under the names its versions give them, declared nowhere.
// The PreferencesWindow pieces (Preferences/, Desktop/, Ui/, Views/, Windows/) are pieces of several versions of one
// window; in each version its base has another name: DialogWindow (Preferences/PreferencesWindow.3.cs, the built
// WelreLio.Dialogs.DialogWindow on BaseWindow), DialogWindowBase (Desktop/PreferencesWindow.2.cs, Preferences/.4.cs,
// Ui/PreferencesWindow.cs), PreferencesWindowBase (Desktop/PreferencesWindow.3.cs), TabbedWindowBase (Preferences/.5.cs)
// and SettingsWindowBase (Preferences/.6.cs). DialogWindowBase is DialogWindow
// (_xx__xxx_x__x__xxx_xx_xx/DialogBaseNames.cs: its escape action is BaseWindow's CloseAction); the other names stand at the
// same place in the same class and hand on to it too.
global using DialogWindowBase = WelreLio.Dialogs.DialogWindow;
global using PreferencesWindowBase = WelreLio.Dialogs.DialogWindow;
global using TabbedWindowBase = WelreLio.Dialogs.DialogWindow;
// The page the window opens at: PreferencesPage in the constructor pieces and the callers that open the window
// (Desktop/Commands/Application.cs, Desktop/AppConfig.cs, Preferences/PreferencesWindow.4.cs), PreferencesTab in the
// layout pieces, which take it from those constructors (Preferences/PreferencesWindow.4.cs hands its PreferencesPage to
// the BuildLayout(PreferencesTab ...) of Preferences/PreferencesWindow.2.cs).
global using PreferencesTab = WelreLio.PreferencesPage;
// _x_x_x_________xx_____x/__xxxx_xx_xxx_xxxx__xx (the version built) names it ___x_xx_xx___xx____x_xxx, and its six pages
// under other names; its layout piece (.3) makes them where Preferences/PreferencesWindow.2.cs and .6.cs make
// General, Brain, Appearance, Advanced, Assistant and Extensions, in the order its six tabs are made.
global using ___x_xx_xx___xx____x_xxx = WelreLio.PreferencesPage;

namespace WelreLio
{
    /// <summary>The preferences window's pages, as its versions and callers name them; General is the default page of
    /// every constructor. Order chosen here (no caller reads a page's number): General, then by name.</summary>
    public enum PreferencesPage
    {
        General,
        Account,
        Advanced,
        Appearance,
        Assistant,
        Behavior,
        Brain,
        Content,
        Display,
        Editing,
        Editor,
        Extensions,
        Language,
        Links,
        Storage,
        Updates,
        _xx_xxx_xx_x_x_x__x____ = General,
        _xx______x_x__xxx_xx____ = Brain,
        _xx_x_x_xx_____xx_x_ = Appearance,
        _x_xx___xxxx_xxxxxxxxxx_ = Advanced,
        __xxx__x_xxxxx_xxx_xxxx = Assistant,
        __x____xxx_xxx____xxxxxx = Extensions,
    }
}
