using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx_x_x_____xx____x__x
{
	public class BrainInfoWindow : ______x_x__xx_xx_xxx_
	{
		private VBox _infoBox;

		private WelreLio.___xx__xxx____xx_xxx___.__xx_xx_xx____x_x_xxxx_ _brain;

		private ImageView _logoView;

		private const int LogoSize = 100;

		private WelreLio.___xx__xxx____xx_xxx___.______x_____x__x_x__xx_._x___x__xxx_xx_xx____x _statistics;

		private WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_ _context;

		private string _loadingText;

		private Label _ratioLabel;

		public Guid BrainId { get; private set; }

		private long _firstValue = -1L;

		private long _secondValue = -1L;

		private long _thirdValue = -1L;

		public BrainInfoWindow(WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_ context)
		{
			BrainId = context.__xx_x_xx_x_xxxxxxxx__x_._xx_x___xxxx________xx__;
			_context = context;
			_brain = context.__xx_x_xx_x_xxxxxxxx__x_;
			_statistics = context.__xx_x_xx_x_xxxxxxxx__x_.______x_xx_x____xxx_x___;
			_loadingText = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Unscramble("-\u0002\u001D\u0006\u001Däï¿ÛþÊÎÁ×£½¹¹¹", ""), 0, false);
			BuildLayout();
		}

		private void BuildLayout()
		{
			base.Title = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Unscramble("", ""), 0, false);
			base.Width = 500.0;
			base.Height = 320.0;
			base.Padding = 0;
			var hbox = new HBox
			{
				Margin = 15
			};
			Content = hbox;
			_logoView = new ImageView();
			_logoView.WidthRequest = (_logoView.HeightRequest = 100.0);
			_logoView.VerticalPlacement = WidgetPlacement.Start;
			LoadLogoAsync();
			hbox.PackStart(_logoView);
			_infoBox = new VBox
			{
				Spacing = 0,
				MarginLeft = 5.0
			};
			hbox.PackStart(_infoBox);
			AddHeader(_context.__xx_x_xx_x_xxxxxxxx__x_.__x___________xxx_xx_x__, makeBigFont: true);
			AddRow(Unscramble("\u0013?\u0011\t4\u001Fïíý÷éÁÏ", "\u008B£AæÁ@ÀÀõYD"), WelreLio.garvabex._xx__xxx_xx_______xx__xx._xxx__xxx_x_xxx_xxxx_x(DateTime.Now, true, true, true, true), true);
			var idLabel = AddRow(Unscramble("ToHL", "*1-\u008AÊÊ"), BrainId.ToString());
			idLabel.ButtonReleased += delegate
			{
				_x_____x_x__x_xx_xxx_xx.__x__xx_x_x_______xx_x_(idLabel);
			};
			AddRow(Unscramble("jBWZ.\04", "|,Õ§ßv5"), __x_x_____xx___x___xx_xx._xxxxxxx_x___xxxxx____x_.__xxxxxxxxx_xx__xx_xxx_x(_brain.____xx___xxx_x_xxx__x__.___xx_x___xx__xxx_____) + Unscramble("\u009F", "if<¤]\u009A-¦\u001E") + __x_x_____xx___x___xx_xx._xxxxxxx_x___xxxxx____x_._x__xxxx_xx_x__xx__x_(_brain.____xx___xxx_x_xxx__x__.___xx_x___xx__xxx_____, _brain._xx_x___xxxx________xx__));
			var type = (from s in __x_x_____xx___x___xx_xx._xxxxxxx_x___xxxxx____x_._x_xx__x_x___xx_x_xxx_xx
			where s.__xx_x__xxx_x___x_x_xx_x == _brain.____xx___xxx_x_xxx__x__.__x_xxxxx_____x_xxxx_xxx && s._xx__xx__x_xxxx___xxx__ == _brain.____xx___xxx_x_xxx__x__.___xx_x___xx__xxx_____
			select s).Single();
			string value;
			if (type.___xx_xxx____xx__xxxxxxx != DateTime.MinValue)
			{
				value = WelreLio.garvabex.__x_____xxxx__xxxx_xxxx_._xx_xxx__x____xx_xx__x_x(type.___xx_xxx____xx__xxxxxxx.ToLocalTime(), true);
			}
			else
			{
				value = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Unscramble("9íêþöÇ\u0089ýÌÒ\u00A0ä\u009F½©\u0083\u009F", "%Oª^î"), 0, false);
			}
			AddRow(Unscramble("u!4:\u0006%\r\t5\u0019\u000Bã", "¾0äeI9F;\u0091J)"), value, true);
			AddSectionHeader(Unscramble("º\u009D\u0093qlzmSf@Qp*$:+", "Üj\u001C\u008B"), false);
			AddRow(Unscramble("X{uTOGBN", "»ýÁ\u0090Ã#~\u0089X"), () => _statistics.______x___x__xxxxx_x__x_(BrainId), (long number) =>
			{
				_firstValue = number;
				UpdateRatio();
				return number.ToString(Unscramble("+\\", ""));
			});
			AddRow(Unscramble("z,867+\u0012\u0008\u001A/êæåðöÑß", "®\u0015´Ã!,\u0091¼"), () => _statistics.________xx_x_x___x__x___(BrainId), (long number) =>
			{
				_secondValue = number;
				UpdateRatio();
				return number.ToString(Unscramble("Å¢", ""));
			});
			AddRow(Unscramble("ÉåýñÒ", ""), () => _statistics._____x__xxx__xxxxxxxx__x(BrainId), (long number) =>
			{
				_thirdValue = number;
				UpdateRatio();
				return number.ToString(Unscramble("Q\u0016", "\u0091\u0019$P7xÄ§¨\u00A0èM\t"));
			});
			_ratioLabel = new __x__x______x_xxxx_(_loadingText);
			AddRow(Unscramble("#\u001F\u0013ïøÂüÒóÆÚÉ¤¢¥", "ÙÝ|;¤\u009Eþ"), _ratioLabel, true);
			AddSectionHeader(Unscramble("", ""), false);
			AddRow(Unscramble(".éçúñõÐÿËÉ¥´", "\u0004\u0090h}A«y)"), ((WelreLio.garvabex._x____x___x__x__xx_xx__.__xxx_x_____x___x__xx_xx._xxx_xx___________xxx___<WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x>)_context.___x__xxx__x__x_xxx__x_()).____xx_x__x_x__x_x__xx_().Count);
			AddRow(Unscramble("¾\u0090oc[omAX", "r@Ðo!á0S\u001DUø®\u0001"), ((WelreLio.garvabex._x____x___x__x__xx_xx__.__xxx_x_____x___x__xx_xx._xxx_xx___________xxx___<WelreLio.garvabex._x____x___x__x__xx_xx__.___xx_____x_xxxx__xxxx__>)_context.___xxxx__xxxx__x_xx__x()).____xx_x__x_x__x_x__xx_().Count);
			AddRow(Unscramble("çÛ¦»", "T~ëôÇ\u0007K\u0081\u00A0"), ((WelreLio.garvabex._x____x___x__x__xx_xx__.__xxx_x_____x___x__xx_xx._xxx_xx___________xxx___<WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x>)_context._xxxxxx_xx_xx__xx__xxx()).____xx_x__x_x__x_x__xx_().Count);
			AddSectionHeader(Unscramble("", "V\u000E.\u0001sðþmn"), false);
			AddRow(Unscramble("", "FØ]\\\u0011¯Ñèî½\u0093uA"), () => _statistics.__x___xx_xxxxx_x__x__xx_(BrainId));
			AddRow(Unscramble("7ëøöèÏÉÃðÔ¨®¡", ""), () => _statistics._xx_______x___xx____x__(BrainId));
			AddRow(Unscramble("Lbg\u007FSFNZ{+'6<\u0012\u0014", "}-\u0089Ð\u0094¿q"), () => _statistics.__xxxxxx____xxx___x__xx_(BrainId, WelreLio.garvabex._x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.Unknown));
			AddRow(Unscramble("", "ú¦\u000B¡Ù\u0013ù¬\u0080´çÞ"), () => _statistics.__xxxxxx____xxx___x__xx_(BrainId, WelreLio.garvabex._x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.Native));
			AddRow(Unscramble("©\u008B\u008Eg{~vrcC_^$:<", "¬ôçc"), () => _statistics.__xxxxxx____xxx___x__xx_(BrainId, WelreLio.garvabex._x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.NativeErrored));
			AddRow(Unscramble("]tzSOC_H", ""), () => _statistics.__xxxxxx____xxx___x__xx_(BrainId, WelreLio.garvabex._x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.Checking));
			AddRow(Unscramble("", "¾Wp×ò\u0012"), () => _statistics.__xxxxxx____xxx___x__xx_(BrainId, WelreLio.garvabex._x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.Updated));
			AddRow(Unscramble("", "xã½-Ï}U´FÔb\u0005"), () => _statistics.___x___xxx_xx____xxxxx_(BrainId), (long number) => __x_x_____xx___x___xx_xx.___xx_x_x_x__xxx_x_xxxx_._xx_x_x_x__xxx_x_xx_xxx<WelreLio.___xx__xxx____xx_xxx___.INativeClientUtilities>()._x_xxxx____xx_xx____xxx(number));
			AddRow(Unscramble("jI^Vy/!1(1\0\n\u0012", "ÕR?»\u009A³7ÑW{"), () => _statistics._x__x_x__x____xx_x__x_(BrainId), (long number) => __x_x_____xx___x___xx_xx.___xx_x_x_x__xxx_x_xxxx_._xx_x_x_x__xxx_x_xx_xxx<WelreLio.___xx__xxx____xx_xxx___.INativeClientUtilities>()._x_xxxx____xx_xx____xxx(number));
		}

		private void AddSectionHeader(string text, bool makeBigFont = false)
		{
			AddHeader(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Unscramble("\u0094¾¿\u0089\u0083\u0094ÔQ}qcwVXZY2f", "Y8÷G") + text, 0, false), makeBigFont);
		}

		private void AddHeader(string text, bool makeBigFont)
		{
			var label = new __x__x______x_xxxx_(text);
			if (makeBigFont)
			{
				label.Font = label.Font.WithSize(15.0).WithWeight(FontWeight.Bold);
			}
			else
			{
				label.Font = label.Font.WithWeight(FontWeight.Bold);
				label.MarginTop = 10.0;
			}
			_infoBox.PackStart(label);
		}

		private void UpdateRatio()
		{
			if (_firstValue != -1 && _thirdValue != -1 && _secondValue != -1)
			{
				_ratioLabel.Text = (_thirdValue / (float)(_firstValue + _secondValue)).ToString(Unscramble("\u0095Ð", "ùÓ¹Tëgý0"));
			}
		}

		private void AddRow(string caption, Func<object> valueGetter, NumToStringConverter converter = null)
		{
			Label valueLabel = AddRow(caption, _loadingText);
			WelreLio._x__x____xx___x__x_xx_x_.__xx______x__xxx_xx_.EnableExceptionLogging(Task.Run(delegate
			{
				Application.Invoke(delegate
				{
					object result = valueGetter();
					bool hasValue;
					long number;
					if (result is WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.__x__x_x__xxxxxxx_xx_xx<int> intResult)
					{
						hasValue = ((WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.________x______xxx__x__<WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.__x__x_x__xxxxxxx_xx_xx<int>>)intResult)._xx_x_xxxx__x_x_xxx_x__();
						number = intResult.Item;
					}
					else if (result is WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.__x__x_x__xxxxxxx_xx_xx<long> longResult)
					{
						hasValue = ((WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.________x______xxx__x__<WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.__x__x_x__xxxxxxx_xx_xx<long>>)longResult)._xx_x_xxxx__x_x_xxx_x__();
						number = longResult.Item;
					}
					else
					{
						throw new Exception(Unscramble("æêñòÇÕÁÀÒ§\u009B¤½\u00AD\u009FÍ\u0099\u008Ep~1jzRXFUb\u000E59;\u0017\u0005\u0010(äûÿùó×Î\u008EÐ®³ðõ³\u0091Ê¶\u009Dnb||\u007FqOBHP(>1g\u000E\u0006\u001E\u0010@", "I²#e\u001AZ\u008E#"));
					}
					if (result != null && hasValue)
					{
						valueLabel.Text = ((converter != null) ? converter(number) : number.ToString(Unscramble("©Þ", "\u008B-·wã\u0080Ã]q7¿é")));
					}
					else
					{
						valueLabel.Text = "";
					}
				}, true);
			}));
		}

		private Label AddRow(string caption, int value)
		{
			return AddRow(caption, value.ToString(Unscramble("\u008Fø", "Z¢\u0084@^\u0090")));
		}

		private Label AddRow(string caption, float value)
		{
			return AddRow(caption, value.ToString(Unscramble("!D", "")));
		}

		private Label AddRow(string caption, string value, bool captionFirst = true)
		{
			var label = new __x__x______x_xxxx_(value);
			AddRow(caption, label, captionFirst);
			return label;
		}

		private void AddRow(string caption, Label valueLabel, bool captionFirst)
		{
			var type = new HBox
			{
				Spacing = 0.0
			};
			if (!captionFirst)
			{
				valueLabel.WidthRequest = 120.0;
				valueLabel.TextAlignment = Alignment.End;
				type.PackStart(valueLabel);
			}
			string text = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Unscramble("{/,84\u0005G#\u0003\u001FñåàîÈËÜ\u0098", "Qx|ø4Ã\u0090") + caption, 0, false);
			if (captionFirst)
			{
				text += Unscramble("®", "");
			}
			type.PackStart(new __x__x______x_xxxx_(text)
			{
				WidthRequest = (captionFirst ? 120 : 300)
			});
			if (captionFirst)
			{
				type.PackStart(valueLabel);
			}
			_infoBox.PackStart(type);
		}

		private async Task LoadLogoAsync()
		{
			string logo = await __x_x_____xx___x___xx_xx._xxxxxxx_x___xxxxx____x_._xxxx____xx__xx_x_x_x_x(_brain);
			string logoPath = logo;
			Application.Invoke(delegate
			{
				Image image = null;
				if (File.Exists(logoPath))
				{
					try
					{
						image = __x_x_____xx___x___xx_xx.__xx__xx_____xxxx___xx_.__xx___x_xx__x___xx___x(logoPath, -1, -1);
					}
					catch (NotSupportedException)
					{
					}
				}
				if (image != null)
				{
					_logoView.Image = image.WithSize(100.0);
				}
			}, true);
		}

		private static string Unscramble(string text, string key)
		{
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (int)(c + i * 7) % 255);
			}
			return new string(array);
		}

		private delegate string NumToStringConverter(long value);
	}
}
