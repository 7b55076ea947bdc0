// Join: the client's drawing controllers (timeline, calendar, plex, gesture handlers) implement the stage contract
// WelreLio.Graphics.IStageController under its simple name, through usings that no file fills.
global using IStageController = WelreLio.Graphics.IStageController;
