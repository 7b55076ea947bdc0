namespace WelreLio.Client.Files
{
}
