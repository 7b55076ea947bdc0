/*
 * Edits a list of label and value rows loaded from the static entry list on
 * _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx, with Add and Reset buttons below the rows and
 * a remove button on each row. Each row is an HBox whose children are, in order, the label entry,
 * the value entry and the remove button, and OnOk and the remove-button toggling index into that
 * layout directly. OK first checks every value for a required token; if any value fails, it
 * reports the failing rows and keeps the dialog open. Otherwise it rebuilds the list from the
 * filled-in rows, writes the list back to the static field, notifies the owner and closes.
 */
using System.Linq;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {

#region UrlListDialog
public class UrlListDialog: _xxx_x_xxxx___x___xx_x
	{

#region Fields

private const int WINDOW_WIDTH = 560 ;

private const int CONTACT_LINE_WIDTH = 100 ;

private const int CONTACT_VALUE_WIDTH = 400 ;

/// <summary>
/// Row cap enforced by the parameterless AddRow: once 12 rows exist, Add does nothing.
/// </summary>
private const int MAX_CONTACT_LINES_COUNT = 12 ;

private WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_ __modItem ;

private Xwt.TextEntry _nameEntry ;

/// <summary>
/// The owner receives the accessibility call for the Add and Reset buttons, and a notification
/// after a successful OK.
/// </summary>
private _xxxx_x_x_x__xxx_xx_x_ _owner ;

private Xwt.VBox _rowsBox ;

private Xwt.HBox _headerBox ;

private Xwt.HBox _buttonsBox ;

private Xwt.VBox _mainBox ;

private string _removeButtonText = DecodeText("", "") ;

private string _labelColumnText = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeText("±\u0095eg}~\u000EpKWo&+#;7\"\u0004\u0015\u0017íî¾ÙÿÈÉ", "W\u0086¦q}v\u009EU\u00A0Î"), 0, false) ;

private string _valueColumnText = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeText("", ""), 0, false) ;

private string _addButtonText = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeText("4\u001E\u001Féãô´öÍÍåØ¥¹±±¤\u008E\u008F\u0099\u0093c%S}DiKB", "OF-\u00ADxèk"), 0, false) ;

private string _resetButtonText = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeText("µ\u0091akar2tOSkZ'?73&\0\u0011\u001B\u0011â¢ÁÿÒÍÛ", "[{\u0080\u009A]hrãL"), 0, false) ;

#endregion
#region Constructor

public UrlListDialog(WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_ item, _xxxx_x_x_x__xxx_xx_x_ owner)
{
// Both fields must be set before InitializeComponents runs, because it reads the item's name and
// calls into the owner.
this.__modItem = item ;
this._owner = owner ;
this.InitializeComponents() ;
}

#endregion
#region InitializeComponents

private void InitializeComponents()
{
this.Title = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeText("", ",;\u007F§½º\u009A2"), 0, false) ;
this._nameEntry = new _______xx___xxx_xxx_x_() ;
this._nameEntry.Text = this.__modItem._____xxx__xxx______xx.Name ;
this.___xxx_xxxxx____x__xxx__(new System.Action(this.OnOk)) ;
this.__xxx_xx_______xx_x___() ;
this._headerBox = new Xwt.HBox() ;
Xwt.Label labelHeader = new ____xx_x______x_xx__x_(this._labelColumnText) ;
labelHeader.WidthRequest = 100 ;
Xwt.Label valueHeader = new ____xx_x______x_xx__x_(this._valueColumnText) ;
this._headerBox.PackStart(labelHeader,false) ;
this._headerBox.PackStart(valueHeader,false) ;
// This must run before BuildLayout, which packs the _rowsBox created here.
this.LoadRows(_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_xx_____x_x__x_x__xxxx) ;
this._buttonsBox = new Xwt.HBox() ;
Xwt.Button addButton = new _xxx____xx___x_xxx_x_x(this._addButtonText) ;
// The owner registers the button only on platforms that report accessible-text support.
if(WelreLio.Common.PlatformInfo.SupportsAccessibleText) {
    this._owner._x__xxx_xx___x_x_x_x___(addButton) ;
    }
addButton.Clicked += (sender, e) => { this.AddRow() ; } ;
this._buttonsBox.PackStart(addButton,false) ;
Xwt.Button resetButton = new _xxx____xx___x_xxx_x_x(this._resetButtonText) ;
if(WelreLio.Common.PlatformInfo.SupportsAccessibleText) {
    this._owner._x__xxx_xx___x_x_x_x___(resetButton) ;
    }
resetButton.Clicked += (sender, e) => { this.ResetRows() ; } ;
this._buttonsBox.PackStart(resetButton,false) ;
this._mainBox = new Xwt.VBox() ;
// BuildLayout is called after the header, rows and buttons boxes all exist, because it packs all
// three.
this.BuildLayout() ;
this.Content = this._mainBox ;
this.Width = WINDOW_WIDTH ;
this.Shown += this.OnShown ;
}

#endregion
#region DecodeText

private static string DecodeText(string text,string key)
{
// Uses the same scheme as FileOptionsDialog: XOR with (sum of the key's first four characters +
// 7*index) mod 255; e.g. a seed of 260 masks index 1 with 267 mod 255 = 12.
char seed = (char)(key[0]+key[1]+key[2]+key[3]) ;
char[] chars = text.ToCharArray() ;
for(int index =0;index<chars.Length;index++) chars[index] = (char)(chars[index] ^ ((seed+(index*7))%255)) ;
return new string(chars) ;
}

#endregion
#region LoadRows

private void LoadRows(System.Collections.Generic.List<WelreLio.__xxx_x_xxxx_____x_xxx_.__xxxxx_x_x___xxx_x> entries) {
// A fresh VBox replaces any previous one, so a reload drops the old rows instead of appending to
// them; the new box still has to be packed by BuildLayout.
this._rowsBox = new Xwt.VBox() ;
foreach(WelreLio.__xxx_x_xxxx_____x_xxx_.__xxxxx_x_x___xxx_x entry in entries) {
    this.AddRow(entry) ;
    }
}

#endregion
#region BuildLayout

private void BuildLayout() {
________xxxxx_x__xx__xx._x_x_x___xx_x__x__xxxxxx(this._mainBox) ;
this._mainBox.PackStart(this._headerBox,false) ;
this._mainBox.PackStart(this._rowsBox,false) ;
this._mainBox.PackStart(this._buttonsBox,false) ;
}

#endregion
#region OnShown

private void OnShown(object sender,System.EventArgs args) {
this._nameEntry.SetFocus() ;
}

#endregion
#region OnOk

private void OnOk() {
System.Collections.Generic.List<WelreLio.__xxx_x_xxxx_____x_xxx_.__xxxxx_x_x___xxx_x> entries = new System.Collections.Generic.List<WelreLio.__xxx_x_xxxx_____x_xxx_.__xxxxx_x_x___xxx_x>() ;
System.Collections.Generic.List<string> invalidNames = new System.Collections.Generic.List<string>() ;
// This first pass only validates; nothing is written yet.
for(int rowIndex =0;rowIndex<this._rowsBox.Children.Count();rowIndex++) {
    // Indexes 0 and 1 are the label and value entries, in the order AddRow packs them.
    Xwt.Widget[] widgets = ((Xwt.HBox)(Xwt.Box)this._rowsBox.Children.ToArray()[rowIndex]).Children.ToArray() ;
    // A value that does not contain the token held in the entry type's static field marks the row
    // as invalid.
    if(false==((Xwt.TextEntry)widgets[1]).Text.Contains(WelreLio.__xxx_x_xxxx_____x_xxx_.__xxxxx_x_x___xxx_x._____xx___x_x__x__xx)) {
        string label = ((Xwt.TextEntry)widgets[0]).Text ;
        // A row with an empty label is named by its position as a fallback text plus the 1-based
        // index, so the third row gives the fallback followed by 3.
        string invalidName = label=="" ? DecodeText("v(&*v", "\u007F7ç\u009BÎÌf\u000B")+(rowIndex+1) : label ;
        invalidNames.Add(invalidName) ;
        }
    }
bool isValid = true ;
// Any invalid row produces a single message that lists every collected name joined by a separator,
// and the dialog stays open.
if(invalidNames.Count>0) {
    string message = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeText("", "L\u008EOEüÎr¨o"), 0, false) + DecodeText("Ù", "3\u0006fZ«©d·$Ü");
    for(int nameIndex =0;nameIndex<invalidNames.Count;nameIndex++) {
        if(nameIndex>0) {
            message += DecodeText("\u001B\u001E", "\u0080S¶¬8");
            }
        message +=invalidNames[nameIndex];
        }
    _x__x_x__x_xxxx________x.__x___xx__xx_________x_._x_xx_xxx__x__x_xxxxxxxx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeText("", "!7Û3/Ê"), 0, false), message) ;
    isValid = false ;
    }

if(isValid) {
    // The second pass builds the list from scratch, and rows with an empty label or an empty value
    // are dropped without notice.
    for(int rowIndex =0;rowIndex<this._rowsBox.Children.Count();rowIndex++) {
        Xwt.Widget[] widgets = ((Xwt.HBox)(Xwt.Box)this._rowsBox.Children.ToArray()[rowIndex]).Children.ToArray() ;
        string label = ((Xwt.TextEntry)widgets[0]).Text ;
        string value = ((Xwt.TextEntry)widgets[1]).Text ;
        if(label!="" && value!="") {
            // A value that starts with neither accepted prefix (compared ordinally, so
            // case-sensitive) gets a fixed prefix inserted at position 0.
            if(!value.StartsWith(DecodeText("=(\u0017\u001AKWP", "Ds\u0001\u009Ct"), System.StringComparison.Ordinal) && !value.StartsWith(DecodeText("GBI48hvO", "8E;A&9C:<"), System.StringComparison.Ordinal)) {
                value = value.Insert(0, DecodeText("þýÂûÆý", "PÁH0Å\u0084ñ"));
                }
            entries.Add(new WelreLio.__xxx_x_xxxx_____x_xxx_.__xxxxx_x_x___xxx_x(label,value)) ;
            }
        }
    // The static list is replaced rather than changed in place, and the owner is notified before
    // the dialog closes.
    _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_xx_____x_x__x_x__xxxx = entries ;
    this._owner.___x_x_x____xxxx_xx_xxx_() ;
    this.Close() ;
    }
}

#endregion
#region AddRow

/// <summary>
/// Builds one row from an existing entry, without the row cap or the remove-button toggling that
/// the parameterless AddRow applies.
/// </summary>
private void AddRow(WelreLio.__xxx_x_xxxx_____x_xxx_.__xxxxx_x_x___xxx_x entry) {
var row = new Xwt.HBox() ;
Xwt.TextEntry labelEntry = new _______xx___xxx_xxx_x_() ;
labelEntry.Text = entry.__xxx_x__x__x__x_x_x_xxx ;
row.PackStart(labelEntry,false) ;
Xwt.TextEntry valueEntry = new _______xx___xxx_xxx_x_() ;
valueEntry.WidthRequest = 400 ;
valueEntry.Text = entry._xx__xxxxxxx__x_________ ;
row.PackStart(valueEntry,false) ;
this._rowsBox.PackStart(row,false) ;
var removeButton = new _x__xxxx_x____xx_____x(this._removeButtonText,(string)null) ;
removeButton.VerticalPlacement = Xwt.WidgetPlacement.Center ;
removeButton.MinWidth = 24 ;
removeButton.MinHeight = 24 ;
row.PackStart(removeButton,false) ;
// The lambda captures this row, so the button removes only its own row.
removeButton._xx__xxxxxxxx_xx_x_xxx__ += (sender,e) => { this.RemoveRow(row) ;};
}

#endregion
#region AddEmptyRow

private void AddRow() {
Xwt.HBox row = null;
// When going from one row to two, the first row's remove button (child index 2) is enabled again.
if(this._rowsBox.Children.Count()==1) {
    ((_x__xxxx_x____xx_____x)((Xwt.Box)this._rowsBox.Children.ToArray()[0]).Children.ToArray()[2]).Sensitive = true ;
    }
// With 12 rows the test 12 < 12 is false, so no row is added.
if(this._rowsBox.Children.Count()<MAX_CONTACT_LINES_COUNT) {
    row = new Xwt.HBox() ;
    Xwt.TextEntry labelEntry = new _______xx___xxx_xxx_x_();
    labelEntry.Text = "" ;
    row.PackStart(labelEntry,false) ;
    Xwt.TextEntry valueEntry = new _______xx___xxx_xxx_x_();
    valueEntry.WidthRequest = 400 ;
    valueEntry.Text = "" ;
    row.PackStart(valueEntry,false) ;
    this._rowsBox.PackStart(row,false) ;
    var removeButton = new _x__xxxx_x____xx_____x(this._removeButtonText,(string)null);
    removeButton.VerticalPlacement = Xwt.WidgetPlacement.Center;
    removeButton.MinWidth = 24;
    removeButton.MinHeight = 24;
    row.PackStart(removeButton,false) ;
    removeButton._xx__xxxxxxxx_xx_x_xxx__ += (sender,e) => { this.RemoveRow(row) ;};
    }
}

#endregion
#region RemoveRow


private void RemoveRow(Xwt.HBox row) {
this._rowsBox.Remove(row) ;
// The row is disposed after removal, so it must not be reused.
row.Dispose() ;
this.UpdateHeight() ;
// When one row remains, its remove button is disabled so the user cannot remove the last row.
if(this._rowsBox.Children.Count()==1) {
    ((_x__xxxx_x____xx_____x)((Xwt.Box)this._rowsBox.Children.ToArray()[0]).Children.ToArray()[2]).Sensitive = false ;
    }
}

#endregion
#region ResetRows

private void ResetRows() {
// This reloads from the default list on the entry type and replaces _rowsBox, so BuildLayout must
// follow to pack the new box.
this.LoadRows(WelreLio.__xxx_x_xxxx_____x_xxx_.__xxxxx_x_x___xxx_x.___xx_x_x_x__x_x__x__xx) ;
this.BuildLayout() ;
this.UpdateHeight() ;
}

#endregion
#region UpdateHeight

private void UpdateHeight() {
// The window height follows the main box's requested height after rows are removed or reset.
this.Height = this._mainBox.HeightRequest ;
}

#endregion
	}
#endregion

}
