/*
 * Shows a fixed-size window that wraps a single picker control, which is set up from the source
 * passed to the constructor. The source is stored both in the shared static field and in the
 * instance, and the picker gets a callback that disposes this dialog. On disposal, the static
 * field is cleared only if no later dialog has replaced it.
 */
using WelreLio.________xx_x_xxxxx.____x_x_xx_xxx___xx_xx;
using WelreLio.___x_xx_xx_xx_xx_x___x__.____xx__x__xx__x___x_;
using WelreLio.__x_xxxx____xx_xxx_xx;
using WelreLio.__x_xxxx____xx_xxx_xx.____x_x__xxx____xx;
using WelreLio.__x_xxxx____xx_xxx_xx._x_x_x_xx__x_xx_x_xx_x_;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio._xxx_____xx_x_x_xx__x._xx____x_xxxx__x;
using WelreLio._xxx_____xx_x_x_xx__x._xxxxx_xx_____x_xx;
using WelreLio._xxx_____xx_x_x_xx__x._xxxx_x_xxx_x_x_x_x__;
using WelreLio._xxx_____xx_x_x_xx__x.__xx_xxxx_xx_____x__;
using WelreLio._xxx_____xx_x_x_xx__x.___x_x___xxxx__x_x__xx;
using WelreLio._xxx_____xx_x_x_xx__x.___xx__xxx_x_xxx___x_x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x_x_xx_xx____xx;
using WelreLio._xxx_____xx_x_x_xx__x.__xxxx_xxx_x______x_x___;
using WelreLio.xx_xx____x_xx____x_xx;
using Xwt;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    /// <summary>
    /// Dialog for selecting a file to upload
    /// </summary>
    public class FileUploadDialog : _____x______x_xxxx_x_x_
    {
        /// <summary>
        /// Static, so the source is shared by every instance: opening a second dialog overwrites
        /// it, and disposing a dialog clears it only while it holds that dialog's source.
        /// </summary>
        public static IAttachmentSource? CurrentSource;
        /// <summary>
        /// Kept so Dispose can tell whether the shared source still belongs to this dialog.
        /// </summary>
        private IAttachmentSource? _ownSource;
        private readonly WelreLio.___x_xx_xx_xx_xx_x___x__.__x_xx_xx_x_xx_x_x_x_x_ _transactant;
        private ___xx__xx__xxx_x_x_xx_x_ _picker;
        private readonly _x_xx___xxxx__xx__x__ _context;
        public ____x_x__xxx____xx.___x__x___xx___x___x_x__ Selection;

        public FileUploadDialog(IAttachmentSource? source, WelreLio.___x_xx_xx_xx_xx_x___x__.__x_xx_xx_x_xx_x_x_x_x_ transactant, _x_xx___xxxx__xx__x__ context,
            bool showOptions)
            : base(context)
        {
            // Both assignments take the same reference, so the match checked in Dispose holds
            // until another dialog overwrites the static field.
            CurrentSource = source;
            _ownSource = source;
            _transactant = transactant;
            _context = context;
            BuildContent(showOptions);
        }

        private void BuildContent(bool showOptions)
        {
            Height = 400;
            Width = 500;
            var box = new HBox
            {
                Margin = 10
            };

            // The callback lets the picker close this dialog, which goes through Dispose below.
            _picker = new(_transactant, _context, () => Dispose());
            ___xx__xx__xxx_x_x_xx_x_.__xx_____x_xxx__x__xxx__();

            // CurrentSource equals the constructor's source here, because the constructor assigned
            // it just before calling BuildContent.
            _picker.__xx_xxx__x___x__x__x___(CurrentSource, showOptions);
            // Read once, after the setup call above.
            Selection = _picker._xxxxxxx_xx____xxxxxxxx_;

            box.PackStart(_picker, true, true);
            Content = box;
        }

        protected override void Dispose(bool disposing)
        {
            // Example: dialog A opens, then dialog B opens and replaces the source; disposing A
            // leaves B's source in place.
            if (object.ReferenceEquals(CurrentSource, _ownSource))
                CurrentSource = null;
            base.Dispose(disposing);
        }
    }
}
