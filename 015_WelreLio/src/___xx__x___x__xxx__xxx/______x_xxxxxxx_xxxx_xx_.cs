/*
 * Builds a fixed-size 500 by 400 view around a single properties panel for one attachment source.
 * The constructor records the source in a static field shared by every instance and in a private
 * field, then builds the content. The private copy lets Dispose clear the static field only when
 * that field still refers to this instance's source.
 */
using System;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    public class ______x_xxxxxxx_xxxx_xx_ : _xxxx___x___xx__x__xx__x
    {
        /// <summary>
        /// Shared by all instances, so the most recently constructed one overwrites it.
        /// </summary>
        public static WelreLio.Core.Model.IAttachmentSource _x_x_xxxx__x___x__xx_;
        /// <summary>
        /// Kept so Dispose can tell whether the static field has been replaced by another instance.
        /// </summary>
        private WelreLio.Core.Model.IAttachmentSource _ownSource;
        private WelreLio.___x__xx_xxx__x__xx_xx_.__x_x__x___xxx_x__ _context;
        private _xxx_xxxxx__xxxxxx_xxxx_ _propertiesPanel;
        private _x_xxx_xx_xx___x_xxxx _owner;
        public WelreLio.___xx__x___x__xxx__xxx._xxx_x_xx_xx__xx___xx_._x____xx_x__xxx____xxx__ _x__x_x____x_x_x_x_x__xx;

        public ______x_xxxxxxx_xxxx_xx_(WelreLio.Core.Model.IAttachmentSource attachmentSource, 
            WelreLio.___x__xx_xxx__x__xx_xx_.__x_x__x___xxx_x__                                                                             context, 
            _x_xxx_xx_xx___x_xxxx                                                                                           owner, bool
            option)
            : base(owner)
        {
            _x_x_xxxx__x___x__xx_ = attachmentSource;
            _ownSource = attachmentSource;
            _context = context;
            _owner = owner;
            BuildContent(option);
        }

        private void BuildContent(bool option)
        {
            Height = 400.0;
            Width = 500.0;

            Xwt.HBox xWT_HBox = new Xwt.HBox
            {
                Margin = 10.0
            };
            // The callback disposes this host, so the panel can close the container it sits in.
            _propertiesPanel = new _xxx_xxxxx__xxxxxx_xxxx_(   _context, 
                                                                                  _owner, 
                                                                                  new Action(() 
                                                                                  => {
                                                                                          (this as System.ComponentModel.Component).Dispose();
                                                                                          return;
                                                                                        })
                                                                              );

            _xxx_xxxxx__xxxxxx_xxxx_.______x___xxxx_____x__();
            
            // Loads the panel with the source before its member is copied out on the next step.
            _propertiesPanel._x_x__x_x___xx____x_x_x_(_x_x_xxxx__x___x__xx_, option);

            // Copied only after the panel is loaded, so it reflects the loaded state.
            _x__x_x____x_x_x_x_x__xx = _propertiesPanel.__x_xxx_xxxx_x_xxxxx____;
            
            xWT_HBox.PackStart(_propertiesPanel, true, true);
            Content = xWT_HBox;
        }

        protected override void Dispose(bool disposing)
        {
            // Reference comparison: if a newer instance has replaced the static source, that value
            // is left alone.
            if (object.ReferenceEquals(_x_x_xxxx__x___x__xx_, _ownSource))
                _x_x_xxxx__x___x__xx_ = null;
            base.Dispose(disposing);
        }
    }
}
