// Join: the commands of _xxx_xxxx_xxxxx_x__x___/ derive from the desktop's command base under a scrambled name and take its
// context under another; CT_BackupToBrainArchive.cs is Desktop/Commands/BackupToBrainArchiveCommand.cs token for token
// (_xx____x__x___x___xx_x_ -> AppCommand, _xx_____x_xx_xxx____x_xx -> CommandContext, _xx_xx____xxx___xx_x_x__ -> CommandId; NotesThemeCommand.cs names it
// CommandParameter, aliased the same way). The scrambled members are forwarded in AppCommand.ScrambledMembers.cs.
global using _xx____x__x___x___xx_x_ = WelreLio.Desktop.Commands.AppCommand;
global using _xx_____x_xx_xxx____x_xx = WelreLio.CommandContext;
global using _xx_xx____xxx___xx_x_x__ = WelreLio.CommandAttribute;
