using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Xwt;
using Xwt.Drawing;
namespace WelreLio.____xxxxx_x_xxx___x__x_;

public class ThoughtIconPicker : __xxx_x___x_xx____x_x_x
{
    private const int MaxEmojiCount = 72;
    // Up to 144 recent icons to keep in memory
    private const int MaxRecentCount = 144;
    private const bool EditHidden = false;
    private const int EmojiSize = 72;
    private const int EmojiMargin = 5;
    private const bool UsePreview = false;
    private int      cellSize;
    private int gridOffset;
    private WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ thought;
    private WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x brain;
    private Xwt.ListBox collectionsList;
    private ___xxx___x___xx__xxxxx__ refreshButton;
    private Xwt.HBox mainBox;
    private Xwt.ScrollView scrollView;
    private ThoughtIconPicker.EmojiCanvas emojiCanvas;
    private const int         PanelHeight = 300;
    private Xwt.Drawing.Image[] images; // Lazy loading
    private RadioButtonGroup radioGroup;
    private ___x_x__x_____xxxxx_xx collectionsRadio;
    private ___x_x__x_____xxxxx_xx searchRadio;
    private ___x_x__x_____xxxxx_xx suggestedRadio;
    private ___x_x__x_____xxxxx_xx randomRadio;
    private ___x_x__x_____xxxxx_xx recentRadio;
    private ThoughtIconPicker.PickerMode currentMode;
    private WelreLio.____xxxxx_x_xxx___x__x_._x__xxxx_xx__x_x_x_xx__._____x__x_xx__xxxxx_x___ searchEntry;
    private __xx____x_x_xxx____x_xxx statusLabel;
    private string emojiFolder; // Folder for the emoji data files
    private int columns;
    private int rows;
    private Rectangle lastDrawnRect;
    private _xx__xx_xx___x_____xxxx_ tooltipWindow;
    private __xx____x_x_xxx____x_xxx tooltipLabel;

    public override bool _x_xx_______x____xxx_xxx
    {
        get { return true; }
    }

    private int imageSize = 40;
    private int cellPadding = 3;
    private string[] emojiTitles = new string[0];
    private string[] emojiFiles = new string[0];
    private List<string> recentEmojis = new List<string>(); // Recent icons
    private DateTime excludedFrom = DateTime.MinValue;
    private DateTime excludedUntil = DateTime.MinValue;

    public ThoughtIconPicker(Xwt.Widget parent, WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x brainOwner,
	    WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ targetThought) : base(parent)
    {
	    thought = targetThought;
	    brain = brainOwner;
        if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x_xxx____x_xxxxxxx__xx.Length > 0)
            recentEmojis =
	                JsonConvert.DeserializeObject<List<string>>(___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx
	                    .__x_xxx____x_xxxxxxx__xx);
        BuildUi();
        InitData();
        Disposed += OnDisposed;
    }

    /// <summary>
    ///     Saves most recent items, disposes resources
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x_xxx____x_xxxxxxx__xx =
	        JsonConvert.SerializeObject(recentEmojis);
        ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.____xxxxxxxx__x_xx_xxx = currentMode.ToString();
        ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xx_x__x___x_x__x__x__x_ = searchEntry.__xx__xx__x_x___xx_xxx_x;

        base.Dispose(disposing);
        ClearImages();
    }

    private void ClearImages()
    {
        if (images == null) return;
        foreach (var image in images) image?.Dispose ();
        images = null;
        if (tooltipWindow == null) return;
        
        tooltipWindow.Dispose();
        tooltipLabel.Dispose();
        tooltipWindow = null;
        tooltipLabel = null;
    }

    private void OnDisposed(object sender, EventArgs e)
    {
        var selected = (string)collectionsList.SelectedItem;
        ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xx_xx_xx___x_x_xx____xx = selected;
    }

    private void BuildUi()
    {
        Height = (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x
	            .______x__x_xx_x_x______
            ? 424
            : 432) +                       20;
        Width = (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x
	            .______x__x_xx_x_x______
            ? 590
            : 570) +                   20;

        cellSize = imageSize + cellPadding * 2;

        var canvas = new Canvas();
        Content = canvas;

        mainBox = new HBox {Spacing = 0};
        canvas.AddChild(mainBox, new Rectangle(5, 5, Width - 10, Height - 10));
        ___x__x___xxx__xxxx_____.WindowManager._x_xx__xxxx_xxxxxx____x_(canvas, true);

        // Left side of UI
        var leftBox = new VBox();
        leftBox.WidthRequest = 180;
        leftBox.Margin = 5;
        mainBox.PackStart(leftBox);

        radioGroup = new RadioButtonGroup();

        collectionsRadio = new ___x_x__x_____xxxxx_xx
	        (WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString(
			        "", "¿^\u0085â\u000B\u0088Ò"), 0, false))
	        {
	            Group = radioGroup
	        };

        searchRadio = new ___x_x__x_____xxxxx_xx
	        (WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString(
			        "", ""), 0, false))
	        {
	            Group = radioGroup
	        };

        suggestedRadio = new ___x_x__x_____xxxxx_xx
	        (WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString(
			        "", "\u0097MA7ú\u0084\u00ADÖ"), 0, false))
	        {
	            Group = radioGroup
	        };

        randomRadio = new ___x_x__x_____xxxxx_xx
	        (WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString(
			        "", "¥(·XÂ&"), 0, false))
	        {
	            Group = radioGroup
	        };

        recentRadio = new ___x_x__x_____xxxxx_xx
	        (WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString(
			        "û¯¬¸´\u0085Ç¹\u0094\u0091h#F~AL^C", "\u001B?Ö\u008Eq%Ó\u001B"), 0, false))
	        {
	            Group = radioGroup,
	            Sensitive = recentEmojis.Count > 0
	        };

        leftBox.PackStart(collectionsRadio);
        leftBox.PackStart(searchRadio);
        leftBox.PackStart(suggestedRadio);
        leftBox.PackStart(randomRadio);
        leftBox.PackStart(recentRadio);
        // Search entry
        searchEntry = new WelreLio.____xxxxx_x_xxx___x__x_._x__xxxx_xx__x_x_x_xx__._____x__x_xx__xxxxx_x___
	        ((Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__) 1, true, false, true);
        searchEntry.__xxxxx___x_xx_xxx___xx_ =
	        WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString(
			        "", "i!çkN"), 0, false);
        searchEntry._xxx___x__xxxxx_x____xx += RefreshEmojis;
        leftBox.PackStart(searchEntry);

        // Refresh button
        refreshButton =
	        new ___xxx___x___xx__xxxxx__(
		        WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString(
				        "\u0014>?\t\u0003\u0014TÈëàø³÷ÃÇß¦««",
				        "\u0097Û\u0096FÁX"), 0, false));
        refreshButton.Clicked += OnRefreshClicked;
        leftBox.PackStart(refreshButton);

        // Status label
        statusLabel = new __xx____x_x_xxx____x_xxx();
        statusLabel.Wrap = WrapMode.Word;
        leftBox.PackStart(statusLabel);

        collectionsList = new __xx_xx_xx__x_x_xxxxx__();
        collectionsList.ExpandVertical = true;
        collectionsList.HeightRequest = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x
            .______x__x_xx_x_x______
            ? 315
            : 315;
        leftBox.PackStart(collectionsList);

        scrollView = new _x_x__x__x____x____xxx_();
        scrollView.BackgroundColor = ___x__x___xxx__xxxx_____.____xxxxx_____x_xxxx_
	        ? new Xwt.Drawing.Color(.25, .25,
	            .25) // 0x404040
	        : new Xwt.Drawing.Color(0.75, 0.75, 0.75); // 0xbfbfbf
        scrollView.Margin = 1;
        scrollView.MarginLeft = 0;
        scrollView.HorizontalScrollPolicy = ScrollPolicy.Never;
        scrollView.VerticalScrollPolicy = ScrollPolicy.Automatic;
        scrollView.VisibleRectChanged += OnVisibleRectChanged;
        emojiCanvas = new EmojiCanvas(this);
        scrollView.Content = emojiCanvas;

        mainBox.PackStart(scrollView, true);

        radioGroup.ActiveRadioButtonChanged += OnModeChanged;
        collectionsRadio.Active = true;
        OnModeChanged(null, EventArgs.Empty);
    }

    private void OnRefreshClicked(object sender, EventArgs e)
    {
        RefreshEmojis(null, EventArgs.Empty);
    }

    private void OnModeChanged(object sender, EventArgs e)
    {
        searchEntry.Visible = searchRadio.Active;
        statusLabel.Visible = searchRadio.Active || suggestedRadio.Active ||
	                                    recentRadio.Active || randomRadio.Active;
        collectionsList.Visible = collectionsRadio.Active;
        refreshButton.Visible = randomRadio.Active;
        if (searchRadio.Active)
        {
            statusLabel.Text = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString(
		            "", "®<X\u0014¥{§Xµ\u0017"), 0, false);
            searchEntry.SetFocus();
            searchEntry.___x_xx___xxxxxx_x_x__xx();
            currentMode = PickerMode.__xxx_x__x__xx_xx_xxxx__;
        }
        if (suggestedRadio.Active)
	    {
	        statusLabel.Text = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString(
			        "T~\u007FICT\u0014\u0008+ 8s7\u001E\u0015\u001EåôúÜòÐÞÃÍÜ²¤»µ\u0091",
			        "\u0095Òé½Ðþ®\u009C"), 0, false);
	        scrollView.SetFocus();
	        currentMode = PickerMode._xx_xxx_x____x____xx_xxx;
        }
        if (randomRadio.Active)
	    {
	        statusLabel.Text = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString(
			        "£\u0087\u0094\u0090kl<PCH@\u001Bn\"$572/\u0003\u0007\u000F" +
			        "ðüóã÷ÊÂÀ", "º\u001Bâ/±\u0093\u008E:FãUâ\u000C¯"), 0, false);
	        refreshButton.SetFocus();
	        currentMode = PickerMode._xx_x___x_x____xx__x_xxx;
        }
        if (recentRadio.Active)
	    {
	        statusLabel.Text = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString(
			        "þ¨©£¹ºÊ¢\u0091\u0096o&]s~AEFp.4:')\u0000\u001E\u0018\u0017\u0011õ",
			        "X}\u001AÊØ"), 0, false);
	        scrollView.SetFocus();
	        currentMode = PickerMode._x_xx____x_x_x_x___xx;
        }
        if (collectionsRadio.Active)
        {
            collectionsList.SetFocus();
	        currentMode = PickerMode.__x_xx_x_x_x_xxxx_xx__x_;
        }

        RefreshEmojis(null, EventArgs.Empty);
    }

    private void InitData()
    {
        LoadData();
        collectionsList.SelectionChanged += RefreshEmojis;
        searchEntry.__xx__xx__x_x___xx_xxx_x = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx
	        ._xx_x__x___x_x__x__x__x_;
        PickerMode mode;
        if (Enum.TryParse(___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx
		        .____xxxxxxxx__x_xx_xxx,
		        out mode))
	        switch (mode)
	        {
	            case PickerMode.__x_xx_x_x_x_xxxx_xx__x_:
	                collectionsRadio.Active = true;
	                break;
	            case PickerMode.__xxx_x__x__xx_xx_xxxx__:
	                searchRadio.Active = true;
	                break;
	            case PickerMode._x_xx____x_x_x_x___xx:
	                recentRadio.Active = true;
	                break;
	            case PickerMode._xx_xxx_x____x____xx_xxx:
	                suggestedRadio.Active = true;
	                break;
	            case PickerMode._xx_x___x_x____xx__x_xxx:
	                randomRadio.Active = true;
	                break;
	        }

        var selected = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xx_xx_xx___x_x_xx____xx;
        if (collectionsList.Items.Contains(selected))
        {
            collectionsList.SelectedItem = selected;
        }
        else if (collectionsList.Items.Count > 0)
        {
            collectionsList.SelectRow(0);
        }
    }

    private void LoadData()
    {
        emojiFolder = ___x__x___xxx__xxxx_____._x__xxx_x_xxxxxxxxxx_x
	        .__xx_x_xxxxx__xxx__xx__x();
        if (!Directory.Exists(emojiFolder))
        {
	        Log.__xx_xx_xxxxxx_x_____xxx(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(DecodeString(
			        "","") + emojiFolder));
            return;
        }

        var lockFile = Path.Combine(emojiFolder,
            LockFileName);
        if (File.Exists(lockFile))
        {
	        var info = new FileInfo(lockFile);
	        Log._x__xxx_xx_______x_xxxx_(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(DecodeString(
			        "", "\u00853sr~") + lockFile + DecodeString(
			            "\u0086\u008FáÔ¨§ò±\u0089\u0083\u008BÕ\u008Cjl2\u007FIKKF\u001C 849+" +
			            "\u0003\t" +
			            "T" +
			            "\u0014" +
			            "ì©þòÿ×\u008CÇÒ¤è¼·°\u0081Ë\u0086\u0090lm/wn\u0004_ZP3g(<0\u0006FQ",
			            "\r!¢×\u0008(") + $"{info.CreationTime}" + DecodeString(
			        "?",
			        "\u009D\u000C43")));
	        excludedFrom = info.CreationTime - TimeSpan.FromMinutes(1);
	        excludedUntil = excludedFrom + TimeSpan.FromMinutes(2);
        }

        // Directories
        var directories = Directory.EnumerateDirectories(emojiFolder)
	        .ToList();
        directories.Sort();
        foreach (var directory in directories)
	        if (Directory.EnumerateFiles(directory)
	            .Where(file =>
		            IsEmojiFile(file)).Any())
	        {
	            var prefix = "";
	            var name = Path.GetFileName(directory);
	            collectionsList.Items.Add(prefix + name);
	        }

        if (emojiNames.Count == 0)
        {
            var namesFile = Path.Combine(emojiFolder,
	            DecodeString("", "ÆåY6T²x"));
            if (File.Exists(namesFile))
            {
	            emojiNames =
	                JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(namesFile, Encoding.UTF8));
            }
            else
            {
	            Log.__xx_xx_xxxxxx_x_____xxx(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(DecodeString(
			        "c\\O0#??eF",
			        "A\u0016\u001D¹A\u009ENÔZ°ãcf:") + namesFile));
            }

            var keywordsFile = Path.Combine(emojiFolder,
	            DecodeString("ÛÿóþÓ\u0089ÄÆÓ\u00AD", "~,îêIJðÐ^OâYm1Ô¨"));
            if (File.Exists(keywordsFile))
                keywordIndex =
	                JsonConvert
		                .DeserializeObject<Dictionary<string, List<int>>>(File.ReadAllText(keywordsFile, Encoding.UTF8));
            else
            Log.__xx_xx_xxxxxx_x_____xxx(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(DecodeString(
			        "ÐÍØÁÐ®\u00A0ôõ", "~LìåáÌ,®mv") + keywordsFile));
        }
    }

    private bool IsEmojiFile(string file)
    {
        if (file.EndsWith(DecodeString("", ""),
	            StringComparison.OrdinalIgnoreCase))
            return true;
        if (file.EndsWith(DecodeString(
			        "E\u0002\u0017ç",
			        "óvÅ;f]\u0085\u008B«\nÖ+ém"), StringComparison.OrdinalIgnoreCase))
        {
            if (excludedFrom != DateTime.MinValue)
            {
	            var info = new FileInfo(file);
	            if (info.CreationTime > excludedFrom && info.CreationTime < excludedUntil)
	                return false;
            }

            return true;
        }

        return false;
    }

    private void RefreshEmojis(object sender, EventArgs e)
    {
        if (!Directory.Exists(emojiFolder)) return;

        var files = new List<string>();
        var titles = new List<string>();

        if (collectionsRadio.Active)
	    {
	        if (collectionsList.SelectedItem == null) return;
	        var collection = ((string)collectionsList.SelectedItem).Trim();
	        var folders = new[]
	        {
	            Path.Combine(emojiFolder, collection)
	        };
	        foreach (var folder in folders)
	            foreach (var file in Directory.EnumerateFiles(folder)
	                .Where(candidate => IsEmojiFile(candidate)))
	                files.Add(file);
	    }
        else if (searchRadio.Active || suggestedRadio.Active)
        {
	        var text = "";
	        if (searchRadio.Active)
	            text = searchEntry.__xx__xx__x_x___xx_xxx_x;
	        else
	            text = thought.__xxxx_xx_xxxx__xx__x_ + DecodeString("\u0011", "*¯K\u000C*ôáfÄ") +
	                 thought.Label;
	        var words = text.ToLowerInvariant().Split(new[]
	        {
	            ' '
	        }, StringSplitOptions.RemoveEmptyEntries);

	        foreach (var word in words)
	            foreach (var key in keywordIndex.Keys)
		            if (key == word)
		                AddKeywordMatches(key, files, titles);

	        if (titles.Count < MaxEmojiCount)
	        {
	            foreach (var word in words)
	            {
	                foreach (var key in keywordIndex.Keys)
	                {
		                if (key.StartsWith(word))
		                    AddKeywordMatches(key, files, titles);
		                if (titles.Count >= MaxEmojiCount)
		                    break;
	                }

	                if (titles.Count >= MaxEmojiCount)
	                    break;
	            }
	        }

	        if (titles.Count < MaxEmojiCount)
	        {
	            foreach (var word in words)
	            {
	                foreach (var key in keywordIndex.Keys)
	                {
		                if (word.StartsWith(key))
		                    AddKeywordMatches(key, files, titles);
		                if (titles.Count >= MaxEmojiCount)
		                    break;
	                }

	                if (titles.Count >= MaxEmojiCount)
	                    break;
	            }
	        }
        }
        else if (randomRadio.Active)
        {
            var random = new Random();
	        for (var i = 0;
		        emojiNames.Count > 0 && titles.Count < MaxEmojiCount && i < MaxRecentCount;
		        i++)
	        {
	            var index = random.Next(emojiNames.Count);
	            AddEmoji(index, files, titles);
	        }
        }
        else if (recentRadio.Active)
        {
	        var missing = new List<string>(); // To remove
	        foreach (var file in recentEmojis)
	            if (File.Exists(file))
	            {
	                files.Add(file);
	            }
	            else
	            {
	                missing.Add(file);
	            }

	        recentEmojis.RemoveAll(file =>
		        missing.Contains(file));
        }

        emojiFiles = files.ToArray();
        ClearImages();
        images = new Image[emojiFiles.Length];

        if (titles.Count == 0)
	        foreach (var file in emojiFiles)
		        titles.Add(Path.GetFileNameWithoutExtension(file));

        emojiTitles = titles.ToArray();

        scrollView.ScrollToPoint(new Point(0, 0));
        if (columns != 0) UpdateRows();
        emojiCanvas.QueueDraw();
    }

    private void AddKeywordMatches(string keyword, List<string> files,
        List<string> titles)
    {
        foreach (var index in keywordIndex[keyword])
	        AddEmoji(index, files, titles);
    }

    private void AddEmoji(int index, List<string> files,
        List<string> titles)
    {
        var path = Path.Combine(emojiFolder, emojiNames[index] + DecodeString(
			        "¥áïÇ",
			        "µGÝ°'\u001BO\u008B¾AN¹"));
        if (File.Exists(path))
        {
	        var title = Path.GetFileNameWithoutExtension(path);
	        if (!titles.Contains(title))
	        {
	            files.Add(path);
	            titles.Add(title);
	        }
        }
        else
        {
	        Log._xxx_xx_x_xx_xxx_xxxx_x_(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(DecodeString(
			        "PMXAP. n&(\u000C\t\u001AX\u0016åâú»ÃÝ\u0090",
			        "\u0085m\u00AD|¡\u0087%") + path));
        }
    }

    private void UpdateRows()
    {
        rows =
	        (int)Math.Ceiling((double)emojiFiles.Length / columns);
        emojiCanvas.MinHeight = rows * cellSize;
    }

    // Load Emoji image on-demand
    private void EnsureImage(int index)
    {
        if (images[index] == null)
	        images[index] =
	            ___x__x___xxx__xxxx_____.Images.__x_x____xx__x__x_xxx_xx(
		            emojiFiles[index],
		            imageSize * 2,
		            imageSize * 2);
    }

    // Dispose off-screen images
    private void ReleaseImages(int centerIndex)
    {
        if (images == null) return;
        for (var i = 0; i < emojiFiles.Length; i++)
            if (i < centerIndex - 150 || i > centerIndex + 150)
            {
	            images[i]?.Dispose();
	            images[i] = null;
            }
    }

    private void SelectEmoji(string file)
    {
        if (file.EndsWith(
			        DecodeString("á¥«\u0083", "\\r%ÛÅv\u001Fg|N"),
	                StringComparison.OrdinalIgnoreCase))
        {
            var image = ___x__x___xxx__xxxx_____.Images.__x_x____xx__x__x_xxx_xx(file, 200,
	            200);
            var name = Path.GetFileNameWithoutExtension(file);
            var tempFile = ___x__x___xxx__xxxx_____.____x_____xx_x_x_x_._xx_xx_xxx_x__xxx_xx__x(name +
	                                                                                        DecodeString(
			                                                                                        "Öpii",
			                                                                                        "\u0093÷Á«·ÆÍù¥\u0096¸"));
            image.Save(tempFile, ImageFileType.Jpeg);
            brain.____xx_x_xx__xxxxx_x__(((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)
		            thought).Id,
	            tempFile);
            File.Delete(tempFile);
        }
        else
        {
            brain.____xx_x_xx__xxxxx_x__(((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)
		            thought).Id,
	            file);
        }

        // Recent
        recentEmojis.RemoveAll(recent =>
	        recent == file);
        recentEmojis.Insert(0, file);
        if (recentEmojis.Count > MaxRecentCount)
	        recentEmojis.RemoveRange(MaxRecentCount,
	            recentEmojis.Count - MaxRecentCount);

        Dispose();
    }

    private Rectangle GetCellRect(int index)
    {
        if (index == -1) return Rectangle.Zero;
        var column = index % columns;
        var row = index / columns;
        return GetCellRect(column, row);
    }

    private static string DecodeString(string data, string key)
    {
	    var seed             =                                              (char)(key[0] + key[1] + key[2] +
	                                                                             key[3]);
        var chars = data.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
	        chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
        return new string(chars);
    }

    private Rectangle GetCellRect(int column, int row)
    {
	    var x = ((column * cellSize)
	               +                                                                  gridOffset);
	    var y = (row * cellSize);
        return new Rectangle(x, y, cellSize, cellSize);
    }

    // Tooltips
    private void ShowTooltip(int index)
    {
        if (tooltipWindow != null)
        {
            tooltipWindow.Dispose();
            tooltipLabel.Dispose();
            tooltipWindow = null;
            tooltipLabel = null;
        }

        if (index != -1)
        {
            double width;
            using (var layout = new TextLayout(emojiCanvas))
            {
	            layout.Text = emojiTitles[index];
	            width = layout.GetSize()
	                .Width + 10;
            }

            if (tooltipWindow == null)
	        {
	            tooltipWindow = new _xx__xx_xx___x_____xxxx_(emojiCanvas, width, 22);
	            tooltipLabel = new __xx____x_x_xxx____x_xxx();
	            tooltipLabel.TextAlignment = Alignment.Center;
	            tooltipLabel.WidthRequest = width;
	            tooltipLabel.HeightRequest = 26;
	            tooltipLabel.VerticalPlacement = WidgetPlacement.Center;
	            tooltipLabel.Font = emojiCanvas.Font;
	            tooltipWindow.Content = tooltipLabel;
	        }

            tooltipLabel.Text = emojiTitles[index];
            tooltipWindow.Width = width + 10;
            tooltipLabel.WidthRequest = width + 10;

            var screenRect = ___x__x___xxx__xxxx_____.WindowManager.__xxx_xxx_x_x_xxx_x_x(
	            emojiCanvas);
            var location = screenRect.Location;
            var cell = GetCellRect(index);
            location.X += cell.X + cell.Width / 2 - (width / 2);
            location.Y += cell.Y + cell.Height;
            tooltipWindow.Location = location;
            tooltipWindow.Show();
        }
    }

    private static readonly WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger Log = WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x.GetLogger(DecodeString(
		        "^y}]TL]Ul\r5$5\u0011\u0003\u0003TÈëàøÙÍÊÞÖ§",
		        ""));
    private static List<string>                    emojiNames = new();
    private static Dictionary<string, List<int>>   keywordIndex = new();
    private static readonly string LockFileName = DecodeString("ÉáÿðÅÇÁ\u0096\u0082®¼±üÀØ®Ì8)~{{", "");

    private void OnVisibleRectChanged(object sender, EventArgs e)
    {
        var visible = scrollView.VisibleRect;

        if (visible.Height == 0) return;

        var previousColumns = columns;
        columns = (int)visible.Width / cellSize;
        gridOffset = ((int)visible.Width - (columns * cellSize)) / 2;
        if (previousColumns != columns) UpdateRows();

        // Center of visibleRect
        var centerIndex = ((int)(visible.Top + (visible.Height / 2)) / cellSize * columns) +
	              (columns / 2);
        ReleaseImages(centerIndex);
        if (lastDrawnRect.Width != visible.Width || !lastDrawnRect.Contains(visible))
	        emojiCanvas.QueueDraw();
    }

    private enum PickerMode
    {
        _xx_xxx_x____x____xx_xxx = 0,
        __xxx_x__x__xx_xx_xxxx__ = 1,
        __x_xx_x_x_x_xxxx_xx__x_ = 2,
        _xx_x___x_x____xx__x_xxx = 3,
        _x_xx____x_x_x_x___xx = 4
    }

    private class EmojiCanvas : Canvas
    {
        private ThoughtIconPicker owner;
        private int       hoverIndex = -1;

        public EmojiCanvas(ThoughtIconPicker picker)
        {
            owner = picker;
            ButtonReleased += (sender, args) =>
            {
                var index = HitTest(args.X, args.Y);
                if (index != -1) picker.SelectEmoji(picker.emojiFiles[index]);
            };

            MouseMoved += (sender, args) =>
            {
	            var index = HitTest(args.X, args.Y);
	            if (index != hoverIndex)
	            {
	                QueueDraw(picker.GetCellRect(hoverIndex));
	                QueueDraw(picker.GetCellRect(index));
	                hoverIndex = index;
	                picker.ShowTooltip(hoverIndex);
	            }
            };
            MouseExited += (sender, args) =>
            {
	            var index = -1;
	            if (index != hoverIndex)
	            {
	                hoverIndex = index;
	                QueueDraw();
	                picker.ShowTooltip(hoverIndex);
	            }
            };
        }

        private int HitTest(double x, double y)
        {
            var column = (int)((x - owner.gridOffset)) /
	                owner.cellSize;
            var row = (int)y / owner.cellSize;
            int index;
            if (x < owner.gridOffset ||
                column >= owner.columns) index = -1;
            else index = (row * owner.columns) + column;
            if (index >= owner.images.Length) return -1;
            return index;
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            var size = owner.cellSize;
            var area = owner.scrollView.VisibleRect;
            var height = area.Height;
            area.Y = Math.Max(0, area.Y - (height * 0.5));
            area.Height = height * 2;
            // Use an extended rect to draw emojis before the scroll finishes
            var firstRow = (int)area.Y / size;
            // +1 to draw half-visible rows
            var lastRow = firstRow + (int)((area.Y + area.Height) / size);
            if ((int)(area.Y + area.Height) % size != 0) lastRow++;
            for (var row = firstRow; row <= lastRow; row++)
            for (var i = 0; i < owner.columns; i++)
            {
	            var index = (row * owner.columns) + i;
	            var cell = owner.GetCellRect(i, row);
	            if (!cell.IntersectsWith(area) || index >= owner.images.Length)
	                continue;
	            owner.EnsureImage(index);
	            ctx.DrawImage(owner.images[index],
		            cell.X + owner.cellPadding,
		            cell.Y + owner.cellPadding,
		            owner.images[index].Width / 2,
		            owner.images[index].Height / 2);
	            if (index != hoverIndex) continue;

	            cell.X += 0.5;
	            cell.Y += 0.5;
	            cell.Width -= 1;
	            cell.Height -= 1;
	            ctx.RoundRectangle(cell, 5);
	            ctx.SetColor(___xxxxxx____x_x__xx_xxx.__x_x__xx__xx_x_x__x_x);
	            ctx.SetLineWidth(0.5);
	            ctx.Stroke();
            }

            owner.lastDrawnRect = area;
        }
    }
}
