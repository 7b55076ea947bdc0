/*
 * Builds a view on a base type from the wider program. The constructor copies one static value
 * into another, calls a method on the supplied view, then applies a default spacing. Spacing
 * overrides store the four edges in fields and pass them on through ApplySpacing. Size changes run
 * the base handling first, then set a flag and make a call on a member.
 */
using CSharpMath.Atom.Atoms;
using CSharpMath.Editor;
using CSharpMath;
using CSharpMath.SkiaSharp;
using System.Net.Http;
using Newtonsoft.Json;
using System.Web;
using DiffPlex;
using DiffPlex.DiffBuilder;
using HtmlAgilityPack;
using ReverseMarkdown;
using SkiaSharp;
using WelreLio.SkiaCommon;


using KZClasses;


namespace Ixlerio.______xxxx_xx__xx_x____
{
    public class ______xxx___x_x_x____x_ : _xx____xxx__xx__x_x_x
    {

        private int _left;
        private int _top;
        private int _right;
        private int _bottom;


        public ______xxx___x_x_x____x_(IIxlerioWrapperView view) : base(
            view)
        {
            _x_xx_xxxxx_xx__xxx__x_.__xxx__x_xx_x_x_x_xx_x = _x_xx_xxxxx_xx__xxx__x_.___xx__xxxx_____x_x__x__;
            view._x_xx_x__x_xxxx____xx___();


            // Goes through the override, so after construction the fields hold left 5, top 15,
            // right 0, bottom 0.
            ___x_____xx_xxxxx_x__xxx(5, 15, 0, 0);

        }
        
        public override void _x_xxx__xx_xxxxx_x_xx_xx(int width,
            int height)
        {

            base._x_xxx__xx_xxxxx_x_xx_xx(width, height);
            _xx_xxx__xxx_xxxxx_x_xx._x_xx_______x_x________ = true;
            _xx_xxx__xxx_xxxxx_x_xx.____xx__xx___x_____x_x(0);
        }

        public override void ___x_____xx_xxxxx_x__xxx(int left,
            int top, int right, int bottom)
        {
            _left = left;
            _top = top;
            _right = right;
            _bottom = bottom;
            ApplySpacing();
        }
    
 
        private void ApplySpacing()
        {
            // When this member is null the null-conditional call skips forwarding, but the next
            // call still runs.
            _xx_xxx__xxx_xxxxx_x_xx?._xx_____x_x___xxx___x(_left, _top, _right, _bottom);
            _x___xx_x_x____xxxx_x_xx();
        }
    }

}
