using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using static Ixlerio._xxxxx_____x_x_x_xx_____._xxxxx_xx____x_x____;
using static Ixlerio._xxxxx_____x_x_x_xx_____._______xxx__x___x___x___x_;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__xx_xxxxx_xx___xxxx__xx;
using static Ixlerio._xxxxx_____x_x_x_xx_____._x_xx___x_xxxxxxxxxx;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__xxxx_x_xxxx__xx____x;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__xxxx___x__x___x_x_;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__xxxx_xxx_x_xx_x_x__xx;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__xxxxxxx____x_xxx__x;
using static Ixlerio._xxxxx_____x_x_x_xx_____._xxxx__x________x__x_;
using static Ixlerio._xxxxx_____x_x_x_xx_____._x_xx_xx_x__x_x_____x;
using static Ixlerio._xxxxx_____x_x_x_xx_____._xxx_xx_x_x_xx__xx__x;
using static Ixlerio._xxxxx_____x_x_x_xx_____._______x_xxxxx_xxx_xx;
using static Ixlerio._xxxxx_____x_x_x_xx_____.___x_xx_xx__xxx___x___x__x_x;
using static Ixlerio._xxxxx_____x_x_x_xx_____._____xx___xxx__xxx_x_x;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__x_xx_xx_xx___x_______x;
using static Ixlerio._xxxxx_____x_x_x_xx_____.____xx_x_xx_x_x_xx__;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__xxx_xxx_x_x_xx_____;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__xxxxx_x_xx_xx__xxx;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__xxxx___x_xxx__xx_x;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__xx_x_x_x__xxx__xx_xx;
using static Ixlerio._xxxxx_____x_x_x_xx_____._____x_x__xxx__x_x_x;
using static Ixlerio._xxxxx_____x_x_x_xx_____._x__x__xx_x_x___x_xx;
using static Ixlerio._xxxxx_____x_x_x_xx_____._x_xxx_x__x_xxx___xx;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__xx_x__xxx_xx__x;
using static Ixlerio._xxxxx_____x_x_x_xx_____._______xx___x_x_xx_x_;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__x_xxxx___xx__x;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__xx_xx_____x_xxx_x_;
using static Ixlerio._xxxxx_____x_x_x_xx_____.___x_xxx_x__xx_x_xx_;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__xxx___xx___x_x_xx_;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__xx___xx_x_xxxx__;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xxx_xxxxx__;
using static Ixlerio._xxxxx_____x_x_x_xx_____.____xxx__xx_xx____x;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__xxx_x_xx___x_x___;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__xxx_xxxxxx__xx;
using static Ixlerio._xxxxx_____x_x_x_xx_____._x_x____x__x_____;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__x_x_xx_x__x_xxx;
using static Ixlerio._xxxxx_____x_x_x_xx_____.____xx__x_x_xxx_x_;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__x_x_x_xxx___x;
using static Ixlerio._xxxxx_____x_x_x_xx_____.___xxx_x_xx__x_x_x;
using static Ixlerio._xxxxx_____x_x_x_xx_____.___xx_x__x___xx_x;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__x_xx_xx___xxx__x__x;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__xxxx__x___xx____x;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__x___xxx_x__x____x;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__x___xxxx_xx___x;
using static Ixlerio._xxxxx_____x_x_x_xx_____._xx___x_x_xx___x_xxx;
using static Ixlerio._xxxxx_____x_x_x_xx_____._x_x__xx___xxxxx_x;
using static Ixlerio._xxxxx_____x_x_x_xx_____.__xxxxx_____xx_x_x_;
using static Ixlerio._xxxxx_____x_x_x_xx_____.____x_x_xx__x____x_x;
using xxxxx.x._xxx__x_x__;

namespace Ixlerio._xxxxx_____x_x_x_xx_____
{
	/// <summary>
	/// <para>
	/// The code panel text, along with its command creator and other support.
	/// </para>
	/// </summary>
	public partial class _x__xx_______x_x______xx
	{
		public readonly object _xxxxx____x_xxxxx____x_ = new object();
		private List<string> _x_x__x__x__x___x_xxxx_ = new List<string>();
		private List<_x__xx_______x_x______xx._______x_xxx___xx_xxx_> __x__x___x_x___xx____x__ = new List<_x__xx_______x_x______xx._______x_xxx___xx_xxx_>();
		private List<_x__xx_______x_x______xx._x_x___xx__x_xxxxxxxx__> _x_xxx__xx_xxxx_xxxx = new List<_x__xx_______x_x______xx._x_x___xx__x_xxxxxxxx__>();
		private Queue<_xx__xx___x_x__x_xxx___x> ___x_____xx__xxx_x_xx_xx = new Queue<_xx__xx___x_x__x_xxx___x>();

		/// <summary>
		/// <para>
		/// Tracks the placed codes along with their region.
		/// </para>
		/// </summary>
		private Dictionary<Guid, _x__xx_______x_x______xx.__xx_x_x__x___x_____x__> ____x_x_x_x__x_xx____x = new Dictionary<Guid, _x__xx_______x_x______xx.__xx_x_x__x___x_____x__>();

		private Regex _x_xxx___xx_x___x__x_x__ = new Regex(string.Concat(new string[]
		{
			__xxxxx_x__x_x__x_x_xx_("\u0082¶¼²´½¿Ä\u0085\u0089|`v'", "Ï\u009DvÚ\u0087äy"),
			__xx_x__xx_x_x___xx,
			__xxxxx_x__x_x__x_x_xx_("%<}MGDk\u0013#->3\r\u00113L!Ó¡ºÂþ", "R±¾J6Ýå\u001Ad#9"),
			__xx_x__xx_x_x___xx,
			__xxxxx_x__x_x__x_x_xx_("", "¥í\"ò}&\u0088.²"),
			__xx_x__xx_x_x___xx,
			__xxxxx_x__x_x__x_x_xx_("[&=2^\u0001SXR*>\u000F`=?E^&Ú", "+\u008B÷W¬«¬\u0095ìÑü"),
			__xx_x__xx_x_x___xx,
			__xxxxx_x__x_x__x_x_xx_("1XS¨ôó¾ÿÅÈÙÞ²¨»»¸¿Ç\u0092\u0097lh|I&\u007F}\u001B\u0010d\u0018", "\u0091UÅ¿}Wå\u009ENpÎo0Èn"),
			__xx_x__xx_x_x___xx,
			__xxxxx_x__x_x__x_x_xx_("S>5\n\u0003\u001A", "%R\u009Fö1s\u0018"),
			__xx_x__xx_x_x___xx,
			__xxxxx_x__x_x__x_x_xx_("Ý¶", "")
		}));

		private readonly object _xxxxxxxx__x___x___x_x_x = new object();
		private List<int> _x_x___________xxxx__ = new List<int>();

		private readonly string __x___x_x_x_xxxxx_xx_xx = string.Concat(new string[]
		{
			__xxxxx_x__x_x__x_x_xx_("Ó", ""),
			_xxxx__xx_xxx__xx____xxx,
			__xxxxx_x__x_x__x_x_xx_("", "É«¿6±°ÉãND¯_\u000EÄ"),
			_xxxx__xx_xxx__xx____xxx,
			__xxxxx_x__x_x__x_x_xx_("Á", "")
		});

		private readonly string _x_x_x_xx_x__x_xx____xx = __xxxxx_x__x_x__x_x_xx_("", "Ñý@\u008Cxédð\u001F");

		private readonly string _xxx_xxx_x_x__x_xx____xx = string.Concat(__xxxxx_x__x_x__x_x_xx_("¨´Ò\u0097", "j\nUÊü\u0007n"), _xxxx__xx_xxx__xx____xxx, __xxxxx_x__x_x__x_x_xx_(".i\u001E", "Ö¨BPÇÎÆ"));

		private readonly string ______xx___xx__xx_xxx = string.Concat(__xxxxx_x__x_x__x_x_xx_("a", "#!d¶ç\u0097V&"), _xxxx__xx_xxx__xx____xxx, __xxxxx_x__x_x__x_x_xx_("ø", "Á_ºèõìI"));

		private readonly string _xxxx___x__x__x_x_xxx = string.Concat(__xxxxx_x__x_x__x_x_xx_("ä½\u0094ÂÊ", ""), _xxxx__xx_xxx__xx____xxx);

		private ___xxx_xx_xxxxxx__x_xxx[] __x_x_x___xx_xx___xx_ = new ___xxx_xx_xxxxxx__x_xxx[]
		{
			___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__,
			___xxx_xx_xxxxxx__x_xxx._x_xxxx_x__x__x__xx_x__,
			___xxx_xx_xxxxxx__x_xxx.__xxx_____xxx_xxxxx_x_xx,
			___xxx_xx_xxxxxx__x_xxx._x_xx_______x_xxxxx__,
			___xxx_xx_xxxxxx__x_xxx.___xxxx_xxx_x_xx_x_x__xx,
			___xxx_xx_xxxxxx__x_xxx._____xxx___xx_x_x_x____,
			___xxx_xx_xxxxxx__x_xxx.____x_xx_xx__xxxxx_xxxx_,
			___xxx_xx_xxxxxx__x_xxx._____xxx_x__x__xx_xxxx
		};

		private Dictionary<___x_xx__x__xx_xx_x_x_xx, HashSet<__xxx__xx______x_____>> _x_x_x_xxx_x_x_x_x___x = new Dictionary<___x_xx__x__xx_xx_x_x_xx, HashSet<__xxx__xx______x_____>>();

		/// <summary>
		/// <para>
		/// Drives command creation and clean-up.
		/// </para>
		/// </summary>
		public _x__xx_______x_x______xx(__x_x__x_x__xxxxx___x mode, bool option)
		{
			_xx______xxx_x______x__ = Guid.NewGuid().ToString();
			_xxx_x___xx__x__xxxx_x_ = mode;
			_x_xxx_xx_x_xxx_x___ = option;
			_x_x__xxx_xxxx_x__x__xx_ = new _x_x_xx_xx_x___xx_x__xx_(this);
			_xxxxxx_x__xxx__x_();
			_x__xxxxx____xx_xx_x_xx += _xx_xxxxx_x____x_xxx_x__;
			_xxxxxxxxx_xx__x__xx_x += _x_____x__x_x_xx____xx__;
			___x_xx__x_x_xxx_xxxxxxx += _xxxx_xxxx__x__xxxxx_x_;
			_xxx_x__x__xx_x_xxxxx__x += _____x_xxx___x___x__xx__;
		}

		#region General

		/// <summary>
		/// <para>
		/// The number of lines.
		/// </para>
		/// </summary>
		public int __x_x_x_xxxx_x_______
		{
			get
			{
				return _x_x__x__x__x___x_xxxx_.Count;
			}
		}

		/// <summary>
		/// <para>
		/// The identifiers of the placed codes.
		/// </para>
		/// </summary>
		public List<Guid> ___x___x__x_x_______xx
		{
			get
			{
				return ____x_x_x_x__x_xx____x.Keys.ToList();
			}
		}

		/// <summary>
		/// <para>
		/// Resets the module.
		/// </para>
		/// </summary>
		public void _xxxxxx_x__xxx__x_()
		{
			_x_x__x__x__x___x_xxxx_.Clear();
			_x_xxx__xx_xxxx_xxxx.Clear();
			____x_x_x_x__x_xx____x.Clear();
			___x_xxx_____xxxxxx_xxx_(0, default(Guid?));
			_xxxxx_xxxx_xx_xxxx__xx_?.Invoke(this,
				_xx__xx___x_x__x_xxx___x._xx_x_xxx__xxx____xxxx(_x___x_xx_xx__x__xx_____(_x_xx___x_x_x___x_xxx_x),
					_xx__xxxx___xxx___x_xx_));
			_x_x__xxx_xxxx_x__x__xx_.___x___x_x_x__xxxx_xx_();
			___x_____xx__xxx_x_xx_xx.Clear();
			__x__x___x_x___xx____x__.Clear();
			_x__xxxxx____xx_xx_x_xx?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// <para>
		/// Invoked to get the text ranges of a line.
		/// </para>
		/// <param name="lineIndex">The line to split into ranges.</param>
		/// </summary>
		internal List<_x___x_x_x_x_xxx___xx> _x__x_xxx__xx__xxx____x_(int lineIndex)
		{
			var bounds = new List<__xxx__xx______x_____>();
			string line = _x_x__x__x__x___x_xxxx_[lineIndex];
			int commandIndex = line.IndexOf('\uF400');
			int endIndex = line.IndexOf('\uF406');

			if (commandIndex == -1 && endIndex == -1)
			{
				bounds.Add(new __xxx__xx______x_____(lineIndex, 0));
				bounds.Add(new __xxx__xx______x_____(lineIndex, line.Length));
			}
			else
			{
				bool rangeOpen = commandIndex == -1;

				if (rangeOpen)
					bounds.Add(new __xxx__xx______x_____(lineIndex, 0));

				for (int index = 0; index < line.Length; index++)
				{
					if (line[index] == '\uF400')
					{
						bounds.Add(new __xxx__xx______x_____(lineIndex, index + (rangeOpen ? 0 : 1)));
						rangeOpen = !rangeOpen;
					}
					else if (line[index] == '\uF406')
					{
						if (rangeOpen)
							bounds.Add(new __xxx__xx______x_____(lineIndex, index));
						rangeOpen = false;
						break;
					}
				}

				if (rangeOpen)
					bounds.Add(new __xxx__xx______x_____(lineIndex, line.Length));
			}

			var ranges = new List<_x___x_x_x_x_xxx___xx>();

			for (int index = 0; index < bounds.Count; index += 2)
			{
				ranges.Add(new _x___x_x_x_x_xxx___xx(bounds[index], bounds[index + 1]));
			}

			return ranges;
		}

		/// <summary>
		/// <para>
		/// Invoked to check whether the placed code covers no text.
		/// </para>
		/// </summary>
		public bool _______xx__x_xx__x___(Guid id)
		{
			__xxx__xx______x_____ start, end;
			___xxxxxx_x_xxxx_xxx_xx_(id, false, out start, out end);
			return start == end;
		}

		public string _x_xxxxxx_x_x_x_xxx(Guid id)
		{
			return ____x_x_x_x__x_xx____x[id]._xx__xxxx_xx___xx_x_xx_x;
		}

		public string _x_xxxxxx_x_x_x_xxx(__xxx__xx______x_____ position)
		{
			return _x_xxxxxx_x_x_x_xxx(___x_x_x______xxx__xxx_(position));
		}

		public int _____x__x_xx_x__xxxx___(Guid id)
		{
			return ____x_x_x_x__x_xx____x[id]._xxx_xxx_xxx_xxxx__x__x;
		}

		public int _xxxx_x_xx___x_______x_x(Guid id)
		{
			return ____x_x_x_x__x_xx____x[id].____x_x_xxx__x_xx_x_x_xx;
		}

		public bool _xx_x_xxxx__xxx_xxxx__x(Guid id)
		{
			return ____x_x_x_x__x_xx____x[id]._xxxx_x__xx__x_x_x___x__;
		}

		/// <summary>
		/// <para>
		/// Invoked to strip the command markers from the text.
		/// </para>
		/// <param name="text">The text to strip.</param>
		/// </summary>
		internal string _xxxxx__xx_xxx___x_xx__(string text)
		{
			text = text.Replace(_x_xxxxx___xx___x___x___, "");
			text = text.Replace(___xx_xx_xxx_xx___x__x_, "");
			return text;
		}

		/// <summary>
		/// <para>
		/// Invoked to parse the declaration of a line.
		/// </para>
		/// <param name="lineIndex">The index to parse.</param>
		/// </summary>
		private _x__xx_______x_x______xx._______x_xxx___xx_xxx_ _xxx_xx___xx___x__(int lineIndex)
		{
			if (_x_x_x_xxxx_xxx_xxx_x__x)
				return null;

			var text = _xxxxx__xx_xxx___x_xx__(_xx_____xxx_x_x_x_x____x(lineIndex));

			if (_________x_xx_xx_x____x_._x__x__xxxxxx_____xxxxx_(text))
			{
				return new _x__xx_______x_x______xx._______x_xxx___xx_xxx_(
					_x__xx_______x_x______xx._x__x_x______x_x__x_xx_.___xxxx__xx__x_xxxx____, 0, lineIndex);
			}

			if (_________x_xx_xx_x____x_._x_xxxx__x_xxx__x_xx_x_(text))
			{
				return new _x__xx_______x_x______xx._______x_xxx___xx_xxx_(
					_x__xx_______x_x______xx._x__x_x______x_x__x_xx_._x_xxxxx____x__xxxx____x, 0, lineIndex);
			}

			var level = _________x_xx_xx_x____x_.__x_xx_____x_x_x__xxx(text);

			if (level != 0)
			{
				return new _x__xx_______x_x______xx._______x_xxx___xx_xxx_(_x__xx_______x_x______xx._x__x_x______x_x__x_xx_.__x_x_xx_x_xx______, level,
					lineIndex);
			}

			int value;

			if (_________x_xx_xx_x____x_._xx_____x__x___x___x_(text, out value))
			{
				return new _x__xx_______x_x______xx._______x_xxx___xx_xxx_(_x__xx_______x_x______xx._x__x_x______x_x__x_xx_.__xx___x__xxx__xx__x__x,
					value, lineIndex);
			}

			if (_xxxxxxx__x__xx_x_xxx___(text))
				return new _x__xx_______x_x______xx._______x_xxx___xx_xxx_(
					_x__xx_______x_x______xx._x__x_x______x_x__x_xx_.___xx__xxxxxxx___x__xxxx, 0, lineIndex);

			return null;
		}

		#endregion
		#region Event Processing

		/// <summary>
		/// <para>
		/// Invoked to generate the commands.
		/// </para>
		/// <param name="sender">Ignored.</param>
		/// <param name="args">Ignored.</param>
		/// </summary>
		private void ___x__xx_xx______xx___x_(object sender, EventArgs args)
		{
			__xx__x_x__x_xx____x__?.Invoke(sender, args);
		}

		/// <summary>
		/// Invoked whenever the codes were changed so we can update the content.
		/// </summary>
		/// <param name="sender">Ignored.</param>
		/// <param name="args">Ignored.</param>
		private void _xx_xxxxx_x____x_xxx_x__(object sender, EventArgs args)
		{
			_x_x__xxx_xxxx_x__x__xx_.___x___x_x_x__xxxx_xx_();
			__x__x___x_x___xx____x__.Clear();

			if (_xxx_x___xx__x__xxxx_x_ == __x_x__x_x__xxxxx___x._____xx_x_____x_xxxx_xx_)
			{
				int lineIndex = 0;

				while (lineIndex < __x_x_x_xxxx_x_______)
				{
					int blockStart;
					var blockLines = _xx_x__x__x_________xxx(lineIndex, out blockStart);

					if (blockStart != lineIndex)
						throw new Exception(__xxxxx_x__x_x__x_x_xx_("²ij}xCE\u0010RL7#!z\u0011\t\u001D\u0005\u0014êì²õÉÉËÆ", "¾¬ÄÎV"));

					var declaration = _xxx_xx___xx___x__(lineIndex);

					if (declaration != null)
					{
						__x__x___x_x___xx____x__.Add(declaration);
					}

					lineIndex += blockLines.Count;
				}

				_xx_x_xx_x_xx__xxxx_x_xx();
			}
		}

		/// <summary>
		/// <para>
		/// Invoked whenever lines were inserted.
		/// </para>
		/// <param name="sender">Ignored.</param>
		/// <param name="args">The inserted lines.</param>
		/// </summary>
		private void _____x_xxx___x___x__xx__(object sender, _xx_xxxx___xxx_x__x____ args)
		{
			if (_xxx_x___xx__x__xxxx_x_ == __x_x__x_x__xxxxx___x.__x__x_xxx_xx__xx____xx_)
				return;

			____xx_x_____x_x__xx___x(args.___x_x_x_xx___xx__xx____, args.___x___x______x_x_xxx_x);
		}

		/// <summary>
		/// <para>
		/// Invoked whenever lines were removed.
		/// </para>
		/// <param name="sender">Ignored.</param>
		/// <param name="args">The removed lines.</param>
		/// </summary>
		private void _xxxx_xxxx__x__xxxxx_x_(object sender, _xx_xxxx___xxx_x__x____ args)
		{
			if (_xxx_x___xx__x__xxxx_x_ == __x_x__x_x__xxxxx___x.__x__x_xxx_xx__xx____xx_)
				return;

			for (int lineIndex = args.___x_x_x_xx___xx__xx____; lineIndex < args.___x_x_x_xx___xx__xx____ + args.___x___x______x_x_xxx_x; lineIndex++)
			{
				___xx_______xxxxx__xx |= ___xx__x___xx__xxxx___x(lineIndex);
			}

			____xx_x_____x_x__xx___x(args.___x_x_x_xx___xx__xx____, -args.___x___x______x_x_xxx_x);
			__xx____xxx_xxx__x__xxx();
		}

		/// <summary>
		/// <para>
		/// Invoked whenever we want to refresh the content.
		/// </para>
		/// </summary>
		private void __xx____xxx_xxx__x__xxx()
		{
			if (_____x_x_x_xxx_xx__xx___)
			{
				_xxxxx__xx_xx_x___x__x_x();
			}

			if (___xx_______xxxxx__xx)
			{
				_xx_x_xx_x_xx__xxxx_x_xx();
			}
		}

		/// <summary>
		/// Invoked whenever lines were changed, to refresh their declarations and renumber the lists.
		/// </summary>
		/// <param name="sender">Ignored.</param>
		/// <param name="args">The changed lines.</param>
		private void _x_____x__x_x_xx____xx__(object sender, _xx_xxxx___xxx_x__x____ args)
		{
			if (_xxx_x___xx__x__xxxx_x_ == __x_x__x_x__xxxxx___x.__x__x_xxx_xx__xx____xx_)
				return;

			var renumber = false;
			var renumberFrom = -1;
			var lineIndex = args.___x_x_x_xx___xx__xx____;
			var renumberNext = _x__x_xx____xxxxxxxxx(lineIndex);

			int blockStart;
			var blockLines = _xx_x__x__x_________xxx(lineIndex, out blockStart);

			for (int index = blockStart; index < blockStart + blockLines.Count; index++)
			{
				___xx_______xxxxx__xx |= ___xx__x___xx__xxxx___x(index);
			}

			lineIndex = blockStart;

			var isNumbered = false;
			var isTable = false;
			var declaration = _xxx_xx___xx___x__(lineIndex);

			if (declaration != null)
			{
				__x__x___x_x___xx____x__.Add(declaration);
				_____x_x_x_xxx_xx__xx___ = true;
				___xx_______xxxxx__xx = true;
				isNumbered = declaration._x_x______x____xx_______ == _x__xx_______x_x______xx._x__x_x______x_x__x_xx_._x_xxxxx____x__xxxx____x;
				isTable = declaration._x_x______x____xx_______ == _x__xx_______x_x______xx._x__x_x______x_x__x_xx_.__xx___x__xxx__xx__x__x;

				if (args.__xx_x_x__xx_xx_xxxx___x == __xx_x___xxxxxxxxxxx___.___x_____xx_x_xx__xx_x_x)
				{
					if (isNumbered)
					{
						renumber = true;
						renumberFrom = lineIndex;
					}
				}
			}

			if (!isNumbered && renumberNext)
			{
				renumber = true;
				renumberFrom = lineIndex + 1;
			}

			if (args.__xxx_xxxxxxxxxxxx____x_)
			{
				__xx____xxx_xxx__x__xxx();

				if (renumber)
				{
					_x__x_x_xx__xx_x_x_xx_x(renumberFrom, _xx_____xxx_x_x_x_x____x, __x_x_x_xxxx_x_______,
						(position, length) =>
						{
							bool removed;
							_xxxx_x____x_x_xxxx__xx_(position, length, __xx_x___xxxxxxxxxxx___.____xxxx__x_xxxxx_xx_x_x, args._xx___x_x_x_x___x_x_____, out removed);
						},
						(position, text) =>
						{
							bool first, second;
							_x___x_x____x____x_xx___(position, text, __xx_x___xxxxxxxxxxx___.____xxxx__x_xxxxx_xx_x_x, args._xx___x_x_x_x___x_x_____, out first, out second, false, false);
						});
				}
			}

			if (isTable && args.__xx_x_x__xx_xx_xxxx___x == __xx_x___xxxxxxxxxxx___.___x_____xx_x_xx__xx_x_x)
			{
				// Renumber the numbered lists within each cell of the table.
				string[] cells = _________x_xx_xx_x____x_.___x_x_x____xxxxxxxx(blockLines[0], false);
				int[] cellOffsets = _________x_xx_xx_x____x_._x_____x_xx__xxxx_xxxx_(blockLines[0], false);

				for (int cell = 0; cell < cells.Length; cell++)
				{
					string[] cellLines = __x_xx_x__x_xx____x___.__xx_xx_xxx____xxx__x(_________x_xx_xx_x____x_.__xxxx_x_xxxx__xx____x, cells[cell], 1, -1);
					var inList = false;

					for (int cellLine = 0; cellLine < cellLines.Length; cellLine++)
					{
						if (_________x_xx_xx_x____x_._x_xxxx__x_xxx__x_xx_x_(cellLines[cellLine]))
						{
							if (!inList)
							{
								_x__x_x_xx__xx_x_x_xx_x(cellLine, index => cellLines[index], cellLines.Length,
									(position, length) =>
									{
										int[] lineOffsets = ______xx___xxxx___xxxx__(cellLines);
										var target = new __xxx__xx______x_____(lineIndex,
											position.___x_x___xx_x_xxxxxx__x_ + cellOffsets[cell] + lineOffsets[position.___xxxxxxxx__xx__xx__x__]);
										bool removed;
										_xxxx_x____x_x_xxxx__xx_(target, length, __xx_x___xxxxxxxxxxx___.____xxxx__x_xxxxx_xx_x_x, args._xx___x_x_x_x___x_x_____, out removed);
										cellLines[position.___xxxxxxxx__xx__xx__x__] = cellLines[position.___xxxxxxxx__xx__xx__x__].Remove(position.___x_x___xx_x_xxxxxx__x_, length);
									},
									(position, text) =>
									{
										int[] lineOffsets = ______xx___xxxx___xxxx__(cellLines);
										var target = new __xxx__xx______x_____(lineIndex,
											position.___x_x___xx_x_xxxxxx__x_ + cellOffsets[cell] + lineOffsets[position.___xxxxxxxx__xx__xx__x__]);
										bool first, second;
										_x___x_x____x____x_xx___(target, text, __xx_x___xxxxxxxxxxx___.____xxxx__x_xxxxx_xx_x_x, args._xx___x_x_x_x___x_x_____, out first, out second, false, false);
										cellLines[position.___xxxxxxxx__xx__xx__x__] = cellLines[position.___xxxxxxxx__xx__xx__x__].Insert(position.___x_x___xx_x_xxxxxx__x_, text);
									});
							}

							inList = true;
						}
						else
						{
							inList = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Invoked to get the start offset of each line.
		/// </summary>
		private int[] ______xx___xxxx___xxxx__(string[] lines)
		{
			var offsets = new int[lines.Length];
			var offset = 0;

			for (var index = 0; index < lines.Length; index++)
			{
				offsets[index] = offset;
				offset += lines[index].Length + _________x_xx_xx_x____x_.________x_x__xx___x___x.Length;
			}

			return offsets;
		}

		/// <summary>
		/// <para>
		/// Invoked whenever we want to try to rigidly update the content, for example when
		/// we want to replace decimal numbers with characters or vice verse.
		/// </para>
		/// </summary>
		/// <param name="startIndex">The start offset.</param>
		/// <param name="getLine">Returns the string at the specified offset,
		/// and defines the criteria for the function.</param>
		/// <param name="stopIndex">The index to stop counting at.</param>
		/// <param name="remove">Invoked to remove the given number of characters at a position.</param>
		/// <param name="insert">Invoked to insert the expected value.</param>
		private static void _x__x_x_xx__xx_x_x_xx_x(int startIndex, Func<int, string> getLine,
			int stopIndex, Action<__xxx__xx______x_____, int> remove,
			Action<__xxx__xx______x_____, string> insert)
		{
			// Search for the index.
			int index = startIndex - 1;

			for (; index >= 0; index--)
			{
				if (!_________x_xx_xx_x____x_._x_xxxx__x_xxx__x_xx_x_(getLine.Invoke(index)))
					break;
			}

			index++;

			// Start with the expected index at the target index.
			int firstIndex = index;

			// The maximum depth.
			int maximumDepth = 99;

			int[] numbers = new int[maximumDepth];

			for (; index < stopIndex; index++)
			{
				int depth;
				int number;
				int end;
				string text;

				if (!_________x_xx_xx_x____x_._x_xxxx__x_xxx__x_xx_x_(
					getLine.Invoke(index), out depth,
					out number, out end, out text))
					break;

				if (index == firstIndex)
				{
					// If this is the first index we're on, initialize the index processing mechanism.
					// Each element allows us to track the offset along the depth, allowing us to
					// recursively adjust each item.
					numbers[depth] = number;
				}
				else
				{
					// Since this is not the first item, regardless of whether it is ordered, we want to
					// adjust them straight down in sequence to account for the fact that the target item
					// was not in the right sequence.
					int expected = numbers[depth] + 1;

					// Clear off everything down the depth, at least to the maximum depth. We need to do
					// this manually because we're going to assign the indices manually.
					for (int deeper = depth + 1; deeper < maximumDepth; deeper++)
					{
						numbers[deeper] = 0;
					}

					numbers[depth] = expected;

					if (number != expected)
					{
						// Commit the change.
						var position = new __xxx__xx______x_____(index, end - depth);

						// Adjust the index.
						remove(position,
							string.Format("{0}", number).Length + depth);

						var builder = new StringBuilder();
						for (int level = 0; level < depth; level++)
						{
							builder.Append(__xxxxx_x__x_x__x_x_xx_("9", ""));
						}

						builder.Append(string.Format("{0}", expected));

						insert(position,
							builder.ToString());
					}
				}
			}
		}

		/// <summary>
		/// <para>
		/// Invoked to sort the declarations by their line.
		/// </para>
		/// </summary>
		private void _xxxxx__xx_xx_x___x__x_x()
		{
			__x__x___x_x___xx____x__.Sort((left, right) => left._x_______x_xx_x_xx__x__x - right._x_______x_xx_x_xx__x__x);

			_____x_x_x_xxx_xx__xx___ = false;
		}

		#endregion
		#region Helpers

		/// <summary>
		/// <para>
		/// Invoked whenever we want to remove an item from the collection.
		/// </para>
		/// <param name="lineIndex">The line whose declaration is removed.</param>
		/// </summary>
		private bool ___xx__x___xx__xxxx___x(int lineIndex)
		{
			var removed = false;

			for (var index = 0; index < __x__x___x_x___xx____x__.Count; index++)
			{
				if (__x__x___x_x___xx____x__[index]._x_______x_xx_x_xx__x__x == lineIndex)
				{
					// We found an existing declaration.
					bool isLevel = __x__x___x_x___xx____x__[index]._x_x______x____xx_______ == _x__xx_______x_x______xx._x__x_x______x_x__x_xx_.__x_x_xx_x_xx______;
					__x__x___x_x___xx____x__.Remove(__x__x___x_x___xx____x__[index]);
					removed = true;

					if (!isLevel)
						break;

					__xx_xx____xx_xxx_x__x();
					break;
				}

				if (__x__x___x_x___xx____x__[index]._x_______x_xx_x_xx__x__x > lineIndex)
				{
					break;
				}
			}

			return removed;
		}

		#endregion

		/// <summary>
		/// <para>
		/// Invoked to clear off the editing flag on the command so it triggers the properties and updated.
		/// </para>
		/// </summary>
		public void _xxxx____xx_x__x_____xx_(Guid id)
		{
			____x_x_x_x__x_xx____x[id]._xxxx_x__xx__x_x_x___x__ = false;
		}
	}
}
