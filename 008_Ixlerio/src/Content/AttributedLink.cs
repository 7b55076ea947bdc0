/*
 * Wraps a link string that may end in an attribute section, and exposes its base text and a few
 * typed attributes. The constructor stores the raw text and parses the attributes once into a
 * dictionary. From then on the dictionary is what the getters read. Each setter edits the
 * dictionary and then calls Rebuild, which regenerates Text from BaseText plus every dictionary
 * entry. The number properties store a value as digits followed by a one-character suffix and
 * parse it back.
 */
using WelreLio._xx_x_C_____x__x__x___.__x__x___x__xxx_;

namespace Ixlerio.Content;

public class AttributedLink
{
    public string BaseText
    {
        get
        {
            // Text is cut at the first occurrence of a two-character marker. Text without the
            // marker comes back whole.
            var index = Text.IndexOf(Decode("GO", "ÖæåÀyò(¾\u0096\u0016"));
            return index == -1 ? Text : Text.Remove(index);
        }
    }

    /// <summary>
    /// The constructor fills this once and the setters edit it in place. Nothing here parses Text
    /// into it again.
    /// </summary>
    private Dictionary<string, string> Attributes { get; set; }

    /// <summary>
    /// Returns an empty dictionary when the start marker is absent. Otherwise it takes the text
    /// after the marker and drops one trailing closing character if present. It then splits on ';'
    /// and splits each entry on '='. Only entries with exactly one '=' are kept: in "a=1;b;c=2=3"
    /// only a→1 survives. A key repeated in the text makes Add throw ArgumentException, so the
    /// constructor fails.
    /// </summary>
    private Dictionary<string, string> ParseAttributes()
    {
        var attributes = new Dictionary<string, string>();
        if (Text.IndexOf(Decode("öø", "DZú<\u0008\u0083¬Êö")) == -1)
        {
            return attributes;
        }

        // The + 2 skips the marker itself, which is two characters long.
        var attributeText = Text[(Text.IndexOf(Decode("öø", "DZú<\u0008\u0083¬Êö")) + 2)..];
        if (attributeText.EndsWith(Decode("÷", "òæÅ4ÇD")))
        {
            attributeText = attributeText.Remove(attributeText.Length - 1);
        }

        foreach (var entry in attributeText.Split(';'))
        {
            var parts = entry.Split('=');
            if (parts.Length == 2)
            {
                attributes.Add(parts[0], parts[1]);
            }
        }

        return attributes;
    }

    /// <summary>
    /// Returns null when the key is absent. Setting null removes the key. Any other value is added
    /// or overwritten, and Text is then rebuilt.
    /// </summary>
    public string? TextAttribute
    {
        get
        {
            if (Attributes.ContainsKey(Decode("ÉÛÑÉ®¨©", "7«º\t\u008Añhk\u008Bøý")))
            {
                return Attributes[Decode("\uE307á\uE987\u8E77\u94B4", "áÀ|ÃØ\uF34F»\uF386\u8D88")];
            }

            return null;
        }
        set
        {
            if (value == null)
            {
                if (Attributes.ContainsKey(Decode("M_UER$5", "&o\u009Cï®±d")))
                {
                    Attributes.Remove(Decode("WI#?8:\u001B", "éee\u0083\u0017è\u000F§¼×vÊÜ"));
                }
            }
            else if (!Attributes.ContainsKey(Decode("pPHFW#0", "/·^Ù\nØÏ\u0019")))
            {
                Attributes.Add(Decode("\u0097vb|y}Z", "\uE1E5\uE2C2\uF8A5\uECB9\uE79F\uF983\uF2DB\uEAA3"), value ?? "");
            }
            else
            {
                Attributes[Decode("\u0018\u0008àþÿûØ", "þ\u0019¾\u00A0¶F\u0019VD$e")] = value ?? "";
            }

            // Without this call Text would keep the old attribute section even though the getter
            // already sees the new value.
            Rebuild();
        }
    }

    /// <summary>
    /// Drops one trailing suffix character when present and parses the rest. A missing key and a
    /// non-integer value both give null. The setter writes the number plus a one-character suffix,
    /// so 12 is stored as "12" followed by that character.
    /// </summary>
    public int? FirstNumberAttribute
    {
        get
        {
            if (Attributes.ContainsKey(Decode("rewnI", "aÍÜøø\u009A\u0088\u0094MvÆU6?")))
            {
                var rawValue = Attributes[Decode("0'1(\u000B", "¨í\u0002®=Jc¾")];
                if (rawValue.EndsWith(Decode("ä", "\uE21F")))
                {
                    rawValue = rawValue.Remove(rawValue.Length - 1);
                }

                if (int.TryParse(rawValue, out var number))
                {
                    return number;
                }
            }

            return null;
        }
        set
        {
            if (value == null)
            {
                if (Attributes.ContainsKey(Decode("\uFF12\uFEDD\uF275\uE667\uD39B\uC6D2\uB055\uA273\u9E0F\u9569\uFA5D\uF3C8\uE537\uD66E\uC616\uB05A\uA657\u9BAE", "\uE25F\u8F94\uB496\uA2B0\uD5A7\uF7CB\uC998\uDFC9")))
                {
                    Attributes.Remove(Decode("[Z^5 ", ",\u0081Î¯I\u0084"));
                }
            }
            else if (!Attributes.ContainsKey(Decode("\u001C\u001B\u001Dôï", "ÔÀsb<H(H\u0080")))
            {
                Attributes.Add(Decode("·®ª¡´", "Ù¾h¿í\u0080"), $"{value}" + Decode("z", "!~¯º¸ \u0093\u0094¢"));
            }
            else
            {
                Attributes[Decode("\uEEE2\uEECE\uF1BF\uDB83\uC19C\uAD81\u9B87\u8E1A\u995D\u95FE\uF657\uF65F\uF5EE\uDD96\uC4B3\uA5C5\uB0F6\u8A9D\u964E\u9B41\u984E\uFD34\uF808\uF539\uE6E7\uD6DE\uC57C\uB3E7\uA1F7", "\u00A7í \u009E\u00ABÒľº·¶£»¢¼¼\u00EE\u00F4\u00A9\u00D0\u00B2¦ÖÛ\u00C2º¬ª©à¹¾\u00B5\u00C1\u00BB±¡ ÙÞê\u00B8\u008E\u00B23")] = $"{value}" + Decode("\u0018", "°\u0006\u0001°êÊ");
            }

            Rebuild();
        }
    }

    /// <summary>
    /// Works like FirstNumberAttribute: it strips one trailing suffix character before
    /// int.TryParse, and the setter appends one after the number.
    /// </summary>
    public int? SecondNumberAttribute
    {
        get
        {
            if (Attributes.ContainsKey(Decode("tbva1KOX_W2", "öäùÝâæêî")))
            {
                var rawValue = Attributes[Decode("bx\\_\u001FQ%.)=(", "Ì\u009E¹ð")];
                if (rawValue.EndsWith(Decode("\u008B", "\u00AB\uEC85\uF28F")))
                {
                    rawValue = rawValue.Remove(rawValue.Length - 1);
                }

                if (int.TryParse(rawValue, out var number))
                {
                    return number;
                }
            }

            return null;
        }
        set
        {
            if (value == null)
            {
                if (Attributes.ContainsKey(Decode("\uFCF9\uF81C\uF258\uE250\uD1D1\uC3E8\uB13F\uA44C\u9B45\u8F50\uF9FC\uF537\uE274\uD249\uC1E6\uAFE7\uA43C\u9A2D\u8FE2\uED8E\uFA1D\uF736\uE257\uD26E\uC60D\uB050\uA23B\u9F90\u9170\uF8F5\uF62A\uE14E\uD156\uC231\uB05A\u9E29\u90A4", "¸È²oE\u001CbO\u0002Ô³&Xc")))
                {
                    Attributes.Remove(Decode("\uE16A\uF5F7\uE410\uDF94\uCDD2\uBADD\uA0C8\u94A2\u8DFF\u9105\uF313\uE9F4\uF358\uCCDF\uBEB1\uAA58\uDC69\uAFA0\u893F\u94E8\u9013\u94A6\uF9ED\uFBAA\uF619\uE08E\uD505\uC592\uBC06\uA924\u9A4B\u8F3E\u947D\uF8C1\uF8A7\uF9B5\uE9DF\uDB58\u95A0\uA988\u99A1\u8F0F\uEA00\uF40A\uF7A8\uE04B\uD94F\uCABC\uB81E\uA36A\u9430\u86B5\u8156\uC927", "Ã8¬1eâ\u0089\u00ADøD\u0088#"));
                }
            }
            else if (!Attributes.ContainsKey(Decode("þôàë\u008BÅÑÒ¥¡¤", "\u008C\uE1CD\u008B¦\u0088\u0096©°¦Öã×łƷû±£¢¦åê¡¡¾¶¦é¯Ä¦\uA47E\u9F59°ö½¦ ¨¥î¤¦¤\u009F±³ðùï¾æ£¦\u00F3Ñ\u00B7¶¬Ù\u00BC¤¨ªñ¡£")))
            {
                Attributes.Add(Decode("Êñ\uF65Dêñ\uF065", "¥µ\u0016ÖqO¡\u008D"), $"{value}" + Decode("¹", ".`Bø.\u00143C$"));
            }
            else
            {
                Attributes[Decode("\u000C\u001Aþù¹óÇÀ×ßÊ", "ý©B\u008E\u0094")] = $"{value}" + Decode("*", "©4?=Ñhá´");
            }

            Rebuild();
        }
    }

    /// <summary>
    /// The seed is the sum of the key's first four characters, and character i is XORed with (seed
    /// + 7i) mod 255. A seed of 300 gives masks 45, 52 and 59 for i = 0, 1 and 2. Output length
    /// equals input length. Keys shorter than four characters throw IndexOutOfRangeException.
    /// </summary>
    private static string Decode(string cipherText, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = cipherText.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    /// <summary>
    /// Builds Text as BaseText, an opening marker, the entries as key, separator and value joined
    /// by a separator, then a closing marker. BaseText is read before Text is replaced, so the old
    /// attribute section is dropped rather than duplicated. Entry order follows dictionary
    /// enumeration. An empty dictionary still writes both markers.
    /// </summary>
    private void Rebuild()
    {
        var builder = new System.Text.StringBuilder();
        builder.Append(BaseText + Decode("r|", "§\u0085\u0002\"è\u00A0Ä\""));
        var isFirst = true;
        foreach (var attribute in Attributes)
        {
            if (!isFirst)
            {
                builder.Append(Decode("\u0097", "Ô¦gÉ_Ø«\u00AD"));
            }

            builder.Append(attribute.Key + Decode("¡", "±\u0084\t]±ê&\u0089") + attribute.Value);
            isFirst = false;
        }

        builder.Append(Decode("\u009F", "×þÞØë\uE3B5âÑ"));
        Text = builder.ToString();
    }

    /// <summary>
    /// Only the constructor and Rebuild assign this.
    /// </summary>
    public string Text { get; private set; }

    public AttributedLink(string text)
    {
        Text = text;
        // Text must be set first, because ParseAttributes reads it.
        Attributes = ParseAttributes();
    }
}
