/*
 * Wraps a view state and a user state in subclasses whose constructors copy the listed fields from
 * an existing instance, so the user state carries a list of ExtendedViewState in place of the base
 * ViewStates list. ExtendedUserState builds one ExtendedViewState per source view state, in the
 * order the source lists them. The extended view state adds a PaneLayout field that the copying
 * constructor never sets.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Views
{
    public class ExtendedViewState : ViewState
    {
        /// <summary>
        /// Not assigned by the constructor below, so it is null right after construction.
        /// </summary>
        public WelreLio.Persistence.PaneLayout PaneLayout;

        public ExtendedViewState(ViewState source)
        {
            IsInboxTab = source.IsInboxTab;
            SelectBrain = source.SelectBrain;
            BrainId = source.BrainId;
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
            // A zero splitter position is replaced with 250 on the source object itself before
            // copying, so the source is changed too: a source at 0 leaves both objects at 250,
            // while a source at 180 is copied unchanged.
            if (source.AttachmentsListSplitterPosition == 0d)
            {
                source.AttachmentsListSplitterPosition = 250d;
            }
            AttachmentsListSplitterPosition = source.AttachmentsListSplitterPosition;
        }
    }

    public class ExtendedUserState : UserState
    {
        /// <summary>
        /// Reading this list always throws and assigning it does nothing, so code holding an
        /// ExtendedUserState must use ExtendedViewStates instead.
        /// </summary>
        public override List<ViewState> ViewStates
        {
            get
            {
                throw new InvalidOperationException();
            }
            set
            {
            }
        }

        public List<ExtendedViewState> ExtendedViewStates { get; set; }

        public ExtendedUserState(UserState source)
        {
            Version = source.Version;
            WindowX = source.WindowX;
            WindowY = source.WindowY;
            WindowWidth = source.WindowWidth;
            // This goes to the empty setter above, so it has no effect.
            ViewStates = null;
            WindowHeight = source.WindowHeight;
            IsMaximized = source.IsMaximized;
            ActiveViewIndex = source.ActiveViewIndex;
            ExtendedViewStates = new List<ExtendedViewState>();
            // Enumerating source.ViewStates means an ExtendedUserState can't be passed as the
            // source, because its getter throws; a null list throws as well.
            foreach (ViewState viewState in source.ViewStates)
            {
                ExtendedViewStates.Add(new ExtendedViewState(viewState));
            }
        }
    }
}
