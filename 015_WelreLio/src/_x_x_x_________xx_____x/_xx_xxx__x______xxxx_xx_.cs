/*
 * Lists the models of one connection, fetched by Guid in the constructor. LoadModels reads the
 * model list on a background task and fills the store and description label in a continuation on
 * the captured synchronization context. The selected-model button runs an action for the chosen
 * model off the UI thread and reloads the list only if that action did not fault. The done button
 * opens a URL derived from the connection and closes the form.
 */
using WelreLio._xx_x_xx_x_xx__x_x____xx;
using WelreLio.__x__x_xx____x______x_x_;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using System.Diagnostics.CodeAnalysis;
using Xwt;
using System;
using System.Linq;
using System.Threading.Tasks;
using static WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using static WelreLio.__x__x_xx_xx_xx___x__x_.__x_x_x_xxxx___xx___x_;


namespace WelreLio._x_x_x_________xx_____x
{
	using System;
	using System.Linq;
	using System.Threading.Tasks;
	using WelreLio._xx__xx__x_x_x___x__xxx_;
	using Xwt;

	/// <summary>
	/// Form listing the models of a connection
	/// </summary>
	public class _xx_xxx__x______xxxx_xx_ : _xxx__xxx___xx___x_xxx
	{
		// Static logger
		private static readonly WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger Logger = WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_.GetLogger(DecodeString("ÃöÀîÁÛ¨¦á\u0092¸\u0097\u0080\u0086\u0096q&BwsELW|83+'2\u0002\u00060\u001B\u001CéøúïÑíÙÖÒª«", "¤\u0086ýn$\u001Bdx"));

		// Connection data
		private readonly WelreLio.__x__x_xx____x______x_x_._x_xx_x____x__xxx_xxxx._x_xx__xxxxxx__x_x_x_xx connection;

		/// <summary>
		/// Assigned later in InitializeComponents than the selection handler that uses it; this
		/// works because that handler runs only on a later selection change.
		/// </summary>
		private Button selectedModelButton;

		// UI Components
		private ListView modelsList;

		private ListStore modelsStore;
		private Label descriptionLabel;

		// Connection identifier
		private Guid connectionId;

		// Data fields
		private readonly DataField<string> displayNameField = new DataField<string>();

		/// <summary>
		/// Stored but never shown; it carries the id passed to the connection's per-model call.
		/// </summary>
		private readonly DataField<Guid> modelIdField = new DataField<Guid>();

		/// <summary>
		/// Initializes a new instance of the form for the given connection
		/// </summary>
		public _xx_xxx__x______xxxx_xx_(Guid id)
		{
			connectionId = id;
			// The connection is resolved once, and all later loads and actions go through this
			// instance.
			connection = __x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x.___x_xxx___x_xx__xxxx(id);
			// The order matters because the LoadModels continuation writes to modelsStore and
			// descriptionLabel, which must already exist.
			InitializeComponents();
			LoadModels();
		}

		/// <summary>
		/// Initializes the UI components
		/// </summary>
		private void InitializeComponents()
		{
			Title = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("¦\u0080\u0091\u009B\u0091a#YzLHWR{=86(\u000F\t\u00037\u001Eçäç÷ÔÔ\u0080áÕ·¦´", ""), 0, false);
			// The outer box has no padding; the spacing comes from the inner box's 15 margin.
			Padding = 0;
			VBox content = new VBox();
			Content = content;

			// Main area
			VBox mainBox = new VBox();
			mainBox.Margin = 15;
			content.PackStart(mainBox);

			// Description label
			descriptionLabel = new __xx_xx___xx_xx__xx___(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("", ""), 0, false));
			descriptionLabel.Wrap = WrapMode.Word;
			mainBox.PackStart(descriptionLabel);

			// Models list
			modelsList = new ListView();
			modelsList.WidthRequest = 250;
			modelsList.HeightRequest = 80;

			// Create data store
			modelsStore = new ListStore(displayNameField, modelIdField);

			// Set up the ListView
			modelsList.DataSource = modelsStore;
			// Headers are hidden just below, so this column title is never shown.
			modelsList.Columns.Add(DecodeString("\u00A0\u0094\u0091a", "=Í¥>ý\u0010\u0008ÉA@%ýº"), displayNameField);
			modelsList.HeadersVisible = false;
			modelsList.SelectionChanged += (sender, e) =>
			{
				// SelectedRow is -1 when nothing is selected, which disables the button.
				selectedModelButton.Sensitive = modelsList.SelectedRow != -1;
			};

			mainBox.PackStart(modelsList, true);

			// Buttons
			HBox buttonBox = new HBox();
			_xxxx__xx_xx_x__x_x____x doneButton = new(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("", "H/0\u0081Òâ±0"), 0, false));
			buttonBox.PackStart(doneButton);
			doneButton.Clicked += OnDoneClicked;

			selectedModelButton = new _xxxx__xx_xx_x__x_x____x(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("CgtpLM\u001Fu^(,3>'\u0011\u0004\u0012\u000CëíÿÛÂËÀÃÓ°¸ü\u009D\u0089\u0094\u008D\u009A\u0092jnqmaDMZI->", "µ¤HdOÏºü$\u0097\u0087a"), 0, false));
			buttonBox.PackStart(selectedModelButton);
			selectedModelButton.Sensitive = false;
			selectedModelButton.Clicked += OnSelectedModelClicked;

			mainBox.PackStart(buttonBox);
		}

		/// <summary>
		/// Handles the click on the button for the selected model
		/// </summary>
		private void OnSelectedModelClicked(object sender, EventArgs e)
		{
			// The id is read on the UI thread before Task.Run, so the background lambda captures a
			// plain value instead of touching the store.
			Guid modelId = modelsStore.GetValue<Guid>(modelsList.SelectedRow, modelIdField);

			// The continuation runs on the context current at click time whether or not the action
			// failed, and it reloads the list only when the action did not fault.
			WelreLio.__x__x_xx_xx_xx___x__x_.__xxxx___xxxx__xx_xxx__.EnableExceptionLogging(
				Task.Run(() =>
				{
					connection.____x_x__x_x_x_xxxx(modelId);
				})
				.ContinueWith(task =>
				{
					if (!task.IsFaulted)
					{
						LoadModels();
					}
				},
				TaskScheduler.FromCurrentSynchronizationContext()));
		}

		/// <summary>
		/// Loads the models of the connection
		/// </summary>
		private void LoadModels()
		{
			// Reading Data inside Task.Run keeps the wait off the UI thread. The continuation uses
			// the synchronization context current when LoadModels is called, because it updates UI
			// objects.
			Task.Run(() => connection._xx___x_x_x_x_x_x_xx_x().Data)
				.ContinueWith(task =>
				{
					if (task.IsFaulted)
					{
						// On a fault, the exception text is logged with 99, and the store and
						// label keep their previous contents.
						Logger.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(task.Exception.ToString()), 99);
						return;
					}

					// Clear the store before repopulating
					modelsStore.Clear();

					// Populate the list with all available models
					WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx_x__xx__xxx_xx___xxx models = task.Result;
					// Because the store was cleared just above, a null result leaves the list
					// empty and shows the alternate label text.
					if (models != null)
					{
						foreach (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx_x__xx__xxx_xx___xxx._x_xx__x_xxxxxx___xx apiModel in models.__xx__xx_x_x_xxx___x_x__)
						{
							int row = modelsStore.AddRow();
							// The display text joins one model member, a decoded separator and a
							// second member; the model id goes only into the hidden column.
							modelsStore.SetValue(row, displayNameField, string.Concat($"{apiModel.__x__x_x___x_x___x___}", DecodeString("56", "gÞõÒ{p\u0092/HSù2°\u00ADBØ\u008A\u0080"), apiModel.__xxxxxxxx_x__x__xxxx_x_));
							modelsStore.SetValue(row, modelIdField, apiModel._______xxxx_xxx___xx___);
						}

						descriptionLabel.Text = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("BduwMN\u001Ez_+-4?$\u0010\u001B\u0013\u000FêêþØÃÄÁÀÒ·¹ÿ\u0090º\u008A\u009D\u00A0\u009E{~", "R¾R¢\u0081r"), 0, false);
					}
					else
					{
						descriptionLabel.Text = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("ðÒ£¥¿°ð¤\u008F\u0090\u0095wgd9]JY_^\u000F';\u00152\n\u0005\u0017\u001AôÓáÆùÑÜÔÊ", "eYÂ3ç îiª!uØù,"), 0, false);
					}
				},
				TaskScheduler.FromCurrentSynchronizationContext());
		}

		private void OnDoneClicked(object sender, EventArgs e)
		{
			// Takes the string for enum value 1 from the connection, replaces one decoded
			// substring with another, opens the result and then closes the form.
			___x_xx___xxxxxxx__x_x_.OpenUrl(connection.____x_x_x__x___xx____x((WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x__xx_xxxxxx_xxxx____)1).String.Replace(DecodeString("Z", ""), DecodeString("#?$", "0Bg,ÓwB\u0092")), true);

			// Close the dialog
			Close();
		}

		/// <summary>
		/// Decodes an embedded string
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			// Same decoding as the other form: the seed is the sum of the first four key
			// characters, and each character is XORed with (seed + index * 7) % 255.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}
	}
}
