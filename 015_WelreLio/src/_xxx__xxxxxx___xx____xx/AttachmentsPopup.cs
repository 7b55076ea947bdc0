using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	public class AttachmentsPopup : _xxxx_xx__x_xxx___x_xx_x
	{
		private WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx dataSource;

		private _x__xxxxx____x_____xx featureList;

		private const int EdgeMargin = 20;

		private Label titleLabel;

		public AttachmentsPopup(Widget parent, WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx source, Guid attachmentId, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.____x__x_x__x___x_x_xx_x attachmentKind)
			: base(parent)
		{
			dataSource = source;
			BuildContent();
			LoadAttachment(attachmentId, attachmentKind);
		}

		private void BuildContent()
		{
			base.Width = 850.0;
			base.Height = 400.0;
			base.Padding = 0.0;
			Canvas canvas = new Canvas();
			base.Content = canvas;
			__x__x_xx__x_x_xx___x_x.Platform._xxxx_______xxxxxx____x_(canvas, true);
			ScrollView scrollView = new _x_x_xx_xxx__x__x_x_x_xx
			{
				BorderVisible = true,
				HorizontalScrollPolicy = ScrollPolicy.Never,
				VerticalScrollPolicy = ScrollPolicy.Automatic
			};
			// With the 850 popup width this gives 830 for the title and scroll area, and 810 for
			// the list inside, which leaves room for the scroll view's border and scrollbar.
			double contentWidth = base.Width - 20.0;
			featureList = new _x__xxxxx____x_____xx(true, true, dataSource, contentWidth - 20.0, _x_xxx_x_xxx_xx_xx__x_x_._____xxxx_x_xx_x_____x_);
			scrollView.Content = featureList;
			// The scroll area starts at y 30, below the 20-high title at y 10, and is 360 high
			// from the 400 popup height.
			canvas.AddChild(scrollView, new Rectangle(10.0, 30.0, contentWidth, base.Height - 20.0 - 20.0));
			titleLabel = new __xxx__x______x_x__x
			{
				TextAlignment = Alignment.Center
			};
			titleLabel.Font = titleLabel.Font.WithWeight(FontWeight.Bold);
			canvas.AddChild(titleLabel, new Rectangle(10.0, 10.0, contentWidth, 20.0));
			__x__x_xx__x_x_xx___x_x.Platform._xxxx_______xxxxxx____x_(titleLabel, true);
		}

		private void LoadAttachment(Guid attachmentId, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.____x__x_x__x___x_x_xx_x attachmentKind)
		{
			WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.IAttachmentSource attachmentSource = null;
			// Only Thought and Link kinds resolve a source; any other kind leaves it null.
			if (attachmentKind == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.____x__x_x__x___x_x_xx_x.Thought)
			{
				attachmentSource = dataSource.____x_x_xxxxxx____xx_(attachmentId).Thought;
			}
			else if (attachmentKind == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.____x__x_x__x___x_x_xx_x.Link)
			{
				attachmentSource = dataSource.____x_xx__x__xx____x_x_x(attachmentId, true).Link;
			}
			if (attachmentSource == null)
			{
				WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<string> nameResult = dataSource._xxxx_x_x_x___x___x_x___(attachmentId, DateTime.UtcNow);
				if (((WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<string>>)nameResult).Succeeded())
				{
					titleLabel.Text = nameResult.Item;
				}
			}
			else
			{
				titleLabel.Text = dataSource._x____xxxx_x___x________(attachmentSource).Item;
			}
			// The feature list is loaded for every kind, whether or not a title was found.
			featureList.___xxxxx_xx____xxx_x_xxx(attachmentId, attachmentKind, null);
		}

		public void ___x__x_xxx_xxx____xx__x(__x_xxxx_x__xxx_xx_ view, WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._x_x___x__xxxx____xxxx anchor)
		{
			Point point = __x__x_xx__x_x_xx___x_x.Platform.__x__x___x_x_x__x__x__x_(view._x___x__x_xxx_x__x_x__);
			// Subtracting half the 850 by 400 size centres the popup on the anchor point, so an
			// anchor at (500, 300) in view coordinates puts the corner at (75, 100) from the
			// view's screen origin.
			double x = point.X + anchor._xxxxx_x_x_xxx__x__x_x_x.X + base.Width / -2.0;
			double y = point.Y + anchor._xxxxx_x_x_xxx__x__x_x_x.Y + base.Height / -2.0;
			base.Location = new Point(x, y);
		}

		public void __x__x_xx___xx_x____(__x_xxxx_x__xxx_xx_ view, WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xxxxx_x_x_x_x___x_xxx anchor)
		{
			Point point = __x__x_xx__x_x_xx___x_x.Platform.__x__x___x_x_x__x__x__x_(view._x___x__x_xxx_x__x_x__);
			point.X += anchor.__xx_xx_x__xx__xxxxx____.X - base.Width / 2.0;
			point.Y += anchor.__xx_xx_x__xx__xxxxx____.Y + base.Height / 2.0;
			base.Location = point;
		}
	}
}
