using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;

namespace WelreLio.____xxxxx_x_x__x_x___.___x___xxxxxx__x__xx_xx_._x_xx___xx_x___x____x_
{
    sealed class LinkDeletionRecordFixer : RestoreTombstonedEntityCheck<_xx_xxx_x_xxxxxxx__x_x_>
    {
        private readonly __x_x__x_xx_______xxx_ _service;
        public LinkDeletionRecordFixer(__x_x__x_xx_______xxx_ service)
        {
            _service = service;
        }
        protected override string GetItemName(_xx_xx_x_xx__x_xxxx__x_ context, _xx_xxx_x_xxxxxxx__x_x_ item) => _service._xx_xxx_x__xx_x_x___xxx(context.___xxxxxxx__x___xxx_xxx, (IAttachmentSource)item).Item;
    }
}
