/*
 * Shows a small bar of close, rename and delete buttons over a folder view for a set of selected
 * item ids. The constructor stores its collaborators, makes the given folder the session's active
 * folder, marks the selection in the folder view, then builds the layout and hooks disposal.
 * Rename and delete first check write permission on the active folder through the mind map frame,
 * then pass the selected ids to it. Closing, and any permitted rename or delete, disposes the
 * popup, and the Disposed handler clears the active popup and the folder view's selection.
 */
using System;
using System.Collections.Generic;
using WelreLio.Common;
using WelreLio.Common.Security;
using WelreLio.Core;
using WelreLio.Core.Windows;
using WelreLio.Diagnostics.Logging;
using Xwt;

namespace WelreLio.Desktop
{
	public class UserFolderItemPopup : VirtualTree
	{
		private Screen _screen;
		private WindowFrameUI _windowFrameUI;
		private MindMapFrame _mindMapFrame;
		private FolderView _folderUI;
		private List<Guid> _selectedList;
		private bool _isSystemFolder;
		private bool _disposed;
		private VBox vBox;
		private HBox hBox;
		private WatermarkedButton Button_Close;
		private WatermarkedButton Button_Rename;
		private WatermarkedButton Button_Delete;
		private Canvas _Canvas;

		/// <summary>
		/// Reads the session-wide active folder that the constructor sets, so it checks whichever
		/// folder is active when a button is clicked.
		/// </summary>
		private bool CanEdit { get { return _mindMapFrame.HasPermission(Permission.Write, ((SecuredItem)SessionContext.ActiveFolder).Id); } }

		public override bool WantKeyboardFocus => false;
		public override bool RequireControlKey => false;
		public override bool CanDisplayPopup => _disposed;

		public UserFolderItemPopup(Screen screen, WindowFrameUI windowFrameUI, Widget parent, MindMapFrame mindMapFrame, List<Guid> selectedList, UserFolder folder) : base(parent)
		{
			this._screen = screen;
			this._windowFrameUI = windowFrameUI;
			// The parent must be a FolderView: otherwise this is null and the SetSelectedIds call
			// below throws.
			this._folderUI = parent as FolderView;
			this._mindMapFrame = mindMapFrame;
			this._selectedList = selectedList;
			// Shared session state: CanEdit and the rename view both read this folder back.
			SessionContext.ActiveFolder = folder;

			// The ids are copied into a set, so duplicate ids in the list collapse to one.
			this._folderUI.SetSelectedIds(new HashSet<Guid>(selectedList));
			InitializeComponents();
			InitializeEvents();
		}

		void Button_Close_Click(object? sender, EventArgs e)
		{
			_disposed = true;

			_folderUI.CloseMenu();

			this.Dispose();
		}

		void Button_Rename_Click(object? sender, EventArgs e)
		{
			_disposed = true;

			// Without write permission the handler returns before disposing, so the popup stays
			// open.
			if (!CanEdit)
				return;

			RenameItemView _RenameItemView = new RenameItemView(_screen, this._windowFrameUI, this._folderUI, this._mindMapFrame, SessionContext.ActiveFolder);
			// The view is initialized before it is centered and shown, so it is set up with the
			// folder view and frame first.
			_RenameItemView.Initialize(this._folderUI, this._windowFrameUI);
			_RenameItemView.CenterOnScreen(this._screen);

			_RenameItemView.Show();

			_mindMapFrame.HandleItems(_selectedList);

			this.Dispose();
		}

		private void Button_Delete_Click(object? sender, EventArgs e)
		{
			_disposed = true;

			if (!CanEdit)
				return;

			_mindMapFrame.HandleItems(_selectedList);

			this.Dispose();
		}

		private static string DecodeString(string data, string passwordstr)
		{
			// The key is the sum of the first four characters, so passwordstr needs at least four
			// characters or indexing throws.
			char c = (char)(passwordstr[0] + passwordstr[1] + passwordstr[2] + passwordstr[3]);
			char[] charArray = data.ToCharArray();
			for (int i = 0; i < charArray.Length; i++)
			{
				// Each character is XORed with a mask below 255 that shifts by 7 per position,
				// e.g. key 100 at index 2 gives (100 + 14) % 255 = 114. Only the low eight bits
				// change, and applying the same key again restores the input.
				charArray[i] = (char)(charArray[i] ^ ((c + i * 7) % 255));
			}
			return new string(charArray);
		}

		void InitializeEvents()
		{
			// Cleanup is tied to Dispose, so every path that disposes the popup also resets the
			// popup manager and the selection.
			this.Disposed += UserFolderItemPopup_Disposed;
		}

		void UserFolderItemPopup_Disposed(object? sender, EventArgs e)
		{
			if (PopupManager.Current != null)
			{
				PopupManager.Current.SetActivePopup(null);
			}

			// Passing null clears the selection that the constructor set from the selected ids.
			_folderUI.SetSelectedIds(null);
		}

		private void InitializeComponents()
		{
			Width = 350;
			// With the main menu the bar is more compact: 30 high with 80-wide buttons, otherwise
			// 40 high with 100-wide buttons.
			Height = UISettings.UseMainMenu ? 30 : 40;

			vBox = new VBox();

			hBox = new HBox();
			hBox.Spacing = UISettings.UseMainMenu ? 40 : 20;
			hBox.HorizontalPlacement = WidgetPlacement.Center;
			hBox.VerticalPlacement = WidgetPlacement.Center;
			hBox.HeightRequest = UISettings.UseMainMenu ? 30 : 40;

			double buttonWidth = UISettings.UseMainMenu ? 80 : 100;

			// ReSharper disable StringLiteralTypo
			Button_Close = new WatermarkedButton(IconFont.GetIcon(DecodeText("0\u0012ãåÿð°äÅçÒ®½¨¾©£\u008E\u009C\u009Csi{\u007FrJh]W&.<8\u0018\n\u000B\u001D\u0017\u0018¨Ì÷øÇÙÄ", "IÜ©¤&\u008A\u0007ÎÙÏÃ"), 0, false)) { WidthRequest = buttonWidth };
			Button_Close.TooltipText = IconFont.GetIcon(DecodeText(" \u0002\u0013\u0015ïà\u00A0Ôõ÷ÂÞÍØ®¹\u0093¾\u008C\u008C\u0082\u0096\u008AobzXMGV^L(\u0008:;\r\u0007\u0008X<çè÷éÔóÁÚÐ·£¡", "{y4;1ÀYý=$\u000B"), 0, false);
			Button_Close.Clicked += Button_Close_Click;
			Button_Close.VerticalPlacement = WidgetPlacement.Center;
			hBox.PackStart(Button_Close);

			Button_Rename = new WatermarkedButton(IconFont.GetIcon(DecodeText("", "Û\u008DµHU³Î&\u0094Jór×"), 0, false)) { WidthRequest = buttonWidth };
			Button_Rename.TooltipText = IconFont.GetIcon(DecodeText("", "¤3\u009A¡n"), 0, false);
			Button_Rename.Clicked += Button_Rename_Click;
			Button_Rename.VerticalPlacement = WidgetPlacement.Center;
			hBox.PackStart(Button_Rename);

			Button_Delete = new WatermarkedButton(IconFont.GetIcon(DecodeText("\0\"35\u000F\0@4\u0015×âþíøÎÙóÞ¬¬¢¶ª\u008C\u0083\u009D¹mgv~lHhZ[-'(x\u0019\r\u0018\u0011\u0018òã", "Õ¥Rv\u001AÉK N"), 0, false)) { WidthRequest = buttonWidth };
			Button_Delete.TooltipText = IconFont.GetIcon(DecodeText("SwD@\\]o\t&\u00025\u000B\u001E\u0015\u0011ôÀëûùÑËÅÑÐ¨\u008E»µ\u0084\u0080\u0082\u009AºolxtE\u0007t^M&-!>5\u0007\0\u001A\tíû", "\u0082(¥Æ\u001EpQ"), 0, false);
			Button_Delete.Clicked += Button_Delete_Click;
			Button_Delete.VerticalPlacement = WidgetPlacement.Center;
			hBox.PackStart(Button_Delete);

			vBox.PackStart(hBox);
			// ReSharper restore StringLiteralTypo

			_Canvas = new Canvas();

			double verticalOffset = UISettings.UseMainMenu ? 10d : 19d;
			// The box's top is at Height / 2 - offset: 30 / 2 - 10 = 5 with the main menu, and 40
			// / 2 - 19 = 1 without it.
			_Canvas.AddChild(vBox, new Rectangle(0, Height / 2d - verticalOffset, Width, Height));

			Content = _Canvas;
		}

		public void UpdateLocation(FolderView folderView)
		{
			// Converts the folder view's content location into root-widget coordinates, so the
			// popup lands over the view wherever it is nested.
			Point _screenLocation = SessionContext.RootWidget.GetAbsoluteLocation(folderView.ContentLocation);

			double screenLocationX = _screenLocation.X + 5d;
			double screenLocationY = _screenLocation.Y + 5d;

			Location = new Point(screenLocationX, screenLocationY);
		}

		/// <summary>
		/// Uses the same transform as DecodeString, with the same four-character key rule.
		/// </summary>
		private static string DecodeText(string data, string passwordstr)
		{
			char c = (char)(passwordstr[0] + passwordstr[1] + passwordstr[2] + passwordstr[3]);
			char[] charArray = data.ToCharArray();
			for (int i = 0; i < charArray.Length; i++)
			{
				charArray[i] = (char)(charArray[i] ^ ((c + i * 7) % 255));
			}
			return new string(charArray);
		}

		private static readonly ILogger log = Logger.CreateLogger(DecodeString("è«¯\u0093ª¾\u008F\u0083Ú¿fyzlpV\u0003uR\u0016!?\"9\r\u00184\u001Fïíý÷éÍÄÜý©¦¢º»", ""));
	}
}
