/*
 * Supplies eviction data for one brain by passing the base class's lookups straight to the storage
 * object given at construction. None of the overrides reads its bool argument, and the per-id
 * check always allows eviction.
 */
namespace WelreLio._x_xxx__xx_xxx___;

// Supplier for evictions in Orion
public class OrionEvictionSupplier : __xxxxx_x__x_x___x__xxx
{
    private readonly CoreStorage.______x___xx_xxx_xxxx _source;

    public OrionEvictionSupplier(Guid brainId, CoreStorage.______x___xx_xxx_xxxx source) : base(brainId)
    {
        _source = source;
    }

    protected override List<_xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x> __xx__x_____x___x_xxxx_x(HashSet<System.Guid> ids, bool flag)
    {
        return _source.__x_xx_x_x_xxx___xx(ids);
    }

    protected override bool _xx___xx_xx_x_xx_x_xx_xx(Guid id, bool flag)
    {
        //evict all
        return true;
    }

    protected override List<_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> __x_xxxxx___xxxxxx__x_xx(HashSet<System.Guid> ids)
    {
        // The true argument is always passed, regardless of the caller.
        return _source._xx_____xx_xxxxxxxxxx___(ids, true);
    }

    protected override List<_xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x> _xxxxx__xx_xx_x__x__x_(Guid id, bool flag)
    {
        return _source.__xxxx_xx_x_xx_xx_x__x_x(id);
    }

    protected override List<_xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__> ___xx__xx__x__x_x_x_xx(System.Guid id, bool flag)
    {
        return _source._x_x___xx__x__x_xx____x_(id);
    }

    protected override bool __xx____x__xxx__xxx___xx(System.Guid id)
    {
        const int enabledValue = 1;
        // The null-conditional makes a missing setting compare as null, which is not equal to 1,
        // so the result is false in that case.
        return _source._x_xx_xx_x__xx_x_x_x_x__(id, __xx_xxxx_x_xx__xx__xxxx)?.DecimalValue == enabledValue;
    }
}
