// Readable type names that files of this part use unqualified, from namespaces that do not hold them (Ixlerio,
// Ixlerio.Editing, Ixlerio.Sheets, CalsaVia, DocumentRendering.Formatting ...): joined to the one declaration.
global using TextPosition = Ixlerio.TextModel.TextPosition;
