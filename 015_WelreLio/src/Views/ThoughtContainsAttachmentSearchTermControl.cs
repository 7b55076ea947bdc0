/*
 * Builds a pop-over that lets the user pick one of four attachment selection modes and, for the
 * three modes other than None, a date range. Four radio buttons share one group: c01 stands for
 * None and hides the date row, while r1, r2 and r3 stand for ExcludeContainer, ExcludeAttachment
 * and ExcludeKind and show it. The constructor seeds the buttons and pickers from the initial
 * values, then wires handlers that keep lastReportedMode in step with the group and call
 * SelectionChanged whenever the mode or either date changes. DoNotDismissInsideRects exposes the
 * pickers' cached display rectangles.
 */
using System;
using System.Collections.Generic;
using WelreLio.Generated;
using Xwt;
using static WelreLio.Generated.ThoughtContainsAttachmentContract;

namespace WelreLio.Views
{
    /// <summary>
    /// Contained search term control.
    /// </summary>
    public partial class ThoughtContainsAttachmentSearchTermControl : VBox
    {
        private partial class ThoughtContainsAttachmentSearchTermPopOverControl : BasePopUpControl
        {
            /// <summary>
            /// Select time.
            /// </summary>
            /// <param name="from">From.</param>
            /// <param name="until">Until.</param>
            /// <param name="selectionMode">Selection mode.</param>
            public delegate void SelectTime(
                DateTime from,
                DateTime until,
                ThoughtContainsAttachmentSelectionMode selectionMode
            );

            public ThoughtContainsAttachmentSearchTermPopOverControl(
                Widget displayedBy,
                Button referenceControl,
                DateTime initialFrom,
                DateTime initialUntil,
                ThoughtContainsAttachmentSelectionMode initialMode) :
                base(displayedBy, false)
            {
                // Kept so the radio-group handler can place the pop-over next to this button again
                // after the date row is shown or hidden.
                _referenceControl = referenceControl;

                RadioButton c01 = new ThemedRadioButton(
                    Localization.GetText("f8155799059b478fb932423149391a29", 0, false)
                );


                RadioButton r1 = new ThemedRadioButton(
                    Localization.GetText("3a9055bc57b0418a96fe845b707add62", 0, false));


                RadioButton r2 = new ThemedRadioButton(
                    Localization.GetText("9df0d345cde64c62bec087c5ca3bb0f0", 0, false)
                );


                RadioButton r3 = new ThemedRadioButton(
                    Localization.GetText("9df0d345cde64c62bec087c5ca3bb0f0", 0, false)
                );

                // The chained assignment gives c01, r1 and r2 the group of r3, so all four buttons
                // share one group and only one can be active at a time.
                c01.Group = r1.Group = r2.Group = r3.Group;
                ContentBox.PackStart(c01);

                HBox buttons = new HBox();
                MenuButton menuButton = new MenuButton("9df0d345cde64c62bec087c5ca3bb0f0", null);
                buttons.PackStart(r1);
                buttons.PackStart(r2);
                buttons.PackStart(r3);
                ContentBox.PackStart(buttons);

                // Default range before any initial values are applied: for today T the start
                // picker shows T minus one month and the end picker shows T plus one day.
                DateTime today = DateTime.Today;
                _startPicker = new DateTimePicker()
                {
                    SelectedDateTimeField = today
                        .AddMonths(-1),
                    WidthRequest = 75
                };

                HBox fromHBox = new HBox()
                {
                    MarginLeft = 20,
                    MarginRight = 5,
                    MarginBottom = 5
                };

                fromHBox.PackStart(_startPicker);
                fromHBox.PackStart(new ThemedLabel(
                    Localization.GetText("e3fec3d849d34f2d8aa2d4b0c999582e", 0, false)
                ));

                _endPicker = new DateTimePicker()
                {
                    SelectedDateTimeField = today
                        .AddDays(1),
                    WidthRequest = 75,
                };
                fromHBox.PackStart(_endPicker);

                ContentBox.PackStart(fromHBox);
                // The menu button is added to fromHBox after that row is packed, so it sits at the
                // end of the date row and is hidden together with it.
                fromHBox.PackStart(menuButton);

                // On Mac the button's IsMenuShown flag is set while the menu is open and cleared
                // when the menu's Closed event fires; on other platforms the flag is left alone.
                menuButton.MenuRequested += delegate (object sender, EventArgs e)
                {
                    Menu menu = SearchTermMenus.ShowMenuFor(menuButton);
                    if (Platform.IsMac)
                    {
                        menuButton.IsMenuShown = true;
                        menu.Closed += delegate (object closedSender, EventArgs closedArgs)
                        {
                            menuButton.IsMenuShown = false;
                        };
                    }
                };

                // Any mode not matched here, None included, activates c01 and starts with the date
                // row hidden.
                switch (initialMode)
                {
                    case ThoughtContainsAttachmentSelectionMode.ExcludeContainer:
                        r1.Active = true;
                        break;
                    case ThoughtContainsAttachmentSelectionMode.ExcludeAttachment:
                        r2.Active = true;
                        break;
                    case ThoughtContainsAttachmentSelectionMode.ExcludeKind:
                        r3.Active = true;
                        break;
                    default:
                        c01.Active = true;
                        fromHBox.Visible = false;
                        break;
                }

                // Dates from the caller are applied only for a mode other than None; with None the
                // pickers keep the one-month-back to tomorrow defaults, so switching to a date
                // mode later starts from those.
                if (initialMode != ThoughtContainsAttachmentSelectionMode.None)
                {
                    _startPicker.SelectedDateTimeField =
                        initialFrom;
                    _endPicker.SelectedDateTimeField =
                        initialUntil;
                }

                // Set before the handlers are attached, so a date change made before any radio
                // change reports the initial mode.
                lastReportedMode = initialMode;

                // Runs on every change of the active button: it first maps the button to a mode,
                // then toggles the date row and reports the change, then repositions the pop-over.
                c01.Group.ActiveRadioButtonChanged += delegate (object sender, EventArgs e)
                {
                    RadioButton active = c01.Group.ActiveRadioButton;
                    if (active == r1)
                    {
                        lastReportedMode = ThoughtContainsAttachmentSelectionMode.ExcludeContainer;
                    }
                    else if (active == r2)
                    {
                        lastReportedMode = ThoughtContainsAttachmentSelectionMode.ExcludeAttachment;
                    }
                    else if (active == r3)
                    {
                        lastReportedMode = ThoughtContainsAttachmentSelectionMode.ExcludeKind;
                    }
                    else
                    {
                        lastReportedMode = ThoughtContainsAttachmentSelectionMode.None;
                    }

                    // With c01 active, lastReportedMode is None and both ends are reported as
                    // DateTime.MinValue instead of the picker values; otherwise the current picker
                    // values are reported with the mapped mode.
                    if (c01.Group.ActiveRadioButton == c01)
                    {
                        fromHBox.Visible = false;
                        SelectionChanged(
                            DateTime.MinValue,
                            DateTime.MinValue,
                            lastReportedMode);
                    }
                    else
                    {
                        fromHBox.Visible = true;
                        SelectionChanged(
                            _startPicker.SelectedDateTimeField,
                            _endPicker.SelectedDateTimeField,
                            lastReportedMode);
                    }

                    // Showing or hiding the date row changes the content, so the pop-over is
                    // placed again against the reference button's current screen bounds.
                    Rectangle referenceBounds = WidgetGeometry.GetScreenBounds(_referenceControl);
                    PlaceNear(referenceBounds, Screen);
                };

                // Each picker change reports both current picker values with lastReportedMode, so
                // while c01 is active these handlers still report real dates, paired with mode
                // None.
                _startPicker.OnCurrentWidgetDisplayValueChanged +=
                    delegate (object sender, DateTimePicker.WidgetDisplayValue e)
                    {
                        SelectionChanged(
                            _startPicker.SelectedDateTimeField,
                            _endPicker.SelectedDateTimeField,
                            lastReportedMode);
                    };
                _endPicker.OnCurrentWidgetDisplayValueChanged +=
                    delegate (object sender, DateTimePicker.WidgetDisplayValue e)
                    {
                        SelectionChanged(
                            _startPicker.SelectedDateTimeField,
                            _endPicker.SelectedDateTimeField,
                            lastReportedMode);
                    };
            }

            public override IEnumerable<Rectangle>
                DoNotDismissInsideRects
            {
                get
                {
                    // Yields zero, one or two rectangles: the start picker's cached display
                    // rectangle when it has one, then the end picker's.
                    if (_startPicker
                        ._cachedCurrentWidgetShownDisplayedCenteredOn != null)
                    {
                        yield return
                        _startPicker
                        ._cachedCurrentWidgetShownDisplayedCenteredOn.
                        Value;
                    }
                    if (_endPicker._cachedCurrentWidgetShownDisplayedCenteredOn
                        != null)
                    {
                        yield return
                            _endPicker
                            ._cachedCurrentWidgetShownDisplayedCenteredOn.
                            Value;
                    }
                }
            }
        }
    }
}
