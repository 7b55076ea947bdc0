namespace WelreLio._x_xxx__xx_xxx___.ServiceResults;

public class NumberResult : ServiceResultBase<NumberResult>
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
