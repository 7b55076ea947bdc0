/*
 * Edits a named list of links, showing each link as a row holding a name entry, a URL entry and a
 * remove button. Build seeds the rows from a shared static list, and LayoutContent stacks the
 * header, the rows and the add and reset buttons into _contentBox. LoadRows must run before
 * LayoutContent, because LayoutContent packs whatever _rowsBox currently holds. AddEmptyRow stops
 * at MaxRows, and RemoveRow disables the remove button of a sole remaining row. Save first checks
 * every URL, then writes the rows back to the shared list, notifies the owner and closes.
 */
using Ixlerio;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.___________________._xxx_x_x_x________x____;
using WelreLio.___xxxxx___x____x_______;
using WelreLio.__xxx_x__xxx_x____x_x___;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
    public class SearchLinksDialog:__x_x____xx_xx_xxxxxxxx
    {
        const int DialogWidth = 560;
        const int NameLabelWidth = 100;
        const int UrlEntryWidth = 400;
        /// <summary>
        /// Upper bound on the rows AddEmptyRow will create; LoadRows does not check it.
        /// </summary>
        const int MaxRows = 12;

        WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_ _context;
        TextEntry _nameEntry;
        __x_x_x_x_xxx_xx_x_x_xx_ _owner;

        VBox _rowsBox;
        HBox _headerBox;
        HBox _buttonsBox;
        VBox _contentBox;

        /// <summary>
        /// Icon name given to every remove button created by AddRow and AddEmptyRow.
        /// </summary>
        string _removeIconName = Decode("", "/\u0097k]·\u0007>¹");
        public SearchLinksDialog(WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_ context,__x_x_x_x_xxx_xx_x_x_xx_ owner)
        {
            _context = context;
            _owner = owner;
            Build();
        }
        /// <summary>
        /// These texts are field initializers, so they are looked up once per dialog instance,
        /// before the constructor body runs.
        /// </summary>
        string _nameHeaderText = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("MyvrJK\u001Dm$*\u001C3<\u0016\u0008\u001A=éæâúû\u008DäÐÕÚ", "/\u0095Ä\u007FQøÜ"), 0, false);
        string _urlHeaderText = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", ""), 0, false);
        string _addButtonText = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("6\u0010áëáò²ôÏÓëÚ§¿·³¦\u0080\u0091\u009B\u0091a#U\u007FFgU@", "P\tCÕ}"), 0, false);
        string _resetButtonText  = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "vðò\u0083sê\u0014;Ü"), 0, false);

        private void Build()
        {
            Title = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("\u008D¹¶²\u008A\u008BÝ\u00ADgkCr\u007FWO[~()#9:J?\u001B\rìâ", ""), 0, false);

            _nameEntry = new __x__x_x___x_xx_xxxx___x();
            // The name entry starts from the context's current name.
            _nameEntry.Text = _context._xxx__x__xxx_xx__xx_____.Name;
            // Save is the OK action, and it closes the dialog only when every row passes its
            // check.
            __xxx__xxx__xxxxx_xx_x_(new Action(Save));
            _xx____xx__xx___x_x___();

            _headerBox = new HBox();
            var nameLabel = new __xx___xxx__x___x__xx__x(_nameHeaderText);
            nameLabel.WidthRequest = NameLabelWidth;
            var urlLabel = new __xx___xxx__x___x__xx__x(_urlHeaderText);
            _headerBox.PackStart(nameLabel);
            _headerBox.PackStart(urlLabel);

            // Must run before LayoutContent, which packs _rowsBox.
            LoadRows(_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__xxx___xx_xx_xxxxx___x_);

            _buttonsBox = new HBox();
            var addButton = new __x__x__x___x______xxxx_(_addButtonText);
            // The button is handed to the owner only when the platform reports accessible-text
            // support; the reset button below follows the same rule.
            if(WelreLio.Common.PlatformInfo.SupportsAccessibleText)
            {
                _owner._xx______x_x___x_x____x_(addButton);
            }
            addButton.Clicked += delegate {
                AddEmptyRow();
            };
            _buttonsBox.PackStart(addButton);
            var resetButton = new __x__x__x___x______xxxx_(_resetButtonText);
            if(WelreLio.Common.PlatformInfo.SupportsAccessibleText)
            {
                _owner._xx______x_x___x_x____x_(resetButton);
            }
            resetButton.Clicked += delegate {
                ResetToDefaults();
            };
            _buttonsBox.PackStart(resetButton);

            _contentBox = new VBox();
            LayoutContent();

            Content = _contentBox;

            Width = DialogWidth;
            Shown += OnShown;
        }

        /// <summary>
        /// Same transform as in FileMessageDialog: each char is XORed with (seed + 7i) % 255, where
        /// seed is the char-truncated sum of the key's first four characters.
        /// </summary>
        static string Decode(string text,string key)
        {
            var seed = ( char)( key[0]+key[1]+key[2]+key[3] );
            var chars = text.ToCharArray();
            for( int i = 0; i < chars .Length; i ++)
            {
                chars [i]=( char)(chars [i]^ ((seed+i*7 )%255));
            }
            return new string( chars );
        }

        private void LoadRows(List<WelreLio.__xxx_x__xxx_x____x_x___._x___xx_x__xxxxxxx__x_xx> links)
        {

            // A fresh box replaces the old one instead of clearing it, so the earlier rows leave
            // the window only when LayoutContent repacks _contentBox.
            _rowsBox = new VBox();
            foreach (var link in links)
            {
                AddRow(link);
            }
        }

        private void LayoutContent()
        {
            __xx____x___xxx____x_xx._xx_____xxx_xx__x_(_contentBox);

            _contentBox.PackStart(_headerBox);
            _contentBox.PackStart(_rowsBox);
            _contentBox.PackStart(_buttonsBox);
        }

        private void OnShown(object sender, EventArgs args)
        {
            _nameEntry.SetFocus();
        }

        private void Save()
        {
            var links = new List<__xxx_x__xxx_x____x_x___._x___xx_x__xxxxxxx__x_xx>();
            var invalidNames = new List<string>();
            var canSave = false;
            // The first pass only validates: any row whose URL lacks the required token is listed
            // by name, and nothing is written yet. The rows array is read again on each pass of
            // the loop.
            for (int i = 0; i < _rowsBox.Children.Count(); i++)
            {
                var rows = _rowsBox.Children.ToArray();

                var cells = ((HBox)(rows[i])).Children.ToArray();

                if (!((TextEntry)(cells[1])).Text.Contains(WelreLio.__xxx_x__xxx_x____x_x___._x___xx_x__xxxxxxx__x_xx.__x_x__xxx_x___xxxx_))
                {
                    var name = ((TextEntry)(cells[0])).Text;
                    // An unnamed row is listed by a fixed prefix plus its 1-based position, so an
                    // empty name in the third row is reported as the prefix followed by 3.
                    var displayName = name == "" ? Decode("oC_]\u001F", "wþ~.\u0003¨Í+²")+ (i + 1).ToString() : name;
                    invalidNames.Add(displayName);
                }
            }
            // canSave is true from here on, and only the invalid-names branch below sets it back
            // to false.
            canSave = true;

            if (invalidNames.Count > 0)
            {
                // The message is a header text plus a separator, followed by the names joined with
                // another separator; three names give name1, separator, name2, separator, name3.
                var message = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("ú¬\u00AD¿µ\u0086Æ¸\u0093\u009FVirhB@k_\\($5w-\u000E\u001D\u0006\u0015ííÅùíÁÈÀë°¦½§ª", "°c7s&&#k\u00A0"), 0, false)+Decode("r", "\u000FaÓ\u000E´");
                for (int i = 0; i < invalidNames.Count; i++)
                {
                    if (i != 0)
                    {
                        message = message + Decode("ÀÓ", "9Ê\u0087aã0¦U8£");
                    }
                    message = message + invalidNames[i];
                }
                // The message is shown and the dialog stays open, so the rows can be corrected and
                // OK pressed again.
                _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____
                    (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "cH:ôtZE"), 0, false), message);
                canSave = false;
            }
            if (canSave)
            {
                // The second pass builds the saved list, and rows with an empty name or an empty
                // URL are left out without being reported.
                for (int i = 0; i < _rowsBox.Children.Count(); i++)
                {
                    var rows = _rowsBox.Children.ToArray();

                    var cells = ((HBox)(rows[i])).Children.ToArray();
                    var name = ((TextEntry)(cells[0])).Text;
                    var url = ((TextEntry)(cells[1])).Text;
                    if (name != "" && url != "")
                    {
                        // A URL that starts with neither of the two accepted prefixes gets a fixed
                        // prefix inserted at position 0. The comparison is ordinal, so case
                        // matters.
                        if (!url.StartsWith(Decode("8#*\u0015V\\U", "?\"«CµÝë,)"), StringComparison.Ordinal)
                            && !url.StartsWith(Decode("ßÊ±¼\u00A0àÎÇ", ""), StringComparison.Ordinal)) 
                        {
                            url = url.Insert(0, Decode("Ñ´³¾ïóÌ", ""));
                        }
                        links.Add(new WelreLio.__xxx_x__xxx_x____x_x___._x___xx_x__xxxxxxx__x_xx(name, url));
                    }
                }
                // The new list replaces the shared one wholesale, row order included. The owner is
                // notified only after this assignment.
                _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__xxx___xx_xx_xxxxx___x_ = links;
                _owner._x__x_x_xx_x___xx_x_xx__();

                Close();

            }

        }

        /// <summary>
        /// Cell order matters: Save reads index 0 as the name and index 1 as the URL, and
        /// AddEmptyRow and RemoveRow cast index 2 to the remove button.
        /// </summary>
        private void AddRow(WelreLio.__xxx_x__xxx_x____x_x___._x___xx_x__xxxxxxx__x_xx link)
        {
            var row = new HBox();
            var nameEntry = new __x__x_x___x_xx_xxxx___x();
            nameEntry.Text = link._x___xxx_x_x_xxxxxxxx__;
            row.PackStart(nameEntry);

            var urlEntry = new __x__x_x___x_xx_xxxx___x();
            urlEntry.WidthRequest = UrlEntryWidth;
            urlEntry.Text = link.__x__x___x____xx_xx___xx;
            row.PackStart(urlEntry);

            _rowsBox.PackStart(row);

            var removeButton = new _xxxx_x_x_x_xxxxx__xx_x(_removeIconName, null);
            removeButton.VerticalPlacement = WidgetPlacement.Center;
            removeButton.MinWidth = 24;
            removeButton.MinHeight = 24;
            row.PackStart(removeButton);
            // The handler captures this row, so each button removes only its own row.
            removeButton._x___xxxx___x_x_x____xx += (object sender, EventArgs e) =>
            {
                RemoveRow(row);
            };
        }

        private void AddEmptyRow()
        {
            // When exactly one row exists, its remove button is enabled again before a second row
            // is added.
            if (_rowsBox.Children.Count() == 1)
            {
                ((_xxxx_x_x_x_xxxxx__xx_x)(((HBox)(_rowsBox.Children.ToArray()[0])).Children.ToArray()[2])).Sensitive = true;
            }

            // At MaxRows (12) rows the click adds nothing.
            if (_rowsBox.Children.Count() < MaxRows)
            {
                // Uses the same three-cell layout as AddRow, with empty texts.
                var row = new HBox();

                var nameEntry = new __x__x_x___x_xx_xxxx___x();
                nameEntry.Text = "";
                row.PackStart(nameEntry);

                var urlEntry = new __x__x_x___x_xx_xxxx___x();
                urlEntry.WidthRequest = UrlEntryWidth;
                urlEntry.Text = "";
                row.PackStart(urlEntry);

                _rowsBox.PackStart(row);

                var removeButton = new _xxxx_x_x_x_xxxxx__xx_x(_removeIconName, null);
                removeButton.VerticalPlacement = WidgetPlacement.Center;
                removeButton.MinWidth = 24;
                removeButton.MinHeight = 24;
                row.PackStart(removeButton);
                removeButton._x___xxxx___x_x_x____xx += (object sender, EventArgs e) =>
                {
                    RemoveRow(row);
                };
            }
        }

        private void RemoveRow(HBox row)
        {
            _rowsBox.Remove(row);
            row.Dispose();

            // The window height follows the content box's requested height after the row is gone.
            UpdateHeight();
            // A sole remaining row gets its remove button disabled, so the list cannot be emptied
            // from the UI.
            if (_rowsBox.Children.Count() == 1)
            {
                ((_xxxx_x_x_x_xxxxx__xx_x)(((HBox)(_rowsBox.Children.ToArray()[0])).Children.ToArray()[2])).Sensitive = false;
            }
        }

        private void ResetToDefaults()
        {
            // Reloads from the default list, which replaces _rowsBox; LayoutContent must follow,
            // or the new rows would not be shown.
            LoadRows(WelreLio.__xxx_x__xxx_x____x_x___._x___xx_x__xxxxxxx__x_xx.___xx_x____x__xxxx__x);
            LayoutContent();

            UpdateHeight();
        }
        private void UpdateHeight()
        {
            // Copies the content box's HeightRequest into the window Height.
            Height = _contentBox.HeightRequest;
        }
    }

}
