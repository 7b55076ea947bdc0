using Xwt;
using System;
using Xwt.Drawing;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using WelreLio.____x___xxxxx_x_xx_xxxx;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
	public partial class RelatedThoughtsPanel : Xwt.VBox
	{
		public __x_x__x_xx_x_____xx__xx __xxxxx__xxxx_xxx______ {
			get;
			private set;
		}
		
		public void __xx______xx___x__x__(object sender, EventArgs args) {
			if(!_xxxxxxxxxx_xxx____xx_x.____xxxx__x__xxx__x___x || ___xx_xxxx____x__x__x__x) {
				return;
			}
			if(!__x__xx__xx__xxxxxxx__) {
				___xxxxxx___xxx_xxxxx___ = _x_x_x___x__x_xx__xx__x.____x_______xx__x_x_xx_(_xxx_x_x_xx__x_x_x__x___.__xx_xxxx_xx___x_x_x_xx.
					_x____xx_x__x__xxx_x___.____x_xx_xx_______x_x__x._x_x__x_x__xx_x_xx_x_xxx);
				_xx_x_xxxx___xx_xx_x_xxx = _x_x_x___x__x_xx__xx__x.____x_______xx__x_x_xx_(_xxx_x_x_xx__x_x_x__x___.__xx_xxxx_xx___x_x_x_xx.
					_x____xx_x__x__xxx_x___.____x_xx_xx_______x_x__x._xx_x__xx_xxxxxxxx_x_x);
				__x__xx__xx__xxxxxxx__ = true;
			}
			if(_x___x___xx___xx____xx__ == 0) {
				_x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(100, delegate {
					try {
						_x___x___xx___xx____xx__ = (int)(_______x__xxx_x_______.ScreenBounds.Height / _xx_x___x_xxx__xxxxx____);
						__xx______xx___x__x__(null, null);
					} catch(Exception) {
					}
					return false;
				});
				return;
			}
			____xx__x___xx__xxxx__x = false;
			_xxx_xxxxxxxx___x_xxxx_x = _x_x_x___x__x_xx__xx__x.____x_______xx__x_x_xx_(_xxx_x_x_xx__x_x_x__x___.__x__x_xx__x______xxxxx_.
				____x_xx_xx_______x_x__x._x_x_xx___xx_xx___xxx__);
			___x_xxx_xx_x___x__xx_xx = _x_x_x___x__x_xx__xx__x.____x_______xx__x_x_xx_(_xxx_x_x_xx__x_x_x__x___.__x__x_xx__x______xxxxx_.
				____x_xx_xx_______x_x__x.__x___x__x_x_xx_xxx_x_xx);
			_x_xx____xxx__xx_ = _x_x_x___x__x_xx__xx__x.____x_______xx__x_x_xx_(_xxx_x_x_xx__x_x_x__x___.___xxxx_xx_xxx__x__xx_x_.
				_x____xxxxx___xxx_xxx_x);
			_x_xx___xx_x_xxxx_x_xxx = new Thread(delegate() {
				_x___x_xxx__x_x__x__x._____x_x__xx_xxx__x_xxx_ searchResult = null;
				Guid requestId = System.Guid.NewGuid();
				_x_____xxx_x_xxxx__x__.Add(requestId);
				try {
					DateTime startUtc, endUtc;
					List<Guid> secondIds, firstIds, thirdIds;
					startUtc = __x___x__x_x_x_x_xx__x_ == DateTime.MinValue ? DateTime.MinValue : __x___x__x_x_x_x_xx__x_.ToUniversalTime();
					endUtc = _x______xxx__x____xx__x_ == DateTime.MinValue ? DateTime.MinValue : _x______xxx__x____xx__x_.ToUniversalTime() + TimeSpan.FromDays(1.0);
					switch(__xx_x___x_xx__xx_____) {
						case _xxx____x_xx_xx___x__xxx._x___x___x___xx__x__xx__.__xxxxxxxx:
							searchResult = _xxx_x_x_xx__x_x_x__x___.__xxx_x_xxxx_xx_xxx__xx_(
								__xx__xx__x_x__xxxx__x, startUtc, endUtc, _xxxxxxx__xx___xx_______, _x___x___xx___xx____xx__ + 
								____xx___x__xxx_xxxx___x, __xxxx_xx_____xxxxx_x_, __x_____x__xx_xxxxx___, _x__x______xx____xxxxx);
							break;
						case _xxx____x_xx_xx___x__xxx._x___x___x___xx__x__xx__.__xx_x__xxxxx_x__x__x_x_xx:
							searchResult = _xxx_x_x_xx__x_x_x__x___.__x_xx_x___xxx_xx__x(
								__xx__xx__x_x__xxxx__x, startUtc, endUtc, _xxxxxxx__xx___xx_______, _x___x___xx___xx____xx__ + 
								____xx___x__xxx_xxxx___x, __xxxx_xx_____xxxxx_x_, __x_____x__xx_xxxxx___, _x__x______xx____xxxxx);
							break;
						case _xxx____x_xx_xx___x__xxx._x___x___x___xx__x__xx__.__xxxxx_x_xxx_x_____x___xx__:
							searchResult = _xxx_x_x_xx__x_x_x__x___.__x_x__x_x_x_xxx__(
								__xx__xx__x_x__xxxx__x, startUtc, endUtc, _xxxxxxx__xx___xx_______, _x___x___xx___xx____xx__ + 
								____xx___x__xxx_xxxx___x, __xxxx_xx_____xxxxx_x_, __x_____x__xx_xxxxx___, _x__x______xx____xxxxx);
							break;
						case _xxx____x_xx_xx___x__xxx._x___x___x___xx__x__xx__.__xxx_xx_xxx_xx__x_xxxx___x:
							searchResult = _xxx_x_x_xx__x_x_x__x___.___x__xx_xxxx___x__xx_x_(
								__xx__xx__x_x__xxxx__x, _x___x___xx___xx____xx__ + ____xx___x__xxx_xxxx___x, __xxxx_xx_____xxxxx_x_, 
								__x_____x__xx_xxxxx___, _x__x______xx____xxxxx);
							break;
						case _xxx____x_xx_xx___x__xxx._x___x___x___xx__x__xx__.__xx___x__xxxx__x___xxx_x:
							int interval = -1;
							if(Int32.TryParse(_xx_x__xx___xxx____x____, out interval)) {
								interval *= 1000;
							}
							searchResult = _xxx_x_x_xx__x_x_x__x___._x___x_xx____x_x___x_(
								__xx__xx__x_x__xxxx__x, _x___x_xxx____x_xx_x____, _x_____x_xxxxx_x_x__x_x_, interval, startUtc, endUtc, 
								_xxxxxxx__xx___xx_______, _x___x___xx___xx____xx__ + ____xx___x__xxx_xxxx___x, __xxxx_xx_____xxxxx_x_,
								__x_____x__xx_xxxxx___, _x__x______xx____xxxxx);
							break;
						case _xxx____x_xx_xx___x__xxx._x___x___x___xx__x__xx__.__x___xxx_x_x__xx_xx__xx_:
							searchResult = _xxx_x_x_xx__x_x_x__x___.____xxx_x_x__xx_xx__xx__(
								__xx__xx__x_x__xxxx__x, startUtc, endUtc, _xxxxxxx__xx___xx_______, _x___x___xx___xx____xx__ + 
								____xx___x__xxx_xxxx___x, __xxxx_xx_____xxxxx_x_, __x_____x__xx_xxxxx___, _x__x______xx____xxxxx);
							break;
						case _xxx____x_xx_xx___x__xxx._x___x___x___xx__x__xx__.__xxxxx_xxx___xx_xx__x_x_:
							searchResult = _xxx_x_x_xx__x_x_x__x___.___x_xx_xxxx__xxx__x___(
								__xx__xx__x_x__xxxx__x, startUtc, endUtc, _xxxxxxx__xx___xx_______, _x___x___xx___xx____xx__ + 
								____xx___x__xxx_xxxx___x, __xxxx_xx_____xxxxx_x_, __x_____x__xx_xxxxx___, _x__x______xx____xxxxx);
							break;
						default:
							secondIds = new List<Guid>(____x_xxxxxx_______x);
							firstIds = new List<Guid>(__xxx_x___xx___x);
							thirdIds = new List<Guid>(____x_x_x__xx_x_xxxxxxxx);
							searchResult = _xxx_x_x_xx__x_x_x__x___.__x_xx__x___xxxxx_xxx(
								__xx__xx__x_x__xxxx__x, firstIds, secondIds, thirdIds, startUtc, endUtc, _xxxxxxx__xx___xx_______, _x___x___xx___xx____xx__ + 
								____xx___x__xxx_xxxx___x, __xxxx_xx_____xxxxx_x_, __x_____x__xx_xxxxx___, _x__x______xx____xxxxx);
							break;
					}
				} catch(Exception) {
					if(!____xx__x___xx__xxxx__x) {
						throw;
					}
				} finally {
					if(_x_____xxx_x_xxxx__x__.Last() != requestId) {
						____xx__x___xx__xxxx__x = true;
					}
				}
				if(____xx__x___xx__xxxx__x) {
					return;
				}
				Application.Invoke(delegate {
					_______x__xxx_x_______.BackgroundColor = _x_xx____xxx__xx_;
					_x___x__x_xxxxx__x__x_x_.BackgroundColor = _x_xx____xxx__xx_;
					if(____xx__x___xx__xxxx__x) {
						return;
					}
					_xxxxx_x_xx________xx__(searchResult);
				}, true);
			});
			_x_xx___xx_x_xxxx_x_xxx.IsBackground = true;
			_x_xx___xx_x_xxxx_x_xxx.Start();
			__xx___xxxxxxxx_x_x___x();
		}

		private void _xxxxx_x_xx________xx__(_x___x_xxx__x_x__x__x._____x_x__xx_xxx__x_xxx_ result) {
			_xxx__x_x__x___x_xx_xxx_.Clear();
			__x_xxxx_xxx__x____xx_xx = 0;
			_x____xx__xx_xxx_x_xxx_ = result._x_x__x__x__xxx___xxxx__;
			_xxx__x_x__x___x_xx_xxx_ = _xxx_x_x_xx__x_x_x__x___.____x___x___xxx____x(result.___xx____x__xxx_xx_xxxxx, true).Thoughts;
			__x__xx_x_x___xxxx_x__x.Text = _x____xx__xx_xxx_x_xxx_.ToString(__x___xx_xxxxxx_xxxxx_x_("\u0093Ô", "µÌþ\\b\u0089\u0084Ã\u000CEÒÎ")) +
				__x___xx_xxxxxx_xxxxx_x_("Þ", "\\,æ\u008F\u0004å") +
				_x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_(")çùÿåê\u008BþÖÊ®º»", ""), 0, false);
			_______x__xxx_x_______.Content = _x___x__x_xxxxx__x__x_x_;
			_____x____x_x___x__x__xx(0);
		}

		private void __xx___xxxxxxxx_x_x___x() {
			_______x__xxx_x_______.BackgroundColor = _x_xx____xxx__xx_;
			_x___x__x_xxxxx__x__x_x_.BackgroundColor = _x_xx____xxx__xx_;
			____x_xxxx_x____xx_x.____x_x_x_xxx_xx____x__(_x___x__x_xxxxx__x__x_x_);
			string message = _x_xxxx____xxx_x__x_x__x.GetText(
				__x___xx_xxxxxx_xxxxx_x_("\u00022.\n\u001E\u0007TÈæßäòÃÙ×Ê³", "\u0013wadä½¾§\u00836uÔØ\u0091"), 0, false);
			if(___x_xx__x_x_x_xx_x___ == _xxx____x_xx_xx___x__xxx.____x_x__x_xxx_xxxxx__.Extended) {
				message = message + __x___xx_xxxxxx_xxxxx_x_("\u000C", "\tÑMÝÐG\u001DKÞ") + __x___xx_xxxxxx_xxxxx_x_("/", "èÒ\u0086âç\u000Cõz") +
					_x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", "GòðE\u001B"), 0, false);
			}
			Label messageLabel = new _xxx__xxx__x_xx_xx_x(message) {
				TextColor = _xxx_xxxxxxxx___x_xxxx_x,
				Margin = 10
			};
			_x___x__x_xxxxx__x__x_x_.PackStart(messageLabel);
			Button cancelButton = new __xxx_____x___x_xx_xx_x(_x_xxxx____xxx_x__x_x__x.GetText(
				__x___xx_xxxxxx_xxxxx_x_("", "ÕÇ9ÕçöÅQp"), 0, false));
			cancelButton.Margin = 10;
			HBox buttonRow = new HBox();
			buttonRow.PackStart(cancelButton);
			_x___x__x_xxxxx__x__x_x_.PackStart(buttonRow);
			cancelButton.Clicked += delegate {
				____xx__x___xx__xxxx__x = true;
				if(_x_xx___xx_x_xxxx_x_xxx != null && _x_xx___xx_x_xxxx_x_xxx.IsAlive) {
					try {
						_x_xx___xx_x_xxxx_x_xxx.Abort();
					} catch(Exception) {
					} finally {
						_x_xx___xx_x_xxxx_x_xxx = null;
					}
				}
				____x_xxxx_x____xx_x.____x_x_x_xxx_xx____x__(_x___x__x_xxxxx__x__x_x_);
			};
		}

		private void _x_x_x__xxx__x_xx_xx_x_x() {
			int firstVisible = Math.Max(__x_xxxx_xxx__x____xx_xx, 0);
			if(firstVisible > __x__x_x____x__x_x__x___ - ____xx___x__xxx_xxxx___x && firstVisible < __x__x_x____x__x_x__x___ + ____xx___x__xxx_xxxx___x &&
				_xxx__x_xx_xxxx_xxxx_ == _x___x___xx___xx____xx__) {
				return;
			}
			_xxx__x_xx_xxxx_xxxx_ = _x___x___xx___xx____xx__;
			if(firstVisible + _x___x___xx___xx____xx__ + ____xx___x__xxx_xxxx___x <= _xxx__x_x__x___x_xx_xxx_.Count) {
				_____x____x_x___x__x__xx(firstVisible);
				return;
			}
			if(firstVisible + _x___x___xx___xx____xx__ + ____xx___x__xxx_xxxx___x <= _x____xx__xx_xxx_x_xxx_) {
				int count = Math.Max(firstVisible + _x___x___xx___xx____xx__ + ____xx___x__xxx_xxxx___x - _xxx__x_x__x___x_xx_xxx_.Count,
					_x___x___xx___xx____xx__ + ____xx___x__xxx_xxxx___x);
				_x___x_xxx__x_x__x__x.____x_x_xxxxx____xx_x_ page = _xxx_x_x_xx__x_x_x__x___._x___x____xx_x__x__x__x(
					__xx__xx__x_x__xxxx__x, _xxx__x_x__x___x_xx_xxx_.Count, count);
				_xxx__x_x__x___x_xx_xxx_.AddRange(page.Thoughts);
				_____x____x_x___x__x__xx(firstVisible);
				return;
			}
			if(_xxx__x_x__x___x_xx_xxx_.Count < _x____xx__xx_xxx_x_xxx_) {
				_x___x_xxx__x_x__x__x.____x_x_xxxxx____xx_x_ rest = _xxx_x_x_xx__x_x_x__x___._x___x____xx_x__x__x__x(
					__xx__xx__x_x__xxxx__x, _xxx__x_x__x___x_xx_xxx_.Count, _x____xx__xx_xxx_x_xxx_ - _xxx__x_x__x___x_xx_xxx_.Count);
				_xxx__x_x__x___x_xx_xxx_.AddRange(rest.Thoughts);
			}
			_____x____x_x___x__x__xx(_x____xx__xx_xxx_x_xxx_ - _x___x___xx___xx____xx__);
		}

		private void _____x____x_x___x__x__xx(int firstIndex) {
			__x__x_x____x__x_x__x___ = firstIndex;
			int start = Math.Max(firstIndex - ____xx___x__xxx_xxxx___x, 0);
			int count = Math.Min(_x___x___xx___xx____xx__ + __xxxxx_xxx_xx_x__x_x___, _xxx__x_x__x___x_xx_xxx_.Count - start);
			List<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___> visibleThoughts = _xxx__x_x__x___x_xx_xxx_.GetRange(start, count);
			____x_xxxx_x____xx_x.____x_x_x_xxx_xx____x__(_x___x__x_xxxxx__x__x_x_);
			if(____xx__x___xx__xxxx__x) {
				return;
			}
			if(start > 0) {
				HBox topSpacer = new HBox();
				topSpacer.HeightRequest = _xx_x___x_xxx__xxxxx____ * start;
				_x___x__x_xxxxx__x__x_x_.PackStart(topSpacer);
			}
			_x__xxxxx_xx_xxx__xx__(visibleThoughts);
			if(start + count < _x____xx__xx_xxx_x_xxx_) {
				HBox bottomSpacer = new HBox();
				bottomSpacer.HeightRequest = _xx_x___x_xxx__xxxxx____ * (_x____xx__xx_xxx_x_xxx_ - (start + count));
				_x___x__x_xxxxx__x__x_x_.PackStart(bottomSpacer);
			}
		}
	}
}
