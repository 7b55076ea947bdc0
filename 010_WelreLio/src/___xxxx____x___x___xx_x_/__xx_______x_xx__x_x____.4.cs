/*
 * Edits stored entries and per-entity records, and holds static configuration for the client logic
 * class. Entry methods find one cached entry by the key's two ids, change it in memory, and then
 * update it through a newly opened connection. The mode setter reads any existing record for an
 * entity and either inserts a new one or overwrites its fields. Every write ends with the same
 * connection call before the using block disposes the connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____;
using WelreLio._xxxxxx__x_xxxxx__xxx__;


namespace WelreLio.___xxxx____x___x___xx_x_;

public partial class __xx_______x_xx__x_x____ : IClientLogic
{
	/// <summary>
	/// Single throws unless exactly one cached entry matches both ids, so the key must identify one
	/// entry. The delegate changes that in-memory object before the object is written.
	/// </summary>
	public void _x___x_xx_x_x__x____xxxx(_x_xxx_xxx_x_xx__xx____ key, Action<__xxxxx___x___xx___xxx_> modify)
	{
		__xxxxx___x___xx___xxx_ entry = __xxx_x_xx______xxx_xxx.Single((__xxxxx___x___xx___xxx_ item) => item._xx___xx_xx_xxxx__x__xx_ == key.___x__xxx_xxx_x_x_xxxxxx && item.__xx_x__x__xxx__xxxxx__x == key._x_x__x__x_______x__x__x);
		modify(entry);
		using __xxx___xxxx___xxxxxxx._xx_x_x___x_x_x_xx_x__x connection = __xx____x_x__x_xxx__xx__.______xxx_xxxx_x_x_xx__();
		connection._xxx____xx__x____xx__(entry);
		connection._x_x_xxxx___x__xx__x_x();
	}

	/// <summary>
	/// This uses the same lookup and the same exactly-one rule as the method above, but changes
	/// only the timestamp field.
	/// </summary>
	public void _____xxxx_xxx__x__xx_(_x_xxx_xxx_x_xx__xx____ key, DateTime timestamp)
	{
		__xxxxx___x___xx___xxx_ entry = __xxx_x_xx______xxx_xxx.Single((__xxxxx___x___xx___xxx_ item) => item._xx___xx_xx_xxxx__x__xx_ == key.___x__xxx_xxx_x_x_xxxxxx && item.__xx_x__x__xxx__xxxxx__x == key._x_x__x__x_______x__x__x);
		entry._xx____xx__x_x_x___xxxx = timestamp;
		using __xxx___xxxx___xxxxxxx._xx_x_x___x_x_x_xx_x__x connection = __xx____x_x__x_xxx__xx__.______xxx_xxxx_x_x_xx__();
		connection._xxx____xx__x____xx__(entry);
		connection._x_x_xxxx___x__xx__x_x();
	}

	/// <summary>
	/// The owner and brain lookups are chained with no checks, and both out values come from the
	/// same settings object.
	/// </summary>
	public void _x___x___xxx_x______xx_x(Guid ownerId, Guid brainId, out string settingValue, out string @required)
	{
		__x_x_x_xxx_x__xxx__xx brainSettings = _xx_x_xxx__xx_xxxxx___(ownerId)._x____x___xxx_xxx__xx__(brainId).BrainSettings;
		settingValue = brainSettings.__x__x_x_xx___xx_x_x__x_;
		@required = brainSettings._xx__xxx____x______x_xx_;
	}

	/// <summary>
	/// Both overloads forward to the private upsert. This one splits the key into its two ids.
	/// </summary>
	public void __xx___xxx____xxx_xx_xxx(_x_xxx_xxx_x_xx__xx____ key, _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx__x__xx__x__x_____ mode)
	{
		___x_xx______xx_______x(key.___x__xxx_xxx_x_x_xxxxxx, key._x_x__x__x_______x__x__x, mode);
	}

	public void __xx___xxx____xxx_xx_xxx(Guid entityId, Guid targetId, _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx__x__xx__x__x_____ mode)
	{
		___x_xx______xx_______x(entityId, targetId, mode);
	}

	private void ___x_xx______xx_______x(Guid entityId, Guid targetId, _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx__x__xx__x__x_____ mode)
	{
		using __xxx___xxxx___xxxxxxx._xx_x_x___x_x_x_xx_x__x connection = __xx____x_x__x_xxx__xx__.______xxx_xxxx_x_x_xx__();
		// The code below treats null here as having no record for the entity yet.
		_x___x__xx_____xx_x__x_ record = _x__x___xxx__x_x_x__x_xx(connection, entityId, null, false);
		// In the one listed mode the content is the empty string and targetId is ignored. In any
		// other mode the content is the Guid's text, for example
		// 00000000-0000-0000-0000-000000000000.
		string content = ((mode == _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx__x__xx__x__x_____._x_x__x_x_xxxxxxxx_x_xxx) ? "" : targetId.ToString());
		if (record == null)
		{
			// A new record gets the entity id, mode and content and is inserted once.
			record = new _x___x__xx_____xx_x__x_
			{
				___xx__x_xxx_xx____xxx_x = entityId,
				_x_x__x__x__xx__x___x___ = mode,
				_xx__xx___x___x__x_x_xx_ = content
			};
			connection.____xx___xxxxxxxxxxxx_x_(record);
		}
		else
		{
			// An existing record keeps its identity, and only mode and content are replaced.
			// Repeated calls for an entity whose record is found therefore update that record
			// instead of adding another.
			record._x_x__x__x__xx__x___x___ = mode;
			record._xx__xx___x___x__x_x_xx_ = content;
			connection._xxx____xx__x____xx__<_x___x__xx_____xx_x__x_>(record);
		}
		connection._x_x_xxxx___x__xx__x_x();
	}

	/// <summary>
	/// These static fields are set once when the type initializes, each from the string helper
	/// applied to two literals.
	/// </summary>
	private static readonly _x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger _xx_x__xx__xx_xx__xx_x__ = _x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(___xx_xx__x____x_xxxxx_("\u008C·\u0083¯\u0086\u009Ajd?[sOHZOl\n<>;\u000B\u0018?\u0015æáì", "¸°ªÄ§\u008Dâ_êã\\Ö"));

	private static readonly string ____xx__xx_x_xxxxxx_x_ = ___xx_xx__x____x_xxxxx_("\u001C\u001D0:P\u000F³¸¶¥ëÎ\u009BÓÏ¶þüÿåÅÉ\u00A0Ý", "");

	private static readonly Regex ___x_xx___xxxxxxxx___xx = new Regex(___xx_xx__x____x_xxxxx_("", "íUö|\u0080gô\r+~\u0019ÎÚ"));

	private static readonly Regex _xx_xx__x___xx____x__x = new Regex(___xx_xx__x____x_xxxxx_("", ""));

	public static readonly string _x___x__x__x__x__x__xx__ = ___xx_xx__x____x_xxxxx_("", "`&Q\u0001£Jp=R\u0013");

	public static readonly string _xx____x_xxx__xxx_x___xx = ___xx_xx__x____x_xxxxx_("ËâëöÁÃúÞµ\u008E¥¾º\u00A0\u009E\u0081\u0095pVSvpQ~VT %*\u00102\u0008\u000F\u0017\u000B", "");

	public static readonly string _x___x_xxx_x_xxxx_x_xx = ___xx_xx__x____x_xxxxx_("", "ÍgÓÈü®×deÄ¦");

	private static readonly string ___xxx___xxx_x____xx = _xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.BrainExtension;

	/// <summary>
	/// Static, so one flag is shared by all instances. It starts false.
	/// </summary>
	private static bool _xx_x_xx_xxx_xx______xxx = false;

	/// <summary>
	/// The exception carries a list of integer pairs and a list of integers. The constructor stores
	/// the given list references without copying them.
	/// </summary>
	private class ___x_xxx_x__x_x___x__x : Exception
	{
		public readonly List<Tuple<int, int>> ________x_x__x_x_xx_xx__;

		public readonly List<int> ____x_x_xxx_x__xx_xx__x;

		public ___x_xxx_x__x_x___x__x(List<Tuple<int, int>> ranges, List<int> indexes)
		{
			________x_x__x_x_xx_xx__ = ranges;
			____x_x_xxx_x__xx_xx__x = indexes;
		}
	}
}
