// The sync base declared in _xxx_x__xx_x_x_xx_xxxxx_/______xx_____xx______xxx/SyncEntityBase.cs was
// joined to WelreLio.Core.Model.SyncEntityBase, the name its client callers use; the scrambled files keep
// their name for it.
global using _xxx_x____xxxx_xxxxxxxx = WelreLio.Core.Model.SyncEntityBase;

// SearchableEntityKind is declared nowhere; the files that name it (Link ...) mean the built
// SearchableEntityType (_x_xxx__xx_xxx___/_xxx_x_x_xxx_xxxxxxxx_x_/SearchableEntityType.cs).
global using SearchableEntityKind = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType;
// _x___x___x_xxxx__xxxx__: the attachment entity under its scrambled name (the attachment results of _x_xxx__xx_xxx___/
// ServiceResults and the blob store read its Type, Name, DataLength, SourceId, Id; its nested source kind is
// Thought/Link): WelreLio.Core.Model.Attachment, the built one.
global using _x___x___x_xxxx__xxxx__ = WelreLio.Core.Model.Attachment;
// ___x__x_x_xxx___xx___x_x: the entities' base in the scrambled copy _____x__x__x__xxx_______ (its field instance and field
// definition derive from it and call its Configure; its JSON library reads Id, ModificationDateTime, SyncUpdateDateTime).
global using ___x__x_x_xxx___xx___x_x = WelreLio.Core.Model.SyncEntityBase;
// _xx_x_x_x_xxxx_____: a field definition's data type in that copy (column DataType), as the built field definition copy
// names it __xx__xxxx_xx__xx__x__ (ModelTypeNames.cs): WelreLio.Core.Model.PropertyValueType.
