/*
 * Two Xwt windows that list records and let the user act on them. ProfileListWindow keeps a
 * Guid-keyed dictionary alongside its ListStore and rebuilds both from a shared source after every
 * add, edit or delete. It enables its Edit and Delete buttons according to the current selection.
 * LinkedItemsWindow gets a service object for one id at construction, fills its list on a
 * background task and applies the results on the UI thread. Both classes pass their string
 * literals through a private XOR-based Decode routine.
 */
using Xwt;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___;
using WelreLio._x____xx_x__x_____x__._x___x_xxx__x_xxxx_x_xxx;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    public class ProfileListWindow : _xxxxxxxx____xx____xxxx_
    {
        ListView listView;
        ListStore listStore;
        Button editButton;
        Button deleteButton;
        /// <summary>
        /// Mirrors the rows of listStore by id, so handlers can map a selected row's idField value
        /// back to the full record; LoadProfiles must keep the two in step.
        /// </summary>
        Dictionary<Guid, ___x_____xx_xx__xx__x__x> profiles = new Dictionary<Guid, ___x_____xx_xx__xx__x__x>();
        DataField<Guid> idField = new DataField<Guid>();
		DataField<string> nameField = new DataField<string>();
		DataField<string> valueField = new DataField<string>();

        public ProfileListWindow()
        {
            // BuildUI must run first, because LoadProfiles writes into listStore and BuildUI
            // creates it.
            BuildUI();
            LoadProfiles();
        }

        void BuildUI()
        {
            Title = ___x__xx_x___xxx_x__xxx_.GetText(Decode("dNOYS$d\u001C91\u0007\n\u0011>ìíàø÷ËØÀ\u0094\u0095¡»º¸",""), 0, false);
            Width = 400;
            Height = 220;

            var content = new VBox();

            listView = new ListView();
            listView.SelectionChanged += OnSelectionChanged;

            // Each column view picks its field through TextField, so idField is never shown and
            // only carries the key.
            listStore = new ListStore(idField, nameField, valueField);
            listView.DataSource = listStore;

            listView.Columns.Add(new ListViewColumn(___x__xx_x___xxx_x__xxx_.GetText(Decode("ØÊËÝ×Øè\u0080µµ\u0083\u008E\u0095²\u0090b}{rL]C\u0019p$!6", "ä]Q\t@Õ¼"), 0, false), new TextCellView() {
                TextField = nameField,
            }));
            listView.Columns.Add(new ListViewColumn(___x__xx_x___xxx_x__xxx_.GetText(Decode("µ\u0091akar2nK_YX#\u0008:?\u0012\u0006\u0019\u0019\nö¢ÒþÅÚÊÅÎ", "ÎAñïjú<©"), 0, false), new TextCellView() {
                TextField = valueField,
            }));

            content.PackStart(listView, true);

            var hbox = new HBox();

            var addButton = new _x__x___xxx__x_xx___xxxx(___x__xx_x___xxx_x__xxx_.GetText(Decode("ÊüýÏÅÖ\u0096ò§£µ¼\u0087¬\u009E\u0093\u008EidzoQ\u0007qSZ","v:îî\u008Bm\"\u0084"),0,false));
            addButton.Clicked += OnAddClicked;
            editButton = new _x__x___xxx__x_xx___xxxx(___x__xx_x___xxx_x__xxx_.GetText(Decode("\u0014>?\t\u0003\u0014TÌéá÷úÁîÜÝ°¨§»¨\u0090Ä´\u009Cis","sÖv\u008FÚ\u0086"),0,false));

            // Edit and Delete start disabled because both need a selected row; OnSelectionChanged
            // enables them.
            editButton.Sensitive = false;
            editButton.Clicked += OnEditClicked;

            deleteButton = new _x__x___xxx__x_xx___xxxx(___x__xx_x___xxx_x__xxx_.GetText(Decode("&\0\u0011\u001B\u0011â¢ÞûÏÉÈÓøª¯¢¶\u0089\u0089\u009A\u0086ÒVn\u007FvVB",""),0,false));

            deleteButton.Sensitive = false;
            deleteButton.Clicked += OnDeleteClicked;

            hbox.PackStart(addButton, true);
            hbox.PackStart(editButton, true);
            hbox.PackStart(deleteButton, true);

            content.PackStart(hbox);
            
            Content = content;
        }

        void LoadProfiles()
        {
            // Both collections are cleared together so the dictionary never holds an id with no
            // row. Dictionary.Add throws ArgumentException if the source yields two records with
            // the same id.
            profiles.Clear();
            listStore.Clear();

            foreach (var profile in _xx_xxx__x_xx__x__x__x__.__xx__xxx_x__x_____x___x.__x____x___x______xx__x_())
            {
                profiles.Add(profile.__x_x__x_x_x__xx__xxxxx_, profile);

                var row = listStore.AddRow();

                listStore.SetValue(row, idField, profile.__x_x__x_x_x__xx__xxxxx_);
				listStore.SetValue(row, nameField, profile.__x___x___x__x__x_x_x_xx);
				listStore.SetValue(row, valueField, profile.__xx_x_x__x_xxxx___xx);
            }
        }

		void OnAddClicked(object sender, EventArgs e)
        {
			var dialog = new _xx__xxxx_x_x___x___xxx_();
			
			// The dialog result is compared with the decoded okResult string, and any other result
			// leaves the data untouched.
			if (dialog._x___x_x__xxx___x___x_(this) == okResult)
			{
				_xx_xxx__x_xx__x__x__x__.__xx__xxx_x__x_____x___x.__x__xxx__x_xxx___xx___x(dialog._x____xxx______x_____, dialog._xxxx____x_x____x___x_);
				LoadProfiles();
			}
        }

        /// <summary>
        /// Applies a per-character XOR whose base is the sum of the first four key characters; the
        /// mask at index i is (base + 7i) mod 255. For example, a base of 300 gives a mask of 45 at
        /// i = 0 and 52 at i = 1. The mask stays below 255, so only the low byte of each char
        /// changes. XOR is its own inverse, so the same routine both encodes and decodes.
        /// </summary>
        static string Decode(string text,string key)
        {
            var code=(char)(key[0]+key[1]+key[2]+key[3]);

            var result=text.ToCharArray();

            for(int i=0;i<result.Length;i++)
                result[i]=(char)(result[i]^((code+i*7)%255));

            return new string(result);
        }

        void OnEditClicked(object sender, EventArgs e)
        {
            // Relies on a selected row: the button is only sensitive when exactly one row is
            // selected, and that row's idField value is a key added in LoadProfiles.
            var profile = profiles[listStore.GetValue(listView.SelectedRow, idField)];

			var dialog = new _xx__xxxx_x_x___x___xxx_();
			// Prefills the dialog with the record's current values.
			dialog._x____xxx______x_____ = profile.__x___x___x__x__x_x_x_xx;
			dialog._xxxx____x_x____x___x_ = profile.__xx_x_x__x_xxxx___xx;

            if (dialog._x___x_x__xxx___x___x_(this) == okResult)
            {
                // The record held in the dictionary is changed in place before it is passed on.
                // LoadProfiles then rebuilds both the store and the dictionary from the source.
                profile.__x___x___x__x__x_x_x_xx = dialog._x____xxx______x_____;
                profile.__xx_x_x__x_xxxx___xx = dialog._xxxx____x_x____x___x_;

                _xx_xxx__x_xx__x__x__x__.__xx__xxx_x__x_____x___x._x_______xx_xx__x_xx_x_(profile);

                LoadProfiles();
            }
        }

        void OnDeleteClicked(object sender, EventArgs e)
        {
            // Nothing is deleted unless Confirm returns true for the Ok command.
            if (Xwt.MessageDialog.Confirm(___x__xx_x___xxx_x__xxx_.GetText(Decode("\u0083§´°\u008C\u008DßµaioryfDUHP/# (L*\u001F\u0019\u0018ìþþÞÄÄÊÂØ\u0097®¾¼\u0083\u0093\u008B\u0091¹jobvIIZ","f\"-\u0012w}¤\u0095"),0,false),Xwt.Command.Ok))
            {
                var profile = profiles[listStore.GetValue(listView.SelectedRow, idField)];
                _xx_xxx__x_xx__x__x__x__.__xx__xxx_x__x_____x___x.____x__x___x_x_xxxxxx__x(profile.__x_x__x_x_x__xx__xxxxx_);
                LoadProfiles();
            }
        }

        void OnSelectionChanged(object sender, EventArgs e)
        {
            // With no selection or more than one selected row, both buttons are disabled.
            if (listView.SelectedRows.Count()==1)
            {
                editButton.Sensitive = true;
                var profile = profiles[listStore.GetValue(listView.SelectedRow, idField)];
                // Delete stays disabled for a record the check reports as in use, so
                // OnDeleteClicked only runs for a record that passed the check when it was
                // selected.
                var inUse = _xx_xxx__x_xx__x__x__x__.__xx__xxx_x__x_____x___x._xx__xx_xxxxx__x_x_xxx_(profile);
                deleteButton.Sensitive = !inUse;
            }
            else
            {
                editButton.Sensitive = false;
                deleteButton.Sensitive = false;
            }
        }

        /// <summary>
        /// Initialized once per type and compared by string equality with each dialog's return
        /// value.
        /// </summary>
        static readonly string okResult = ___x__xx_x___xxx_x__xxx_.GetText(Decode("","®Êçá°tsU\u0016ÙG_\u008C¯"),0,false);
    }

    public class LinkedItemsWindow : _xxxxxxxx____xx____xxxx_
    {
        /// <summary>
        /// Obtained once from the owner id in the constructor; every load, remove and open call
        /// goes through it.
        /// </summary>
        private readonly ____x__x_x_x_x___x_xxxx_ service;

        Button removeButton;
        ListView itemsList;
        ListStore itemsStore;
        Label statusLabel;
        Guid ownerId;

        DataField<string> textField = new DataField<string>();
        DataField<Guid> itemIdField = new DataField<Guid>();

        public LinkedItemsWindow(Guid id)
        {
            ownerId = id;
            // LoadItems reads service, so it has to be assigned before LoadItems runs.
            service = _xx_xxx__x_xx__x__x__x__.__xx__xxx_x__x_____x___x.__x__x__xxxx_x_x_xx_xx__(id);

            BuildUI();
            LoadItems();
        }

        void BuildUI()
        {
            Title = ___x__xx_x___xxx_x__xxx_.GetText(Decode("Ws@D@Q\u0013\t*<8\u0007\u0002+\r\u0008æøÿùóçÎ×Ô·§¤¤ð±\u0085\u0087\u0096g","¤ñ\u009DÞhîYþ\u009C"), 0, false);
            Padding = 0;

            var vbox1 = new VBox();
            Content = vbox1;

            var vbox2 = new VBox();
            // The outer box has zero padding, so the inner box's 15-unit margin alone sets the
            // spacing.
            vbox2.Margin = 15;

            vbox1.PackStart(vbox2);

            statusLabel = new _x_xx__xxx_x_____x_x_x__(___x__xx_x___xxx_x__xxx_.GetText(Decode("/)*!K>?7T#!-\u0015#-(,tºÌÉ×¾¬£¬§£¸Ô±TVY`\u0016\u000E\u0010×üîõçÖÓéåÉ¢©ÃÀ¸¹¼¥ÑÁ¡\u008D.","BHI©\u0010"),0,false));
			statusLabel.Wrap = WrapMode.Word;

			vbox2.PackStart(statusLabel);

            itemsList = new ListView();
            itemsList.WidthRequest = 250;
            itemsList.HeightRequest = 80;

            itemsStore = new ListStore(textField, itemIdField);
            itemsList.DataSource = itemsStore;

            itemsList.Columns.Add(Decode("QG@Q",""), textField);

            itemsList.HeadersVisible = false;

            // SelectedRow is -1 when nothing is selected, so Remove is enabled exactly while a row
            // is selected.
            itemsList.SelectionChanged += (sender, e) => removeButton.Sensitive = itemsList.SelectedRow!=-1;

            vbox2.PackStart(itemsList, true);

            var hbox = new HBox();

            var openButton = new _x__x___xxx__x_xx___xxxx(___x__xx_x___xxx_x__xxx_.GetText(Decode("ÈúûÍÇÈ\u0098ð¥¥³¾\u0085¢\u0096\u0081\u0099vesuaDMZI->\"v\u001C\t\u0003\u001A\u001Eáý×øñÂÀÖû¢«\u00A0£³\u0090","+º×Î¥'r4"),0,false));

			hbox.PackStart(openButton);

			openButton.Clicked += OnOpenClicked;

			removeButton = new _x__x___xxx__x_xx___xxxx(___x__xx_x___xxx_x__xxx_.GetText(Decode("(\u001A\u001Bíçè¸ÐÅÅÓÞ¥\u0082¶¡¹\u0091\u0084\u0090\u0094AdmziM^B\u0016{/>74\u000C\u0007\u0015\u0014\nÄïðõÔÆÛ","öR»g¿\u008F\u000F"),0,false));
			hbox.PackStart(removeButton);
			removeButton.Sensitive = false;

			removeButton.Clicked += OnRemoveClicked;

			vbox2.PackStart(hbox);
        }

        void OnRemoveClicked(object sender, EventArgs e)
        {
			// The id is read on the UI thread before the task starts, so the background work never
			// touches the list view.
			var itemId = itemsStore.GetValue(itemsList.SelectedRow, itemIdField);
			
			// The removal runs on the thread pool. Its continuation runs on the captured UI
			// context and reloads only if the removal did not fault. The combined task is then
			// handed to EnableExceptionLogging.
			WelreLio._xx_xx__xx__xxxxx_x_xx__._xxxxxxxx__x_xxxx_x__xx_.EnableExceptionLogging(Task.Run(() =>
			{
				service.____xxx_xxxx___xx____xxx(itemId);
			}).ContinueWith((task) =>
			{
				if(!task.IsFaulted)
					LoadItems();
			}, TaskScheduler.FromCurrentSynchronizationContext()));
        }

        void LoadItems()
        {
            // The fetch runs on the thread pool, and the results are applied through the
            // synchronization context that is current at call time. This method must therefore be
            // called on the UI thread, because TaskScheduler.FromCurrentSynchronizationContext
            // throws InvalidOperationException when there is no context.
            Task.Run(() => service.__xx_xx_xxxxxxxxx_x__xxx().Data).ContinueWith((task) =>
            {
                // On failure the error is logged and the store is not cleared, so the previous
                // rows stay visible.
                if(task.IsFaulted)
                {
                    Log.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(task.Exception.ToString()));
                    return;
                }

				itemsStore.Clear();

				// A null result leaves the list empty and sets a different status message.
				if(task.Result!=null)
				{
					foreach(var item in task.Result.__x_x__x______x___xxx_x)
					{
						var row = itemsStore.AddRow();
						// Each row's text joins two item properties around a decoded separator.
						// The item id goes into itemIdField, which has no column, so
						// OnRemoveClicked can read it back.
						itemsStore.SetValue(row, textField, $"{item._x_x__x__x_xxxx_xxx_x__x}" + Decode("ÉÚ","_üER)nÚ") + item._x__xxx_xx_xx__x____xxx);
						itemsStore.SetValue(row, itemIdField, item._x_x_x_____x_x_xx_x_xxxx);
                    }

                    statusLabel.Text = ___x__xx_x___xxx_x__xxx_.GetText(Decode("\u008C¦·±\u008B\u008CÜ´`fnqxaSF\\2)/9\u001D\0\t\u001E\r\u0011òþºÓÇÅÀãÛ½¸","*£!ÙØz\u008BíÛ"),0,false);
                }
                else
                {
                    statusLabel.Text = ___x__xx_x___xxx_x__xxx_.GetText(Decode("","\t\u008E!£eùÝóöÜÅù"),0,false);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        void OnOpenClicked(object sender, EventArgs e)
        {
            // The replacement is made on the string taken from the service's Link value before it
            // is passed on with true; the window closes right after.
            _xxx____x___x____x_x__.__xx__xxxxx__x_x_x___x_(
                service.___x____xx_x_xx___x_xx_x(____x_xx_xx__xxxx___x_.___xx_xxx___xx___xx_x__.Link).String
                    .Replace(Decode("\u0013","E\u00AD\n6õ/"), Decode("\u0007\u001B\0","\u007F(\rmîí\u008Ch÷Ià\rGÅ`")),
                true);

            Close();
        }

        /// <summary>
        /// Same routine as ProfileListWindow.Decode; each class keeps its own private copy, so a
        /// change to one does not reach the other.
        /// </summary>
        static string Decode(string text, string key)
        {
            var code=(char)(key[0]+key[1]+key[2]+key[3]);

            var result=text.ToCharArray();

            for(int i=0;i<result.Length;i++)
                result[i]=(char)(result[i]^((code+i*7)%255));

            return new string(result);
        }

        /// <summary>
        /// A static logger created from a decoded name; LoadItems uses it to record fetch failures.
        /// </summary>
        static readonly WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx.ILogger Log = WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(Decode("ÆñÅåÜÔÕ\u00ADä\u0095½¬\u008D\u0099\u009B\u008B-Gpv~AHqC6,\"9?\t-\u0010\u0019îýáâîàÂÓÕ¯\u00A0",""));
    }
}
