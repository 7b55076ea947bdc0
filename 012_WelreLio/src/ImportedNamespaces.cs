// Namespaces that files of this part import and that no file of the project declares: declared
// here, empty, so that those imports resolve (as 015_WelreLio/src/ImportedNamespaces.cs does for 015).
// Only namespaces whose importing files then compile are listed; none of them names a type.
namespace WelreLio._x__xxx_xxxx__xxx_x____ { }
namespace WelreLio._x_xx___xx_x__x_x___xxx { }
