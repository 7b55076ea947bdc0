/*
 * Plain data record linking a thought to a folder, with the folder's name and kind.
 */
using System;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx
{
    public class ThoughtFolder
    {
        public Guid ThoughtId { get; set; }
        public Guid FolderId { get; set; }
        public string Name { get; set; }
        public _x__xx___xxx___xx___xx__ Kind { get; set; }
    }
}
