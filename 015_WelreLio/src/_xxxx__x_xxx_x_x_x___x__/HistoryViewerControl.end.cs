/*
 * Draws a read-only table of change records on a canvas, one fixed-height row each, and turns
 * those records into icons, labels and tinted time badges. The public loader method stores the
 * viewed item's id and source type, fetches records from _brain (or takes the given list), filters
 * and merges them, caches one user object per distinct UserId, sets MinHeight and queues a redraw.
 * OnDraw then reads _modifications, _users, _sourceType and _thoughtId, which only that loader
 * sets, and asks GetIcon, GetActionText, GetDetailText, GetUserName and GetTimeColor for each
 * cell. Until the loader runs, nothing is drawn.
 */
using System;
using System.Collections.Generic;
using Xwt.Drawing;
using WelreLio._____x__x__x__xxx_______;
using System.Linq;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	public class _xx_xxx_x_xxxx__x__xx_ : Xwt.Canvas
	{
		WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx _brain;
		bool _showUsers;
		bool _showDates;
		const double LineOverhang = 5;
		const double ColumnSpacing = 5;
		const double IconSize = 16;
		const double AvatarSize = 20;
		const double CornerRadius = 5;

		/// <summary>
		/// Outer margin: it sets the left and top start of drawing and is subtracted twice from
		/// WidthRequest to get the content width.
		/// </summary>
		public double _x_xx_x___x_xx__x_x_x = 15;
		/// <summary>
		/// Height of every row; text, icons, avatars and time badges are centred vertically inside
		/// it.
		/// </summary>
		public double __x_x_xx_x_x___x_x_x_x_ = 30;
		readonly Color _separatorColor = new Color(0.75, 0.75, 0.75);
		/// <summary>
		/// One entry per distinct UserId in _modifications, filled by the loader; OnDraw and
		/// GetUserName index it directly, so each shown record's user must have been loaded first.
		/// </summary>
		Dictionary<Guid, ___x_xx___xxxx__x_x_x_> _users = new Dictionary<Guid, ___x_xx___xxxx__x_x_x_>();
		/// <summary>
		/// Null until the loader runs, which makes OnDraw return without drawing.
		/// </summary>
		List<__x_x_x_x____x_x_____> _modifications;
		/// <summary>
		/// Id of the viewed item, used by GetDetailText to decide which end of a link record is the
		/// other side.
		/// </summary>
		Guid _thoughtId = Guid.Empty;

		/// <summary>
		/// Selects the view-specific rules in FilterModifications, GetIcon, GetActionText and
		/// GetDetailText.
		/// </summary>
		_xxx_x____x__xx__xxxxx_ _sourceType;
		/// <summary>
		/// Relative column widths; Action and Detail are always drawn and sum to 0.54, which is why
		/// OnDraw starts ratioTotal there and adds the optional columns.
		/// </summary>
		const double UserColumnRatio = 0.15;
		const double ActionColumnRatio = 0.2;
		const double DetailColumnRatio = 0.34;
		const double DateColumnRatio = 0.09;
		const double TimeColumnRatio = 0.08;
		/// <summary>
		/// Icons are loaded once per control instance during field initialisation, and GetIcon
		/// picks one per row.
		/// </summary>
		Xwt.Drawing.Image _attachmentImage = _xx_x_x______x____xx__.LoadImage(Unscramble("ÇòÄêÝ×Ôªå\u0096¼\u0093\u008C\u009A\u009A\u008C*B\u007FxGB]\u001Bt*9%7-\u001FC5\u000FöèóÿóÀÂÇ\u0094±¦¨", "ÃMW+"), true);
		Xwt.Drawing.Image _defaultImage = _xx_x_x______x____xx__.LoadImage(Unscramble("[~xfYSP.i\n0/\u0008\u001E\u001E\u0008QÏàõüÇÚ\u009Eÿ×¶¸¼¨\u0098Æ¬\u009E\u009Ckkv~\u000FXAQ", "õAÑ\u0006_7½wÅ"), true);
		Xwt.Drawing.Image _renamedImage = _xx_x_x______x____xx__.LoadImage(Unscramble("Y|~`[Q^Pk\u00086)\n\u001C\0\u0006SÍæóþÅÔ\u0080áÓ¬¦³¹\u00ADÈ£\u0095\u008Djmplz\u0008lWO+?1#;1\u0015\u0003\u001F¯øáñ", "bóPf>(\u000B\u0002Æ+"), true);
		Xwt.Drawing.Image _createdImage = _xx_x_x______x____xx__.LoadImage(Unscramble("6\u0001\u00155\u000Cäåý´åÍÜÝÉ«»ü\u0090\u008D\u0086\u0089\u0090\u008F*C{jTH\\L\u0012\0849+\u0003\tZ\u000Bìî", "q=YZô9\u009C\u0008}YY\u0011ãr"), true);
		Xwt.Drawing.Image _deletedImage = _xx_x_x______x____xx__.LoadImage(Unscramble("ÂõÁéÀØ©©à\u0091¹\u0090\u0081\u0085\u0097p)Gx}DOB\u0016w/> 4\u0010\u0010^3\u001BééçÿÅ\u0086ßØÚ", "Ï¾¹N®\u0081\u00120"), true);
		Xwt.Drawing.Image _linkedImage = _xx_x_x______x____xx__.LoadImage(Unscramble("_z|bUO\\Rm\u000E4+4\u0012\u0002\u0004UËäñðûÖ\u0082ûÓ²¼\u00A0¤¤Ê\u00AD\u009D\u008Bfg{8mJL", "¥Lt¤gv\u0015»æX\u0095ÂQ"), true);
		Xwt.Drawing.Image _linkImage = _xx_x_x______x____xx__.LoadImage(Unscramble("'\u0012äÊý÷ôÊ\u0085öÜ³¬ºº¬Í£\u009C\u0099gb};TJYEWM?c\u00182\u000C\u0002\u0015\u0013Põâô", ""), true);
		Xwt.Drawing.Image _attachmentDetailImage = _xx_x_x______x____xx__.LoadImage(Unscramble("\u00ADimMd|ME\u001C}%4%!3\u0013D8\u0015\u001EáèçµêÀÃÃÑ·µý\u0094\u008E\u009C\u008AØ\u008Dkk", ""), true);
		Xwt.Drawing.Image _unlinkedImage = _xx_x_x______x____xx__.LoadImage(Unscramble("ÚýùáØÐÑÑè\u0089±¨\u0089\u009D\u009F\u0087ÐO`u|GZ\u001E\u007FW68<(\u0018F=\u0013\u0010áæðüÒÂÊ\u009BÌ\u00AD\u00AD", "0¡¸\u0004\u009Aû»É¬¨zÍ"), true);
		Xwt.Drawing.Image _labelImage = _xx_x_x______x____xx__.LoadImage(Unscramble("\u0016!5\u0015,\u0004\u0005\u001DTÅíüýéËÛ\u009Cð\u00AD¦©°¯Í¢\u0098\u008Bth|l2`E]WM#)z+\u000C\u000E", "L9\r¯\u0096|Hõê"), true);

		/// <summary>
		/// WidthRequest set here is the width OnDraw later divides among the columns.
		/// </summary>
		public _xx_xxx_x_xxxx__x__xx_(bool showUsers, bool showDates, WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain, double width, Color backgroundColor)
		{
			_showUsers = showUsers;
			_showDates = showDates;
			_brain = brain;
			WidthRequest = width;
			BackgroundColor = backgroundColor;
		}
			
		protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
		{
			if (_modifications == null)
				return;

			ctx.SetColor(GuiColors.__xx_xx____xx_xx_xxx___x);

			double y = _x_xx_x___x_xx__x_x_x;
			// columnsWidth removes the fixed-size columns before sharing: 21 is IconSize plus
			// ColumnSpacing, and 25 is AvatarSize plus ColumnSpacing.
			double contentWidth = WidthRequest - _x_xx_x___x_xx__x_x_x * 2;
			double columnsWidth = contentWidth - 21;
			if (_showUsers)
				columnsWidth -= 25;

			// Each ratio column gets columnsWidth * ratio / ratioTotal, so the shown ratio columns
			// fill columnsWidth exactly. Example: WidthRequest 400 and margin 15 give contentWidth
			// 370, columnsWidth 349, or 324 with users; with users and dates ratioTotal is 0.86,
			// so the action column gets 324 * 0.2 / 0.86 ≈ 75.3.
			double ratioTotal = 0.54;
			if (_showUsers)
				ratioTotal += UserColumnRatio;
			if (_showDates)
				ratioTotal += DateColumnRatio + TimeColumnRatio;
			
			using (var layout = new Xwt.Drawing.TextLayout(this))
			{
				layout.Font = layout.Font.WithSize(12);
				layout.Trimming = (TextTrimming)2;
				layout.Text = Unscramble("HFYE\u0018W#$33\u0016", "");
				// One line's height at this font size is measured once and fixed as the layout
				// height; textOffset then centres that line in a row.
				var textHeight = layout.GetSize().Height;
				layout.Height = textHeight;
				double textOffset = (__x_x_xx_x_x___x_x_x_x_ - textHeight) / 2;

				// With no records, a top separator and a centred message take the place of the
				// first row.
				if (_modifications.Count == 0)
				{
					ctx.SetColor(_separatorColor);
					ctx.MoveTo(_x_xx_x___x_xx__x_x_x - LineOverhang, y + 0.5);
					ctx.LineTo(_x_xx_x___x_xx__x_x_x + contentWidth + LineOverhang, y + 0.5);
					ctx.Stroke();
					ctx.SetColor(GuiColors.__xx_xx____xx_xx_xxx___x);
					layout.Text = __xx__x___x__x__x_x____x.GetText(Unscramble("", "*a\\\u0008P÷ãð\u009F"), 0, false);
					double emptyTextWidth = layout.GetSize().Width;
					ctx.DrawTextLayout(layout, (WidthRequest - emptyTextWidth) / 2, y + textOffset);
					y += __x_x_xx_x_x___x_x_x_x_;
				}

				string lastDate = null;
				foreach (var modification in _modifications)
				{
					double x = _x_xx_x___x_xx__x_x_x;
					double columnWidth;
					if (_showUsers)
					{
						var avatarEnd = x + AvatarSize + ColumnSpacing;
						columnWidth = avatarEnd - x - ColumnSpacing;
						// The avatar call gets a callback that queues a redraw of this canvas;
						// _users must already hold this UserId or the indexer throws.
						var avatar = _x_xx__xx__x_xxx___x_xx_._xx_x_xxxx____xx_x__xx_x.__x____xx_x__xx_xxx__(_users[modification.UserId], () => QueueDraw());
						ctx.DrawImage(avatar, x, y + (__x_x_xx_x_x___x_x_x_x_ - AvatarSize) / 2, AvatarSize, AvatarSize, 1);
						x = avatarEnd;
						var userEnd = x + columnsWidth * UserColumnRatio / ratioTotal;
						columnWidth = userEnd - x - ColumnSpacing;
						layout.Text = GetUserName(modification);
						layout.Width = columnWidth;
						ctx.DrawTextLayout(layout, x, y + textOffset);
						x = userEnd;
					}

					var columnEnd = x + IconSize + ColumnSpacing;
					// Icon column is a fixed IconSize wide; the following text columns take their
					// share of columnsWidth.
					columnWidth = columnEnd - x - ColumnSpacing;

					ctx.DrawImage(GetIcon(modification), x, y + (__x_x_xx_x_x___x_x_x_x_ - IconSize) / 2, IconSize, IconSize, 1);
					x = columnEnd;
					columnEnd = x + columnsWidth * ActionColumnRatio / ratioTotal;
					columnWidth = columnEnd - x - ColumnSpacing;

					layout.Text = GetActionText(modification);
					layout.Width = columnWidth;
					ctx.DrawTextLayout(layout, x, y + textOffset);
					x = columnEnd;
					columnEnd = x + columnsWidth * DetailColumnRatio / ratioTotal;
					// The detail column keeps no ColumnSpacing gap; when dates follow,
					// LineOverhang is taken off instead.
					columnWidth = columnEnd - x;
					if (_showDates)
						columnWidth -= LineOverhang;
					layout.Text = GetDetailText(modification);
					layout.Width = columnWidth;
					ctx.DrawTextLayout(layout, x, y + textOffset);
					x = columnEnd;

					if (_showDates)
					{
						var dateEnd = x + columnsWidth * DateColumnRatio / ratioTotal;
						columnWidth = dateEnd - x - LineOverhang;
						// The date text doubles as a group key: a separator is drawn above a row
						// only when its date differs from the row before, and lastDate starting
						// null puts one above the first row.
						string date = WelreLio._____x__x__x__xxx_______._x_x_x_______x____x__xx._____x_xxx_x_xxxx___x_(modification.CreationDateTime.ToLocalTime(), false);
						if (lastDate != date)
						{
							ctx.SetColor(_separatorColor);
							ctx.MoveTo(_x_xx_x___x_xx__x_x_x - LineOverhang, y + 0.5);
							ctx.LineTo(_x_xx_x___x_xx__x_x_x + contentWidth + LineOverhang, y + 0.5);
							ctx.Stroke();
							ctx.SetColor(GuiColors.__xx_xx____xx_xx_xxx___x);
						}
						layout.Text = date;
						// Width -1 clears the width set for earlier columns, so GetSize returns
						// the natural width used to right-align the date.
						layout.Width = -1;
						double dateWidth = layout.GetSize().Width;
						ctx.DrawTextLayout(layout, x + (columnWidth - dateWidth), y + textOffset);
						lastDate = date;
						x = dateEnd;

						var timeEnd = x + columnsWidth * TimeColumnRatio / ratioTotal;
						columnWidth = timeEnd - x;
						// The badge is inset 6 units top and bottom, and the half-unit offsets
						// line the 1-unit outline up with pixel edges.
						ctx.RoundRectangle(x + 0.5, y + 6.5, columnWidth - 1, __x_x_xx_x_x___x_x_x_x_ - 12, CornerRadius);
						var timeColor = GetTimeColor(modification.CreationDateTime.ToLocalTime());
						ctx.SetColor(timeColor);
						ctx.FillPreserve();
						ctx.SetColor(Colors.Gray);
						ctx.Stroke();

						// Channel sum below 2.0 picks white text. At hour 3 the fill is about
						// (0.455, 0.35, 0.35), sum 1.155, so white; at hour 9 it is about (0.955,
						// 0.85, 0.85), sum 2.655, so black.
						bool isDark = (timeColor.Red + timeColor.Green + timeColor.Blue) < 2.0;

						layout.Text = __xx__x___x__x__x_x____x._xx_x_xxxxx_x_x___xx_x(modification.CreationDateTime.ToLocalTime(), false, false, true, false);
						layout.Width = -1;
						var timeWidth = layout.GetSize().Width;
						ctx.SetColor(isDark ? Colors.White : Colors.Black);
						ctx.DrawTextLayout(layout, x + (columnWidth - timeWidth) / 2, y + textOffset);
						ctx.SetColor(GuiColors.__xx_xx____xx_xx_xxx___x);

						x = timeEnd;
					}

					y += __x_x_xx_x_x___x_x_x_x_;
				}
				// The closing separator is drawn only in the date layout, where the separators
				// mark date groups.
				if (_showDates)
				{
					ctx.SetColor(_separatorColor);
					ctx.MoveTo(_x_xx_x___x_xx__x_x_x - LineOverhang, y + 0.5);
					ctx.LineTo(_x_xx_x___x_xx__x_x_x + contentWidth + LineOverhang, y + 0.5);
					ctx.Stroke();
					ctx.SetColor(GuiColors.__xx_xx____xx_xx_xxx___x);
				}
			}
		}
	
		/// <summary>
		/// Precedence: the guest id gets a fixed text, a null cached user shows the raw Guid, a
		/// non-empty FirstName joins first and last name, and otherwise Username is used.
		/// </summary>
		string GetUserName(__x_x_x_x____x_x_____ modification)
		{
			if (modification.UserId == WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx.GuestUserId)
				return ";";

			if (_users[modification.UserId] == null)
				return modification.UserId.ToString();

			if (!String.IsNullOrEmpty(_users[modification.UserId].FirstName))
				return _users[modification.UserId].FirstName + Unscramble("\u000E", "Õïá\u0086:é«¹") + _users[modification.UserId].LastName;

			return _users[modification.UserId].Username;
		}

		private Xwt.Drawing.Color GetTimeColor(DateTime time)
		{
			// TimeOfDay.Hours is a whole number from 0 to 23, so the badge colour changes in
			// hourly steps.
			return GetTimeColor(time.TimeOfDay.Hours);
		}

		/// <summary>
		/// A four-stop gradient across the day: black at 0, a red-leaning tint at 6, white at 12, a
		/// blue-leaning tint at 18, then back toward black. strongTint is (1 - 0.7) * 0.7 + 0.7 =
		/// 0.91, so the 6 o'clock stop is (0.91, 0.7, 0.7).
		/// </summary>
		private Xwt.Drawing.Color GetTimeColor(double hour)
		{
			double light = 1;
			double dark = 0;
			double tint = 0.7;
			double strongTint = (light - tint) * 0.7 + tint;

			if (hour < 6)
				return BlendColors(new Xwt.Drawing.Color(dark, dark, dark), new Xwt.Drawing.Color(strongTint, tint, tint), hour / 6);
			else if (hour < 12)
				return BlendColors(new Xwt.Drawing.Color(strongTint, tint, tint), new Xwt.Drawing.Color(light, light, light), (hour - 6) / 6);
			else if (hour < 18)
				return BlendColors(new Xwt.Drawing.Color(light, light, light), new Xwt.Drawing.Color(tint, tint, strongTint), (hour - 12) / 6);
			// Covers hours 18 to 23; hour 23 uses amount 5/6 and gives about (0.117, 0.117,
			// 0.152).
			return BlendColors(new Xwt.Drawing.Color(tint, tint, strongTint), new Xwt.Drawing.Color(dark, dark, dark), (hour - 18) / 6);
		}

		/// <summary>
		/// The seed is the sum of the first four key characters, cut to a char. Each character is
		/// XORed with (seed + 7 * index) % 255, because % binds tighter than ^, so the same call
		/// with the same key restores the input; for example, index 2 uses (seed + 14) % 255.
		/// </summary>
		static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

		/// <summary>
		/// Linear blend per channel: amount 0 gives from, 1 gives to, and 0.5 gives the midpoint.
		/// </summary>
		private Color BlendColors(Color from, Color to, double amount)
		{
			return new Color(from.Red * (1 - amount) + to.Red * amount, from.Green * (1 - amount) + to.Green * amount, from.Blue * (1 - amount) + to.Blue * amount);
		}
		
		/// <summary>
		/// Precedence: attachment records in Thought or Link views get an attachment icon, the
		/// detail variant when the numeric ModType is 801 to 809; link records in a Thought view
		/// get the link icon; everything else is chosen by ModType, with a default image for
		/// unlisted types.
		/// </summary>
		Xwt.Drawing.Image GetIcon(__x_x_x_x____x_x_____ modification)
		{
			if (_sourceType == _xxx_x____x__xx__xxxxx_.Thought || _sourceType == _xxx_x____x__xx__xxxxx_.Link)
			{
				if (modification.SourceType == _xxx_x____x__xx__xxxxx_.Attachment)
				{
					if ((int)modification.ModType >= 801 && (int)modification.ModType <= 809)
						return _attachmentDetailImage;
					return _attachmentImage;
				}
			}

			if (_sourceType == _xxx_x____x__xx__xxxxx_.Thought && modification.SourceType == _xxx_x____x__xx__xxxxx_.Link)
			{
				return _linkImage;
			}

			switch (modification.ModType)
			{
				case __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Deleted :
					return _deletedImage;
				case __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Linked :
					return _linkedImage;
				case __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Unlinked :
					return _unlinkedImage;
				case __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Created :
					return _createdImage;
				case __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Renamed :
					return _renamedImage;
				case __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.LabelChanged :
				case __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.LabelRemoved :
					return _labelImage;
				default :
					return _defaultImage;
			}
		}

		/// <summary>
		/// Link records in a Thought view get their own texts for Created, Deleted and Modified,
		/// where Modified splits by an empty NewValue, then an empty OldValue, then both set.
		/// Attachment records in Thought or Link views map four ModTypes. Any other case uses the
		/// record's own text method.
		/// </summary>
		string GetActionText(__x_x_x_x____x_x_____ modification)
		{
			if (_sourceType == _xxx_x____x__xx__xxxxx_.Thought && modification.SourceType == _xxx_x____x__xx__xxxxx_.Link)
			{
				switch (modification.ModType)
				{
					case __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Created :
						return __xx__x___x__x__x_x____x.GetText(Unscramble(";", "\u000EÑïûYk½á"), 0, false);
					case __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Deleted :
						return __xx__x___x__x__x_x____x.GetText(Unscramble("¡", ""), 0, false);
					case __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Modified :
					{
						if (String.IsNullOrEmpty(modification.NewValue))
							return __xx__x___x__x__x_x____x.GetText(Unscramble("ù", "Øõ¥ÀpÊ·~"), 0, false);
						if (String.IsNullOrEmpty(modification.OldValue))
							return __xx__x___x__x__x_x____x.GetText(Unscramble("2ééýýËÊÑÃ×ª¢ý\u009B\u0085\u008C\u008A\u0092±lbxV@JJZ", "\"â\u0088ñ;B.£ÙA<"), 0, false);
						return __xx__x___x__x__x_x____x.GetText(Unscramble("]xzLJZY <&93J(\u001A\u0018îàëñÐÊÄÚôÞ¤¨¸", ""), 0, false);
					}
				}
			}

			if (_sourceType == _xxx_x____x__xx__xxxxx_.Thought || _sourceType == _xxx_x____x__xx__xxxxx_.Link)
			{
				if (modification.SourceType == _xxx_x____x__xx__xxxxx_.Attachment)
				{
					switch (modification.ModType)
					{
						case __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Created :
							return __xx__x___x__x__x_x____x.GetText(Unscramble("HcwsGALWI-$<w!\u0003\n\u0010\u0018ÂþåùüÎÀÑÕ¶", "µ\u0082÷ÔÉóÑ©"), 0, false);
						case __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Deleted :
							return __xx__x___x__x__x_x____x.GetText(Unscramble("éÄÖÐ¦®\u00AD´¨\u008A\u0085\u009FÖRbczjFNpLK'.<6\u0007\u0007\u0004", "¦°(%Ãd"), 0, false);
						case __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Modified :
							return __xx__x___x__x__x_x____x.GetText(Unscramble("£ÀA64/@53<8¹¢\u008d", ""), 0, false);
						case __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Attached :
							return __xx__x___x__x__x_x____x.GetText(Unscramble("äßÓ×£¥°»\u0095\u0081\u0080\u0098ÓHcwsGAJR|0?3:\u0008\n\u000B\u001B\u0008", "¡:\u0088EÎ'`I\\¡"), 0, false);
					}
				}
			}

			return modification._xxxx__xxx__xx__xx__xx();
		}

		string GetDetailText(__x_x_x_x____x_x_____ modification)
		{
			// For a link record, the other end is ExtraBId when ExtraAId is the viewed item, and
			// ExtraAId otherwise. Its name is first looked up as of the record's CreationDateTime.
			if (_sourceType == _xxx_x____x__xx__xxxxx_.Thought && modification.SourceType == _xxx_x____x__xx__xxxxx_.Link)
			{
				var description = modification._xxxxxxxxx___xxxx___x_x();
				String linkedName = null;
				if (modification.ExtraAId == _thoughtId)
					linkedName = _brain._xxx__xx_x__xxx__x____(modification.ExtraBId, modification.CreationDateTime).Item;
				else
					linkedName = _brain._xxx__xx_x__xxx__x____(modification.ExtraAId, modification.CreationDateTime).Item;

				// When no historical name exists, the current thought name is used with a prefix
				// and suffix; if that thought is also not found, a localised text with its own
				// prefix and suffix is used.
				if (linkedName == null)
				{
					_xx_xxxx_x___x__x_x_xx__ thought;
					if (modification.ExtraAId == _thoughtId)
						thought = _brain.FindThought(modification.ExtraBId).Thought;
					else
						thought = _brain.FindThought(modification.ExtraAId).Thought;
					
					if (thought != null)
					{
						linkedName = Unscramble("û", "") + WelreLio._____x__x__x_xx___x_x_._xxxx_xxxxxxxx______x___._x___x___x_x_x_xxxxx___(thought.Name) + Unscramble("Ç", "\u0003ñLYÎÙ\u0016äÛ");
					}
					else
					{
						linkedName = Unscramble("\u009A", "&~¡{ºÉç\u008Fµ\\") + __xx__x___x__x__x_x____x.GetText(Unscramble("\u008F¦´¾¸\u008C\u008F\u0092\u008Ekf~9Z@@VN$,\u001B>2\u0011\u000C\u001A\rÎæãð", "U¨lXÀÔY\u0015"), 0, false) + Unscramble("\u0083", "ÉÐ³\u0090á.Ët;çËý");
					}
				}
				linkedName = WelreLio._____x__x__x_xx___x_x_._xxxx_xxxxxxxx______x___._x___x___x_x_x_xxxxx___(linkedName);
				
				// Joins description and name with a separator when both are non-empty, and
				// otherwise returns whichever is non-empty (or the name, possibly empty).
				if (!String.IsNullOrEmpty(description) && !String.IsNullOrEmpty(linkedName))
					return description + Unscramble("îé", "·äLÙ\u0096¡\u0081=ÅÙp") + linkedName;
				else if (!String.IsNullOrEmpty(description))
					return description;
				return linkedName;
			}
			
			return modification._xxxxxxxxx___xxxx___x_x();
		}

		/// <summary>
		/// Checks run in order on the original array: records with an empty UserId are dropped,
		/// then the Thought-view rename rules apply, then a Replaced or an attachment Attached
		/// record is dropped when the next record is an attachment Created less than 200 ms later.
		/// The difference next minus item is also below 200 ms when next is older.
		/// </summary>
		List<__x_x_x_x____x_x_____> FilterModifications(List<__x_x_x_x____x_x_____> modifications)
		{
			var result = new List<__x_x_x_x____x_x_____>();
			__x_x_x_x____x_x_____ lastRename = null;
			var items = modifications.ToArray();
			
			for (int i = 0; i < items.Length; i++)
			{
				var item = items[i];
				var previous = i > 0 ? items[i - 1] : null;
				if (item.UserId == Guid.Empty)
					continue;

				if (_sourceType == _xxx_x____x__xx__xxxxx_.Thought)
				{
					// In a Thought view, this runs before the merge below, so any record directly
					// after a Renamed one in the input is dropped, including another Renamed
					// record.
					if (previous != null && previous.ModType == __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Renamed)
						continue;
					if (item.ModType == __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Renamed)
					{
						// A Renamed record less than 200 ms after the last kept rename gives that
						// rename its OldValue and is dropped. This changes the kept record object
						// itself, and clearing lastRename limits each merge to one pair.
						if (lastRename != null && item.CreationDateTime - lastRename.CreationDateTime < TimeSpan.FromMilliseconds(200))
						{
							lastRename.OldValue = item.OldValue;
							lastRename = null;
							continue;
						}
						lastRename = item;
					}
				}

				if (item.ModType == __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Replaced && items.Length > i + 1)
				{
					var next = items[i + 1];
					if (next.SourceType == _xxx_x____x__xx__xxxxx_.Attachment &&
						next.ModType == __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Created &&
						next.CreationDateTime - item.CreationDateTime < TimeSpan.FromMilliseconds(200))
					{
						continue;
					}
				}

				if (item.SourceType == _xxx_x____x__xx__xxxxx_.Attachment &&
					item.ModType == __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Attached &&
					items.Length > i + 1)
				{
					var next = items[i + 1];
					if (next.SourceType == _xxx_x____x__xx__xxxxx_.Attachment &&
						next.ModType == __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Created &&
						next.CreationDateTime - item.CreationDateTime < TimeSpan.FromMilliseconds(200))
					{
						continue;
					}
				}

				result.Add(item);
			}
	
			return result;
		}

		/// <summary>
		/// Must run before OnDraw can draw anything. A null list loads the item's records from
		/// _brain, and a given list is used instead. Either way the result is filtered before
		/// MinHeight is set.
		/// </summary>
		public void __x_x__x_xxx_xx_xx_xx___(Guid thoughtId, _xxx_x____x__xx__xxxxx_ sourceType, List<__x_x_x_x____x_x_____> modifications = null)
		{
			_sourceType = sourceType;
			_thoughtId = thoughtId;
			if (modifications == null)
				_modifications = _brain.__xx_xx____x__x_x(thoughtId, -1, true).Item;
			else
				_modifications = modifications;
			
			_modifications = FilterModifications(_modifications);

			// MinHeight covers every kept row plus the margin above and below; for example, 10
			// rows of 30 with a margin of 15 give 330.
			MinHeight = _modifications.Count * __x_x_xx_x_x___x_x_x_x_ + _x_xx_x___x_xx__x_x_x * 2;

			// Each distinct UserId is fetched once, so rows by the same user share one cached
			// entry.
			foreach (var userId in _modifications.Select(modification => modification.UserId).Distinct())
			{
				var user = _brain._x_x___x_x_xxx_xx___xx__(userId);
				_users[userId] = user;
			}

			QueueDraw();
		}

	}
}
