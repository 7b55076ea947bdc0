// Join: the commands of _xxx__xx_x_xx__xx___x_x/_____xx_x___xx__xxxx___x/ derive from the desktop's command base under a scrambled
// name declared nowhere; CopyCommand.cs here is Desktop/Commands/CopyCommand.cs under other names, with
// _______xxxx____x_xxx____ -> AppCommand at 36 places (base of CopyCommand, CopyThoughtAsCommand = CopyNoteAsCommand, and
// qualifier of its static members: AppCommand.HasBrain, AppCommand.IsViewActive, AppCommand.ActiveView ...).
global using _______xxxx____x_xxx____ = WelreLio.Desktop.Commands.AppCommand;
