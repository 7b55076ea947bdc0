// Join: the client data connection manager stands in two readable declarations; the built one here (GetConnection,
// handing out the meta database's ClientDataConnection) is the one most callers fit, and the client's files name it
// by its simple name through usings that no file fills.
global using IClientDataConnectionManager = WelreLio.Client.Data.IClientDataConnectionManager;
