/*
 * Wraps a link string made of a URL, a marker and semicolon-separated key=value pairs, and exposes
 * the URL plus one text and two numeric attributes as properties. The constructor stores the
 * string and parses the pairs once into a private dictionary. The getters read only that
 * dictionary. Each setter edits the dictionary and then calls Rebuild, which writes a fresh
 * Original from Url and the dictionary. After any set, pairs the parser skipped are therefore gone
 * from Original.
 */
namespace Ixlerio.______x__xx___xxx______
{
    /// <summary>
    /// Result of the <see cref="LinkInfo"/> parsing.
    /// </summary>
    public class LinkInfo
    {
        #region Properties
        /// <summary>
        /// Main URL link.
        /// </summary>
        public string Url { get { int index = Original.IndexOf( Decode( "\u009Dá", "" ));
                // Url is Original up to the first occurrence of the decoded two-character
                // separator, or all of Original when the separator is absent.
                if( index == -1 ) { return Original; }
                return Original.Remove( index );
            }
        }
        /// <summary>
        /// The dictionary is filled once by the constructor and mutated in place by the setters. It
        /// is the only source Rebuild uses.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> Attributes { get; set; }

        /// <summary>
        /// Properties of the link.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> ParseAttributes()
        {
            System.Collections.Generic.Dictionary<string, string> result = new System.Collections.Generic.Dictionary<string, string>();
            // Everything after the two-character marker is attribute text; with no marker the
            // result is empty.
            int index = Original.IndexOf(Decode("¾\u0080", "\u0092|V8óØ\u000CØrè"));
            if( index == -1 )
                return result;
            string attributesText = Original.Substring( index + 2 );
            // One trailing character matching the decoded closing string is dropped, so the last
            // value does not keep it.
            if( attributesText.EndsWith( Decode( "ò", "" )))
                attributesText = attributesText.Remove( attributesText.Length - 1 );
            // Pieces without exactly one '=' are skipped, so "a=1;b=2;c;d=1=2" yields only a and
            // b. Empty text splits into one empty piece and adds nothing. A repeated key makes
            // Dictionary.Add throw ArgumentException.
            foreach( string pair in attributesText.Split(';' ))
            {
                string[] parts = pair.Split( '=' );
                if( parts.Length == 2 )
                    result.Add( parts[0], parts[1]);
            }
            return result;
        }

        /// <summary>
        /// Source link.
        /// </summary>
        public string Source
        {
            get
            {
                // A missing key reads as null rather than an empty string.
                if( Attributes.ContainsKey( Decode("hxpnOKH", "" )))
                    return Attributes[Decode( "", "\u008A\u0093Jlã=é" )];
                return null;
            }
            set
            {
                // Null removes the entry; any other value adds it or replaces the stored one.
                // Either way Rebuild rewrites Original, even when nothing changed.
                if( value == null )
                {
                    if( Attributes.ContainsKey( Decode( "", "" )))
                        Attributes.Remove( Decode( "\u0017\tãÿøúÛ", "§bÃª\u00A0ò½" ));
                }
                else
                if( ! Attributes.ContainsKey( Decode( "", "ÌTÆã" )))
                    Attributes.Add( Decode( "rRN@U!>", "" ), value ?? ""  );
                else
                    Attributes[Decode( "[M';<6'", "\u009B¹@\u009EÍò" )] = value ?? "";
                Rebuild();
            }
        }

        /// <summary>
        /// Image height.
        /// </summary>
        public int? Height
        {
            get
            {
                if( Attributes.ContainsKey( Decode( "\tìèçò", "Îl÷K6\u0096¹ï\\{¢Ù±" )))
                {
                    string text = Attributes[Decode( "vakbu", "ÚÃ\u008EÓj>¸Må<" )];
                    // The stored text carries a one-character suffix, which is stripped before
                    // parsing. Text that still fails int.TryParse, such as "abc" or an empty
                    // value, reads as null.
                    if( text.EndsWith( Decode( "y", "" )))
                        text = text.Remove( text.Length - 1 );

                    int s;
                    if( int.TryParse( text, out s ))
                        return s;
                }
                return null;
            }
            set
            {
                // Null removes the entry. A value of 120 is stored as "120" followed by the suffix
                // string, which the getter strips again.
                if( ! value.HasValue )
                {
                    if( Attributes.ContainsKey( Decode( "\u0086\u0091dsf", "þ\u0088\u001BO" )))
                        Attributes.Remove( Decode( "ÓÂÖÍ¨", "î¹ð\u000Bû\u0081®g" ));
                }
                else
                if( ! Attributes.ContainsKey( Decode( "æñûÒÅ", "8\u0007I\t\u008F=ð" )))
                    Attributes.Add( Decode( "øÿùÐÃ", "" ), string.Format( "{0}", value ) + Decode( "(", "\u0094\u0004Áýä" ));
                else
                    Attributes[Decode( "x\u007FyPC", "§!%!{¦;§7" )] = string.Format( "{0}", value ) + Decode( " ", "î\u009CÓð\u000F/" );
                Rebuild();
            }
        }

        /// <summary>
        /// Image width.
        /// </summary>
        public int? Width
        {
            get
            {
                // Uses the same parsing as Height: strip one suffix character, run int.TryParse,
                // and return null on failure.
                if( Attributes.ContainsKey( Decode( "", "\u001C¿$mÖñl." )))
                {
                    string text = Attributes[Decode("", "\u0096Ý{ã\u001CG¯")];
                    if( text.EndsWith( Decode( "\u0091", "º½¼¬ÝQ" )))
                        text = text.Remove( text.Length - 1 );

                    int s;
                    if( int.TryParse( text, out s ))
                        return s;
                }
                return null;
            }
            set
            {
                // Mirrors the Height setter: null removes the entry; otherwise the number plus a
                // suffix is added or replaced, then Original is rebuilt.
                if( ! value.HasValue )
                {
                    if( Attributes.ContainsKey( Decode( "ëÃÕÀ\u0096ª¬¹°¶\u0091", "%\\\u0015\tÞ\u0090" )))
                        Attributes.Remove( Decode( "", "W]¾>½" ));
                }
                else
                if( ! Attributes.ContainsKey( Decode( "umwb0LN[^(3", "" )))
                    Attributes.Add( Decode( "\u007FwaT\nFPU$\"%", "ßzNbj2çÝ"), string.Format( "{0}", value  ) + Decode( "\u0093", "-BÕ\u009EçF" ));
                else
                    Attributes[Decode("÷ïéì²ÎÈÝÜª½", "Àö(£ÁÜ4K")] = string.Format( "{0}", value ) + Decode( "?", "" );
                Rebuild();
            }
        }

        private void Rebuild()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append( Url + Decode( "_§", "åT9\tÚ¿¬¾\u007F¢\u0090" ));
            bool isFirst = true;
            foreach( var attr in Attributes )
            {
                if( ! isFirst )
                    builder.Append( Decode( "\u009B", "©?Ðæ]\u00A0\u001Fª\u001E¬/" ));
                builder.Append( attr.Key + Decode( "Û", "" ) + attr.Value );
                isFirst = false;
            }
            builder.Append(Decode("I", ""));

            Original = builder.ToString();
        }
        /// <summary>
        /// Original string.
        /// </summary>
        public string Original { get; private set; }
        #endregion

        #region Constructors & methods
        /// <summary>
        /// Initializes
        /// </summary>
        /// <param name="original">Must be copy of a string.</param>
        public LinkInfo( string original )
        {
            // Original must be set first because ParseAttributes reads it.
            Original = original;
            Attributes = ParseAttributes();
        }
        #endregion

        /// <summary>
        /// XORs each character with (sum of the first four key characters + 7 × index) mod 255. A
        /// key sum of 260 gives masks 5, 12 and 19 for indexes 0 to 2.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var num2 = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; ++index)
                chars[ index ] = ( char )( chars[index] ^ ( num2 + index * 7 ) % (char) byte.MaxValue );
            return new string(chars);
          }
    }
}
