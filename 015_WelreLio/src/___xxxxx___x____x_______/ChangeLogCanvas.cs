using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using System.Linq;
using WelreLio.___x__x_x__xx_x_x_x______;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio.___xxxxx___x_xx_x_______;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using WelreLio.__xxxxxx_x_x___x_xx___x;
using WelreLio._x_xx__xx_____xxx___x__x.__x__x__x__xxx_xx__xxxx;
using WelreLio.______x_x__xxxx_x_xx__;
using WelreLio.___xxxxx_xx_x____xxx___;
using WelreLio.__xx____x__x_xx_x_______;
using WelreLio.__xx____x__x_xx_x_______._xx_x_x_x_x___x_x_x_x__;
using WelreLio.___x_x_xxxxxx_x_x___x__;
using ____xx__xxxx__x__x_xx_x = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;

namespace WelreLio.___xxxxx___x____x_______
{
	public class ChangeLogCanvas : Canvas
	{
		private __xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_ _brain;
		private bool _showUsers;
		private bool _showDates;

		private const double ColumnSpacing = 5;
		private const double RowSpacing = 5;
		private const double IconSize = 16;
		private const double AvatarSize = 20;
		private const double CornerRadius = 5;

		private Guid _thoughtId;
		private ____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x _scope;
		private List<____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx> _events;

		private const double UserColumnWeight = 0.15;
		private const double ActionColumnWeight = 0.2;
		private const double DetailColumnWeight = 0.34;
		private const double DateColumnWeight = 0.09;
		private const double TimeColumnWeight = 0.08;
		
		public double __xxxxxx_x___xx_xxxxx_ = 15;
		public double _xx_xxx____x__xxx_____x = 30;

		private readonly Color _separatorColor = new Color(0.75, 0.75, 0.75);
		private Dictionary<Guid, ____xx__xxxx__x__x_xx_x.__xx_xxx___xx____x___> _users = new Dictionary<Guid, ____xx__xxxx__x__x_xx_x.__xx_xxx___xx____x___>();
		private Image _thoughtIcon = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(Decode("}XR|7-:4O,\n\u0005\u0016ðäâ·éÊÏÒÙ°ä\u0099±¬\u0092\u0082\u0086\u0082-Kel~EEY^,=~'0\u0002", "\u0096,tñý"), true);
		private Image _defaultIcon = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(Decode("Z}yaXPQQh\t1(\t\u001D\u001F\u0007PÌáòýÄÛ\u0081þÔ·¿½«\u0099É\u00AD\u009D\u009Djlw}\u000EW@R", "OS¯»`û\u0003"), true);
		private Image _renamedIcon = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(Decode("vAUuL$%=t%\r\u001C\u001D\tëû¼ÐÍÆÉÐÏí\u009E¾·³\u0084\u008C\u0086ÕMkgqxGYQ\u0015\u0003*$>(\u0004\u0018\u0016.øøê¸íÊÌ", ""), true);
		private Image _createdIcon = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(Decode("", ""), true);
		private Image _deletedIcon = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(Decode("", "5ÄB/\u0085\u0085×\u0098IxÎåz£#"), true);
		private Image _attachmentAddedIcon = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(Decode("", ""), true);
		private Image _brainIcon = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(Decode("-èâÌçýÊÄ\u009FüÚµ¦\u00A0´\u0092Ç¹\u009A\u009Fahg5j@CCQ75}\u0016\u0008\u0006\u0004\u0013\u0019ªûüþ", ""), true);
		private Image _linkIcon = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(Decode("", "q\u008874&«"), true);
		private Image _attachmentRemovedIcon = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(Decode("", "ÝÚû\u0012L©$²"), true);

		private Image _propertyIcon = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(Decode("Epzd_UR,g\u00142-\u000E\u0018\u001C\n¯Áâ÷úÁØ\u009Cñ©´ºº®\u009AÄ²\u0097lh|px\rZ__", ""), true);

		public ChangeLogCanvas(bool showUsers, bool showDates, __xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_ brain, double width, Color backgroundColor)
		{
			_showUsers = showUsers;
			_showDates = showDates;
			_brain = brain;

			WidthRequest = width;
			BackgroundColor = backgroundColor;
		}

		private static string Decode(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var result = text.ToCharArray();
			for (var i = 0; i < result.Length; i++)
			{
				result[i] = (char)(result[i] ^ ((seed + i * 7) % 255));
			}

			return new string(result);
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			if (_events == null)
			{
				return;
			}

			ctx.SetColor(__xx___xx__xx_xxxxx_x_._x_x_x_x___x_xxx____xxx);
			var y = __xxxxxx_x___xx_xxxxx_;
			var contentWidth = WidthRequest - (__xxxxxx_x___xx_xxxxx_ * 2);
			var columnsWidth = contentWidth - 21;
			if (_showUsers)
			{
				columnsWidth -= 25;
			}

			var totalWeight = 0.54;
			if (_showUsers)
			{
				totalWeight += UserColumnWeight;
			}

			if (_showDates)
			{
				totalWeight += DateColumnWeight + TimeColumnWeight;
			}

			using (var layout = new TextLayout(this))
			{
				layout.Font = layout.Font.WithSize(12);
				layout.Trimming = TextTrimming.WordEllipsis;
				layout.Text = Decode("", "\u00890\u000Eé");
				var textHeight = layout.GetSize().Height;
				layout.Height = textHeight;
				var textOffset = (_xx_xxx____x__xxx_____x - textHeight) / 2;
				if (_events.Count == 0)
				{
					ctx.SetColor(_separatorColor);
					ctx.MoveTo(__xxxxxx_x___xx_xxxxx_ - 5, y + 0.5);
					ctx.LineTo(__xxxxxx_x___xx_xxxxx_ + contentWidth + 5, y + 0.5);
					ctx.Stroke();
					ctx.SetColor(__xx___xx__xx_xxxxx_x_._x_x_x_x___x_xxx____xxx);

					layout.Text = ______x_x__xxxx_x_xx__.GetText(Decode("kBPR$ 36*\u000C\u0003\u001DTÏçÇÿîÐÄÀÀ\u0081±¯¼°\u0082\u0088\u009D\u009D", "À\u0011Â\u0091.§lÀ"), 0, false);
					var emptyTextWidth = layout.GetSize().Width;
					ctx.DrawTextLayout(layout, (WidthRequest - emptyTextWidth) / 2, y + textOffset);

					y += _xx_xxx____x__xxx_____x;
				}

				string lastDate = null;
				foreach (var item in _events)
				{
					var x = __xxxxxx_x___xx_xxxxx_;
					double cellWidth;
					if (_showUsers)
					{
						var avatarStart = x;
						var avatarEnd = avatarStart + AvatarSize + 5;
						cellWidth = avatarEnd - x - 5;
						var avatar = _xx__xx__x_x_xxx_xx_x_x_._xxxx______x_x_x_xxx__xx._xx__xx___x___x_xx_x___x(_users[item.UserId], () => {
							QueueDraw();
						});
						ctx.DrawImage(avatar, x, y + (_xx_xxx____x__xxx_____x - AvatarSize) / 2, AvatarSize, AvatarSize);
						x = avatarEnd;
						var userEnd = x + (columnsWidth * UserColumnWeight / totalWeight);
						cellWidth = userEnd - x - 5;
						layout.Text = GetUserName(item);
						layout.Width = cellWidth;
						ctx.DrawTextLayout(layout, x, y + textOffset);
						x = userEnd;
					}

					var iconEnd = x + IconSize + 5;
					cellWidth = iconEnd - x - 5;
					ctx.DrawImage(GetEventIcon(item), x, y + (_xx_xxx____x__xxx_____x - IconSize) / 2, IconSize, IconSize);
					x = iconEnd;
					var actionEnd = x + (columnsWidth * ActionColumnWeight / totalWeight);
					cellWidth = actionEnd - x - 5;
					layout.Text = GetActionText(item);
					layout.Width = cellWidth;
					ctx.DrawTextLayout(layout, x, y + textOffset);
					x = actionEnd;
					var detailEnd = x + (columnsWidth * DetailColumnWeight / totalWeight);
					cellWidth = detailEnd - x;
					if (_showDates)
					{
						cellWidth -= 5;
					}

					layout.Text = GetDetailText(item);
					layout.Width = cellWidth;
					ctx.DrawTextLayout(layout, x, y + textOffset);
					x = detailEnd;
					if (_showDates)
					{
						var dateEnd = x + (columnsWidth * DateColumnWeight / totalWeight);
						cellWidth = dateEnd - x - 5;

						var dateText = __x_xxx_xxxx_xxxx_x_x__._xxxx__x_xx_____xxxxx_x_(((____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_)item).CreationDateTime.ToLocalTime(), false);
						if (lastDate != dateText)
						{
							ctx.SetColor(_separatorColor);
							ctx.MoveTo(__xxxxxx_x___xx_xxxxx_ - 5, y + 0.5);
							ctx.LineTo(__xxxxxx_x___xx_xxxxx_ + contentWidth + 5, y + 0.5);
							ctx.Stroke();
							ctx.SetColor(__xx___xx__xx_xxxxx_x_._x_x_x_x___x_xxx____xxx);
						}

						layout.Text = dateText;
						layout.Width = -1;
						var dateWidth = layout.GetSize().Width;
						ctx.DrawTextLayout(layout, x + (cellWidth - dateWidth), y + textOffset);
						lastDate = dateText;
						x = dateEnd;

						var timeEnd = x + (columnsWidth * TimeColumnWeight / totalWeight);
						cellWidth = timeEnd - x;
						ctx.RoundRectangle(x + 0.5, y + 6.5, cellWidth - 1, _xx_xxx____x__xxx_____x - 12, 5);
						var timeColor = GetTimeColor(((____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_)item).CreationDateTime.ToLocalTime());
						ctx.SetColor(timeColor);
						ctx.FillPreserve();
						ctx.SetColor(Colors.Gray);
						ctx.Stroke();
						var isDark = timeColor.Red + timeColor.Green + timeColor.Blue < 2;
						layout.Text = ______x_x__xxxx_x_xx__._x__xx_xx_x____x_x_____(((____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_)item).CreationDateTime.ToLocalTime(), false, false, true, false);
						layout.Width = -1;
						var timeWidth = layout.GetSize().Width;
						ctx.SetColor(isDark ? Colors.White : Colors.Black);
						ctx.DrawTextLayout(layout, x + (cellWidth - timeWidth) / 2, y + textOffset);
						ctx.SetColor(__xx___xx__xx_xxxxx_x_._x_x_x_x___x_xxx____xxx);

						x = timeEnd;
					}

					y += _xx_xxx____x__xxx_____x;
				}

				if (_showDates)
				{
					ctx.SetColor(_separatorColor);
					ctx.MoveTo(__xxxxxx_x___xx_xxxxx_ - 5, y + 0.5);
					ctx.LineTo(__xxxxxx_x___xx_xxxxx_ + contentWidth + 5, y + 0.5);
					ctx.Stroke();
					ctx.SetColor(__xx___xx__xx_xxxxx_x_._x_x_x_x___x_xxx____xxx);
				}
			}
		}

		private string GetUserName(____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx item)
		{
			if (item.UserId == __xxx_x__xxx_x____x_x___.____xx_____x_xxxx_xxxxx.___x_x___xxxx_x_xx_._xxx_xxx_xxxxx___xxxxx)
			{
				return "";
			}
		
			if ((object)_users[item.UserId] == null)
			{
				return item.UserId.ToString();
			}

			if (!string.IsNullOrEmpty(_users[item.UserId].FirstName))
			{
				return _users[item.UserId].FirstName + Decode("\u001A", "É\u0095/«êõ\u008D\u009DÁæU¢ô") + _users[item.UserId].LastName;
			}

			return _users[item.UserId].Username;
		}

		/// <summary>
		/// Converts the hour of a date and time to a color.
		/// </summary>
		/// <param name="time">Date and time to base color on.</param>
		/// <returns>Color.</returns>
		private Color GetTimeColor(DateTime time)
		{
			return GetTimeColor(time.TimeOfDay.Hours);
		}

		/// <summary>
		/// Converts an hour of the day to a color.
		/// </summary>
		/// <param name="hours">Hour to base color on.</param>
		/// <returns>Color.</returns>
		private Color GetTimeColor(double hours)
		{
			double full = 1;
			double none = 0;
			double gray = 0.7;
			var tint = ((full - gray) * 0.7) + gray;

			if (hours < 6)
			{
				return BlendColors(new Color(none, none, none), new Color(tint, gray, gray), hours / 6);
			}

			if (hours < 12)
			{
				return BlendColors(new Color(tint, gray, gray), new Color(full, full, full), (hours - 6) / 6);
			}

			if (hours < 18)
			{
				return BlendColors(new Color(full, full, full), new Color(gray, gray, tint), (hours - 12) / 6);
			}

			return BlendColors(new Color(gray, gray, tint), new Color(none, none, none), (hours - 18) / 6);
		}

		/// <summary>
		/// Blends both colors by the given proportion.
		/// </summary>
		/// <param name="first">First color.</param>
		/// <param name="second">Second color.</param>
		/// <param name="amount">Proportion of the second color.</param>
		/// <returns>Blended color.</returns>
		private Color BlendColors(Color first, Color second, double amount)
		{
			return new Color(
				first.Red * (1 - amount) + second.Red * amount,
				first.Green * (1 - amount) + second.Green * amount,
				first.Blue * (1 - amount) + second.Blue * amount);
		}

		private Image GetEventIcon(____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx item)
		{
			if (_scope == ____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.User || _scope == ____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.Brain)
			{
				if (item.SourceType == ____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.Thought)
				{
					if (item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.LinkModified ||
						item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.LinkDeleted ||
						item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.LinkCreated ||
						item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.LinkTypeChanged ||
						item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.LinkNameChanged ||
						item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.LinkLabelChanged ||
						item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.LinkThicknessChanged ||
						item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.LinkDirectionChanged ||
						item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.LinkColorChanged)
					{
						return _linkIcon;
					}
					else
					{
						return _thoughtIcon;
					}
				}
			}

			if (_scope == ____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.User && item.SourceType == ____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.Brain)
			{
				return _brainIcon;
			}

			switch (item.ModType)
			{
				case ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.Deleted:
					{
						return _deletedIcon;
					}
				case ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.AttachmentAdded:
					{
						return _attachmentAddedIcon;
					}
				case ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.AttachmentRemoved:
					{
						return _attachmentRemovedIcon;
					}
				case ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.Created:
					{
						return _createdIcon;
					}
				case ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.Renamed:
					{
						return _renamedIcon;
					}
				case ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.LabelChanged:
				case ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.TypeChanged:
					{
						return _propertyIcon;
					}
			}

			return _defaultIcon;
		}

		private string GetActionText(____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx item)
		{
			if (_scope == ____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.User && item.SourceType == ____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.Brain)
			{
				if (item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.Created)
				{
					return ______x_x__xxxx_x_xx__.GetText(Decode("ñ¬®¸¾¶\u0085\u008C\u0080\u0092ld?TvHFQ_", "3\u0012Áµ\u0008pÍû"), 0, false);
				}

				if (item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.Deleted)
				{
					return ______x_x__xxxx_x_xx__.GetText(Decode("áÜÞ¨®¦µ¼\u0090\u0082\u009D\u0097/]aztJ@W]", ""), 0, false);
				}

				if (item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.Changed)
				{
					if (string.IsNullOrEmpty(item.NewValue))
					{
						return ______x_x__xxxx_x_xx__.GetText(Decode("ÿÖ¤®¨¼¿\u0082\u009E\u0098\u0097n)\\pqL\\T\\s/#?\u0017\u0003\u000B\u0015\u001B", "\u0019^Çsû={\u0001ï³"), 0, false);
					}

					if (string.IsNullOrEmpty(item.OldValue))
					{
						return ______x_x__xxxx_x_xx__.GetText(Decode("Ý¡", "m¢9hqM.\rÉÜ´"), 0, false);
					}

					return ______x_x__xxxx_x_xx__.GetText(Decode("Ò¸", "Ôýés\u000Bq\u0008ýÖøû+\u0007À"), 0, false);
				}
			}

			if (_scope == ____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.User || _scope == ____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.Brain)
			{
				if (item.SourceType == ____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.Thought)
				{
					if (item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.Created)
					{
						return ______x_x__xxxx_x_xx__.GetText(Decode(" \u001B\u001FëïùôÿÑÅÜÔï\u0089«²¸\u0080ª\u0086\u008D`kg{xJ_", "\rü\u0008[x\u0081ù=¶¥"), 0, false);
					}

					if (item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.Deleted)
					{
						return ______x_x__xxxx_x_xx__.GetText(Decode("·\u0015\u001B£ìôó\u0080ÙË¸²¸\u008Aµ¡©?1=7$)", "¸`\u00A0¨K\u0017]\rì\u0087ðúS"), 0, false);
					}

					if (item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.Changed)
					{
						return ______x_x__xxxx_x_xx__.GetText(Decode(";Á«", "¥Ìç^\u0083\u0096»*m$Ç\u009CH"), 0, false);
					}

					if (item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.ChildLinked)
					{
						return ______x_x__xxxx_x_xx__.GetText(Decode("PKO[_)$/!5\u000C\u0004_5\u0010âäòòÇÍñÃÊ¤¯»·\u0084\u0086\u009B", "ï²\u000Bo\u0016"), 0, false);
					}
				}
			}

			return item._xx_x_xx_xx_x___x__x_xxx();
		}

		private string GetDetailText(____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx item)
		{
			if (_scope == ____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.User && item.SourceType == ____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.Brain)
			{
				var label = item.___x_xx_x_x__x__x_x__x__();
				string text;
				if (item.ExtraAId == _thoughtId)
				{
					text = _brain._xx_______xx_x_xxx_____(item.ExtraBId, ((____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_)item).CreationDateTime).Item;
				}
				else
				{
					text = _brain._xx_______xx_x_xxx_____(item.ExtraAId, ((____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_)item).CreationDateTime).Item;
				}

				if (text == null)
				{
					____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x thought;
					if (item.ExtraAId == _thoughtId)
					{
						thought = _brain.__xxx__x____x__xx_xx___x(item.ExtraBId).Thought;
					}
					else
					{
						thought = _brain.__xxx__x____x__xx_xx___x(item.ExtraAId).Thought;
					}

					if ((object)thought != null)
					{
						text = Decode("¼", "p.#&\u001A\u007FL?") + __xxxxxx_x_x___x_xx___x._x_x_xx__xxxx___xx__xx__._x_x_xxx__xxxx_x___xx_xx(thought.Name) + Decode("(", "\u0083}¤ÏÖ\u0083OªèNàÊ");
					}
					else
					{
						text = Decode("²", "Ós\u0094\u000ER\u000B") + ______x_x__xxxx_x_xx__.GetText(Decode("Ç×&ÊÕÂ\u00ADýºß²î", "\u009Cl¨\u0088"), 0, false) + Decode("¾", "");
					}
				}

				text = __xxxxxx_x_x___x_xx___x._x_x_xx__xxxx___xx__xx__._x_x_xxx__xxxx_x___xx_xx(text);

				if (!string.IsNullOrEmpty(label) && !string.IsNullOrEmpty(text))
				{
					return label + Decode("¥°", "Þ\u0014¢ó§äÉ r") + text;
				}

				if (!string.IsNullOrEmpty(label))
				{
					return label;
				}

				return text;
			}

			return item.___x_xx_x_x__x__x_x__x__();
		}

		/// <summary>
		/// Removes odd looking events from the list.
		/// </summary>
		/// <param name="events">List of events before being processed</param>
		/// <returns>List of events after being processed</returns>
		private List<____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx> FilterEvents(List<____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx> events)
		{
			var result = new List<____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx>();
			____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx lastRename = null;
			var items = events.ToArray();
			for (var i = 0; i < items.Length; i++)
			{
				var item = items[i];
				____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx previous = null;
				if (i > 0)
				{
					previous = items[i - 1];
				}

				if (item.UserId == Guid.Empty)
				{
					continue;
				}

				if (_scope == ____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.User)
				{
					if (previous != null && previous.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.Renamed)
					{
						continue;
					}

					// Remove duplicate changes.
					if (item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.Renamed)
					{
						if (lastRename != null)
						{
							// Remove duplicates within 1/5 of a second.
							if (((____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_)item).CreationDateTime - ((____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_)lastRename).CreationDateTime < TimeSpan.FromMilliseconds(200))
							{
								lastRename.OldValue = item.OldValue;
								lastRename = null;
								continue;
							}
						}

						lastRename = item;
					}
				}

				if (item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.ParentLinked &&
					items.Length > i + 1)
				{
					var next = items[i + 1];

					if (next.SourceType == ____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.Thought &&
						next.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.Created &&
						((____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_)next).CreationDateTime - ((____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_)item).CreationDateTime < TimeSpan.FromMilliseconds(200))
					{
						continue;
					}
				}

				if (item.SourceType == ____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.Thought &&
					item.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.ChildLinked &&
					items.Length > i + 1)
				{
					var next = items[i + 1];

					if (next.SourceType == ____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.Thought &&
						next.ModType == ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.Created &&
						((____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_)next).CreationDateTime - ((____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_)item).CreationDateTime < TimeSpan.FromMilliseconds(200))
					{
						continue;
					}
				}

				result.Add(item);
			}

			return result;
		}

		/// <summary>
		/// Show thought events to the user.
		/// </summary>
		/// <param name="thoughtId">Thought Id.</param>
		/// <param name="scope">User or brain.</param>
		/// <param name="events">If the list of events has already been loaded, this will prevent an extra open of the file.</param>
		public void __x_x_xx__xxxx___x_x(Guid thoughtId, ____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x scope, List<____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx> events = null)
		{
			_scope = scope;
			_thoughtId = thoughtId;
			if (events == null)
			{
				_events = _brain._x__x____xxx_xx_x_xxx_x_(thoughtId, -1, true).Item;
			}
			else
			{
				_events = events;
			}

			_events = FilterEvents(_events);
			MinHeight = (_events.Count * _xx_xxx____x__xxx_____x) + (__xxxxxx_x___xx_xxxxx_ * 2);

			foreach (var userId in _events.Select(e => e.UserId).Distinct())
			{
				var user = _brain.__________xxx_xxx_x_(userId);
				_users[userId] = user;
			}

			QueueDraw();
		}
	}
}
