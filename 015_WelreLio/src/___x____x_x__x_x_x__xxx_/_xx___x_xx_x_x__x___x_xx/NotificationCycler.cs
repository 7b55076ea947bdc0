/*
 * Holds incoming notifications in a dictionary keyed by id and shows one at a time on a shared
 * widget, cycling through them. A static event feeds OnNotificationReceived, which filters each
 * notification, stores it and may schedule its removal after a delay. A timer advances the active
 * id every 2500 ms when two or more are held, and a button press on the widget also advances it.
 * Changes are followed by UpdateWidget, which repairs the active id, copies the active
 * notification's fields to the widget and queues a redraw. The dictionary and active id are
 * touched from timer, task and UI threads.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xwt;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;

namespace WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx
{
    public class NotificationCycler : IDisposable
    {
        /// <summary>
        /// Serves as both the first delay and the period, and MoveToNextNotification restarts the
        /// timer with it so a manual advance also gets a full interval.
        /// </summary>
        private const int RotationIntervalMs = 2500;

        private readonly Guid _ownerId;
        private readonly _xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx _thoughtStorage;
        private readonly _xxxxx__xxx__xxx__x__? _notificationTypeFilter;
        private readonly System.Threading.Timer _rotationTimer;

        public _xx_____xxxx_x_____xxxxx NotificationWidget { get; }

        /// <summary>
        /// Guid.Empty means nothing is active, and UpdateWidget then picks the first stored entry.
        /// </summary>
        private Guid _activeNotificationId = Guid.Empty;
        private readonly ConcurrentDictionary<Guid, _x__x_xx___xx_xxx_xx__xx>
            _notifications = new ConcurrentDictionary<Guid, _x__x_xx___xx_xxx_xx__xx>();

        public NotificationCycler(Guid ownerId, _xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx thoughtStorage,
            _xxxxx__xxx__xxx__x__? notificationTypeFilter, _xx_____xxxx_x_____xxxxx notificationWidget)
        {
            _ownerId = ownerId;
            _thoughtStorage = thoughtStorage;
            _notificationTypeFilter = notificationTypeFilter;
            NotificationWidget = notificationWidget;

            ((Widget)NotificationWidget).ButtonPressed += OnWidgetButtonPressed;
            _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xx__xxxx___x_x__xx_x_x_ += OnNotificationReceived;

            _rotationTimer = new Timer(OnRotationTimer, null, RotationIntervalMs, RotationIntervalMs);
        }


        /// <summary>
        /// Unsubscribing from the static event stops new notifications reaching this instance.
        /// </summary>
        public void Dispose()
        {
            _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xx__xxxx___x_x__xx_x_x_ -= OnNotificationReceived;
        }

        private void OnRotationTimer(object state)
        {
            // With zero or one entry there is nothing to rotate to.
            if (_notifications.Count < 2) return;
            MoveToNextNotification();
            UpdateWidget();
        }

        private void MoveToNextNotification()
        {
            // Position comes from key enumeration order, and an absent or empty active id gives
            // -1, so the next index is 0; with three entries and the active one at index 2, 3
            // exceeds 2 and wraps to 0.
            var newActive = IndexOfNotification(_activeNotificationId) + 1;
            if (newActive > (_notifications.Count - 1))
                newActive = 0;
            // Another thread may shrink the dictionary between these checks and ElementAt, so the
            // catch falls back to Guid.Empty and UpdateWidget later selects the first entry.
            if (_notifications.Count > newActive)
            {
                try
                {
                    _activeNotificationId = _notifications.ElementAt(newActive).Key;
                }
                catch (ArgumentOutOfRangeException)
                {
                    _activeNotificationId = Guid.Empty;
                }
            }
            else
            {
                _activeNotificationId = Guid.Empty;
            }
            _rotationTimer.Change(RotationIntervalMs, RotationIntervalMs);
        }

        /// <summary>
        /// Walks keys linearly and returns -1 when the id is absent, which includes Guid.Empty.
        /// </summary>
        private int IndexOfNotification(Guid notificationId)
        {
            ICollection<Guid> ids = _notifications.Keys;
            var index = 0;
            foreach (Guid id in ids)
            {
                if (id == notificationId)
                {
                    return index;
                }
                index++;
            }

            return -1;
        }

        private void OnWidgetButtonPressed(object sender, ButtonEventArgs e)
        {
            MoveToNextNotification();
            UpdateWidget();
        }

        private void OnNotificationReceived(object sender, _x__x_xx___xx_xxx_xx__xx notification)
        {
            var showNotification = notification._xx_x__xx___xxxxx_x__x_(_ownerId,
                _thoughtStorage?.___x___xxxx_xx__x___xx_, _thoughtStorage?.____x_xxxx_____xxx_xxxx_,
                _notificationTypeFilter);

            // A NewThoughtCabled notification rejected by the filter while no storage is set is
            // still shown when the lookup by its two fields returns no storages.
            if (!showNotification && notification._____x__xx_x___xx_____x_ ==
                _xxxxx__xxx__xxx__x__.NewThoughtCabled && _thoughtStorage == null)
            {
                var thoughtStorages = _xxxxx_____x_xxxx___x._x__xx_x__xxxx.__xxxx___x_____x_xxx_xx_(
                    _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x.___x_x__xx__xxx_xx_xx__(notification.___x__xx______xxxx__x,
                        notification.__xxx____x_x__x___x__xxx, true));
                showNotification = thoughtStorages.Count() == 0;
            }

            if (showNotification)
            {
                // A repeated id replaces the stored notification rather than adding a second
                // entry.
                _notifications.AddOrUpdate(notification._x_xxxx_x___x_xx_xxxx___,
                    notification,
                    (id, existing) => notification);
                UpdateWidget();

                // A positive value schedules removal on a background task that sleeps that many
                // milliseconds, holding a pool thread meanwhile.
                if (notification._xxx__xxx_x______x__ > 0)
                {
                    ___x_xxx_x__x_x_____xxx.__x__x_x___xxxx__x_xx__.EnableExceptionLogging(Task.Run(() =>
                    {
                        Thread.Sleep(notification._xxx__xxx_x______x__);
                        RemoveNotification(notification._x_xxxx_x___x_xx_xxxx___);
                    }));
                }
            }
        }

        private void RemoveNotification(Guid notificationId)
        {
            // Advancing first moves the active id off the entry being removed; with a single entry
            // the wrap selects the same id, and UpdateWidget then clears it because it is gone,
            // leaving empty text.
            if (_activeNotificationId == notificationId)
            {
                MoveToNextNotification();
            }

            _notifications.TryRemove(notificationId, out var _);
            UpdateWidget();
        }

        private void UpdateWidget()
        {
            // Clears an active id whose entry was removed elsewhere.
            if (_activeNotificationId != Guid.Empty && !_notifications.ContainsKey(_activeNotificationId))
            {
                _activeNotificationId = Guid.Empty;
            }

            if (_activeNotificationId == Guid.Empty && _notifications.Count > 0)
            {
                _activeNotificationId = _notifications.First().Key;
            }

            var text = "";
            int? firstIndex = null, secondIndex = null;
            _x_x___xxxx__xx____xx_x_ displayType = default(_x_x___xxxx__xx____xx_x_);
            // Index fields below zero are treated as absent and stay null on the widget.
            if (_notifications.TryGetValue(_activeNotificationId, out var activeNotification))
            {
                text = activeNotification._x_x_x_xxxxx_xxxx__xx__x;
                if (activeNotification.___xx___x__xxx_x___xx_x > -1)
                {
                    firstIndex = activeNotification.___xx___x__xxx_x___xx_x;
                }

                if (activeNotification._x_x__x_xxx_xxx_xxx__xx_ > -1)
                {
                    secondIndex = activeNotification._x_x__x_xxx_xxx_xxx__xx_;
                }
                displayType = activeNotification._x_xxx___x__xx___xxx___;
            }
            else
            {
                // Reached only if the lookup failed although entries exist; this call still shows
                // empty text.
                if (_notifications.Count > 0)
                {
                    MoveToNextNotification();
                }
            }

            // The properties are set on the calling thread, and only QueueDraw is marshalled to
            // the UI thread.
            NotificationWidget._x_xxx_x__xxxx__x = text;
            NotificationWidget._xx_xx__x____x___xxxx_xx = firstIndex;
            NotificationWidget.___xx_xx______xx_x____x_ = secondIndex;
            NotificationWidget.__xx_____x___xxxxx_x____ = displayType;
            NotificationWidget.______x_xxxxx__x__x__x_ = _notifications.Count;

            Application.Invoke(() =>
            {
                NotificationWidget.QueueDraw();
            }, true);
        }
    }
}
