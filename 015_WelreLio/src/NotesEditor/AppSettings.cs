/*
 * Declares a four-valued ProState enum nested in the partial settings class that implements
 * IAllowProProvider.
 */
using WelreLio.NodeModel;

namespace WelreLio.NotesEditor
{
    public partial class AppSettings : IAllowProProvider
    {
        public enum ProState
        {
            None,
            Allowed,
            Limited,
            Blocked,
        }
    }
}
