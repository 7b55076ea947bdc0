/*
 * Keeps four grid values (width, height, record padding, page padding) and forwards them through
 * ApplyGrid whenever they are replaced. The constructor sets them to 5, 15, 0 and 0 after
 * preparing the wrapper view.
 */
using _____x_______xxxxx_xxx_xx_____xx_;
using _xx___xxxx____x__xx_______x____x;
using ____x_xxxxxx_______x_xx__x;

namespace Ixlerio._x_xx_x____x_x_x_xx__xx
{
    public class _x_xxx__xx______________ : _x___xxx___x__xx_____xxx
    {
        private int gridWidth;
        private int gridHeight;
        private int recordPadding;
        private int pagePadding;

        public _x_xxx__xx______________(IIxlerioWrapperView wrapperView) : base(wrapperView)
        {
            _xxx___xx_____xxx_xx_xx._x___xxxx___x__xx = _xxx___xx_____xxx_xx_xx._x_xxx_xxxx__x__x____x__;
            wrapperView._xxx_____x_x_x___xxxx__();
            // This calls the override below during construction, so the fields hold 5, 15, 0 and 0
            // once the object exists.
            ____x_xx___xxx_x___x_x__(5, 15, 0, 0);
        }

        public override void _xxxx_xxx___xx__x___x_(int width, int height)
        {
            // The base handling runs first, before the flag is set and the zero value is passed.
            base._xxxx_xxx___xx__x___x_(width, height);

            ____xx_x______x_x_xxxx_x._x_xxx__xxxxx____xx___x = true;
            ____xx_x______x_x_xxxx_x._x_x__xxxx_x__xxx_xxx_(0);
        }

        public override void ____x_xx___xxx_x___x_x__(int newGridWidth, int newGridHeight, int newRecordPadding, int newPagePadding)
        {
            gridWidth = newGridWidth;
            gridHeight = newGridHeight;
            recordPadding = newRecordPadding;
            pagePadding = newPagePadding;

            // ApplyGrid reads the fields, so all four must be stored before it runs.
            ApplyGrid();
        }

        private void ApplyGrid()
        {
            // When the target is null the values are not passed on, but the call after this line
            // still runs.
            ____xx_x______x_x_xxxx_x?.__x___xx___x_xx___xx__xx(gridWidth, gridHeight, recordPadding, pagePadding);
            _x__xxxx_xx__xx___xx__xx();
        }
    }
}
