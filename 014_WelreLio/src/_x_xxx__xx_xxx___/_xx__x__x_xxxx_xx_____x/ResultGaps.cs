// Gap: the three kinds of change that a recording's ResultAccumulator gathers (its entries, first and second records,
// and notices; the brain engine's partial files make them from a thought's, an attachment's or a field's id), declared
// nowhere in the namespace that ResultAccumulator imports; no built caller reads a member of them.
namespace WelreLio._x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx
{
    public sealed class ___xxx__x__x____xxxxxx_x
    {
    }

    public sealed class ____x_x__xxx__xxx___x_x
    {
    }

    public sealed class _xx_x___x___x____xx_xxx
    {
    }
}
