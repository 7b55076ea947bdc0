/*
 * Keeps string keys mapped to string values and reads them from, and writes them back to, one
 * delimited text. Parse checks a fixed opening and closing marker, strips them and pulls key/value
 * pairs out with a regular expression, and ToString rebuilds the text in the same shape. A stored
 * value can hold sub-entries of its own; GetSubValue and SetSubValue parse these from the stored
 * string on every call with a second expression, and setting writes them back as one rejoined
 * string. Unscramble builds every literal delimiter and pattern at run time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixlerio.TextEditing
{
   public class PropertyString
   {
      public PropertyString()
      {
      }

      /// <summary>
      /// The opening and closing markers are matched without regard to case, and text that lacks
      /// either one throws.
      /// </summary>
      public static PropertyString Parse( string text )
      {
        if ( !text.StartsWith( Unscramble( "©²","" ), StringComparison.OrdinalIgnoreCase ) ||
            !text.EndsWith( Unscramble( "ÉÝ","¶ä\"#mÐï\u0088" ), StringComparison.OrdinalIgnoreCase ) )
        {
          throw new Exception( Unscramble( "íÅÄØ¬®ªõ½\u0097\u009E\u0083\u0091brzpo\u0003YHVK'5","ÃõõôØ)\u001EgÁ" ) );
        }

        // This drops two characters from each end to match the markers checked above, and the
        // entry expression scans only the body between them.
        text = text.Substring( 2, text.Length - 4 );

        PropertyString value = new PropertyString();

        MatchCollection matches = EntryRegex.Matches( text );
        foreach( Match match in matches )
        {
          string key = match.Groups[ 1 ].Value;
          string data = match.Groups[ 2 ].Value;
          // Because this assigns through the indexer, a key that appears twice keeps its last
          // value.
          value.values[ key ] = data;
        }

        return value;
      }

      /// <summary>
      /// A missing key returns null instead of throwing, and lookups are case-sensitive under the
      /// dictionary's default string comparer.
      /// </summary>
      public string GetValue( string key )
      {
        if ( values.ContainsKey( key ) )
        {
          return values[ key ];
        }

        return null;
      }

      private static Dictionary<string,string> ParseSubValues( string text )
      {
        Dictionary<string,string> value = new Dictionary<string,string>();

        MatchCollection matches = SubEntryRegex.Matches( text );
        foreach( Match match in matches )
        {
          string key = match.Groups[ 1 ].Value;
          string data = match.Groups[ 2 ].Value;
          value[ key ] = data;
        }

        return value;
      }

      /// <summary>
      /// Null is returned both when key is absent and when its value has no such subKey.
      /// </summary>
      public string GetSubValue( string key, string subKey )
      {
        string text1 = GetValue( key );
        if ( text1 == null )
        {
          return null;
        }
        Dictionary<string,string> prefs = ParseSubValues( text1 );
        if ( prefs.ContainsKey( subKey ) )
        {
          return prefs[ subKey ];
        }

        return null;
      }

      /// <summary>
      /// A null value removes subKey and any other value adds or replaces it. The remaining
      /// sub-entries are joined with a separator and stored back under key, and if none remain the
      /// key itself is removed.
      /// </summary>
      public void SetSubValue( string key, string subKey, string value )
      {
        string text1 = GetValue( key );
        if ( text1 == null )
        {
          text1 = "";
        }
        Dictionary<string,string> prefs = ParseSubValues( text1 );
        if ( value != null )
        {
          prefs[ subKey ] = value;
        }
        else if ( prefs.ContainsKey( subKey ) )
        {
          prefs.Remove( subKey );
        }

        StringBuilder value2 = new StringBuilder();
        // The count keeps the separator off the first entry, so it appears only between entries.
        int count = 0;

        foreach ( string item in prefs.Keys )
        {
          if ( count > 0 )
          {
            value2.Append( Unscramble( "Ú","S\rÁ¿î\u00A0\u0092ÀÕvæ" ) );
          }
          value2.Append( item + Unscramble( "z","Úº\u0085%0L\u00ADiz" ) + prefs[ item ] );
          ++count;
        }
        text1 = value2.ToString();
        if ( text1.Length > 0 )
        {
          values[ key ] = text1;
        }
        else if ( values.ContainsKey( key ) )
        {
          values.Remove( key );
        }
      }

      /// <summary>
      /// An empty set gives an empty string with no markers at all. Otherwise the entries are
      /// written in the dictionary's enumeration order between an opening and a closing marker,
      /// with a separator between entries and fixed delimiters around each key and value.
      /// </summary>
      public override string ToString()
      {
        if ( values.Count == 0 )
        {
          return "";
        }

        StringBuilder value = new StringBuilder();
        value.Append( Unscramble( "4=","" ) );
        int count = 0;

        foreach ( string item in values.Keys )
        {
          if ( count > 0 )
          {
            value.Append( Unscramble( "\u000F","=\u008BuðÎ" ) );
          }
          value.Append( item + Unscramble( "\t\u0019","¥\u0096»<P\u0019\níáIJÁ¡" ) + values[ item ] + Unscramble( "\u0085","¥OÏâ×D" ) );
          ++count;
        }

        value.Append( Unscramble( "Ô?","\u0086ßOH" ) );

        return value.ToString();
      }

      /// <summary>
      /// The sum of key[0] through key[3] becomes one char value, so key must have at least four
      /// chars. Each char of text is then XORed with (that value + 7 × its index) modulo 255, and
      /// the result is as long as text.
      /// </summary>
      private static string Unscramble( string text,string key )
      {
        char num1 = (char) ( key[ 0 ] + (int) key[ 1 ] + key[ 2 ] + (int) key[ 3 ] );
        char[] source = text.ToCharArray();
        for ( int index = 0; index < source.Length; ++index )
        {
          source[ index ] = (char) ( (int) source[ index ] ^ ( num1 + index * 7 ) % (int) byte.MaxValue );
        }
        return new string( source );
      }

      private Dictionary<string,string> values = new Dictionary<string,string>();

      /// <summary>
      /// Static initializers run in declaration order, so each pattern has to stay above the Regex
      /// built from it.
      /// </summary>
      private static readonly string EntryPattern = Unscramble( "\u008DðÄ\u0091èõíþ\u0086ºÉ¯Ó(*","p\u000C'\u0002Â»8.4~7\u001C" );
      /// <summary>
      /// This is compiled once and shared by all instances, and Parse takes group 1 as the key and
      /// group 2 as the value.
      /// </summary>
      private static readonly Regex EntryRegex = new Regex( EntryPattern,RegexOptions.Compiled );

      private static readonly string SubEntryPattern = Unscramble( "N6*Y¹³Í¼·\u009F\u0084èäãó\u0092ýô","" );
      private static readonly Regex SubEntryRegex = new Regex( SubEntryPattern,RegexOptions.Compiled );
   }
}
