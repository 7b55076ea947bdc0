/*
 * Parses a delimited string into a map from parameter name to a raw value string. Each raw string
 * is itself a list of key/value pairs, and it is parsed on demand by a second regex rather than
 * stored pre-split. GetValue and SetValue both go through GetParameter and ParseValues. SetValue
 * then writes the pairs back into a single string, and ToString wraps every parameter into one
 * text again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace CalsaVia {
    //Parses and stores named parameters, each holding a set of key/value pairs.
    public class PageParameters
    {
        /// <summary>
        /// The pattern string must be initialised before ParameterRegex, because static field
        /// initialisers run in textual order.
        /// </summary>
        private static readonly String ParameterPattern = DecodeString("o\u0012\"wJWSP$Ø¯É±\u008B\u008B", "");
        private static readonly Regex ParameterRegex = new Regex(ParameterPattern, RegexOptions.Compiled);
        private Dictionary<String, String> parameters = new Dictionary<String, String>();

        public static PageParameters Parse(String text)
        {
            // Both delimiter checks ignore case, and input that fails either check throws instead
            // of returning an empty object.
            if (!text.StartsWith(DecodeString("ÕÞ", "µ\u0091è¿s;âé\u009EG"), StringComparison.OrdinalIgnoreCase) || !text.EndsWith(DecodeString("×<", ""), StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception(DecodeString("/\u0003\u0002\u001Aîàô·ÿÑØÁÓ£½»³®Ä\u0098\u008B\u0097uiw", ""));
            }
            // Strips two characters from each end, so a 10-character input leaves the 6 characters
            // starting at index 2 for the regex.
            text = text.Substring(2, text.Length - 4);
            PageParameters result = new PageParameters();
            foreach (Match match in PageParameters.ParameterRegex.Matches(text))
            {
                String name = match.Groups[1].Value;
                String value = match.Groups[2].Value;
                // The indexer overwrites, so if a name appears twice the last match wins.
                result.parameters[name] = value;
            }
            return result;
        }

        public String GetParameter(String name)
        {

            // A missing name yields null rather than throwing; GetValue and SetValue rely on that
            // null.
            if (parameters.ContainsKey(name))
            {
                return parameters[name];
            }
            return null;
        }

        /// <summary>
        /// Group 1 of each match is the key and group 2 is the value, and a repeated key keeps its
        /// last value.
        /// </summary>
        private static Dictionary<String, String> ParseValues(String text)
        {
            Dictionary<String, String> result = new Dictionary<String, String>();
            foreach (Match match in PageParameters.ValueRegex.Matches(text))
            {
                String key = match.Groups[1].Value;
                String value = match.Groups[2].Value;
                result[key] = value;
            }
            return result;
        }

        public String GetValue(String name, String key)
        {
            String parameter = GetParameter(name);
            if (parameter == null)
            {
                return null;
            }
            // The raw string is re-parsed on every call, so nothing is cached between lookups.
            Dictionary<String, String> values = ParseValues(parameter);
            if (values.ContainsKey(key))
            {
                return values[key];
            }
            return null;
        }

        public void SetValue(String name, String key, String value)
        {
            String parameter = this.GetParameter(name);
            if (parameter == null)
            {
                // A missing parameter is treated as an empty pair list, so setting a key creates
                // the parameter.
                parameter = "";
            }
            Dictionary<String, String> values = PageParameters.ParseValues(parameter);
            // A null value means delete: the key is removed, and the parameter itself is dropped
            // below if nothing is left.
            if (value != null)
            {
                values[key] = value;
            }
            else if (values.ContainsKey(key))
            {
                values.Remove(key);
            }
            StringBuilder builder = new StringBuilder();
            int count = 0;
            // Pairs are written back in dictionary enumeration order, with a separator only
            // between pairs.
            foreach (String valueKey in values.Keys)
            {
                if (count > 0)
                {
                    builder.Append(DecodeString("·", ""));
                }
                builder.Append(valueKey + DecodeString("½", "µû(\u00AD\u0087#") + values[valueKey]);
                count++;
            }
            parameter = builder.ToString();
            // An empty rebuilt string removes the name entirely, so no parameter is stored with an
            // empty value.
            if (parameter.Length > 0)
            {
                parameters[name] = parameter;
                return; 
            }
            if (parameters.ContainsKey(name))
            {
                parameters.Remove(name);
            }
        }

        /// <summary>
        /// Declared after the methods that use it, but still initialised before ValueRegex because
        /// static initialisers run in textual order.
        /// </summary>
        private static readonly String ValuePattern = DecodeString("½Çý\u0088\u008A\u0082âíäîó¹·ÒÌ£-$", "");
        private static readonly Regex ValueRegex = new Regex(ValuePattern, RegexOptions.Compiled);

        public override String ToString()
        {
            // An empty map produces an empty string rather than the wrapped form.
            if (parameters.Count == 0)
            {
                return "";
            }
            StringBuilder builder = new StringBuilder();
            builder.Append(DecodeString("u~", "!ªÁÁ0U©"));
            int count = 0;
            foreach (String name in parameters.Keys)
            {
                if (count > 0)
                    builder.Append(DecodeString("\n", "Ûâ«¿è\u0095I©:ÌZ®+c1SÓ"));
                builder.Append(name + DecodeString("øî", "ô\u001BßÕ\tz") + parameters[name] + DecodeString("#", ""));
                count++;
            }
            builder.Append(DecodeString("go", "{;!vØ^\u001C"));
            return builder.ToString();
        }

        //Obfuscation
        private static string DecodeString(string text, string key) {
            // Folds the first four key characters into one seed; each character is then XORed with
            // (seed + 7*i) mod 255, so the same call reverses itself.
            char xor = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] result = text.ToCharArray();
            for (int i = 0; i < result.Length; i++) {
                result[i] = (char)(result[i] ^ ((xor + i * 7) % 255));
            }
            return new string(result);
        }
    }
}
