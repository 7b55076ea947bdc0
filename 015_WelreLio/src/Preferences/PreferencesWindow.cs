/*
 * Builds the rows of a preferences window. Each helper wraps a label, slider, combo box or other
 * widget in a horizontal box, usually indented 20 on the left, and packs it into the vertical box
 * it is given. Slider rows also record their setting, key and label key in the static
 * sliderSettings list while the static slidersRegistered flag is false.
 */
using System.Collections.Generic;
using WelreLio.__xxx__xx_x___x___xx_x;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x_xxx_xx_x__x_xx_x___;
using WelreLio.__x_xxxx_xx___x__x__xx_x_;
using WelreLio.__xx__x_x___xxxx_xx_x_x_;
using WelreLio.__xx_xx____xxxx____xxx_;
using WelreLio.____x_x_xx__x___xx_xx_;
using WelreLio._x___xxxxxx_x__xx___x_.____x___x_xx_x_xx______;
using WelreLio.__x_xxxx_xx___x__x__xx_x_.__xxxx__x__xxx_x__x_;
using WelreLio._x___xxxxxx_x__xx___x_;
using WelreLio.___x__xxx_____xx_____.__xx_xxx__x__x_xx_______;
using WelreLio.__xx_xx____xxxx____xxx_.__x_xxx__xx_xxx_xx_xx_;
using WelreLio._xx__x__xx_xx_xxx____x;
using Xwt;
using static WelreLio.__x___x______;
using static WelreLio.__xxx__xx_x___x___xx_x.__x__x_x_xxx__xxx;

namespace WelreLio.Preferences{
	public partial class PreferencesWindow : __xx_x_xxxx___x__x__x___, ITabbedWindow{
		
		#region Private and internal methods and properties

		/// <summary>
		/// Static, so it is shared by every window instance. The list starts as null, so it must be
		/// given a list before any slider row is added while slidersRegistered is false.
		/// </summary>
		static List<SliderSetting> sliderSettings = null;

		/// <summary>
		/// Text comes from GetText(textKey, 0, false). The row gets a margin of 5 above and below,
		/// besides the left indent.
		/// </summary>
		private void AddTranslatedCaption(VBox box, string textKey){
			var captionRow = new HBox{
				
				MarginLeft=20,
				
			};
			captionRow.MarginTop=5;
			captionRow.MarginBottom=5;
			captionRow.PackStart(new ___x_____xx_x_x_x_xx_x__(_xxx_xx_x_x__xx__x_____x.GetText(textKey, 0, false)));
			box.PackStart(captionRow);
			
		}

		static readonly string ResourceText = __x___x______xxxxxx__xxx("UØÜîÇ\u0089", "\t\u0092@¡ö");

		/// <summary>
		/// The emphasized flag is passed on to the builder of the header widget.
		/// </summary>
		private void AddSectionHeader(VBox box, string title, bool emphasized = false){
			
			box.PackStart(_xxx____x_x_xxx____xxxx(title, emphasized));
			
		}

		static bool slidersRegistered = false;
		/// <summary>
		/// Pairs a combo box value with its display text. ToString returns Text, so the combo box
		/// shows the text while Value stays readable.
		/// </summary>
		public class ComboItem{
			public __x__xx__x_xxxxxx_xx__x.__xx_xx__x_xx__xx_xx_xx_ Value{get;private set;}
			string Text{get;set;}
			public ComboItem(__x__xx__x_xxxxxx_xx__x.__xx_xx__x_xx__xx_xx_xx_ value, string text){
				
				Value=value;
				Text=text;
				
			}
			public override string ToString(){
				
				return Text;}
			}

		/// <summary>
		/// One record per registered slider row.
		/// </summary>
		public class SliderSetting{
			public ___xxx____xx_x_xxxxxxx_x Setting;
			public string Key;
			public string LabelKey;
			public SliderSetting(___xxx____xx_x_xxxxxxx_x setting, string key, string labelKey){
				
				Setting=setting;
				
				Key=key;
				LabelKey=labelKey;
				
			}
		}

		/// <summary>
		/// The label text is a translated string whose key is a fixed prefix joined to labelKey,
		/// followed by a fixed suffix. The label is fixed at width 140.
		/// </summary>
		HBox AddSliderRow(VBox box, HSlider slider, ___xxx____xx_x_xxxxxxx_x setting, string settingKey, string labelKey){
			
			Label label = new ___x_____xx_x_x_x_xx_x__(_xxx_xx_x_x__xx__x_____x.GetText(__x___x______xxxxxx__xxx("\u0001%26\u000E\u000FA&\u000Fáí÷ëÅÉÍÐÏí", "")+labelKey, 0, false)+__x___x______xxxxxx__xxx("\u009D", "¾\"èÝ\u000B")){
				WidthRequest=140,
			};
			
			return AddSliderRow(box, slider, setting, settingKey, labelKey, label);
			
		}

		/// <summary>
		/// Each call made while the flag is false appends an entry, so repeated calls can add
		/// duplicate entries.
		/// </summary>
		HBox AddSliderRow(VBox box, HSlider slider, ___xxx____xx_x_xxxxxxx_x setting, string settingKey, string labelKey, Label label){
			if(!slidersRegistered){
				
				sliderSettings.Add(new SliderSetting(setting, settingKey, labelKey));
				
			}
			var sliderRow = new HBox{
				Spacing=0,
				
				MarginLeft=20,
				
			};
			
			// The row whose labelKey matches this field is kept in another field for later use.
			if(labelKey==___x_x___x__x__x___xx__){
				_xx___x__x__x__x__xx_xxx=sliderRow;
			}
			sliderRow.PackStart(label);
			// The text built with index 1 is packed with expand set to true. The text built with
			// index 2 after the slider is packed with expand set to false.
			sliderRow.PackStart(_xx__x__xx_x__xxx_xx__xx(_xxx_xx_x_x__xx__x_____x.GetText(__x___x______xxxxxx__xxx("ÿ«¨¼¸¹Ë¼\u0081\u009FdlbrpFI@\u0014", "")+labelKey, 1, false), true));
			sliderRow.PackStart(slider, true);
			sliderRow.PackStart(_xx__x__xx_x__xxx_xx__xx(_xxx_xx_x_x__xx__x_____x.GetText(__x___x______xxxxxx__xxx("±\u0095eg}~\u000Ew\\PZ&846<\u0003\u001EZ", "\u000B\u0010õäÈd¹\u0088 Ë=L")+labelKey, 2, false), false));
			
			box.PackStart(sliderRow);
			return sliderRow;
		}

		/// <summary>
		/// The label is returned so the caller can change it after the row is built. Its width
		/// defaults to 250.
		/// </summary>
		Label AddComboRow(VBox box, ComboBox combo, ___xxx____xx_x_xxxxxxx_x setting, string settingKey, string labelKey, int labelWidth = 250, double marginLeft = 20){
			var comboRow = new HBox{
				MarginLeft=marginLeft,
			};
			Label label = __xx_x_xxxx_x_xxxx__x___(setting, settingKey, labelKey, labelWidth);
			comboRow.PackStart(label);
			comboRow.PackStart(combo);
			box.PackStart(comboRow);
			return label;
		}

		void AddIndentedWidget(VBox box, Widget widget, bool visible = true){
			var widgetRow = new HBox{
				MarginLeft=20,
			};
			widgetRow.PackStart(widget);
			box.PackStart(widgetRow);
			// Hiding the wrapping row, not the widget itself, also hides the indent.
			if(!visible){
				widgetRow.Visible=false;
			}
		}

		/// <summary>
		/// Always false in this window.
		/// </summary>
		public override bool __xx__x_x___x____xxxx__{
			get{
				return false;
			}
		}

		#endregion
		
	}
}
