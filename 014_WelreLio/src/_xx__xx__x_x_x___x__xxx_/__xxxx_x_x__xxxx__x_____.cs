/*
 * Each method here guards on an access check or a flag on the database object, opens a connection
 * from that object for just one call, and wraps the outcome in a result object. The search, text
 * lookup, date lookup and single-item fetch all follow that pattern. The creation method breaks
 * the input text into one or more names and adjusts each one. It then creates one item per name
 * and returns either the created items or the collected error messages. The last method runs the
 * same context check and then delegates with fixed default arguments.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
namespace WelreLio._xx__xx__x_x_x___x__xxx_ {
	public partial class __xxxx_x_x__xxxx__x_____ {
		/// <summary>
		/// Поиск в базе.
		/// </summary>
		/// <param name="brain">База данных</param>
		/// <param name="userId">Идентификатор пользователя</param>
		/// <param name="searchText">Строка поиска</param>
		public Task<___x__xxx____xxxxx_x__xx> _x_xx_x_x_xxxx_x_xx_xxx_( _xxx__xxxx_xx_x_xxx____x brain,
			Guid userId, _xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____ requiredAccess, string searchText ) {
			// A failed access check returns a completed task holding a failed result, and no
			// connection is opened.
			if ( !__x_x_xxxxxxxxx___xx_x__( brain, userId, requiredAccess ) ) {
				return Task.FromResult<___x__xxx____xxxxx_x__xx>( __xx_x_xx__x_xxx_x_x____<___x__xxx____xxxxx_x__xx>.____x_xxxx____x_xx_xx__() );
			}
			List<_xxx_x_x_xx___xxx____> results = new List<_xxx_x_x_xx___xxx____>();
			try {
				// The using block disposes the connection even when the search throws, before the
				// catch below runs.
				using ( ___x_x_x__x_____xx_xxxx connection = _x__x_x__x___x__xx______.__xxx_x___xxx_xx___xx( brain ) ) {
					results = connection._xx_____xx__xx____x___( userId, searchText );
				}
			} catch ( Exception exception ) {
				// The exception text is appended to a decoded message and logged, so the full
				// exception reaches the log, while the caller gets only a one-entry error list.
				__xxxx_x_x___x____x___x_.__xxx_x_xx__xxxxxx_( _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
					_xx_x_x_xxxxx____xx__xx( "ZA_sM4&-=1\u0006\u0004\u0005\u000B=ÿÃõöÇ\u0089ÕÏÝ\u00A0¼§³\u008E\u0086ÕÖ", "Üé\u008BÊ" ) + exception,
					Array.Empty<object>() ), 538 );
				return Task.FromResult<___x__xxx____xxxxx_x__xx>( __xx_x_xx__x_xxx_x_x____<___x__xxx____xxxxx_x__xx>.__xx_x__x_xx____x_xx___x( new List<string> { exception.Data.ToString() } ) );
			}

			// The work is synchronous, so each return wraps an already finished result with
			// Task.FromResult.
			return Task.FromResult<___x__xxx____xxxxx_x__xx>( ___x__xxx____xxxxx_x__xx.___x_x_x_x_x_xxx__xx_xxx( results ) );
		}

		public _xxx_xx__x___x_xx__xxx<string> _x_x_x_xx___x_xx_x_x_xx_( _xxx__xxxx_xx_x_xxx____x brain, Guid id,
		   DateTime _xx_____x_xxxxx_____xx__ ) {
			// When this flag on the database object is false, a failed result is returned and the
			// database is not touched.
			if ( !brain._x_x__xx_x__x______x_ ) {
				return __xx_x_xx__x_xxx_x_x____<_xxx_xx__x___x_xx__xxx<string>>.____x_xxxx____x_xx_xx__();
			}

			using ( ___x_x_x__x_____xx_xxxx connection = _x__x_x__x___x__xx______.__xxx_x___xxx_xx___xx( brain ) ) {
				string text = connection.___x_____xxxxxxxx_x__xxx( id, _xx_____x_xxxxx_____xx__ );
				// Only null counts as not found and yields an error result with a code; an empty
				// string is still returned as a success.
				if ( text != null ) {
					return _xxx_xx__x___x_xx__xxx<string>._xxxxxxx_xx___x__x__xx( text );
				}

				return __xx_x_xx__x_xxx_x_x____<_xxx_xx__x___x_xx__xxx<string>>.__xx_x__x_xx____x_xx___x( __xxx_xxx_x___x___xx___x.__xxx__xxx_xxx___xx___x_, _xx_x_x_xxxxx____xx__xx( "mEE\u0018Y)8:?", "J`\u0007qÒcH²" ) );
			}
		}

		public _xxx_xx__x___x_xx__xxx<DateTime?> ___x__xxx__x__x__xxx__x_( _xxx__xxxx_xx_x_xxx____x brain, Guid id ) {
			if ( !brain._x_x__xx_x__x______x_ ) {
				return __xx_x_xx__x_xxx_x_x____<_xxx_xx__x___x_xx__xxx<DateTime?>>.____x_xxxx____x_xx_xx__();
			}

			using ( ___x_x_x__x_____xx_xxxx connection = _x__x_x__x___x__xx______.__xxx_x___xxx_xx___xx( brain ) ) {
				// A null date from the connection is passed through as a successful value, not
				// turned into an error.
				return _xxx_xx__x___x_xx__xxx<DateTime?>._xxxxxxx_xx___x__x__xx( connection._x___x__xxxx_x__x___x_x( id ) );
			}
		}

		public __xxx_x___x______x_x_xx_ __x_xxxxx___x_xxxx__x__x( _xxx__xxxx_xx_x_xxx____x brain, Guid thoughtId ) {
			if ( !brain._x_x__xx_x__x______x_ ) {
				return __xx_x_xx__x_xxx_x_x____<__xxx_x___x______x_x_xx_>.____x_xxxx____x_xx_xx__();
			}

			using ( ___x_x_x__x_____xx_xxxx connection = _x__x_x__x___x__xx______.__xxx_x___xxx_xx___xx( brain ) ) {
				// The open connection and the database object both go to the helper, and the
				// connection is disposed once it returns.
				return __xxx__xxxx_x__x_xxx__( brain, connection, thoughtId );
			}
		}

		public ____xx_x__xx___xx_xxxxx ___xx_xxxx____x_xx_xxxx( __x_xxx_x_x___xx_xxxx___ context,
			string text, _xx_xxxxx__xxx_xx_x_xx_x kind, _xx__x__x__x_xxx___xxxx_ relation, Guid? parentId, Guid? relatedId,
			bool transform,
			bool splitText ) {
			// Blank input is rejected before the context flag is checked, so it gets an error
			// result rather than the generic failed one.
			if ( string.IsNullOrWhiteSpace( text ) ) {
				return __xx_x_xx__x_xxx_x_x____<____xx_x__xx___xx_xxxxx>.__xx_x__x_xx____x_xx___x( __xxx_xxx_x___x___xx___x.__xxx__xxx_xxx___xx___x_,
					_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___( _xx_x_x_xxxxx____xx__xx( "______xxx_xx_xxx__xx__xx=_x_x__xxx__xxxx__xxxx=_xxx_x_x___xx___x_x_x=__x_x_x____x___xx__x=_x_x_xx_xx____x_xx_x_=_x____x___xx_x_xxx_x=_x_xxxxxxx_xxx___x__xx_=_____x__xx___x_xx_=", "ÍzÞ»\têKz\u000E\u0082¹·" ), 0, false ) );
			}

			if ( !context._x___x__x_x_xx___xxx._____xx_x___x_x_x_x_x__ ) {
				return __xx_x_xx__x_xxx_x_x____<____xx_x__xx___xx_xxxxx>.____x_xxxx____x_xx_xx__();
			}

			List<_xx_xx_x__x_x_xx_xx_xxx_> thoughts = new List<_xx_xx_x__x_x_xx_xx_xxx_>();
			List<string> errors = new List<string>();

			// With splitting on, "A|x;B;;C" gives the parts "A|x", "B", "" and "C"; the empty part
			// is skipped. "A|x" yields the name "A" and the placement "x". With splitting off, the
			// whole text is one name and the placement is null.
			string[] parts = splitText
   ? text.Split( ';' )
   : new[] { text };

			foreach ( string part in parts ) {
				if ( string.IsNullOrWhiteSpace( part ) ) {
					continue;
				}

				string[] pieces = splitText
					? part.Split( new[] { '|' }, StringSplitOptions.RemoveEmptyEntries )
					: new[] { part };

				string name;

				string placement;

				// Pieces after the second are ignored.
				if ( pieces.Length > 1 ) {
					name = pieces[0].Trim();

					placement = pieces[1].Trim();
				} else {
					name = part.Trim();

					placement = null;
				}

				if ( name.Length == 0 ) {
					continue;
				}

				#region Enrich

				// When the name starts with this decoded prefix, the prefix is stripped, and only
				// the remainder is trimmed and optionally transformed before another decoded
				// string is put in front.
				if ( name.StartsWith( _xx_x_x_xxxxx____xx__xx( "\u0008", "" ) ) ) {
					name = _xx_x_x_xxxxx____xx__xx( "é", "eFu¤÷\u0087è" ) + (transform
						? __x_xx__x_x_xx__x_x_xxx.__xx_x_xxxxx_x_xxxx_xx_x( name.Substring( 1 ).Trim() )
						: name.Substring( 1 ).Trim());
				} else {
					name = transform
						? __x_xx__x_x_xx__x_x_xxx.__xx_x_xxxxx_x_xxxx_xx_x( name )
						: name;
				}

				// Both parent-based adjustments need a non-empty parent id. Each of them fetches
				// the parent through the single-item method, which opens its own connection.
				if ( parentId.HasValue && parentId.Value != Guid.Empty ) {
					if ( name.StartsWith( _xx_x_x_xxxxx____xx__xx( "7", "" ) ) ) {
						name =
   __x_xxxxx___x_xxxx__x__x( context._x___x__x_x_xx___xxx,
						 parentId.Value ).Thought._______xx______xx_______ +
						 _xx_x_x_xxxxx____xx__xx( "\u009C\u0097", "ñôÍûþÇÛ4Þ" ) +
						 name.Substring( 1 ).Trim();
					} else if ( name.EndsWith( _xx_x_x_xxxxx____xx__xx( "i", "á%Té`ê+r\u0090-" ) ) ) {

						// Here exactly one trailing character is removed before the parent's value
						// is appended.
						_xx_xx_x__x_x_xx_xx_xxx_ parent = __x_xxxxx___x_xxxx__x__x( context._x___x__x_x_xx___xxx, parentId.Value ).Thought;

						name = name.Substring( 0, name.Length - 1 ).Trim() +
							_xx_x_x_xxxxx____xx__xx( "¥°", "ºVv\u0002\r\u0083æ!?" ) + parent._______xx______xx_______;
					}
				}

				// This final pass runs after every other adjustment, including the parent-based
				// ones.
				name = __x_xx__x_x_xx__x_x_xxx._x_xx_x_xxx_____x_( name );

				#endregion Enrich


				__xxx_x___x______x_x_xx_ result = _x_x__xx_xx_x_x____x____( context, name, placement, kind, relation, parentId,
					relatedId );

				// A failed name does not stop the loop. Successes and errors are kept in separate
				// lists.
				if ( result.__xx_x__x____xx__x_x__xx() ) {
					thoughts.Add( result.Thought );
				} else {
					errors.AddRange( result.Errors );
				}
			}

			// If any item was created, only the created items are returned and the errors are
			// dropped. Otherwise the error list is returned, and it is empty when every part was
			// skipped.
			if ( thoughts.Count > 0 ) {
				return ____xx_x__xx___xx_xxxxx._xxx_xxxx_xx___x_x_x_x_( thoughts );
			}

			return __xx_x_xx__x_xxx_x_x____<____xx_x__xx___xx_xxxxx>.__xx_x__x_xx____x_xx___x( errors );
		}

		public _xxxxx_xxx___xx_____x__x __xx_x_x_xxxx___x_xxxx_( __x_xxx_x_x___xx_xxxx___ context, Guid thoughtId, List<Guid> thoughtIds, _xx_xxxxx__xxx_xx_x_xx_x kind ) {
			if ( !context._x___x__x_x_xx___xxx._____xx_x___x_x_x_x_x__ ) {
				return __xx_x_xx__x_xxx_x_x____<_xxxxx_xxx___xx_____x__x>.____x_xxxx____x_xx_xx__();
			}

			// All optional behaviour is turned off: false and five nulls are passed to the shared
			// implementation.
			return _xx__x_x_xxxxxx_xx_xx( context, thoughtId, thoughtIds, kind, false, null, null, null, null, null );
		}
	}
}
