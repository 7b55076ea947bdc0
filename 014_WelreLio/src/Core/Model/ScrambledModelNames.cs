// The sync base declared in _xxx_x__xx_x_x_xx_xxxxx_/______xx_____xx______xxx/_x_xx_xx_x_xx_xxx___.cs was
// joined to WelreLio.Core.Model.SyncEntityBase, the name its client callers use; the scrambled files keep
// their name for it.
global using _xxx_x____xxxx_xxxxxxxx = WelreLio.Core.Model.SyncEntityBase;
