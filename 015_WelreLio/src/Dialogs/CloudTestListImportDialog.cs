/*
 * Fetches the cloud test lists linked to one local test list on a worker thread, shows them in a
 * single-column list, and imports the selected one. The constructor builds the widgets before
 * starting the load, because the load's continuation writes to `_listStore` and `_statusLabel`.
 * Loading and importing both run the service call off the UI thread and continue on the
 * synchronization context captured at call time. A successful import triggers a fresh load. A
 * third button opens a site address in the browser and closes the dialog.
 */
using System;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Cloud;
using WelreLio.Core.Cloud;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Dialogs
{
    public class CloudTestListImportDialog : BaseDialog
    {
        /// <summary>
        /// Obtained once from the test list id in the constructor and shared by the load, import
        /// and website handlers.
        /// </summary>
        private readonly CloudTestListService _cloudService;
        private readonly Guid _testListId;
        private Button _importButton;
        private ListView _listView;
        private ListStore _listStore;
        private Label _statusLabel;
        /// <summary>
        /// Holds each row's display text; `_idField` holds the cloud Guid that import passes to the
        /// service.
        /// </summary>
        private DataField<string> _nameField = new DataField<string>();
        private DataField<Guid> _idField = new DataField<Guid>();

        private static readonly ILogger Logger = LogManager.GetLogger(Decode("rEQy0(99p!\t\0\u0011õçÿ¸ÐÅÅÓÞ¥\u0082¶¡¹\u0091\u0084\u0090\u0094AdmziM^B|V'!;<", "e5\u0010\u0019/%\x0012\x000bÜáâùõçÞ¬¤®"));

        public CloudTestListImportDialog(Guid testListId)
        {
            _testListId = testListId;
            _cloudService = AppServices.TestLists.GetCloudService(testListId);

            BuildUi();
            LoadCloudTestLists();
        }

        /// <summary>
        /// Reversible XOR transform: applying it twice with the same key restores the input, and
        /// the output has the same length as `value`.
        /// </summary>
        private static string Decode(string value, string key)
        {
            // Sum of the first four key characters; the cast to char keeps only the low 16 bits of
            // the sum.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            var array = value.ToCharArray();
            for (var i = 0; i < array.Length; ++i)
            {
                // `%` binds tighter than `^`, so the mask is `(seed + i*7) % 255`, always 0..254;
                // for seed 300 and i = 2 the mask is 314 % 255 = 59.
                array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
            }

            return new string(array);
        }

        private void BuildUi()
        {
            Title = Localizer.GetText(Decode("'!", "íOd\u009E°$»"), 0, false);
            Padding = 0;

            var vBox = new VBox();
            Content = vBox;

            var textVBox = new VBox
            {
                Margin = 15,
            };
            vBox.PackStart(textVBox);

            _statusLabel = new DialogLabel(Localizer.GetText(Decode("eANZR#e\u001F8\u000E\u0006\t\u00109ûþôêñÇÁõØ¡¦¥¹ª\u0096Â¿\u0095cmyyy", "4o\u001Bbî"), 0, false))
            {
                Wrap = WrapMode.Word,
            };
            textVBox.PackStart(_statusLabel);

            _listView = new ListView
            {
                WidthRequest = 250,
                HeightRequest = 80,
            };

            _listStore = new ListStore(_nameField, _idField);
            _listView.DataSource = _listStore;
            _listView.Columns.Add(Decode("dPUZ", "ʼ̧"), _nameField);
            _listView.HeadersVisible = false;
            // `SelectedRow` is -1 when nothing is selected, so import can only be clicked with a
            // row chosen.
            _listView.SelectionChanged += (_, __) =>
            {
                _importButton.Sensitive = _listView.SelectedRow != -1;
            };
            textVBox.PackStart(_listView, true);

            var hBox = new HBox();

            var okButton = new DialogButton(Localizer.GetText(Decode("\u000E893\t\nZ6ãçñðûàÔÇß³¦®º\u009C\u0087\u0088\u009D\u008Co||8^KE\\\\#3\t:3\u0004\u0006\u00149\u001CåâáõÖ", "èFs§j!\u0080\u008D"), 0, false));
            hBox.PackStart(okButton);
            okButton.Clicked += OnOpenWebsiteClicked;

            _importButton = new DialogButton(Localizer.GetText(Decode("\u0014>?\t\u0003\u0014TÌéá÷úÁîÊÍ¥µ\u00A0´°¢\u0089\u0092\u0097uizf2gCB[P(#18\u0016(\u0013\u0014\u0011ðâç", "ȷїĦŤώϽ¼͗֏ʗĈ"), 0, false));
            hBox.PackStart(_importButton);
            _importButton.Sensitive = false;
            _importButton.Clicked += OnImportClicked;

            textVBox.PackStart(hBox);
        }

        private void OnImportClicked(object sender, EventArgs e)
        {
            // The id is read on the UI thread before the worker starts, while the selection is
            // still current.
            var testListGuidInCloud = _listStore.GetValue(_listView.SelectedRow, _idField);

            TaskLoggingExtensions.EnableExceptionLogging(Task.Run(() =>
            {
                _cloudService.ImportTestList(testListGuidInCloud);
            }).ContinueWith(task =>
            {
                // On failure the list is not reloaded and stays as it was.
                if (task.IsFaulted)
                {
                    return;
                }

                LoadCloudTestLists();
            }, TaskScheduler.FromCurrentSynchronizationContext()));
        }

        private void LoadCloudTestLists()
        {
            // `TaskScheduler.FromCurrentSynchronizationContext` throws if the calling thread has
            // no synchronization context, so this must be called from the UI thread.
            Task.Run(() =>
            {
                return _cloudService.GetCloudTestLists().Data;
            }).ContinueWith(task =>
            {
                // A failed fetch is logged and leaves both the list and the status text unchanged.
                if (task.IsFaulted)
                {
                    Logger.Write(LogMessage.Create(task.Exception.ToString()), 99);
                    return;
                }

                // Clearing before the null check means a null result leaves the list empty, not
                // stale.
                _listStore.Clear();

                var cloudTestLists = task.Result;
                if (cloudTestLists == null)
                {
                    _statusLabel.Text = Localizer.GetText(Decode("", "~3}Å\tÚ=§"), 0, false);
                    return;
                }

                foreach (var item in cloudTestLists.Items)
                {
                    var row = _listStore.AddRow();
                    // Display text is the item count, a decoded separator, then the name.
                    _listStore.SetValue(row, _nameField, $"{item.ItemCount}" + Decode("åÆ", "\u0006´v®¹5ui\r") + item.Name);
                    _listStore.SetValue(row, _idField, item.Id);
                }

                _statusLabel.Text = Localizer.GetText(Decode("", ""), 0, false);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void OnOpenWebsiteClicked(object sender, EventArgs e)
        {
            // One substring of the site address is replaced before it is opened; the dialog closes
            // straight after.
            Browser.Open(_cloudService.GetUrl(CloudLink.Website).String.Replace(Decode("'", "ðùÕF¹\u001BÄ\u001C\u008F±yó\u0019ª¯ä"), Decode("", "\u009F¢lt\\\u000E")), true);
            Close();
        }
    }
}
