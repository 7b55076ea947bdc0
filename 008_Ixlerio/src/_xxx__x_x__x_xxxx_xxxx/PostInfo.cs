/*
 * Plain data holders: PostInfo carries a title, content and statistics, and PostStatistics pairs a
 * current and a previous PostCounter with a numeric timestamp.
 */
using HtmlAgilityPack;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using System;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;

namespace Ixlerio._xxx__x_x__x_xxxx_xxxx
{
    public class PostStatistics
    {
        public PostCounter Current
        { get; set; }

        public PostCounter Previous
        { get; set; } 

        public long Timestamp
        { get; set; } 
    }

    public class PostCounter
    {
        public int Index
        { get; set; }

        /// <summary>
        /// Start and End are nullable, so an unset bound can be told apart from zero.
        /// </summary>
        public int? Start
        { get; set; }

        public int? End
        { get; set; }

        public int Total
        { get; set; }

        public bool IsActive
        { get; set; }
    }

    public class PostInfo
    {
        public PostStatistics Statistics
        { get; set; }

        public string Title
        { get; set; }

        public string Content
        { get; set; }
    }
}
