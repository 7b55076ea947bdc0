/*
 * Hosts an attachment panel in a rounded popup and publishes the given source through a static
 * field while the dialog is open. The constructor stores the source both statically and per
 * instance before building the layout, and Dispose clears the static field only while it still
 * holds this instance's source.
 */
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class _xxx__x___xxx__x__x_x___ : WelreLio.___x____x_x__x_x_x__xxx_.RoundedPopupWindow
    {
        /// <summary>
        /// Static, so every instance shares it; constructing a second dialog overwrites it and
        /// disposing the dialog that set it nulls it for all.
        /// </summary>
        public static WelreLio.Core.Model.IAttachmentSource _x____xx___x__xx___x_x_;
        private WelreLio.Core.Model.IAttachmentSource _ownSource;
        private WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____ _context;
        private _x_x_xxxxxx_x___x__x____ _attachmentPanel;
        private _xxxx__xx___xxx__x_x_xx _owner;
        public WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_._xxx_xx__x___xxx_x___x__ _xxx_x_x_xxxxx___xxx___;

        public _xxx__x___xxx__x__x_x___(WelreLio.Core.Model.IAttachmentSource attachmentSource, WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____ context, _xxxx__xx___xxx__x_x_xx owner, bool option) : base(owner)
        {
            _x____xx___x__xx___x_x_ = attachmentSource;
            // Kept per instance so Dispose can tell whether a later dialog has replaced the shared
            // source.
            _ownSource = attachmentSource;
            _context = context;
            _owner = owner;
            // Runs last because the panel is built from _context, _owner and the static source.
            InitializeComponent(option);
        }

        private void InitializeComponent(bool option)
        {
            this.Height = 400.0;
            this.Width = 500.0;


            Xwt.HBox xwt_hbox_0 = new Xwt.HBox();
            xwt_hbox_0.Margin = 10;

            this._attachmentPanel = new _x_x_xxxxxx_x___x__x____(this._context, this._owner, () => Dispose());
            _x_x_xxxxxx_x___x__x____.___xx_xx_x__xx___xxx____();
            this._attachmentPanel._xx___x__xx_x__xx_x_x___(_x____xx___x__xx___x_x_, option);
            this._xxx_x_x_xxxxx___xxx___ = this._attachmentPanel._xx_xxxx____x___x___x_;


            xwt_hbox_0.PackStart(this._attachmentPanel, expand: true, fill: true);



            this.Content = xwt_hbox_0;


        }

        protected override void Dispose(bool disposing)
        {

            // If another dialog was constructed since, the field holds that dialog's source and is
            // left unchanged.
            if (object.ReferenceEquals(_x____xx___x__xx___x_x_, _ownSource))
                _x____xx___x__xx___x_x_ = null;


            base.Dispose(disposing);
        }

    }
}
