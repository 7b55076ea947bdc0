// The sync base declared in _xxx_x__xx_x_x_xx_xxxxx_/______xx_____xx______xxx/_x_xx_xx_x_xx_xxx___.cs was
// joined to WelreLio.Core.Model.SyncEntityBase, the name its client callers use; the scrambled files keep
// their name for it.
global using _xxx_x____xxxx_xxxxxxxx = WelreLio.Core.Model.SyncEntityBase;

// SearchableEntityKind is declared nowhere; the files that name it (Link ...) mean the built
// SearchableEntityType (_x_xxx__xx_xxx___/_xxx_x_x_xxx_xxxxxxxx_x_/SearchableEntityType.cs).
global using SearchableEntityKind = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType;
// _x___x___x_xxxx__xxxx__: the attachment entity under its scrambled name (the attachment results of _x_xxx__xx_xxx___/
// ___xxx_x_x_xx______xxxxx and the blob store read its Type, Name, DataLength, SourceId, Id; its nested source kind is
// Thought/Link): WelreLio.Core.Model.Attachment, the built one.
global using _x___x___x_xxxx__xxxx__ = WelreLio.Core.Model.Attachment;
