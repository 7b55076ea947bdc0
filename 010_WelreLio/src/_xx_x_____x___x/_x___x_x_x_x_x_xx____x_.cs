/*
 * Holds three small client-side pieces: a shared default color list, an event-args type that
 * carries one item, and a factory that creates HttpClient instances. On every create call the
 * factory reads the proxy settings given to its constructor. When those settings ask for it, the
 * client is routed through an authenticated proxy, and if proxy setup throws, a plain client is
 * returned instead. Every client the factory returns gets a two-minute timeout.
 */
using System.Collections.Generic;

using PaletteColor = WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_;

namespace WelreLio._xx_x_____x___x {

    /// <summary>
    /// Static holder whose list is built once, when the type is initialized.
    /// </summary>
    public static class ColorPalette {

        /// <summary>
        /// Seventy entries in ten runs of seven, where each run decreases in value and every
        /// literal has 0xFF as its top byte. The field is readonly but the List is not, so an Add
        /// or Remove by any caller changes the palette for all code that reads it; copy the list
        /// before editing it.
        /// </summary>
        public static readonly List<PaletteColor> DefaultColors = new List<PaletteColor>() {
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFFFE3BB), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFF1C482),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFC8A46D), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF9C7645),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF7F5926), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF6E5023),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF5B3715),

            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFFFE0E0), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFFFB0B0),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFFF7070), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFFF0000),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFCC0000), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF800000),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF400000),

            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFFFF0AA), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFFFE050),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFFFBB16), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFFF8000),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFDD5800), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFAA3D00),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF662900),

            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFFFFFD0), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFFFFFA0),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFFFFF00), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFE0E000),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFC0C000), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF909000),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF606000),

            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFD0FFD0), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFA0FFA0),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF00FF00), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF00E000),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF00C000), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF009000),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF006000),

            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFD0FFFF), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFA0FFFF),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF00FFFF), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF00E0E0),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF00C0C0), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF009090),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF006060),

            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFD8E0FF), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFA0C0FF),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF8098FF), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF6070FF),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF5058FF), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF0000FF),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF000080),

            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFDAB8FF), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFD098FF),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFC040FF), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF9830FF),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF7020D0), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF3800B8),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF200060),

            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFFFCCFF), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFFF90FF),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFFF00FF), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFD000D0),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFA000A0), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF700070),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF400040),

            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFFFFFFF), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFE6E6E6),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFFC0C0C0), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF7E7E7E),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF5A5A5A), PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF343434),
            PaletteColor.__xx_xx_xxxx_____xxx_x(0xFF000000)
        };
    }

    /// <summary>
    /// Carries one item to event handlers; Item is set only in the constructor and cannot be
    /// reassigned afterwards.
    /// </summary>
    public class ItemEventArgs : System.EventArgs {

        public ___xxxxxxx___x__x_x__.______xx_xx_xx_x__x_x_x Item {
            get;
        }

        public ItemEventArgs(___xxxxxxx___x__x_x__.______xx_xx_xx_x__x_x_x item) {
            Item = item;
        }
    }

    /// <summary>
    /// Holds only a readonly settings reference, so each create call sees whatever the settings
    /// members hold at that moment.
    /// </summary>
    public sealed class ProxyHttpClientFactory : IHttpClientFactory {
        public ProxyHttpClientFactory(_xx_xx_x____xx______xxx_ proxySettings) {
            _proxySettings = proxySettings;
        }

        /// <summary>
        /// Returns a new HttpClient with its own handler on every call, so the caller owns it and
        /// should dispose it; disposing the client also disposes the handler passed to it.
        /// </summary>
        public System.Net.Http.HttpClient ______x__x_x_xx___x_xx() {
            System.Net.Http.HttpClient client;

            // Only this flag decides whether a proxy is used; when it is false, none of the other
            // proxy members are read.
            if(_proxySettings._x_x___xxx_x______xxx__) {
                try {
                    // The decoded format string combines two settings members into the proxy
                    // address that WebProxy parses below; a malformed result throws there and is
                    // caught by the handler that follows.
                    string address = string.Format(Decode("Í\u008D¹ñ©è\u009D", "|3Ú,°§\u001F"),
                                               _proxySettings.__xxxx___xxx___xxxxx_x_x,
                                               _proxySettings.___xx_xxx___x_xx_x_x_x__);

                    // NetworkCredential takes these two members as the user name and the password.
                    System.Net.NetworkCredential credential = new System.Net.NetworkCredential(

                            _proxySettings._x__xxxx__xx_xxx_x_xxxx,
                            _proxySettings._xx___xxx___xx__xx___x_x);

                    System.Net.WebProxy proxy = new System.Net.WebProxy(address) {
                        Credentials                 = credential
                    };

                    // The handler is given the proxy and has default credentials turned off, so
                    // only the credential built above is offered for proxy authentication.
                    client = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler
                                        {


                                                Proxy                     = proxy,
                                                PreAuthenticate           = true,
                                                UseDefaultCredentials     = false

                                        });
                }
                catch (System.Exception ex)
                {
                    // Any failure while building the proxy is logged with the exception text, and
                    // the client falls back to a direct connection with no proxy, so the returned
                    // client does not show which path ran.
                    Logger.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("", "pu\u0001=nýn\u00A0") + string.Format("{0}", (object)ex), System.Array.Empty<object>()), 43);


                    client = new System.Net.Http.HttpClient();
                }
            }
            else client = new System.Net.Http.HttpClient();

            // Applies to both the proxy and the direct clients; a request that runs past two
            // minutes is cancelled and throws a TaskCanceledException.
            client.Timeout = System.TimeSpan.FromMinutes(2);

            return client;
        }

        /// <summary>
        /// Each char is XORed with (seed + 7*i) mod 255, where seed is the char sum of the key's
        /// first four chars; applying it twice with the same key restores the text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] +

                              key[3]);

            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Held for the factory's lifetime and read afresh on every create call.
        /// </summary>
        private readonly _xx_xx_x____xx______xxx_ _proxySettings;

        /// <summary>
        /// Static logger used only on the proxy setup failure path.
        /// </summary>
        private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Logger = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(Decode("", ""));

    }
}
