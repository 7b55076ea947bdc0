/*
 * Timeline commands that act on one calendar event or on the current selection. They attach the
 * event to a thought picked or created in a popup, detach it, delete it (asking for a recurrence
 * scope when needed), delete a batch, and snooze or dismiss its reminder. Each command decides in
 * IsEnabled by reading the event from App.Repository. When no stored event is found, attach and
 * detach fall back to the open EventEditor's attached state. Changes are written through SaveEvent
 * with an EventChange kind and a RecurrenceScope.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Xwt;
using Xwt.Drawing;
using WelreLio.Model;
using WelreLio.Data.Paths;
using WelreLio.UI;
using static WelreLio.Model.Entities;

namespace WelreLio.Desktop.Commands
{
    [Command("Timeline.AttachEventToThought")]
    public class AttachEventToThoughtCommand : CommandBase
    {
        /// <summary>
        /// Enabled only when an event id is set and the app allows attaching. A stored event
        /// qualifies when it has no SourceId. An event that the repository does not return is
        /// judged by the editor instead, which must exist and not already be attached.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            if (EventId.HasValue && App.CanAttachEvent)
            {
                var evt = App.Repository.GetItem(EventId.Value).CalendarEvent;
                if (evt == null)
                {
                    var editor = EventEditor;
                    return editor != null && !editor.IsAttached;
                }
                return !evt.SourceId.HasValue;
            }
            else
            {
                return false;
            }
        }

        public override bool IsCheckable => false;

        public override bool IsVisible(CommandContext context)
        {
            return App.IsTimelineVisible;
        }

        /// <summary>
        /// Execute only anchors and shows the picker, using the editor's anchor widget or the main
        /// view when no editor is open. The attach happens later, inside the ThoughtChosen handler.
        /// </summary>
        protected override void Execute(CommandContext context)
        {
            var editor = OpenEventEditor;
            var popup = new ThoughtPickerPopup(PickerMode.AttachEvent, true, false, true);
            Widget anchor;
            if (editor != null)
            {
                anchor = editor.AnchorWidget;
            }
            else
            {
                anchor = App.Brain.MainView;
            }
            popup.SetAnchor(anchor);
            popup.ThoughtChosen += (sender, args) =>
            {
                // Exactly one match attaches the event to that thought. Otherwise, if search text
                // was typed, a new thought is created from it. With several matches and no search
                // text, choosing does nothing.
                if (popup.FoundThoughts.Count == 1)
                {
                    _ = App.Brain.Store.GetThought(popup.FoundThoughts[0].Id).Thought;
                    AttachTo(popup.FoundThoughts[0].Id, CalendarEvent.SourceType.Thought);
                }
                else if (popup.SearchText != null)
                {
                    var thoughts = App.Brain.Store.CreateThoughts(Guid.Empty, ThoughtRelation.None, popup.SearchText, LinkDirection.OneWay, null, Shell.ChangeOrigin.User, false, true);

                    // CreateThoughts can return an empty list, in which case nothing is attached.
                    // When it returns several thoughts, only the first is used.
                    if (thoughts.Thoughts.Count > 0)
                    {
                        AttachTo(((Entity)thoughts.Thoughts[0]).Id, CalendarEvent.SourceType.Thought);
                    }
                }
            };
            popup.Show();
        }
    }

    [Command("Timeline.DetachEvent")]
    public class DetachEventCommand : CommandBase
    {
        /// <summary>
        /// Mirrors the attach rule. A stored event needs a SourceId, and an event not found in the
        /// repository uses the editor's IsAttached flag.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            if (EventId.HasValue && App.CanDetachEvent)
            {
                var evt = App.Repository.GetItem(EventId.Value).CalendarEvent;
                if (evt == null)
                {
                    var editor = EventEditor;
                    return editor != null && editor.IsAttached;
                }
                return evt.SourceId.HasValue;
            }
            return false;
        }

        public override bool IsCheckable => false;

        public override bool IsVisible(CommandContext context)
        {
            return App.IsTimelineVisible;
        }

        /// <summary>
        /// The title is filled with the display name of the event's source. For an event not found
        /// in the repository, the name comes from the editor's source path. For a stored event, the
        /// SourceId is resolved as a thought or a link. Any other case leaves the argument null.
        /// </summary>
        public override string GetTitle(CommandContext context)
        {
            string thought = null;
            if (EventId.HasValue)
            {
                var evt = App.Repository.GetItem(EventId.Value).CalendarEvent;
                if (evt == null)
                {
                    var editor = EventEditor;
                    if (editor != null)
                    {
                        thought = App.Repository.GetDisplayName(editor.GetSourcePath()).Item;
                    }
                }
                else if (evt.SourceId.HasValue)
                {
                    if (evt.SourceType == CalendarEvent.SourceType.Thought)
                    {
                        thought = App.Repository.GetDisplayName(new EntityPath(evt.SourceId.Value, EntityReference.TargetKind.Thought, PathRole.None)).Item;
                    }
                    else if (evt.SourceType == CalendarEvent.SourceType.Link)
                    {
                        thought = App.Repository.GetDisplayName(new EntityPath(evt.SourceId.Value, EntityReference.TargetKind.Link, PathRole.None)).Item;
                    }
                }
            }
            return Localizer.GetText(Unscramble("", "") + TitleSuffix, new string[] { thought });
        }

        /// <summary>
        /// EventId.Value is read directly, so this relies on an event id being set, as IsEnabled
        /// requires.
        /// </summary>
        protected override void Execute(CommandContext context)
        {
            var item2 = App.Repository;
            var calendarEvent = item2.GetItem(EventId.Value).CalendarEvent;

            string summary = null;
            if (calendarEvent != null)
            {
                // An empty or whitespace-only summary is replaced by a localized text before it
                // reaches the editor.
                if (calendarEvent.Summary.Trim().Length == 0)
                {
                    summary = Localizer.GetText(Unscramble("\u00ADhejztJN\u001Cl.)/89\u0007/\u0007\u001D\u0011ò", "+\u007Fhæ»ù"), 0, false);
                }
                else
                {
                    summary = calendarEvent.Summary;
                }
            }
            var editor = EventEditor;
            if (editor != null)
            {
                // The editor has its source cleared and its summary reset. The stored event, if
                // any, is then saved as Modified with ThisAndFollowing scope.
                editor.SetSource(null, CalendarEvent.SourceType.None);
                editor.SetSummary(summary);
            }
            if (calendarEvent != null)
            {
                item2.SaveEvent(calendarEvent, EventChange.Modified, RecurrenceScope.ThisAndFollowing);
            }
        }

        [SuppressMessage("?", "CA5350")]
        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
            {
                // Because % binds tighter than ^, the mask is (seed + 7·i) mod 255, which lies in
                // 0..254. For example, seed 250 at i = 1 gives 257 mod 255 = 2.
                array[i] = (char)(array[i] ^ ((seed) + i * 7) % 255);
            }
            return new string(array);
        }
    }

    [Command("Timeline.DeleteEvent")]
    public class DeleteEventCommand : CommandBase
    {
        /// <summary>
        /// Holds the event looked up by the most recent Execute call, and is overwritten on every
        /// call.
        /// </summary>
        private CalendarEvent currentEvent;

        public override bool IsEnabled(CommandContext context)
        {
            return EventId.HasValue && App.Repository.GetItem(EventId.Value).CalendarEvent != null;
        }

        public override bool IsCheckable => false;

        public override bool IsVisible(CommandContext context)
        {
            return App.IsTimelineVisible;
        }

        protected override void Execute(CommandContext context)
        {
            Execute(EventId.Value, App.Brain.MainView);
        }

        /// <summary>
        /// This public overload lets callers pass the id and view directly. Any open editor popup
        /// is closed first. If the repository has no event for the id, the method returns without
        /// deleting.
        /// </summary>
        public void Execute(Guid eventId, MainView mainView)
        {
            var editor = EventEditor;
            if (editor != null)
            {
                editor.ClosePopup(false);
            }
            currentEvent = App.Repository.GetItem(eventId).CalendarEvent;

            if (currentEvent == null)
            {
                return;
            }

            // Non-recurring events are deleted with ThisAndFollowing scope. For a recurring
            // instance, the user chooses among four buttons, and the answer is matched by string
            // equality against the localized button texts.
            var scope = RecurrenceScope.ThisAndFollowing;
            if (currentEvent.IsRecurringInstance)
            {
                var thisEventText = Localizer.GetText(Unscramble("òÄÙÞ®\u00A0¾²ð¦\u0084\u0092\u0094el_yr\\x[S2\r933\u0010", "J£À÷Ä\"îq Uc"), 0, false);
                var allEventsText = Localizer.GetText(Unscramble("°\u0082\u009F\u009Cmaas3gCSW'\"\u000F90%\u0005\u001D\u0014\u0010ñäúüçßÕÙÊ¶", "ØßÖU\u001EÅ.V¬\u001D"), 0, false);
                var thisAndFollowingText = Localizer.GetText(Unscramble("HJGTTV((z\u0018\n\u0008\u001E\u0010\u001BÄàÿÎÉÍêÀØª¿¡", "«F8ñ"), 0, false);
                var cancelText = Localizer.GetText(Unscramble("7\t÷þþö±åÌÚØ§¥", ""), 0, false);

                var result = Shell.MessageBox.Ask(Localizer.GetText(Unscramble("", "\u0012äK\"Î"), 0, false), Localizer.GetText(Unscramble("", "\u0090îýHç¸\u0092f"), 0, false),
                    new string[] { cancelText, thisEventText, allEventsText, thisAndFollowingText });
                // A null answer is treated like Cancel. Picking the "this and following" text
                // matches neither branch, so it keeps the default scope.
                if (result == cancelText || result == null)
                {
                    return;
                }
                else if (result == thisEventText)
                {
                    scope = RecurrenceScope.ThisInstance;
                }
                else if (result == allEventsText)
                {
                    scope = RecurrenceScope.AllInstances;
                }
            }

            // After the delete, the timeline is redrawn and its selection cleared, because the
            // selected id may refer to the removed event.
            App.Repository.SaveEvent(currentEvent, EventChange.Deleted, scope);
            mainView.Timeline.Invalidate();
            mainView.Timeline.SelectedEventId = null;
        }

        [SuppressMessage("?", "CA5350")]
        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((seed) + i * 7) % 255);
            }
            return new string(array);
        }
    }

    [Command("Timeline.DeleteEvents")]
    public class DeleteEventsCommand : CommandBase
    {
        public override bool IsVisible(CommandContext context)
        {
            return App.HasSelectedEvents;
        }

        protected override void Execute(CommandContext context)
        {
            // Deletion of all selected ids is handed to BatchEventDeleter. The command is visible
            // only while events are selected.
            var item3 = new BatchEventDeleter();
            item3.DeleteAll(App.SelectedEventIds);
        }
    }

    [Command("Timeline.SnoozeEvent")]
    public class SnoozeEventCommand : CommandBase
    {
        /// <summary>
        /// Enabled only when the event's reminder is due at the current local time and the event is
        /// not already snoozed.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            if (!EventId.HasValue)
            {
                return false;
            }
            var item = EventId.Value;
            var item2 = App.Repository.GetItem(item).CalendarEvent;
            return App.Repository.IsReminderDue(item2, DateTime.Now) && !App.Repository.IsSnoozed(((Entity)item2).Id);
        }

        public override bool IsUndoable => false;

        public override bool IsCheckable => false;

        protected override void Execute(CommandContext context)
        {
            Execute(EventId.Value, App.Brain);
        }

        public void Execute(Guid eventId, BrainSession brain)
        {
            // Snoozes until now plus SnoozeMinutes in local time; with the default 10, a snooze at
            // 14:05 lasts until 14:15. RefreshReminders then updates the reminders to match.
            brain.Store.Snooze(eventId, DateTime.Now + TimeSpan.FromMinutes(SnoozeMinutes));
            brain.RefreshReminders();
        }

        /// <summary>
        /// A static value shared by every instance, so changing it affects all later snoozes.
        /// </summary>
        public static int SnoozeMinutes { get; set; } = 10;
    }

    [Command("Timeline.DismissEvent")]
    public class DismissEventCommand : CommandBase
    {
        /// <summary>
        /// Unlike snooze, dismiss only requires the reminder to be due; an already snoozed event
        /// can still be dismissed.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            if (!EventId.HasValue)
            {
                return false;
            }
            var item = EventId.Value;
            var item2 = App.Repository.GetItem(item).CalendarEvent;
            return App.Repository.IsReminderDue(item2, DateTime.Now);
        }

        public override bool IsUndoable => false;

        public override bool IsCheckable => false;

        protected override void Execute(CommandContext context)
        {
            Execute(EventId.Value, App.Brain);
        }

        public void Execute(Guid eventId, BrainSession brain)
        {
            // A virtual event has its dismiss time stamped in UTC and is passed to
            // MaterializeEvent, and the returned event is the one saved. A non-virtual event is
            // saved without ReminderDismissDateTime being set here. The save uses ThisInstance
            // scope, so only this occurrence is marked dismissed.
            var calendarEvent = brain.Store.GetItem(eventId).CalendarEvent;
            if (calendarEvent.IsVirtual)
            {
                calendarEvent.ReminderDismissDateTime = DateTime.UtcNow;
                calendarEvent = brain.Store.MaterializeEvent(calendarEvent);
            }
            brain.Store.SaveEvent(calendarEvent, EventChange.Dismissed, RecurrenceScope.ThisInstance);
        }
    }
}
