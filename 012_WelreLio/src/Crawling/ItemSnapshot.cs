/*
 * Holds an access scope together with a timestamp; both properties are freely settable.
 */
using System;
using WelreLio._xxxx__xxx_x___x__xx_xx;

namespace WelreLio.Crawling;

public class ItemSnapshot
{
    public AccessScope Context { get; set; }
    public DateTime Timestamp { get; set; }
}
