using System;
using System.Linq;
using Xwt;
using WelreLio;
using WelreLio.Client;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;

namespace WelreLio._xxx__xx_x_xx__xx___x_x;

public class HistoryPopup
{
	private _x___xx__xxxx_xxxx_x___x _context;

	private _xx__x_xx__xx_x_____xx _eventService;

	private _x_xx__xxxx_xxx_x__xx_x _window = null;

	private bool _allGraphs = false;

	private ___xx___xx_xxx_x__x_x_x_ _selectedGraph = null;

	private int[] _dayOptions = new int[7] { 7, 14, 30, 60, 90, 180, 365 };

	private int _days = 7;

	private const int DefaultDays = 7;

	private Label _countLabel;

	private Label _filterLabel;

	private const int MaxEntries = 10000;

	public HistoryPopup(_x___xx__xxxx_xxxx_x___x context, _xx__x_xx__xx_x_____xx eventService)
	{
		_context = context;
		_eventService = eventService;
	}

	private 
		Widget CreateStatusBar()
	{
		HBox bar = new HBox
		{
			Spacing = 5.0,
			MinHeight = 24.0
		};
		bar.BackgroundColor = (WelreLio.Common.ClientInfo.IsMacOS ? __x_____x_x_xxx__x_x_x_._xxx_xx__xxx_xx__x_xxxxx : __x_____x_x_xxx__x_x_x_.___xxx_x____xxx__x___xx);
		_xx_xxxx__xx_x____x__xx menuButton = new _xx_xxxx__xx_x____x__xx(Decode("o*,\u0012%?\u000C\u0002]>äûäâòÔ\u0085ûÔ¡\u00A0«¦ò\u00A0\u0085\u009C\u0095aijWiW^^V\u0011'. 2\r\u0007\u0003Y\u000Eëë", ""), null)
		{
			MinWidth = 24.0,
			MinHeight = 24.0,
			__xxx__xxxxx_x___xxxx___ = true
		};
		menuButton._xx__xx__xx_xx_x___xx___ += delegate
		{
			Menu a = CreateFilterMenu(menuButton);
			if (WelreLio.Common.ClientInfo.IsWindows)
			{
				menuButton._xxx__xx__x_x_xx____x__x = true;
				a.Closed += delegate
				{
					menuButton._xxx__xx__x_x_xx____x__x = false;
				};
			}
		};
		bar.PackEnd(menuButton);
		_countLabel = new _x_xx__xx_x__xxx_xx_x_x
		{
			MarginLeft = 2.0
		};
		bar.PackStart(_countLabel);
		_filterLabel = new _x_xx__xx_x__xxx_xx_x_x
		{
			MarginRight = 2.0
		};
		bar.PackEnd(_filterLabel);
		return bar;
	}

	private 
		CheckBoxMenuItem CreateDaysMenuItem(int days)
	{
		_xx_xxxx__x_x__x_xx____ item = _xx_xxxx__x_x__x_xx____.__xxx____xxx__x_x___xxxx(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("c]\\## \u0018\n\u0008\u001E\u0010\u001Bö¢ßûÒÜë×Ä·", "§WSÞ¦\u009C©"), new string[1] { days.ToString(Decode("Ä¡", "")) }), false);
		item.Clicked += delegate
		{
			_days = days;
			UpdateActivity();
		};
		item.Checked = _days == days;
		return item;
	}

	private 
		CheckBoxMenuItem CreateGraphMenuItem(___xx___xx_xxx_x__x_x_x_ graph)
	{
		string name = graph.____xxxx__x_x_x___;
		CheckBoxMenuItem by = _xx_xxxx__x_x__x_xx____.__xxx____xxx__x_x___xxxx(name, false);
		by.Clicked += delegate
		{
			_allGraphs = false;
			_selectedGraph = graph;
			UpdateActivity();
		};
		by.TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("w\u0001pM%.m_$q\u001Da*!Vq'pj^ e", "U\u0098±\u0083&¤ð´ "), new string[1] { name });
		by.Checked = _selectedGraph != null && ((_x___x___xx_xxxxx__x__x_)_selectedGraph).Id == ((_x___x___xx_xxxxx__x__x_)graph).Id;
		return by;
	}

	private 
		Menu CreateFilterMenu(_xx_xxxx__xx_x____x__xx button)
	{
		Menu obj = _xxx__x_xx__x_x_x__xx_x_.__x_x__xx___x__xxxx_xx__();
		foreach (int days in _dayOptions)
		{
			obj.Items.Add(CreateDaysMenuItem(days));
		}
		obj.Items.Add(new SeparatorMenuItem());
		CheckBoxMenuItem item = _xx_xxxx__x_x__x_xx____.__xxx____xxx__x_x___xxxx(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("pLSRP1\u000F;;\u000F\u000F\n\u0005SÅçþÌÓÂÜÆ", ""), 0, false), false);
		item.Clicked += delegate
		{
			_allGraphs = false;
			_selectedGraph = null;
			UpdateActivity();
		};
		item.Checked = !_allGraphs && _selectedGraph == null;
		obj.Items.Add(item);
		item = _xx_xxxx__x_x__x_xx____.__xxx____xxx__x_x___xxxx(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("sO\u001BkO^R6\t;\r\u000B9\u0016#k\u0096°Þñô", ""), 0, false), false);
		item.Clicked += delegate
		{
			_allGraphs = true;
			_selectedGraph = null;
			UpdateActivity();
		};
		item.Checked = _allGraphs && _selectedGraph == null;
		obj.Items.Add(item);
		if (_window != null)
		{
			obj.Items.Add(new SeparatorMenuItem());
			foreach (___xx___xx_xxx_x__x_x_x_ graph in _window.__x___x__x__xx__x__x__().OrderBy((___xx___xx_xxx_x__x_x_x_ g) => g.____xxxx__x_x_x___).ToList())
			{
				obj.Items.Add(CreateGraphMenuItem(graph));
			}
		}
		_xx_xxx__x___x_x_____x._xxx_xxxxxx___x___xx___x(obj, button);
		return obj;
	}

	internal 
		_x__x_xx__x__x__xxxx_x__ ___xx_xx__xxxx_xx___x_x(Rectangle bounds, WindowFrame parent)
	{
		_window = new _x_xx__xxxx_xxx_x__xx_x(_context, bounds, parent, _eventService, CreateStatusBar());
		_window.Disposed += OnWindowDisposed;
		UpdateActivity();
		return _window;
	}

	private 
		void UpdateActivity()
	{
		int count;
		_window.___x__xx_xx_xxx__x(DateTime.UtcNow - TimeSpan.FromDays(_days), DateTime.UtcNow, _allGraphs, _selectedGraph == null ? Guid.Empty : _selectedGraph.UserId, MaxEntries, out count);
		if (count == MaxEntries)
		{
			_countLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("×H÷ÿÚ.ØàêÀÌÎÀÌÙÏjvh~jbcccf&0Â\"û±¥¢\u0098", "_»&û2\nXâ\u0008UÌ\u0090½"), new string[2] { MaxEntries.ToString(Decode("è\u009D", "¾\\!j\n\u0003%@\"{Ø")), _days.ToString(Decode("=J", "")) });
			_countLabel.TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("×éðÿÏÜìÞÜª¬·ªÎ©\u0081\u0081½hgQqAIIPO\u000284\u001C6\u0015\u001D\u0018\u001Aûìô", ""), new string[1] { MaxEntries.ToString(Decode("¨Ý", "")) });
			_countLabel.TextColor = __x_____x_x_xxx__x_x_x_.__x____x_xxxx_xx_xxxx_x;
		}
		else
		{
			_countLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("_qxGGDtV$\"4?\u0012F,\u001E\u001Cêì÷êéÉ", "\u0090<Ðo7 j{"), new string[2] { count.ToString(Decode("×\u0090", "")), _days.ToString(Decode("e\u0002", "\u000BæqÇÍu\u009E")) });
			_countLabel.TooltipText = "";
			_countLabel.TextColor = __x_____x_x_xxx__x_x_x_.__xxxx_x__x__xx_xxxx__x_;
		}
		if (_selectedGraph == null)
		{
			if (_allGraphs)
			{
				_filterLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¸ºÚç÷Û±Æ\u009Fõ¿®ÓÀÁ¿ºÁ¹¨®W", "!\u000B*UÉ"), 0, false);
			}
			else
			{
				_filterLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÀüÃÂÀÁÿ««¿¿º\u0095Ãµ\u0097o_b}mU", "}ä¤\u008BN´ñ"), 0, false);
			}
		}
		else
		{
			string name = _selectedGraph.____xxxx__x_x_x___;
			if (name.Length > 25)
			{
				name = name.Substring(0, 25).Trim() + Decode("ïæá", "Jý\u0015d{\u007F");
			}
			_filterLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("èÆ½", "-è\u000FÆ«6å"), new string[1] { name });
		}
	}

	private 
		void OnWindowDisposed(object sender, EventArgs e)
	{
		_window = null;
	}

	private static string Decode(string text, string key)
	{
		char a = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (a + i * 7) % 255);
		}
		return new string(chars);
	}
}
