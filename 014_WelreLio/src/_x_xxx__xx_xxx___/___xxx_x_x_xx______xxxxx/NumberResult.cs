namespace WelreLio._x_xxx__xx_xxx___.___xxx_x_x_xx______xxxxx;

public class NumberResult : _xx_xxxx__________x___xx<NumberResult>
{
    public long Value { get; private set; }

    public static NumberResult Create(long value)
    {
        return new NumberResult
        {
            Value = value
        };
    }
}
