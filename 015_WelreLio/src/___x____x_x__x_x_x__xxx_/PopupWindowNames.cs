// Join: PopupWindow and PopupDialog, the popup base that the calendar event popup (Calendar/CalendarEventPopup.cs,
// Calendar/EventDialog.cs: the same popup under the two names), the photo search, recurrence, time expression, splash and
// about popups and the thought, link and AI prompt dialogs derive from, are declared in no built file. Their calls are
// those of RoundedPopupWindow (this folder, on WelreLio.UI.MenuPopup): the constructor (Widget owner), ClosePopup(bool),
// CanClose, DoNotDismissInsideRects, OnContentMadeVisible, DrawBackground(context, dirtyRect, bounds) and Content.
global using PopupWindow = WelreLio.___x____x_x__x_x_x__xxx_.RoundedPopupWindow;
global using PopupDialog = WelreLio.___x____x_x__x_x_x__xxx_.RoundedPopupWindow;
