// Join: this folder's dialog base _xxx_x_x_xx_xxx__x______.cs is the built Dialogs/DialogBase.cs under other names (member
// for member; it is listed as that file's copy), so the name is joined to DialogBase: LockableWindow
// and LicenseActivationWindow derive from it under this name. (The window base it stands on, _xx____xx_xx_x_xxx__x___,
// BaseWindow under this folder's names, is not joined: no built file names it.)
// The dialogs of this folder (ChangeKindDialog, ShareWithUserDialog, WebSearchDialog, AboutThisSoftware ...) derive from
// _xx___xx____x_xxx__x__x, declared nowhere; their readable twins name that base ButtonDialog. It is that dialog base, whose
// members they call under this folder's names (none of them is built).
global using _xxx_x_x_xx_xxx__x______ = WelreLio.Dialogs.DialogBase;
global using _xx___xx____x_xxx__x__x = WelreLio.Dialogs.DialogBase;
