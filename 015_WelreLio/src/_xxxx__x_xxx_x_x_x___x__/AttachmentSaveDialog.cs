using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
namespace WelreLio._xxxx__x_xxx_x_x_x___x__ {
    /// <summary>This class provides a dialog hosting a save panel for an attachment source.</summary>
    public class AttachmentSaveDialog : __xx__xx_xxx_xx__xx___xx {
        /// <summary>The attachment source.</summary>
        public static IAttachmentSource AttachmentSource;
        private IAttachmentSource _ownSource;

        /// <summary>The message box builder.</summary>
        private WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx _messageBoxBuilder;
        /// <summary>The save panel helper.</summary>
        private __xx___xxxxx___xxx_x__x _savePanelHelper;

        private ___xx__xx____x_xx_x___x _alertHandlerContainer;
        /// <summary>The save panel helper's stack panel.</summary>
        public WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xx_xxx__xxxx____x_ SavePanelStack;

        /// <summary>Initializes a new instance of the <see cref="AttachmentSaveDialog" /> class.</summary>
        /// <param name="attachmentSource">The attachment source
        /// provider.</param>
        /// <param name="messageBoxBuilder">The message box builder.</param>
        /// <param name="alertHandlerContainer">The alert handler container.
        /// </param>
        /// <param name="panelOption">Option passed on to the save panel
        /// helper.</param>
        public AttachmentSaveDialog(IAttachmentSource attachmentSource, WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx messageBoxBuilder, ___xx__xx____x_xx_x___x alertHandlerContainer, bool panelOption) : base(alertHandlerContainer) {
            // The source is stored in a static field, so a second dialog replaces the value for
            // every instance. The panel setup below reads it from this field.
            AttachmentSource = attachmentSource;
            _ownSource = attachmentSource;

            _messageBoxBuilder = messageBoxBuilder;
            _alertHandlerContainer = alertHandlerContainer;

            SetupUI(panelOption);
        }

        /// <summary>Sets up the UI.</summary>
        /// <param name="panelOption">Option passed on to the save panel
        /// helper.</param>
        private void SetupUI(bool panelOption) {
            #region DialogBox dimensions

            // The dialog has a fixed size of 500 by 400. Content that is larger has to fit within
            // the section's 10 margin.
            base.Height = 400d;
            base.Width = 500d;

            #endregion

            #region Section

            Xwt.HBox section = new Xwt.HBox() {
                Margin = 10d,
            };

            #region File save panel

            // The callback disposes this dialog when the panel finishes, so the dialog closes
            // itself and the Dispose override below runs.
            _savePanelHelper = new __xx___xxxxx___xxx_x__x(_messageBoxBuilder, _alertHandlerContainer,
                () => Dispose()
            );
            __xx___xxxxx___xxx_x__x.__xx___xx_xxxxxxx__xx_x();
            _savePanelHelper._x_xx_xx_x__x__xx_xxxxxx(AttachmentSource,
                panelOption
            );

            // The helper's stack is exposed only after the panel has been set up, so callers get
            // the populated stack.
            SavePanelStack = _savePanelHelper._xxx__xx_xx_xx_x__xxx_x_;

            // The panel expands and fills, so it takes all of the section's space.
            section.PackStart(_savePanelHelper, true, true);

            #endregion

            #region DialogContainer content

            Content = section;

            #endregion

            #endregion
        }

        /// <summary>We need to nullify the public static source for garbage
        /// collection</summary>
        /// <param name="disposing">Whether we are removing the
        /// widget from parent.</param>
        protected override void Dispose(bool disposing) {
            // Clearing the static here releases this dialog's source. Because the field is
            // shared, it is cleared only while it still holds that source.
            if (object.ReferenceEquals(AttachmentSource, _ownSource))
                AttachmentSource = null;
            base.Dispose(disposing);
        }
    }
}
