/*
 * Holds fixed layout numbers for the UI as constants, plus a few values computed at run time.
 * ProfileImageSize forwards to _xxxx__x___xxxx___x___x_.__x__xx__xx__xx_x___xxx_ on every read.
 * DecodedText and ConditionalImageSize are set once, when the type is initialized, and a private
 * Decode produces DecodedText.
 */
namespace WelreLio._x_x_x_________xx_____x
{
    public class UIConstants
    {
        /// <summary>
        /// const values are copied into the using code at compile time, so changing one means
        /// rebuilding every assembly that refers to it; static readonly fields such as Metric82 are
        /// read at run time instead.
        /// </summary>
        public const double Metric1 = 5; 
        public const double Metric2 = 2;
        public const double Metric3 = 5;
        public const double Metric4 = 5;
        public const double Metric5 = 10; 
        public const double Metric6 = 20;
        public const double Metric7 = 15; 
        public const double Metric8 = 25;
        public const double Metric9 = 5; 
        public const double Metric10 = 3; 
        public const double Metric11 = 0.5; 
        public const double Metric12 = 3;
        /// <summary>
        /// This is an expression-bodied property, so the value is read anew on each access rather
        /// than stored here.
        /// </summary>
        public static int ProfileImageSize => _xxxx__x___xxxx___x___x_.__x__xx__xx__xx_x___xxx_; 
        /// <summary>
        /// Computed once during type initialization by the Decode at the bottom of this class,
        /// which reads no other static field.
        /// </summary>
        public static readonly string DecodedText = Decode("qv~~€y}", "ö×"); 
        /// <summary>
        /// IsWindows is checked only once, at type initialization: the value is 100 on Windows and
        /// 85 elsewhere.
        /// </summary>
        public static readonly int ConditionalImageSize = WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows ? 100 : 85;
        public const int Metric13 = 24; 
        public const int Metric14 = 24; 
        public const int Metric15 = 150; 
        public const int Metric16 = 350; 
        public const int Metric17 = 300; 
        public const int Metric18 = 200; 
        public const int Metric19 = 200; 
        public const int Metric20 = 22; 
        public const int Metric21 = 40; 
        public const int Metric22 = 1; 
        public const int Metric23 = 1;
        public const double Metric24 = 1; 
        public const double Metric25 = 0.6; 
        public const double Metric26 = 0.2; 
        public const double Metric27 = 0.3; 
        public const int Metric28 = 34; 
        public const int Metric29 = 12; 
        public const int Metric30 = 325; 
        public const int Metric31 = 270; 
        public const int Metric32 = 400; 
        public const int Metric33 = 300; 
        public const int Metric34 = 300; 
        public const int Metric35 = 30; 
        public const int Metric36 = 130; 
        public const int Metric37 = 160; 
        public const int Metric38 = 4; 
        public const int Metric39 = 4; 
        public const int Metric40 = 1; 
        public const int Metric41 = 24; 
        public const int Metric42 = 24; 
        public const int Metric43 = 24; 
        public const int Metric44 = 1; 
        public const double Metric45 = 0.8235294117647058; 
        public const int Metric46 = 14; 
        public const int Metric47 = 75; 
        public const int Metric48 = 55; 
        public const int Metric49 = 22;
        public const int Metric50 = 13;
        public const int Metric51 = 12;
        public const int Metric52 = 16;
        public const int Metric53 = 300;
        public const int Metric54 = 0;
        public const int Metric55 = 17;
        public const int Metric56 = 150;
        public const int Metric57 = 70;
        public const int Metric58 = 65;
        public const int Metric59 = 320;
        public const int Metric60 = 38;
        public const int Metric61 = 500;
        public const int Metric62 = 4000;
        public const double Metric63 = 0.33;
        public const double Metric64 = 0.2;
        public const int Metric65 = 250;
        public const int Metric66 = 75;
        public const int Metric67 = 0;
        public const int Metric68 = 5;
        /// <summary>
        /// A float constant; the F suffix is required because 5.0 alone is a double.
        /// </summary>
        public const float Metric69 = 5.0F;
        public const int Metric70 = 180;
        public const int Metric71 = 180;
        public const int Metric72 = 165;
        public const int Metric73 = 150;
        public const int Metric74 = 250;
        public const int Metric75 = 170;
        public const int Metric76 = 250;
        public const int Metric77 = 4;
        public const int Metric78 = 20;
        public const int Metric79 = 200;
        /// <summary>
        /// A byte constant; 216 lies within the 0 to 255 byte range, and a value above 255 would
        /// not compile.
        /// </summary>
        public const byte Metric80 = 216;
        public const int Metric81 = 10;
        /// <summary>
        /// This field is readonly rather than const, so callers read its value from this class at
        /// run time.
        /// </summary>
        public static readonly long Metric82 = 2000000;
        public const float Metric83 = 1.2F;

        /// <summary>
        /// Uses the same arithmetic as ProfileImageProvider.Decode: the first four key characters
        /// are summed into one char, and each text character is XORed with (sum + index * 7) % 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char keyChar = (char)(key[0] +
                                  key[1] +
                                  key[2] +
                                  key[3]);

            char[] chars = text.ToCharArray();
            // For example, index 3 with a sum of 250 gives (250 + 21) % 255 = 16, which is the
            // value XORed into that character.
            for (int index = 0; index < chars.Length; index++)
                chars[index] =
                    ((char)(chars[index] ^ (keyChar + index * 7) % 255));

            return new string(chars);
        }
    }
}
