// Imported by the notes commands of _xxx_xx_x_xx__xxx__x__xx (OpenInBrowserCommand, MarkdownReferenceCommand); no file
// declares it (WelreLio.Processors stands, empty, in ImportedNamespaces.cs).
namespace WelreLio.Processors.Search { }

// Imported by the Gtk variants of this folder's application commands (_xxx_xx_x_xx__xxx__x__xx/*.g.cs, 16 files), which
// name none of its types; no file declares it.
namespace WelreLio.Backend.Application { }
