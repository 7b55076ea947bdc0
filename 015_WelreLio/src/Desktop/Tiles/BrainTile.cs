/*
 * Builds a 256-pixel tile for one brain entry. The tile holds the thumbnail and name content,
 * three small icons in a row along the bottom, and a colour dot in the lower-left corner. The
 * constructor starts the thumbnail load without waiting, creates the icons, then calls
 * RefreshIcons to fill them from the entry's sync and share state and its saved appearance.
 * UpdateBrain swaps in a new entry and repeats that refresh. The thumbnail and name stay as built.
 */
using WelreLio.Sys;
using WelreLio.Desktop;
using WelreLio.Model;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Tiles {
    /// <summary>
    /// Represents a brain (as it is shown within welrelio list).
    /// </summary>
    /// <remarks>
    /// A tile shows the thumbnail, the status icons and the color of welrelio.
    /// </remarks>
    public partial class BrainTile : Canvas {
        public BrainTile(BrainEntry brainEntry, bool alternateStyle) {
            brain = brainEntry;
            useAlternateStyle = alternateStyle;

            // Not awaited: the constructor carries on and the image appears when loading finishes.
            // thumbnailView already exists because it is created at its declaration.
            LoadThumbnailAsync();

            var until = new TileContent(thumbnailView, brainEntry.Name, alternateStyle);
            if (!brainEntry.IsAvailable) {
                // Unavailable entries are drawn at quarter opacity. OnButtonPressed also ignores
                // presses on them.
                until.Opacity = 0.25;
            }


            this.AddChild(until, 0, 0);

            thumbnailView.WidthRequest =
                thumbnailView.HeightRequest = 256;
            thumbnailView.VerticalPlacement = WidgetPlacement.Center;


            statusIcon = new ImageView();
            shareIcon = new ImageView();

            colorDot = new ColorDot();

            // Must run after statusIcon, shareIcon and colorDot are created, since RefreshIcons
            // and SetAppearance set properties on all three.
            RefreshIcons();

            var status = new ImageView(IconHelper.LoadIcon(Decode("·\u0082\u0094ºrfg{2gOBSK)=z\u0012\u000F\u0008\u0017\u0012\r«ÎáûÈÆüÂÜ°¾¡÷¡\u0084\u009A\u009C\u0093j%bwG", "òú.Ç! øo"), false));

            Rectangle rectangle = new Rectangle();
            var space = 24;
            // Three 14×14 icons spaced 24 apart: lefts 256 − 72 = 184, 208 and 232, all with top
            // 232.
            rectangle.Left = 256 - space * 3;
            rectangle.Top = 232;
            rectangle.Height = 14;
            rectangle.Width = 14;

            this.AddChild(shareIcon, rectangle);
            // Rectangle is a value type, so each stored bounds keeps the position it had before
            // Left is moved on.
            shareIconBounds = rectangle;
            rectangle.Left += space;
            this.AddChild(statusIcon, rectangle);
            statusIconBounds = rectangle;
            rectangle.Left += space;
            this.AddChild(status, rectangle);
            propertiesIconBounds = rectangle;
            rectangle.Left = 10;
            rectangle.Top = 221;
            rectangle.Width = 25;
            rectangle.Height = 25;
            // The colour dot sits at (10, 221), sized 25×25, below the left side of the tile.
            this.AddChild(colorDot, rectangle);

            // The inner button handles presses like the tile itself.
            if (Common.FeatureFlags.TileButtonEnabled) {
                until.OpenButton.ButtonPressed += OnButtonPressed;
            }
            this.ButtonPressed += OnButtonPressed;
            // Same values as TileSize and TileMargin.
            WidthRequest = 256;
            Margin = 20;
        }

        /// <summary>
        /// Refreshes only the icons and colour dot. The thumbnail and name label keep the values
        /// from construction.
        /// </summary>
        public void UpdateBrain(BrainEntry brainEntry) {
            brain = brainEntry;
            RefreshIcons();
        }

        /// <summary>
        /// Sync states other than Synced, Syncing and Failed leave the status icon as it was.
        /// </summary>
        void RefreshIcons() {
            if (brain.SyncState == BrainSyncState.Synced) {
                statusIcon.Image = Image.FromResource(Decode("<\u0007\u0013?öêû÷\u008EãËÆ×·¥¡ö\u0096\u008B\u008C\u0093\u009Ep$Sj~OCgO#=%$p7\t\u001E\u0015õí¡æóÃ", "\u0008\u0086÷áU"));
                statusIcon.TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("PAXAX'\"`\u0017.\u0002\u0003\u001F+\u000Bçùáè\u008CûÕÚÑ±©", "\u008BvPÊÕ~ãø"), 0, false);
            } else if (brain.SyncState == BrainSyncState.Syncing) {
                statusIcon.Image = Image.FromResource(Decode("wBTzM'$:u&\u000C\u0003\u001C\nêü½ÓÌÉÈÓÎê\u0089\u00A0¸\u0089\u0089½\u0081\u009Dp~a7s^@VY'd!68", "»yzs¬¾\rÍ"));
                statusIcon.TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("JLDCNNn¶ÌÌÜ¬¸ÉÏ‚„†‚›‡ïçÞñÛ¿ô´ÈÁËÌ\0", "½äÁ¯Üú¬Ø"), 0, false);
            } else if (brain.SyncState == BrainSyncState.Failed) {
                statusIcon.Image = Image.FromResource(Decode("gie?cNVjLB[XxfhK>C?L«·­Û­“›ŒŒÇé·»¬dus_€~]ba“”Œh~t}r4779FZZikc¾£´Ý¬¤òîû“'Itt", "CÂÊï¼ïØý½Ÿ¡œ"));
                statusIcon.TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("BsnWJU\\n\u0005<45\r9\u0005\u0019\u000Bóþº×ÍÊÑÛ", "×¥¿Ñ\u000BpÒP"), 0, false);
            }
            if (brain.ShareState == Common.BrainSharing.ShareState.Public ||
                brain.ShareState == Common.BrainSharing.ShareState.SharedByMe) {
                shareIcon.Image = Image.FromResource(Decode("LTTP\\TPXPVV[Xdc14¼¦ªÆ£Ÿ˜˜‚”˜˜íÑËÜËÒÓËÑÔ¦¦¦}rvy~$#*1'%", "¨ê\u000Bµ"));
                shareIcon.TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÜýìÕÌÓÞì\u008B¢¶·\u008Bº\u009A\u0089kky{wQU\u001Do/$&%)\u0001\u000F", "ùsê9Kb\u0090Ù³ä\u0088¯"), 0, false);
            } else if (brain.ShareState == Common.BrainSharing.ShareState.SharedWithMe) {
                shareIcon.Image = Image.FromResource(Decode("u@JtO%\"<w$\u0002\u001D\u001E\u0008ìú¿ÑòÇÊÑÈì\u008B¢¶·\u008B¿\u0087\u009Bv|c9NPN_S\"f?8:", "\u008DòÝÂã"));
                shareIcon.TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "¾\"\u0013>)è"), 0, false);
            } else if (brain.ShareState == Common.BrainSharing.ShareState.NotShared) {
                shareIcon.Visible = false;
                shareIcon.TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("º\u009Bu~u|G\u0007rE_,\"\u00053\u0012\u0001\r\u001F\u0011íÿë·ðÕÇÃÝ·¯", "K_!,\u0095ºh"), 0, false);
            }


            // The appearance is looked up by both Id and HomeThoughtId on every refresh.
            SetAppearance(DesktopApp.BrainSettings.GetAppearance(
                brain.Id,
                brain.HomeThoughtId));
        }

        public void SetAppearance(BrainProperties.Appearance brainAppearance) {
            appearance = brainAppearance;
            // The dot is shown only with a non-null appearance, a TileColor value, and a nonzero
            // ARGB. A colour whose ARGB is 0 counts as no colour and hides the dot.
            if (brainAppearance != null && brainAppearance.TileColor.HasValue && brainAppearance.TileColor.Value.Argb != 0) {
                colorDot.DotColor = IconHelper.ToColor(brainAppearance.TileColor.Value);
                colorDot.Visible = true;
                return;
            }
            colorDot.Visible = false;
        }


    }

}
