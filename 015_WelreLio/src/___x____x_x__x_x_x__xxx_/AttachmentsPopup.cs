/*
 * Shows a fixed-size popup that lists the attachments of a thought or link, fetched through the
 * brain, under a bold centred title. The constructor builds the layout first and then loads data
 * into the controls it created. CenterOn and PlaceBelow move the popup relative to a point that
 * comes from event arguments, on top of the view's screen origin.
 */
using System;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xx_xx_x__xx______x____x;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_ {
	public class AttachmentsPopup : RoundedPopupWindow {
		#region Fields

		__x_xx____x_xxx__xx_x_xx brain;
		const int Spacing = 20;
		Label titleLabel;
		_x_x_xx__xx_xxx_x___xx attachmentList;

		#endregion Fields

		#region Public Constructors

		/// <summary>
		/// Layout must run before loading, because LoadAttachments writes into titleLabel and
		/// attachmentList, which are still null until InitializeLayout creates them.
		/// </summary>
		public AttachmentsPopup(Widget anchor, __x_xx____x_xxx__xx_x_xx brain, Guid sourceId, __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x sourceType) : base(anchor) {
			this.brain = brain;
			InitializeLayout();
			LoadAttachments(sourceId, sourceType);
		}

		#endregion Public Constructors

		#region Private Methods

		void InitializeLayout() {
			Width = 850;
			Height = 400;
			Padding = new WidgetSpacing(0);
			Canvas canvas = new Canvas();
			Content = canvas;
			_xxxxx_____x_xxxx___x.Platform.__x_xx_x_xx___xx_xx_x_x_(canvas, true);
			_x_xx____xx_xx__xx_x_x__ scrollView = new _x_xx____xx_xx__xx_x_x__() { BorderVisible = true, HorizontalScrollPolicy = ScrollPolicy.Never, VerticalScrollPolicy = ScrollPolicy.Automatic };
			// With Width 850, content is 830 wide and the list 810. The scroll view sits at
			// (10,30) with size 830×360, below the 20-high title at (10,10).
			var contentWidth = Width - Spacing;
			attachmentList = new _x_x_xx__xx_xxx_x___xx(true, true, brain, contentWidth - Spacing, _x__xx__xx__xxxx_xx__x_.___x__xxx_x___xxx_xxx);
			scrollView.Content = attachmentList;
			canvas.AddChild(scrollView, new Rectangle(10, 30, contentWidth, Height - Spacing - Spacing));
			titleLabel = new _x_x__xxxx_x_xx_xx_x____ { TextAlignment = Alignment.Center };
			titleLabel.Font = titleLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			canvas.AddChild(titleLabel, new Rectangle(10, 10, contentWidth, Spacing));
			_xxxxx_____x_xxxx___x.Platform.__x_xx_x_xx___xx_xx_x_x_(titleLabel, true);
		}

		/// <summary>
		/// Only Thought and Link resolve to a source. Any other type, or a lookup that returns
		/// null, falls back to a name lookup at the current UTC time.
		/// </summary>
		void LoadAttachments(Guid sourceId, __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x sourceType) {
			__xx_xxxxx___xxxx_x__x_.IAttachmentSource source = null;
			if (sourceType == __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x.Thought)
				source = brain._x______x__xx__x_x_xxxxx(sourceId).Thought;
			else if (sourceType == __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x.Link)
				source = brain._x_xxxxxxx_xx_xx__xx__(sourceId).Link;
			if (source == null) {
				___xxx_x__xx__xxxx__x__x.LogicGenericResponse<string> name = brain.__xx_xx_x__xxxx__xxxx___(sourceId, DateTime.UtcNow);
				// On a failed lookup the title is left empty, but the list below is still loaded.
				if (((___xxx_x__xx__xxxx__x__x.LogicResponse<___xxx_x__xx__xxxx__x__x.LogicGenericResponse<string>>)name).Succeeded())
					titleLabel.Text = name.Item;
			} else
				titleLabel.Text = brain.___xxx_xxxxxx__x_xx_xx__(source).Item;
			attachmentList.__x_xx_____x_____xx_x(sourceId, sourceType, null);
		}

		#endregion Private Methods

		#region Public Methods

		public void CenterOn(__x_x_x__x__xxx_xxxx__x view, ____x___x___xxxxxx_x_x_._x__x_xxx__x_x___x_x___ args) {
			var origin = _xxxxx_____x_xxxx___x.Platform._x_xx_x_x_xx_xx_xxx_x(view.__x___x_xx_xxx__xxx_);
			// Subtracting half the size centres the popup on the point. With Width 850 it moves
			// 425 to the left.
			var x = origin.X + args._x_x____xx_____x_xxxxx_.___x____xxxx___x__xxx_x_ + Width / -2;
			var y = origin.Y + args._x_x____xx_____x_xxxxx_.___xxx____xxx_x_x_____xx + Height / -2;
			Location = new Point(x, y);
		}

		public void PlaceBelow(__x_x_x__x__xxx_xxxx__x view, ____x___x___xxxxxx_x_x_.____xxxx_xxx_x_x_x_xxxx_ args) {
			var origin = _xxxxx_____x_xxxx___x.Platform._x_xx_x_x_xx_xx_xxx_x(view.__x___x_xx_xxx__xxx_);
			// X is centred on the point, while Y is pushed down by half the height, which is 200
			// for a height of 400.
			origin.X += args.___x______xx_x_xx__xx_xx.___x____xxxx___x__xxx_x_ - Width / 2;
			origin.Y += args.___x______xx_x_xx__xx_xx.___xxx____xxx_x_x_____xx + Height / 2;
			Location = origin;
		}

		#endregion Public Methods
	}
}
