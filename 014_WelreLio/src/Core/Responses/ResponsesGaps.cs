// Gap: the detail data that DetailDataResult carries under "data"; declared nowhere. Its callers read no member of it.
namespace WelreLio.Core.Model.Details
{
    public class DetailData
    {
    }
}
