/*
 * Builds a 500-wide, 400-high view around one panel: the constructor stores the source, context
 * and parent, then fills the content by handing the source and flag to the panel. While this
 * object lives, the source is also published through a static field, and disposal clears that
 * field only if no other instance has replaced it.
 */
using System;
using WelreLio._xxxxxx_x_x_____x______._x__x_xxxx___x___xx_x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio.____xxxxx_x_x__x_x___;
using Xwt;
using _________x___x_x__xxxx;
using WelreLio._xxxxxx_x_x_____x______;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public class _x_x___xx_xx_x____xx_x_x : _xx_x_x_____xx_xx_x___x_
    {
        public static IAttachmentSource __x_x___x____xx_____x_;
        private IAttachmentSource itemSource;
        private __x___xxxxxxxxxxx_xxxx__ dataContext;
        private _____xx_x___x_____xxxxx attachmentsPanel;
        private ___xx_______x___xx__xxx_ owner;
        public __x_x__xx_xx__xx__x_x_x _x_xxxx_x_xx_xx___xxx_;

        public _x_x___xx_xx_x____xx_x_x(IAttachmentSource source, __x___xxxxxxxxxxx_xxxx__ context, ___xx_______x___xx__xxx_ parent, System.Boolean option)
            : base(parent)
        {
            // Assigned before BuildContent runs, so the static field already holds this source
            // while the panel is created and filled.
            __x_x___x____xx_____x_ = source;
            itemSource = source;
            dataContext = context;
            owner = parent;
            BuildContent(option);
        }

        private void BuildContent(System.Boolean option)
        {
            Height = 400;
            Width = 500;

            HBox box = new HBox { Margin = 10 };

            // The panel can invoke this delegate to dispose this object, which also runs the
            // static-field cleanup in Dispose.
            attachmentsPanel = new _____xx_x___x_____xxxxx(dataContext, owner, () =>
            {
                Dispose();
            });

            _____xx_x___x_____xxxxx.____x_x__x_____xx_xx___x();
            attachmentsPanel.___x__xxx___x_x(itemSource, option);

            // Read only after the setup calls above, so the field takes the panel's value as it
            // stands once the panel has the source.
            _x_xxxx_x_xx_xx___xxx_ = attachmentsPanel._x_xxx__x__xx_xxx______;

            box.PackStart(attachmentsPanel, true, true);

            Content = box;
        }

        protected override void Dispose(System.Boolean disposing)
        {
            // Clears the static reference so the item is not held after the dialog closes, but
            // only while it still holds this dialog's item.
            if (object.ReferenceEquals(__x_x___x____xx_____x_, itemSource))
                __x_x___x____xx_____x_ = null;

            base.Dispose(disposing);
        }
    }
}
