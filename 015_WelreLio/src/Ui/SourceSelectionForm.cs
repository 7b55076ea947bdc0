using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Common;
using WelreLio.Sites.Model;
using Xwt;

namespace WelreLio.UI;

public class SourceSelectionForm : DialogWindow
{
   private static readonly string _okResult = Localizer.GetText(_decode("KecjJB\u001Di >*", "éÉT\u0001\u00ADm}óV"), 0, false);
   private readonly Dictionary<Guid, SiteInfo> _sites = new Dictionary<Guid, SiteInfo>();
   private ListView _listView;
   private ListStore _listStore;
   private DataField<Guid> _idField = new DataField<Guid>();
   private Button _editButton;
   private Button _deleteButton;
   private DataField<string> _nameField = new DataField<string>();
   private DataField<string> _pathField = new DataField<string>();

   public SourceSelectionForm()
   {
      _initializeComponent();
      _refreshSites();
   }

   private void _initializeComponent()
   {
      Title = Localizer.GetText(_decode("¢\u0084\u0095\u0097lm?U~HLS^\u0007'4'1\u000C\u0002\u0007\t¯ÜæâñÁ", "´~äÎ\u0001ù»"), 0, false);
      Width = 400;
      Height = 220;
      var vBox = new VBox();
      _listView = new ListView();
      _listView.SelectionChanged += _handleSelectionChanged;
      _listStore = new ListStore(_idField, _nameField, _pathField);
      _listView.DataSource = _listStore;
      _listView.Columns.Add(
         new ListViewColumn(
            Localizer.GetText(_decode("¶\u0090`d`q3iJ\\X'\"\u000B;8\u0013\u0005\u0018\u0016\u000Bõ£ÚúÏÌ",
               "X\u000f"), 0, false), new TextCellView() { TextField = _nameField }));
      _listView.Columns.Add(
         new ListViewColumn(Localizer.GetText(_decode("", ""), 0, false),
            new TextCellView { TextField = _pathField }));
      vBox.PackStart(_listView, true);
      var hBox = new HBox();
      var addButton = new StyledButton(Localizer.GetText(_decode("", "OJeÖ<\u0092ÛIË¡Ëñ%×¹"), 0, false));
      addButton.Clicked += _handleAddClick;
      _editButton = new StyledButton(Localizer.GetText(_decode("ÛÏÌØÔ¥ç\u009D¶°\u0084\u008B\u0096¿lm`xwKX@\u0014\u0004,&\"", "±¸Lèå\u0081ówîfñsÚ("), 0, false))
      {
         Sensitive = false
      };
      _editButton.Clicked += _handleEditClick;
      _deleteButton = new StyledButton(Localizer.GetText(_decode("\u0087£°´°\u0081Ã¹\u009Amkv}ZHIDT+'$$p7\t\u001E\u0015÷í", "á\u000Cäðy²"), 0, false))
      {
         Sensitive = false
      };
      _deleteButton.Clicked += _handleDeleteClick;
      hBox.PackStart(addButton, true);
      hBox.PackStart(_editButton, true);
      hBox.PackStart(_deleteButton, true);
      vBox.PackStart(hBox);
      Content = vBox;
   }

   private void _refreshSites()
   {
      _sites.Clear();
      _listStore.Clear();
      foreach (var site in SiteManager.Instance.GetSites())
      {
         _sites.Add(site.Id, site);
         var rowIndex = _listStore.AddRow();
         _listStore.SetValue(rowIndex, _idField, site.Id);
         _listStore.SetValue(rowIndex, _nameField, site.Name);
         _listStore.SetValue(rowIndex, _pathField, site.FolderPath);
      }
   }

   private void _handleAddClick(object sender, EventArgs e)
   {
      var propertiesForm = new SitePropertiesForm();
      if (propertiesForm.Run(this) == _okResult)
      {
         SiteManager.Instance.AddSite(propertiesForm.SiteName, propertiesForm.FolderPath);
         _refreshSites();
      }
   }

   private void _handleEditClick(object sender, EventArgs e)
   {
      var site = _sites[_listStore.GetValue(_listView.SelectedRow, _idField)];
      var propertiesForm = new SitePropertiesForm();
      propertiesForm.SiteName = site.Name;
      propertiesForm.FolderPath = site.FolderPath;
      if (propertiesForm.Run(this) == _okResult)
      {
         site.Name = propertiesForm.SiteName;
         site.FolderPath = propertiesForm.FolderPath;
         SiteManager.Instance.UpdateSite(site);
         _refreshSites();
      }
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

   private void _handleDeleteClick(object sender, EventArgs e)
   {
      if (MessageDialog.Confirm(Localizer.GetText(_decode("NxysIJ\u001Av#'10; \u0002\u0017\nîááâî\u008AèÝ×¦®¼¸\u0098\u0086\u0086\u0094\u008CeTkyy@^T\\z()$4\u000B\u0007\u0004", "Âq@\u0095©ÀT"), 0, false), Command.Ok))
      {
         var site = _sites[_listStore.GetValue(_listView.SelectedRow, _idField)];
         SiteManager.Instance.RemoveSite(site.Id);
         _refreshSites();
      }
   }

   private void _handleSelectionChanged(object sender, EventArgs e)
   {
      if (_listView.SelectedRows.Count() == 1)
      {
         _editButton.Sensitive = true;
         var site = _sites[_listStore.GetValue(_listView.SelectedRow, _idField)];
         var isCurrent = SiteManager.Instance.IsCurrentSite(site);
         _deleteButton.Sensitive = !isCurrent;
      }
      else
      {
         _editButton.Sensitive = false;
         _deleteButton.Sensitive = false;
      }
   }
}
