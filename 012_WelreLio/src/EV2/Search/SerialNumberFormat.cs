/*
 * Parses text into the smallest J2N number type that accepts it, trying byte, sbyte, short, int,
 * long, float, double and then decimal in that order. It throws ArgumentException when none of
 * them accepts the text.
 */
using System;
using Lucene.Net.Util;

namespace WelreLio.EV2.Search;

public class SerialNumberFormat : NumberFormat
{
    private readonly IFormatProvider _originalProvider;
    public SerialNumberFormat(IFormatProvider formatProvider) : base(formatProvider)
    {
        _originalProvider = formatProvider;
    }

    /// <summary>
    /// These TryParse calls use the current culture rather than the provider passed to the
    /// constructor.
    /// </summary>
    public override J2N.Numerics.Number Parse(string source)
    {
        // Try each numeric type in order of smallest to largest
        if (byte.TryParse(source, out byte bytev))
            return J2N.Numerics.Byte.GetInstance(bytev);

        // Reached only when byte rejects the value, so here it takes the negatives from -128 to
        // -1.
        if (sbyte.TryParse(source, out sbyte sbytev))
            return J2N.Numerics.SByte.GetInstance(sbytev);

        if (short.TryParse(source, out short shortv))
            return J2N.Numerics.Int16.GetInstance(shortv);

        if (int.TryParse(source, out int intv))
            return J2N.Numerics.Int32.GetInstance(intv);

        if (long.TryParse(source, out long longv))
            return J2N.Numerics.Int64.GetInstance(longv);

        // Text with a fractional part, or an integer beyond the range of long, reaches float
        // first.
        if (float.TryParse(source, out float floatv))
            return J2N.Numerics.Single.GetInstance(floatv);

        if (Double.TryParse(source, out double doublev))
            return J2N.Numerics.Double.GetInstance(doublev);

        // The decimal result is converted to double and can lose precision.
        if (decimal.TryParse(source, out decimal decimalv))
            return J2N.Numerics.Double.GetInstance((double)decimalv);

        throw new ArgumentException("Value can't be parsed as a number.");
    }

    public override string ToString()
    {
        // Shows the provider used by the base format next to the one passed at construction.
        return base.ToString() + " Provider= " + GetNumberFormat() + " original= " + _originalProvider.ToString();
    }
}
