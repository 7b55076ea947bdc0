using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using WelreLio.___xx_xxxxx__xx_xxxx_xx_;

namespace WelreLio.Drawing.SkiaSharp
{
    public sealed class SkiaTypefaceManager : ISkiaTypefaceManager
    {
        //------------------------------------------------------------------------

        private SKTypeface defaultTypeface;
        private string defaultFamilyName;
        
        //------------------------------------------------------------------------

        private Dictionary<TypefaceKey, SKTypeface>
            typefaceCache = new Dictionary<TypefaceKey, SKTypeface>();

        private string[] candidateFamilies = new[]
        {   
            DecodeString("Ir`pAC\u000EeN,", ""),
            DecodeString("", ""),
            DecodeString("à\u0086\u009AÃ¤¢ØDn}epBS", ""),
            DecodeString("", ""),
            DecodeString("¢\u0080\u009Fmos9gUO[X&", "\u0015"),
            DecodeString("´agd|TNMT", ""),
            DecodeString("}Q_Q(-", "c©ËPua5Õí"),
            DecodeString("}P[,/q\r\u0016", "\u0014")
        };

        //------------------------------------------------------------------------

        public SkiaTypefaceManager()
        {
            var
                 installedFamilies = SKFontManager.Default.GetFontFamilies();

            //-----------------------------------------------------------------

            defaultFamilyName = null;

            //-----------------------------------------------------------------

            foreach (var candidate in candidateFamilies)

                if (installedFamilies.Any(family =>

                    family == candidate))
                {
                    defaultFamilyName = candidate;

                    break;
                }

            #region 

            if (defaultFamilyName == null)
            {   
                throw new Exception(DecodeString(
                    "¾\u0098Þux}oCK\\R\u001E!)5;\u0014\u0004\u001BV\u001B" +
                    "ëåæ¹ÉÔ\u008EÔÊ¢£½¹½\u008A\u0088Ú", "£Ñ@;Õ "));
            }
                    
            #endregion

            //-------------------------------------------------------------------

            defaultTypeface = SKTypeface.FromFamilyName(defaultFamilyName);
        }

        //------------------------------------------------------------------------

        public SKTypeface _x_xx_xxx_x___x___xxx__x(string familyName) => 
            GetTypeface(familyName, false, '\0');

        public SKTypeface __x_xx_xxxxx___x_x___(
            string familyName, bool isSpecial, char character) => 
                GetTypeface(familyName, isSpecial, character);

        
        //------------------------------------------------------------------------

        private static string DecodeString(string encoded,
            string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            //-------------------------------------------------------------------

            return new string(chars);
        }

        //------------------------------------------------------------------------

        private SKTypeface GetTypeface(string familyName,
            bool isSpecial, char character)
        {
            var key = new TypefaceKey
            {
                IsSpecial = isSpecial,
                FamilyName = familyName,
                Weight = SKFontStyleWeight.Normal,
                Width = SKFontStyleWidth.Normal,
                Slant = SKFontStyleSlant.Upright
            };

            //-------------------------------------------------------------------

            if (character == 0 && typefaceCache.ContainsKey(key))

                return typefaceCache[key];

            //-------------------------------------------------------------------

            {
                SKTypeface typeface;

                if (key.IsSpecial)
                    typeface = WelreLio.___xx_xxxxx__xx_xxxx_xx_._x____x_x____x___xxx__x._x_____xx_x__x_xx____x_x._____xx_xxxxx___x_x();

                else

                #region 

                if (character != 0)
                {
                    if (character >= 0xD800 && character <= 0xDBFF)
                        return defaultTypeface;   // Hi-surrogate - just return default

                    typeface =

                        WelreLio.___xx_xxxxx__xx_xxxx_xx_._x____x_x____x___xxx__x._x_____xx_x__x_xx____x_x._xx____x_x_x_x_x_x_x__x_.MatchCharacter(
                            key.FamilyName,
                            key.Weight,
                            key.Width,
                            key.Slant,
                            null, character);

                    return typeface;
                }

                #endregion

                else
                    typeface = SKTypeface.FromFamilyName(
                        key.FamilyName, (int)key.Weight, 
                        (int)key.Width, key.Slant);

                //---------------------------------------------------------------

                typefaceCache[key] = typeface;

                //---------------------------------------------------------------

                return typefaceCache[key];
            }
        }   private struct TypefaceKey

            {   public bool IsSpecial;
                public string FamilyName;

                public SKFontStyleWeight Weight;
                public SKFontStyleWidth Width;
                public SKFontStyleSlant Slant;
            }
    }
}
