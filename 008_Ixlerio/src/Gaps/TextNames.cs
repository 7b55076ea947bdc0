// Readable type names that files of this part use unqualified, from namespaces that do not hold them (Ixlerio,
// Ixlerio.Editing, Ixlerio.Sheets, Ixlerio.Tables, CalsaVia, DocumentRendering.Formatting ...): joined to the one
// declaration that uses the readable position.
global using TextPosition = Ixlerio.TextModel.TextPosition;
global using TextSelection = Ixlerio.Editing.TextSelection;
