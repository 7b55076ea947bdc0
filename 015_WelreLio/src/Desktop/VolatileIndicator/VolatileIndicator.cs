using WelreLio.Control;
using WelreLio.Mapplet;
using WelreLio.Info;
using WelreLio.Modals;
using WelreLio.Data;
using WelreLio.Logging;
using WelreLio.Data.Enums;
using WelreLio.Classes.BaseClasses;
using WelreLio.Classes.Desktop;
using System.Collections.Concurrent;
using WelreLio.Skia;
using Xwt.Accessibility;
using Xwt.Drawing;
namespace WelreLio.Desktop.VolatileIndicator
{
    /// <summary>
    /// This small control will be placed above
    /// the Mapplet Panel. See DynamicPanelsController.
    /// <br/> <br/>
    /// Any mapplet in the mapplet panel can send messages
    /// here that are temporarily visible and dissapear;
    /// These are of type VolatileMappletData.
    /// </summary>
    public class VolatileIndicator : IDisposable
    {
        /// <summary>
        /// Rotation interval between messages, in milliseconds.
        /// </summary>
        private const int _cycleTimeMS = 2500;
        readonly Guid _brainAsGuid;
        readonly Recordset _currRecSet;
        readonly CoverageCode? _coverageCode;
        private readonly System.Threading.Timer _triggerMessTimer;
        readonly ConcurrentDictionary<Guid, VolatileMappletData> _messDict = new();
        private Guid _currentDictKey = Guid.Empty;
        public VolatileIndicatorGraphic Graphic { get; }
        public VolatileIndicator(Guid brainAsGuid, Recordset currRecSet,
        CoverageCode? coverageCode, VolatileIndicatorGraphic graphic)
        {
            _brainAsGuid = brainAsGuid;
            _currRecSet = currRecSet;
            _coverageCode = coverageCode;
            Graphic = graphic;
            graphic.ButtonPressed += Graphic_ButtonPressed;
            BrainBusiness.OnMappletMessageReceived +=
            BrainBusiness_OnMappletMessageReceived;
            _triggerMessTimer = new System.Threading.Timer(TCycle_Elapsed, null,
            _cycleTimeMS, _cycleTimeMS);
        }

        public void Dispose()
        {
            // The cycle timer is not stopped here, so it can still fire after disposal.
            BrainBusiness.OnMappletMessageReceived -=
            BrainBusiness_OnMappletMessageReceived;
        }
        private void TCycle_Elapsed(object? state)
        {
            // With zero or one message there is nothing to rotate to.
            if (_messDict.Count < 2)
            {
                return;
            }
            GotoNextMessInDict();
            UpdateMessPanel();
        }
        private void GotoNextMessInDict()
        {
            // An unknown or empty current key gives -1 here, so the cycle restarts at the first
            // message.
            int nextIndex = GetDictKeyIndex(_currentDictKey) + 1;
            if (nextIndex > _messDict.Count - 1)
            {
                nextIndex = 0;
            }
            if (_messDict.Count > nextIndex)
            {
                //guard
                try
                {
                    _currentDictKey = _messDict.ElementAt(nextIndex).Key;
                }
                catch (ArgumentOutOfRangeException)
                {
                    //sits inside of a lock in another thread
                    //A race cond can go sour here, where the
                    //index above is OK, but the state of the
                    //list has changed because the lock inside the other thread
                    //is yet to expire
                    _currentDictKey = Guid.Empty;
                }
            }
            else
                _currentDictKey = Guid.Empty;
            // Restarting the timer after a click or removal gives the new message a full cycle
            // before it is replaced.
            _triggerMessTimer.Change(_cycleTimeMS, _cycleTimeMS);
        }
        /// <summary>
        /// This returns -1 if the passed in key
        /// is not in the dictionary.
        /// <br/> <br/>
        /// This is a ridiculous implemementation but
        /// it is "safe" .. i.e. does not touch the
        /// list and won't throw an exception.
        /// <br/> <br/>
        /// This expects the dictionary to never be
        /// very large.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private int GetDictKeyIndex(Guid key)
        {
            int itemIndex = 0;
            // Keys are enumerated from a snapshot-free view, so the index is only a best guess
            // while other threads add or remove messages.
            foreach (Guid item in _messDict.Keys)
            {
                if (item == key)
                    return itemIndex;
                itemIndex++;
            }
            return -1;
        }
        private void Graphic_ButtonPressed(object? sender,
        Xwt.ButtonEventArgs e)
        {
            GotoNextMessInDict();
            UpdateMessPanel();
        }
        private void BrainBusiness_OnMappletMessageReceived(object? sender,
        VolatileMappletData mappItem)
        {
            bool brainIsSame = mappItem.EqualsBrainAsGuid(_brainAsGuid,
            _currRecSet?.BrainId, _currRecSet?.RepositoryId, _coverageCode);
            if (!brainIsSame && mappItem.CoverageCode == CoverageCode.URL &&
            _currRecSet is null)
            {
                MappletUIFastModel mod = RecordProvider.
                TryUIFastForURL(mappItem.FullUrl,
                mappItem.BrainIGot, true);
                // With no record set open, a URL message from another brain is still shown when
                // the URL maps to no known record set.
                brainIsSame = RecordsetRegistry.GetRecordsets(mod).Count() == 0;
            }
            if (brainIsSame)
            {
                // Keyed by the thought entry, so a repeat message for the same entry replaces the
                // earlier one instead of adding a second slot.
                _messDict.AddOrUpdate(mappItem.MessThoughtEntryGuid, mappItem,
                (ThoughtMappletGuid, tempMildMessPanel) => { return mappItem; });
                UpdateMessPanel();
                // A display time of zero or less keeps the message until this indicator is
                // discarded.
                if (mappItem.DisplayTimeMils > 0)
                {
                    // Each message gets its own delayed removal; a replaced message keeps the
                    // earlier countdown, so it can vanish sooner than its new display time.
                    Task.Run(() =>
                    {
                        Thread.Sleep(mappItem.DisplayTimeMils);
                        RemoveMessage(mappItem.MessThoughtEntryGuid);
                    }).EnableExceptionLogging();
                }
            }
        }
        /// <summary>
        /// Guarded .. if not in list
        /// ....  no harm done
        /// </summary>
        /// <param name="thoughtEntryGuid"></param>
        private void RemoveMessage(Guid thoughtEntryGuid)
        {
            // Move off the message before it is removed, so the strip is not left pointing at a
            // key that no longer exists.
            if (_currentDictKey == thoughtEntryGuid)
                GotoNextMessInDict();
            _ = _messDict.TryRemove(thoughtEntryGuid, out _);
            UpdateMessPanel();
        }
        private void UpdateMessPanel()
        {
            // The current key may have been removed on another thread since it was chosen.
            if (_currentDictKey != Guid.Empty &&
            !_messDict.ContainsKey(_currentDictKey))
            {
                _currentDictKey = Guid.Empty;
            }
            if (_currentDictKey == Guid.Empty)
                if (_messDict.Count > 0)
                    _currentDictKey = _messDict.First().Key;
            string currentMessage = "";
            int? thoughtNameColor = null;
            int? thoughtNameHighlightColor = null;
            ThoughtKind thoughtKind = ThoughtKind.Normal;
            if (_messDict.TryGetValue(_currentDictKey, out VolatileMappletData? imessa))
            {
                currentMessage = imessa.ThoughtMessage;
                if (imessa.ThoughtNameColor > -1)
                {
                    thoughtNameColor = imessa.ThoughtNameColor;
                }
                if (imessa.ThoughtNameHighlightColor > -1)
                {
                    thoughtNameHighlightColor =
                    imessa.ThoughtNameHighlightColor;
                }
                thoughtKind = imessa.ThoughtKind;
            }
            else if (_messDict.Count > 0)
            {
                // Only reached when the key was picked but removed in between; this moves on, and
                // the next update shows it.
                GotoNextMessInDict();
            }
            Graphic.TxtMessage = currentMessage; ;
            Graphic.ThoughtNameColor =
            thoughtNameColor;
            Graphic.ThoughtNameHighlightColor =
            thoughtNameHighlightColor;
            Graphic.ThoughtKind = thoughtKind;
            Graphic.DictCount = _messDict.Count;
            // Timer and removal callbacks run off the UI thread, so drawing is marshalled to the
            // Xwt UI thread.
            Xwt.Application.Invoke(() => Graphic.QueueDraw(), true);
        }
    }
}
