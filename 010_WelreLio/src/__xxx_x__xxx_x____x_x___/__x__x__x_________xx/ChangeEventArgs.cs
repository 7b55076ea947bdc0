/*
 * Bundles one change notification as EventArgs data: source and target Guids, a kind, an index, an
 * item, a count and details, fixed at construction.
 */
using System;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;

namespace WelreLio.__xxx_x__xxx_x____x_x___.__x__x__x_________xx
{
    public class ChangeEventArgs : EventArgs
    {
        public Guid SourceId { get; }
        public Guid TargetId { get; }
        public __xxx_x___x_xx_x_xxx_x_x Kind { get; }
        public int Index { get; }
        public ___x___xx_xx__x____xx_xx Item { get; }
        public int Count { get; }
        public _______x_x_xx_xx__xx_xxx Details { get; }


        /// <summary>
        /// Assigns every argument unchanged without range or null checks; the get-only properties
        /// keep these values for the object's lifetime.
        /// </summary>
        public ChangeEventArgs(Guid sourceId, Guid targetId,
        __xxx_x___x_xx_x_xxx_x_x kind, int index, ___x___xx_xx__x____xx_xx item, int count,
         _______x_x_xx_xx__xx_xxx details)
        {
            SourceId = sourceId;
            TargetId = targetId;
            Kind = kind;
            Index = index;

            Item = item;

            Count = count;
            Details = details;
        }


    }
}
