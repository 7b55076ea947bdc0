using System;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Common.Api;
using WelreLio.Diagnostics;
using WelreLio.Diagnostics.Logging;
using WelreLio.Sites.Connection;
using Xwt;

namespace WelreLio.UI;

public class AboutForm : DialogWindow
{
   private static readonly ILogger _logger =
      LogManager.GetLogger(_decode("ÕàêÔïÅÂÜ\u0097\u0084¢½¾¨\u008C\u009AßµaioryfRE]M(,8\u001A\u0001\n\u001F\u0002\u0010ñÿ×óÀÄÀÑ", "ÁÌ¬ÂÙ²"));

   private readonly SiteConnection _connection;
   private Button _removeButton;
   private ListView _listView;
   private ListStore _listStore;
   private Label _label;
   private Guid _siteId;
   private DataField<string> _entryNameField = new DataField<string>();
   private DataField<Guid> _entryIdField = new DataField<Guid>();

   public AboutForm(Guid siteId)
   {
      _siteId = siteId;
      _connection = SiteManager.Instance.GetConnection(siteId);
      _initializeComponent();
      _refreshEntries();
   }

   private void _initializeComponent()
   {
      Title = Localizer.GetText(_decode(
         "¤\u008E\u008F\u0099\u0093c%_xNFIPy;>4*1\u0007\u00015\u0018áæåùêÖ\u0082çÓµ¤ª", "\u008A\u000C£¦Â5*\u0089\"P"), 0, false);
      Padding = 0;
      var vBox = new VBox();
      Content = vBox;
      var parentSp = new VBox();
      parentSp.Margin = 15;
      vBox.PackStart(parentSp);
      _label = new StyledLabel(Localizer.GetText(_decode(
         "¨\u009A\u009Bnfw9SDBR]$\r7\"8\u0016\u0005\u0013\u0015ÁäíúéÍÞÂ\u0096ó©¬°²\u008C\u008E", ""),
         0, false));
      _label.Wrap = WrapMode.Word;
      parentSp.PackStart(_label);
      _listView = new ListView();
      _listView.WidthRequest = 250;
      _listView.HeightRequest = 80;
      _listStore = new ListStore(_entryNameField, _entryIdField);
      _listView.DataSource = _listStore;
      _listView.Columns.Add(_decode("\u001E63\0", "¤j !a\u0013;9"), _entryNameField);
      _listView.HeadersVisible = false;
      _listView.SelectionChanged += delegate(object sender, EventArgs e)
      {
         _removeButton.Sensitive = _listView.SelectedRow != -1;
      };
      parentSp.PackStart(_listView, true);
      var hBox = new HBox();
      var copyButton = new StyledButton(Localizer.GetText(_decode("4\u001E\u001Féãô´ìÉÁ×Ú¡\u008Eª\u00AD\u0085\u0095\u0080\u0094\u0090EhqvUIZF\u0012\0%?6:\u0005\u00193\u0014íîüòßÆÏÜÏ¯¼",
         "©ë£7CªÁì,\u0093wE²"), 0, false));
      hBox.PackStart(copyButton);
      copyButton.Clicked += _handleCopyClick;
      _removeButton = new StyledButton(Localizer.GetText(_decode(
         "ÉýúÎÆ×\u0099ó¤¢²½\u0084\u00AD\u0097\u0082\u0098wbrv`KLYH*?!w$\u000E\u001D\u0016\u0013íäôûëçÎ×Ô·§¤",
         "´%Éé×Ä·³ "), 0, false));
      hBox.PackStart(_removeButton);
      _removeButton.Sensitive = false;
      _removeButton.Clicked += _handleRemoveClick;
      parentSp.PackStart(hBox);
   }

   private void _handleRemoveClick(object sender, EventArgs e)
   {
      var entryId = _listStore.GetValue(_listView.SelectedRow, _entryIdField);
      TaskHelper.EnableExceptionLogging(Task.Run(() => { _connection.RemoveEntry(entryId); }).ContinueWith(
         (t) =>
         {
            if (!t.IsFaulted)
            {
               _refreshEntries();
            }
         }, TaskScheduler.FromCurrentSynchronizationContext()));
   }

   private void _refreshEntries()
   {
      Task.Run(() => _connection.GetEntries().Data).ContinueWith(
         (t) =>
         {
            if (t.IsFaulted)
            {
               _logger.Error(LogMessage.Format(t.Exception.ToString()), 98);
               return;
            }

            _listStore.Clear();
            var entryList = t.Result;
            if (entryList != null)
            {
               foreach (var entry in entryList.Items)
               {
                  var rowIndex = _listStore.AddRow();
                  _listStore.SetValue(rowIndex, _entryNameField, $"{entry.Label}" + _decode("\u001B\u0008", "ÉÅ\u0018yËZL¸ºn") + entry.Detail);
                  _listStore.SetValue(rowIndex, _entryIdField, entry.Id);
               }

               _label.Text = Localizer.GetText(_decode(
                  "üÖ¤¡»¼Ì¤\u0091\u0099\u009FahQcVLBY_)\r09\u000E\u001D\u0001\u0002\u000EªÃ÷õÐóËÍÈ",
                  "\u0017£M°§"), 0, false);
               return;
            }

            _label.Text = Localizer.GetText(_decode(
               "\u0093·\u0084\u0080\u009C\u009D,HstqPBG\u0014\u0002'::9*\u0004\u0006:ïéàðÿ×þÞëÚ´»±©",
               ""), 0, false);
         }, TaskScheduler.FromCurrentSynchronizationContext());
   }

   private void _handleCopyClick(object sender, EventArgs e)
   {
      ClipboardHelper.SetText(_connection.GetText(TextFormat.Plain).String.Replace(_decode("¬", "ü½R\u007Fþñ"), _decode("JDM", "³é¼\u0015Gªc°ZõÝ")), true);
      Close();
   }

   private static string _decode(string text, string key)
   {
      var seed = (char)(key[0] + key[1] + key[2] + key[3]);
      var chars = text.ToCharArray();
      for (var i = 0; i < chars.Length; i++)
      {
         chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }

      return new string(chars);
   }
}
