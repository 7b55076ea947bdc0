// Join: the client logic interface stands once, readable (WelreLio.Client.IClientLogic); the client's scrambled
// folders name it by its simple name through usings of namespaces that no file fills.
global using IClientLogic = WelreLio.Client.IClientLogic;
