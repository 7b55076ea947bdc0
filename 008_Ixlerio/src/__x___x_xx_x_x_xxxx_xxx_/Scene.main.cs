/*
 * Declares static data for the partial Scene class, all created when the type is first
 * initialized. That data is a logger, four fixed arrays of ___xx_____xxxxxx_x_xx values, and four
 * strings converted through WelreLio.EncodedStringTable.Decode by way of a local forwarding
 * method. A private Entry type pairs a ContainerBox with a flag that begins false.
 */
using System;

namespace Ixlerio.__x___x_xx_x_x_xxxx_xxx_ {
    public partial class Scene : IIxlerioSheet, IDisposable {
        /// <summary>
        /// Every decoded string in this class goes through this one forwarding method, so a change
        /// to the decoding call needs to be made only here.
        /// </summary>
        private static string __x___xxx_xx___x_x_x_x_(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// The logger name is decoded during type initialization; the helper is a static method, so
        /// it is usable from this first initializer.
        /// </summary>
        private static readonly WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.ILogger Logger = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger(__x___xxx_xx___x_x_x_x_("Êíõ÷³òÂ×Îî\u008C«¯½°\u0082\u0094\u009Dt", "í\u00AD\u0004áÇ3Mâr"));
        /// <summary>
        /// KindsA and KindsB hold six values each and KindsC and KindsD three each; readonly fixes
        /// only the array references, so code in this class can still change their elements.
        /// </summary>
        private static readonly ___xx_____xxxxxx_x_xx[] KindsA = new ___xx_____xxxxxx_x_xx[6] { ___xx_____xxxxxx_x_xx.__xxx__xxxxx__xxxxxxx_xx, ___xx_____xxxxxx_x_xx._xxx___x____x_______x_x, ___xx_____xxxxxx_x_xx._xx__x___xx_x__xx_x__xx_, ___xx_____xxxxxx_x_xx._______x_x___x__xxxxx_x_, ___xx_____xxxxxx_x_xx._xx_xx_x_x__xxxxxx_x____, ___xx_____xxxxxx_x_xx._xx_xx___x__x___x_x_xxx_ };
        private static readonly ___xx_____xxxxxx_x_xx[] KindsB = new ___xx_____xxxxxx_x_xx[6] { ___xx_____xxxxxx_x_xx.___xxxxxx_____xx_xxxx__x, ___xx_____xxxxxx_x_xx._xxx_xxxx_xxxxxx_x__x_x, ___xx_____xxxxxx_x_xx._xx__xxxx__x_x_, ___xx_____xxxxxx_x_xx._xxx_xxxxxxx_x__x_x_xxxx, ___xx_____xxxxxx_x_xx.__xx_xxx_x__xx_xx_xx_xx_, ___xx_____xxxxxx_x_xx.__xxxxx____xx__x_x_x_x_ };
        private static readonly ___xx_____xxxxxx_x_xx[] KindsC = new ___xx_____xxxxxx_x_xx[3] { ___xx_____xxxxxx_x_xx._x__x__x__x__x_x___xx_x_, ___xx_____xxxxxx_x_xx._xxx_xxx__xxx_xx_____xx_, ___xx_____xxxxxx_x_xx._x_x_x___x_xx__x_xxxx___ };
        private static readonly ___xx_____xxxxxx_x_xx[] KindsD = new ___xx_____xxxxxx_x_xx[3] { ___xx_____xxxxxx_x_xx.____x_x_xx_xx___xxxxxx, ___xx_____xxxxxx_x_xx.__xx_xx___x__xxxx__x____, ___xx_____xxxxxx_x_xx._x__xxx__x_x_xx_xxxx };
        /// <summary>
        /// TextA through TextD are each decoded once at type initialization and keep that value
        /// afterwards.
        /// </summary>
        private static readonly string TextA = __x___xxx_xx___x_x_x_x_("\u009DÁÂÑ\u009D§§³ª\u0093ÚÌ\u0098\u009Dpc09SUMFY7wsp\u00048O)Q«©¢ï¼\u0085ÃÝÙ\u00AD¡¬½àÆ\u0086\u0093\u008Bjl`asaO[M/5\u0012{9\u0007\u0003\u00055\u001EòåÈ³ù÷\u0099ê\u0094\u0099åñä", "");
        private static readonly string TextB = __x___xxx_xx___x_x_x_x_("_Ù×ÏÇý\u0080ó\u0099Ï¡¥¶¼\u0092Ê\u0083\u0094\u0088lW=1{yr\u001Caic\rq", "ñ½jdøàr");
        private static readonly string TextC = __x___xxx_xx___x_x_x_x_("õÒÙ\u00A0éä\u0089²ËÂÎÆ.-R{5\t\u0015\u0018X_&i", "");
        private static readonly string TextD = __x___xxx_xx___x_x_x_x_("", "\u0094¦Ö¡D;i&");

        /// <summary>
        /// Pairs a ContainerBox with a flag; the item can only be set by the constructor, while
        /// Flag stays writable afterwards.
        /// </summary>
        private class Entry {
            internal Ixlerio.____x_x_xxxxxx___x_x.ContainerBox Item { get; private set; }
            internal bool Flag { get; set; }

            /// <summary>
            /// The item is stored as given; the constructor does not check it for null.
            /// </summary>
            internal Entry(Ixlerio.____x_x_xxxxxx___x_x.ContainerBox item) {
                Item = item;
                Flag = false;
            }
        }
    }
}
