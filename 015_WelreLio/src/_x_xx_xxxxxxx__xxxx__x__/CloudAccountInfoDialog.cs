/*
 * Shows the entries for one account, lets the user remove an entry, and starts a create step. The
 * constructor stores the account id, gets a client for it, builds the widgets and then starts a
 * refresh. Loads and removals run on the thread pool. Their continuations run on the
 * synchronization context captured when they are set up, so only those continuations touch the
 * store and labels. A removal that did not fault is followed by a full reload.
 */
using System;
using System.Threading.Tasks;
using WelreLio._xx__xx___xxxx_x___x____;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
  public class CloudAccountInfoDialog : ___x__x_xx__xxx_x__x__
  {
    private static readonly _x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Logger = 
      _x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger( DecodeString("²\u0085\u0091¹qkxv1bHGP6& y\u0013\u0004\u0002\u0012\u001DäÍ÷âøÖÅÓÕ\u0081¤\u00ADº©\u008D\u009E\u0082¼ifbz{","ï½vÂù»G\u0084Zô") ); 

    /// <summary>
    /// Obtained once for _accountId in the constructor; loads, removals and the create call all go
    /// through it.
    /// </summary>
    private readonly __xxx_x_xxxx_____x_xxx_.____x__x__xx___x_xxx__x_.____x___x_x____x_xx_xx _client;
    private          Button         _removeButton;
    private          ListView       _itemList;
    private          ListStore      _itemStore;
    private          Label           _statusLabel;

    /// <summary>
    /// Paired with _idField as the two columns of _itemStore: only the text is shown, while the
    /// Guid maps a row back to its entry.
    /// </summary>
    private readonly DataField<string>              _textField = new();
    private readonly DataField<Guid>                _idField = new();
    
    private readonly Guid _accountId;

    public CloudAccountInfoDialog( Guid accountId )
    {
      _accountId = accountId;

      _client = _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__.___x___xxx___xxxxx____xx( _accountId );

      BuildGui();
      RefreshAccountInfo();
    }

    private void BuildGui()
    {
      Title   = _xxx_xxxx_x____xx_x____.GetText(DecodeString("t^_)#4t,\t\u0001\u0017\u001AáÎêíÅÕÀÔÐ\u0082©²·ª\u0088\u0099\u0087ÕWcetz","µç¾Ó"));
      Padding = 0;

      var vboxMain  = new VBox(); Content = vboxMain; 
      var vbox      = new VBox() { Margin = 15 };
      vboxMain.PackStart( vbox );
      
      _statusLabel = new ____xx_x______x_xx__x_( _xxx_xxxx_x____xx_x____.GetText(DecodeString("®\u0098\u0099lhi;QBDP_Z\u00035 >\u0010\u0007\u0011\u001B?æïüïÏÜÜ\u0098ñ«ª¶°\u008E\u0080","")) )
      {
        Wrap = WrapMode.Word
      };

      vbox.PackStart( _statusLabel );

      _itemList = new ListView
      {
        WidthRequest  = 250,
        HeightRequest = 80
      };

      _itemStore = new ListStore( _textField, _idField );
      _itemList.DataSource = _itemStore; 
      _itemList.Columns.Add( DecodeString("ÖþËÈ","r6\u0087h&l3+3¢Ú"), _textField );
      _itemList.HeadersVisible = false;

      _itemList.SelectionChanged += ( sender, args ) =>
      {
        // SelectedRow is -1 when nothing is selected, so remove is enabled only with a selection,
        // which lets OnRemoveClicked read the row without a check.
        _removeButton.Sensitive =  ( _itemList.SelectedRow != -1 );
      };

      vbox.PackStart( _itemList, true );

      var hbox = new HBox();

      var createButton = new _xxx____xx___x_xxx_x_x( _xxx_xxxx_x____xx_x____.GetText(DecodeString("$\u000E\u000F\u0019\u0013ä¤ÜùñÇÊÑþº½µ¥°\u0084\u0080²\u0099afeyjV\u0002pU/&*5)#\u0004\u001D\u001EìâÏöÿÌßßÌ","")) );
      hbox.PackStart( createButton );

      createButton.Clicked += OnCreateClicked;

      _removeButton = new _xxx____xx___x_xxx_x_x( _xxx_xxxx_x____xx_x____.GetText(DecodeString("\u000F;8\u000C\u0008\t[1âäðÿúãÕÀÞ°§±»\u009F\u0086\u008F\u009C\u008Fl}c9ZL_PU/&*5)%\u0008\u0011\u0016õéú","")) )
      {
        Sensitive = false
      };
      
      hbox.PackStart( _removeButton );

      _removeButton.Clicked += OnRemoveClicked;

      vbox.PackStart( hbox );
    }


    private void OnRemoveClicked( object sender, EventArgs e )
    {
      // Read on the UI thread before the task starts, so a later selection change cannot alter
      // which id is removed.
      var itemId = _itemStore.GetValue( _itemList.SelectedRow, _idField );

      // The whole chain goes to EnableExceptionLogging; the reload runs only when the removal did
      // not fault, so a failed removal leaves the list as it was.
      _x_x_x_xx____xx__x_xx___._x_x_xxx_xx__x_xx___x___.EnableExceptionLogging( System.Threading.Tasks.Task.Run( () =>
      {
        _client._x__xxx_x_x_x______xx_xx( itemId );
      }).ContinueWith( task =>
      {
        // refresh account info

        if(!task.IsFaulted)
        {
          RefreshAccountInfo();
        }
      }, TaskScheduler.FromCurrentSynchronizationContext()));
    }

    private void RefreshAccountInfo()
    {
      // The continuation is bound to the synchronization context of the calling thread;
      // FromCurrentSynchronizationContext throws if that thread has none.
      System.Threading.Tasks.Task.Run( ()=>_client._xx___xxx_x_x_x_x__x__xx().Data ).ContinueWith( task=>
      {
        if( task.IsFaulted )
        {
          // On failure the exception text is logged and the store is not cleared, so the previous
          // rows stay visible.
          Logger.__xx_xxx_x_xxxxx__xxxx(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(task.Exception.ToString()));
        }
        else
        {
          _itemStore.Clear();

          var accountInfo = task.Result;

          if( accountInfo != null )
          {
            foreach( var dv in accountInfo._x___xxxx_x___x_x_x_xxxx )
            {
                  var row  = _itemStore.AddRow();
                  // Two fields are joined by a decoded separator for display, while the hidden id
                  // keeps the value OnRemoveClicked later passes to the client.
                  _itemStore.SetValue( row, _textField, $"{dv._x___x__xxxxxx___x_x____}" + DecodeString("«¸","Pc®/,\u0018`Û") + dv._x___xxxxxx____x____ );
                  _itemStore.SetValue( row, _idField, dv._xxxxx_xx_x_x__x_xx_____ );
            }

            _statusLabel.Text = _xxx_xxxx_x____xx_x____.GetText(DecodeString("","Î\u0019zò\u0001³"));
          }
          else
          {
            // A null result leaves the list empty and sets a different status text.
            _statusLabel.Text = _xxx_xxxx_x____xx_x____.GetText(DecodeString("y-*>6\u0007I/\u0016\u001Fìÿÿì±åÂÁ×¦\u0087¿£\u009D\u008A\u0082\u009D\u009Fa}DxM@^E_3","¤%\u0013`"));
          }
        }
      }, TaskScheduler.FromCurrentSynchronizationContext()); 
    }
            
    private void OnCreateClicked( object sender, EventArgs e )
    {
      // Builds a string from the client, applies a Replace with two decoded arguments and passes
      // it with true to the static call; the dialog then closes without waiting for any result.
      _x_xx_xxx_xxx_____x__xxx._______x__x_x_xx_xxxx_x( _client._x_xx_xx___xxxxx___xxxxx( __xxx_xx__x_x__xxxx__x_x.___x____x_xx_x__x_x_xx.Website ).String.Replace(DecodeString("\u0017","NÂ:ëÉ"),DecodeString("","C\u0014\u0002Q½/")),true);

      Close();
    }

    /// <summary>
    /// XOR mask: the sum of the first four key characters, truncated to a char, is the base, and
    /// the character at index i is XORed with (base + 7*i) % 255. For a base of 300, index 0 is
    /// XORed with 45 and index 1 with 52. Later key characters are ignored, and applying the same
    /// mask twice restores the input.
    /// </summary>
    private static string DecodeString(string text,string key)
    {
      var code = (char)(key[0] + key[1] + key[2] + key[3]);
      var chars = text.ToCharArray();

      for( var i = 0; i < chars.Length; i++ )
      {
        chars[i] ^= (char) ((code + (i * 7)) % 255);
      }

      return new string(chars);
    }
  }
}
