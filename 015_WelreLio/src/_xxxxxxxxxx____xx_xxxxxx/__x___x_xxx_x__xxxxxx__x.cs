/*
 * Shows a 500 by 400 dialog wrapping one attachment panel in a horizontal box with a 10-unit
 * margin. The constructor publishes the source to the shared static field, keeps its own
 * reference, and then builds the content. The panel is handed the static field's value and a
 * callback that disposes the dialog.
 */
using Xwt;
using WelreLio._x_x___x_xx_xx_xx______x.__x_xxx_x_xx_xx__x__x_x_;
using WelreLio._x_x___x_xx_xx_xx______x.__x_xxx_x_xx_xx__x__x_x_._xxxxxxxxxx__x_x_xx_xx_x_x_x;
using WelreLio._xxxxxxxxxx____xx_xxxxxx._xx_xxxx_x_xxxx__xx____;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio.__xxxx_xx_xxx__x___xxx_xx.____xxxxxxx_xx;
using WelreLio.____xx_x_x_x___x__x___x.___x______x___xx___x___;
using WelreLio._x_x___x_xx_xx_xx______x;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx {
    /// <summary>
    /// Dialog hosting the attachment panel. The source is held in a static field, so only one
    /// instance at a time should rely on it; disposing the instance that set it clears it.
    /// </summary>
    public class __x___x_xxx_x__xxxxxx__x : ____x__x______xx_xxxx_x {
        public static IAttachmentSource __x_x___xxx____x__x_xxxx;
        private IAttachmentSource _ownSource;
        private __x_xxx_x_xx_xx__x__x_x_ _context;
        private ___xxx_x_xxxxx_______x__ _attachmentPanel;
        private _x__x_x_xxx____x___x____ _parentWindow;

        public _xxx___x__x_xx_x_x__  _xx____x__x_x_x__x____x;

        public __x___x_xxx_x__xxxxxx__x(IAttachmentSource attachmentSource, __x_xxx_x_xx_xx__x__x_x_ context,
            _x__x_x_xxx____x___x____ parentWindow, bool initialState) :
            base(parentWindow) {
            // This must run before BuildContent, because BuildContent passes the static field, not
            // the parameter, to the panel.
            __x_x___xxx____x__x_xxxx = attachmentSource;
            // Dispose compares against this reference after other dialogs may have overwritten the
            // static field.
            _ownSource = attachmentSource;
            _context = context;
            _parentWindow = parentWindow;

            BuildContent(initialState);
        }

        private void BuildContent(bool initialState) {
            Height = 400;
            Width = 500;

            var box = new HBox { Margin = 10 };
            // The lambda lets the panel close its host by disposing the dialog.
            _attachmentPanel = new ___xxx_x_xxxxx_______x__(_context, _parentWindow, () => Dispose());
            ___xxx_x_xxxxx_______x__.___xx_x___x_xxx__xxx__();
            _attachmentPanel._xxx__xx_x_x____x__x_x_x(__x_x___xxx____x__x_xxxx, initialState); 
          
            // This is read only after the panel has been initialized with the source.
            _xx____x__x_x_x__x____x = _attachmentPanel._______x_xxxx_xxxxx__x;

            box.PackStart(_attachmentPanel, expand: true);

            Content = box;
        }

        protected override void Dispose(bool disposing) {

            // Reference identity is what decides here; if a later dialog replaced the source, the
            // field keeps that dialog's value.
            if (object.ReferenceEquals(__x_x___xxx____x__x_xxxx, _ownSource))
                __x_x___xxx____x__x_xxxx = null;

            base.Dispose(disposing);
        }
    }
}
