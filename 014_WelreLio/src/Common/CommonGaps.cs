// Gap: ItemBatch lists its items by this name; no file declares it and no caller uses a member of it.
namespace WelreLio.Common
{
    public class BatchItem
    {
    }
}
