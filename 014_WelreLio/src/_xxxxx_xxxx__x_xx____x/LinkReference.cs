/*
 * Plain data holder for one link between a source and a target. SearchItem.FromLink copies it into
 * a search item, using SourceId as the item's Id, TargetId as its AssociatedId and LinkName as the
 * prefix, and choosing RawText or Text by TargetType.
 */
using System;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;

namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    public class LinkReference
    {
        public Guid RelationId { get; set; }

        public string LinkName { get; set; }

        public Guid TargetId { get; set; }

        public Guid SourceId { get; set; }

        public string Text { get; set; }

        public string RawText { get; set; }

        public __x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx TargetType { get; set; }

        public __x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______ SubDataType { get; set; }

        public __x__xx__x_xxxxxx_xx__x._x_xxx_xxx__x_x_x_x_ Kind { get; set; }

        public __x__xx__x_xxxxxx_xx__x.___x__xx_xxxxxxxxxxxx_x ComponentType { get; set; }
    }
}
