/*
 * Lists the stored accounts and lets the user add, edit or delete them. LoadAccounts pulls the
 * accounts from a static source and fills both a Guid-keyed dictionary and the list store, so a
 * row's hidden id maps back to its account object. Add and edit open another dialog and act only
 * when it returns AcceptResult, while delete asks for confirmation first. Each change goes through
 * a static call and is followed by a full reload, and the selection handler decides which buttons
 * are enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_;
using Xwt;

// ReSharper disable LocalizableElement

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__;

public class CloudAccountsDialog : ___x__x_xx__xxx_x__x__
{
  /// <summary>
  /// Compared by string value with the edit dialog's result; computed once when the type is
  /// initialized, which is why DecodeString is static.
  /// </summary>
  private static readonly string AcceptResult = _xxx_xxxx_x____xx_x____.GetText(DecodeString("ÊúâéËÅ\u009Cê¡±«","Í\u0012,|Xê\u0091è="));

  private ListView                  _accountList;
  private ListStore                 _accountStore;
  private Button                     _modifyButton;
  private Button                     _deleteButton;
  /// <summary>
  /// Rebuilt together with _accountStore in LoadAccounts; the handlers look accounts up here by the
  /// id stored in the selected row.
  /// </summary>
  private readonly Dictionary<Guid,__xxxx___xx__xxx_xxx___x>        _accounts         = new();

  private readonly DataField<Guid>    _idField     = new();
  private readonly DataField<string>  _nameField      = new();
  private readonly DataField<string>  _detailField      = new();
  
  public CloudAccountsDialog()
  {
    BuildGui();
    LoadAccounts();
  }

  private void BuildGui()
  {
    Title   = _xxx_xxxx_x____xx_x____.GetText(DecodeString("9íêþöÇ\u0089ãÔÒ¢\u00AD´\u009D±\u0082\u009D\u009B\u0092m~b6KOYX^","7\u0001.\u0017µ[_6£"));
    Width   = 400;
    Height  = 220;

    var vbox   = new VBox(); 
    _accountList = new ListView();

    _accountList.SelectionChanged +=  OnSelectionChanged;

    _accountStore = new ListStore(_idField, _nameField, _detailField);
    _accountList.DataSource = _accountStore;

    _accountList.Columns.Add(new ListViewColumn(_xxx_xxxx_x____xx_x____.GetText(DecodeString("\u0003'40\u000C\r_5\u001EèìóþçÇÔÇÑ¬¢§©Ï¦\u008E\u009B\u0098","o²\u0014\u0011")))
    {
      Views = { new TextCellView { TextField = _nameField } }
    });

    _accountList.Columns.Add(new ListViewColumn(_xxx_xxxx_x____xx_x____.GetText(DecodeString("\u0003'40\u000C\r_5\u001EèìóþçÇÔÇÑ¬¢§©Ï©\u008B\u0092\u008F`\u007F`","\u008FLb\t*²\u008EjE|y¥\u0013¢5ßû")))
    {
      Views = { new TextCellView{ TextField = _detailField } }
    });

    vbox.PackStart( _accountList, true );

    var hbox = new HBox();

    var editButton = new _xxx____xx___x_xxx_x_x(_xxx_xxxx_x____xx_x____.GetText(DecodeString("èÚÛ\u00AD§¨ø\u0090\u0085\u0085\u0093\u009EdMarmKB\\M3i\u000F18","ZÒc\u001C§þ{÷\u0094")));

    editButton.Clicked += OnAddClicked;
    

    // Modify and delete start disabled and are enabled only by OnSelectionChanged.
    _modifyButton = new _xxx____xx___x_xxx_x_x(_xxx_xxxx_x____xx_x____.GetText(DecodeString("","oëDøåõ^\t>²\u000F")) )
    {
      Sensitive = false        
    };

    _modifyButton.Clicked += OnModifyClicked;
    
    _deleteButton = new _xxx____xx___x_xxx_x_x(_xxx_xxxx_x____xx_x____.GetText(DecodeString("","ü ~CÒ\"iá\u001Bô\u0086")))
    {
      Sensitive = false
    };

    _deleteButton.Clicked += OnDeleteClicked;

    hbox.PackStart( editButton, true );
    hbox.PackStart( _modifyButton, true );
    hbox.PackStart( _deleteButton, true );    

    vbox.PackStart( hbox );

    Content = vbox;
  }

  private void LoadAccounts()
  {
    // Both collections are cleared first, so a reload after any change mirrors the source instead
    // of appending; a duplicate id from the source would make Dictionary.Add throw.
    _accounts.Clear();
    _accountStore.Clear();

    foreach( var c in _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__.__x_x___x___x_x_______x() )
    {
      _accounts.Add( c._x____x___x__xx_x_xxx_x, c );

      var index = _accountStore.AddRow();

      _accountStore.SetValue( index, _idField, c._x____x___x__xx_x_xxx_x );
      _accountStore.SetValue( index, _nameField, c._x_x_xx_xxxx___xx____x_x );
      _accountStore.SetValue( index, _detailField, c.__x_x__xx___x_xx___xxx_      );
    }
  }

  /// <summary>
  /// Same mask as in CloudAccountInfoDialog: the char-truncated sum of the first four key
  /// characters is the base, and index i is XORed with (base + 7*i) % 255.
  /// </summary>
  private static string DecodeString(string text,string key)
  {
    var code = (char)(key[0] + key[1] + key[2] + key[3]);
    var chars = text.ToCharArray();  // Get chars from string

    for( var i = 0; i < chars.Length; i++ )
    {
      chars[i] ^= (char) ((code + (i * 7)) % 255);
    }

    return new string(chars);
  }

  private void OnAddClicked( object sender, EventArgs e )
  {
    var dialog = new ___xx____x___x__x____x_x();

    // Only on acceptance are the two values entered in the dialog passed to the static call and
    // the list reloaded; any other result changes nothing.
    if( dialog.___xx_xxxxx_________xx_x( this ) == AcceptResult )
    {
      _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__.__xx_____xxx_xx_x__xx_xx( dialog._xx_xx__xx_x____x__x_xx_, dialog._x__x_xx_xxx__x_x_xx_xxx );

      LoadAccounts();
    }
  }

  private void OnModifyClicked( object sender, EventArgs e )
  {
    // Relies on exactly one selected row, which OnSelectionChanged ensures by enabling this button
    // only then.
    var  account = _accounts[_accountStore.GetValue( _accountList.SelectedRow, _idField)];
    var  dialog = new ___xx____x___x__x____x_x()
    {
      _xx_xx__xx_x____x__x_xx_ = account._x_x_xx_xxxx___xx____x_x,
      _x__x_xx_xxx__x_x_xx_xxx = account.__x_x__xx___x_xx___xxx_
    };

    if( dialog.___xx_xxxxx_________xx_x( this ) == AcceptResult )
    {
      // The edited values are written onto the account object taken from _accounts, and that
      // object is passed to the static call before the reload.
      account._x_x_xx_xxxx___xx____x_x  = dialog._xx_xx__xx_x____x__x_xx_;
      account.__x_x__xx___x_xx___xxx_   = dialog._x__x_xx_xxx__x_x_xx_xxx;

      _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__.___x____x_xx__x___x___( account );
      LoadAccounts();
    }
  }

  private void OnDeleteClicked( object sender, EventArgs e  )
  {
    // The selection is not read until the user confirms, so cancelling leaves the list and the
    // source untouched.
    if( MessageDialog.Confirm( _xxx_xxxx_x____xx_x____.GetText(DecodeString("","~+«J\u008C\rµþß")),Command.Ok))
    {
      var account = _accounts[_accountStore.GetValue( _accountList.SelectedRow, _idField)];

      _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__.____xxx__xx_x_____xxxx_( account._x____x___x__xx_x_xxx_x );

      LoadAccounts();    
    }
  }

  private void OnSelectionChanged( object sender, EventArgs e )
  {
    // Zero or several selected rows disable both buttons, since the handlers act on SelectedRow
    // alone.
    if( _accountList.SelectedRows.Count() != 1 )
    {
      _modifyButton.Sensitive = false;
      _deleteButton.Sensitive = false;
    }
    else
    {
      _modifyButton.Sensitive = true;
      var account     = _accounts[_accountStore.GetValue( _accountList.SelectedRow, _idField)];
      // Delete is enabled only when this static check on the selected account returns false, while
      // modify is enabled for any single selection.
      var cannotDelete     = _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__.__xx____xxxx_xx_x_xx__( account );

      _deleteButton.Sensitive = !cannotDelete;
    }
  }
}
