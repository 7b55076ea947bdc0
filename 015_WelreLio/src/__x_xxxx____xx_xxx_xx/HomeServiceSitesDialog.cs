/*
 * Builds a dialog for editing a list of named sites, one row per site with a name entry, a URL
 * entry and a remove button, filled from a static list. BuildUi creates the header, the rows and
 * the add and defaults buttons, and LayoutContent packs them into mainBox. ResetToDefaults
 * rebuilds rowsBox from a default list and lays it out again. OnOk checks every URL and reports
 * the rows that fail; otherwise it writes the non-empty rows back to the static list, notifies
 * host and closes. AddRow and RemoveRow switch the remove button of a lone remaining row on and
 * off.
 */
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio.__x_xxxx____xx_xxx_xx.____x_x__xxx____xx;
namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    public class HomeServiceSitesDialog : ____x_______xxx_________
    {
        private const int DialogWidth = 560;
        private const int NameColumnWidth = 100;
        private const int UrlColumnWidth = 400;
        /// <summary>
        /// Only the parameterless AddRow enforces this cap; rows built by CreateRows from a stored
        /// or default list are not counted against it.
        /// </summary>
        private const int MaxSites = 12;
        private _x_x_xx__x_____xxx_xx_ context;
        private TextEntry nameEntry;
        private __x_xx__x_x__x____xx_xx host;
        /// <summary>
        /// Holds one HBox per site. The children of every row are in a fixed order: name entry, URL
        /// entry, remove button. OnOk, AddRow and RemoveRow read them by index 0, 1 and 2.
        /// </summary>
        private VBox rowsBox;
        private HBox headerBox;
        private HBox buttonsBox;
        private VBox mainBox;
        /// <summary>
        /// Decoded once per instance and passed to every remove button that either AddRow creates.
        /// </summary>
        private string removeIcon = Decode("ýØÒü·\u00ADº´Ï¬\u008A\u0085\u0096qcc4hENQX7e\u00115\u000F\u0014\u000B!\u001Dá¤áöø", "åö#©\u0092");
        private string siteNameLabel = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("\u0008:;\r\u0007\u0008X*áéÁüÁÕÍÝøª«½·¸È£\u0095\u0096f", "oN\u0084\n¨[\u0088ÑØ"), 0, false);
        private string siteUrlLabel = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("?ëèüøù\u008BûÖØ\u0092\u00AD®¤¾\u008C¯\u009B\u0098mgh8HVGaM2. 2", "\"÷W\nÆS\u0017ÃQ\u0018g\u0098¥À"), 0, false);
        private string addButtonLabel = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("\0\"35\u000F\0@\"\u0019áÙôùíÅÅðÒ£¥¿°ð¤\u0088\u0097´g~", "Les\u001F\u0088"), 0, false);
        private string defaultsButtonLabel = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("EanzrC\u0005e\\\"\u0014+4.\0\u00025\u0011\u001EêâóµðÌÃÒÊ", ""), 0, false);


/// <summary>
/// The fields are set before BuildUi runs, because it reads context for the name entry and passes
/// buttons to host.
/// </summary>
public HomeServiceSitesDialog(_x_x_xx__x_____xxx_xx_ context, __x_xx__x_x__x____xx_xx host)
        {
            this.context = context;
            this.host = host;
            BuildUi();
        }
        private void BuildUi()
        {
            Title = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("3\u0017äàüý\u008FÿÊÔî¡ª\u00A0º\u0088£\u0087\u0094\u0090kl<MISBP", ""), 0, false);
            nameEntry = new _xx___xxx_x__xxxx_xx();
            nameEntry.Text = context._x_xxx__xx_x_xx__xx__x__.Name;

            __xx_x_x_xxxx____xx_x_(new System.Action(OnOk));

            ___x_x___xx___x_xxxx_();

            headerBox = new HBox();
            Label nameLabel = new _x___xx__x_xx_____(siteNameLabel);
            nameLabel.WidthRequest = NameColumnWidth;
            Label urlLabel = new _x___xx__x_xx_____(siteUrlLabel);
            headerBox.PackStart(nameLabel);
            headerBox.PackStart(urlLabel);

            //Rows
            CreateRows(__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_x__xxx_x__x_xx__x__);

            buttonsBox = new HBox();
            Button btn = new _x_xx__xxxxxx_x_x_x_xx_x(addButtonLabel);
            if (WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x._xx_x__x___xx_x_xxxx_x__)
                host.___xx__x_xx_x___xxx_xx_x(btn);
            btn.Clicked += (object sender, System.EventArgs e) =>
            {
                AddRow();
            };
            buttonsBox.PackStart(btn);

            Button btn2 = new _x_xx__xxxxxx_x_x_x_xx_x(defaultsButtonLabel);
            if (WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x._xx_x__x___xx_x_xxxx_x__)
                host.___xx__x_xx_x___xxx_xx_x(btn2);
            btn2.Clicked += (object sender, System.EventArgs e) =>
            {
                ResetToDefaults();
            };
            buttonsBox.PackStart(btn2);

            mainBox = new VBox();

            // Packs the header, the rows and the buttons into mainBox in that order.
            // ResetToDefaults calls it again after replacing rowsBox.
            LayoutContent();

            Content = mainBox;

            Width = DialogWidth;

            // Focus moves to the name entry only once the dialog is actually shown.
            Shown += OnShown;
        }

        /// <summary>
        /// Derives a seed by adding the first four key characters, then transforms each character
        /// on its own. Because the step is an XOR, applying it twice with the same key returns the
        /// input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] x = text.ToCharArray();
            for (int i = 0; i < x.Length; ++i)
                x[i] = (char)(x[i] ^ (seed + i * 7) % 255);
            return new string(x);
        }

        /// <summary>
        /// Assigns a new VBox to rowsBox instead of clearing the existing one, so the caller must
        /// pack the new box into mainBox through LayoutContent.
        /// </summary>
        private void CreateRows(List<_xx_xx_x_xx_x__x_x___xx_> sites)
        {
            rowsBox = new VBox();

            foreach (_xx_xx_x_xx_x__x_x___xx_ site in sites)
            {
                AddRow(site);
            }
        }

        private void LayoutContent()
        {
            _x__x_x_xx__xxxxxx_xxx_.___x_______x___xxx____x_(mainBox);
            mainBox.PackStart(headerBox);
            mainBox.PackStart(rowsBox);
            mainBox.PackStart(buttonsBox);
        }

        private void OnShown(object sender, System.EventArgs args)
        {
            nameEntry.SetFocus();
        }

        /// <summary>
        /// Makes two passes over rowsBox. The first only collects the names of failing rows; the
        /// second, which runs only if none failed, builds and stores the list.
        /// </summary>
        private void OnOk()
        {
            List<_xx_xx_x_xx_x__x_x___xx_> x = new List<_xx_xx_x_xx_x__x_x___xx_>();
            List<string> invalidNames = new List<string>();
            for (int i = 0; i < rowsBox.Children.Count(); ++i)
            {
                Widget[] cells = ((HBox)rowsBox.Children.ToArray()[i]).Children.ToArray();
                // A row fails when its URL entry does not contain the site type's required
                // substring.
                if (!((TextEntry)cells[1]).Text.Contains(_xx_xx_x_xx_x__x_x___xx_._x_x____xx_x__xx__xxxxx_))
                {
                    var nm = ((TextEntry)cells[0]).Text;
                    // An unnamed row is reported as a decoded prefix plus its 1-based position,
                    // e.g. the third row (i = 2) is reported as the prefix followed by 3.
                    string name = (nm == "" ? Decode("#\u001F\u0013á«", "@\tYÌüM©\u0017E\u0016") + (i + 1) : nm);
                    invalidNames.Add(name);
                }
            }
            bool flag = true;
            if (invalidNames.Count > 0)
            {
                // Builds the message body: a heading and a separator, then the names joined by a
                // decoded separator placed before every name except the first.
                string names = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("\u0007#040\u0001C#\u001EàÚõöìÆÄ÷Ó\u00A0¤\u00A0±ó©\u0082\u0081\u008AhfhB|VLWM\u00105!8,\u0017", "§-Ä©\u0087}\u00140¦}¬\u001AúÞ"), 0, false) + Decode(")", "(6cG²=ÄMñ'Í");
                for (int i2 = 0; i2 < invalidNames.Count; ++i2)
                {
                    if (i2 != 0)
                    {
                        names += Decode("ÝØ", "");
                    }
                    names += invalidNames[i2];
                }
                // Shows the failing names. flag stays false, so nothing is saved and the dialog
                // stays open.
                __xx_x___xx_xxx_x____x.___x_x__x_x__xx____.___xx__x____xx_xx__x__(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("èÚÛ\u00AD§¨ø\u008A\u0081\u0089¡\u009C`zl~YMJ^V'i\u0003</\u0010\u0003\u001F\u001F+çÿóþÖýÙÃÒ\u00A0", "<[§m\u001AEc-¥î"), 0, false), names);
                flag = false;
            }
            if (flag)
            {
                for (int j = 0; j < rowsBox.Children.Count(); ++j)
                {
                    Widget[] cells = ((HBox)rowsBox.Children.ToArray()[j]).Children.ToArray();
                    string name = ((TextEntry)cells[0]).Text;
                    string url = ((TextEntry)cells[1]).Text;
                    // Rows with an empty name or an empty URL are dropped silently, not reported.
                    if (name != "" && url != "")
                    {
                        // A URL that starts with neither of two decoded prefixes gets a third
                        // decoded prefix inserted at index 0. The comparison is ordinal, so case
                        // matters.
                        if (!url.StartsWith(Decode("http://", "vv\u00ADT6þ»R"), System.StringComparison.Ordinal) && !url.StartsWith(Decode("çâéÔØ\u0088\u0096ï", "RiõÝ"), System.StringComparison.Ordinal))
                        {
                            url = url.Insert(0, Decode(",?&)ZHA", "ì3»h\u007FÕP"));
                        }
                        x.Add(new _xx_xx_x_xx_x__x_x___xx_(name, url));
                    }
                }
                // The stored list is replaced as a whole, and host is notified, before the dialog
                // closes.
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_x__xxx_x__x_xx__x__ = x;
                host.__xxxx__x__x__xx______x_();
                Close();
            }
        }

        /// <summary>
        /// Builds a row from an existing site without checking MaxSites or changing the remove
        /// button state of a lone row.
        /// </summary>
        private void AddRow(_xx_xx_x_xx_x__x_x___xx_ site)
        {
            HBox row = new HBox();
            TextEntry x = new _xx___xxx_x__xxxx_xx();
            x.Text = site.__x____xx___xxx_xx__xxxx;
            row.PackStart(x);

            TextEntry x2 = new _xx___xxx_x__xxxx_xx();
            x2.WidthRequest= 400;
            x2.Text = site._xx_xx_x_xxx_x__x_x____x;
            row.PackStart(x2);

            rowsBox.PackStart(row);

            __xxxx_______x_x__x_x___ x3 = new __xxxx_______x_x__x_x___(removeIcon, null);
            x3.VerticalPlacement = WidgetPlacement.Center;
            x3.MinWidth = 24;
            x3.MinHeight = 24;
            row.PackStart(x3);

            // The delegate captures this row, so each remove button removes only its own row.
            x3.__x__x__xxxx_x_x__x_ += delegate (object sender, System.EventArgs e)
            {
                RemoveRow(row);
            };
        }

        /// <summary>
        /// Adds an empty row when the add button is clicked, up to MaxSites rows; once the cap is
        /// reached the click does nothing.
        /// </summary>
        private void AddRow()
        {
            // With a single row, its remove button may have been disabled by RemoveRow, so it is
            // re-enabled before a second row is added.
            if (rowsBox.Children.Count() == 1)
            {
                __xxxx_______x_x__x_x___ buttonOld = (__xxxx_______x_x__x_x___)((HBox)rowsBox.Children.ToArray()[0]).Children.ToArray()[2];
                buttonOld.Sensitive = true;
            }
            if (rowsBox.Children.Count() < MaxSites)
            {
                HBox row = new HBox();
                TextEntry x = new _xx___xxx_x__xxxx_xx();
                x.Text = "";
                row.PackStart(x);

                TextEntry x2 = new _xx___xxx_x__xxxx_xx();
                x2.WidthRequest = 400;
                x2.Text = "";
                row.PackStart(x2);

                rowsBox.PackStart(row);

                __xxxx_______x_x__x_x___ button3 = new __xxxx_______x_x__x_x___(removeIcon, null);
                button3.VerticalPlacement = WidgetPlacement.Center;
                button3.MinWidth = 24;
                button3.MinHeight = 24;
                row.PackStart(button3);

                button3.__x__x__xxxx_x_x__x_ += delegate (object sender, System.EventArgs e)
                {

                    RemoveRow(row);

                };
            }


        }

        /// <summary>
        /// Removes and disposes the row and resizes the dialog. When one row remains, it disables
        /// that row's remove button so the last row cannot be removed with it.
        /// </summary>
        private void RemoveRow(HBox row)
        {
            rowsBox.Remove(row);
            row.Dispose();


            UpdateHeight();



            if (rowsBox.Children.Count() == 1)
            {
                __xxxx_______x_x__x_x___ buttonOld = (__xxxx_______x_x__x_x___)((HBox)rowsBox.Children.ToArray()[0]).Children.ToArray()[2];
                buttonOld.Sensitive = false;
            }

        }

        /// <summary>
        /// Rebuilds the rows from the default list. The layout and height updates must follow,
        /// because CreateRows leaves a new rowsBox that is not yet packed.
        /// </summary>
        private void ResetToDefaults()
        {
            CreateRows(_xx_xx_x_xx_x__x_x___xx_._xx__xxx_x_xx__x__xx___);
            LayoutContent();
            UpdateHeight();
        }
        /// <summary>
        /// Called after rows change so that the window height follows mainBox's requested height.
        /// </summary>
        private void UpdateHeight()
        {

            Height = mainBox.HeightRequest;
        }
    }
}
