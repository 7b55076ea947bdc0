/*
 * Builds a fixed-size dialog that shows the brain's icon, its name as a heading, and labelled rows
 * of details, statistics and storage figures. Most rows are filled at once, while rows fed by a
 * value provider first show the shared loading text and are filled later through the UI thread.
 * The three count callbacks store their results in fields and call UpdateRatio, which fills the
 * ratio label once all three counts have arrived. The icon is loaded separately without being
 * awaited, so the dialog can open before the image appears.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Sys;
using WelreLio.Sys.Results;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Controls {
	// Dialog showing various info about the software.

	public class AboutDialog : DialogBase {

		public Guid BrainId { get; private set; }
		/// <summary>
		/// Each count stays at -1 until its query returns; UpdateRatio reads -1 as "not loaded
		/// yet".
		/// </summary>
		private long thoughtCount = -1;
		private long linkCount = -1;
		private long attachmentCount = -1;

		private VBox infoBox;
		private Brain brain;
		private ImageView iconView;
		/// <summary>
		/// Used both for the size requested for the image view and for scaling the loaded image.
		/// </summary>
		private const int IconSize = 100;
		private WelreLio.Client.Storage.CoreAccessor coreAccessor;
		private BrainSession session;
		private string loadingText;
		private Label ratioLabel;

		public AboutDialog(BrainSession brainSession) {
			BrainId = brainSession.Brain.Id;
			session = brainSession;
			brain = brainSession.Brain;
			coreAccessor = brainSession.Brain.CoreAccessor;
			// Must be set before BuildContent runs, because every pending row and the ratio label
			// start out showing this text.
			loadingText = Localization.GetText(Unscramble("[xWXS^%i\r40\0\u001F\u001D\u0019\u000Bïãó", ""));
			BuildContent();
		}

		private void BuildContent() {

			Title = Localization.GetText(Unscramble("", "\u008BBØ«)\\\r\u0096"));
			Width = 500;
			Height = 320;
			Padding = 0;
			HBox mainBox = new(){
			    Margin = 15
			};
			Content = mainBox;

			iconView = new ImageView(){};
			iconView.WidthRequest = iconView.HeightRequest = IconSize;
			iconView.VerticalPlacement = WidgetPlacement.Start;
			// Not awaited; the icon is set later on the UI thread, and a missing or unreadable
			// file leaves the view empty.
			LoadIconAsync();

			mainBox.PackStart(iconView);

			infoBox = new(){
			    Spacing = 0,
			    MarginLeft = 5
			};
			mainBox.PackStart(infoBox);

			AddHeading(session.Brain.Name, true);

			// The date and time come from when the dialog is built, not from the brain.
			AddRow(Unscramble("", "³ô\u0014\u0001ñÈ{"), WelreLio.Sys.Localization.FormatDateTime(DateTime.Now, true, true, true, true));
			Label idLabel = AddRow(Unscramble("\u0004?8<", ""), BrainId.ToString());

			// Clicking the id value copies its text to the clipboard.
			idLabel.ButtonReleased += (sender, e) => {
				ClipboardHelper.CopyLabelText(idLabel);
			};

			AddRow(Unscramble("ïÅÒÙÓ\u008F©", ""), Platform.BrainInfo.GetClientName(brain.Settings.ClientType) + Unscramble("#", "YqjÖ\rM") + Platform.BrainInfo.GetClientVersion(brain.Settings.ClientType, brain.Id));

			// Single throws unless exactly one release matches both the brain's edition and its
			// client type.
			ReleaseHistory.Release release = System.Linq.Enumerable.Single(Platform.BrainInfo.Releases, (ReleaseHistory.Release candidate) => candidate.Edition == brain.Settings.Edition &&
			                                                                                                candidate.ClientType == brain.Settings.ClientType);

			string releaseDate;
			// DateTime.MinValue marks a release with no known date, which shows a localized
			// fallback text instead.
			if (release.ReleaseDate != DateTime.MinValue) {
				releaseDate = WelreLio.Sys.DateFormatter.FormatDate(release.ReleaseDate.ToLocalTime(), true);
			} else {
				releaseDate = Localization.GetText(Unscramble("ù\u00ADª¾¶\u0087É½\u008C\u0092g%\\|VB\\", "4\rè\u0093«\u001B\u0002,|"));
			}

			AddRow(Unscramble("\u000B/&(0\u0013\u001F\u001B;çùñ", ""), releaseDate, true);

			AddSectionHeader(Unscramble("\t\u000C\u0004\u0007\u001EèóýÔòÇæØÖÔµ", "jû Ö7"), false);

			// Each converter stores its count before calling UpdateRatio, so the final callback to
			// arrive sees all three values, whatever order they come in.
			AddRow(Unscramble("", ""), () => coreAccessor.CountThoughts(BrainId), count => {
				thoughtCount = count;
				UpdateRatio();
				return count.ToString(Unscramble("\u007F\u0008", "P\u008C»\u0098¹W@"));
			});
			AddRow(Unscramble("pR6,=-\u0014\u0002\0!\u0014ìÿöðëÕ", "|úíÐA"), () => coreAccessor.CountLinks(BrainId), count => {
				linkCount = count;
				UpdateRatio();
				return count.ToString(Unscramble("æ\u009F", "=ýöv"));
			});
			AddRow(Unscramble("", "+3Ê£\u0011©¼"), () => coreAccessor.CountAttachments(BrainId), count => {
				attachmentCount = count;
				UpdateRatio();
				return count.ToString(Unscramble("C$", "iÈ5¥4¶<"));
			});

			// The ratio label is built directly rather than through a provider row, because
			// UpdateRatio fills it from the three counts above.
			ratioLabel = new TextLabel(loadingText);

			AddRow(Unscramble("\u008D¡¡½®´\u008E\u0080\u00ADigzquP", "âa¿½ J\u000C'\u009B\u0083"), ratioLabel, true);

			AddSectionHeader(Unscramble("", "\u0005Í\u001A¯:ý\u0099`Èw8Á-}L\u0092}x»"), false);

			// These type and tag counts are read right away and go through the int overload, so
			// they never show the loading text.
			AddRow(Unscramble("ÂõËÞÕÑ´\u0093·¥¹\u0090", "ÉäV\u0091ùbêâR¨Ô\u0008µ<T"), session.GetThoughtTypes().GetAll().Count);
			AddRow(Unscramble("·jdzLfVHG", "Ë\u000Bý'0Z+äy"), session.GetLinkTypes().GetAll().Count);
			AddRow(Unscramble("Ýñðí", "íÂÓ\u0005Y:"), session.GetTags().GetAll().Count);

			AddSectionHeader(Unscramble("\u00160\u0012\u0008\u0007:ìíÑãêÄÏÛ×¤¦»¥", ""), false);

			AddRow(Unscramble("\u0002<.\u0004\u001B", "ë\u008B*ªè×"), () => coreAccessor.CountEvents(BrainId));
			AddRow(Unscramble("&\u0018\táùüøÌáÇÙÙ°", "¸!\u0096þß"), () => coreAccessor.CountNotes(BrainId));
			AddRow(Unscramble("|R7/#6>\n+\u001B\u0017æìâä", ""), () => coreAccessor.CountEntriesOfKind(BrainId, WelreLio.Sys.Model.EntryKind.Note));
			AddRow(Unscramble("Y[^TJQ'!\u00122\u000E\u000C\u0003", "Ð¾\u009Eí\"\u0087Ø"), () => coreAccessor.CountEntriesOfKind(BrainId, WelreLio.Sys.Model.EntryKind.InternalFile));
			AddRow(Unscramble("", "\u0007c<\u00ADÐ¼ÀY³\u0016"), () => coreAccessor.CountEntriesOfKind(BrainId, WelreLio.Sys.Model.EntryKind.Image));
			AddRow(Unscramble("0\u000B\u00170êäúë", ""), () => coreAccessor.CountEntriesOfKind(BrainId, WelreLio.Sys.Model.EntryKind.ExternalFile));
			AddRow(Unscramble("óÊ³®©»¹\u0087£\u0092\u0097nt", "\u009AD©*õ.i"), () => coreAccessor.CountEntriesOfKind(BrainId, WelreLio.Sys.Model.EntryKind.WebLink));
			// Both size rows pass their raw long value through the platform's native file-size
			// formatter.
			AddRow(Unscramble("", "oxûñè"), () => coreAccessor.GetDatabaseSize(BrainId), size =>
			                                                                                                                                          Platform.Services.Get<INativeClientUtilities>().FormatFileSize(size));
			AddRow(Unscramble("+\n\u001F\u00198ìàöéòÁÕÓ", "\u000B9WÆ[ÛÐà"), () => coreAccessor.GetFilesSize(BrainId), size =>
			                                                                                                                                                                                                                                                                                                                                                 Platform.Services.Get<INativeClientUtilities>().FormatFileSize(size));
		}

		private void AddSectionHeader(string section, bool large = false) {
			// The localization key is a fixed prefix followed by the section text.
			AddHeading(Localization.GetText(Unscramble("wS $ 1s7\u001F\u0013\réôúüÿÐ\u0084", "\u0093\u001A¹ËÅZÛÔ~") + section), large);
		}

		/// <summary>
		/// Turns a loaded count into the text shown in its row.
		/// </summary>
		delegate string NumToStringConverter(long value);

		/// <summary>
		/// Builds a key from the sum of the first four seed characters, then XORs each character
		/// with (key + i * 7) % 255, where i is its position. The seed must therefore hold at least
		/// four characters.
		/// </summary>
		private static string Unscramble(string text, string seed) {
			char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
			}
			return new string(chars);
		}

		private void AddHeading(string text, bool isTitle) {

			Label headingLabel = new TextLabel(text);

			// Title headings are 15pt bold; section headings are bold with a 10-pixel top gap.
			if (isTitle) {
				headingLabel.Font = headingLabel.Font.WithSize(15).WithWeight(FontWeight.Bold);
			}
			else {
				headingLabel.Font = headingLabel.Font.WithWeight(FontWeight.Bold);
				headingLabel.MarginTop = 10;
			}

			infoBox.PackStart(headingLabel);
		}

		private void UpdateRatio() {

			if (thoughtCount != -1) {
				if (attachmentCount != -1) {
					if (linkCount != -1) {
						// Divides attachments by the sum of thoughts and links as a float, so 30
						// attachments, 100 thoughts and 50 links give 0.2. If both thoughts and
						// links are zero, float division yields NaN or infinity instead of
						// throwing.
						ratioLabel.Text = ((float)attachmentCount / (thoughtCount + linkCount)).ToString(Unscramble("\u0018o", "æ4ÂxXáØr"));
					}
				}
			}
		}

		private void AddRow(string name, Func<object> valueProvider, NumToStringConverter converter = null) {

			// The row appears at once with the loading text, and the callback below replaces it.
			var valueLabel = AddRow(name, loadingText);

			// Task.Run only queues the Application.Invoke call, so the provider itself runs inside
			// the UI-thread callback, not on the pool thread.
			WelreLio.Threading.TaskUtilities.EnableExceptionLogging(Task.Run(new Action(delegate {

				Application.Invoke(new Action(delegate {

					object result = valueProvider.Invoke();

					bool hasValue;
					long number;

					// Only Maybe<int> and Maybe<long> are accepted. An int result is widened to
					// long, and any other result type throws.
					if (result is Maybe<int>) {
						var intResult = result as Maybe<int>;
						hasValue = intResult.HasValue();
						number = intResult.Item;
					} else if (result is Maybe<long>) {
						var longResult = result as Maybe<long>;
						hasValue = longResult.HasValue();
						number = longResult.Item;
					} else {
						throw new Exception(Unscramble("", "¬vÜ½Y!'±±9=ù"));
					}

					if (result != null && hasValue) {
						string text;
						if (converter == null) {
							text = number.ToString(Unscramble("W\u0010", "ò#Ñ1\u0087S"));
						} else {
							text = converter(number);
						}

						valueLabel.Text = text;
					} else {
						valueLabel.Text = "";
					}

				}), true);
			})));

		}

		private Label AddRow(string name, int value) {
			return AddRow(name, value.ToString(Unscramble("y\u000E", "¢Fdéü»Ë[ò/g\u00050\u00A0D¶")));
		}

		private Label AddRow(string name, float value) {
			return AddRow(name, value.ToString(Unscramble("ä\u0083", "§oS@vº¡ozð\u009DV3\u0082")));
		}

		private Label AddRow(string name, string value, bool nameFirst = true) {
			var valueLabel = new TextLabel(value);
			AddRow(name, valueLabel, nameFirst);
			return valueLabel;
		}

		/// <summary>
		/// With nameFirst, the caption takes 120 pixels followed by the value. Otherwise the value
		/// comes first, right-aligned in 120 pixels, followed by a 300-pixel caption.
		/// </summary>
		private void AddRow(string name, Label valueLabel, bool nameFirst) {

			HBox row = new(){
			    Spacing = 0
			};

			if (!nameFirst) {
				valueLabel.WidthRequest = 120;
				valueLabel.TextAlignment = Alignment.End;
				row.PackStart(valueLabel);
			}

			// The caption is looked up through localization, with the row name appended to a fixed
			// prefix.
			var caption = Localization.GetText(Unscramble("", "") + name);

			if (nameFirst) {
				// Only name-first captions get this suffix.
				caption += Unscramble("\u0011", "");
			}

			row.PackStart(new TextLabel(caption){
			    WidthRequest = nameFirst ? 120 : 300
			});

			if (nameFirst) {
				row.PackStart(valueLabel);
			}

			infoBox.PackStart(row);

		}

		private async Task LoadIconAsync() {

			string iconPath = await Platform.BrainInfo.GetIconPathAsync(brain);

			var path = iconPath;
			// The file check and image loading run on the UI thread because they set the image
			// view directly.
			Application.Invoke(new Action(delegate {
				Xwt.Drawing.Image icon = null;

				if (File.Exists(path)) {
					try {
						// An unsupported image format is caught and leaves the view without an
						// image; other exceptions are not caught here.
						icon = Platform.ImageLoader.Load(path, -1, -1);
					} catch (NotSupportedException) {
						// keep no image
					}
				}

				if (icon != null) {
					// The image is scaled to IconSize before display.
					iconView.Image = icon.WithSize(IconSize);
				}
			}), true);
		}
	}
}
