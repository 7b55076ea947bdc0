/*
 * Parses a numeric string into the narrowest J2N number type that accepts it. It tries byte,
 * sbyte, short, int, long, float, double and decimal in that order, and throws when none of them
 * accepts the string.
 */
using J2N;
using J2N.Numerics;
using Lucene.Net.Util;
using System;
using System.Diagnostics.CodeAnalysis;

namespace WelreLio.Search.Analysis;

public class LenientNumberFormat : NumberFormat
{
    private readonly IFormatProvider _formatProvider;

    public LenientNumberFormat(IFormatProvider formatProvider) : base(formatProvider)
    {
        _formatProvider = formatProvider;
    }

    public override J2N.Numerics.Number Parse(string source)
    {
        // The order decides the result type: "200" gives a Byte, "-5" fails byte and gives an
        // SByte, and "300" fails both and gives an Int16.
        if (byte.TryParse(source, out var b))
        {
            return J2N.Numerics.Byte.GetInstance(b);
        }

        if (sbyte.TryParse(source, out var s))
        {
            return J2N.Numerics.SByte.GetInstance(s);
        }

        if (short.TryParse(source, out var sh))
        {
            return J2N.Numerics.Int16.GetInstance(sh);
        }

        if (int.TryParse(source, out var i))
        {
            return J2N.Numerics.Int32.GetInstance(i);
        }

        if (long.TryParse(source, out var l))
        {
            return J2N.Numerics.Int64.GetInstance(l);
        }

        if (float.TryParse(source, out var f))
        {
            return J2N.Numerics.Single.GetInstance(f);
        }

        if (double.TryParse(source, out var d))
        {
            return J2N.Numerics.Double.GetInstance(d);
        }

        // A decimal result is converted to double, so the caller receives a Double here as well.
        if (decimal.TryParse(source, out var de))
        {
            return J2N.Numerics.Double.GetInstance((double)de);
        }

        // Reached when every TryParse fails, which includes null and empty input.
        throw new ArgumentException(x.T);
    }

    public override string ToString()
    {
        return base.ToString() + x._x_ + GetNumberFormat() + x._xx_ + _formatProvider.ToString();
    }
}
