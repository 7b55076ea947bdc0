// Join: the command, action, menu and plug-in classes of 015 (Notes/TextNoteActions, MacroBlocks, Commands/,
// Actions/, DesktopApp/Actions, Toolbar/, ValviDex/Logic, Redesign/, Workflow/ ... and the scrambled folders
// __x_xxxx____xx_xxx_xx and _xxx_x_x_____xx____x__x) are each marked with one attribute that names them
// ([Injection("Notes.FindNext")], [Macro("NotesTable.JustifyTableLeft")], [Name("Brain.Sync")] ...); no file declares
// these attributes and nothing reads them back, so, as for the scrambled folders' command attributes, each name is joined to the core's
// WelreLio.CommandAttribute, which takes that one name.
global using BrainMenuIdAttribute = WelreLio.CommandAttribute;
global using MacroAttribute = WelreLio.CommandAttribute;
global using ActionDescriptionAttribute = WelreLio.CommandAttribute;
global using ActionInfoAttribute = WelreLio.CommandAttribute;
global using ExportIxlerioCommandAttribute = WelreLio.CommandAttribute;
