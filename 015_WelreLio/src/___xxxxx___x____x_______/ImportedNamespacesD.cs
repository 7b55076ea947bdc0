// Imported by the notes commands of _xxx_xx_x_xx__xxx__x__xx (OpenInBrowserCommand, MarkdownReferenceCommand); no file
// declares it (WelreLio.Processors stands, empty, in ImportedNamespaces.cs).
namespace WelreLio.Processors.Search { }
