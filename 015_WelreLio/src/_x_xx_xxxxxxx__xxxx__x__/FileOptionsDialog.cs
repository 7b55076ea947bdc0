/*
 * Shows a dialog titled with the file name of the given path, holding an options widget, a text
 * entry and a confirmation checkbox. The OK action starts disabled, and both the entry's Changed
 * event and the checkbox's Toggled event run UpdateOkSensitivity, so OK becomes usable only with
 * non-empty text and a ticked box. Every user-visible string is first produced by DecodeText and
 * then looked up through GetText.
 */
using System;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
#region FileOptionsDialog
public class FileOptionsDialog: _xxx_x_xxxx___x___xx_x
	{
		#region Fields

		private string __modOptionsFilePath ;

		private WelreLio._x_xx_xxxxxxx__xxxx__x__.___xx_xx_xx_x_xxxx___x_x.___x____x____x_xxxxx_x_ __contactOptions ;

		private _______xx___xxx_xxx_x_ _textEntry ;

		private _xx__xx_xxx__xxxx_____xx _confirmCheckBox ;
		
		#endregion

		private int WINDOW_WIDTH = 540 ;

		/// <summary>
		/// Both properties read the widgets' current state, so after the dialog closes they report
		/// whatever the user left in it.
		/// </summary>
		public string SelectedValue => __contactOptions._xxxx_x_xxxxxxx__x_xx__x ;
		
		public string EnteredText => _textEntry.Text ;

#region Constructor

public FileOptionsDialog(string filePath)
{
// The path is stored before InitializeComponents runs, because the title is built from it.
this.__modOptionsFilePath = filePath ;
this.InitializeComponents();
}

#endregion
#region InitializeComponents
private void InitializeComponents()
{
// Only the last path segment goes into the title, e.g. a path ending in /mods/a.ini gives a.ini.
var fileName = System.IO.Path.GetFileName(this.__modOptionsFilePath) ;
this.Title = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeText("XJK]WXh\u0008:8\u0010\u0010\0\u0003PÑåçöÄ", "0úP\u00A0\u009Fm("), new string[]{fileName}) ;
this.___xxx_xxxxx____x__xxx__(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeText("nXYS)*z\u001E\u000C\n\u0002\u000E\u000Eñ¢ÖôÂÚÖÆÉ", "~\u0087t¯?Ç!ÐÙy;7"), 0, false), new System.Action(this.OnOk)) ;
// OK starts disabled, and UpdateOkSensitivity is the only shown code that turns it back on.
this._xx___xx_x___x__x_xx_xx_.Sensitive = false;
this.______x___xx_xx___x___xx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeText("", "ÜhU·®´ \u0006"), 0, false), new System.Action(() => {this.Close();}));
var mainBox = new Xwt.VBox();
Xwt.Label label;
Xwt.HBox row = new Xwt.HBox();
label = new ____xx_x______x_xx__x_(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeText("ÝÉÆÂÚÛí\u008F¿»\u00AD\u009F\u009D\u0080ÕSx~uoR", "}ÎrÚÅ¢f(¢"), 0, false) + DecodeText("á", "f0xÌòµ)\rsfô6")){WidthRequest = 80};
row.PackStart(label,false) ;
// The requested height works out to 20*10 = 200.
this.__contactOptions = new WelreLio._x_xx_xxxxxxx__xxxx__x__.___xx_xx_xx_x_xxxx___x_x.___x____x____x_xxxxx_x_((Ixlerio.___xxx________xx_xxx___.___xxxxxxx_x_x___x__xx)2,false,false,false){WidthRequest = 400, HeightRequest = 20*10};
__contactOptions.___x_xx__x__x__x_xx__._x_x____xx_xxxx__xxx___(20, 20, 5, 200) ;
__contactOptions.____xxxxx__xxxx_xx____x = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeText("2\u0014åçýþ\u008EâÀÖÎºº¥ö\u008F\u0094\u0082\u0099\u008BwZ}y|CE[W&,\"", "\u000CÐ;^ør\u0007H"), 0, false);
__contactOptions.___x_xx__x__x__x_xx__.____xx__x_xx_x_x___xx_ = false;
var frame = new Xwt.FrameBox(this.__contactOptions){BorderWidth=1,BorderColor = _xxxxx_x_x_xx___xxxx._xx_xxxxx___xx_x______xx};
row.PackStart(frame,false) ;
mainBox.PackStart(row,false) ;
row = new Xwt.HBox();
label = new ____xx_x______x_xx__x_(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeText("ßËÈÜØÙë\u0089½¹\u0093\u0091\u009F\u0082ÓUm`iVG]R", "åãÅ\u000C \u001BÉH±\u008C±\u008D"), 0, false) + DecodeText("Ê", "P\u0082k²×n\u001A#h-¦")){WidthRequest = 80};
row.PackStart(label,false) ;
this._textEntry = new _______xx___xxx_xxx_x_(){WidthRequest = 400};
row.PackStart(_textEntry,false) ;
mainBox.PackStart(row,false) ;
// MarginLeft 80 matches the 80-wide labels, so the checkbox lines up under the input column.
this._confirmCheckBox = new _xx__xx_xxx__xxxx_____xx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeText("2389:29@AXcOOaXA", "Ö³ea\u0096\u0085Ù®ìi"), 0, false)){MarginLeft=80};
this._confirmCheckBox.State = Xwt.CheckBoxState.Off;
// Both handlers recompute OK's state from scratch, so the order in which the user ticks the box
// and types does not matter.
this._confirmCheckBox.Toggled += (sender, e) => {this.UpdateOkSensitivity();} ;
this._textEntry.Changed += (sender, e) => {this.UpdateOkSensitivity();};
mainBox.PackStart(this._confirmCheckBox,false) ;
this.Content = mainBox ;
this.Width = this.WINDOW_WIDTH;
this.Shown += this.OnShown ;
}
#endregion

/// <summary>
/// Focus goes to the options widget once the window is visible.
/// </summary>
private void OnShown(object sender, EventArgs args) => this.__contactOptions.SetFocus();

#region DecodeText

/// <summary>
/// Each character is XORed with (seed + 7*index) mod 255, where seed is the sum of the key's first
/// four characters, e.g. a seed of 300 gives masks 45, 52 and 59 for indices 0, 1 and 2; the key
/// needs at least four characters.
/// </summary>
private static string DecodeText(string text, string key)
{
char seed = (char)(key[0] + key[1] + key[2] + key[3]) ;
char[] chars = text.ToCharArray() ;
for(int index = 0; index < chars.Length; index++) chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255)) ;
return new string(chars) ;
}

#endregion
#region UpdateOkSensitivity

private void UpdateOkSensitivity()
{
// OK is enabled only when the entry holds at least one character and the checkbox is On, and
// clearing either one disables it again.
this._xx___xx_x___x__x_xx_xx_.Sensitive = (this._textEntry.Text.Length > 0) && (this._confirmCheckBox.State == Xwt.CheckBoxState.On) ;
}

#endregion
#region OnOk

private void OnOk()
{
// Copies the Label of the widget that UpdateOkSensitivity enables into _______xx_xxx_xx_x_xxx_x,
// then closes.
this._______xx_xxx_xx_x_xxx_x = this._xx___xx_x___x__x_xx_xx_.Label ;
this.Close();
}

#endregion
	}
#endregion

}
