namespace WelreLio.UI
{
    public partial class TagEditor : DialogWindow
    {
    }
}
