/*
 * Plain data holder with two Guid identifiers, an optional string payload and one further value;
 * every property is publicly settable, with no validation or logic.
 */
using System;
namespace WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx
{
    /// <summary>
    /// 用于存储用户的简单信息
    /// </summary>
    public class _x_xxx____x_xx_x__xx__xx
    {
        public Guid _xxx_______x_xxxx_x___xx { get; set; }
        public Guid _xx__x___xxxxx__x__xx_xx { get; set; }
        /// <summary>
        /// 用户的内容，取决于用户返回给什么类型的信息
        /// </summary>
        public string? __xxx___x_____x__xxx__xx { get; set; }
        public ____x_xx_______xxxx_x___ __xx__x_x__xxx_xxx_xxx__ { get; set; }
    }
}
