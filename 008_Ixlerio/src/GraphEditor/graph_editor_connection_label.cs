/*
 * Extends the base view with four stored inset values that are passed to an inherited member
 * whenever they are set. The constructor sets a shared static value, calls a method on the view,
 * then applies default insets of left 5, top 15, right 0 and bottom 0. The size override calls the
 * base first, then sets a flag and passes 0 to a method on that same member.
 */
using __xxxxx_xx_xx__xx_______.__x_xx__________x_;
using ____xxxxxx_x_____x_x______;
using ___________x_x_xx__x___;
using _______x_x__x______x______;
using _______xxx__________xx_x__;
using Ixlerio._xx_____x_x___x_x_x_;
using Ixlerio._____xx_xxx_xxx___x__;
using Ixlerio._x____x_x___x________.______xx_x_x_x_x;
using Ixlerio.Kezatai;
using Ixlerio.Node_editor;
using Ixlerio.Shared;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
namespace Ixlerio.GraphEditor
{
    public class graph_editor_connection_label : ___xx_x___x_xxx__xxxxx_

    {

        /// <summary>
        /// Holds the last insets given to the override below, in the order left, top, right,
        /// bottom.
        /// </summary>
        private int _insetLeft;

        private int _insetTop;

        private int _insetRight;

        private int _insetBottom;



        public graph_editor_connection_label(IIxlerioWrapperView view) :

            base(view)

        {

            __xxxxx___xxxx__x_____x.___xx_______xxx_______x_ =

                __xxxxx___xxxx__x_____x._xxx__xx__x___xxx__x___;



            view.__xx_x_xx___xx_xx_xxx_();



            // This virtual call runs during construction, so the member it reaches may still be
            // null; ApplyInsets allows for that.
            _______xx_x_x____xxxxxx_(5, 15, 0, 0);

        }



        public override void _x____x_x_______xxx____x(int width,

                                                           int height)

        {

            // Base handling runs first, before the member's flag and value are changed.
            base._x____x_x_______xxx____x(width, height);



            _x___x___xx_xxxx___x__._x_x_xx___xxxxxx_x_xx__ = true;

            _x___x___xx_xxxx___x__.____x__x_x_____xx_x_xxx(0);

        }



        /// <summary>
        /// Values are stored before they are applied, so they are kept even when the member cannot
        /// take them yet.
        /// </summary>
        public override void _______xx_x_x____xxxxxx_(int left,

                                                           int top,

                                                           int right,

                                                           int bottom)

        {

            _insetLeft = left;

            _insetTop = top;

            _insetRight = right;

            _insetBottom = bottom;



            ApplyInsets();

        }



        private void ApplyInsets()

        {

            // If the member is null, no insets are passed on, but the call after this one still
            // runs.
            _x___x___xx_xxxx___x__?.__x__x____xxxx___xxx___(_insetLeft,

                                                                    _insetTop,

                                                                    _insetRight,

                                                                    _insetBottom);



            __xxxx__xxx___x_xx___();

        }

    }

}
