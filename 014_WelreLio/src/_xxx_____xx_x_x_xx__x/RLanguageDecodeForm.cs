namespace WelreLio._xxx_____xx_x_x_xx__x
{
    public partial class RLanguage
    {
        // Gap: one entry of the language table calls Decode with a third (empty) argument, a form defined nowhere:
        // it hands on to the class's own decoder with the seed and that text joined.
        private static string Decode(string value, string seed, string extra) => Decode(value, seed + extra);
    }
}
