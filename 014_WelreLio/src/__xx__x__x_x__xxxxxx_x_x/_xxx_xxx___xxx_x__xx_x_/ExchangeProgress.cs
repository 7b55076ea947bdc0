/*
 * Two counters and two flags that code in this assembly can set and any caller can read.
 */
namespace WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_;

public class ExchangeProgress
{
    public long FirstCount { get; internal set; }

    public long SecondCount { get; internal set; }

    public bool FirstFlag { get; internal set; }

    public bool SecondFlag { get; internal set; }
}
