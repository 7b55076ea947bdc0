/*
 * Mutable data record of an item, with its own id, source id and parent id, plus name, location,
 * label and the Kind, SourceType, Status and Access values; unset Guid properties stay Guid.Empty.
 */
using System;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;

namespace WelreLio._xx__xx___xxxx_x___x____
{
    public class ItemRecord
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid SourceId { get; set; }
        public Guid ParentId { get; set; }
        public string Location { get; set; }
        public string Label { get; set; }
        public __xxx_x___xx__xx_xxx_x__ Kind { get; set; }
        public _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x SourceType { get; set; }
        public _xxxxx_x_x___x__xx_x__x Status { get; set; }
        public _____x_xx__x__xxxxxx___x Access { get; set; }

        public ItemRecord() {}
    }
}
