/*
 * Parses bracket-delimited markup in text. ParameterizedName splits a name into a base part and
 * semicolon-separated key/value pairs. Its typed setters edit the parsed dictionary and rebuild
 * Text from it. Parser.FindMatches scans for an opener, a middle token and a closer on one line,
 * and records each span with its two inner segments as a MatchResult for MatchReplacer.Replace.
 * Every literal token is produced at run time by a local XOR Decode.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using Ixlerio._xx_xxx__x_x____x__xx_xx;
using Ixlerio.TextModel;

namespace Ixlerio._xx_xxx__x_x____x__xx_xx
{
    public class ParameterizedName
    {
        public string BaseName
        {
            get
            {
                // BaseName is everything before the first occurrence of a decoded two-character
                // separator, or the whole Text when it is absent.
                int separatorIndex = Text.IndexOf(Decode("\u0091\u009D", "I'IøJ\f"+"Ñ"));
                if (separatorIndex == -1)
                {
                    return Text;
                }
                return Text.Remove(separatorIndex);
            }
        }

        /// <summary>
        /// The dictionary is parsed once, in the constructor. Later changes go through the setters
        /// and UpdateText, not a re-parse.
        /// </summary>
        private Dictionary<string, string> Parameters { get; set; }

        private Dictionary<string, string> ParseParameters()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            int startIndex = Text.IndexOf(Decode("\u009Eà", ""));
            if (startIndex == -1)
            {
                return result;
            }
            // Parameters begin two characters past the marker, and one trailing decoded closing
            // character is dropped if present.
            string parameterText = Text.Substring(startIndex + 2);
            if (parameterText.EndsWith(Decode("\u009F", "\u008D\u0086Ò"+"Ô<")))
            {
                parameterText = parameterText.Remove(parameterText.Length - 1);
            }
            // Only pieces that split into exactly two parts on '=' are kept. For example,
            // "a=1;b;c=2=3" yields only a=1. An empty parameter text yields an empty dictionary. A
            // repeated key makes Dictionary.Add throw ArgumentException.
            foreach (string pair in parameterText.Split(new char[] { ';' }))
            {
                string[] parts = pair.Split(new char[] { '=' });
                if (parts.Length == 2)
                {
                    result.Add(parts[0], parts[1]);
                }
            }
            return result;
        }

        public string TextParameter
        {
            get
            {
                return Parameters.ContainsKey(Decode("ëý÷ëÌÆ×", "")) ? Parameters[Decode("\u001C\fäúã÷ä", "H"+"n{A")] : null;
            }
            set
            {
                // Null removes the entry. Any other value adds or overwrites it, and then Text is
                // rebuilt to match.
                if (value == null)
                {
                    if (Parameters.ContainsKey(Decode("@@X6'3 ", "")))
                    {
                        Parameters.Remove(Decode("", "¼\"\u0006"+"\u0085d"));
                    }
                }
                else if (!Parameters.ContainsKey(Decode("", "Ë}ê\u0099\u008F"+"µV¿Õ")))
                {
                    Parameters.Add(Decode("", "h\u009E¢¬Þ"), value ?? "");
                }
                else
                {
                    Parameters[Decode("FFRL)-*", "\u009E»"+"K\u0083³\né")] = value ?? "";
                }
                UpdateText();
            }
        }

        /// <summary>
        /// The seed is the sum of the first four key characters. Each character is XORed with (seed
        /// + 7*i) % 255, which matches the Decode in the other two classes shown.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i *7)%255);
            }
            return new string(chars);
        }


        public int? FirstNumber
        {
            get
            {
                if (Parameters.ContainsKey(Decode("sbvm"+"H", "i\u00AF"+"N\u009CÆ\u00B9"+"'²«\u0004"+"¾Püëº\u0082")))
                {
                    string numberText = Parameters[Decode("\u0003\u0012æý"+"ø", "")];
                    // One trailing decoded suffix character is stripped before parsing, so text
                    // written by the setter can be read back as a number. Non-numeric text gives
                    // null rather than throwing.
                    if (numberText.EndsWith(Decode("\u0098", "M\u008CBÌÅNOÎ")))
                    {
                        numberText = numberText.Remove(numberText.Length - 1);
                    }
                    int number;
                    if (int.TryParse(numberText, out number))
                    {
                        return number;
                    }
                    else
                        return null;
                }
                return null;
            }
            set
            {
                if (!value.HasValue)
                {
                    if (Parameters.ContainsKey(Decode("", "!"+"ªWÀ"+"J\u008D")))
                    {
                        Parameters.Remove(Decode("9<8\u0017\u0002", "'ÛjàÀ]\u001CÐ"));
                    }
                }
                else if (!Parameters.ContainsKey(Decode("",
                    "%Oâ\u008A"+"-")))
                {
                    // The number is stored as its decimal text followed by a decoded one-character
                    // suffix.
                    Parameters.Add(Decode("x\u007FyPC", ""), value.ToString() + Decode("ª", "aµ}F-`"+"\fÙ\u0005\u00A0@"));
                }
                else
                {
                    Parameters[Decode("=8<+\u000E", "W=Eps\u0017"+"\u008Aª")] = value.ToString() + Decode("ã", "\u0006ar¹\u000F");
                }
                UpdateText();
            }
        }

        public int? SecondNumber
        {
            get
            {
                if (Parameters.ContainsKey(Decode("",
                    ""
                    )))
                {
                    string numberText = Parameters[Decode("",
                        "ÖÔ¼ë+jÝ"
                        )];
                    // SecondNumber follows the same strip-and-TryParse pattern as FirstNumber,
                    // under its own decoded key.
                    if (numberText.EndsWith(Decode("\u0001", "")))
                    {
                        numberText = numberText.Remove(numberText.Length - 1);
                    }
                    int number;
                    if (int.TryParse(numberText, out number))
                    {
                        return number;
                    }
                    else
                        return null;
                }
                return null;
            }
            set
            {
                if (!value.HasValue)
                {
                    if (Parameters.ContainsKey(Decode("",
                        ""
                        )))
                    {
                        Parameters.Remove(Decode("WOIL\u0012.(=<\n"+"\u001D",
                            "<Fë´¸1ÏìyMÑ\u0018\u0092\u001F>"
                            ));
                    }
                }
                else if (!Parameters.ContainsKey(Decode("",
                    "O\u0019Õ~\u0094Â"
                    )))
                {
                    // The setter mirrors FirstNumber: it adds or overwrites the decimal text plus
                    // a decoded suffix, then rebuilds Text.
                    Parameters.Add(Decode("\u008Acu`6JLYPV1", "Å"+"^`z\u008D@ßã"), value.ToString() + Decode("³", "¬W"+"úÄð\u008E,¿ü"));
                }
                else
                {
                    Parameters[Decode("",
                        "\u00A0Åêñ!"
                        )] = value.ToString() + Decode("e", "öIQ"+"\u0083ç"+"\u0001XÓZ");
                }
                UpdateText();
            }
        }

        private void UpdateText()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            // BaseName is read from the old Text before Text is replaced, so the base survives the
            // rebuild. The opener and closer are written even when no parameters remain.
            builder.Append(BaseName + Decode("ÉÕ", ""));
            bool isFirst = true;
            // Pair order follows the dictionary's enumeration order, which Dictionary does not
            // guarantee to match the original text.
            foreach (KeyValuePair<string, string> parameter in Parameters)
            {
                if (!isFirst)
                {
                    builder.Append(Decode(">", "\u0099P¤vã«"));
                }
                builder.Append(parameter.Key + Decode("\u008E", "") + parameter.Value);
                isFirst = false;
            }
            builder.Append(Decode("\"", "'>6j=»\u0083\u0080·"));
            Text = builder.ToString();
        }

        public string Text { get; private set; }

        public ParameterizedName(string text)
        {
            Text = text;
            // Text must be set first, because ParseParameters reads it.
            Parameters = ParseParameters();
        }
    }

    public class Parser : MatchReplacer
    {
        public static List<MatchReplacer.MatchResult> FindMatches(string text)
        {
            List<MatchReplacer.MatchResult> matches = new List<MatchReplacer.MatchResult>();
            int searchStart = 0;
            while (true)
            {
                // If the opener, middle token or closer cannot be found, the scan stops and
                // returns the matches collected so far.
                int openIndex = text.IndexOf(Decode("W&", ""), searchStart);
                if (openIndex == -1)
                {
                    break;
                }
                int middleIndex = text.IndexOf(Decode("î\u0092", "\u0011¸py2úg\u0085\\#\u0011=$"), openIndex);
                if (middleIndex == -1)
                {
                    break;
                }
                int closeIndex = text.IndexOf(Decode("Î", "!d"+"üe"+"\u0081"+"\u0086¿m¡±"), middleIndex);
                if (closeIndex == -1)
                {
                    break;
                }
                int newLineIndex = text.IndexOf('\n', openIndex);
                // A newline between the opener and the closer rejects this opener. The scan then
                // resumes one character later, so a later opener on the same line can still match.
                if (newLineIndex > openIndex && newLineIndex < closeIndex)
                {
                    searchStart = openIndex+1;
                }
                else
                {
                    // A '(' found after the first character of the third segment and before the
                    // closer also rejects the opener. A '(' exactly at middleIndex + 2 is allowed.
                    int parenthesisIndex = text.IndexOf('(', middleIndex + 2);
                    if (parenthesisIndex > middleIndex + 2 && parenthesisIndex < closeIndex)
                    {
                        searchStart = openIndex+1;
                    }
                    else
                    {
                        // Worked example: opener at 10, middle at 15 and closer at 22 give group 0
                        // at 10 with length 13 (the full span including the closer), group 1 at 12
                        // with length 3, and group 2 at 17 with length 5.
                        var groups = new[]
                        {
                            new MatchReplacer.MatchGroup(openIndex, text.Substring(openIndex, closeIndex - openIndex + 1)),
                            new MatchReplacer.MatchGroup(openIndex + 2, text.Substring(openIndex + 2, middleIndex - (openIndex + 2))),
                            new MatchReplacer.MatchGroup(middleIndex+2, text.Substring(middleIndex + 2, closeIndex - (middleIndex + 2))),
                        };
                        MatchReplacer.MatchResult match = new MatchReplacer.MatchResult(groups);
                        matches.Add(match);
                        // The scan resumes after the closer, so the matches never overlap.
                        searchStart = closeIndex + 1;
                    }
                }
            }
            return matches;
        }

        public static string Replace(string text, Func<MatchReplacer.MatchResult, string> evaluator, int count = -1, int startAt = 0)
        {
            // Matches are found over the whole text, and the count and startAt limits are passed
            // to MatchReplacer.Replace unchanged.
            return MatchReplacer.Replace(text, FindMatches(text), evaluator, count, startAt);
        }

        private static string Decode(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
