// Join: the commands of this folder (scrambled copies of the desktop's commands: AddAttachment, Thought.SwitchNameAndLabel ...)
// derive from the desktop's command base AppCommand under a scrambled name (its members at the same places: CanExecute,
// OnExecute, IsThoughtSelected ... are named as AppCommand names them in these files).
global using ________x__x_x_x_xx__x_ = WelreLio.Desktop.Commands.AppCommand;
