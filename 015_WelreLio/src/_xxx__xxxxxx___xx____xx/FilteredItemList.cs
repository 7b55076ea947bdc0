using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	public abstract class FilteredItemList : _x_x_x___xxxxxxxxxxx_x_x
	{
		protected int ___x__xx_xxx_xx_x_x__xxx;
		protected _xxxx______x__xx___xxxxx ____x_xxxxxx_xxx;
		protected _xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx ____xx_xxx_xxx_xxx_x__;
		protected List<_xxxx______x__xx___xxxxx> ___xxx___xx______x__xx_x;
		protected bool _x____xxxxx___xxx___x___;

		protected abstract bool _x______x___x_xx_x__xxx(___xxxxx_x_xx___xx__xx_ entry);

		protected abstract _xxx____x_x__xxx__x__xx_ __xxxx_x_x_x__xxxxx___ { get; }

		public FilteredItemList(Widget parent, Rectangle bounds, WindowFrame frame, _xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx mode, string caption) :
			base(parent, bounds, frame, mode, null, true, caption, true, true, true)
		{
			____xx_xxx_xxx_xxx_x__ = mode;
		}

		public bool _xxxxxx__xxxxx_xxxxxx__x
		{
			get
			{
				return ___xxx___xx______x__xx_x.Count == 0;
			}
		}

		static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

		protected override void _xx_xxx__x_x___x___xxxxx()
		{
			ApplyFilter(_x_xxx_xxx__x___xxx___x_.Text.ToLower());
		}

		void ApplyFilter(string filter)
		{
			var result = new List<_xxxx______x__xx___xxxxx>();
			var exactMatch = filter.EndsWith(Decode("6", "\"ö=¿2øþ\u000Cµ"), StringComparison.OrdinalIgnoreCase);
			filter = filter.Trim();
			if (filter.Length == 0)
			{
				__xx__x_____x__x_xxx_x(___xxx___xx______x__xx_x);
				return;
			}
			var ancestorLevel = int.MaxValue;
			_xxxx______x__xx___xxxxx lastMatch = null;
			for (int i = ___xxx___xx______x__xx_x.Count - 1; i >= 0; i--)
			{
				var include = false;
				var item = ___xxx___xx______x__xx_x[i];
				var matched = false;
				if (item._xxxxxxxx___xx_xxxx___xx == Guid.Empty)
				{
					include = true;
					if (item._xx_xx_xxx___xx____x_x_ == _xxx__x__xx__x_xx_x_x_x._xx__x_____x___xxxxxxxxx && _x____xxxxx___xxx___x___)
						include = false;
				}
				else
				{
					if (exactMatch)
						include =
							item._x__x_x_x___x____x____x_.ToLower().Contains(filter + Decode("\u001D", "Òòë\u008Bü")) || item._x__x_x_x___x____x____x_.ToLower().Equals(filter);
					else
						include = item._x__x_x_x___x____x____x_.ToLower().Contains(filter);
					if (include)
					{
						lastMatch = item;
						matched = true;
					}
				}
				include = include || item.__xx_____xxxxxxx___x__.HasValue && item.__xx_____xxxxxxx___x__.Value == ancestorLevel;
				if (matched)
				{
					var descendants = GetDescendants(item);
					foreach (var descendant in descendants)
						result.Remove(descendant);
					descendants.Reverse();
					result.AddRange(descendants);
				}
				if (include)
				{
					result.Add(item);
					if (item.__xx_____xxxxxxx___x__.HasValue)
						if (item.__xx_____xxxxxxx___x__.Value > ___x__xx_xxx_xx_x_x__xxx)
						{
							ancestorLevel = item.__xx_____xxxxxxx___x__.Value - 1;
							continue;
						}
					ancestorLevel = int.MaxValue;
				}
			}
			result.Reverse();
			var selectedIndex = result.IndexOf(lastMatch);
			if (selectedIndex == -1 && ____x_xxxxxx_xxx != null && result.IndexOf(____x_xxxxxx_xxx) != -1)
				selectedIndex = result.IndexOf(____x_xxxxxx_xxx);
			if (result.Count == 0)
				result.Add(new _xxxx______x__xx___xxxxx(_xxx____x_x__xxx__x__xx_.__x_xxx_xx___xx_xxx_x__x, _xxx__x__xx__x_xx_x_x_x._xx_xx__x__x_xxx_xxxxx, __x_xxx__xxxxx_x_x_x__x.__x___xx__x_x_xxxxxxx_xx, default(__x__xx_xxxxx__xx_x_x__x))
				{
					_x___xxxx_x_______x_ = _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "\u0093é§ô¾\u0088"), 0, false)
				});
			__xx__x_____x__x_xxx_x(result);
			if (selectedIndex != -1)
				_xx_xxx__xx_xx_x__x__xx(_xx_x_x_xxxxxx__x_x_[selectedIndex]);
		}

		List<_xxxx______x__xx___xxxxx> GetDescendants(_xxxx______x__xx___xxxxx parent)
		{
			var index = ___xxx___xx______x__xx_x.IndexOf(parent);
			if (index == -1)
				throw new Exception(Decode("ÅÙÄÊ\u008C¸¶·¥\u0089\u009B\u0097Ýl\u007F3tN\\\u000FUR*?30\u000E\u0002\nU\u0015íªýñìÒéÕÏ£", "Ö£Î`¨²\u0080\u0017ó¿"));
			var parentLevel = ___xxx___xx______x__xx_x[index].__xx_____xxxxxxx___x__;
			if (parentLevel == null)
				parentLevel = ___x__xx_xxx_xx_x_x__xxx;
			var descendants = new List<_xxxx______x__xx___xxxxx>();
			for (int i = index + 1; i != ___xxx___xx______x__xx_x.Count; i++)
			{
				var level = ___xxx___xx______x__xx_x[i].__xx_____xxxxxxx___x__;
				if (level == null || level.Value <= parentLevel.Value)
					break;
				descendants.Add(___xxx___xx______x__xx_x[i]);
			}
			return descendants;
		}

		protected void __x_x___x_xxxxxxx__x_xx(List<_xxxx______x__xx___xxxxx> items, List<_x_x_xxx__xx__x_xxx_x___.__x_xx_x_____xxxxx_xxx<___xxxxx_x_xx___xx__xx_>> nodes, int level)
		{
			foreach (var node in nodes)
			{
				var item = new _xxxx______x__xx___xxxxx(__xxxx_x_x_x__xxxxx___, _xxx__x__xx__x_xx_x_x_x._xx_xx__x__x_xxx_xxxxx, __x_xxx__xxxxx_x_x_x__x._x_____xxx_x__xx__xx_xx, default(__x__xx_xxxxx__xx_x_x__x));
				item._x__x_x_x___x____x____x_ = node._x_xxxx__xxxx____x_x._xxx___x_x___x__x_xxxx_x;
				if (node._x_xxxx__xxxx____x_x._xx__xxx_x_x_____xx_____ != null)
					item.__x____x_xx______xx_xxxx = _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(node._x_xxxx__xxxx____x_x._xx__xxx_x_x_____xx_____.Value);
				if (node._x_xxxx__xxxx____x_x._xxxxxx_x___x_xx___xxxx != null)
					item._xxx_xxxxx_xxxxxxxxx__x_ = _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(node._x_xxxx__xxxx____x_x._xxxxxx_x___x_xx___xxxx.Value);
				if (node._x_xxxx__xxxx____x_x.___x__x__x__xxxx_xxx__x_._x___xx______xxx__xx_ == (_x__xx_xxxx_x___x__x__x)2)
					item.___xxxx__xxx__x__xxxxxx_ = node._x_xxxx__xxxx____x_x.___x__x__x__xxxx_xxx__x_._x__x_xx__x_x_xx_x__xx_;
				else if (node._x_xxxx__xxxx____x_x.___x__x__x__xxxx_xxx__x_._x___xx______xxx__xx_ == (_x__xx_xxxx_x___x__x__x)1)
					item._x_x___xxx__x_xx_x__x___ = node._x_xxxx__xxxx____x_x.___x__x__x__xxxx_xxx__x_._x__x_xx__x_x_xx_x__xx_;
				item._x___xxxx_x_______x_ = item._x__x_x_x___x____x____x_;
				item._xxxxxxx__xxxxx______x__ = node._x_xxxx__xxxx____x_x.Kind;
				item.__xx_____xxxxxxx___x__ = level;
				item._xxxxxxxx___xx_xxxx___xx = ((EntityBase)node._x_xxxx__xxxx____x_x).Id;
				if (__xxxx_x_x_x__xxxxx___ == _xxx____x_x__xxx__x__xx_._x__xxx__xxx__x_xxx_x_xx || __xxxx_x_x_x__xxxxx___ == _xxx____x_x__xxx__x__xx_.____xxx_xx_xxxx_xx_xxx__)
					item._x_____xxx___x__x_xxxx_x = _x______x___x_xx_x__xxx(node._x_xxxx__xxxx____x_x);
				items.Add(item);
				__x_x___x_xxxxxxx__x_xx(items, node.__xxx__x_xxxxx____xx_xxx, level + 1);
			}
		}
		
		protected readonly static _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger _x_x__xx___xx_xx__xxx_ = _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(Decode("ÉÌÎðË¡®\u00A0û\u0098\u0086\u0099\u009A\u008Cow ]uFXPJ\\.$7:\u000E=\u0018\u0018\u000BâäçéñÇßÙË¡¹", "\u0090^HfË+u"));
	}
}
