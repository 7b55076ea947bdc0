/*
 * Draws a list of activity events as fixed-height rows on an Xwt canvas. Load stores the entity id
 * and source type, takes the given events or fetches them from the data source, filters them, sets
 * MinHeight, caches one user record per distinct user id and queues a redraw. OnDraw then lays out
 * each row in columns: an optional avatar and user name, an icon, action text, content text, and
 * an optional date plus a colored time badge. FilterActivities, GetActionText, GetContentText and
 * GetIcon all branch on the stored sourceType, and nothing is drawn until Load has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using ActivityEvent = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx_____x__xx_xxxx__x;
using TimedActivityEvent = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxx___x____x_;
using ActivitySourceType = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxx_xxxxx_xxxxxxxxxx__;
using ModificationType = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx_____x__xx_xxxx__x.__xx__x____xx_x_xxxxx___;
using UserInfo = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx___x__x_____x;
using ThoughtInfo = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_;
using BrainDataSource = WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_;
using SessionConstants = WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.___x_x____x_x_xxxx_xx_x;
// using Localizer = WelreLio._xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx; (joined: the global alias Localizer names the built class WelreLio.___xx_xxx_________xx_x__.Localization)
using DateFormat = WelreLio._xx__x_x__xx_x___x_xx_.__xx__xx____xxxx_xx__x_;
using TextSanitizer = WelreLio._x_______xxx_xxx__x_x_._xx___x__x___x__x_x___xx;

namespace WelreLio.___x__xx_xx____x___x_xx_ {
	/// <summary>
	/// Column widths are proportional: each enabled column's ratio is divided by the sum of all
	/// enabled ratios, so the enabled columns together fill the space left after the fixed avatar
	/// and icon slots.
	/// </summary>
	public class ActivityListView : Canvas {
		public double ContentPadding = 15;
		/// <summary>
		/// Load reads RowHeight when it computes MinHeight, so changing it after Load affects
		/// drawing but not the requested height.
		/// </summary>
		public double RowHeight = 30;

		const double LineOverhang = 5;
		const double ColumnGap = 5;
		const double IconSize = 16;
		const double AvatarSize = 20;
		const double CellPadding = 5;
		/// <summary>
		/// Action (0.2) plus content (0.34) give the base sum of 0.54 used in OnDraw. Showing users
		/// adds 0.15 and showing dates adds 0.17, so with everything on the action column gets 0.2
		/// / 0.86, about 23% of the proportional width.
		/// </summary>
		const double UserColumnRatio = 0.15;
		const double ActionColumnRatio = 0.2;
		const double ContentColumnRatio = 0.34;
		const double DateColumnRatio = 0.09;
		const double TimeColumnRatio = 0.08;

		/// <summary>
		/// The entity whose activity is listed. GetContentText compares link ends against it to
		/// find the other end.
		/// </summary>
		System.Guid entityId;

		readonly Color separatorColor = new Color(0.75, 0.75, 0.75);
		/// <summary>
		/// Filled in Load and never cleared, so records from earlier loads remain. Values may be
		/// null, which GetUserName handles.
		/// </summary>
		readonly Dictionary<System.Guid, UserInfo> users = new Dictionary<System.Guid, UserInfo>();

		List<ActivityEvent> shownActivities;
		ActivitySourceType sourceType;

		BrainDataSource dataSource;

		bool showUser;
		bool showDate;

		/// <summary>
		/// Each icon is created once per view instance from a string passed through DecodeString.
		/// </summary>
		Image attachmentIcon = _x__x___xxxxxx__x_xxxxxx._x__x__xx_xx__xxx_x____x(DecodeString("Epzd_UR,g\u00142-\u000E\u0018\u001C\n¯Áâ÷úÁØ\u009Cñ©´ºº®\u009AÄ°\u008Ctfm}qFDE\u0016O(*", "_¨Õ3ýoÅ:"), true);
		Image defaultIcon = _x__x___xxxxxx__x_xxxxxx._x__x__xx_xx__xxx_x____x(DecodeString("ÜçóßÖÊÛ×î\u0083«¦·\u0097\u0085\u0081ÖIjoryP\u0004yQL2\"&\"L*\u0018\u0016\u0010âé÷´ÑÆÈ", ""), true);
		Image labelIcon = _x__x___xxxxxx__x_xxxxxx._x__x__xx_xx__xxx_x____x(DecodeString("ÀóÇëÂÖ×«â\u0097¿\u0092\u0083\u009B\u0099\u008D+E~{FM\\\u0018i+$>;\u0001\u0015@;\u001DõãöùëÃ\u0083õØ¶\u00A0¦¶ª\u0080¸\u008A\u008Ag'`yy", "ïá\u0006¼ól··ò"), true);
		Image createdIcon = _x__x___xxxxxx__x_xxxxxx._x__x__xx_xx__xxx_x____x(DecodeString("Ðã÷ÛÒÆÇÛ\u0092\u0087¯¢³«\u0089\u009DÚ²nkv}l\u0008e]H6&\".p&\u001E\u0016\u001Bõíë¸íÊÌ", "»\\\u0004h4d}"), true);
		Image deletedIcon = _x__x___xxxxxx__x_xxxxxx._x__x__xx_xx__xxx_x____x(DecodeString("qDVx3)&8s \u000E\u0001\u0012ôèþ»ÕÎËÖÝÌè\u0085½¨\u0096\u0086\u0082\u008EÐBhx~VLT\u0019N++", "\u008E¸dy¼"), true);
		Image colorIcon = _x__x___xxxxxx__x_xxxxxx._x__x__xx_xx__xxx_x____x(DecodeString(",\u0017ãÏæúËÇ\u009EóÛ¶§§µ\u0091Æ¦\u009B\u009Cbi`4iA\\BR62|\u001F\u000F\u0015\t\u001A\u0008\u00ADúÿÿ", "=Ö\u0095Î"), true);
		Image linkIcon = _x__x___xxxxxx__x_xxxxxx._x__x__xx_xx__xxx_x____x(DecodeString("-èâÌçýÊÄ\u009FüÚµ¦\u00A0´\u0092Ç¹\u009A\u009Fahg5j@CCQ75}\u0016\u0008\u0006\u0004\u0013\u0019ªûüþ", "n¶\u0092ÁS×Ïår\u009FM"), true);
		Image fileIcon = _x__x___xxxxxx__x_xxxxxx._x__x__xx_xx__xxx_x____x(DecodeString("", ""), true);
		Image iconChangeIcon = _x__x___xxxxxx__x_xxxxxx._x__x__xx_xx__xxx_x____x(DecodeString("", ""), true);
		Image nameIcon = _x__x___xxxxxx__x_xxxxxx._x__x__xx_xx__xxx_x____x(DecodeString("üÇÓÿ¶ª»·Î£\u008B\u0086\u0097pdb7iJORY0d\u00191,\u0012\u0002\u0006\u0002¬Êÿûñ×É×\u0094±¦¨", "\u001Dö\u0089\u000Bkã"), true);

		/// <summary>
		/// The width goes into WidthRequest, which OnDraw uses for all column math. No events are
		/// shown until Load is called.
		/// </summary>
		public ActivityListView(bool showUser, bool showDate, BrainDataSource dataSource, double width, Color backgroundColor) {
			this.showUser = showUser;
			this.showDate = showDate;
			this.dataSource = dataSource;
			WidthRequest = width;
			BackgroundColor = backgroundColor;
		}

		/// <summary>
		/// Walks the events in input order and drops some of them. Events with an empty user id are
		/// always dropped. The events compared by time must be TimedActivityEvent, or the casts
		/// throw.
		/// </summary>
		List<ActivityEvent> FilterActivities(List<ActivityEvent> input) {
			var list = new List<ActivityEvent>();
			ActivityEvent editEvent = null;

			var activities = input.ToArray();

			for (int i = 0; i < activities.Length; i++) {
				var event_ = activities[i];
				var prevEvent_ = i > 0 ? activities[i - 1] : null;

				if (event_.UserId == Guid.Empty)
					continue;

				if (sourceType == ActivitySourceType.Thought) {
					// In the Thought view, any event that directly follows a ChangedLabel in the
					// raw array is dropped. This includes one whose predecessor was itself merged
					// away.
					if (prevEvent_ != null) {
						if (prevEvent_.ModType == ModificationType.ChangedLabel) {
							continue;
						}
					}

					if (event_.ModType == ModificationType.ChangedLabel) {
						// A ChangedLabel less than 200 ms after the remembered one is folded into
						// it. The earlier event takes the later one's OldValue, which edits the
						// shared event object, and the later event is dropped. A negative
						// difference also passes the check. The remembered event persists across
						// non-label events until a merge resets it.
						if (editEvent != null) {
							if (((TimedActivityEvent)event_).CreationDateTime -
							    ((TimedActivityEvent)editEvent).CreationDateTime < TimeSpan.FromMilliseconds(200)) {
								editEvent.OldValue = event_.OldValue;
								editEvent = null;
								continue;
							}
						}

						editEvent = event_;
					}
				}

				// A Moved event is dropped when the next event is an attachment Created less than
				// 200 ms later. For example, Moved at .000 and the attachment created at .150
				// gives 150 ms, so the Moved row disappears.
				if (event_.ModType == ModificationType.Moved &&
				    activities.Length > i + 1) {
					var followingEvent = activities[i + 1];
					if (followingEvent.SourceType == ActivitySourceType.Attachment && followingEvent.ModType == ModificationType.Created &&
					    ((TimedActivityEvent)followingEvent).CreationDateTime - ((TimedActivityEvent)event_).CreationDateTime <
					    TimeSpan.FromMilliseconds(200)) {
						continue;
					}
				}

				if (event_.SourceType == ActivitySourceType.Attachment) {

					// The same 200 ms rule drops an attachment's ChangedLocation event that is
					// followed by an attachment Created event.
					if (event_.ModType == ModificationType.ChangedLocation && activities.Length > i + 1) {
						var followingEvent = activities[i + 1];
						if (followingEvent.SourceType == ActivitySourceType.Attachment && followingEvent.ModType == ModificationType.Created &&
						    ((TimedActivityEvent)followingEvent).CreationDateTime -
						    ((TimedActivityEvent)event_).CreationDateTime < TimeSpan.FromMilliseconds(200)) {
							continue;
						}
					}
				}

				list.Add(event_);
			}

			return list;
		}

		/// <summary>
		/// For a link event seen from a Thought view, joins the event's own content with the name
		/// of the link's other end. The other end is ExtraBId when ExtraAId equals entityId, and
		/// ExtraAId otherwise. In every other case, returns the event's own content.
		/// </summary>
		string GetContentText(ActivityEvent activity) {
			if (sourceType == ActivitySourceType.Thought && activity.SourceType == ActivitySourceType.Link) {

				var content = activity._x_x_xxxx__xx__xxx_xx__();
				string _varName;
				var linkedName = activity.ExtraAId == entityId ?
					dataSource._x_xxx_xx_xx__xxxxxxxx_(activity.ExtraBId, ((TimedActivityEvent)activity).CreationDateTime) :
					dataSource._x_xxx_xx_xx__xxxxxxxx_(activity.ExtraAId, ((TimedActivityEvent)activity).CreationDateTime);
				_varName = linkedName.Item;

				// When the time-based lookup returns no name, a name is built from the current
				// thought record. It is wrapped in delimiters, or replaced by a localized text
				// when no thought is found.
				if (_varName == null) {
					ThoughtInfo entity;
					if (activity.ExtraAId == entityId) {
						entity = dataSource.___xx_xxx___xx_______xxx(activity.ExtraBId).Thought;
					} else {
						entity = dataSource.___xx_xxx___xx_______xxx(activity.ExtraAId).Thought;
					}

					if (entity != null) {
						_varName = DecodeString("\u0098", "\u00A0tõ¸\u0091m+") + TextSanitizer.__x___xxx_____x___x_(entity.Name) + DecodeString("Í", "");
					} else {
						_varName = DecodeString("I", "\u0012:öÎb}ç\nå¼zòÙÖñ^\u0002") +
						          Localizer.GetText(DecodeString("¸\u0093`btpCFZ\\S-d\u0015=3\u0003\u0019\u0011\u001FÖáÿâùÍØýÛ¬\u00AD", ""), 0, false) +
						          DecodeString("\u009A", "\u0089\"é2\u00939É±+");
					}
				}

				// The name is sanitized again here, so an already-sanitized thought name goes
				// through the sanitizer twice.
				_varName = TextSanitizer.__x___xxx_____x___x_(_varName);

				// Joins content and name with a separator when both are present, otherwise returns
				// whichever is non-empty. The name is returned even when it too is empty.
				if (!string.IsNullOrEmpty(content) && !string.IsNullOrEmpty(_varName))
					return content + DecodeString("do", "îíÈ¢ª¸Ík") + _varName;
				if (!string.IsNullOrEmpty(content))
					return content;
				return _varName;
			}

			return activity._x_x_xxxx__xx__xxx_xx__();

		}

		/// <summary>
		/// Returns a localized action label for link events in the Thought view and for attachment
		/// events in Thought or Link views. Every other combination falls back to the event's own
		/// text method.
		/// </summary>
		string GetActionText(ActivityEvent activity) {
			if (sourceType == ActivitySourceType.Thought && activity.SourceType == ActivitySourceType.Link) {

				if (activity.ModType == ModificationType.Created) {
					return Localizer.GetText(DecodeString("Oft~xLORN('!x\u0011\r\u0005\u0019\u001Cä", "ÃÃN,\u0098)l"), 0, false);
				}
				if (activity.ModType == ModificationType.Deleted) {
					return Localizer.GetText(DecodeString("éÄÖÐ¦®\u00AD´¨\u008A\u0085\u009FÖUib|rHOU", "G®ÞÏ\n9"), 0, false);
				}
				if (activity.ModType == ModificationType.Changed) {
					// A change with an empty NewValue, an empty OldValue, or both values set picks
					// one of three different labels. NewValue is checked first.
					if (string.IsNullOrEmpty(activity.NewValue)) {
						return Localizer.GetText(DecodeString("ÅÃäÜ÷ßÆØçÐÊã·\u0095\u009A\u0096\u0086\u0098\u0090}hmutf", ""), 0, false);
					}
					if (string.IsNullOrEmpty(activity.OldValue)) {
						return Localizer.GetText(DecodeString("0ëïûÿÉÄÏÁÕ¬¤ÿ\u0099»\u0082\u0088\u0090·jdzT~DHX", "k×\u000C.¸£\u000F^É6"), 0, false);
					}

					return Localizer.GetText(DecodeString("«\u0082\u0090\u0092ecrykOBZ\u0015\u0001!199\0\u0008?\u0013ïãÃ÷ÿÁÇ", "\u0086ÚL9]\u008A&0óÄ"), 0, false);
				}
			}

			// A link event in the Thought view whose ModType is none of Created, Deleted or
			// Changed falls through both checks to the default text.
			if (sourceType == ActivitySourceType.Thought || sourceType == ActivitySourceType.Link) {
				if (activity.SourceType == ActivitySourceType.Attachment) {

					if (activity.ModType == ModificationType.Created) {
						return Localizer.GetText(DecodeString("e@RT\"\"18\u0014\u000E\u0001\u001BRÂîõýûçÙÀÚ¡¡½²°\u0091", "\\gömÝé\u0015z"), 0, false);
					}
					if (activity.ModType == ModificationType.Deleted) {
						return Localizer.GetText(DecodeString("ÖÌÕ¬¥±½©", ""), 0, false);
					}
					if (activity.ModType == ModificationType.Changed) {
						return Localizer.GetText(DecodeString(">\u0015åáéÿþÅßÛÖ®é\u009C°²\u0082\u0087\u0094\u009CAszt\u007FKGTVK", "ÀÝX|,bÝD'"), 0, false);
					}
					if (activity.ModType == ModificationType.ChangedLocation) {
						return Localizer.GetText(DecodeString("·mmyqwFMGS.&a\u001B2\0\u0002\u0014\u0010åãÏáèÂÉÙÕÚ¨¹", "À\u009DLPë\u00A08U£*ãN²}"), 0, false);
					}
				}
			}

			return activity._x_xx__x_xxxx_xxx_x____();
		}

		/// <summary>
		/// The passed list is filtered exactly like fetched data. sourceType must be set before
		/// FilterActivities, because the filter branches on it.
		/// </summary>
		public void Load(System.Guid entityId, ActivitySourceType sourceType, List<ActivityEvent> activities = null) {

					this.sourceType = sourceType;
					this.entityId = entityId;

					if (activities == null) {
						shownActivities = dataSource.__xxx_xxx_x_xx______xxx_(entityId, -1, true).Item;
					} else {
						shownActivities = activities;
					}

					shownActivities = FilterActivities(shownActivities);
					// Reserves one row per event plus top and bottom padding. For example, 10
					// events give 10 × 30 + 2 × 15 = 330.
					MinHeight = shownActivities.Count * RowHeight + ContentPadding * 2;

					// Looks up each distinct user id once. GetUserName and the avatar drawing
					// later index this dictionary with every shown event's user id.
					foreach (var userId in shownActivities.Select(activity => activity.UserId).Distinct()) {
						var user = dataSource._x_____x_xx_xx__x_x_xx(userId);
						users[userId] = user;
					}

					QueueDraw();

		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
			if (shownActivities == null)
				return;

			ctx.SetColor(___xx__x_x____x___x_x__.___xx_x____x_xx__xxx_xx);

			// w is the drawable width inside the padding. The proportional width then subtracts
			// the icon slot (16 + 5) and, when users are shown, the avatar slot (20 + 5). For
			// WidthRequest 500: w = 470, then 449, then 424.
			var topy = ContentPadding;
			double w = WidthRequest - ContentPadding * 2;

			var realcontetlength = w - 16 - 5;
			if (showUser)
				realcontetlength -= 20 + 5;

			var start = 0.54;
			if (showUser)
				start += UserColumnRatio;
			if (showDate)
				start += TimeColumnRatio + DateColumnRatio;

			using (var layout = new TextLayout(this)) {
				layout.Font = layout.Font.WithSize(12);
				layout.Trimming = TextTrimming.Middle;


				// Measures a sample string once to fix the text height. inc then centers text
				// vertically, so a 16-pixel height in a 30-pixel row gives inc = 7.
				layout.Text = DecodeString("-åôúµôÆÃÖÐË", "p\rö\u0005>¸V_\\\u0090Ø[");
				var contentTextHeight = layout.GetSize().Height;
				layout.Height = contentTextHeight;

				double inc = (RowHeight - contentTextHeight) / 2;


				// With no events, draws a single top separator and a centered localized message in
				// place of rows.
				if (shownActivities.Count == 0) {
					ctx.SetColor(separatorColor);
					ctx.MoveTo(ContentPadding - LineOverhang, topy + 0.5);
					ctx.LineTo(ContentPadding + w + LineOverhang, topy + 0.5);
					ctx.Stroke();
					ctx.SetColor(___xx__x_x____x___x_x__.___xx_x____x_xx__xxx_xx);

					layout.Text = Localizer.GetText(
						DecodeString("ÆýýÉÁÇÖÝ·£¾¶ñ¨\u0082¼\u0092p~~jfg[UR.(2;;", "³\r6\u0094*âÛä"), 0, false);

					var layoutsize = layout.GetSize();
					ctx.DrawTextLayout(layout, (WidthRequest - layoutsize.Width) / 2, topy + inc);

					topy = topy + RowHeight;
				}

				string prevDateText = null;

				foreach (var activity in shownActivities) {

					var x = ContentPadding;

					if (showUser) {
						var x2 = x + AvatarSize + 5;
						var w2 = x2 - x - 5;
						// The callback queues a redraw, so the canvas repaints whenever the helper
						// invokes it.
						var smallimg = _xxxxxxxx_xx__x___xx_x__._x_xx_xxx_xx_xx__x__x__.___x___x_xxx___xxx__xxx_(users[activity.UserId], () => {
							QueueDraw();
						});

						ctx.DrawImage(smallimg, x, topy + (RowHeight - AvatarSize) / 2, AvatarSize, AvatarSize);

						x = x2;

						var x3 = x + realcontetlength * UserColumnRatio / start;
						w2 = x3 - x - 5;

						layout.Text = GetUserName(activity);
						layout.Width = w2;
						ctx.DrawTextLayout(layout, x, topy + inc);

						x = x3;
					}

					var smallimg2 = GetIcon(activity);
					// The icon slot is a fixed 16 pixels plus a 5-pixel gap. The w4 computed here
					// is overwritten below.
					var x4 = x + 16 + 5;
					var w4 = x4 - x - 5;
					ctx.DrawImage(smallimg2, x,
						topy + (RowHeight - 16) / 2, 16, 16);
					x = x4;

					var x5 = x + realcontetlength * ActionColumnRatio / start;
					w4 = x5 - x - 5;


					layout.Text = GetActionText(activity);

					layout.Width = w4;
					ctx.DrawTextLayout(layout, x, topy + inc);
					x = x5;

					var x6 = x + realcontetlength * ContentColumnRatio / start;
					// The 5-pixel gap after the content column is kept only when a date column
					// follows it.
					var w3 = x6 - x;
					if (showDate)
						w3 = w3 - 5;

					layout.Text = GetContentText(activity);
					layout.Width = w3;
					ctx.DrawTextLayout(layout, x, topy + inc);
					x = x6;

					if (showDate) {
						var boundsDate_From = x + realcontetlength * DateColumnRatio / start;
						var w2 = boundsDate_From - x - 5;

						var dateText = DateFormat._xxx___x___x_xx_xx__xx_(((TimedActivityEvent)activity).CreationDateTime.ToLocalTime(), false);

						// A separator is drawn above the first row and above every row whose
						// formatted date text differs from the previous row's. Consecutive rows on
						// the same day share a block.
						if (prevDateText != dateText) {

							ctx.SetColor(separatorColor);
							ctx.MoveTo(ContentPadding - LineOverhang, topy + 0.5);
							ctx.LineTo(ContentPadding + w + LineOverhang, topy + 0.5);
							ctx.Stroke();
							ctx.SetColor(___xx__x_x____x___x_x__.___xx_x____x_xx__xxx_xx);
						}


						layout.Text = dateText;
						// A width of -1 measures the text's natural width, which is then
						// right-aligned inside the date column.
						layout.Width = -1;
						var twid = layout.GetSize().Width;

						ctx.DrawTextLayout(layout, x + (w2 - twid), topy + inc);

						prevDateText = dateText;
						x = boundsDate_From;


						var bounds_hout = x + realcontetlength * TimeColumnRatio / start;

						w2 = bounds_hout - x;
						// The badge is inset 6 pixels top and bottom, with half-pixel offsets for
						// crisp strokes. It reuses LineOverhang as the corner radius.
						ctx.RoundRectangle(x + 0.5, topy + 6.5, w2 - 1, RowHeight - 12, LineOverhang);

						var dateColor = GetTimeColor(((TimedActivityEvent)activity).CreationDateTime.ToLocalTime());
						ctx.SetColor(dateColor);
						ctx.FillPreserve();
						ctx.SetColor(Colors.Gray);
						ctx.Stroke();

						// Text turns white when the badge color's components sum below 2. At hour
						// 0 the badge is black (sum 0), giving white text. At hour 9 it is (0.955,
						// 0.85, 0.85), giving black text.
						var dateIsDark = dateColor.Red + dateColor.Green + dateColor.Blue < 2;

						layout.Text = Localizer.____xx_xx_x____x_x__xx__(
							((TimedActivityEvent)activity).CreationDateTime.ToLocalTime(), false, false, true, false);
						layout.Width = -1;
						var twid2 = layout.GetSize().Width;
						ctx.SetColor(dateIsDark ? Colors.White : Colors.Black);
						ctx.DrawTextLayout(layout, x + (w2 - twid2) / 2, topy + inc);
						ctx.SetColor(___xx__x_x____x___x_x__.___xx_x____x_xx__xxx_xx);

						x = bounds_hout;
					}

					topy = topy + RowHeight;
				}

				// With dates shown, a closing separator is drawn under the last row.
				if (showDate) {
					ctx.SetColor(separatorColor);
					ctx.MoveTo(ContentPadding - LineOverhang, topy + 0.5);
					ctx.LineTo(ContentPadding + w + LineOverhang, topy + 0.5);
					ctx.Stroke();
					ctx.SetColor(___xx__x_x____x___x_x__.___xx_x____x_xx__xxx_xx);
				}
			}
		}

		/// <summary>
		/// Derives a seed from the sum of the key's first four characters, truncated to 16 bits. It
		/// then XORs each character with (seed + 7 × index) mod 255. With seed 100, the character
		/// at index 2 is XORed with 114. Applying it twice with the same key restores the input.
		/// </summary>
		static string DecodeString(string data, string key) {
			char seed = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char) (chars[i] ^ ((seed + (i * 7)) % 255));
			}

			return new String(chars);
		}

		string GetUserName(ActivityEvent activity) {
			// Returns an empty name for events whose user id equals the session constant. Returns
			// the id's text when no user record was found.
			if (activity.UserId == SessionConstants._xxxxx___x_x__x___xxxx__) {
				return "";
			}

			if (users[activity.UserId] == null) {
				return activity.UserId.ToString();
			}

			// Uses first and last name joined by a separator when a first name exists. Otherwise
			// it falls back to Username.
			if (!string.IsNullOrEmpty(users[activity.UserId].FirstName)) {
				return users[activity.UserId].FirstName + DecodeString("\u0004", "¡ûl\u001A×,\u0093ßGe") + users[activity.UserId].LastName;
			}
			return users[activity.UserId].Username;
		}

		/// <summary>
		/// Only the whole hour is used, so the badge color changes once per hour.
		/// </summary>
		Color GetTimeColor(DateTime time) {
			return GetTimeColor(time.TimeOfDay.Hours);
		}

		/// <summary>
		/// Blends across four 6-hour segments. It runs from black at 0 to warm (0.91, 0.7, 0.7) at
		/// 6, white at 12, cool (0.7, 0.7, 0.91) at 18, and back to black at 24. The value 0.91
		/// comes from (1 − 0.7) × 0.7 + 0.7. At hour 21 the blend is halfway to black: (0.35, 0.35,
		/// 0.455).
		/// </summary>
		Color GetTimeColor(double hour) {
			double white = 1;
			double black = 0;
			double orange = 0.7;
			double orange2 = (white - orange) * 0.7 + orange;
			if (hour < 6)
				return Blend(new Color(black, black, black), new Color(orange2, orange, orange), hour / 6);
			if (hour < 12)
				return Blend(new Color(orange2, orange, orange), new Color(white, white, white), (hour - 6) / 6);
			if (hour < 18)
				return Blend(new Color(white, white, white), new Color(orange, orange, orange2), (hour - 12) / 6);
			return Blend(new Color(orange, orange, orange2), new Color(black, black, black), (hour - 18) / 6);
		}

		/// <summary>
		/// Linear interpolation per channel: an amount of 0 gives from and 1 gives to. The amount
		/// is not clamped.
		/// </summary>
		Color Blend(Color from, Color to, double amount) {
			return new Color(
				from.Red * (1 - amount) + to.Red * amount,
				from.Green * (1 - amount) + to.Green * amount,
				from.Blue * (1 - amount) + to.Blue * amount
			);
		}

		/// <summary>
		/// In Thought or Link views, attachment events get the file icon for the file-related
		/// ModTypes and the attachment icon otherwise. This check comes before the link check.
		/// </summary>
		Image GetIcon(ActivityEvent activity) {
			if (sourceType == ActivitySourceType.Thought || sourceType == ActivitySourceType.Link) {

				if (activity.SourceType == ActivitySourceType.Attachment) {
					switch (activity.ModType) {
						case ModificationType.FileChanged:
						case ModificationType.FileRemoved:
						case ModificationType.FileAdded:
						case ModificationType.FileReplaced:
						case ModificationType.FileRenamed:
						case ModificationType.FileMoved:
						case ModificationType.FileOpened:
						case ModificationType.FileUploaded:
						case ModificationType.FileDownloaded:
						    return fileIcon;
					}

					return attachmentIcon;
				}
			}

			// Link events in the Thought view get the link icon whatever their ModType.
			if (sourceType == ActivitySourceType.Thought && activity.SourceType == ActivitySourceType.Link) {

				return linkIcon;
			}


			// All remaining events are mapped by ModType. Name and type changes share one icon,
			// and unlisted types get the default icon.
			switch (activity.ModType) {
				case ModificationType.Deleted:
					return deletedIcon;

				case ModificationType.ChangedColor:
					return colorIcon;

				case ModificationType.ChangedIcon:
					return iconChangeIcon;

				case ModificationType.Created:
					return createdIcon;

				case ModificationType.ChangedLabel:
					return labelIcon;

				case ModificationType.ChangedName:
				case ModificationType.ChangedType:
					return nameIcon;
				default:
					return defaultIcon;
			}
		}
	}
}
