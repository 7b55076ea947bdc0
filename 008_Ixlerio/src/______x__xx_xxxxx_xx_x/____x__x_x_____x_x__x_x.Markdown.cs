/*
 * Opens or previews a list of entries, collapses Markdown links whose text equals their target,
 * and rewrites or strips matched spans in text. The entry handler first passes the entries and the
 * selected entry to one call. It then picks exactly one route: a deferred callback, an external
 * command, a background script sent to the active item, or a default open. The text helpers
 * collect edits against the unchanged text and apply them in one batch at the end.
 */
using Ixlerio._x_x_xxxx______xx___x__x;
using WelreLio._x_x_xxxxx_xxxx_xxx_xx__x.____x_x_xx__xx_x_x_x;
using WelreLio._x__x____xx___x__x_xx_x_;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using CSharpMath.SkiaSharp;
using ReverseMarkdown;
using Converter = ReverseMarkdown.Converter;
using Newtonsoft.Json.Linq;
using System.Diagnostics.CodeAnalysis;
using HtmlAgilityPack;
using WelreLio._x_x_xxxxx_xxxx_xxx_xx__x.___x__x_x___xx_x.__x___xxx__xxxxx;
using WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx;
using WelreLio._x__x____xx___x__x_xx_x_.____xx__x__xx__xxx____x;

namespace Ixlerio.______x__xx_xxxxx_xx_x
{
	public partial class __xxx_x___x_x_xx__x__xx
	{
		public void ___xxxx______xxxxxxxxxx_( List<_xx__xx_______x_xxxx__x_> entries )
		{
            // First() throws if the call returns an empty sequence, and selectedEntry is null when
            // no item has the flag set.
            var selectedEntry = _xxxxx_x_x__xxxxxxx__xx._x_x_xxxxxx_x_xx___x_xx_.__x_x____x___xxxx_x__( _xx___x___xxxxxx_xx____, false, false, false ).First()._xxx__x_x__x__xxxxx__xx.FirstOrDefault( entry => entry.______x_____xxx_xx_xxxxx );
            _xxxxx_x_x__xxxxxxx__xx._x_x_xxxxxx_x_xx___x_xx_.__x___xxxx__x_x__xxx_( entries, selectedEntry );

			if( __xx__xxxxx_____x__x_xx_( _xx___x___xxxxxx_xx____ ) )
            {
				// The callback uses the organizer it receives rather than the current field, so
				// the open happens against whatever instance the deferred call supplies.
				___xx__xx_x__x_xxx_xxx( default( _____x__x____x___xx_x_x_? ), ( organizer, result ) =>
				{
                    organizer._x_x_xxxxxx_x_xx___x_xx_._x_x__x__xxx_xxxx__x_xxx( entries, organizer.___x__xx__x_xx_xxxx_xxx );
				} );
				return;
			}

            // Indexing entries[0] requires a non-empty list. Both special routes below also
            // require Count == 1, so multi-entry selections always fall through to the final open.
            string filePath = entries[0].___xx___x_xxxx_xxxxxxx( false, false );
            bool handled;

            // This route needs the current item's flag to be true and the route below needs it
            // false, so at most one of the two can run.
            if( _xx_xx___x__xx____x__xx._x___xxxx_xxxx_xxx_____x && _xxxxx_x_x__xxxxxxx__xx.___x__xx__x_xx_xxxx_xxx._x_x___xxxxxxx_x_x____x && __x_x_xx___xx___xxxxx_._____xxx__xx_xx_xx___( filePath ) && _xxxxx_x_x__xxxxxxx__xx.___xx_____xxxxx____x__xx( _xxxxx_x_x__xxxxxxx__xx.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx, _xxxxx_x_x__xxxxxxx__xx.___x__xx__x_xx_xxxx_xxx._x__xx_xxxxxx__x_x_x_xxx ) && entries.Count == 1 )
            {
                string resolved = _xx_xx___x__xx____x__xx.______x__x_x__xx_xx_____( _xxxxx_x_x__xxxxxxx__xx.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx, _xxxxx_x_x__xxxxxxx__xx.___x__xx__x_xx_xxxx_xxx._x__xx_xxxxxx__x_x_x_xxx, false );
                string target = filePath;
                string command = __xx_x_____xx___x_xx_x( "ý", "c©\u000B\u008EË¬" ) + resolved + __xx_x_____xx___x_xx_x( "ü\u0080", "«\u008D?)Á=" ) + target + __xx_x_____xx___x_xx_x( "g", "#\u00A0CG\u0018\u0095ûUþ¢" );
                // The command is built from fragments wrapped around the resolved value and the
                // file path.
                _xxxxx_x_x__xxxxxxx__xx._xx_x_x_______xxxxxx_xx_( command, out handled, false );
                return;
            }

            if( _xx_xx___x__xx____x__xx._x___xxxx_xxxx_xxx_____x && !_xxxxx_x_x__xxxxxxx__xx.___x__xx__x_xx_xxxx_xxx._x_x___xxxxxxx_x_x____x && __x_x_xx___xx___xxxxx_._____xxx__xx_xx_xx___( filePath ) && ___xxxxxxxx__xx_x_x___.___belretec_____x && entries.Count == 1 )
            {
                // The active item is captured before the background task starts, so the script
                // still reaches this item even if the property changes meanwhile.
                _xx___x__x___x_xxx_xx_ activeItem = _xxxxx_x_x__xxxxxxx__xx.___x__xx__x_xx_xxxx_xxx;
                bool ignored;
                // This call runs synchronously, before any background work begins.
                ______x__________xxx__x( filePath, out handled, out ignored, false );

				// The rest runs on a thread pool thread, so the method returns at once without
				// waiting for it.
				Task.Run( async () =>
				{
					try {
						var json = await WelreLio._x__x____xx___x__x_xx_x_.___x_x_xxxxxx_xxxx_xxxxx.__xx_x_x____xx______xx__( filePath, 1000 );

						// A null or empty result sends nothing, but the finally block still raises
						// the event.
						if( !string.IsNullOrEmpty( json ) ) {
                            json = __x____xxx___xxxxx_xxxxx( json );
							var script = __xx_x_____xx___x_xx_x( "\u0019", "" ) + json + __xx_x_____xx___x_xx_x( "\u0010|", "" ) + filePath + __xx_x_____xx___x_xx_x( "©", "o\u001C@´D\u007FiueÒ" );

                            string fileKind;

                            var fontFile = WelreLio._x__x____xx___x__x_xx_x_.___x_x_xxxxxx_xxxx_xxxxx.____x_x__xx_xx_xxx_xx_xx( filePath, out fileKind );

							if( fontFile is not null && fileKind == __xx_x_____xx___x_xx_x( "ÞÁÀÈ¶ä³½", "ÂkS&sì/qvhèÂ" ) || fileKind == __xx_x_____xx___x_xx_x( "\u0081\u008Ar\"juT\\ZTXj(=4", "\u0090+$\u0017T}²)" ) ) {
								var encodedFile = __x_x_xx___xx___xxxxx_._x______x_xxx__xxx_xx( fontFile );

								// This variant inserts the encoded file between the JSON and the
								// path.
								script = __xx_x_____xx___x_xx_x( "Ô·Æ", "º\u0088Óx\u0014~+:7¶" ) + json + __xx_x_____xx___x_xx_x( "´Ø", "" ) + encodedFile + __xx_x_____xx___x_xx_x( "WØ¤", "" ) + filePath + __xx_x_____xx___x_xx_x( "\u0087", "" );
							}

							_x_xx_xx__xxx_xx_xxx_( activeItem._xxx__x_x_xxxxx_x_____xx.____x____xxxxx_xxx__xxxx, activeItem._xxx__x_x_xxxxx_x_____xx._x_x_xx__xxx_x___x_xx__x, filePath, script );
						}

						return;
					}
					catch( Exception ex ) {
						// Failures are logged with code 7008 instead of being rethrown out of the
						// task.
						_x_x__xxxxx__xxx_xxx___x.__xxx__xx_x____xx__x_xx( WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(
                            $"{__xx_x_____xx___x_xx_x( "\n.>\u0001\u001B\u0006\u0010ïé®çùÓÆÐÛÖ¨ªô\u008E°¥Ð\u0080\u0097re4oK]\\R\u0004e", "D»Ôz\u0087z" )}{ex}", Array.Empty<object>() ), 7008 );
					}
					finally {
						// Raised after success, an empty result or a failure alike, on the pool
						// thread, so handlers run there.
						______xx_x____xx_x__x_x_?.Invoke( this, EventArgs.Empty );
					}
				} );
				return;
			}

            // Default route for every case the branches above do not take.
            _xxxxx_x_x__xxxxxxx__xx._x_x_xxxxxx_x_xx___x_xx_._x_x__x__xxx_xxxx__x_xxx( entries, _xxxxx_x_x__xxxxxxx__xx.___x__xx__x_xx_xxxx_xxx );
		}

		
		/// <summary>
		/// Each match is resolved by up to three lookups in turn, and later lookups run only after
		/// earlier ones fail.
		/// </summary>
		string _x_x_______x__xx_xxxx_( string text, Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx kind )
		{
            var replacements = new List<_xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___>();
            Ixlerio._x_x_xxxx______xx___x__x.____x_____x__xxx__x__.___xx_xxx_xxxxx_xx_x____( text, ( index, match ) =>
            {
                string value;
                bool _success = __x_x_xx___xx___xxxxx_._x_xxx__x___x_x__xx__x( match, out value );

                if( !_success ) {
                    _success = __x_x_xx___xx___xxxxx_._x_xxx____x____xxxxx____( match, out value );
                }

                if( !_success ) {
                    _success = __x_x_xx___xx___xxxxx_.___x___xxxxxxxx_xxx___x( match, 1000, out value );
                }

                if( !_success ) {
                    // After all lookups fail, the match is cut at the first marker, and the value
                    // becomes the tail starting at the last occurrence of a second marker.
                    var _search = match.IndexOf( __xx_x_____xx___x_xx_x( "ú", "" ) );
                    if(  _search != -1) {
                        match = match.Remove( _search );
                    }

                    _search = match.LastIndexOf( __xx_x_____xx___x_xx_x( "N", "\u008C¡'\u000BH\u0084âA\u0003>¡'t" ) );
                    if( _search != -1 ) {
                        value = match.Substring( _search );
                    }
                }

                var replaced = _xx__xx__x___xx_x_( match, kind, _success, value, out var _info, _xxx_xxx_x__xx___xxxxx_ );

                if( replaced != match ) {
                    // The length is taken after any truncation above, so only the kept prefix of
                    // the match is replaced. Unchanged matches add no edit.
                    replacements.Add( new _xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___( index, match.Length, replaced ) );
                }

            } );

            // All offsets refer to the original text, which is why edits are applied together
            // rather than one at a time.
            text = _xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___._xx___xx_xxx____x_x_x( text, replacements );

			return text;
		}

        /// <summary>
        /// Deletes every span the scanner reports by queuing an empty replacement for it.
        /// </summary>
        string ___x___x______xxx_x_xx( string text )
        {
            var removals = new List<_xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___>();

            Ixlerio._x_x_xxxx______xx___x__x.____x_____x__xxx__x__._xxx_x__x_x__xx_xx_____( text, ( index, match ) =>
            {
                removals.Add( new _xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___( index, match.Length, "" ) );
            } );

            text = _xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___._xx___xx_xxx____x_x_x( text, removals );

            return text;
        }

		string _x___x__x_x__xx_xxxx___( string text )
		{
            // Only even lengths of at least 10 can split into equal halves of the form
            // [label](target) with a label of 3 or more characters.
            if( text.Length > 8 && text.Length % 2 == 0 ) {
				
				var _half_minus_3th_char_position = text.Length / 2 - 2;
				var _one_th_char_position = 1;
				var _half_plus_1th_char_position = text.Length / 2 + 1;
				
				// For "[abc](abc)" with length 10, the checks hit index 0 '[', index 5 '(', index
				// 4 ']' and index 9 ')'.
				if( text[ _one_th_char_position - 1 ] is '[' && text[ _half_plus_1th_char_position - 1 ] is '(' && text[ _one_th_char_position + _half_minus_3th_char_position ] is ']' && text[ _half_plus_1th_char_position + _half_minus_3th_char_position ] is ')' ) {
					var _label = text.Substring( _one_th_char_position, _half_minus_3th_char_position );
					var _target = text.Substring( _half_plus_1th_char_position, _half_minus_3th_char_position );

					if( _label == _target ) {
						// In that example, both substrings of length 3 starting at 1 and 6 are
						// "abc", so the bare label is returned.
						return _label;
					}

				}

			}

			// Anything else, including links whose label and target differ, is returned unchanged.
			return text;
		}



    }
}
