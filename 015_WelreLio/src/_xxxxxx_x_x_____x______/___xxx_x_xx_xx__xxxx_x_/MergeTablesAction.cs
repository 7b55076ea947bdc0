/*
 * Merges tables through a single controller call, guarded by two checks. Availability depends only
 * on a method of __xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx whose two out results are
 * discarded. Execution also needs the flag __xx_xxx__xxx_x_xx_x_x.__xx_xxx_xxxx___xx___.
 */
using Ixlerio;
using WelreLio.__x_x__x_xxxxxx___xxxx_x_;
using WelreLio._xxxxxx_x_x_____x___x___x;
using WelreLio.Client.__x_x_x_x____x__xx_xx;
using WelreLio.Data.Parsing;
using WelreLio.__xx__x_xxx_x_x___x;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_;

/// <summary>
/// An <see cref="___x_x_xxxx_xx_x_x_"/> to merge the active table with the next one.
/// </summary>
[__x__x________x_x__x__x("NotesTable.MergeTables")]
public class MergeTablesAction : ___x_x_xxxx_xx_x_x_
{
	/// <inheritdoc />
	public override bool ___x__x_x___xxx__xxx_x__(____x__x_xx_x____xxx___x context)
	{
		// Only the boolean result matters here; both out values are thrown away.
		return __xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx._x__xxxx_x_x___x__x__xx_(out _, out _);
	}

	/// <inheritdoc />
	public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x context)
	{
		return ___x__x_x___xxx__xxx_x__(context) && __xx_xxx__xxx_x_xx_x_x.__xx_xxx_xxxx___xx___;
	}

	/// <inheritdoc />
	public override void _x__xx_x_x__xx__xxx_x__(_xx__x_x__xxx___x_xxxxxx controller, bool useTarget)
	{
		controller.__x____x_____x_xx__x_x._xxx_x_x_xxx_x_x_x_x_x();
	}
}
