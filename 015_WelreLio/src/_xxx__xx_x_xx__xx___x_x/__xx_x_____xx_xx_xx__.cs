/*
 * Builds the item list for a selection popup, optionally starting with two fixed entries ahead of
 * the items it gathers from a source. The constructor stores the two include flags and the current
 * id before calling the build method, because the build reads those fields. The selection test
 * matches each item's Id against the stored id. The build records the list count and the elapsed
 * stopwatch time before and after handing the list on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using WelreLio;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using Xwt;
using Xwt.Drawing;


namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
public class __xx_x_____xx_xx_xx__ :____xxxx_x_x_xx_xx__x__

{

	private bool includeFirstEntry;

	private bool includeSecondEntry;

	private Guid? selectedId;


	
		public __xx_x_____xx_xx_xx__(Widget owner, Rectangle ownerBounds, WindowFrame parentFrame, WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx context,
		Guid? currentId, 
		bool withFirstEntry, bool withSecondEntry, string title ) : base(owner, ownerBounds, parentFrame,
		context, title )
{

		includeFirstEntry = withFirstEntry;
		includeSecondEntry = withSecondEntry;
		selectedId = currentId;
		__xx_xxx_x________xxx__x();

}

		
/// <summary>
/// Matches when the item, cast to the typed item class, has an Id equal to the stored id. With no
/// stored id, nothing matches.
/// </summary>
protected override bool __xx_______xxx_xx_x__x(						WelreLio._xxx_x__xx_x_x_xx_xxxxx_.
______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ item  )
{

var id = 	((WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)item).Id ;


var current = 	selectedId;

	if( !current.HasValue ){
		return false;
	}

	return id == current.GetValueOrDefault();
}


		
	protected override _x__x___x_xx_xx_x_x_x___
	___x_____x_x_xxxx__x_x_x{

	get{
	
		return _x__x___x_xx_xx_x_x_x___.______xx___x__xx_x__x;
	}
	
}



public void __xx_xxx_x________xxx__x ()
{


var stopwatch = new Stopwatch();


		stopwatch.Start();


var source = ____xx_xxx_x_x_x_xxxx.____xxxx__xxxxx_xx_x_xx_();

				
__x_____xx__x___x___xx__ = new List<__xxx__x______xx_x_>();


// Index is 0 when the first fixed entry occupies slot 0, and -1 otherwise. It is handed to the
// second entry and to the fill call.
_______x__xxx_xxx______x = includeFirstEntry ? 0 : -1;

	if( includeFirstEntry )
	{

	__x_____xx__x___x___xx__.Add(new __xxx__x______xx_x_(
	
			_x__x___x_xx_xx_x_x_x___.______xx___x__xx_x__x,

			______x___xxxxx__x____x.__x_xxxxx___x____x_xxx,

			_x_xx__xx__x_x___x_x_x_._x__x______xxxxx__x_x_x,

			default(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx___xx_____x_xxx_x_)){

				_x_x_______x_x___xx___ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "K\u009FÏ\u009DMù´e"), 0, false)
				
			});


		// With no current id, the first fixed entry is the one flagged.
		if( !selectedId.HasValue )
			__x_____xx__x___x___xx__[0]._xxxxxx__xxx______x_xx__ = true;
	}



	if( includeSecondEntry ){

			// The second entry is kept in a field as well as added to the list, so it stays
			// reachable after the build.
			__xxx_xxx____xxxxx__x_xx = new __xxx__x______xx_x_(
	
			_x__x___x_xx_xx_x_x_x___.______xx___x__xx_x__x,

			______x___xxxxx__x____x.__x_xxxxx___x____x_xxx,

			_x_xx__xx__x_x___x_x_x_.___xx____xx_x_xxxx__,

			default(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx___xx_____x_xxx_x_)){

				_x_x_______x_x___xx___ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "ö¨¶d\u001B4\u0001\u000B"), 0, false),


				_x__xxxxx_x__xxx__x = _______x__xxx_xxx______x

			};

	__x_____xx__x___x___xx__.Add (
	
			__xxx_xxx____xxxxx__x_xx );
}



	// Fills the list from the source's member, using the index chosen above.
	__x__xx____xxxx__x___x_x(

	__x_____xx__x___x___xx__ , 

	source.___xx_x_xx_x_xx_xxx__xx_._x_x_x__xx_x__x_x__xxxx_,

	_______x__xxx_xxx______x );



____xxxx_x_x_xx_xx__x__.__xxxxxx_xx_x___xx___x_x._xx_xx___x__xx_x_xx_xx__(

WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
DecodeString("", "k7I.l\u0004ó"), new object[]{ __x_____xx__x___x___xx__.Count ,  stopwatch.ElapsedMilliseconds }), 62 );
		
		
_x__xx_xx__xx_xxx_x_xxx( __x_____xx__x___x___xx__  );


____xxxx_x_x_xx_xx__x__.__xxxxxx_xx_x___xx___x_x._xx_xx___x__xx_x_xx_xx__(

WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
DecodeString("", ""), new object[]{ __x_____xx__x___x___xx__.Count ,  stopwatch.ElapsedMilliseconds }), 65 );
		
		
}



	/// <summary>
	/// Same XOR scheme: the seed is the sum of the key's first four characters, and each character
	/// is XORed with (seed + 7·i) mod 255.
	/// </summary>
	private static string DecodeString(string text, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);

		char[] chars = text.ToCharArray();

		for (int i = 0; i < chars.Length; i++)
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

		return new string(chars);
	}


}
}
