// Gap: ChabloModels keeps a state per attachment file under this name; no file declares it and no caller names a member.
namespace WelreLio.Models
{
    public enum St_Att
    {
    }
}
