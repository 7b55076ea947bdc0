using System;
using System.IO;
using System.Threading.Tasks;
using Ixlerio.___xx__x_xx_xx_x____x_x.__xxx_xxxxxx_xxxx_xxx____;
using Ixlerio.___xx_x__xxx_x___xx_x_xx;
using Ixlerio.___xx__x_xx_xx_x____x_x.___x__x_xxxx_xxx_x____x_;
using WelreLio.___x_xx_x_x_xxxxx_xxx___.__xxx__x___xx_____x;
using Ixlerio.___xx_xxxxxx_x___xxxxxx;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__.____xxxxxx_xxx_____;
using Ixlerio.___xx_x__xxx_x___xx_x_xx._xxxxxxx_x_xx___;
using Ixlerio.___xx_x__xxx_x___xx_x_xx._x_x_xxx___x_;
using Ixlerio._x_x__x_x_x_x_x_x__xxxx._x_x_xxxxxxxxx__.__xx_x_x_x__x__x_x_;
using WelreLio._xxx_____xxxxxxx__x_xxxxx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using Ixlerio._xx_x___x__xxxx_x__xx_x.____xxxx__x___xxxxxx_;
using Ixlerio._xx_x___x__xxxx_x__xx_x._xxxxxxxxx_x_xx__;
using Ixlerio._xx___xxxx___x_x_xxxxxx_xxxx_;
using Ixlerio._x__xx____xx____xx_.__x_xxxxxx_x_x_xx_xx.____xx_xx__xx_x__x_x_x;
using Ixlerio._x__xx____xx____xx_;
using Ixlerio.Commons.Xwt;
using Newtonsoft.Json;
using Xwt;
using Ixlerio._xxx__x__x_x_x_x__x_xx.__xxx____xx___xx_x__;
using System.Linq;
using WelreLio._xx_x__xx_xxxx____x_xxxxxx;
using WelreLio._xx_x__xx_xxxx____x_xxxxxx._valleren;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x{
	public class SearchExcerptView : Xwt.VBox
	{
		static string Unscramble ( string text , string seed ) { char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = text.ToCharArray();
			for(int i=0; i<chars.Length; i++) chars[i] = (char)(chars[i] ^ (key + i*7) % 255);
			return new string(chars);
		}
		public readonly ___xxxxxxxxxxx_xxxxx _xxxxx_xxxx___xx__xx___x;
		public readonly string _____xx__x__x__xxxx_xx_x;
		readonly string title;
		AttachmentHelpers.AttachmentViewerKind viewerKind;
		readonly _xxx__x_xx__xxxx__x____ owner;
		public _xx_xx_xx_x__xx___x___ _x__xxx__x__xx___x_xx_xx {
			get;
			private set;
		}
		public _xx___x__x_x____x_xxxxxx _xx____x_xxxxx_x___ {
			get;
			private set;
		}
		public ____xxxx__xxx_xxxxxx__ _x__x__xx_x_x____xx___x_ {
			get;
			private set;
		}
		public __x___x_xxx_xxxxxxxxx_x _xxxx_x__xx_xxxxx_x__x_x {
			get;
			private set;
		}
		public ____x_x___xx____xx_x__x _x____x__xxxx_xxxxx___x {
			get;
			private set;
		}
		public __xxxx_x_x__x___xxxxxxxx _x__x_xxx_x___x___x___x_ {
			get;
			private set;
		}
		_xx__xxx_x_x_xx__x_x detailsPanel;
		_____xx___x_____x_x__x_x detailsButton;
		_____xx___x_____x_x__x_x openButton;
		readonly int index;
		readonly int count;
		readonly Action onClose;
		readonly Action onPrevious;
		readonly Action onNext;
		readonly Action onAction;
		Action pendingAction;
		string contentLocation;
		static readonly ILogger logger = __x_xx__x_x____x____x_x_.GetLogger(Unscramble("Pcw[RFG[\u0012\u0007/\"3+\t\u001DZ:öýñôöÈÉÝÎ\u0091ºª\u00A0´\u0081\u009C\u0097\u008B", "`k»|("));
		Label titleLabel;
		public Guid? ___xx_xx_xx___x_x_xxxx_ { get { return _xxxxx_xxxx___xx__xx___x?._x____x_x________xx____x; } }
		public SearchExcerptView ( _xxx__x_xx__xxxx__x____ owner , string title , ___xxxxxxxxxxx_xxxxx attachment , int index , int count , AttachmentHelpers.AttachmentViewerKind viewerKind , Action onClose , Action onPrevious , Action onNext , Action onAction ) { this.owner = owner; this.title = title; _xxxxx_xxxx___xx__xx___x = attachment; _____xx__x__x__xxxx_xx_x = null; this.viewerKind = viewerKind; this.onClose = onClose; this.onPrevious = onPrevious; this.onNext = onNext; this.onAction = onAction; this.index = index; this.count = count; Build(); }
		public SearchExcerptView ( _xxx__x_xx__xxxx__x____ owner , string title , string location , AttachmentHelpers.AttachmentViewerKind viewerKind , Action onClose , Action onPrevious , Action onNext , Action onAction ) { this.owner = owner; this.title = title; _xxxxx_xxxx___xx__xx___x = null; _____xx__x__x__xxxx_xx_x = location; this.viewerKind = viewerKind; this.onClose = onClose; this.onPrevious = onPrevious; this.onNext = onNext; this.onAction = onAction; index = -1; count = -1; Build(); }
		bool usesLink { get { return _____xx__x__x__xxxx_xx_x != null || _xxxxx_xxxx___xx__xx___x._x_xxx___xxxxx_____xx__ == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._xx_xx__xxxxx_x_xxxxx_x_____xxxxx__xxxx__x_xxx_x__xx_x__x__xxxx_x__xxxx__x; } }
		public HBox _xx___xxxx___x_x___xxxx_ { get; private set; }
		void Build ( ) { 
			base.Spacing = 0;
			_xx___xxxx___x_x___xxxx_ = new HBox(){Spacing = 0, MarginLeft = 2, MarginRight = 2};
			base.PackStart(_xx___xxxx___x_x___xxxx_);
			AddDetailsPanel();
			string name;
			if (_xxxxx_xxxx___xx__xx___x != null) {
				name = _xxxxx_xxxx___xx__xx___x._x__x__x_xx_xxxxxx_x__x;
				if ( _xxxxx_xxxx___xx__xx___x._x_xxx___xxxxx_____xx__ == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.__xxxx_x_xx__xxxxx__xxx_x__ ) name = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText ( Unscramble ( "" , "8\r%çðç½¢\u0086\u0091:ÚH" ) , 0 , false );
			} else name = _____xx__x__x__xxxx_xx_x;
			string position = "";
			if (count > 0) position = count > 1 ? Unscramble("ÀÏ" , "") + String.Format ( "{0}" , index + 1 ) + Unscramble("|" , "]CèÉP=b") + String.Format ( "{0}" , count ) + Unscramble("þ" , "0ÅÜ\u0005ßî") : "";
			titleLabel = new _xxxx_x___xx_xxxxx___xxx ( title + Unscramble("#41" , "2cî~Ó©\u008Aa") + name + position );
			titleLabel.Ellipsize = EllipsizeMode.Middle;
			titleLabel.ButtonPressed += OnTitlePressed;
			titleLabel.WidthRequest = 200;
			var closeButton = CreateButton ( Unscramble("" , "gù\u000BòÖ\u0084×7[\u00ADÚ¸U§Àû") );
			closeButton._xx_xx__x_xx_x__x += ( sender , e ) =>  { 
				pendingAction = onClose;
				Dispose();
			};
			var menuButton = CreateButton ( Unscramble("\0&8\n" , "X\u0016è÷j\u009D") , Unscramble("z/*#42\u0007D0\u000C\u000BçîüöÇÇÄ\u0099ñµ©½\u009B\u0095\u009C\u008E\u0095\u0095hi}n" , "") );
			menuButton._xx_xx__x_xx_x__x += ( sender , e ) =>  { 
				onAction();
			};
			var previousButton = CreateButton ( Unscramble("º\u009E{~" , "þW¡ü") );
			previousButton.MarginRight = 5;
			previousButton.Sensitive = onPrevious != null;
			if (onPrevious != null) {
				previousButton._xx_xx__x_xx_x__x += ( sender , e ) =>  { 
					pendingAction = onPrevious;
					Dispose();
				};
			}
			var nextButton = CreateButton ( Unscramble("¡\u008AeqgziP" , " ¾9Ù1ÈÜ\u000B") );
			nextButton.Sensitive = onNext != null;
			if (onNext != null) {
				nextButton._xx_xx__x_xx_x__x += ( sender , e ) =>  { 
					pendingAction = onNext;
					Dispose();
				};
			}
			previousButton.Visible = nextButton.Visible = _xxxxx_xxxx___xx__xx___x != null;
			detailsButton = CreateButton ( Unscramble("" , "ÃV\u0089\u009CÖ") );
			detailsButton.___xx_xxxxx___x_xx___xx_ = true;
			detailsButton.___xx__xx_xxx_xx_xx_x__ = true;
			detailsButton.Visible = _xxxxx_xxxx___xx__xx___x != null;
			DetailsVisible = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___xx___x_xx_x_xx____xxx;
			detailsButton._xx_xx__x_xx_x__x += ( sender , e ) =>  { 
				_xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<_xxx_____x__x___xx___xx_.__x_xxxxxx_x__xx___x_>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_));
			};
			openButton = CreateButton ( Unscramble("ÏöèÊÅßË" , "") , Unscramble("\u0086\u00A0±»±\u0082Â§\u0092m|w\u007Fju^\\J$:;?8\u0017E3\u001Aôîáûï" , "\rAß\u0094\u000BWTC") );
			openButton.MarginRight = 5;
			openButton.Visible = _xxxxx_xxxx___xx__xx___x != null;
			openButton._xx_xx__x_xx_x__x += ( sender , e ) =>  { 
				_xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<_xxx_____x__x___xx___xx_._xxx_xxx_x____xxxx_xxxx>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_));
			};
			if (_xxxxx_xxxx___xx__xx___x?._x_xxx___xxxxx_____xx__ == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.__xxxx_x_xx__xxxxx__xxx_x__)  {
				openButton.Visible = detailsButton.Visible = DetailsVisible = false;
			}
			_xx___xxxx___x_x___xxxx_.PackStart(closeButton);
			_xx___xxxx___x_x___xxxx_.PackStart(menuButton);
			_xx___xxxx___x_x___xxxx_.PackStart(titleLabel);
			if (previousButton != null) {
				_xx___xxxx___x_x___xxxx_.PackEnd(previousButton);
				_xx___xxxx___x_x___xxxx_.PackEnd(nextButton);
			}
			_xx___xxxx___x_x___xxxx_.PackEnd(openButton);
			_xx___xxxx___x_x___xxxx_.PackEnd(detailsButton);
			contentLocation = _____xx__x__x__xxxx_xx_x != null ? _____xx__x__x__xxxx_xx_x : usesLink ? _xxxxx_xxxx___xx__xx___x.__xxx_x____xxxxxxx_x_xx_ : _xxxxx_xxxx___xx__xx___x.________x________xxx_xx;
			if ( viewerKind == AttachmentHelpers.AttachmentViewerKind.__x_xxx___x_x_xx_xxxxxxxxx_x__x ) { 
				string source = AttachmentHelpers._xxxxxxx_x_xx_xxxx___ ( _xxxxx_xxxx___xx__xx___x.__xxx_x____xxxxxxx_x_xx_ );
				if ( source != null ) {
					string page = BuildPage ( source , _x_xx__xxxx_x_xxxxxxx__.__x__x___xxx_____x_x_xxx );
					contentLocation = WriteTempFile ( page );
				}
			}
			ShowContent ( );
		}

		public void _x__xx_x_xx_xxxx__xxxxx_ ( ) { 
			_x__xxx__x__xx___x_xx_xx?._xxx_xx_x__x__x_x___();
		}

		void OnTitlePressed ( object sender , ButtonEventArgs e )  { 
			e.Handled = true;
			if ( _x_x_xxx___xxx_________._x_xx_x_x_x__xx_xx___x_x( e ) )  { 
				if (_xxxxx_xxxx___xx__xx___x != null) {
					owner.__xx_xxxx_xx_xx_x_xxx_ = _xxxxx_xxxx___xx__xx___x;
					if ( owner._x___x__x_x__x___x__x_ ) { 
						_xx_x__xx__xxx_x_xxx_x . ___x_xx__x___x_xxx_xx__ ( null );
						return;
					}
					_xx_x__xx__xxx_x_xxx_x . _x_xxxx___x____x__xxx_xx ( null , true );
					return;
				}
			} else if ( e.MultiplePress == 2 && ______xxxxx__x____xxxxxx . _x___xxx_x_x__x___xx_x_x != null ) {
				______xxxxx__x____xxxxxx . _x___xxx_x_x__x___xx_x_x . ___x_xx_xxx___xx___x_xx_ ( );
			}
		}
		_____xx___x_____x_x__x_x CreateButton ( string iconName , string tooltip = null ) { 
			if ( tooltip == null ) { 
				tooltip = Unscramble("öÓ®§°¶»È¬\u0080\u008FbiyuzHY\u001A" , "\u0089NÚ\u0003") + iconName;
			}
			return new _____xx___x_____x_x__x_x ( Unscramble("ÚýùáØÐÑÑè\u0089±¨\u0089\u009D\u009F\u0087ÐO`u|GZ\u001EvJ1-02\u000C\r\u0001\u0002-öîäðÅÐ\u0080" , "Ô\u000Bp>²\u008AQmDÚ" ) + iconName + Unscramble("" , "") , tooltip ) { CanGetFocus = false };
		}
		public void ___x_x____xx__x___xxx_ ( ) { 
			if ( openButton != null ) { 
				owner.__xx_xxxx_xx_xx_x_xxx_ = _xxxxx_xxxx___xx__xx___x;
				if ( owner._x___x__x_x__x___x__x_ ) { 
					_xx_x__xx__xxx_x_xxx_x . ___x_xx__x___x_xxx_xx__ ( null );
					return;
				}
				_xx_x__xx__xxx_x_xxx_x . _x_xxxx___x____x__xxx_xx ( null , true );
			}
		}
		public void _xxxx_xxx_x__x__x_x__x_x ( ) { 
			DetailsVisible = !DetailsVisible;
			_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___xx___x_xx_x_xx____xxx = DetailsVisible;
		}
		bool DetailsVisible { get { return _xxxxx_xxxx___xx__xx___x != null && detailsPanel . Visible ; } set { if (_xxxxx_xxxx___xx__xx___x != null) { detailsPanel.Visible = value; detailsButton.___xx__xx_xxx_xx_xx_x__ = value; } } }
		string BuildPage ( string source , string style ) { return Unscramble("\u009EÁÄÚÒûð±µ\u0085\u0091Ï\u0099\u0093fc}nDP[[X*>o~\u0012\u0002\u001A\0\u000Eíª÷ùóÕÈ\u008F\u009Câº¤®²\u0080ÑÔ\u0098cj{plJY]^{h" , "") + style + Unscramble("s/\u0013\u0004GT" , "¨½»1ó\u009C") + AttachmentHelpers . _xxxxxx_xx_x_xxx____x___ + Unscramble("ÿÍÐÒ\u009B`kdqoK^\\]m4'/9YJCH\u000Fþ\u00AD¦«ÒÑ\u008B\u0097Ü¤¯¸½\u0093\u0087\u009A\u0098\u0099(~vjDI[\u000C\u001D*$\u007F+\u0005\u0017\u000B\u0014\u0008¸ªóùüÍÊÆÔ·§´ú®\u008A\u009F\u009A\u008Ekf~->FI]N$:o58\n\u001F\u0017\u000B»§ãôîÄÃß\u0082\u009Fö½¬àÅ×" , "Í<\u008BH¿£æ\r\u009Dq§ó") + source + Unscramble("" , ""); }
		string WriteTempFile ( string content ) { var fileName = Unscramble("" , ""); var path = _x__x_x_xx____x____xx_xx.__xxxxxx_xxxxxxxxxxx_x__.__xx________x__x_xxxxxx ( fileName ); using ( var stream = System.IO.File.Open ( path , System.IO.FileMode.Create ) ) using ( var writer = new System.IO.StreamWriter ( stream ) ) { writer.WriteLine ( content ); } return path; }
		protected override void OnReallocate ( ) { 
			base.OnReallocate ( );
			OnBoundsChanged ( );
		}
		protected override void OnBoundsChanged ( ) { 
			base.OnBoundsChanged ( );
			if ( __x___xxxx__x_xxx_x__xxx._xxxx___x__xxx_x__xxx ( this ) ) { 
				titleLabel.WidthRequest = Math.Max ( 0 , base.ScreenBounds.Width - ( _xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x ? 190 : 150 ) );
			}
		}
		void OnViewerRequested ( object sender , EventArgs e ) { 
			viewerKind = owner.____x_x_xx__xx_xx_xx_x__(_xxxxx_xxxx___xx__xx___x);
			contentLocation = _xxxxx_xxxx___xx__xx___x.________x________xxx_xx;
			base.Remove(_x____x__xxxx_xxxxx___x);
			_x____x__xxxx_xxxxx___x.Dispose();
			ShowContent ( );
		}
		void ShowContent ( ) {
			if (_xxxxx_xxxx___xx__xx___x == null) detailsButton.Sensitive = false;
			if (viewerKind == AttachmentHelpers.AttachmentViewerKind._xxxx____x___xxx___xxxx_x_) {
				_x____x__xxxx_xxxxx___x = new ____x_x___xx____xx_x__x();
				_x____x__xxxx_xxxxx___x.__xxx_x_x_xxxxx__xxxx__x ( contentLocation );
				_x____x__xxxx_xxxxx___x._x____x__xxxxx__xxxx_xx_ += OnViewerRequested;
				base.PackStart ( _x____x__xxxx_xxxxx___x , true , true );
			} else if ( viewerKind == AttachmentHelpers.AttachmentViewerKind.__xxx____x__xx__xxxx_xxx) { 
				_x__xxx__x__xx___x_xx_xx = new _xx_xx_xx_x__xx___x___();
				if ( usesLink ) {
					_x__xxx__x__xx___x_xx_xx . _xx___xx____x______xx_xx( contentLocation );
				} else {
					_x__xxx__x__xx___x_xx_xx . __xxx_x__x__x____x__xx_x ( contentLocation );
				}
				base.PackStart ( _x__xxx__x__xx___x_xx_xx , true , true );
			} else if ( viewerKind == AttachmentHelpers.AttachmentViewerKind.__x_x_xx____xx_xx__x_ ) { 
				_xx____x_xxxxx_x___ = new _xx___x__x_x____x_xxxxxx ( );
				_xx____x_xxxxx_x___ .__xx___xxxxx_xxx_x__xx__ ( contentLocation , usesLink , _x____xx_x_x_x__x__xx_x_ ._xx_x__xxx___x_x__xxxxx_ );
				base.PackStart ( _xx____x_xxxxx_x___ , true , true );
			} else if ( viewerKind == AttachmentHelpers.AttachmentViewerKind.__x_xxx___x__xxxxxxxx_ ) { 
				_x__x__xx_x_x____xx___x_ = new ____xxxx__xxx_xxxxxx__();
				if ( usesLink ) {
					_x__x__xx_x_x____xx___x_ ._x__xx__x_xx_x_x_x___x_ ( contentLocation );
				} else {
					_x__x__xx_x_x____xx___x_ ._xx___xxxxx_xx__xxxx___x( contentLocation );
				}
				base.PackStart ( _x__x__xx_x_x____xx___x_ , true , true );
			} else if ( viewerKind == AttachmentHelpers.AttachmentViewerKind.__xxxxxx__xx____xx___x_xxxx || viewerKind == AttachmentHelpers.AttachmentViewerKind.__xxx___xx_x______x_xxx ) { 
				Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.____xxx__x____xx___x_x_x format = contentLocation.EndsWith ( Unscramble("\u0093©¯" , "\u001DºzkÀýS@Cä\u008Eq") , StringComparison.OrdinalIgnoreCase ) ? Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.____xxx__x____xx___x_x_x.____x_xx_____xx__x____xx___x_x_x : Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.____xxx__x____xx___x_x_x.__xxx__xxx__xx__xxx__x_; Ixlerio.__x_xxx__xxxxx___x__xxx_ mode = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__x_x_x_xx_xxxxxx______ == (Ixlerio.__x_xxx__xxxxx___x__xxx_)0 ? (Ixlerio.__x_xxx__xxxxx___x__xxx_)0 : (Ixlerio.__x_xxx__xxxxx___x__xxx_)3 ; 
				_x__x_xxx_x___x___x___x_ = new __xxxx_x_x__x___xxxxxxxx(owner._xxx_xxxxx_x__x__x____x_ ,
					null , format , mode , !owner._xxx_xxxxx_x__x__x____x_. _x___x___xxx__xxxxx_x () , false , !(owner._____x__x_x__xxxxx___ == _xxxxxxx____x_x__x__xx_.__x_x_xxx_xx_x__x__xx__x));
				_x__x_xxx_x___x___x___x_.___x__xx_x_x_x__xxx__xxx(_xxxxx_xxxx___xx__xx___x);
				base.PackStart( _x__x_xxx_x___x___x___x_ , true , true );
			} else if ( viewerKind == AttachmentHelpers.AttachmentViewerKind.__xxx___xx_x__xxxxx_ ) { 
				_xxxx_x__xx_xxxxx_x__x_x = new __x___x_xxx_xxxxxxxxx_x ();
				if ( usesLink ) {
					_xxxx_x__xx_xxxxx_x__x_x . ____xx____x__xx__x__x_x( contentLocation );
				} else {
					_xxxx_x__xx_xxxxx_x__x_x . __xxxxx___x_xxx_x___x__ ( contentLocation );
				}
				if( _x__x_x_xx____x____xx_xx . _x__x_x_xx__xxx__xx_xxxx . __xxx_____xx__xxxx_xxxxx ) {
					_xxxx_x__xx_xxxxx_x__x_x . __xx______x_x__xxx_x_xxx . _x_x_xx__xxxxx_xx_x_____ ( );
				}
				base.PackStart ( _xxxx_x__xx_xxxxx_x__x_x , true , true );
			} else if ( viewerKind == AttachmentHelpers.AttachmentViewerKind.__x_xxx___x_x_xx_xxxxxxxxx_x__x ) { 
				_xx____x_xxxxx_x___ = new _xx___x__x_x____x_xxxxxx ( );
				_xx____x_xxxxx_x___ .__xx___xxxxx_xxx_x__xx__ ( contentLocation , false , _x____xx_x_x_x__x__xx_x_ ._xx_x__xxx___x_x__xxxxx_ );
				base.PackStart ( _xx____x_xxxxx_x___ , true , true );
			} else if ( viewerKind == AttachmentHelpers.AttachmentViewerKind.__x_xx_x_x_xxxxxxxxx || viewerKind == AttachmentHelpers.AttachmentViewerKind.__xxxxx_x_x_x__xx_x__x_ ) { 
				DetailsVisible = true;
				detailsButton.Sensitive = false;
				if ( _x__x_x_xx____x____xx_xx . _x__x_x_xx__xxx__xx_xxxx . _xxx_xxx__x_xx__x__xx && viewerKind != AttachmentHelpers.AttachmentViewerKind.__xxxxx_x_x_x__xx_x__x_ ) { 
					string previewPath = null; System.Threading.Tasks.Task.Run( ( ) => { 
						previewPath = _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x . _x______xx__x_x_xxxx_x_x ( _xxxxx_xxxx___xx__xx___x . ________x________xxx_xx , 1024 , 500L ) . Result; } ) .ContinueWith( task => {
						if ( task . IsFaulted )
							logger._xxxxxx_xxx____________x( _xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_( task.Exception.ToString ( ) ) ) ;
						if ( previewPath != null && System.IO.File.Exists ( previewPath ) ) { 
							Application.ExecuteOnApplicationThread ( ( ) => { 
								_x__x__xx_x_x____xx___x_ = new ____xxxx__xxx_xxxxxx__();
								_x__x__xx_x_x____xx___x_ ._xx___xxxxx_xx__xxxx___x( previewPath ); 
								base.PackStart ( _x__x__xx_x_x____xx___x_ , true , true );
								System.IO.File.Delete ( previewPath );
							} , true );
						}
					} , System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext( ) );
				}
			} else throw new Exception ( Unscramble("î¬¬¨§»\u0086\u0098\u0096\u009E\"YbrhLID{\"<&93^K" , "¨Õ¨\u0094ü4eéí") + String.Format ( "{0}" , viewerKind ) );
		}
		void AddDetailsPanel ( ) { 
			if ( _xxxxx_xxxx___xx__xx___x != null ) {
				detailsPanel  = new _xx__xxx_x_x_xx__x_x( owner );
				detailsPanel._xxxx_x____xx__xxxx_xx__ ( _xxxxx_xxxx___xx__xx___x );
				detailsPanel.HeightRequest = 100;
				base.PackStart ( detailsPanel );
			}
		}
		protected override void Dispose ( bool disposing ) {
			if( pendingAction != null ) { 
				Action action = pendingAction;
				pendingAction = null;
				action ( ); 
			}
			base.Dispose ( disposing );
			_x__xxx__x__xx___x_xx_xx?.Dispose ( );
			_xx____x_xxxxx_x___?.Dispose ( ); 
			_x__x__xx_x_x____xx___x_?.Dispose ( );
			_x__x_xxx_x___x___x___x_?.Dispose ( ); 
			_xxxx_x__xx_xxxxx_x__x_x?.Dispose ( ); 
			_x____x__xxxx_xxxxx___x?.Dispose ( ); 
			detailsPanel?.Dispose ( ); 
		}
	}
}
