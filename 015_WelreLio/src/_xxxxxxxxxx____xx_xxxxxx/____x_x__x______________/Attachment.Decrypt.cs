/*
 * Registers the Attachment.Decrypt command, which hands one member of each selected attachment to
 * a handler on a shared static object. It is shown while one inherited flag holds, and enabled
 * only when that flag holds, a second flag is false and exactly one attachment is selected.
 */
using Xwt;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________;
using WelreLio.____xx__x__x__x__x;
namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
    [__x__x___xxx__xxxx_xx___("Attachment.Decrypt")]
    public class DecryptAttachmentCommand : _xxx___xx_x_xx_x__xx
    {
        public override bool __x_xxxx__x__xxx_x_(___xx__x__xxx_xx_xx___xx args) {
            return _x__x___x___xxxxx_x_x__x; }
        public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx args) {
            return _x__x___x___xxxxx_x_x__x && !____xxxx_xxx_xx__xx____x && _xx_x_xxxx___xxxx__xx__x.Count == 1; }
        protected override void __xx__x_xx_xx_x__x____x_(___xx__x__xxx_xx_xx___xx args) {
            foreach (WelreLio.____xx__x__x__x__x.___xxxx____xx__x____x_x_ item in _xx_x_xxxx___xxxx__xx__x) {
                _xx__x_x__xxx__xxx_x_xxx._xxxx__x___x_____xx_xx._xx__x__x__xxx_______xx_(item._x_x__x__x_xx___xx_x_xx_); } }
    }
}
