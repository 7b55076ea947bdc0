using WelreLio._x_x__xx__x_x__xxx_xx_x;
using SkiaSharp;

namespace WelreLio.Drawing.SkiaSharp
{
    public sealed class SkiaTypefaceManager : ISkiaTypefaceManager
    {
        private struct TypefaceRequest
        {
            public bool IsIcon;
            public string FamilyName;
            public SKFontStyleWeight Weight;
            public SKFontStyleWidth Width;
            public SKFontStyleSlant Slant;
        }

        private SKTypeface _defaultTypeface;
        private string _fontFamilyName;

        private System.Collections.Concurrent.ConcurrentDictionary<TypefaceRequest, SKTypeface> _typefaceCache = new System.Collections.Concurrent.ConcurrentDictionary<TypefaceRequest, SKTypeface>();

        private string[] _fallbackFamilies = new string[]
        {
            DecodeString("", ""),
            DecodeString("\u0081·¾¹¹Ã¹µØGhz}u@\n\u007F]P", "=«Ùý;"),
            DecodeString("", "Ô@\u001Eï·ü0½"),
            DecodeString("v  %?\u0015\u0001\u000C\u0017]Êîçü", "U¥\u0092°\u008DúÆ¢rjà:tR"),
            DecodeString("©\u0099\u0090\u0093fh0PlDBW_", ""),
            DecodeString("", "æ\n!¾D\u0003"),
            DecodeString("$\u0016\u0016êáò", "[´\u009DÂð2\u009A"),
            DecodeString("a\\'(+u\t*", "ÇX=Ô\u009D!Ìu")
        };

        public SkiaTypefaceManager()
        {
            var installedFamilies = SKFontManager.Default.GetFontFamilies();

            // Pick what font we have that's supported
            _fontFamilyName = null;
            foreach (string candidate in _fallbackFamilies)
            {
                if (System.Linq.Enumerable.Any(installedFamilies, family => family == candidate))
                {
                    _fontFamilyName = candidate;
                    break;
                }
            }
            if (_fontFamilyName == null)
            {
                throw new System.Exception(DecodeString("áÙ\u009D·¾»\u00AD\u0081\u0085\u0082\u0090Ü`ntxUKZ\u0015Z,$%x6\u0015M\u0015\rãàüöüÉÉ\u009D", "ô\u0008ÙØîÍCxIÉ\u0085>"));
            }

            _defaultTypeface = SKTypeface.FromFamilyName(_fontFamilyName);

        }

        // the simple variant
        public SKTypeface _x__xx___xx_x_x__x_(string familyName)
        {
            return GetTypeface(familyName, false, '\0');
        }

        public SKTypeface _x_xxx__x_xxx__x_x__xxx_(string familyName, bool isIcon, char character)
        {
            return GetTypeface(familyName, isIcon, character);
        }

        SKTypeface GetTypeface(string familyName, bool isIcon, char character)
        {
            TypefaceRequest request = new TypefaceRequest
            {
                IsIcon = isIcon,
                FamilyName = familyName,
                Weight = SKFontStyleWeight.Normal,
                Width = SKFontStyleWidth.Normal,
                Slant = SKFontStyleSlant.Upright
            };


            if (character == 0 && _typefaceCache.ContainsKey(request)) // attempt to retreive the cached request
            {
                return _typefaceCache[request];
            }


            SKTypeface typeface;
            if (request.IsIcon)
            {
                typeface = WelreLio._x_x__xx__x_x__xxx_xx_x.__x_x_xx_x_____x__x_xx_.___x___x_xxxxxx__x___._x_xxx___x_x__x___xxxx_();
            }
            else
            {
                if (character != default)
                {
                    if (character is >= '\ud800' and <= '\udbff')
                    {
                        //Unpaired high surrogate.
                        return _defaultTypeface;
                    }

                    typeface = WelreLio._x_x__xx__x_x__xxx_xx_x.__x_x_xx_x_____x__x_xx_.___x___x_xxxxxx__x___._x__xx____xx_xx__xx_x_xx.MatchCharacter(
                                           request.FamilyName, request.Weight,
                                           request.Width, request.Slant,
                                           null, character);
                    return typeface;
                }
                else
                {
                    typeface = SKTypeface.FromFamilyName(request.FamilyName, (int)request.Weight, (int)request.Width, request.Slant);
                }
            }

            _typefaceCache[request] = typeface;
            return _typefaceCache[request];
        }

        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
