// Join: the command, action, menu and plug-in classes of chunk B (Notes/TextNoteActions, MacroBlocks, Commands/,
// Actions/, DesktopApp/Actions, Toolbar/, ValviDex/Logic, Redesign/, Workflow/ ... and the scrambled folders
// __x_xxxx____xx_xxx_xx and _xxx_x_x_____xx____x__x) are each marked with one attribute that names them
// ([Injection("Notes.FindNext")], [Macro("NotesTable.JustifyTableLeft")], [Name("Brain.Sync")] ...); no file declares
// these attributes and nothing reads them back, so, as for chunk D's, each name is joined to the core's
// WelreLio.CommandAttribute, which takes that one name.
global using ___xx__xxxxx_xxxx_x___xxAttribute = WelreLio.CommandAttribute;
global using InjectionAttribute = WelreLio.CommandAttribute;
global using BrainMenuIdAttribute = WelreLio.CommandAttribute;
global using _xx_x____xxxxxx__x_xxx__Attribute = WelreLio.CommandAttribute;
global using UiCommandTypeAttribute = WelreLio.CommandAttribute;
global using MacroAttribute = WelreLio.CommandAttribute;
global using ToolbarActionOrderAttribute = WelreLio.CommandAttribute;
global using ActionDescriptionAttribute = WelreLio.CommandAttribute;
global using NameAttribute = WelreLio.CommandAttribute;
global using BrainActionInfoAttribute = WelreLio.CommandAttribute;
global using MenuNameAttribute = WelreLio.CommandAttribute;
global using ContributionCommandAttribute = WelreLio.CommandAttribute;
global using ClassNameAttribute = WelreLio.CommandAttribute;
global using HandleAttribute = WelreLio.CommandAttribute;
global using OperationKeyAttribute = WelreLio.CommandAttribute;
global using InterComponentAttribute = WelreLio.CommandAttribute;
global using EditorCommandAttribute = WelreLio.CommandAttribute;
global using FeatureInstanceAttribute = WelreLio.CommandAttribute;
global using ActionImplementationAttribute = WelreLio.CommandAttribute;
global using ActionInfoAttribute = WelreLio.CommandAttribute;
global using IxlerioAgentAttribute = WelreLio.CommandAttribute;
global using ApplicableToAttribute = WelreLio.CommandAttribute;
global using ScriptNodeAttribute = WelreLio.CommandAttribute;
global using WorkflowRunnerAttribute = WelreLio.CommandAttribute;
global using CommandHandlerInfoAttribute = WelreLio.CommandAttribute;
global using ClassSubTypeAttribute = WelreLio.CommandAttribute;
global using BuildSuperClassForAttribute = WelreLio.CommandAttribute;
global using MenuActionAttribute = WelreLio.CommandAttribute;
global using UICommandTypeAttribute = WelreLio.CommandAttribute;
global using FeatureAttribute = WelreLio.CommandAttribute;
global using SearchSchemeAttribute = WelreLio.CommandAttribute;
global using HandlerAttribute = WelreLio.CommandAttribute;
global using ExportCommandAttribute = WelreLio.CommandAttribute;
global using PluginDataAttribute = WelreLio.CommandAttribute;
global using NoteContentStructuredDataDescriptorAttribute = WelreLio.CommandAttribute;
global using RegisteredCommandAttribute = WelreLio.CommandAttribute;
global using PluginInfoAttribute = WelreLio.CommandAttribute;
global using RewriteToolAttribute = WelreLio.CommandAttribute;
global using ConverterFeatureAttribute = WelreLio.CommandAttribute;
global using IxlerioCommandAttribute = WelreLio.CommandAttribute;
global using NamedAttribute = WelreLio.CommandAttribute;
global using ExportIxlerioCommandAttribute = WelreLio.CommandAttribute;
global using GPTModelMenuTitleAttribute = WelreLio.CommandAttribute;
global using ActionCommandAttribute = WelreLio.CommandAttribute;
global using IdAttribute = WelreLio.CommandAttribute;
