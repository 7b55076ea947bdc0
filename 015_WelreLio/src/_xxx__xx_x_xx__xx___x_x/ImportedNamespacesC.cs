// Namespaces that files of this folder import and that no file of the project declares (as ImportedNamespaces.cs of this
// part does for others): declared here, empty, so that the imports resolve.
namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x { }
