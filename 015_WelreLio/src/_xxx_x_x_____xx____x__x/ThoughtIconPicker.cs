using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using WelreLio._x__x____xx___x__x_xx_x_;
using WelreLio.garvabex;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using WelreLio.___xx__xxx____xx_xxx___;
using Xwt;
using Xwt.Drawing;
using Xwt.Motion;
namespace WelreLio._xxx_x_x_____xx____x__x {
	public class ThoughtIconPicker:_xxxx____x___xx_xxx____x {
		private const int SearchLimit = 72;
		private const int MaxImages = 144;
		private const int TargetCount = 72;
		private const int FewResults = 5;
		private static readonly _x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.ILogger Log = _x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.___x__xx_x_____x__x_x.GetLogger(Decode("\n\r\t1\u0008àáá¸ÙÁØÙÍ¯·à\u009C¿\u008C\u0084µ\u0091akar", "ËGâh«§\u0006KÇÓm!\u000EB\u0094\u0094°"));
		private static List<string> allNames = new List<string>();
		private static Dictionary<string, List<int>> keywordIndex = new Dictionary<string, List<int>>();
		private string[] imageNames = new string[0];
		private string[] imageFiles = new string[0];
		private static readonly string LastSelectionFileName = Decode("cGYZ_)?|\u0018\u0008\u001A\u000BV^¶Ô¦¡\u008E×ÀÒ", "");
		private int cellSize;
		private int leftOffset;
		private List<string> recentImages = new List<string>();
		private DateTime excludeFrom = DateTime.MinValue;
		private DateTime excludeTo = DateTime.MinValue;
		private WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x thought;
		private WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_ client;
		private int iconSize = 40;
		private int padding = 3;
		private ListBox folderList;
		private __xxx_____x__x_x_x___ shuffleButton;
		private HBox mainBox;
		private ScrollView scrollView;
		private ImageCanvas imageCanvas;
		private const int CacheWindow = 300;
		private Image[] images;
		private RadioButtonGroup radioGroup;
		private _xxx_x___x___xxx__x_x folderRadio;
		private _xxx_x___x___xxx__x_x searchRadio;
		private _xxx_x___x___xxx__x_x suggestedRadio;
		private _xxx_x___x___xxx__x_x randomRadio;
		private _xxx_x___x___xxx__x_x recentRadio;
		private ViewMode viewMode;
		private WelreLio._xxx_x_x_____xx____x__x.___xxx_xx__x_xxxxx_._x__xx______x__x_xxx_x__ searchBox;
		private __x__x______x_xxxx_ infoLabel;
		private string imageFolder;
		private int columns;
		private int rows;
		private Rectangle lastDrawnRect;
		private _xx___xxx__xxxx__x__xxx_ tooltipWindow;
		private __x__x______x_xxxx_ tooltipLabel;
		public override bool _xx____________xxxx__x_ {
			get {
				return true;
			}
		}
		public ThoughtIconPicker(Widget parent, WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_ brainClient, WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x selectedThought):base(parent) {
			thought = selectedThought;
			client = brainClient;
			if(__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._xxxxx_xxx__x__xx_xxx_.Length > 0) {
				recentImages = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._xxxxx_xxx__x__xx_xxx_);
			}
			BuildLayout();
			RestoreState();
			Disposed += OnDisposed;
		}
		protected override void Dispose(bool disposing) {
			__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._xxxxx_xxx__x__xx_xxx_ = Newtonsoft.Json.JsonConvert.SerializeObject(recentImages);
			__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._x_x_xxx______xxx_x____ = viewMode.ToString();
			__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._x____x___x_x___xx_x___x = searchBox.__x_x__x__x__x_x_xx_xxx_;
			base.Dispose(disposing);
			DisposeImages();
		}
		private void DisposeImages() {
			if(images == null) {
				return;
			}
			foreach(Image image in images) {
				image?.Dispose();
			}
			images = null;
			if(tooltipWindow != null) {
				tooltipWindow.Dispose();
				tooltipLabel.Dispose();
				tooltipWindow = null;
				tooltipLabel = null;
			}
		}
		private void OnDisposed(object sender, EventArgs e) {
			string selectedFolder = (string)folderList.SelectedItem;
			__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.___xxxx__x_x____x_xx_xxx = selectedFolder;
		}
		private void BuildLayout() {
			base.Height = (WelreLio.garvabex._x________xxxx_x_x_x__x.UiTestingEnabled ? 424d : 432d) + 20d;
			base.Width = (WelreLio.garvabex._x________xxxx_x_x_x__x.UiTestingEnabled ? 590d : 570d) + 20d;
			cellSize = iconSize + padding * 2;
			Canvas canvas = new Canvas();
			Content = canvas;
			mainBox = new HBox {
				Spacing = 0.0
			};
			canvas.AddChild(mainBox, new Rectangle(5.0, 5.0, base.Width - 10.0, base.Height - 10.0));
			__x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_._x_x_xxxxxx_x_x__x____(canvas, true);
			VBox sidebar = new VBox {
				WidthRequest = 180.0,
				Margin = 5.0
			};
			mainBox.PackStart(sidebar);
			radioGroup = new RadioButtonGroup();
			folderRadio = new _xxx_x___x___xxx__x_x(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("\u008E¸¹³\u0089\u008AÚ²`e\u007F6]TBCH'", string.Empty), 0, false)) {
				Group = radioGroup
			};
			searchRadio = new _xxx_x___x___xxx__x_x(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("¡\u0085\u0092\u0096mn>^}JB\u001Di$)=55", ",6L7JüMS\u001FL"), 0, false)) {
				Group = radioGroup
			};
			suggestedRadio = new _xxx_x___x___xxx__x_x(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("þ¨©£¹ºÊ¢\u0091\u0096o&\\czCNAM)( &", "||$\u009Dsh±ñ>"), 0, false)) {
				Group = radioGroup
			};
			randomRadio = new _xxx_x___x___xxx__x_x(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("\u0007#040\u0001C=\u0018íç¾ÅÿËÈÜ×","𦶹땗挥쏐먙即昒ⴺ䯛妌"), 0, false)) {
				Group = radioGroup
			};
			recentRadio = new _xxx_x___x___xxx__x_x(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("", ">\u008CËécH"), 0, false)) {
				Group = radioGroup, 
				Sensitive = recentImages.Count>0
			};
			sidebar.PackStart(folderRadio);
			sidebar.PackStart(searchRadio);
			sidebar.PackStart(suggestedRadio);
			sidebar.PackStart(randomRadio);
			sidebar.PackStart(recentRadio);
			searchBox = new WelreLio._xxx_x_x_____xx____x__x.___xxx_xx__x_xxxxx_._x__xx______x__x_xxx_x__(Ixlerio._x_x_xxxx______xx___x__x._xx_x___xxx_x_____xxxx__.Search, true, false, true);
			searchBox.____x_x__xxxx_xx___xx_x = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("öÐ¡«¡²òª\u0089\u009E\u0096.Tktn@B", string.Empty), 0, false);
			searchBox._____x__x_x__x_____x__x_ += RefreshImages;
			sidebar.PackStart(searchBox);
			shuffleButton = new __xxx_____x__x_x_x___(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("¸mj~vG\tgVS-d\u00020*\0\u000B\u0018\u001E", string.Empty), 0, false));
			shuffleButton.Clicked += OnShuffleClicked;
			sidebar.PackStart(shuffleButton);
			infoLabel = new __x__x______x_xxxx_ {
				Wrap = WrapMode.Word
			};
			sidebar.PackStart(infoLabel);
			folderList = new _x__xx_xxx___xx_x__xxx_x {
				ExpandVertical = true,
				HeightRequest = ((!WelreLio.garvabex._x________xxxx_x_x_x__x.UiTestingEnabled) ? 315 : 315)
			};
			sidebar.PackStart(folderList);
			scrollView = new _x__x____x_xx_xxxxxx_x_ {
				BackgroundColor = (__x_x_____xx___x___xx_xx.______x__x____xxxx__xxx_ ? new Color(0.25, 0.25, 0.25) : new Color(0.75, 0.75, 0.75)),
				Margin = 1.0,
				MarginLeft = 0.0,
				HorizontalScrollPolicy = ScrollPolicy.Never,
				VerticalScrollPolicy = ScrollPolicy.Automatic
			};
			scrollView.VisibleRectChanged += delegate(object sender, EventArgs e) {
				Rectangle visibleRect = scrollView.VisibleRect;
				if(visibleRect.Height == 0.0) {
					return;
				}
				int oldColumns = columns;
				columns = (int)visibleRect.Width / cellSize;
				leftOffset = ((int)visibleRect.Width - columns * cellSize) / 2;
				if(oldColumns != columns) {
					UpdateRowCount();
				}
				int centerIndex = (int)((visibleRect.Top + visibleRect.Height / 2.0) / (double)cellSize) * columns + columns / 2;
				ReleaseDistantImages(centerIndex);
				if(lastDrawnRect.Width != visibleRect.Width || !lastDrawnRect.Contains(visibleRect)) {
					imageCanvas.QueueDraw();
				}
			};
			imageCanvas = new ImageCanvas(this);
			scrollView.Content = imageCanvas;
			mainBox.PackStart(scrollView, true);
			radioGroup.ActiveRadioButtonChanged += OnViewChanged;
			folderRadio.Active = true;
			OnViewChanged(null, EventArgs.Empty);
		}
		private void OnShuffleClicked(object sender, EventArgs e) {
			RefreshImages(null, EventArgs.Empty);
		}
		private static string Decode(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
		private void OnViewChanged(object sender, EventArgs e) {
			searchBox.Visible = searchRadio.Active;
			infoLabel.Visible = (searchRadio.Active || suggestedRadio.Active || recentRadio.Active || randomRadio.Active);
			folderList.Visible = folderRadio.Active;
			shuffleButton.Visible = randomRadio.Active;
			if(searchRadio.Active) {
				infoLabel.Text = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("€㗉說㟋ᏹ⎖⚜⥱ℂ戴愴㞘⿇敫ༀῪ㎬⳿⼨扐㧙ꐫ䍫朢ᦺꂇ잯㧔扐㧙ꐫ䍫朢ᦺꂇ잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫䟊돑䪼㠔㢉쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤잯㧔扐㧙ꐫ䍫朢ᦺꂇ쫫㨤", string.Empty), 0, false);
				searchBox.SetFocus();
				searchBox._x___x_x__x_xx__xx__xx__();
				viewMode = ViewMode.__xx__x_x_x_xxx_x_xx__;
			}
			if(suggestedRadio.Active) {
				infoLabel.Text = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("€㌉㐀䤺㮲姐Ḯ䦡▷燙⥌礶⚼㒟햫ᦖ礌惑뀇⻽鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲姐㻥㱑鎐偂㐎㐀䤺㮲", "+ôÅä,\u001F¦8\u0003²Â\\"), 0, false);
				scrollView.SetFocus();
				viewMode = ViewMode._x____xxx____xxx_x__xxx_;
			}
			if(randomRadio.Active) {
				infoLabel.Text = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("òÔ¥§½¾Î®\u008D\u009A\u0092*YswDHC|R0>#-<\u0012\u0004\u001B\u0015ñ", "îßÅ\"\u0088n®éÅ}"), 0, false);
				shuffleButton.SetFocus();
				viewMode = ViewMode._xxxxx_xxxx___x___xx____;
			}
			if(recentRadio.Active) {
				infoLabel.Text = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("􀦇󠱑ỏ쳛㌒盪㦕葿ᙧ⚋葿噆磮晵旚ᒁ싺ᔧ袣騺ঠ搶战ݦ੒包搶战ݦ੒包搶战ݦ੒ᤌ첟搶战ݦ੒包搶战ݦ੒ᤌ첟搶战ݦ੒包搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒包搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒包搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒包搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒包搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒包搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒ᤌ첟搶战ݦ੒", "êµ\u009Cúç°2Ï"), 0, false);
				scrollView.SetFocus();
				viewMode = ViewMode._xxx__x__x___x__xxxx__x_;
			}
			if(folderRadio.Active) {
				folderList.SetFocus();
				viewMode = ViewMode.__x_____x_xx___xx_x_x_;
			}
			RefreshImages(null, EventArgs.Empty);
		}
		private void RestoreState() {
			LoadFolders();
			folderList.SelectionChanged += RefreshImages;
			searchBox.__x_x__x__x__x_x_xx_xxx_ = __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._x____x___x_x___xx_x___x;
			ViewMode savedMode;
			if(Enum.TryParse<ViewMode>(__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._x_x_xxx______xxx_x____, out savedMode)) {
				switch(savedMode) {
				case ViewMode.__x_____x_xx___xx_x_x_:
					folderRadio.Active = true;
					break;
				case ViewMode.__xx__x_x_x_xxx_x_xx__:
					searchRadio.Active = true;
					break;
				case ViewMode._xxx__x__x___x__xxxx__x_:
					recentRadio.Active = true;
					break;
				case ViewMode._x____xxx____xxx_x__xxx_:
					suggestedRadio.Active = true;
					break;
				case ViewMode._xxxxx_xxxx___x___xx____:
					randomRadio.Active = true;
					break;
				}
			}
			string lastFolder = __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.___xxxx__x_x____x_xx_xxx;
			if(folderList.Items.Contains(lastFolder)) {
				folderList.SelectedItem = lastFolder;
			} else if(folderList.Items.Count > 0) {
				folderList.SelectRow(0);
			}
		}
		private void LoadFolders() {
			imageFolder = __x_x_____xx___x___xx_xx.__x_xx_xxxx_xxxxx__x__x_._x___xx_xx___x_x__x_x__x();
			if(!Directory.Exists(imageFolder)) {
				Log.__xxx__xx_x____xx__x_xx(_x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(Decode("`]H1 >0~\u000C\u000F\u001C\u0014¡îàúùÁÙ\u0088\u0099", "lØ\"Åá£bP\u008B\rÆµ\u0005D\u001Am") + imageFolder, System.Array.Empty<object>()), 326);
			}
			else {
				string path = Path.Combine(imageFolder, LastSelectionFileName);
				if(File.Exists(path)) {
					FileInfo fileInfo = new FileInfo(path);
					Log._x_xxxx_____xx_xxxx_xx_(_x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(Decode("ù©¸º¿Â\u0086\u009C\u0093Þon{u\u0002OY[[e", "õ-ü\u009FÓT®") + path + Decode("\u0080\u0095ëª¦½ø·\u008F\u0089\u0091Ûsdv8yOAQHb*\"2?\u0011\t\u0017Zîæ¯øøÅÙ\u0092Í¨¢î¦½\u008E\u008FÑ\u008Cijk5}P\nEPV5m22\u000E\u000C\\W", "O@ö(Mèm") + fileInfo.CreationTime + Decode("^", "~MØË\u0004~'×ë"), System.Array.Empty<object>()), 333);
					excludeFrom = fileInfo.CreationTime - TimeSpan.FromMinutes(1.0);
					excludeTo = excludeFrom + TimeSpan.FromMinutes(2.0);
				}
				List<string> list = System.Linq.Enumerable.ToList(Directory.EnumerateDirectories(imageFolder));
				list.Sort();
				foreach(string item in list) {
					if(System.Linq.Enumerable.Any<string>(System.Linq.Enumerable.Where<string>(Directory.EnumerateFiles(item), (string file) => IsImageFile(file)))) {
						folderList.Items.Add(System.IO.Path.GetFileName(item));
					}
				}
				if(allNames.Count == 0) {
					string namesPath = Path.Combine(imageFolder, Decode("²\u009D\u0098ldb6uUBZ", "ÙÐûGXh"));
					if(File.Exists(namesPath)) {
						allNames = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(namesPath, System.Text.Encoding.UTF8));
					}
					else {
						Log.__xxx__xx_x____xx__x_xx(_x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(Decode("âßÎ·¢¼¾ÚÇ", string.Empty) + namesPath, System.Array.Empty<object>()), 356);
					}
					string indexPath = Path.Combine(imageFolder, Decode("", ""));
					if(File.Exists(indexPath)) {
						keywordIndex = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, List<int>>>(File.ReadAllText(indexPath, System.Text.Encoding.UTF8));
						return;
					}
					Log.__xxx__xx_x____xx__x_xx(_x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(Decode("\t\"!*\t\t\tO\\", "2È\u0004E") + indexPath, System.Array.Empty<object>()), 363);
				}
			}
		}
		private bool IsImageFile(string file) {
			if(file.EndsWith(Decode("\u3000㳺㱶㯺㷼㫵㦵㺶㲷㮽㲷㮽㲷㮴㲸㭿㹿㲿㮽㼺㳳⬑⦮⪙ⴙ⶘⮑⠏⹮⺰⾶⨁♻⧲⧿⻓⼑⢚⢡❏⼏⻓❑⡒❐✸❡⧫⾀⠐⧭⬧⺟₨ⷙ⬸⤶➚㱜㰴㭼㷒Ⲯ⚞", "3Æ\u0016Êï£VN\\S\u0093¶«)¡"), StringComparison.OrdinalIgnoreCase)) {
				return true;
			}
			if(file.EndsWith(Decode("æ¿¸º", "bd@ÁZ1è\u0096Í+x"), StringComparison.OrdinalIgnoreCase)) {
				if(excludeFrom != DateTime.MinValue) {
					FileInfo fileInfo = new FileInfo(file);
					if(fileInfo.CreationTime > excludeFrom && fileInfo.CreationTime < excludeTo) {
						return false;
					}
				}
				return true;
			}
			return false;
		}
		private void RefreshImages(object sender, EventArgs e) {
			if(!Directory.Exists(imageFolder)) {
				return;
			}
			List<string> list = new List<string>();
			List<string> list2 = new List<string>();
			if(folderRadio.Active) {
				if(folderList.SelectedItem == null) {
					return;
				}
				string[] source = new string[1] {
					Path.Combine(imageFolder, ((string)folderList.SelectedItem).Trim())
				};
				foreach(string item in source) {
					foreach(string item2 in System.Linq.Enumerable.Where<string>(Directory.EnumerateFiles(item), (string file) => IsImageFile(file))) {
						list.Add(item2);
					}
				}
			}
			else if(searchRadio.Active || suggestedRadio.Active) {
				string text = "";
				text = ((!searchRadio.Active) ? (thought.___xx_xxxxx_xx_x_xxxx_x_ + Decode("Ì", " ") + thought.Label) : searchBox.__x_x__x__x__x_x_xx_xxx_);
				string[] array = text.ToLowerInvariant().Split(new char[1] {
					' '
				}, StringSplitOptions.RemoveEmptyEntries);
				string[] array2 = array;
				foreach(string text2 in array2) {
					foreach(string key in keywordIndex.Keys) {
						if(key == text2) {
							AddKeywordImages(key, list, list2);
						}
					}
				}
				if(list2.Count < 72) {
					string[] array3 = array;
					foreach(string startsWith in array3) {
						foreach(string key2 in keywordIndex.Keys) {
							if(key2.StartsWith(startsWith)) {
								AddKeywordImages(key2, list, list2);
							}
							if(list2.Count >= 72) {
								break;
							}
						}
						if(list2.Count >= 72) {
							break;
						}
					}
				}
				if(list2.Count < 72) {
					string[] array4 = array;
					foreach(string startsWith2 in array4) {
						foreach(string key3 in keywordIndex.Keys) {
							if(startsWith2.StartsWith(key3)) {
								AddKeywordImages(key3, list, list2);
							}
							if(list2.Count >= 72) {
								break;
							}
						}
						if(list2.Count >= 72) {
							break;
						}
					}
				}
			}
			else if(randomRadio.Active) {
				Random random = new Random();
				for(int j = 0; list2.Count < 72 && j < 144; j++) {
					int index = random.Next(allNames.Count);
					AddImageByIndex(index, list, list2);
				}
			}
			else if(recentRadio.Active) {
				var list3 = new System.Collections.Generic.List<string>();
				foreach(string item3 in recentImages) {
					if(File.Exists(item3)) {
						list.Add(item3);
					}
					else {
						list3.Add(item3);
					}
				}
				recentImages.RemoveAll((string missing) => list3.Contains(missing));
			}
			imageFiles = list.ToArray();
			DisposeImages();
			images = new Image[imageFiles.Length];
			if(list2.Count == 0) {
				string[] files = imageFiles;
				foreach(string text3 in files) {
					list2.Add(Path.GetFileNameWithoutExtension(text3));
				}
			}
			imageNames = list2.ToArray();
			scrollView.ScrollToPoint(new Point(0.0, 0.0));
			if(columns != 0) {
				UpdateRowCount();
			}
			imageCanvas.QueueDraw();
		}
		private void AddKeywordImages(string keyword, List<string> files, List<string> names) {
			foreach(int item in keywordIndex[keyword]) {
				AddImageByIndex(item, files, names);
			}
		}
		private void AddImageByIndex(int index, List<string> files, List<string> names) {
			string path = Path.Combine(imageFolder, allNames[index] + Decode("+\u007Fe}", "y¡m|rc²"));
			if(File.Exists(path)) {
				string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(path);
				if(!names.Contains(fileNameWithoutExtension)) {
					files.Add(path);
					names.Add(fileNameWithoutExtension);
				}
			}
			else {
				Log._x_x__xxx_x___x_x______x(_x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(Decode("꿘ꤷ긘", "y1äPðØ") + path, System.Array.Empty<object>()), 534);
			}
		}
		private void UpdateRowCount() {
			rows = (int)Math.Ceiling((double)imageFiles.Length / (double)columns);
			imageCanvas.MinHeight = rows * cellSize;
		}
		private void EnsureImageLoaded(int index) {
			if(images[index] == null) {
				images[index] = __x_x_____xx___x___xx_xx.__xx__xx_____xxxx___xx_.__xx___x_xx__x___xx___x(imageFiles[index], iconSize * 2, iconSize * 2);
			}
		}
		private void ReleaseDistantImages(int center) {
			if(images == null) {
				return;
			}
			for(int i = 0; i < imageFiles.Length; i++) {
				if(i < center - 150 || i > center + 150) {
					images[i]?.Dispose();
					images[i] = null;
				}
			}
		}
		private void SelectImage(string file) {
			if(file.EndsWith(Decode("\u00A0æêÄ", "¦©®\u008F%."), StringComparison.OrdinalIgnoreCase)) {
				Image image = __x_x_____xx___x___xx_xx.__xx__xx_____xxxx___xx_.__xx___x_xx__x___xx___x(file, 200, 200);
				string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(file);
				string text2 = __x_x_____xx___x___xx_xx._x___x__x_x_____xxxxx__._xx_xxxxx_x__x____xx_(fileNameWithoutExtension + Decode("\u009EÇÐ¢", "\u0082¤Y02\u0010"));
				image.Save(text2, ImageFileType.Jpeg);
				client._xx___xx__x__xxxxxxx__xx(((WelreLio.garvabex._x____x___x__x__xx_xx__.__x__x_x_xx_xx_x_x___)thought).Id, text2);
				File.Delete(text2);
			}
			else {
				client._xx___xx__x__xxxxxxx__xx(((WelreLio.garvabex._x____x___x__x__xx_xx__.__x__x_x_xx_xx_x_x___)thought).Id, file);
			}
			recentImages.RemoveAll((string recent) => recent == file);
			recentImages.Insert(0, file);
			if(recentImages.Count > 144) {
				recentImages.RemoveRange(144, recentImages.Count - 144);
			}
			Dispose();
		}
		private Rectangle GetCellRect(int index) {
			if(index == -1) {
				return Rectangle.Zero;
			}
			int column = index % columns;
			int row = index / columns;
			return GetCellRect(column, row);
		}
		private Rectangle GetCellRect(int column, int row) {
			int x = column * cellSize + leftOffset;
			int y = row * cellSize;
			return new Rectangle(x, y, cellSize, cellSize);
		}
		private void ShowTooltip(int index) {
			if(tooltipWindow != null) {
				tooltipWindow.Dispose();
				tooltipLabel.Dispose();
				tooltipWindow = null;
				tooltipLabel = null;
			}
			if(index != -1) {
				double width;
				using(TextLayout layout = new TextLayout(imageCanvas)) {
					layout.Text = imageNames[index];
					width = layout.GetSize().Width + 10.0;
				}
				if(tooltipWindow == null) {
					tooltipWindow = new _xx___xxx__xxxx__x__xxx_(imageCanvas, width, 22.0);
					tooltipLabel = new __x__x______x_xxxx_ {
						TextAlignment = Alignment.Center,
						WidthRequest = width,
						HeightRequest = 26.0,
						VerticalPlacement = WidgetPlacement.Center,
						Font = imageCanvas.Font
					};
					tooltipWindow.Content = tooltipLabel;
				}
				tooltipLabel.Text = imageNames[index];
				tooltipWindow.Width = width + 10.0;
				tooltipLabel.WidthRequest = width + 10.0;
				Rectangle rectangle = __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_.___xx___x___xx_____xxx_x(imageCanvas);
				Point origin = rectangle.Location;
				Rectangle rectangle2 = GetCellRect(index);
				origin.X += rectangle2.X + rectangle2.Width / 2.0 - width / 2.0;
				origin.Y += rectangle2.Y + rectangle2.Height;
				tooltipWindow.Location = origin;
				tooltipWindow.Show();
			}
		}

		private class ImageCanvas:Canvas {
			private ThoughtIconPicker owner;
			private int hoverIndex = -1;
			public ImageCanvas(ThoughtIconPicker picker) {
				owner = picker;
				ButtonReleased += delegate(object sender, ButtonEventArgs e) {
					int index = HitTest(e.X, e.Y);
					if(index != -1) {
						picker.SelectImage(picker.imageFiles[index]);
					}
				};
				MouseMoved += delegate(object sender, MouseMovedEventArgs e) {
					int index = HitTest(e.X, e.Y);
					if(index != hoverIndex) {
						QueueDraw(picker.GetCellRect(hoverIndex));
						QueueDraw(picker.GetCellRect(index));
						hoverIndex = index;
						picker.ShowTooltip(hoverIndex);
					}
				};
				MouseExited += delegate(object sender, EventArgs e) {
					int index = -1;
					if(index != hoverIndex) {
						hoverIndex = index;
						QueueDraw();
						picker.ShowTooltip(hoverIndex);
					}
				};
			}
			private int HitTest(double x, double y) {
				int column = (int)(x - (double)owner.leftOffset) / owner.cellSize;
				int row = (int)(y / (double)owner.cellSize);
				int result;
				if(x < (double)owner.leftOffset || column >= owner.columns) {
					result = -1;
				}
				else {
					result = row * owner.columns + column;
				}
				if(result >= owner.images.Length) {
					return -1;
				}
				return result;
			}
			protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
				int size = owner.cellSize;
				Rectangle visibleRect = owner.scrollView.VisibleRect;
				double height = visibleRect.Height;
				visibleRect.Y = Math.Max(0.0, visibleRect.Y - height * 0.5);
				visibleRect.Height = height * 2.0;
				int firstRow = (int)visibleRect.Y / size;
				int lastRow = firstRow + (int)((visibleRect.Y + visibleRect.Height) / (double)size);
				if((int)(visibleRect.Y + visibleRect.Height) % size != 0) {
					lastRow++;
				}
				for(int i = firstRow; i <= lastRow; i++) {
					for(int j = 0; j < owner.columns; j++) {
						int index = i * owner.columns + j;
						Rectangle rectangle = owner.GetCellRect(j, i);
						if(rectangle.IntersectsWith(visibleRect) && index < owner.images.Length) {
							owner.EnsureImageLoaded(index);
							ctx.DrawImage(owner.images[index], rectangle.X + (double)owner.padding, rectangle.Y + (double)owner.padding, owner.images[index].Width / 2.0, owner.images[index].Height / 2.0);
							if(index == hoverIndex) {
								rectangle.X += 0.5;
								rectangle.Y += 0.5;
								rectangle.Width -= 1.0;
								rectangle.Height -= 1.0;
								ctx.RoundRectangle(rectangle, 5.0);
								ctx.SetColor(_x_xx____xxxxxxxx_xx__.__xx_xxx_xxx___x____x__);
								ctx.SetLineWidth(0.5);
								ctx.Stroke();
							}
						}
					}
				}
				owner.lastDrawnRect = visibleRect;
			}
		}

		private enum ViewMode {
			_x____xxx____xxx_x__xxx_, 
			__xx__x_x_x_xxx_x_xx__, 
			__x_____x_xx___xx_x_x_, 
			_xxxxx_xxxx___x___xx____, 
			_xxx__x__x___x__xxxx__x_
		}
	}
}
