/*
 * Finds, trims and strips marker characters, meaning the chars that IsMarker accepts: code points
 * in the inclusive range 0xF400 to 0xF4FF. Each of the other methods walks the string one char at
 * a time and leaves the test to IsMarker, so changing that method changes the behaviour of all of
 * them.
 */
using System.Text;

namespace Ixlerio.TextEditing
{
  public static class MarkerCharacters
  {
    public const uint FirstRangeStart   = 0xF400;
    public const uint FirstRangeEnd = 0xF4FF;
    public const uint SecondRangeStart    = 0xF500;
    public const uint SecondRangeEnd   = 0xF5FF;

    /// <summary>
    /// The callback runs once for each marker with its index and a length of 1, so adjacent markers
    /// produce separate calls rather than one run.
    /// </summary>
    public static void FindMarkers( string text,
                                  Ixlerio.TargetCharacterTypeFound callback )
    {
      for ( int index = 0; index < text.Length; ++index )
      {
        if ( IsMarker( text[ index ] ) )
        {
          callback.Invoke( index, 1 );
        }
      }
    }

    public static string TrimMarkers( string text )
    {
      if ( string.IsNullOrEmpty( text ) )
      {
        return text;
      }

        int index1;
        for ( index1 = 0; index1 < text.Length; ++index1 )
      {
        if ( !IsMarker( text[ index1 ] ) )
        {
          break;
        }
      }
      if ( index1 > text.Length )
      {
        index1 = text.Length;
      }
      if ( index1 > 0 )
      {
        text = text.Substring( index1 );
      }

        int startIndex;
        // When the loop ends, startIndex is the last non-marker index or -1, so the increment
        // below turns it into the count of chars to keep.
        for ( startIndex = text.Length - 1; startIndex >= 0; --startIndex )
      {
        if ( !IsMarker( text[ startIndex ] ) )
        {
          break;
        }
      }
      ++startIndex;
      if ( startIndex != text.Length )
      {
        text = text.Remove( startIndex );
      }

      return text;
    }

    public static string RemoveMarkers( string text )
    {
      StringBuilder stringBuilder = new StringBuilder();
      for ( int index = 0; index < text.Length; ++index )
      {
        if ( !IsMarker( text[ index ] ) )
        {
          stringBuilder.Append( text[ index ] );
        }
      }
      return stringBuilder.ToString();
    }

    public static bool IsMarker( char character )
    {
      // The char widens to uint for the comparison, and both bounds are inclusive, so exactly 256
      // values pass.
      return character >= FirstRangeStart && character <= FirstRangeEnd;
     }
  }
}
