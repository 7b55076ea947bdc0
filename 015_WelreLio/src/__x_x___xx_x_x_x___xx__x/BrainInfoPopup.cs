/*
 * Builds an undecorated, fixed-width popup that describes one entry and lists the other entries
 * and the available servers. The constructor assembles the whole widget tree once: a header, then
 * a details section with links and a settings button, then an optional pinned section, an
 * always-present section for the rest, and one row per server. The details section is built only
 * when the given id is not the sentinel and FindBrain finds a match. Row clicks reach OpenBrain or
 * RemoveBrain through the callbacks given to CreateBrainRow, and both dispose the popup before
 * acting. Refresh later fills the title, status and details from a background fetch and rewrites
 * every row label kept in entryLabels, so it relies on the state the constructor left behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    /// <summary>
    /// Keeps the labels it must rewrite later (title, subtitle, details, status and each row's
    /// name) as fields, so Refresh can update them after construction.
    /// </summary>
    public sealed class BrainInfoPopup : _x__x__x______x_x__x__x_
    {
        /// <summary>
        /// Side length of the remove icon; CreateBrainRow also subtracts it from the row width when
        /// sizing the name label.
        /// </summary>
        private const int RemoveIconSize = 25;
        /// <summary>
        /// Fixed popup width, also passed to CreateBrainRow as the width budget for each row.
        /// </summary>
        private const int PopupWidth = 350;
        /// <summary>
        /// Comes from an as-cast in the constructor, so it is null when the static source holds
        /// another type; the other-entries filter and OpenBrain both read it.
        /// </summary>
        private _x__x_xxx_x_x_x_____x___ brainContext;
        /// <summary>
        /// Id and matching entry captured at construction; Refresh only touches the details when
        /// the id is not the sentinel value and the entry was found.
        /// </summary>
        private Guid brainId;
        private WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_ brainEntry;
        private Xwt.Label titleLabel;
        private Xwt.Label subtitleLabel;
        private Xwt.Label detailsLabel;
        private Xwt.Label statusLabel;
        /// <summary>
        /// Maps each listed entry to its name label so Refresh can rewrite the texts.
        /// CreateBrainRow fills it with Add, which throws on a duplicate key, so an entry may be
        /// listed only once.
        /// </summary>
        private Dictionary<WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_, Xwt.Label> entryLabels;

        /// <summary>
        /// Parent window, kept so OpenBrain can ask it to redraw after switching.
        /// </summary>
        private _x___xxxxx___xxx_x__ owner;
        /// <summary>
        /// Created only in the details branch; Refresh appends the extra-item labels to it.
        /// </summary>
        private Xwt.VBox detailsBox;
        private Xwt.VBox contentBox;

        public BrainInfoPopup(_x___xxxxx___xxx_x__ parent, Guid currentBrainId) :
                base(parent)
        {
            owner = parent;
            this.Decorated = false;
            this.Resizable = false;
            this.ShowInTaskbar = false;
            this.Padding = 0;
            this.Width = PopupWidth;
            brainId = currentBrainId;
            // FindBrain returns null for the sentinel id or when no entry matches, and a null here
            // turns off the details section below.
            brainEntry = FindBrain(currentBrainId);

            brainContext = __xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_._x_x____xxx__xxxxx_x_._____xx__xx______x_xxx__.__x_x_xxx_xx____xxxx as _x__x_xxx_x_x_x_____x___;

            contentBox = new Xwt.VBox()
            {
                Margin = 1,
                BackgroundColor = ___xxxxxxxxxxxx____x____._x_xxxxx_xx_xx__x___
            };

            // Shared by the detail labels and by the packing choice for the settings button; with
            // Start the button is packed from the start of its row.
            var alignment = Xwt.Alignment.Start;
            titleLabel = new ___x_____xx_x_x_x_xx_x__(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Unscramble("ÖðÁËÁÒ\u0092\u0082©²·ª\u0088\u0099Ú·liptPHAM", "CæD$Õ\u0013dzþ\u0089"))) {
                TextAlignment = Xwt.Alignment.Center,
                Margin = 5
            };

            titleLabel.Font = titleLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            var headerBox = new Xwt.VBox()
            {
                BackgroundColor = ___xxxxxxxxxxxx____x____._x__x_x___x____x___xxx__,
                Margin = 0,
                Spacing = 0
            };

            headerBox.PackStart(titleLabel, expand: true);

            subtitleLabel = new ___x_____xx_x_x_x_xx_x__()
            {
                TextAlignment = Xwt.Alignment.Center,
                MarginBottom = 5,
            };

            // Same condition as the details section below, which is a real id with a found entry.
            // The title's bottom margin is removed so title and subtitle sit together.
            if (currentBrainId != WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_.__x__xxx_x__x___x__xxx_x && brainEntry != null)
            {
                subtitleLabel.Text = brainEntry._xx_xx____xx__x_x_x__xx_;

                titleLabel.MarginBottom = 0;
                headerBox.PackStart(subtitleLabel, expand: true);
            }

            var headerFrame = new Xwt.VBox();

            // The header is wrapped in a frame with a different background, the same layering
            // CreateSectionHeader uses for section titles.
            headerFrame.BackgroundColor = ___xxxxxxxxxxxx____x____._x__xx_x_x_xx__xxxx_x__;
            headerFrame.PackStart(headerBox, expand: true);

            contentBox.PackStart(headerFrame);

            // The details, help link, add link and settings button exist only for a found,
            // non-sentinel entry; otherwise detailsBox, detailsLabel and statusLabel stay null.
            if (currentBrainId != WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_.__x__xxx_x__x___x__xxx_x && brainEntry != null)
            {
                detailsBox = new Xwt.VBox
                {
                    Spacing = 2,
                    MarginRight = 5
                };
                detailsLabel = new ___x_____xx_x_x_x_xx_x__()
                {
                    TextAlignment = alignment,
                    MarginLeft = 5
                };
                detailsBox.PackStart(detailsLabel);
                // The details and status texts are left empty here and are filled in by Refresh.
                statusLabel = new ___x_____xx_x_x_x_xx_x__()
                {
                    TextAlignment = alignment,
                    MarginLeft = 5
                };
                detailsBox.PackStart(statusLabel);
                // FindServer uses First, so the entry's server id must be present in the server
                // list or this throws InvalidOperationException.
                var server = FindServer(brainEntry._x_xx_x__x___xxxx_x_x_);
                Xwt.Label serverLabel = new ___x_____xx_x_x_x_xx_x__(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Unscramble("", "=E§µp\u0088v\nár"), new[] { server._xxxxxx_x___xxxx___x____, server._x__xxx______xx___xxxx_ }))
                {
                    TextAlignment = alignment,
                    MarginLeft = 5
                };
                detailsBox.PackStart(serverLabel);
                contentBox.PackStart(detailsBox);
                var helpLink = new Xwt.LinkLabel
                {
                    Text = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Unscramble("", "NÒ½y.\u0003¡\u0003o")),
                    MarginLeft = 5
                };
                // The target is a static base string joined with a fixed suffix and handed to the
                // static opener together with true.
                helpLink.NavigateToUrl += (sender, e) =>
                {
                    ______xxx_x__xxxxxxx_x_x._x_xxxxx_x__xx_x__x__x_x(
                        WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x_x__xxx_xxxx__x_x_x._xxx_xxxx___xxx____xxx__
                            + Unscramble("\u00A0÷þÇÄÇ×´èº¢³Î\u008C\u0090\u009Bth|8}V^Y", ""),
                        true
                    );
                };
                contentBox.PackStart(helpLink);

                var addLink = new Xwt.LinkLabel
                {
                    Text = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Unscramble("¼ifbz{\rgPV^!(\u0011#\u0016\u000C\u0002\u0019\u001FéÍðùÎÝÁÂÎê\u009F»\u00AD\u008C\u0082", "~S8îê")),
                    MarginLeft = 5
                };
                // Calls _x__x_xxx_x__x___xxx__(false) before opening the dialog for the current
                // id, then runs that dialog with a static argument; the popup itself is not
                // disposed here.
                addLink.NavigateToUrl += (sender, e) =>
                {
                    _x__x_xxx_x__x___xxx__(false);
                    var dialog = new _xx_xxx__x_x__x_x____x(currentBrainId);
                    dialog.____xx_x____xxx_x___x_xx(__xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_);
                };
                contentBox.PackStart(addLink);

                var buttonRow = new Xwt.HBox
                {
                    Spacing = 0
                };
                var settingsButton = new _xx__x___x__x_x__x__x_xx(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Unscramble("ZLM_U&f\u000E5>\u000B\u001E\u001C\r®ËáòóÖÞ", "")))
                {
                    MarginRight = ButtonMarginRight
                };
                settingsButton.MarginLeft = 5;
                // Passes brainEntry with false to the static settings call; unlike the row
                // actions, this does not dispose the popup.
                settingsButton.Clicked += (sender, e) =>
                {
                    __x_xx___x__xxx____xx_._x_x_x_x_x_xx_xx_xx__xxx(brainEntry, false);
                };
                if (alignment == Xwt.Alignment.End)
                {
                    buttonRow.PackEnd(settingsButton);
                }
                else
                {
                    buttonRow.PackStart(settingsButton);
                }
                contentBox.PackStart(buttonRow);
            }

            // Takes every entry except the one whose id equals the context's current id. The next
            // two queries split this by the same flag and its negation, so each entry lands in
            // exactly one part.
            var otherBrains = __x_xx___x__xxx____xx_._x_x__xx___x__x_xx_xx__x.___x__xx_x___xx__xx_x___
                .Where(brain => brain._x_xxx___xxx___xxx_x___x != brainContext.__xx__xx__x_x_x___xx_x).ToList();

            var pinnedBrains = otherBrains.Where(brain => brain.__xxxx_x_x_x_xx_xx____xx).ToList();

            var unpinnedBrains = otherBrains
                .Where(brain => !brain.__xxxx_x_x_x_xx_xx____xx).ToList();

            // List.Sort uses the default comparer, so the order comes from the entry type's own
            // comparison; the two parts are sorted separately so pinned entries stay above the
            // rest.
            pinnedBrains.Sort();

            unpinnedBrains.Sort();

            entryLabels = new Dictionary<WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_, Xwt.Label>();

            // The pinned header and box are added only when at least one pinned entry exists,
            // whereas the section below is always shown, even when empty.
            if (pinnedBrains.Count > 0)
            {
                var pinnedHeader = CreateSectionHeader(
                    WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Unscramble("rT%'=>N&\r\u0016\u0013öäå¶ÞÓÙÜÞ¬½¹´¿\u0091\u0089\u0097»aj\u007FbpQ_", "øåwßcL®\u009Am3\u000B"))
                );
                contentBox.PackStart(pinnedHeader);

                var pinnedBox = new Xwt.VBox
                {
                    MarginLeft = 5,
                    MarginBottom = 5
                };
                contentBox.PackStart(pinnedBox);

                foreach (var pinnedBrain in pinnedBrains)
                {
                    // Each row routes clicks to OpenBrain and removals to RemoveBrain, and
                    // registers its name label in entryLabels for Refresh.
                    var row = CreateBrainRow(
                        pinnedBrain,
                        PopupWidth,
                        _xx_xxxx__xx___xx_x_xx__.___x__xxx_xxxxx__xx_x,
                        entryLabels,
                        OpenBrain,
                        RemoveBrain
                    );
                    pinnedBox.PackStart(row);
                }

            }

            {
                var otherHeader = CreateSectionHeader(
                    WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Unscramble("ÖðÁËÁÒ\u0092\u0082©²·ª\u0088\u0099Ú´wbtj^EN[N,=#", ""))
                );
                contentBox.PackStart(otherHeader);

                var otherBox = new Xwt.VBox
                {
                    MarginLeft = 5,
                    MarginBottom = 5,
                };
                contentBox.PackStart(otherBox);

                foreach (var otherBrain in unpinnedBrains)
                {
                    var row = CreateBrainRow(
                        otherBrain,
                        PopupWidth,
                        _xx_xxxx__xx___xx_x_xx__.___x__xxx_xxxxx__xx_x,
                        entryLabels,
                        OpenBrain,
                        RemoveBrain
                    );
                    otherBox.PackStart(row);
                }

                // The icon is loaded once and shared by every server button.
                var serverIcon = ______xxx_x__xxxxxxx_x_x.__xxx__xxxxxxx_xx_x_xx__(Unscramble("\u008D\u0088\u0082¬\u0087\u009Dme<]ETEAS3d\u00185>\u0001\u0008\u0007UÃíôÖýÆÃÆÔµæ¿¸º", ""), true);

                foreach (var availableServer in __x_xx___x__xxx____xx_._x_x__xx___x__x_xx_xx__x.___x_x_x__xxx__x________())
                {
                    var serverRow = new Xwt.HBox();
                    // The row height equals the icon-size constant, which the margin calculation
                    // below relies on.
                    serverRow.HeightRequest = _xx_xxxx__xx___xx_x_xx__.___x__xxx_xxxxx__xx_x;

                    var serverButton =
                        new _x_xxx_x__xx__xxxx_x__x(serverIcon, Xwt.ButtonStyle.AlwaysBorderless);
                    // The button and the name label behave alike: each disposes the popup first
                    // and then passes the server to the static handler.
                    serverButton.________xxx_______xx += (sender, e) =>
                    {
                        Dispose();
                        __xx__x_xx_x_xx_xx_x__x_.___x_x_x_x_x_xxxx____(availableServer);
                    };
                    // Centers the icon in a square as wide as the row is high. With a height of 32
                    // and an icon 16 wide, each side gets (32 - 16) * 0.5 = 8.
                    serverButton.MarginLeft = serverButton.MarginRight = (_xx_xxxx__xx___xx_x_xx__.___x__xxx_xxxxx__xx_x - serverIcon.Width) * 0.5;
                    serverRow.PackStart(serverButton);

                    var serverNameLabel = new ___x_____xx_x_x_x_xx_x__(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Unscramble("RtEG]^n\u0006-63\u0016\u0004\u0005V3éêýõöÆ", ""))
                        + Unscramble("µ", "ñºïøõþ\u008B6l")
                        + availableServer._xxxxxx_x___xxxx___x____);
                    serverRow.PackStart(serverNameLabel);
                    serverNameLabel.ButtonPressed += (sender, e) =>
                    {
                        // Marks the press as handled so it does not propagate further, then
                        // disposes the popup.
                        e.Handled = true;

                        Dispose();
                        __xx__x_xx_x_xx_xx_x__x_.___x_x_x_x_x_xxxx____(availableServer);
                    };

                    // The server with the constant id is disabled and recoloured only while the
                    // static flag is also true; every other server stays clickable.
                    if (availableServer.___x_x__xxxx_xxx_xxxxx__ ==
                        WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x_x__xxx_xxxx__x_x_x._xxx_x_x_x_xxx_x__x_xxx &&
                        WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x_x__xxx_xxxx__x_x_x.___xxxxxx___xxx_x_____xx)
                    {
                        serverButton.Sensitive = false;
                        serverNameLabel.Sensitive = false;
                        serverNameLabel.TextColor = ___xxxxxxxxxxxx____x____._x_x____xx_xxx___xxx_x_x;
                    }

                    otherBox.PackStart(serverRow);
                }

                // contentBox has a one-pixel margin, so this box's background shows as a thin edge
                // around the content.
                var outerBox = new Xwt.VBox
                {
                    BackgroundColor = ___xxxxxxxxxxxx____x____._x__xx_x_x_xx__xxxx_x__
                };

                outerBox.PackStart(contentBox);

                Content = outerBox;
            }
        }


        /// <summary>
        /// Builds a centered title on one background inside a frame of another colour, matching the
        /// main header's look.
        /// </summary>
        private Xwt.Widget CreateSectionHeader(string title)
        {
            var titleRow = new Xwt.HBox()
            {
                BackgroundColor = ___xxxxxxxxxxxx____x____._x__x_x___x____x___xxx__,
                MarginTop = 1,
                MarginBottom = 1,
                MarginRight = 0
            };

            titleRow.PackStart(new ___x_____xx_x_x_x_xx_x__(title) { TextAlignment = Xwt.Alignment.Center, Margin = 5}, expand: true);

            var frame = new Xwt.VBox()
            {
                BackgroundColor = ___xxxxxxxxxxxx____x____._x__xx_x_x_xx__xxxx_x__
            };
            frame.PackStart(titleRow, expand: true);

            return frame;
        }


        /// <summary>
        /// XORs each character with a key-derived value. The seed is the sum of the key's first
        /// four characters, wrapped to a char, and index i uses (seed + i * 7) % 255, because %
        /// binds tighter than ^. For a seed of 100, index 2 uses 114. Applying it again with the
        /// same key restores the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }


        /// <summary>
        /// Builds one row with an icon, a name label and, when allowed, a remove button. Releasing
        /// a mouse button anywhere on the row calls onSelect. When labels is null, the name label
        /// is simply not registered.
        /// </summary>
        public static Xwt.Widget CreateBrainRow(WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_ entry, int width,
            int iconSize,
            Dictionary<WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_, Xwt.Label> labels, Action<WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_> onSelect, Action<WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_> onRemove)
        {

            var row = new Xwt.HBox()
            {
                Spacing = 5
            };
            row.ButtonReleased += (sender, e) =>
            {
                onSelect(entry);
            };

            row.PackStart(new _xx_xxx___x_x___xx_xx(__x_xx___x__xxx____xx_.___xx_xxx__x_x__x_._x_x__x_x_x_xxx_xxx_xx_(entry._x_xxx___xxx___xxx_x___x, iconSize, null), iconSize * 0.5));

            // Width left for the name after the icon, the remove icon and 20 units of spacing:
            // with width 350 and iconSize 32 it is 350 - (32 + 25 + 20) = 273. Longer names are
            // cut with an ellipsis at the end.
            var nameLabel = new ___x_____xx_x_x_x_xx_x__(entry._xx_xx____xx__x_x_x__xx_)
            {
                Ellipsize = Xwt.EllipsizeMode.End,
                WidthRequest = width - (iconSize + RemoveIconSize + 20)
            };

            // When this field is set, the plain name is replaced by a composite of three fields
            // with fixed separators. The server's name is appended unless the server id is the
            // constant one. Refresh writes the same composite for every registered label without
            // this null check.
            if (entry._x_xx______x_x_xx__xxxx_ != null)
            {
                // The lookup runs before the id comparison, so it must succeed even for the
                // constant server id.
                var server = FindServer(entry._x_xx_x__x___xxxx_x_x_);
                nameLabel.Text = entry._xxxxx__xx_x_xx__x___xxx + Unscramble("Y", "") +
                     entry._x__xxx_x____xxx___x____
                     + Unscramble("\u0088\u0087", "+-iæ\u0083Ã2«\u0096") + entry._x_xx______x_x_xx__xxxx_
                    + Unscramble("_", "tÞ0ò©\u0088§");

                if (entry._x_xx_x__x___xxxx_x_x_ != WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x_x__xxx_xxxx__x_x_x
                        ._xxx_x_x_x_xxx_x__x_xxx)
                    nameLabel.Text += Unscramble("\u0098\u0092æ", "QÅ\u0098\tÉÚ") + server._xxxxxx_x___xxxx___x____;
            }


            labels?.Add(entry, nameLabel);

            row.PackStart(nameLabel);

            // The remove button is offered only for unpinned entries for which the static query
            // with (id, false, true) returns an empty collection.
            if (!entry.__xxxx_x_x_x_xx_xx____xx && __x_xx___x__xxx____xx_._x_x__xx___x__x_xx_xx__x._xx_x_xx___x_xxx__x____x(
                    entry._x_xxx___xxx___xxx_x___x, false, true).Count == 0)
            {
                var removeButton = new _x_xxx_x__xx__xxxx_x__x(
                    ______xxx_x__xxxxxxx_x_x.__xxx__xxxxxxx_xx_x_xx__(Unscramble("", "{P\u0017üN"), true).WithSize(RemoveIconSize),
                    Xwt.ButtonStyle.AlwaysBorderless
                );
                removeButton.________xxx_______xx += (sender, e) =>
                {
                    onRemove(entry);
                };
                row.PackEnd(removeButton);
            }

            return row;
        }

        /// <summary>
        /// Searches the current server list linearly. First throws InvalidOperationException when
        /// no server has the id, so every caller depends on the id existing.
        /// </summary>
        private static WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x_x__xxx_xxxx__x_x_x FindServer(Guid
         serverId)
        {
            var servers = __x_xx___x__xxx____xx_._x_x__xx___x__x_xx_xx__x.___x_x_x__xxx__x________();
            var server =
                servers.First(candidate =>
                    candidate.___x_x__xxxx_xxx_xxxxx__ == serverId);
            return server;
        }

        /// <summary>
        /// Returns null for the sentinel id without searching, and returns null with a logged
        /// message when nothing matches. SingleOrDefault throws if two entries share the id.
        /// </summary>
        private WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_ FindBrain(Guid id)
        {
            if (id == WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_.__x__xxx_x__x___x__xxx_x)
                return null;

            var brain = __x_xx___x__xxx____xx_._x_x__xx___x__x_xx_xx__x.___x__xx_x___xx__xx_x___
                .SingleOrDefault(candidate => candidate._x_xxx___xxx___xxx_x___x == id);

            if (brain == null)
                Log.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Unscramble("áÈÞÙÑ±ì¿µ\u0082\u0089\u009B\u0093ÝdopuTF[\u0016[+9r\"P\u001A@", "\t\u007F£vÊ\u008Eò"), new object[] { id }));
            return brain;
        }


        /// <summary>
        /// Disposes the popup before handing the entry to the static removal call.
        /// </summary>
        private void RemoveBrain(WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_ entry)
        {
            Dispose();
            __x_xx___x__xxx____xx_._x_x__xx___x__x_xx_xx__x.____xx_x___xx__x_xx_x_xx(entry);
        }

        /// <summary>
        /// Disposes the popup first. Pinned entries switch directly; others go through a dialog
        /// built from their server and name, and switch only when the dialog leaves a non-empty
        /// Guid. Both paths set the static current id, call one context method when its property is
        /// non-null and the other otherwise, then ask the owner to redraw.
        /// </summary>
        private void OpenBrain(WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_ entry)
        {
            this.Dispose();

            if (entry.__xxxx_x_x_x_xx_xx____xx)
            {
                __x_xx___x__xxx____xx_._xx__x__x_xxx____xx___x = entry._x_xxx___xxx___xxx_x___x;
                if (brainContext._x___x__xxx_xx_x_xx___x is not null)
                {
                    brainContext._x_xx_x__x__x_x_xxxx__x(entry._x_xxx___xxx___xxx_x___x);
                }
                else
                {
                    brainContext.____x___xxxxxx__x__x___(entry._x_xxx___xxx___xxx_x___x, false);
                }

                owner.QueueDraw();
                return;
            }

            var dialog = new _xx_x___xx_x_xx_____xx_(FindServer(entry._x_xx_x__x___xxxx_x_x_), entry._xx_xx____xx__x_x_x__xx_);
            // The dialog's Guid result is read as soon as this call returns.
            dialog.____xx_x____xxx_x___x_xx(__xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_);

            if (dialog._xx__x_xx___xxx___x_x_x_ != Guid.Empty)
            {
                __x_xx___x__xxx____xx_._xx__x__x_xxx____xx___x = dialog._xx__x_xx___xxx___x_x_x_;
                if (brainContext._x___x__xxx_xx_x_xx___x is not null)
                {
                    brainContext._x_xx_x__x__x_x_xxxx__x(dialog._xx__x_xx___xxx___x_x_x_);
                }
                else
                {
                    brainContext.____x___xxxxxx__x__x___(entry._x_xxx___xxx___xxx_x___x, false);
                }

                owner.QueueDraw();
            }
        }

        /// <summary>
        /// Updates the shown texts in place: the title, subtitle and status for the current entry,
        /// its details from a background fetch, and then every row label in entryLabels.
        /// </summary>
        public void Refresh()
        {
            if (brainId != WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_.__x__xxx_x__x___x__xxx_x &&
                brainEntry != null)
            {
                titleLabel.Text = brainEntry._xxxxx__xx_x_xx__x___xxx + Unscramble("k", "0zFZè") + brainEntry._x__xxx_x____xxx___x____ +
                                              Unscramble("ëú", "¶ð<ç¬F") + brainEntry._x_xx______x_x_xx__xxxx_ + Unscramble("j", "C=§\u001BöÅþZi");

                subtitleLabel.Text = brainEntry._xx_xx____xx__x_x_x__xx_;
                statusLabel.Text = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Unscramble("", ""));


                // The data is fetched on the thread pool, and the continuation runs on the
                // synchronization context current at this call. Refresh must therefore run on a
                // thread that has one, since FromCurrentSynchronizationContext throws otherwise,
                // and the label updates then happen on that thread.
                Task.Run(() => __x_xx___x__xxx____xx_._x_x__xx___x__x_xx_xx__x.__x___x_x_xx_xx_x_xxxx_(brainId)._x___xxx_x_____x_xx_x__().Data
                ).ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        Log._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(task.Exception.ToString(), Array.Empty<object>()));
                    }

                    var info = task.Result;
                    if (info != null)
                    {
                        detailsLabel.Text = info.__xx__x__xx_xxxx_x__x_x;
                        statusLabel.Text = info.__x___x_xxx_xxx_xxxx__xx;
                        // When the fetched item list is non-empty, a heading and one indented
                        // label per item are appended to detailsBox below the existing labels.
                        if (info._x_____x_x_____x____x___.Count > 0)
                        {
                            detailsBox.PackStart(
                                new ___x_____xx_x_x_x_xx_x__()
                                {
                                    Text = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Unscramble("©\u009D\u009Aoev6^EN[N,=~\u0012&\u0011\t\u0001\u0014àäÎõþËÞÜÍ³", "i£nrB\nz"))
                                            + Unscramble("¥", "MSã\u001B¶xC\u008E"),
                                    MarginLeft = 5
                                }
                            );
                            // Each item shows its two fields joined by a fixed separator and is
                            // indented by 20.
                            foreach (var item in info._x_____x_x_____x____x___)
                            {
                                detailsBox.PackStart(
                                    new ___x_____xx_x_x_x_xx_x__()
                                    {
                                        Text = $"{item.____x______xxx_xxx___}{Unscramble("\u0094\u0095", "`\u0014iÐö¹\u009E")}{item.__x_xx_xxxxx_x_xx__xxx}",
                                        MarginLeft = 20
                                    }
                                );
                            }
                        }
                    }
                    else
                        statusLabel.Text = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Unscramble("\u009D\u0089\u0086\u0082\u009A\u009B*JqzOR@A\u0012\0%$4;(\u0002\08íçþòýÑøÜé¤º¹³¯", "ÏÚºt\u0010j"));
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }

            // Rewrites every row label with the three-field composite and adds the server's name
            // unless the server id is the constant one, as CreateBrainRow does for entries with
            // the optional field set.
            foreach (var pair in entryLabels)
            {
                var server = FindServer(pair.Key._x_xx_x__x___xxxx_x_x_);
                pair.Value.Text = pair.Key._xxxxx__xx_x_xx__x___xxx + Unscramble("i", "\u0005Nå\u0010ýaWL<£") +
                    pair.Key._x__xxx_x____xxx___x____ + Unscramble("hg", "Mê]²\u0012") + pair.Key._x_xx______x_x_xx__xxxx_
                    + Unscramble("\u0019", "$bÆâ\u0010×\u0080");

                if (pair.Key._x_xx_x__x___xxxx_x_x_ != WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x_x__xxx_xxxx__x_x_x
                        ._xxx_x_x_x_xxx_x__x_xxx)
                {
                    pair.Value.Text +=
                        Unscramble("GCU", "\\LëÒÑV</)\u0096é\u009Fz") + server._xxxxxx_x___xxxx___x____;
                }
            }
        }


        /// <summary>
        /// Writes one fixed message through the shared logger.
        /// </summary>
        private void LogNotice()
        {
            Log.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Unscramble("\u008F\u0094\u0082\u0092\u0092oo1|vGA[\\b #w0\n\u0018S\u0013ìøãóðÁÅÆÜ¤é", "'¦LÅ[I<\u0098Ô;ý"), Array.Empty<object>()));
        }

        /// <summary>
        /// Static logger shared by FindBrain, Refresh and LogNotice.
        /// </summary>
        private static readonly WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger Log =
            WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.GetLogger(Unscramble(">\u0019\u001D=ôìýõ\u008CíÕÄÕ±££ô\u00A0\u008B\u008C\u0099\u0088kxWs@D@Q", ""));



        /// <summary>
        /// Right margin of the settings button, 0 on Mac and 5 elsewhere. As a static readonly
        /// field, it is set before any instance is built.
        /// </summary>
        private static readonly double ButtonMarginRight = WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac ? 0.0 : 5.0;
    }
}
