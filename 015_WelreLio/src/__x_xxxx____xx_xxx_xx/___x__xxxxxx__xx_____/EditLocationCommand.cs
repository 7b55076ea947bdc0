/*
 * Registers "Attachment.EditLocation": it is enabled for exactly one item of the Attachment type
 * and passes that item to one static call at the first anchor that is available. The first choice
 * is a slot found for the item. Next comes a point beside the item's location in the static host.
 * Last is the mouse position, on a widget that is not disposed or else on the host.
 */
using WelreLio._xxx_____xx_x_x_xx__x;
using Xwt;

namespace WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____
{
    [___xx__xxxxx_xxxx_x___xx("Attachment.EditLocation")]
    public class EditLocationCommand : _x_xxx___x___xxx____x_x
    {
        public override bool ___x__xxx__xxxxxx_____x(____x______x__xx__x__x context)
        {
            return _x__xx_xxxx_x___xx_x_x__ && _xx__x____x__x___x__xxx.Count == 1 && _xx__x____x__x___x__xxx[0].__x__xx______xxxxxx__x__ == __xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.
                                                                                                                                                Attachment;
        }

        protected override void _xx_____x__x__x_x_xx_x__(____x______x__xx__x__x context)
        {
            // Only index 0 is read; the predicate above requires exactly one item.
            var attachment = _xx__x____x__x___x__xxx[0];

            var slot = this.___xx_xxxx___x_________(attachment);
            if (slot != null)
            {
                _xx_xxx__xxxxx__xxxx_xx_._x___x_x_xxx_x__xxxxx(slot, attachment,
                    _xx_xxx__xxxxx__xxxx_xx_.__x___xx___x_xxx_xxxx_x_._xx__xx_x________xx____x);
            }
            else if (_x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_ != null &&
                     _xxx_xx___xxxx___x_x__x.__x___xxx_xx_______xx__x != null)
            {
                var popupLocation = _xxx_xx___xxxx___x_x__x.__x___xxx_xx_______xx__x.__x___x__x_xxx__xxx_xx_(attachment.____xxxx_xxxx__x_x__xx);

                if (popupLocation != null)
                {
                    // The anchor is shifted 10 right and 12 up from the found location, e.g. (100,
                    // 50) becomes (110, 38); the last argument is false here and true in both
                    // mouse-position branches.
                    var itemLocation = new Point(popupLocation.Value.X + 10, popupLocation.Value.Y - 12);
                    _xx_xxx__xxxxx__xxxx_xx_._x___x_x_xxx_x__xxxxx(_xxx_xx___xxxx___x_x__x.__x___xxx_xx_______xx__x.__xx_x_x__x__x_xxx_x_x_x, attachment,
                        _xx_xxx__xxxxx__xxxx_xx_.__x___xx___x_xxx_xxxx_x_._xx__xx_x________xx____x, itemLocation, false);
                }
                else
                {
                    // Uses the widget only while it is not disposed; otherwise, it uses the host
                    // object at the same mouse position.
                    if (!((XwtComponent)_xxx_xx___xxxx___x_x__x.__x___xx_x_x____xxxx____.____x_x__x_x_x_xx_xxxx__).IsDisposed)
                    {
                        _xx_xxx__xxxxx__xxxx_xx_._x___x_x_xxx_x__xxxxx((Widget)_xxx_xx___xxxx___x_x__x.__x___xx_x_x____xxxx____, attachment,
                            _xx_xxx__xxxxx__xxxx_xx_.__x___xx___x_xxx_xxxx_x_._xx__xx_x________xx____x, Desktop.MouseLocation, true);
                    }
                    else
                    {
                        _xx_xxx__xxxxx__xxxx_xx_._x___x_x_xxx_x__xxxxx(_xxx_xx___xxxx___x_x__x.__x___xxx_xx_______xx__x.__xx_x_x__x__x_xxx_x_x_x, attachment,
                            _xx_xxx__xxxxx__xxxx_xx_.__x___xx___x_xxx_xxxx_x_._xx__xx_x________xx____x, Desktop.MouseLocation, true);
                    }
                }
            }
        }
    }
}
