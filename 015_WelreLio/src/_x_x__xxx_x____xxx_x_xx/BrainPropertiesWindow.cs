/*
 * Builds a fixed-size properties window for one brain, with a 100-pixel image on the left and a
 * column of captioned rows on the right, grouped under bold section headers. Plain values are
 * written straight into labels. Statistics rows first show a loading text and are filled in later
 * by a queued callback that reads the value, formats it and writes it into the label. Three of
 * those callbacks also store a size in a shared field and recompute a ratio label, which keeps the
 * loading text until all three sizes have arrived. The image is loaded in the background and
 * applied on the UI thread only if the file exists and can be read.
 */
using System;
using Xwt;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using System.Linq;
using System.IO;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using System.Threading.Tasks;
using Xwt.Drawing;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
	public class BrainPropertiesWindow : ___xxx___x____xxx__xx_x
	{
		private VBox _contentBox;
		private ___xxx_xx___x__x____xx_x _brainInfo;
		private ImageView _brainImageView;
		private const int ImageSize = 100;
		private _xxx_xx_xx_x_xxxxx_xxx_x.__xxxxxxx__x__xx____xx_x _statistics;
		private __x_xxx____xx_x_x__x_xxx _brain;
		private string _loadingText;
		private Label _ratioLabel;

		public System.Guid BrainId
		{
			get;
			private set;
		}

		/// <summary>
		/// Sizes start at -1, meaning not yet known. UpdateRatio waits until none of the three is
		/// -1.
		/// </summary>
		private long _databaseSize = -1;
		private long _attachmentsSize = -1;
		private long _backupSize = -1;

		/// <summary>
		/// Captures the brain's id, info and statistics before BuildContent runs, because the row
		/// callbacks read these fields.
		/// </summary>
		public BrainPropertiesWindow(__x_xxx____xx_x_x__x_xxx brain)
		{
			BrainId = brain._xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx;
			_brain = brain;
			_brainInfo = brain._xxx_x_____xxxx_x__xx_xx;
			_statistics = brain._xxx_x_____xxxx_x__xx_xx.___x_x__x___xxxxxxx_;
			_loadingText = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("\\}lULS^l\n1;=\u0010\0\u0012\u000Eèæè", ""), 0, false);
			BuildContent();
		}

		/// <summary>
		/// Returns text of the same length. The seed is the sum of the key's first four characters,
		/// and each character is XORed with (seed + 7·i) mod 255, with the modulo applied before
		/// the XOR. For a seed of 250, index 1 uses 257 mod 255 = 2. Applying it twice with the
		/// same key gives back the input.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Rows appear top to bottom in the order the AddRow calls are made, so moving a call moves
		/// its row.
		/// </summary>
		private void BuildContent()
		{
			Title = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("", ""), 0, false);
			Width = 500;
			Height = 320;
			Padding = 0;

			HBox mainBox = new HBox { Margin = 15 };
			Content = mainBox;

			_brainImageView = new ImageView();
			_brainImageView.WidthRequest = _brainImageView.HeightRequest = ImageSize;
			_brainImageView.VerticalPlacement = WidgetPlacement.Start;
			// Started without awaiting, so layout continues. The image view is filled in whenever
			// the path lookup and load finish.
			LoadImageAsync();
			mainBox.PackStart(_brainImageView);

			_contentBox = new VBox { Spacing = 0, MarginLeft = 5 };
			mainBox.PackStart(_contentBox);

			AddHeader(_brain._xxx_x_____xxxx_x__xx_xx._x_xx____x_xx____x_____x, true);
			AddRow(DecodeString("¸e\u007Fw^EIKG]7/5", "F|\u0090©°æc"), ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.___x__xxx__xx_xx_x__xx_(DateTime.Now, true, true, true, true));

			Label idLabel = AddRow(DecodeString("i@U'", "eqîh5\u000C"), BrainId.ToString());
			idLabel.ButtonReleased += (sender, e) =>
			{
				_xx__xx_x__x___xx__xxx._xxx_x_x_xx__xx___xxx__(idLabel);
			};

			AddRow(DecodeString("ìÈÍÔÐ\u008A®", ""),
				_xxx_x__x__x__xxxx__xx__.___x_x_x_x_____xxxx__xx_._x_x_x_xxx___x__x_______(_brainInfo._xx_x_x_xx__x_x__x_xx__x._x_xxxx_x__xxx_xxxx__xx_)
				+ DecodeString("9", "iÜ{T\u008C¸\u009C")
				+ _xxx_x__x__x__xxxx__xx__.___x_x_x_x_____xxxx__xx_._xx__x_xx_x_xxxxxx_xx_xx(_brainInfo._xx_x_x_xx__x_x__x_xx__x._x_xxxx_x__xxx_xxxx__xx_, _brainInfo._x_x__x____xx_xx__xx_xxx));

			// Single throws unless exactly one entry matches both fields, so the window cannot be
			// built when there are no matching entries or several.
			var entry = _xxx_x__x__x__xxxx__xx__.___x_x_x_x_____xxxx__xx_._x__x__xxxxxxx___x_x__xx.Single(item =>
				item._x_xx___x___x___x_x_xxx_ == _brainInfo._xx_x_x_xx__x_x__x_xx__x._x_x_x_x____x_____x___x_
				&& item._____xx_x_xxx__xx___xxx == _brainInfo._xx_x_x_xx__x_x__x_xx__x._x_xxxx_x__xxx_xxxx__xx_);

			string dateText;
			// DateTime.MinValue marks an entry without a date. In that case a localized fallback
			// text is shown instead of the converted local time.
			if (entry.__xxxx_x__x___x_xxx__x_ != DateTime.MinValue)
			{
				dateText = ___xx_xxx_________xx_x__._xxx_x_xx_____xxx_xx_xxx._x___xxxx_xx___x_xxx___(entry.__xxxx_x__x___x_xxx__x_.ToLocalTime(), true);
			}
			else
			{
				dateText = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("\u008A¼½\u008F\u0085\u0096ÖS~`v2mOG]M", "\u0094¶\u001Dfóºúl¨"), 0, false);
			}
			AddRow(DecodeString("ÁõèÖúÉÙÝ\u0081\u00AD§¿", ""), dateText);

			AddSectionHeader(DecodeString("", ""));
			// Each of the three size converters records the raw size before formatting it and
			// calls UpdateRatio. The ratio label therefore fills in once the last of them arrives,
			// in whatever order they complete.
			AddRow(DecodeString("ËÎÂÁÜª½£", ""), () => _statistics._xxx_xx_x_x__xxxx___xx(BrainId), size =>
			{
				_databaseSize = size;
				UpdateRatio();
				return size.ToString(DecodeString("?H", "\\%Õ\u001A·\u000F"));
			});
			AddRow(DecodeString("", ""), () => _statistics._x____xx____xxxxx___xxxx(BrainId), size =>
			{
				_attachmentsSize = size;
				UpdateRatio();
				return size.ToString(DecodeString("Íº", "Ê \u0095\u0003³G"));
			});
			AddRow(DecodeString("\u0089¥½±\u0092", "êù\u0089WìGýê0^>{À"), () => _statistics.___x_x__x_xx________x_x(BrainId), size =>
			{
				_backupSize = size;
				UpdateRatio();
				return size.ToString(DecodeString("\u0011V", "eVÏÓZgÇþ¨á"));
			});
			// Created directly rather than through the string overload so the field keeps a
			// reference that UpdateRatio can update later.
			_ratioLabel = new ___x__xx___xx__x_xx__x__(_loadingText);
			AddRow(DecodeString("±lbxiqM]bU+>51\u0014", ""), _ratioLabel, true);

			AddSectionHeader(DecodeString("", "\u0086\u0089ï °1ék"));
			AddRow(DecodeString("-èèûòô×þÈÈÚµ", "øßØÇ\u009A\u00103*"), _brain.___x_xx_x_xxxxx_x____x_().__x__xx_x_x_x_x__xxxx_x_().Count);
			AddRow(DecodeString("", "Ò\r?/Ð\u0082ï©"), _brain._x__xx_xxx_x___x_xx_x__x().__x__xx_x_x_x_x__xxxx_x_().Count);
			AddRow(DecodeString("", "/6R\u001Eåenó"), _brain.______x__xxxx_x_x_x__x_().__x__xx_x_x_x_x__xxxx_x_().Count);

			AddSectionHeader(DecodeString("", "²oo\u0008UÍ&#f¿Þ"));
			AddRow(DecodeString("YqQI@", "\n&\u0015Ñà¢ß¬"), () => _statistics.__xxxxxx___xxxxx_(BrainId));
			AddRow(DecodeString("", "\u0011\u0094}®N"), () => _statistics._x___xxxxx____xx_xx_x_xx(BrainId));
			AddRow(DecodeString("", "Û®\u0091\u00ADÔs¶\u001B\\"), () => _statistics.________xxxx_xx____xxx_x(BrainId, ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.InternalDirectory));
			AddRow(DecodeString("", ""), () => _statistics.________xxxx_xx____xxx_x(BrainId, ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.ExternalFile));
			AddRow(DecodeString("ëÍÈ¦¸¿¹³\u00A0\u0082\u0098\u009Ffxb", "w·\u001AeôÙÈ±·\u0098"), () => _statistics.________xxxx_xx____xxx_x(BrainId, ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.ExternalDirectory));
			AddRow(DecodeString("ÿÊÔñ\u00AD¥¹ª", ""), () => _statistics.________xxxx_xx____xxx_x(BrainId, ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.ExternalUrl));
			AddRow(DecodeString("", ""), () => _statistics.________xxxx_xx____xxx_x(BrainId, ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.Icon));
			AddRow(DecodeString("\u00199*\0\u001E\u001D\u001BíÎæúø×øÛÃ¥", "\u009F\u000Bg>ãvÄ÷\u0097{"), () => _statistics._xxx_xxxxxx___x___x__x__(BrainId), size =>
			{
				return _xxx_x__x__x__xxxx__xx__._x_xx__x__x_xx__x_xx__xx.__xx___xxx___xxxxxxxx__x<INativeClientUtilities>()._x__xx_x__xxxxx__x_x_(size);
			});
			AddRow(DecodeString("%\u0010\u0015ïÎæúø×øÛÃ¥", ""), () => _statistics.____x__xxxx_x___xx__xx__(BrainId), size =>
			{
				return _xxx_x__x__x__xxxx__xx__._x_xx__x__x_xx__x_xx__xx.__xx___xxx___xxxxxxxx__x<INativeClientUtilities>()._x__xx_x__xxxxx__x_x_(size);
			});
		}

		/// <summary>
		/// Section headers are looked up as localized text under a prefixed key and are only titles
		/// when the caller says so.
		/// </summary>
		private void AddSectionHeader(string key, bool isTitle = false)
		{
			AddHeader(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("", "sÃÙ\u0097|òåÑ") + key, 0, false), isTitle);
		}

		/// <summary>
		/// Title headers are 15-point bold with no extra margin. Other headers are bold with a
		/// 10-pixel top margin to separate sections.
		/// </summary>
		private void AddHeader(string text, bool isTitle)
		{
			Label header = new ___x__xx___xx__x_xx__x__(text);
			if (isTitle)
			{
				header.Font = header.Font.WithSize(15).WithWeight(FontWeight.Bold);
			}
			else
			{
				header.Font = header.Font.WithWeight(FontWeight.Bold);
				header.MarginTop = 10;
			}
			_contentBox.PackStart(header);
		}

		private void UpdateRatio()
		{
			// The ratio is backup size over database plus attachments. With backup 300, database
			// 100 and attachments 50 it is 300 / 150 = 2. The float cast keeps the fraction.
			if (_databaseSize != -1 && _backupSize != -1 && _attachmentsSize != -1)
			{
				_ratioLabel.Text = ((float)_backupSize / (_databaseSize + _attachmentsSize)).ToString(DecodeString("\u009Cë", "¼ÚóGÞ$¢Ü\u0015S"));
			}
		}

		/// <summary>
		/// Adds a row showing the loading text at once, then queues the lookup from a background
		/// task onto the UI thread through Application.Invoke. As a result, valueGetter and the
		/// converter both run on the UI thread.
		/// </summary>
		private void AddRow(string caption, Func<object> valueGetter, NumToStringConverter converter = null)
		{
			Label valueLabel = AddRow(caption, _loadingText);
			_xxxxx___x_xx__xx__x__.EnableExceptionLogging(Task.Run(() =>
			{
				Application.Invoke(() =>
				{
					object result = valueGetter();
					bool hasValue;
					long number;
					// Only wrapped int or long results are accepted. Both are widened to long so
					// one converter type serves both, and any other type throws.
					if (result is ___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<int>)
					{
						var intResult = result as ___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<int>;
						hasValue = intResult.___x_x_x_______x_x_x_x__();
						number = intResult.Item;
					}
					else if (result is ___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<long>)
					{
						var longResult = result as ___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<long>;
						hasValue = longResult.___x_x_x_______x_x_x_x__();
						number = longResult.Item;
					}
					else
					{
						throw new Exception(DecodeString("", "ífÌ¼\u0084\u00118¯Ò=\u007FÔé"));
					}

					// A result without a value clears the label rather than leaving the loading
					// text in place.
					if (result != null & hasValue)
					{
						string text;
						// Without a converter the number is formatted with a fixed format string.
						// Converters may also update shared state, as the size rows do.
						if (converter == null)
						{
							text = number.ToString(DecodeString("F?", "óÌ¨\u009E¶'K\u0017ØT´"));
						}
						else
						{
							text = converter(number);
						}
						valueLabel.Text = text;
						return;
					}
					valueLabel.Text = "";
				}, true);
			}));
		}

		private Label AddRow(string caption, int value)
		{
			return AddRow(caption, value.ToString(DecodeString("\u009Aë", "\u0015Ç\u0011æd¨ó-ð")));
		}

		private Label AddRow(string caption, float value)
		{
			return AddRow(caption, value.ToString(DecodeString("\u0085à", "¡neVbËeöþ\u0093")));
		}

		private Label AddRow(string caption, string value, bool captionFirst = true)
		{
			Label valueLabel = new ___x__xx___xx__x_xx__x__(value);
			AddRow(caption, valueLabel, captionFirst);
			return valueLabel;
		}

		/// <summary>
		/// With captionFirst, the caption (with a suffix appended) takes a 120-pixel column and the
		/// value follows it. Otherwise the value is right-aligned in a 120-pixel column before a
		/// 300-pixel caption.
		/// </summary>
		private void AddRow(string caption, Label valueLabel, bool captionFirst)
		{
			HBox row = new HBox { Spacing = 0 };
			if (!captionFirst)
			{
				valueLabel.WidthRequest = 120;
				valueLabel.TextAlignment = Alignment.End;
				row.PackStart(valueLabel);
			}
			// Captions are keys: a prefix is prepended and the result is looked up as localized
			// text.
			string captionText = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("¯\u009B\u0098mgh8NPJFP33'6/M", "\r\u008B\u0083Ï") + caption, 0, false);
			if (captionFirst)
			{
				captionText += DecodeString("\u0014", "\u0097Miß9w");
			}
			row.PackStart(new ___x__xx___xx__x_xx__x__(captionText) { WidthRequest = captionFirst ? 120 : 300 });
			if (captionFirst)
			{
				row.PackStart(valueLabel);
			}
			_contentBox.PackStart(row);
		}

		/// <summary>
		/// The path is awaited outside the layout flow. Checking existence and loading both happen
		/// inside the UI-thread callback, and a NotSupportedException leaves the image null so the
		/// view stays empty.
		/// </summary>
		private async Task LoadImageAsync()
		{
			string imagePath = await _xxx_x__x__x__xxxx__xx__.___x_x_x_x_____xxxx__xx_._x_xx___x_x__xxxx_xxx_x(_brainInfo);
			Application.Invoke(() =>
			{
				Image image = null;
				if (File.Exists(imagePath))
				{
					try
					{
						image = _xxx_x__x__x__xxxx__xx__.Images.___x_xxx__x____x__x___x(imagePath, -1, -1);
					}
					catch (NotSupportedException)
					{
					}
				}
				if (image != null)
				{
					// Scaled to the same 100-pixel size requested for the view.
					_brainImageView.Image = image.WithSize(ImageSize);
				}
			}, true);
		}

		/// <summary>
		/// Takes the raw value widened to long and returns the label text.
		/// </summary>
		private delegate string NumToStringConverter(long value);
	}
}
