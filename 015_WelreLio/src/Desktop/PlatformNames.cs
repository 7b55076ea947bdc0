// Join: SystemInfo, declared nowhere, is asked which system the program runs on (SystemInfo.IsWindows, IsMac in
// SetBrainIconCommand, ToDoListControl and the dialogs of other folders); the built WelreLio.Common.PlatformInfo answers that.
global using SystemInfo = WelreLio.Common.PlatformInfo;
