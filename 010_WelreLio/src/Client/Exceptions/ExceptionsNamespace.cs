// Join file (session 20): Session.cs, this namespace's one type, is listed out as a copy of
// Client/Grid/CellAddress.cs; Client/CoreSettings.cs still imports the namespace, so it is kept here.
namespace WelreLio.Client.Exceptions
{
}
