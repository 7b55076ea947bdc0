/*
 * Builds a canvas that lets the user create a new attachment from a template. Depending on a
 * static flag, it shows either a tab set or a message bar with a label and a button; the tab set
 * holds an optional secondary panel and a list of templates. The template list, its rows and the
 * last seen directory listing are static and shared by every instance, so the static refresh
 * method must run on the UI thread before the list view shows current rows. Clicking a template
 * row copies that template into a new GUID-named folder, registers the copy through brain as an
 * attachment of the current source, and then queues a delayed follow-up call once a request for
 * the source completes. Layout is redone after every setup call and whenever the bounds change.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Text;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx;
using WelreLio._xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_;
using WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx;
using WelreLio._xxxx__xxx_x___x__xx_xx.__x__xx_x__xx_x____x__x;
using WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__;
using WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.__x__x_xxx__xx_xx_xxxxx;
using WelreLio._xxx__xxxxxx___xx____xx;
using WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x._xx_x__xx__x___x_xxxxxx;
using WelreLio._x_xxx__xx_xxx___;
using static WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__;
using WelreLio._x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___;
using WelreLio._x_xxx__xx_xxx___._xxxxx_xxxxx__xxx_x____x;
using WelreLio._x_xxx__xx_xxx___._xxxxx_xxxxx__xxx_x____x._xxx_x_xx_x_x__xxxxx__x;
using WelreLio._x_xxx__xx_xxx___._x_xxx__xxxxx___x_xx;
using WelreLio._x_xxx__xx_xxx___._x_xxx__xxxxx___x_xx.____xx___x_xx____x_x__________;
using WelreLio._x_xxx__xx_xxx___._x_xxx__xxxxx___x_xx._______x______x;
using WelreLio._x_xxx__xx_xxx___._x_xxx__xxxxx___x_xx._______x______x.__x_x_xx___x_x;
using WelreLio._x_xxx__xx_xxx___._x_xxx__xxxxx___x_xx._xx_xx_x__x_xx__x__xx__;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx___x_____x___x_x_x_;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx___x_____x___x_x_x_.___xx___x_xx_xx_x__x__x;
using WelreLio._x_xxx__xx_xxx___.__x_xx___xxxxxx_;
using WelreLio._x_xxx__xx_xxx___._xx__x_x_xx_xxxx____x_xx_;
using WelreLio._x_xxx__xx_xxx___._xx__x_x_xx_xxxx____x_xx_._xx_____x_xxxxxxx__;
using WelreLio._x_xxx__xx_xxx___._x_x__x___xxx_x__xx_xx;
using WelreLio._x_xxx__xx_xxx___._xxxx_x_____x__xx___x_;
using WelreLio._x_xxx__xx_xxx___._xxxx_x_____x__xx___x_._x_xxx__x______xxx_x__x__;
using WelreLio._x_xxx__xx_xxx___._x____x_____x__xx_xx_x;
using WelreLio._x_xxx__xx_xxx___._x____x_____x__xx_xx_x.___xx_x_x___xxxx__xxxx__;
using WelreLio._x_xxx__xx_xxx___._x_x_xxxxx__xxx_x__x_x;
using WelreLio._x_xxx__xx_xxx___._x_xxx_xx_xxx_xx__;
using WelreLio._x_xxx__xx_xxx___._x____xxx_x_x_;
using WelreLio._x_xxx__xx_xxx___._x_x__xx_xxxxx______xxx;
using WelreLio._x_xxx__xx_xxx___.ServiceResults;
using WelreLio._x_xxx__xx_xxx___.ServiceResults._xx_xx_______xx___xx_x__;
using WelreLio._x____x_xx_xxxx__x_____x___;
using WelreLio._x____x_xx_xxxx__x_____x___.___x____x_____x_xxx_;
using Xwt;
using Xwt.Drawing;
using File = System.IO.File;
using Path = System.IO.Path;
using WelreLio._x_xxx__xx_xxx___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._x_xxx__xxxxx___x_xx._______x______x.__x_xxxx___x___xx__x;
using WelreLio._x_xxx__xxxxx___x_xx._xxx______x_xxx_xxx__x_._______x_x_x_xx_x_x;
using WelreLio._x_xxx__xx_xxx___._xxxx_xxx____xx_xxxx;
using WelreLio._x_xxx__xx_xxx___._xxxx_xxx____xx_xxxx.___x_xx__xxxxxxxxxx___x_x_;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx___x_____x___x_x_x_.____xx_xxx___x__x__xx_xx;
using WelreLio._x_xxx__xx_xxx___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___;
using WelreLio._x_xxx__xx_xxx___.__xxx_xx_xx_xx__x_x__xx_._xx_x___x_xx___x_x_x_xxx;
using WelreLio._____x__xxxx__x___xx_x_;
using WelreLio._____x__xxxx__x___xx_x_._________x___xxxxx_x_x_;
using WelreLio._____x__xxxx__x___xx_x_._______x_____x_xx___x_;
using WelreLio._____x__xxxx__x___xx_x_._x___x_x_____x_x__x___x__x;
using WelreLio._____x__xxxx__x___xx_x_._x___x_x_____x_x__x___x__x._xxxx__xxx_x___x__xx_x___;
using WelreLio._x_xxx__xx___xxxxxx_x_x_;
using WelreLio._x_xxx__xx___xxxxxx_x_x_.__xx___x___x_xxx;
using WelreLio._x_xxx__xx___xxxxxx_x_x_.__xx___x___x_xxx._xx_x_x__xxxxxx__xxxx_;
using WelreLio._x_xxx__xx___xxxxxx_x_x_.__xx___x___x_xxx._xx_x_x__xxxxxx__xxxx_._x_x_x__x_x_x____x____xxx__;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__x_xx_x_xxxxxxx_xx___;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__x_xx_x_xxxxxxx_xx___.___xx____x___x_xxxx_x;
namespace WelreLio._xxx__xxxxxx___xx____xx;

public class __xx____xx__x___xxxx__x_ : Canvas
{
	/// <summary>
	/// Set on the first build; the setup method also rebuilds while the selected tab is no wider
	/// than MinimumWidth.
	/// </summary>
	private bool isBuilt;

	private WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x._xx_x__xx__x___x_xxxxxx secondaryPanel;

	private WelreLio._xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_ brain;

	private _x_x_x_x___xx_x__xx_x___ controller;

	/// <summary>
	/// Source given to the most recent setup call; CreateFromTemplate takes the new file's name and
	/// the target Id from it.
	/// </summary>
	private WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.IAttachmentSource attachmentSource;

	/// <summary>
	/// Same value as the literal width request given to the tab set when it is built.
	/// </summary>
	public const int _xx___x_x__x_x___x____xx = 450;

	private const double MinimumWidth = 60.0;

	private _x__x_xxx______xx_x_xx tabs;

	private const int IconSize = 16;

	/// <summary>
	/// Static, so each build replaces the single list view that OnListButton reads for every
	/// instance.
	/// </summary>
	private static ListView listView;

	/// <summary>
	/// Loaded lazily by the first FillStore call and reused afterwards.
	/// </summary>
	private static Xwt.Drawing.Image defaultIcon;

	private HBox messageBox;

	/// <summary>
	/// Invoked after a template row is selected and before the file is created from it.
	/// </summary>
	private Action onTemplateChosen;

	private EventHandler templateChanged;

	private static readonly WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger Log;

	/// <summary>
	/// Set before the directory is created, so a failing CreateDirectory is not retried by later
	/// refreshes.
	/// </summary>
	private static bool directoryEnsured;

	/// <summary>
	/// Becomes true after the first FillStore; on non-Windows systems, template icons are loaded
	/// only during that first fill.
	/// </summary>
	private static bool iconsLoaded;

	/// <summary>
	/// Rows in store follow this list's order, and OnListButton finds a row's template again by its
	/// name.
	/// </summary>
	private static List<__xxxxx__x_x_x_x___xxx_x> templates;

	private static DataField<Xwt.Drawing.Image> iconField;

	private static DataField<string> nameField;

	private static DataField<string> extensionField;

	/// <summary>
	/// Static store with icon, name and extension columns, shared by every list view this class
	/// creates.
	/// </summary>
	private static ListStore store;

	/// <summary>
	/// Concatenated template directory listing from the last check; null until the first check, so
	/// that first check always counts as a change.
	/// </summary>
	private static string lastListing;

	/// <summary>
	/// Lock object for the static refresh method, which reads and replaces the shared template
	/// state.
	/// </summary>
	private static object syncRoot;

	/// <summary>
	/// Returns the widget of the second tab only when it is of the panel type; it returns null
	/// before the first build, with fewer than two tabs, or when that widget has another type.
	/// </summary>
	public WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x._xx_x__xx__x___x_xxxxxx _x__x_x_xxxxx__x_xxxxxx_
	{
		get
		{
			if (tabs == null)
			{
				return null;
			}
			if (tabs.___xxx_xx_xx_x_x_x_x_x__().Count >= 2)
			{
				Widget widget = tabs.___xxx_xx_xx_x_x_x_x_x__()[1].___x_xx__xx_xxxx_xx__x;
				if (widget is WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x._xx_x__xx__x___x_xxxxxx)
				{
					return widget as WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x._xx_x__xx__x___x_xxxxxx;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Only stores its arguments and sets the margin; the tabs and message bar are built later by
	/// the setup method.
	/// </summary>
	public __xx____xx__x___xxxx__x_(WelreLio._xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_ brain, _x_x_x_x___xx_x__xx_x___ controller, Action onTemplateChosen)
	{
		this.brain = brain;
		this.controller = controller;
		this.onTemplateChosen = onTemplateChosen;
		base.Margin = 20.0;
	}

	protected override void OnBoundsChanged()
	{
		UpdateLayout();
	}

	/// <summary>
	/// Builds the child widgets when needed, records the source, and then chooses between the tab
	/// set and a message bar based on a static flag. The message bar gets a label, whose text
	/// depends on whether brain returns any items for the source, and a button.
	/// </summary>
	public void _x_x_____xxxxx_x__xx__x_(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.IAttachmentSource source, bool preferSecondary)
	{
		// Short-circuit evaluation matters: on the first call tabs is still null, and the width
		// test is only reached once isBuilt is true.
		if (!isBuilt || tabs._xxxx_xx___x__x__xxx_x_.Bounds.Width <= MinimumWidth)
		{
			isBuilt = true;
			__x__x___x_xx_x__xxx__x_.__xxx_x_x_xxxx_x_x__(this);
			messageBox = new HBox();
			AddChild(messageBox);
			tabs = new _x__x_xxx______xx_x_xx();
			tabs.__x_x__xx_x__xx_x = true;
			tabs.WidthRequest = 450.0;
			tabs.ExpandVertical = true;
			AddChild(tabs);
			_x_x_xxxxxxx_x_xx_____xx secondaryTab = null;
			// The secondary tab is added only when the static object exists and its member differs
			// from the given constant value; the Guid is then read from that member.
			if (______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_ != null && ______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_._xx___xx__x_xx__x_______ != WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.__xx_xxxxx_x______x__._x__xxx_xxxx___x_x__xxxx)
			{
				Guid value = ______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_._xx___xx__x_xx__x_______.Value;
				secondaryPanel = new WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x._xx_x__xx__x___x_xxxxxx(-1, true, true, value);
				secondaryTab = tabs.__x_x__x_xx____xxxxxxx(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("çÄÜÍ¥©º\u0083µ\u0086\u009Dß¹dc \\rAEI", "ç\u008B¡\u008F§ûºD¬Ü/\u00A0"), 0, false), secondaryPanel);
			}
			listView = new ListView();
			// The list tab is added after any secondary tab, and its single column shows the icon
			// and name fields of the shared store.
			_x_x_xxxxxxx_x_xx_____xx listTab = tabs.__x_x__x_xx____xxxxxxx(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "Í\u001D+ÔD\u00ADîµ"), 0, false), listView);
			listView.HeadersVisible = false;
			listView.DataSource = store;
			listView.Columns.Add("", iconField, nameField);
			// Both press and release are routed to the same handler, which marks each event as
			// handled.
			listView.ButtonPressed += OnListButton;
			listView.ButtonReleased += OnListButton;
			// With preferSecondary but no secondary tab, the list tab is selected instead.
			tabs._xxxx_xx___x__x__xxx_x_ = ((preferSecondary && secondaryTab != null) ? secondaryTab : listTab);
		}
		attachmentSource = source;
		if (__x__x_xx__x_x_xx___x_x._xxxx_x__xxxx___x_x_x_xx)
		{
			tabs.Visible = true;
		}
		else
		{
			__x__x___x_xx_x__xxx__x_.__xxx_x_x_xxxx_x_x__(messageBox);
			// Picks between two texts by checking whether brain's result for this source's Id
			// holds at least one item.
			string text = ((((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)brain).___xx__xxxxxxxxxx___x_x_(source.Id, source._x_x__x_xx_xxx_x__xxx_xx, false).Item.Count() > 0) ? WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("\u000E=38!\u000F\u001B\réèà»ÉÍÆØÕÖ²¨°\u009A\u0096\u009D\u0091\u0094\u0096khzoQ`^gL*", ""), 0, false) : WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("C~v\u007FdLFBT+%|\u001F\t\u000B\u000B4\u0008÷ëòðòÃÃÀÈ\u0083§´\u0092¨\u0080\u0082\u0087\u0089Kg@eq", "b\u001DÂÂ"), 0, false));
			Label label = new __xxx__x______x_x__x(text)
			{
				MarginBottom = 2.0
			};
			messageBox.PackStart(label);
			_xx_xxx_xxxx______x___x button = new _xx_xxx_xxxx______x___x(__x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x._xx__valleren___x(Decode("\u00ADimMd|ME\u001C}%4%!3\u0013D8\u0015\u001EáèçµòÛß\u0099Î««", "ü\\ÑÎ[;\u0001n")), ButtonStyle.Flat)
			{
				ExpandVertical = false
			};
			// The button's handler passes null and false to the static call and ignores the
			// current source.
			button._xx_x_xxx_xxxxxxxx_x__ += delegate
			{
				__x__x_xx__x_x_xx___x_x.__x_xx____xx___x__x_x_xx(null, false);
			};
			messageBox.PackStart(button);
			tabs.Visible = false;
		}
		UpdateLayout();
	}

	/// <summary>
	/// XORs each character with (seed + i * 7) % 255, where seed is the char sum of the key's first
	/// four characters. For example, if that sum is 100, position 0 uses 100, position 1 uses 107,
	/// and position 30 uses (100 + 210) % 255 = 55. Applying it twice with the same key returns the
	/// input.
	/// </summary>
	private static string Decode(string encoded, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = encoded.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((seed + i * 7) % 255));
		}
		return new string(array);
	}

	/// <summary>
	/// Uses the same static flag as the setup method to decide which child fills the whole bounds.
	/// If the flag changes between calls, the layout follows the new value even though the children
	/// were built for the old one.
	/// </summary>
	private void UpdateLayout()
	{
		if (__x__x_xx__x_x_xx___x_x._xxxx_x__xxxx___x_x_x_xx)
		{
			__x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, tabs, base.Bounds);
		}
		else
		{
			__x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, messageBox, base.Bounds);
		}
	}

	/// <summary>
	/// Every call creates a new GUID-named folder, so files created from the same template never
	/// overwrite each other. The file name is the source's value passed through the static call,
	/// with the template's extension appended.
	/// </summary>
	private void CreateFromTemplate(string templatePath, string extension)
	{
		string text = _x____xxx_x_x_xxxxxx__.____xx___x_xxxx_x___x_(attachmentSource._xxx___x_x___x__x_xxxx_x, WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", ""), 0, false)) + extension;
		string folder = Path.Combine(__x__x_xx__x_x_xx___x_x._____x__xxxx__x___xx_x_._________x___xxxxx_x_x_(), Guid.NewGuid().ToString());
		Directory.CreateDirectory(folder);
		string filePath = Path.Combine(folder, text);
		// A null path is used for entries without a template file and creates an empty file.
		// Dispose releases the handle that File.Create opens.
		if (templatePath != null)
		{
			if (File.Exists(templatePath))
			{
				File.Copy(templatePath, filePath, overwrite: true);
			}
			else if (Directory.Exists(templatePath))
			{
				CopyDirectory(templatePath, filePath);
			}
			else
			{
				// A path that is neither a file nor a directory is logged, and the method returns,
				// leaving the new empty folder behind.
				Log._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Decode("\u0097¯¼¨³\u0087\u0099\u0091Ûmee8yIXZ_b($w", "") + templatePath + Decode("Æ", " ÷ª%´Ò"), Array.Empty<object>()), 296);
				return;
			}
		}
		else
		{
			File.Create(filePath).Dispose();
		}
		// Checked before registration, because the registration below could change the result of
		// this check.
		bool alreadyKnown = WelreLio._x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.___xx_x___xx__xxxxxx_xx_(filePath);
		WelreLio._x_xxx__xx_xxx___.ServiceResults._xx_xx_______xx___xx_x__ attachmentId = ((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)brain).____xx_xxx___x__x__xx_xx(attachmentSource, WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx.___x____x_x_x__x____xxx_(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.________x__x_x____x_x_x.FileDrop, filePath), WelreLio._xxxx__xxx_x___x__xx_xx.__x__xx_x__xx_x____x__x.Copy, false, filePath);
		WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ attachment = controller.__xxx__x_xx___xxx__xxxxx(attachmentId);
		// A file that was already known, or a registration that gives no attachment, ends here
		// without the follow-up request.
		if (attachment == null || alreadyKnown)
		{
			return;
		}
		((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)controller.___xx___xxx_x__xx__x_x_x)._x_x__xxxx___x_____xxx_x.__x___x__x___xx___(attachmentSource.Id, (WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.__x__x_xxx__xx_xx_xxxxx)null, delegate
		{
			// When the request for the source Id completes, the action is queued with the argument
			// 5; its delegate returns false after its single call.
			_x____xxx_x_x_xxxxxx__.__x_xx__x_xx_x_____xxxx(5, delegate
			{
				_x____xxx_x_x_xxxxxx__._x__x__xx_xxxxx_x_x_x__x(((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)brain)._x_xxx_x__x_x_xxx__x____.___xx_xx_x____x_x_xx_._xx____x____x____xx_xx_x(attachment));
				return false;
			});
		});
	}

	/// <summary>
	/// Mirrors the source tree into the target by creating every subdirectory first and then
	/// copying every file with overwrite. Each target path comes from replacing the source path
	/// text inside the found path, so "/t/a/x/f" with source "/t/a" and target "/n/b" becomes
	/// "/n/b/x/f". CreateDirectory also creates missing parents, so creating the target after its
	/// subdirectories still works.
	/// </summary>
	private void CopyDirectory(string sourceDirectory, string targetDirectory)
	{
		string[] directories = Directory.GetDirectories(sourceDirectory, Decode("\u00AD", "\u000F\u009DÞû\u000B"), SearchOption.AllDirectories);
		for (int i = 0; i < directories.Length; i++)
		{
			string directory = directories[i];
			Directory.CreateDirectory(directory.Replace(sourceDirectory, targetDirectory));
		}
		if (Directory.Exists(sourceDirectory))
		{
			Directory.CreateDirectory(targetDirectory);
		}
		string[] files = Directory.GetFiles(sourceDirectory, Decode("d{v", "2\u0016ò\u0013"), SearchOption.AllDirectories);
		for (int i = 0; i < files.Length; i++)
		{
			string text = files[i];
			File.Copy(text, text.Replace(sourceDirectory, targetDirectory), overwrite: true);
		}
	}

	/// <summary>
	/// True for a null name, such as the blank entry LoadTemplates appends, and for either of two
	/// localized texts.
	/// </summary>
	private static bool IsSeparator(string name)
	{
		if (!(name == WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "âXöè{b*²"), 0, false)) && !(name == WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("ÉþõòÇÃÐ\u0095\u0083½¤¶½\u008D\u0081\u0096\u0094v'DrsU@RN$\u001D<3/", "\u0094±nÕ\u0092S\u009EÎïHª*2="), 0, false)))
		{
			return name == null;
		}
		return true;
	}

	private void OnListButton(object sender, ButtonEventArgs args)
	{
		// Marked handled before any check, so the list view never handles these clicks itself,
		// even when they are ignored.
		args.Handled = true;
		if (_x__x_xx__x_x_____xxx_.___xx_x__x______x_xxx(args))
		{
			return;
		}
		int rowAtPosition = listView.GetRowAtPosition(args.Position);
		// -1 means no row lies under the pointer.
		if (rowAtPosition == -1)
		{
			return;
		}
		string name = store.GetValue(rowAtPosition, nameField);
		string value = store.GetValue(rowAtPosition, extensionField);
		// The template is looked up by name before the separator check, and First picks the first
		// template with that name when names repeat. A separator row with a null name matches the
		// first null-named template.
		string text = System.Linq.Enumerable.First(templates, (__xxxxx__x_x_x_x___xxx_x template) => template.__xxxxxxx__xxxxxxx__x_x == name).__x_x__x_x_x__x_xx___x__;
		if (IsSeparator(name))
		{
			return;
		}
		listView.SelectRow(rowAtPosition);
		onTemplateChosen?.Invoke();
		CreateFromTemplate(text, value);
		// Selecting and then unselecting makes the clicked row flash while the file is created.
		listView.UnselectAll();
	}

	/// <summary>
	/// The store's column order (icon, name, extension) must match the fields that FillStore and
	/// OnListButton use.
	/// </summary>
	static __xx____xx__x___xxxx__x_()
	{
		Log = WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(Decode("©miQh@AA\u0018y!89-\u000F\u0017@4\u0018çËåìþÅÅÙÞ¬½\u0087¾º\u0082\u0089\u0087", ""));
		directoryEnsured = false;
		iconsLoaded = false;
		templates = null;
		iconField = new DataField<Xwt.Drawing.Image>();
		nameField = new DataField<string>();
		extensionField = new DataField<string>();
		store = new ListStore(iconField, nameField, extensionField);
		lastListing = null;
		syncRoot = new object();
	}

	/// <summary>
	/// Under the lock, ensures the template directory once and reloads templates when the directory
	/// listing changed or nothing is loaded yet. It then refills the store when templates were
	/// reloaded or icons were never filled. TemplateDirectoryChanged is the first operand, so it
	/// runs and updates lastListing on every call. When Application.InvokeRequired is true, the
	/// store is left as it is.
	/// </summary>
	public static void ___x_x__xxxxxx_xx_xxxx_()
	{
		lock (syncRoot)
		{
			if (!directoryEnsured)
			{
				EnsureTemplateDirectory();
			}
			bool refill = !iconsLoaded;
			if (TemplateDirectoryChanged() || templates == null)
			{
				templates = System.Linq.Enumerable.ToList(LoadTemplates());
				refill = true;
			}
			if (refill && !Application.InvokeRequired)
			{
				FillStore();
			}
		}
	}

	private static void EnsureTemplateDirectory()
	{
		directoryEnsured = true;
		Directory.CreateDirectory(__x__x_xx__x_x_xx___x_x._x__x_x_xxx__x_x___xx_xx._xxx___x____x__x____x_xx());
	}

	/// <summary>
	/// Builds the full list: one entry per template-directory item whose name lacks the given
	/// prefix, then entries from the file-type accessor. For a directory holding a.docx and b.xlsx,
	/// the order is [header, a.docx, b.xlsx, blank, second header, file-type templates...].
	/// </summary>
	private static List<__xxxxx__x_x_x_x___xxx_x> LoadTemplates()
	{
		IFileTypeAccessor fileTypes = __x__x_xx__x_x_xx___x_x.__x___xx_xx__xx_xx__xx_x._xxxx_xxxx_x_x______xx_<IFileTypeAccessor>();
		List<__xxxxx__x_x_x_x___xxx_x> list = new List<__xxxxx__x_x_x_x___xxx_x>();
		List<string> entries = new List<string>(Directory.GetFileSystemEntries(__x__x_xx__x_x_xx___x_x._x__x_x_xxx__x_x___xx_xx._xxx___x____x__x____x_xx()));
		list = new List<__xxxxx__x_x_x_x___xxx_x>();
		foreach (string item in entries)
		{
			if (!Path.GetFileName(item).StartsWith(Decode("\u009F", "Ï\t2¦n%\u008D°ù"), StringComparison.InvariantCulture))
			{
				string text = Path.GetExtension(item);
				string fileName = Path.GetFileName(item);
				Xwt.Drawing.Image image = null;
				// Icons are read here only on Windows; on other systems FillStore loads them
				// during its first fill.
				if (global::WelreLio.Common.RuntimeOptions.IsWindows)
				{
					image = __x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x.___x_xx______xx__x__xxx(item);
				}
				list.Add(new __xxxxx__x_x_x_x___xxx_x(text, fileName, image, item));
			}
		}
		// Tests the raw entries, so a directory whose items are all skipped still gets the header
		// and the blank entry.
		if (System.Linq.Enumerable.Any(entries))
		{
			list.Insert(0, new __xxxxx__x_x_x_x___xxx_x(null, WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("åÂÙÖ£§´ù\u009F\u0091\u0098\u0092\u0099jduyj\u000BxVW1$.\"81\u0018\u0017\u000B", "¼¥:\nðéH§%Ôb\u0088öå"), 0, false), null, null));
			list.Add(new __xxxxx__x_x_x_x___xxx_x(null, null, null, null));
		}
		list.Add(new __xxxxx__x_x_x_x___xxx_x(null, WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("´\u0091k`uuF\u0007qCJ$/;7\u0004\u0006\u001BX)áæâõÁÓËæÅ°¾´µ", ""), 0, false), null, null));
		foreach (__xxxxx__x_x_x_x___xxx_x template in fileTypes.__x_____x___xxxx____x_x_())
		{
			list.Add(template);
		}
		return list;
	}

	/// <summary>
	/// Rebuilds every row from templates. Separators get one of two images, depending on whether
	/// the name is null; other rows get their own icon, or the default icon, boxed to 16 pixels.
	/// </summary>
	private static void FillStore()
	{
		if (defaultIcon == null)
		{
			defaultIcon = __x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x._xx__valleren___x(Decode("\u00072\u0004*\u001D\u0017\u0014ê¥ÖüÓÌÚÚÌí\u0083¼¹¸\u0083\u009EÚºgnPlkGN\\V''$y\u0018\u000C\0\u0016Tñæè", "w¶ï5¿+E\u008E.F"));
		}
		store.Clear();
		foreach (__xxxxx__x_x_x_x___xxx_x template in templates)
		{
			int row = store.AddRow();
			try
			{
				if (!iconsLoaded && !global::WelreLio.Common.RuntimeOptions.IsWindows)
				{
					template._x___x_x_xx__xxx__xx__x = __x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x.___x_xx______xx__x__xxx(template.__x_x__x_x_x__x_xx___x__);
				}
				if (IsSeparator(template.__xxxxxxx__xxxxxxx__x_x))
				{
					store.SetValue(row, iconField, (template.__xxxxxxx__xxxxxxx__x_x == null) ? __x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x._xx__valleren___x(Decode("-èâÌçýÊÄ\u009FüÚµ¦\u00A0´\u0092Ç¹\u009A\u009Fahg5`\\DCQ+?}4\u000E\u0001\u0002\u0017\u001Aá¥â÷Ç", "")) : __x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x._xx__valleren___x(Decode("\u0097¢´\u009A\u00AD\u0087\u0084\u009AÕGobskI]\u001Ar/(72-K8\u001A\u0017ääæøø\u008AïÓÀî·\u00A0²", "=ÖÃë\u0082¹ª%")));
				}
				else if (template._x___x_x_xx__xxx__xx__x != null)
				{
					store.SetValue(row, iconField, template._x___x_x_xx__xxx__xx__x.WithBoxSize(16.0));
				}
				else
				{
					store.SetValue(row, iconField, defaultIcon.WithBoxSize(16.0));
				}
			}
			catch (Exception ex)
			{
				// A failure while setting an icon is logged with the template path, and the row
				// still gets its name and extension below.
				Log._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Decode("WyvJHP\u001B6&p;1\u0004\u0008S\u0013âçá¶ûËÙ\u0092Í¥ª¾¹½\u0097\u008FÑ", "") + template.__x_x__x_x_x__x_xx___x__ + Decode("¼\u008E\u008A", "\u0080j\u0085,§¥¹") + ex.Message, Array.Empty<object>()), 149);
			}
			store.SetValue(row, nameField, template.__xxxxxxx__xxxxxxx__x_x);
			store.SetValue(row, extensionField, template._x____xxxx_x_xx___xxxxx_);
		}
		iconsLoaded = true;
	}

	/// <summary>
	/// Joins the directory entries with a separator and compares the result with the previous
	/// listing. A change in entry order therefore also counts as a change, and the new listing
	/// replaces the stored one.
	/// </summary>
	private static bool TemplateDirectoryChanged()
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (string entry in Directory.GetFileSystemEntries(__x__x_xx__x_x_xx___x_x._x__x_x_xxx__x_x___xx_xx._xxx___x____x__x____x_xx()))
		{
			stringBuilder.Append(entry + Decode("v", ""));
		}
		string text = stringBuilder.ToString();
		if (text != lastListing)
		{
			lastListing = text;
			return true;
		}
		return false;
	}
}
