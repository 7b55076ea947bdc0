/*
 * Copies the per-tab settings of a _x_x_x_____x___xx_x_x__x into a SavedTabState, field by field.
 * These settings cover the selected brain, the splitter and panel layout, zoom, the attachment and
 * the user. The Pinboard field is not assigned by the constructor.
 */
using CalsaVia;
using Plex;
using WelreLio.Client;
using WelreLio.Data;
using WelreLio.Data.Models;
using WelreLio.Data.Sys;
using WelreLio.NativeInterop;
using WelreLio.Utils;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    using static MyExtensions;

    public class SavedTabState : _x_x_x_____x___xx_x_x__x
    {
        /// <summary>
        /// Left unset by the constructor below.
        /// </summary>
        public WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xxxxx__x____xx_xx Pinboard;

        public SavedTabState(_x_x_x_____x___xx_x_x__x source)
        {
            IsInboxTab = source.IsInboxTab;
            SelectBrain = source.SelectBrain;
            BrainId = source.BrainId;
            __xx_xx__x____xxx__x__xx = source.__xx_xx__x____xxx__x__xx;
            ShowForgottenThoughts = source.ShowForgottenThoughts;
            ShouldHidePrivateThoughts = source.ShouldHidePrivateThoughts;
            MainSplitterState = source.MainSplitterState;
            MainSplitterPosition = source.MainSplitterPosition;
            MainSplitterSwapped = source.MainSplitterSwapped;
            ContentSplitterPosition = source.ContentSplitterPosition;
            MainSplitterIsHorizontal = source.MainSplitterIsHorizontal;
            RightPanelIsOpen = source.RightPanelIsOpen;
            RightPanelSelectedTab = source.RightPanelSelectedTab;
            RightPanelSpitterPosition = source.RightPanelSpitterPosition;
            TimelinePanelIsOpen = source.TimelinePanelIsOpen;
            AttachmentId = source.AttachmentId;
            PlexPersistentUserState = source.PlexPersistentUserState;
            NotesEditorTextZoomRatio = source.NotesEditorTextZoomRatio;
            UserId = source.UserId;

            SelectedThoughtIds = source.SelectedThoughtIds;

            AttachmentsListSplitterIsHorizontal = source.AttachmentsListSplitterIsHorizontal;
            // A stored splitter position of zero is replaced by 250. The replacement is written
            // into the source object as well as this copy, so the source reads 250 afterwards too.
            // Any non-zero value, negative ones included, is copied unchanged.
            if (source.AttachmentsListSplitterPosition == 0.0)
                source.AttachmentsListSplitterPosition = 250d;
            AttachmentsListSplitterPosition = source.AttachmentsListSplitterPosition;
        }
    }
}
