/*
 * Runs one file operation over the current items, with a mode value that each subclass sets in its
 * constructor. The availability checks and the title sort the items into two groups by Type: 1 or
 * 7, and 2 or 8. A single item is handled at once through one of two static operations, and
 * success notifies related lists. Several items go to a background task that reports progress
 * through a shared notification service. The Type 1 or 7 group first asks for a target folder, and
 * the dialog remembers the last choice in a stored setting.
 */
using System.Linq;

namespace WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____;

public abstract class _x_xx__x___x_x_xxx_xx__x : _x_xxx___x___xxx____x_x
{
	/// <summary>
	/// Mode value passed unchanged to every file operation and appended to the title. The
	/// subclasses set it to 1 or 0, and the batch label text is picked by whether it equals 1.
	/// </summary>
	protected WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxxxxx____xx__x_____x_ _xx_xx_x__xxx_x_x__xxx_x;

	/// <summary>
	/// True when every item's Type is 2 or 8; as with any All call, it is also true for an empty
	/// collection.
	/// </summary>
	private bool __x__x__x__xxxxx____
	{
		get
		{
			return _xx__x____x__x___x__xxx.All((WelreLio._xxx_____xx_x_x_xx__x.__x_x__xxxx__xx__xx___x_ _xxxxx_x_x_x__x_xxx____) => _xxxxx_x_x_x__x_xxx____.___x___x_xxx________x__.Type == (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x)2 || _xxxxx_x_x_x__x_xxx____.___x___x_xxx________x__.Type == (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x)8);
		}
	}

	/// <summary>
	/// True when every item's Type is 1 or 7, the group for which execution first asks for a target
	/// folder.
	/// </summary>
	private bool _x___xxxx___xxx_x__x
	{
		get
		{
			return _xx__x____x__x___x__xxx.All((WelreLio._xxx_____xx_x_x_xx__x.__x_x__xxxx__xx__xx___x_ _xxxxx_x_x_x__x_xxx____) => _xxxxx_x_x_x__x_xxx____.___x___x_xxx________x__.Type == (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x)1 || _xxxxx_x_x_x__x_xxx____.___x___x_xxx________x__.Type == (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x)7);
		}
	}

	/// <summary>
	/// Several items defer to the check below; otherwise both base flags must hold and exactly one
	/// item must exist, so an empty collection yields false.
	/// </summary>
	public override bool ____xx__x_x_xxxxx_xxxx(____x______x__xx__x__x ________x_xxx_x_x_xxxxxx)
	{
		if (_xx__x____x__x___x__xxx.Count > 1)
		{
			return ___x__xxx__xxxxxx_____x(________x_xxx_x_x_xxxxxx);
		}
		return __x_x__xxxx__xxxx__xx_x && _xx_x_xxxx_x_xx_______x && ((_xx__x____x__x___x__xxx.Count == 1) ? true : false);
	}

	/// <summary>
	/// With several items the action is offered only while __x___x_xx_x___x____x is null and the
	/// items form one group, either all Type 2 or 8 or all Type 1 or 7. A mixed group, for example
	/// one Type 1 and one Type 2, gives false. With one or no item the base flag decides.
	/// </summary>
	public override bool ___x__xxx__xxxxxx_____x(____x______x__xx__x__x ___x_xxxxx_xx_xxxx_xxxxx)
	{
		if (_xx__x____x__x___x__xxx.Count > 1)
		{
			if (__x___x_xx_x___x____x == null)
			{
				if (!__x__x__x__xxxxx____)
				{
					return _x___xxxx___xxx_x__x;
				}
				return true;
			}
			return false;
		}
		return __x_x__xxxx__xxxx__xx_x;
	}

	/// <summary>
	/// Exposes the base title, bypassing the override below.
	/// </summary>
	public override string _x_xx_x__xx_x__x__xxxx_x => base.___xx_xxx_xxxxx__xxx_x_;

	/// <summary>
	/// Builds the title from a decoded prefix, the mode value's text and a suffix chosen by item
	/// kind; an empty collection keeps the base title.
	/// </summary>
	public override string ___xx_xxx_xxxxx__xxx_x_
	{
		get
		{
			if (_xx__x____x__x___x__xxx.Count == 0)
			{
				return base.___xx_xxx_xxxxx__xxx_x_;
			}
			string result = _xx___x__xxx___xx___x_("", "Í\u0082Xô\u0001") + _xx_xx_x__xxx_x_x__xxx_x;
			// Exactly one item reaches here, since zero returned above. Its
			// __x__xx______xxxxxx__x__ value picks one of four suffixes, and any other value
			// throws.
			if (_xx__x____x__x___x__xxx.Count <= 1)
			{
				WelreLio._xxx_____xx_x_x_xx__x.__x_x__xxxx__xx__xx___x_ @as = _xx__x____x__x___x__xxx[0];
				if (@as.__x__xx______xxxxxx__x__ == (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x)1)
				{
					return result + _xx___x__xxx___xx___x_("", "-ù®ì\u0001áèüj}ÜÊ");
				}
				if (@as.__x__xx______xxxxxx__x__ == (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x)2)
				{
					return result + _xx___x__xxx___xx___x_("Ñ÷ÉÉúÔµ§\u008D¤¼\u008D\u0085", "jteSL\u0080\u0090F¨\\");
				}
				if (@as.__x__xx______xxxxxx__x__ == (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x)7)
				{
					return result + _xx___x__xxx___xx___x_("", "\n¯LÙ´»M·");
				}
				if (@as.__x__xx______xxxxxx__x__ == (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x)8)
				{
					return result + _xx___x__xxx___xx___x_("", "Ìn\u001C¾Á_ý_\u001D");
				}
				throw new System.Exception(_xx___x__xxx___xx___x_("|^RF5)0.\u0004\u000CO\u0017\tðêññÍÂÀÁ\u009C·³¡½", ""));
			}
			// For several items the suffix comes from the group their Type values form, and a
			// mixed group throws.
			if (__x__x__x__xxxxx____)
			{
				return result + _xx___x__xxx___xx___x_("fY//2,6\t\u0003=\u0015öæÒåÿÌÂ", "x½$ÚÏ\u0093ù\u0088p");
			}
			if (_x___xxxx___xxx_x__x)
			{
				return result + _xx___x__xxx___xx___x_("_vvDK[_R*\u0004'-/\u0001,\u0007\u001Dêä", "Ëª¡óLkë.");
			}
			throw new System.Exception(_xx___x__xxx___xx___x_("þÜÜ¸·«¶¨\u0086\u008EÑ\u0099tsovtNO_L\u001F24$>", "ô)ËÁÊ\u009EW¡7Iq\u00AD"));
		}
	}

	/// <summary>
	/// Several items go to the background batch, while a single item is handled synchronously on
	/// the calling thread.
	/// </summary>
	protected override void _xx_____x__x__x_x_xx_x__(____x______x__xx__x__x ___x_x___x_x_xx__xx_)
	{
		if (_xx__x____x__x___x__xxx.Count > 1)
		{
			string text = "";
			// Only the Type 1 or 7 group prompts for a folder. Any other group keeps the empty
			// text, which sends the batch down its no-folder operation.
			if (_x___xxxx___xxx_x__x)
			{
				text = __x_x______xxx_x__x_x_xx();
				// A null folder means the dialog was not confirmed, so nothing runs.
				if (text == null)
				{
					return;
				}
				foreach (WelreLio._xxx_____xx_x_x_xx__x.__x_x__xxxx__xx__xx___x_ item in _xx__x____x__x___x__xxx)
				{
					// Both static lookups are called for each item, with their results dropped
					// here.
					_xxxx_xxx_x___x__x__x___._x__xx__xxxx__x_x_xx____(item.__x__xx_xx__x_x_xxx__xx);
					_x_x__x________xx__xx_x_._xx_x___x_x____xx_xx_(item.__x__xx_xx__x_x_xxx__xx);
				}
			}
			__xx__x_x_xx_x__xx_xxxx(text);
			return;
		}
		// From here a single item is assumed, and only its first entry is read.
		WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x ___x___x_xxx________x__ = _xx__x____x__x___x__xxx[0].___x___x_xxx________x__;
		if (___x___x_xxx________x__.Type == (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x)1 || ___x___x_xxx________x__.Type == (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x)7)
		{
			string text2 = __x_x______xxx_x__x_x_xx();
			if (text2 == null)
			{
				return;
			}
			// Both lists are collected before the operation runs and are notified only after it
			// reports success.
			System.Collections.Generic.List<_xxxx_xxx_x___x__x__x___> _xx__xx_xxx_xxx_x_x_xxxx = _xxxx_xxx_x___x__x__x___._x__xx__xxxx__x_x_xx____(_xx__x____x__x___x__xxx[0].__x__xx_xx__x_x_xxx__xx);
			System.Collections.Generic.List<_x_x__x________xx__xx_x_> _xx___x____x_xxxx__x_xx = _x_x__x________xx__xx_x_._xx_x___x_x____xx_xx_(_xx__x____x__x___x__xxx[0].__x__xx_xx__x_x_xxx__xx);
			// Path.Combine joins the chosen folder and the item's Location: a folder C:\Out and
			// a.txt give C:\Out\a.txt. A rooted Location replaces the folder entirely.
			string path = System.IO.Path.Combine(text2, ___x___x_xxx________x__.Location);
			WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<string> _xxxxx__x_xxx__x_xx_x = _xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx.__x_x_x____x____xx____x_(___x___x_xxx________x__, path, _xx_xx_x__xxx_x_x__xxx_x);
			// The result is cast so its boolean check can be read, and only a true result notifies
			// the collected lists.
			if (((WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<string>>)_xxxxx__x_xxx__x_xx_x).__xxx______x_x__xxx_x())
			{
				foreach (_xxxx_xxx_x___x__x__x___ item4 in _xx__xx_xxx_xxx_x_x_xxxx)
				{
					item4._xxxxx__x_xxx_x_x___x___(_xx__x____x__x___x__xxx[0].__x__xx_xx__x_x_xxx__xx);
				}
				foreach (_x_x__x________xx__xx_x_ item5 in _xx___x____x_xxxx__x_xx)
				{
					item5.__x_xxxxxx__xx_xxx_xxx_x(_xx__x____x__x___x__xxx[0].__x__xx_xx__x_x_xxx__xx);
				}
			}
			return;
		}
		// Types outside 1 and 7 need no folder and use the other static operation, with the same
		// notify-on-success steps.
		System.Collections.Generic.List<_xxxx_xxx_x___x__x__x___> _xx__xx_xxx_xxx_x_x_xxxx2 = _xxxx_xxx_x___x__x__x___._x__xx__xxxx__x_x_xx____(_xx__x____x__x___x__xxx[0].__x__xx_xx__x_x_xxx__xx);
		System.Collections.Generic.List<_x_x__x________xx__xx_x_> _xx___x____x_xxxx__x_xx2 = _x_x__x________xx__xx_x_._xx_x___x_x____xx_xx_(_xx__x____x__x___x__xxx[0].__x__xx_xx__x_x_xxx__xx);
		WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<string> _xxxxx__x_xxx__x_xx_x2 = _xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx.__xx_x_xxxxx__x_xx__xx_(___x___x_xxx________x__, _xx_xx_x__xxx_x_x__xxx_x);
		if (((WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<string>>)_xxxxx__x_xxx__x_xx_x2).__xxx______x_x__xxx_x())
		{
			foreach (_xxxx_xxx_x___x__x__x___ item6 in _xx__xx_xxx_xxx_x_x_xxxx2)
			{
				item6._xxxxx__x_xxx_x_x___x___(_xx__x____x__x___x__xxx[0].__x__xx_xx__x_x_xxx__xx);
			}
			foreach (_x_x__x________xx__xx_x_ item7 in _xx___x____x_xxxx__x_xx2)
			{
				item7.__x_xxxxxx__xx_xxx_xxx_x(_xx__x____x__x___x__xxx[0].__x__xx_xx__x_x_xxx__xx);
			}
		}
	}

	/// <summary>
	/// Runs the multi-item operation on a thread-pool task, choosing the folder or no-folder
	/// operation by whether the text is empty, and posts progress through a shared service.
	/// </summary>
	private void __xx__x_x_xx_x__xx_xxxx(string _____xxx____x_____xxxx__)
	{
		WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<string> _xxxx_xxxxxx___xxxxx__xx;
		// Done count, captured by the progress callbacks and read after the operation to work out
		// how many items remain.
		int _xx__x_x_xxx__xxx_x_x___ = 0;
		int _xxxxx_xxx__xx_x__xxx_x_ = _xx__x____x__x___x__xxx.Count;
		// The item entries are copied into a new list on the calling thread before the task
		// starts, so the task never reads the live collection.
		System.Collections.Generic.List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x> ___x_x_xx_x_xxx_xx_xx = _xx__x____x__x___x__xxx.Select((WelreLio._xxx_____xx_x_x_xx__x.__x_x__xxxx__xx__xx___x_ _xxxxx_x_x_x__x_xxx____) => _xxxxx_x_x_x__x_xxx____.___x___x_xxx________x__).ToList();
		WelreLio.__x___x___xx__x_x_xxxxx._xxxxxxxx_x__xx_xx__xxx_.EnableExceptionLogging(System.Threading.Tasks.Task.Run(delegate
		{
			// The label text depends only on whether the mode equals 1.
			string _x_x_x_xxx_x_x_xx_xxxxx = (_xx_xx_x__xxx_x_x__xxx_x == (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxxxxx____xx__x_____x_)1) ? WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx___x__xxx___xx___x_("ðÒ£¥¿°ð¨\u0083\u0085\u009FM{Sxn\\jZV$;\u00068)\u000B)\0\u0018éé\u00A0ÖóÓÃÔÜ", "©\u0002\u0098p*"), 0, false) : WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx___x__xxx___xx___x_("", "ç°)\u001DTÊ\u0003`¢Ê23fõØ"), 0, false);
			global::System.Guid _xxxx_xxxxxx___xxxxx__xx2 = __xx_x___xx_xxx_x____x.___xx_____xx__x__xxx_xxx.__x_x__xx________x__xxx(string.Format(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx___x__xxx___xx___x_("XJK]WXh\0;-\u0007&\u00024\u0011õõÕóÍÍÜÿÓ°¤\u0090«\u0081\u008E\u0080Û¬vdukET]", ""), 0, false), _xx__x_x_xxx__xxx_x_x___, _xxxxx_xxx__xx_x__xxx_x_, _x_x_x_xxx_x_x_xx_xxxxx));
			WelreLio._xxx_____xx_x_x_xx__x.__xxx____x___xxx_xxxx_xx __xx_x___x___xx__x_x_xx_ = __xx_x___xx_xxx_x____x.___x_x__x_x__xx____;
			// A progress entry starts at count 0 of the total with state value 0 and is posted
			// before work begins. The callbacks below update and repost this same object.
			WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_ __xxxxx__x_xxx__x_xx_x = WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_._x_x_xx_x_xxxxx_xx_x_(string.Format(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx___x__xxx___xx___x_("", ""), 0, false), _xx__x_x_xxx__xxx_x_x___, _xxxxx_xxx__xx_x__xxx_x_, _x_x_x_xxx_x_x_xx_xxxxx), ((WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)_xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx).__x_xxx__xxx_xx_x__x___, ((WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)_xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx).__x__x_xxxxxx___xxx___x.____xxxxx_xx_xx_xxxx_x_, (WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__)0, (WelreLio._xxx_____xx_x_x_xx__x._x__xx_xxxx___x_x_xx____)1);
			__xx_x___x___xx__x_x_xx_._xx____x______x_xx_xxxxx(__xxxxx__x_xxx__x_xx_x);
			if (!string.IsNullOrEmpty(_____xxx____x_____xxxx__))
			{
				_xxxx_xxxxxx___xxxxx__xx = _xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx._xx__xx__xxxx__xx_xxx__(___x_x_xx_x_xxx_xx_xx, _____xxx____x_____xxxx__, _xx_xx_x__xxx_x_x__xxx_x, delegate (int ___x_____xx_xxx_____xx)
				{
					_xx__x_x_xxx__xxx_x_x___ = ___x_____xx_xxx_____xx;
					// Casting to float avoids integer division: 3 of 4 done gives 0.75 × 100 = 75,
					// where int division would stay 0 until the end. The total is above 1 on the
					// path that calls this method.
					__xxxxx__x_xxx__x_xx_x._xxx_xxxx_x_xxx__xxxx = (int)((float)_xx__x_x_xxx__xxx_x_x___ / (float)_xxxxx_xxx__xx_x__xxx_x_ * 100f);
					__xxxxx__x_xxx__x_xx_x._x_x___xx_x_xx_x_x_x_xxx = string.Format(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx___x__xxx___xx___x_("\\vGA[\\l\u0004?!;*\u001E0\u0015ññÉÿñÁØû×´¨\u008C§½\u008A\u0084ß¨rhigyPY", ""), 0, false), _xx__x_x_xxx__xxx_x_x___, _xxxxx_xxx__xx_x__xxx_x_, _x_x_x_xxx_x_x_xx_xxxxx);
					__xx_x___x___xx__x_x_xx_._xx____x______x_xx_xxxxx(__xxxxx__x_xxx__x_xx_x);
				});
			}
			else
			{
				_xxxx_xxxxxx___xxxxx__xx = _xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx._xx___x__x_xx_x____xxxxx(___x_x_xx_x_xxx_xx_xx, _xx_xx_x__xxx_x_x__xxx_x, delegate (int ___x_____xx_xxx_____xx)
				{
					_xx__x_x_xxx__xxx_x_x___ = ___x_____xx_xxx_____xx;
					__xxxxx__x_xxx__x_xx_x._xxx_xxxx_x_xxx__xxxx = (int)((float)_xx__x_x_xxx__xxx_x_x___ / (float)_xxxxx_xxx__xx_x__xxx_x_ * 100f);
					__xxxxx__x_xxx__x_xx_x._x_x___xx_x_xx_x_x_x_xxx = string.Format(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx___x__xxx___xx___x_("[OLXT%g\u001D8(\0#\u00019îøöÐôÈÎÁð®³¡\u0097®\u0082\u0083\u009FÖPuarnFYB", "X\u0088«\u0092îáâ»"), 0, false), _xx__x_x_xxx__xxx_x_x___, _xxxxx_xxx__xx_x__xxx_x_, _x_x_x_xxx_x_x_xx_xxxxx);
					__xx_x___x___xx__x_x_xx_._xx____x______x_xx_xxxxx(__xxxxx__x_xxx__x_xx_x);
				});
			}
			// After the operation the entry is switched to state value 1 and posted once more.
			__xxxxx__x_xxx__x_xx_x.__x_xx_x___x__xxx_x_x___ = (WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__)1;
			__xx_x___x___xx__x_x_xx_._xx____x______x_xx_xxxxx(__xxxxx__x_xxx__x_xx_x);
			string text = "";
			// Remaining items are the total minus the last reported count, so if no callback ran,
			// every item counts as remaining.
			int num = _xxxxx_xxx__xx_x__xxx_x_ - _xx__x_x_xxx__xxx_x_x___;
			if (num > 0)
			{
				// When items remain, the message joins the done and remaining counts and is sent
				// with a title that includes the mode's text.
				text = string.Format(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx___x__xxx___xx___x_("AervNO\u0001{R2.\u001D+#\u0008\u001E\u000C:êæôëÖÈÙÛù°¨¹¹ð\u00AD\u0089\u0092\u009Eg{", "¸\"PÙáÃ"), 0, false), _xx__x_x_xxx__xxx_x_x___, _x_x_x_xxx_x_x_xx_xxxxx) + _xx___x__xxx___xx___x_("\u0092", "") + string.Format(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx___x__xxx___xx___x_("j\\]/%6v\u0012\t\u001B\u00114ðÊÿççãÅßß²\u0081¡¢²¦\u0099\u0093\u0090o&JdoKY", "Vep\u0002¶Qó:\u008E\u00AD"), 0, false), num, _x_x_x_xxx_x_x_xx_xxxxx);
				__xx_x___x___xx__x_x_xx_.___xx__x____xx_xx__x__(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx___x__xxx___xx___x_("ÿ«¨¼¸¹Ë¡\u009C\u008CgFbTqUUuS--<\u001F3\u0010\u00040\u000Báîà»", "\nÙ\u009A=ë®\u008CÆÜí") + _xx_xx_x__xxx_x_x__xxx_x.ToString() + _xx___x__xxx___xx___x_("\u00060\u0014\u000B\u000B", "\u0001Ah§\u0089"), 0, false), text);
			}
			else
			{
				// With nothing remaining, a new entry with state value 4 is posted instead.
				text = string.Format(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx___x__xxx___xx___x_("ñÕ¢¦¾¿ñ«\u0082\u0082\u009ELxRwo_k]W':\u00199*\n.\u0001\u001Bèæ¡ÞøÅÏ×Ë", ""), 0, false), _xx__x_x_xxx__xxx_x_x___, _x_x_x_xxx_x_x_xx_xxxxx);
				__xx_x___x___xx__x_x_xx_._xx____x______x_xx_xxxxx(WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_._x_x_xx_x_xxxxx_xx_x_(text, ((WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)_xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx).__x_xxx__xxx_xx_x__x___, ((WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)_xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx).__x__x_xxxxxx___xxx___x.____xxxxx_xx_xx_xxxx_x_, (WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__)4, (WelreLio._xxx_____xx_x_x_xx__x._x__xx_xxxx___x_x_xx____)1));
			}
			// Hands back the Guid obtained at the start of the task.
			__xx_x___xx_xxx_x____x.___xx_____xx__x__xxx_xxx.___xx_x_xx___xx_xx_xxxxx(_xxxx_xxxxxx___xxxxx__xx2);
		}));
	}

	/// <summary>
	/// Returns the chosen folder, or null if the dialog is not confirmed. The start folder comes
	/// from a stored setting, which is reset to the desktop when empty or missing. A confirmed
	/// choice is written back so the next dialog opens there.
	/// </summary>
	private string __x_x______xxx_x__x_x_xx()
	{
		Xwt.SelectFolderDialog selectFolderDialog = new Xwt.SelectFolderDialog(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_xx___x__xxx___xx___x_("áÖÉ²©¨³ó", ";c)äÓ\u008Cæ¬â") + _____xx_xxxxx____x___, 0, false));
		if (string.IsNullOrEmpty(__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___xxxxx__x_xx_x_x__x_) || !System.IO.Directory.Exists(__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___xxxxx__x_xx_x_x__x_))
		{
			__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___xxxxx__x_xx_x_x__x_ = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
		}
		selectFolderDialog.CurrentFolder = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___xxxxx__x_xx_x_x__x_;
		selectFolderDialog.Multiselect = false;
		selectFolderDialog.CanCreateFolders = true;
		if (selectFolderDialog.Run())
		{
			__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___xxxxx__x_xx_x_x__x_ = selectFolderDialog.Folder;
			return selectFolderDialog.Folder;
		}
		return null;
	}

	/// <summary>
	/// The key is the sum of the second argument's first four characters. Each character of the
	/// first argument is XORed with (key + 7 × index) mod 255, so character 2 uses (key + 14) mod
	/// 255. XOR with the same mask restores the input.
	/// </summary>
	private static string _xx___x__xxx___xx___x_(string __xxx_xxx__xx, string _x_xxxx_xx__x__xx_x__xxx)
	{
		char c = (char)(_x_xxxx_xx__x__xx_x__xxx[0] + _x_xxxx_xx__x__xx_x__xxx[1] + _x_xxxx_xx__x__xx_x__xxx[2] + _x_xxxx_xx__x__xx_x__xxx[3]);
		char[] array = __xxx_xxx__xx.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
		}
		return new string(array);
	}
}
