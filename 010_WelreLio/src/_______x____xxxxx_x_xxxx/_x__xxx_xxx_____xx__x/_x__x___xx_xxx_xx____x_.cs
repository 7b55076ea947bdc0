/*
 * An immutable event payload: this EventArgs subclass has seven get-only properties that the
 * constructor fills once and that can't change afterward, so every handler reads exactly the
 * values the raiser passed in.
 */
using System;

namespace WelreLio._______x____xxxxx_x_xxxx._x__xxx_xxx_____xx__x 
{
    public class _x__x___xx_xxx_xx____x_ : EventArgs
    {
        public Guid FirstId { get; }        
        
        public Guid SecondId { get; }        
        
        public _xx_xxx_xxxx_xxxx__x_x_x Kind { get; }        
        
        public int FirstValue { get; }        
        
        public WelreLio.__xx__x__x_x__xxxxxx_x_x._x___xx_x_x_x_x___x_xxx Item { get; }        
        
        public int SecondValue { get; }        
        
        public WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x__x_xxx___xxx____x_x Detail { get; }        
        
        /// <summary>
        /// The constructor copies each argument into the property of the same role and checks none
        /// of them, so any values the caller supplies, including empty Guids, are exposed
        /// unchanged.
        /// </summary>
        public _x__x___xx_xxx_xx____x_(System.Guid firstId, System.Guid secondId, _xx_xxx_xxxx_xxxx__x_x_x kind, int firstValue, WelreLio.__xx__x__x_x__xxxxxx_x_x._x___xx_x_x_x_x___x_xxx item, int secondValue, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x__x_xxx___xxx____x_x detail)
        {
            this.FirstId = firstId;
            this.SecondId = secondId;
            this.Kind = kind;
            this.FirstValue = firstValue;
            this.Item = item;
            this.SecondValue = secondValue;
            this.Detail = detail;
        }
    }
}
