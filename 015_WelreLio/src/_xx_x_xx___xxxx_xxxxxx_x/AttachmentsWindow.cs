using WelreLio._x______xxxx_x_x__x_xx_;
using WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_x__x__xxxx_x__xx_x_;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio._xxx_xx_xx__xx_x_xx___x_x;

using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._xxxxx__xxx__xx;

using Xwt;

using WelreLio._xxx_xx_xx__xx_x_xx___x_x._x____x___x_xx;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class AttachmentsWindow : _x____xxxx_x______xxxx_x
    {
        public AttachmentsWindow(IAttachmentSource attachmentSource, _x___xx_x__xx__x_xx_xx model, _xxx__x_xx__xxxx__x____ environment, bool option) : base(environment)
        {
            // Stored in the shared static field before the panel is built, because
            // InitializeComponent hands it to the panel.
            __x_x_xx_xx___x__xx__x  = attachmentSource;
            _ownSource = attachmentSource;
            _model = model;
            _environment = environment;
            InitializeComponent(option);
        }

        private void InitializeComponent(bool option)
        {
            Height = 400;
            Width  = 500;
            var box = new HBox
            {
                Margin = 10
            };

            _panel =
                new _x_xxx_xxx_x__x_xx___xxx(_model, _environment,
                    () => { Dispose(); });
            _x_xxx_xxx_x__x_xx___xxx._x_xx_xx_x_x__xxx_xxxx__();
            _panel._xx_xxx_xxx__xxxx_x_x__x(__x_x_xx_xx___x__xx__x, option);
            _xxx_____xx_x___xxx__xxx = _panel._xxxx_x_xx______xx__xxx;
            box.PackStart(_panel, true, true);
            Content = box;
        }

        public _xxxx______xxxxx__xxx_xx _xxx_____xx_x___xxx__xxx;

        public static IAttachmentSource __x_x_xx_xx___x__xx__x;

        private IAttachmentSource _ownSource;

        private _x___xx_x__xx__x_xx_xx _model;

        private _x_xxx_xxx_x__x_xx___xxx _panel;

        private _xxx__x_xx__xxxx__x____ _environment;

        protected override void Dispose(bool disposing)
        {
            // The attachment source is static, so it is cleared here only while it still holds
            // this window's source.
            if (object.ReferenceEquals(__x_x_xx_xx___x__xx__x, _ownSource))
                __x_x_xx_xx___x__xx__x = null;
            base.Dispose(disposing);
        }
    }


}
