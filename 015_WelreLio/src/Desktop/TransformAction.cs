/*
 * Shows a popup that runs a text action (translate, summarize, check or fix grammar) over the
 * caller's selected text and lets the user pick one node from the results. The constructor trims
 * the input and builds the layout, then starts the first LoadResults. The query box, action
 * picker, web-search toggle and paging buttons each rerun LoadResults, which replaces the shared
 * _ixlerioKit and redraws the flash-card control. A double action on a node closes the popup and
 * raises _transformed with that node's text.
 */
using SkiaSharp;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using Ixlerio;
using WelreLio.Desktop.Controls;
using WelreLio.GlobalSettings.Model;
using WelreLio.GlobalSettings.Persistence;
using WelreLio.Infrastructure;
using WelreLio.Infrastructure.Data;
using WelreLio.Infrastructure.Network;
using WelreLio.UserData.Model.Core;
using WelreLio.UserData.Persistence;
using WelreLio.Utility;
using WelreLio.Utility.SequentialTasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop{
	/// <summary>
	/// Carries the chosen node text to _transformed subscribers.
	/// </summary>
	public class TransformEventArgs:EventArgs{
		public readonly string _value;
		public TransformEventArgs(string _valueIn){
			_value=_valueIn;
		}
	}
	/// <summary>
	/// Popup used to run text actions and pick one of their results.
	/// </summary>
	public class TransformAction:PopupBase	{
		private Widget _parent;
		private PointingDirection _pointingDirection;
		public EventHandler<TransformEventArgs> _transformed;
		private string _inputText;
		private TextEntryView _promptView;
		private TextEntryView _queryInput;
		private ComboBox _actionTypeSelect;
		private StyledCheckBox _useWebSearch;
		private Ixlerio.MVVM.Views.SKIKCN.IIxlerioWrapperView _ixlerioWrapperControl;
		private Label _pageIndicator;
		private Button _downButton;
		private Button _upButton;
		private int _showIndex;
		private const int PopUpHeight = 585;
		private Ixlerio.Actions.ActionExecutor.ActionResult _ixlerioKit;
		public string _result{get;private set;}
		/// <summary>
		/// Picked once per popup from the login state at construction and passed to every
		/// ExecuteAction call and into PromptText.
		/// </summary>
		private string _tempId=WorkController._isLoggedIn?Decode("\u0019àëòýÄ", "6¶+g\u009C/§óT"):Decode("\u0083\u008Añøÿæ", "");
		private DateTime _lastUpdate=DateTime.UtcNow;
		public TransformAction(Widget content,
			string inResultId,
			string inInputText,
			Point clickPoint) : base(content){
			_parent=content;
			_result=inResultId;
			// Only the first 500 characters are sent to actions; null passes through unchanged.
			if (inInputText != null && inInputText.Length>500) {
				inInputText=inInputText.Substring(0, 500);
			}
			_inputText=inInputText;
			InitializeComponent(clickPoint);
		}
		/// <summary>
		/// XORs each character with (seed + i*7) % 255, where seed is the sum of the key's first
		/// four characters; e.g. with seed 100 the character at index 2 is XORed with 114.
		/// </summary>
		private static string Decode(string text, string key){
			char seed=(char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars=text.ToCharArray();
			for (int i=0; i<chars.Length; i++) {
				chars[i]=(char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
		/// <summary>
		/// Gives the localized label for each action type; Expand is never added to the picker, and
		/// unlisted types yield null.
		/// </summary>
		string ToString(ActionType actiontype){
			switch (actiontype) {
			case ActionType.Translate:
				return Localization.GetText(Decode("\0\"35\u000F\0@3\u0013íþÂýóÃÎÀÔ°ç\u0091»®\u008D\u008D\u0091\u009Fv`svrIU", ""), 0, false);
			case ActionType.Check_grammar:
				return Localization.GetText(Decode(":ìíÿõÆ\u0086éÙÓ°\u0098·µ\u0085\u0084\u009A\u009A\u008E*EwnETZsU19%", ""), 0, false);
			case ActionType.Summarize:
				return Localization.GetText(Decode("MyvrJK\u001D|.&;\u00058\u0008\u000E\u0011\rïõ\u00A0ÅóÓßÝÙÍ¯¹\u00AD", "\u000B7&\u00A0Ýüç\u0014\u0083Ú?ú\u0086Ç\u0097\u000Bwå"), 0, false);
			case ActionType.Fix_grammar:
				return Localization.GetText(Decode("t^_)#4t'\u0007\u0001\u0002.áç÷úÔÈÜ\u009Bò¶§³½\u00AD©\u008B§\u008Fzftk", "\u000BEyf\\¦·M"), 0, false);
			case ActionType.Expand:
				return Localization.GetText(Decode("éÝÚ®¦·ù\u0098\u008A\u0082\u0087©geutjJ^\u001Dn3-!24\n\u000C", "im×þ¤í\u00130ÐðU\u0018"), 0, false);
			default:
				return null;
			}
		}
		/// <summary>
		/// With Point.Zero the popup is centred under the parent and flipped above it, pointing
		/// down, when it would pass the screen bottom; otherwise it opens at the click point,
		/// pointing left. The 17-pixel margin leaves room for the pointer on the side it points to.
		/// </summary>
		void InitializeComponent(Point clickPoint){
			Width=500;
			Height=PopUpHeight;
			Padding=0;
			

			if (clickPoint == Point.Zero){
				var bounds=WidgetHelper.GetScreenBounds(_parent);
				var p=bounds.Center;
				p.X += - (Width / 2);
				p.Y += bounds.Height / 2 + BlurMargin;
				var screen=_parent.ParentWindow.Screen.VisibleBounds;
				if (p.Y + Height > screen.Bottom){
					p.Y =p.Y- (Height+ _parent.ScreenBounds.Height +BlurMargin*2);
					_pointingDirection=PointingDirection.Down;
				}
				else{
					_pointingDirection=PointingDirection.Up;
				}
				Location=p;
			}
			else{
				SetBasedOnMonitorBounds(clickPoint.X, clickPoint.Y, _parent);
				_pointingDirection=PointingDirection.Left;
			}

			var content=new Xwt.VBox();
			var container=new VBox();
			container.Margin=5;
			container.Spacing=0;
			if (_pointingDirection == PointingDirection.Down )
				container.MarginBottom = 17;
			else if (_pointingDirection == PointingDirection.Up)
				container.MarginTop = 17;
			container.Spacing=0;
			content.PackStart(container);
			Content=content;

			var vbox=new VBox();
			vbox.HeightRequest=100;
			container.PackStart(vbox);
			
			_promptView=new TextEntryView(Ixlerio.Controls.TextEditorMode.ReadOnly, false, true, false);
			_promptView.Text=PromptText;
			_promptView.WrapperView.IxlerioControl.SetPadding(0, 0, 0, 10);
			vbox.PackStart(_promptView);
			
			var selectgroup=new HBox();
			selectgroup.MarginTop=5;
			selectgroup.MarginBottom =10;
			container.PackStart(selectgroup);

			_queryInput = new TextEntryView(Ixlerio.Controls.TextEditorMode.SingleLine, true, false, true){WidthRequest=150};
			_queryInput.PlaceholderText = Localization.GetText(Decode("", "I\"?*©\u008Cy\u0005®Qs"), 0, false);
			_queryInput.TextChanged += _queryInput_TextChanged;
			_queryInput.SelectAllOnFocus = true;
			selectgroup.PackStart(_queryInput);
			selectgroup.PackStart(new StyledLabel(Localization.GetText(Decode("7\u0013àäàñ³âÄÜÍ\u0093¢¢°¿\u0097\u0085\u0083ÖSh|a", ""), 0, false)+ Decode("\u0089\u009A", "¶á\u0012\t]\u009C")));
			
			_actionTypeSelect=new StyledComboBox();
			_actionTypeSelect.Items.Add(ActionType.Translate, ToString(ActionType.Translate));
			_actionTypeSelect.Items.Add(ActionType.Summarize, ToString(ActionType.Summarize));
			_actionTypeSelect.Items.Add(ActionType.Check_grammar, ToString(ActionType.Check_grammar));
			_actionTypeSelect.Items.Add(ActionType.Fix_grammar, ToString(ActionType.Fix_grammar));
			_actionTypeSelect.SelectedItem = ActionType.Summarize;
			_actionTypeSelect.SelectionChanged += _actionTypeSelect_SelectionChanged;
			selectgroup.PackStart(_actionTypeSelect);

			_useWebSearch=new StyledCheckBox(Localization.GetText(Decode("\u000B?<\u0008\u0004\u0015WÆèàáÏÆÆÔÛË©¿ú\u0094\u008C\u0085\u0089¥\u009BehzodF^CM", ""), 0, false))
							{ MarginTop = 4, MarginBottom = 4 };
			_useWebSearch.TooltipText=Localization.GetText(Decode("", "ÊÏ4Ûó\u009D)Ü"), 1, false);
			_useWebSearch.Toggled += _useWebSearch_Toggled;
			selectgroup.PackStart(_useWebSearch);

			var ixlerioFlashCardControl = WorkController._instance.CreateIxlerioFlashCardControl(IxlerioControlKind.FlashCard, true, out _ixlerioWrapperControl);
			IxlerioNodePanelController.SetIxlerioFlashCardControlDefaultStyle(_ixlerioWrapperControl.IxlerioControl);
			_ixlerioWrapperControl.IxlerioControl.SetPadding(5, 5, 5, 5);
			_ixlerioWrapperControl.IxlerioControl.HideScrollBars();
			_ixlerioWrapperControl.IxlerioControl.IsReadOnly=true;
			_ixlerioWrapperControl.IxlerioControl.HideContextMenu=true;
			_ixlerioWrapperControl.IxlerioControl.DisableDragging=true;
			_ixlerioWrapperControl.IxlerioChanged+=MapIxlerio;
			_ixlerioWrapperControl.NodeSelected+=_ixlerioFlashCardControl_NodeSelected;
			ixlerioFlashCardControl.HeightRequest=400;
			ixlerioFlashCardControl.Margin=1;
			var ixlerioContainer=new HBox();
			ixlerioContainer.BackgroundColor= Styles.LightRemarkColor;
			ixlerioContainer.PackStart(ixlerioFlashCardControl, true);

			container.PackStart(ixlerioContainer, true, true);
			
			var bottomContainer=new HBox();
			bottomContainer.MarginTop =3;
			container.PackEnd(bottomContainer);

			_pageIndicator = new StyledLabel();
			bottomContainer.PackStart(_pageIndicator);

			_downButton = new PopupButton(Localization.GetText(Decode("èÚÛ\u00AD§¨ø\u009B\u008B\u0085\u0086ªddjuiKY\u001Ci2\"8", "Y³õ©\u0096"), 0, false));
			_upButton = new PopupButton(Localization.GetText(Decode("\u007F+(<89K*\u001C\u0014õÛêúøÇßÝËî\u0089«\u00AD¨", ""), 0, false));
			_upButton.Clicked+= (object? sender, EventArgs e) => {
				_showIndex +=25;
				_=LoadResults();
			};
			_downButton.Clicked+= (object? sender, EventArgs e) => {
				_showIndex -=25;
				_=LoadResults();
			};
			bottomContainer.PackStart(_downButton);
			bottomContainer.PackStart(_upButton);
			_= LoadResults();
			_queryInput.SetFocus();

		}

		/// <summary>
		/// A single selection only updates _result and the prompt; the popup stays open.
		/// </summary>
		void _ixlerioFlashCardControl_NodeSelected(object? sender, Ixlerio.MVVM.Views.SKIKCN.IxlerioControlMouseEventArgs e){
			if (_ixlerioKit == null) {
				return;
			}
			var node=_ixlerioWrapperControl.IxlerioControl.GetNodeItem(new SKPoint(e._x, e._y),true);
			_result=_ixlerioKit.GetNodeText(node._id);
			_promptView.Text = PromptText;
		}

		/// <summary>
		/// Marks the event handled and closes the popup before raising _transformed with the node's
		/// text.
		/// </summary>
		void MapIxlerio(object? sender, Ixlerio.MVVM.Views.SKIKCN.IxlerioControlMouseEventArgs e){
			if (_ixlerioKit == null) {
				return;
			}
			e._handled=true;
			var node=_ixlerioWrapperControl.IxlerioControl.GetNodeItem(new SKPoint(e._x, e._y),true);
			_result=_ixlerioKit.GetNodeText(node._id);
			base.Close();
			_transformed?.Invoke(this, new TransformEventArgs(_result));
		}

		protected override void OnClosed(){
			base.OnClosed();
		}

		/// <summary>
		/// Any change of action or filter restarts paging at the first page.
		/// </summary>
		private void _actionTypeSelect_SelectionChanged(object? sender, EventArgs e){
			_showIndex=0;
			_ = LoadResults();
		}

		private void _useWebSearch_Toggled(object? sender, EventArgs e){
			_showIndex=0;
			_ = LoadResults();
		}

		/// <summary>
		/// Debounces typing: each edit stamps _lastUpdate, and after 500 ms only the callback whose
		/// stamp is still current reloads.
		/// </summary>
		private void _queryInput_TextChanged(object? sender, Ixlerio.Controls.TextChangedEventArgs e){
			_lastUpdate=DateTime.UtcNow;
			DateTime beganAt=_lastUpdate;
			UiDispatcher.TimeoutInvoke(500, () => {
				if (_lastUpdate == beganAt) {
					_showIndex=0;
					_ = LoadResults();
				}
				return false;
			});
		}

		/// <summary>
		/// Pages are 25 items; with _showIndex 25, Count 25 and TotalCount 60 the indicator gets
		/// 26, 50, 60, the down button is enabled because 25 &gt; 0, and the up button is enabled
		/// because 60 &gt; 50.
		/// </summary>
		async Task LoadResults(){
			_ixlerioKit=await Ixlerio.Actions.ActionExecutor.ExecuteAction((ActionType)_actionTypeSelect.SelectedItem, _queryInput.Text, _useWebSearch.State == CheckBoxState.On, _inputText, _tempId, _showIndex);
			_ixlerioWrapperControl.IxlerioControl.ViewModel.ChangeModel(_ixlerioWrapperControl.IxlerioControl.ViewModel.CurrentLayout, _ixlerioKit.Model);
			_pageIndicator.Text=Localization.GetText(Decode("¬\u0086\u0097\u0091jk=\\NF[eX(.1-\u000F\u0015@8\u001D÷éùýìõÅÛÌ¬", ""), new string[]
			{
				(1 + _showIndex).ToString(),
				(_ixlerioKit.Count + _showIndex).ToString(),
				_ixlerioKit.TotalCount.ToString()
			});
			_downButton.Sensitive=_showIndex>0;
			_upButton.Sensitive=_ixlerioKit.TotalCount > _showIndex+_ixlerioKit.Count;
		}

		/// <summary>
		/// Null until a result id exists; otherwise combines the result, _tempId and either the
		/// parent name alone or the input text plus the parent name.
		/// </summary>
		string PromptText{
			get{
				if (_result == null)
					return null;
				var tagAndNumber= Decode("°¹ëëßÁÑ\u0086à¯¿¹ªÈ\u008A\u0092\u0097kei-0", "Cõ\u001B6Gï\u001D\u0080") + _result + Decode("îúà", "");
				var nodeInfo=string.IsNullOrEmpty(_inputText)?_parentNodeName+tagAndNumber:_inputText+tagAndNumber+Decode("ª\u00AD", "\u008F\u0001m¢")+_parentNodeName+tagAndNumber;
				return _result+ Decode("", "")+_result+Decode("\u009FÍÝ×´ê½¼¦\u0086ÐÃÖ5bc.\u007FLF^J\u0005e", "úù0\u007F,\u0006\"")+_tempId+Decode("\u0014\u0014~A", "T\u0082<#n!¯6")+nodeInfo;
			}
		}

		/// <summary>
		/// Moves the outline half a pixel and shrinks it by one so the one-pixel border lands on
		/// pixel centres, then takes 12 pixels for the pointer, shifting down when it points up.
		/// </summary>
		protected override void DrawPopupBackground(Context ctx, Rectangle dirtyRect, Rectangle bounds){
			bounds.X += 0.5;
			bounds.Y += 0.5;
			bounds.Width -= 1;
			bounds.Height -= 1;
			bounds.Height += ExtraHeight;
			bounds.Width += ExtraWidth;
			if (_pointingDirection == PointingDirection.Up)
				bounds.Y += 12;
			bounds.Height -= 12;
			DrawBackground(ctx, bounds, Displayer.UseRoundedCorners ? 5 : 0, Styles.TabBackground, _pointingDirection);
		}

		/// <summary>
		/// Gap kept between the parent and the popup when positioning it under or above the parent.
		/// </summary>
		static readonly int BlurMargin = Displayer.UseRoundedCorners ? 5 : 10;

		/// <summary>
		/// Built once for all popups and used as the parent node name in PromptText.
		/// </summary>
		static readonly string _parentNodeName = string.Concat(Decode("", "a?\u0082\u0011§8¯"), Decode("]OKAG\u001C0/5x)\u000F\u001B\u0011\tðè°þîÖÙÞ\u009A¯½¡µý\u0085\u0087\u009B\u0088tm{6\u007FMIWW$2#u9\r\u0003\u001CV_Ïã´öÃÚÃÖ\u009E±©¾ª\u008E\u009AÏ\u0098\u0098f,u\u007FTOFWIjk\u001C,\u000E\u0004N\u0014\u0010êûäýë\u0086ÏÝÙ§§´¢³Å\u0089\u009D\u0093o)vv}L@ZI(;o1/\u0005\u001D\u001B\u001Dá©®ÛõÐÆ\u0091ÖÊ¨®ô¶\u008BÉ\u0099\u0087\u008Ds`4}C\\S^\\0?s,\u0008\u001C\u000E\u0013]åçûèÕÂÚ\u0095Ò¦©ñ\u00AD³\u008A\u008C\u0099\u0098lxa}m\u0008", "õïðBH¿\u009D"));
	}
}
