// Join: the commands of _x_x_x_________xx_____x/___x_xxxxx_xx_xx____xxx_ (the Application.* commands: Hide, Tips,
// Preferences, ImportBindings ... twins of Desktop/Commands/Application.cs) derive from the desktop's command base
// and take its context under scrambled names; their scrambled overrides are forwarded in AppCommand.cs.
global using _x__xx__x__xx_x_x____x_ = WelreLio.Desktop.Commands.AppCommand;
global using ___x_x_x__x____x__xxxx__ = WelreLio.CommandContext;
