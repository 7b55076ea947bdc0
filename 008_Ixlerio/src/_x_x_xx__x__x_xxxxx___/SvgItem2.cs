using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
namespace Ixlerio._x_x_xx__x__x_xxxxx___
{
      public class SvgItemAttributes
    {
                #region c_SvgItem2
        public static SvgItemAttributes Parse(string text)
        {
            if (!text.StartsWith(Decode("\u009A\u008F", "oº\u009AÛè\u0018_>ÊQVí7RR"), System.StringComparison.OrdinalIgnoreCase) || !text.EndsWith(Decode("¶\u009C", "Rù\u0012A|3"), System.StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception(Decode("", "ÍÜã=5"));
            }

            text = text.Substring(2, text.Length - 4);
            SvgItemAttributes result = new SvgItemAttributes();

            foreach (Match match in entryRegex.Matches(text))
            {
                string key = match.Groups[1].Value;
                string entryValue = match.Groups[2].Value;

                result.values[key] = entryValue;
            }

            return result;
        }

        public string GetValue(string key)
        {


            if (values.ContainsKey(key))
            {
                return values[key];


            }
            return null;
        }

        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);

            return new string(chars);
        }
        private static Dictionary<string, string> ParseProperties(string text)
        {
            Dictionary<string, string> properties = new Dictionary<string, string>();

            foreach (Match match in propertyRegex.Matches(text))
            {
                string name = match.Groups[1].Value;
                string propertyValue = match.Groups[2].Value;
                properties[name] = propertyValue;
            }

            return properties;
        }

        private Dictionary<string, string> values = new Dictionary<string, string>();

        public SvgItemAttributes() { }

        private static readonly string entryPattern = Decode("", "æÃú\u00ADtôÎ¨¡\u0094");
        private static readonly Regex entryRegex = new Regex(entryPattern, RegexOptions.Compiled);
        private static readonly string propertyPattern = Decode("å\u008F\u0085ÀÒÊªÕ/7<@|\u000B\u000Bj\u0015l", "7kn¼3\u000E\u001F£*");
        private static readonly Regex propertyRegex = new Regex(propertyPattern, RegexOptions.Compiled);

        public string GetProperty(string key, string name)
        {
            string text = GetValue(key);

            if (text == null)
                return null;

            Dictionary<string, string> properties = ParseProperties(text);
            if (properties.ContainsKey(name))
            {

                return properties[name];


            }
            return null;
        }
        public void SetProperty(string key, string name, string value)
        {
            string text = GetValue(key);

            if (text == null)
                text = "";

            Dictionary<string, string> properties = ParseProperties(text);

            if (value != null)
                properties[name] = value;
            else if (properties.ContainsKey(name))
                properties.Remove(name);


            StringBuilder builder = new StringBuilder();
            int count = 0;
            foreach (string propertyName in properties.Keys)
            {
                if (count > 0) builder.Append(Decode("\u0005", "4Þ\u000B \u000C\n\u0095¿·\u008B®\u0018oÎ"));
                builder.Append(propertyName + Decode(" ", "zÞ\u009D#\u001BÅ]ÁKçIì\tN\u0093\u0003") + properties[propertyName]);
                count++;
            }


            text = builder.ToString();

            if (text.Length > 0)
                values[key] = text;
            else if (values.ContainsKey(key))
                values.Remove(key);
        }

        public override string ToString()
        {
            if (values.Count == 0)
                return "";
            StringBuilder builder = new StringBuilder();
            builder.Append(Decode("îó", "\u0095\u009Eí²Å*òÐÑøk"));

            int count = 0;
            foreach (string key in values.Keys)
            {
                if (count > 0) builder.Append(Decode("\u001B", "ýÆm\t"));
                builder.Append(key + Decode("G£", "") + values[key] + Decode("ù", "+ïtLÖqÄtÒ\u0015<}Ô\u001B¢d"));
                count++;
            }

            builder.Append(Decode("\u0005\t", "ËÙ&`¤w^ñ¬\u0096\u0083D}"));

            return builder.ToString();
        }


        #endregion

    }



	public  static class MarkerCharacters
	{
        public const uint FirstMarker = 62464;
		public const uint LastMarker  = 62719;
        public const uint FirstAltMarker  = 62720;
		public const uint LastAltMarker = 62975;

		public static void FindMarkers ( string text,  Ixlerio.TargetCharacterTypeFound found)
		{
			for ( int i = 0;  i < text.Length;  i++) {
				if ( IsMarker(text[ i])) {

                    found.Invoke( i, 1);
                }
			}
		}
        #region Util
        public static string TrimMarkers ( string text)
		{
			if ( string.IsNullOrEmpty(text)) {
				return text;
			}
			int start = 0;
			while (start <  text.Length && IsMarker(text[ start])) {
				 start++;
			}

			if ( start >  text.Length) {
				 start =  text.Length;
			}
			if ( start > 0) {
				 text =  text.Substring( start);
			}
			int end =  text.Length - 1;
			while ( end >= 0 && IsMarker(text[ end])) {
				 end--;
			}
			 end++;

			if ( end !=  text.Length) {
				 text =  text.Remove( end);
			}
			return  text;
		}

		public static string RemoveMarkers ( string text)
		{
			StringBuilder builder = new StringBuilder();
			for ( int i = 0;  i <  text.Length;  i++) {
				if ( !IsMarker(text[ i])) {
					 builder.Append( text[ i]);
				}
			}
			return  builder.ToString();
		}

		public static bool IsMarker ( char c)
		{
			return ( c >=  FirstMarker && !( c >  LastMarker));
		}

		#endregion
    }


    public class PositionInfo
    {
        public float X;
        public float Y;
        public bool Visible = true;
    }

    public class TextSelection
    {
        #region c_SvgItem2_Saved
        private _xx___x_xx_x_x__xxxxxxx start = new _xx___x_xx_x_x__xxxxxxx(0, 0);
        private _xx___x_xx_x_x__xxxxxxx end = new _xx___x_xx_x_x__xxxxxxx(0, 0);
        private _xx___x_xx_x_x__xxxxxxx select = new _xx___x_xx_x_x__xxxxxxx(0, 0);
        private _xx___x_xx_x_x__xxxxxxx reflowStart = _xx___x_xx_x_x__xxxxxxx._x__x______xx___xxx__x_;
        private _xx___x_xx_x_x__xxxxxxx reflowEnd = _xx___x_xx_x_x__xxxxxxx._x__x______xx___xxx__x_;
        #endregion
        #region Operators
        public readonly bool IsReadOnly;
        public bool Committed;

        public _xx___x_xx_x_x__xxxxxxx Start
        {
            get { return start; }
            set
            {
                if (IsReadOnly) {
                    throw new Exception(Decode("", "NÖ½ð´\u0014B\u0008ö"));
                }
                start = value;
                Committed = false;
                ResetReflow();
            }
        }
        public _xx___x_xx_x_x__xxxxxxx End
        {
            get { return end; }
            set
            {
                if (IsReadOnly) throw new Exception(Decode("", "Vr\u0098yÁ\u0005¥¹Ë"));
                end = value;
                Committed = false;
                ResetReflow();
            }
        }
        public _xx___x_xx_x_x__xxxxxxx Cursor
        {
            get { return select; }
            set
            {
                if (IsReadOnly) throw new Exception(Decode("", "Ð¢ÄL\u0083.¹ï"));
                select = value;
                Committed = false;
                ResetReflow();
            }
        }
        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);

            return new string(chars);
        }
        public _xx___x_xx_x_x__xxxxxxx ReflowStart
        {
            get { return reflowStart; }
            set
            {
                if (IsReadOnly) {
                    throw new Exception(Decode("", "ìÜÖå.³"));
                }
                reflowStart = value;
            }
        }
        public _xx___x_xx_x_x__xxxxxxx ReflowEnd
        {
            get { return reflowEnd; }
            set
            {
                if (IsReadOnly) throw new Exception(Decode("E{DH\\T-1o 4\u000B\u0007\u0013\réèà", "p±£QgÊÄ.Ùæ9o"));
                reflowEnd = value;
            }
        }
        public bool HasReflow
        {
            get { return reflowStart != reflowEnd; }
        }
        public void ResetReflow()
        {
            if (IsReadOnly) throw new Exception(Decode("'\u0019âîþöóß\u008DÂÒ\u00AD¥±£·\u008A\u0082", "¥ÀÀN¤\u00A0\u000B"));
            reflowStart = reflowEnd = _xx___x_xx_x_x__xxxxxxx._x__x______xx___xxx__x_;
        }
        public bool HasSelection
        {
            get { return start != end || start != select; }
        }

        public _xx___x_xx_x_x__xxxxxxx SelectionStart
        {
            get
            {
                if (start.CompareTo(select) < 0) return start;
                return select;
            }
        }
        public _xx___x_xx_x_x__xxxxxxx SelectionEnd
        {
            get
            {
                if (end.CompareTo(select) < 0) return select;
                return end;
            }
        }
        #endregion
        #region ObjectOperation
        public TextSelection()
        {
            IsReadOnly = false;
        }
        public TextSelection(TextSelection source, bool readOnly)
        {
            start = source.start;
            end = source.end;
            select = source.select;
            reflowStart = source.reflowStart;
            reflowEnd = source.reflowEnd;
            Committed = source.Committed;
            IsReadOnly = readOnly;
        }
        public void Load(__xxx_xxxxx_xxxx__xx_x_ saved)
        {
            if (IsReadOnly) {
                throw new Exception(Decode("äØ¥¯½·\u008C\u009EÎ\u0083\u0095kgsmIH@", "\u0014D3+Íãj<t-»×\u008FQÎI"));
            }
            start = saved._xxx__x_xx__xx______x_x;
            end = saved._x_x_x________xxxx_xx_x_;
            select = saved._x__x___x_xx____xx___x_;
            reflowStart = saved.__xx_x___xx_x_xxxxxx___x;
            reflowEnd = saved._xx__xxx_xxxxx_____x__xx;
        }
        public override bool Equals(object obj)
        {
            if (!( obj is TextSelection))  return false;
            return this == obj as TextSelection;
        }

        public override int GetHashCode()
        {
            return unchecked(((((1419504170 * -1521134295 + System.Collections.Generic.EqualityComparer<_xx___x_xx_x_x__xxxxxxx>.Default.GetHashCode(start)) * -1521134295 + System.Collections.Generic.EqualityComparer<_xx___x_xx_x_x__xxxxxxx>.Default.GetHashCode(end)) * -1521134295 + System.Collections.Generic.EqualityComparer<_xx___x_xx_x_x__xxxxxxx>.Default.GetHashCode(select)) * -1521134295 + System.Collections.Generic.EqualityComparer<_xx___x_xx_x_x__xxxxxxx>.Default.GetHashCode(reflowStart)) * -1521134295 + System.Collections.Generic.EqualityComparer<_xx___x_xx_x_x__xxxxxxx>.Default.GetHashCode(reflowEnd));
        }

        public static bool operator ==(TextSelection left, TextSelection right)
        {
            if (ReferenceEquals(left, right))  return true;
            if (ReferenceEquals(left, null))  return false;
            if (ReferenceEquals(right, null))  return false;
            return left.start == right.start && left.end == right.end && left.select == right.select && left.reflowStart == right.reflowStart && left.reflowEnd == right.reflowEnd;
        }
        public static bool operator !=(TextSelection left, TextSelection right)
        {
            return !(left == right);
        }

        public bool ExpandToCursor()
        {
            bool changed = false;

            if (Cursor < Start) {
                Start = Cursor;
                changed = true;
            }
            if (Cursor > End) {
                End = Cursor;
                changed = true;
            }
            return changed;
        }
        internal void CollapseToCursor()
        {
            _xx___x_xx_x_x__xxxxxxx other;
            if (Cursor > Start) {
                other = Start;
            }
            else {
                other = End;
            }
            Start = End = Cursor;
            Cursor = other;
        }

        public override string ToString()
        {
            return Decode("¼Í", "\u0013´0øÚ\u00A0\nG¤õN") + string.Format("{0}", Start) + Decode("¸Í\u009C", "²\u0014ûÕK") + string.Format("{0}", End) + Decode("é\u0083í", "\u0091xÒìG÷»k") + string.Format("{0}", Cursor) + Decode(" J}/", "") + string.Format("{0}", ReflowStart) + Decode("s\u0017\u0004R", "käÄ>G\u0092\u0094J\u0008?;xZ!ùuf") + string.Format("{0}", ReflowEnd);
        }
        #endregion
    }
}
