/*
 * Represents a named server address that serializes to JSON under the fixed keys "Name" and "Url".
 * The class also offers a static ServiceUrl and a static Servers list of preset entries. Every one
 * of those strings is produced by the local Decode when the type is first used, and the results
 * are then reused for the life of the process. Entries keep their declaration order in the list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelreLio.Client
{
    public class ServerInfo
    {
        /// <summary>
        /// Computed once by the static initializer and shared by all callers.
        /// </summary>
        public static readonly string ServiceUrl = Decode(
            "\u008a¡Å¤", "\n\u000F«Oø"
        );

        /// <summary>
        /// The list is public and mutable, so callers can add, remove or replace entries, and every
        /// other user of Servers sees the change.
        /// </summary>
        public static readonly List<ServerInfo> Servers = new()
        {
            new(
                Decode(
                    "fG@QQ!", "nýGmª|"
                ),
                Decode(
                    "!76KZ\u001eW5\u0019\n¢\r°\u00136¬/m\u0015\"*iy\np=1>t~q\u0007&bW5\u0019\n¢\r±\u00136¬/m\u0015…ñä", "4Ü]WùúC\u0015"
                )
            ),
            new(
                Decode(
                    "ÍÿóÃ", "JcæúüR\u0083ú&"
                ),
                Decode(
                    "\u0013öýà\u00AD±\u008AÛÄÍïª¦¸ºÊ\u0088\u009D\u0094.{jwoGC\rH}\u0013\u000F\u0007\u001B&>\",-ÏÃÓ", "~ËáO\u0086\u0016´ð\u00A0"
                )
            ),
            new(
                Decode(
                    "²", "D8Cú\u0012«j"
                ),
                Decode(
                    "Ñ\u00adâºë\u0083ò¼ò°\u009a\u008eýwµ~\u001a\u000e\u001c\f\u001c\u0014@LA\u0006eh<ü\u00179NZH\u0007\\\\[z", "\u009B_\u0087w!61"
                )
            ),
            new(
                Decode(
                    "^sDKVIaeo\u00112\u000B\u000C\u001E\u001C", "ÃL§_»8?ÑU\u007F\u0004\u008F÷"
                ),
                Decode(
                    "\u009C\u008Fwzb\"0\tZCLl.?89\t\t]\u0019îå\u00A0åøÅÙÑÑÿ¶ó\u0081\u009D±\u00AD´¬SS\\\\Rd\u000CBYY#p;=\u0004O\u0003\u0018\u000B÷ïö§ÍÆÂÅ\u009B°©¿ä\u0089\u0094\u008D\u009DÚwj/A", "É\u00ad"
                )
            ),
            new(
                Decode(
                    "yZ_\") zLH-\u001F\u0013ã", "æEå\u001Eß«\"zó¢V"
                ),
                Decode(
                    "éüûæ§\u008B\u0084ÅÎ·é¬¼²\u0084Ä\u0092\u0097m(gx}DOB\u0017L#,&8\nV\u0001J*ÄÞÔßõûûäô\u008A\u008C",
                    "Î<I["
                )
            ),
            new(
                Decode(
                    "*òåçîÄÚ",
                    "Pñ\u009E\u009D9TJ"
                ),
                Decode(
                    "ÆÁÈ³¹ë÷ð\u0092\u009A\u009D\u008Fwoc6|I@\u001BH'(\"46Z\u001DN.ÀÚÈÓÉ÷ÿàð\u008E\u0080",
                    "fP\u0082u\u008Dl\u0007bèðÑ<."
                )
            ),
            new(
                Decode(
                    "", "\u008BgÅ\u0007|ôÔGgK=ÌO,çó\rGI"
                ),
                Decode(
                    "ª½¤§\u00ADßÃÜ\u008Du~>nqPXFX$f,90K\u0019\u0017\nõëúæ£ÐÏÐÊÜ®\u0092¥®\u0087\u009B\u0089ÊªG_S^vzdew\u000B\u000B", "ÇE\u0012£\u001F:\n;"
                )
            ),
            new(
                Decode(
                    "", "\u0013V\u001B_\u001Bà\r_²v\u000Ch\u0089F\u001B"
                ),
                Decode(
                    "\\O69jxq\u0013\u0005\u001E\u001Fî¦ìùð\u008BØ×Ø²¤¦ê\u00ADÞ¾°ªGBZFHqc\u007F\u007F", "U«\u0092\u00A0åS§M®"
                )
            ),
            new(
                Decode(
                    "ÃäñíñË", ""
                ),
                Decode(
                    "", ""
                )
            ),
            new(
                Decode(
                    "«\u0097½\u009A", "\u0004ØÊ')¯FáÃ&á-]"
                ),
                Decode(
                    "ñÔÓÞ\u008F\u0093ì¹´¹\u00AD\u0085\u0085Ú\u009Eakh6|I@\u001BH'(\"46J\u001F\u0016\u001Bóëç¸ùÈÇ\u008DÊ¡³§¡°\u0086×¥¹R@KAOwxxvx", "\u0087´ióO\u0015}8BY"
                )
            ),
            new(
                Decode(
                    "", ""
                ),
                Decode(
                    "", "=ºY\u0003nÑH\u0019¤\tÙ\u008Aç1h\r"
                )
            ),
            new(
                Decode(
                    "DsJA_SY-*", "c%ÈÁÍ×\u0095H{Ä©"
                ),
                Decode(
                    "vQXC\0ng*8s\u0013\u0002\u0019\u0010ðâêüý\u008DÅÃß\u0090±¤¿²Íº\u0080\u0092\u009Dolx!qLQE]-c\u0007\u001B3/*\".ÐÙÛ×ç", "½áÅ¸NðÈ"
                )
            )
        };

        /// <summary>
        /// Uses the same arithmetic as ApiRequestBuilder.Decode, so the two must stay identical for
        /// any string shared between them. Only the key's first four characters affect the result,
        /// and the output has the same length as the text. For key "WXYZ" the seed is 87+88+89+90 =
        /// 354, so position 0 is XORed with 354 mod 255 = 99 and position 1 with 361 mod 255 = 106.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Stores both values as given, without checking or normalising them.
        /// </summary>
        public ServerInfo(string name, string url)
        {
            Name = name;
            Url = url;
        }
        
        /// <summary>
        /// The attributes pin the JSON key names, so renaming the C# properties does not change the
        /// serialized form. The public setters let deserialization overwrite both values.
        /// </summary>
        [JsonProperty("Name")] public string Name { get; set; }

        [JsonProperty("Url")] public string Url { get; set; }
    }
}
