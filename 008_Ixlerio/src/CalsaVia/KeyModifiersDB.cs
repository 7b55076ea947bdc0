using System;
using System.Collections.Generic;
using Ixlerio.Wrapper;

namespace CalsaVia {
    /// <summary>
    /// Keeps one ModifierData per key, indexed by key code, so the list has to stay the same length
    /// and order as the key tree. The tree's insert and remove events keep it in step.
    /// </summary>
    public class KeyModifiersDB {
        /// ************************************************
        /// <summary>
        /// The data of modified keys, made so that we can apply multiple modifiers with the
        /// same key and still leave modifiers applied even after one of them is removed.
        /// </summary> ************************************************
        private List<ModifierData> _modifiers = new List<ModifierData>();

        private KeyTree _ixlerio;
        private IIxlerioWrapperView _wrapper;
        /// <summary>
        /// Key codes with a repeat scheduled. The timer tick only scans these.
        /// </summary>
        private HashSet<int> _repeatingKeys = new HashSet<int>();

        /// <summary>
        /// Base of the thresholds in GetRepeatInterval. For example, 0.6 * 4 = 2.4, so position 2
        /// still waits 2 steps while position 3 waits 3.
        /// </summary>
        private const float RepeatScale = 0.6f;

        /// ************************************************
        /// <summary>
        /// Initializes a new instance of the <see cref="KeyModifiersDB"/> class.
        /// </summary> ************************************************
        public KeyModifiersDB(KeyTree ixlerio, IIxlerioWrapperView wrapper) {
            _ixlerio = ixlerio;
            _wrapper = wrapper;

            _ixlerio.KeysInserted += OnKeysInserted;
            _ixlerio.KeyChanged += OnKeyChanged;
            _ixlerio.KeysRemoved += OnKeysRemoved;
            _ixlerio.KeyRemoving += OnKeyRemoving;

            // Sizes the list to the tree's current key count so every key code has an entry.
            Clear();
            HookTimer();
        }

        private void HookTimer() {
            _wrapper.AddTimerTick(OnTimerTick);
        }

        private void OnTimerTick(object sender, EventArgs args) {
            if (_repeatingKeys.Count == 0) // avoid running the code below
                return;

            // Due keys are collected first and removed after the loop, because a HashSet cannot be
            // changed while it is being enumerated.
            var keysToRemove = new List<int>();
            foreach (var key in _repeatingKeys) {
                // Each scheduled repeat fires once. The key then leaves the set until SetRepeat
                // schedules it again.
                if (_modifiers[key].NextRepeat < DateTime.UtcNow) {
                    keysToRemove.Add(key);
                    RefreshKey(key);
                }
            }

            foreach (var key in keysToRemove) {
                _repeatingKeys.Remove(key);
            }
        }

        /// ************************************************
        /// <summary>
        /// Sets up repeated key events for the key with the given key code.
        /// </summary> ************************************************
        private void SetRepeat(int keyCode, int newRepeatCount) {
            // A count of zero means no delay: the key is refreshed straight away and dropped from
            // the schedule.
            if (newRepeatCount == 0) {
                _modifiers[keyCode].NextRepeat = DateTime.MinValue;
                // any case where we're not repeating
                RefreshKey(keyCode);
                if (_repeatingKeys.Contains(keyCode)) {
                    _repeatingKeys.Remove(keyCode);
                }

                return;
            }

            int m = GetRepeatInterval(newRepeatCount);
            // The delay is m steps of 33 ms. For example, position 5 gives 4 steps, which is 132
            // ms.
            _modifiers[keyCode].NextRepeat = DateTime.UtcNow + TimeSpan.FromMilliseconds(33 * m);
            // Rescheduling a key that is already repeating only moves its NextRepeat.
            if (!_repeatingKeys.Contains(keyCode)) {
                _repeatingKeys.Add(keyCode);
            }
        }

        /// ************************************************
        /// <summary>
        /// Returns the number of 33 ms steps to wait between repeats when
        /// handling an emulated key repeat. Currently scaled exponentially up to 9 max.
        /// </summary> ************************************************
        private int GetRepeatInterval(int h) {
            // Thresholds double at each step, so the wait grows with the log of the position: 1
            // step below 1.2, up to 9 steps from 153.6 on.
            if (h < RepeatScale * 2)
                return 1;
            if (h < RepeatScale * 4)
                return 2;
            if (h < RepeatScale * 8)
                return 3;
            if (h < RepeatScale * 16)
                return 4;
            if (h < RepeatScale * 32)
                return 5;
            if (h < RepeatScale * 64)
                return 6;
            if (h < RepeatScale * 128)
                return 7;
            if (h < RepeatScale * 256)
                return 8;
            return 9;
        }

        ~KeyModifiersDB() {
            _wrapper.RemoveTimerTick(OnTimerTick);
        }

        /// ************************************************
        /// <summary>
        /// Clears all the modifiers.
        /// </summary> ************************************************
        public void Clear() {
            _modifiers.Clear();
            _repeatingKeys.Clear();

            for (int i = 0; i < _ixlerio.KeyCount; i++) {
                _modifiers.Add(new ModifierData());
            }
        }

        /// ************************************************
        /// <summary>
        /// We don't actually need this function currently,
        /// but if we ever need to re-initialise our data,
        /// it'll come in handy.
        /// </summary> ************************************************
        public void Reinitialise() {
            int i = 0;
            foreach (ModifierData data in _modifiers) {
                _ = data.ParentCount;
                ++i;
            }
        }

        /// ************************************************
        /// <summary>
        /// Asks the key tree to update the given key.
        /// </summary> ************************************************
        private void RefreshKey(int keyCode) {
            // Key codes at or past the tree's key count are ignored.
            if (keyCode < _ixlerio.KeyCount)
                _ixlerio.UpdateKey(keyCode, KeyFlag.Modifier, new KeyCallback(new NullKeyHandler()));
        }

        /// ************************************************
        /// <summary>
        /// Enables key repetition for the given key. This function sets a sentinel value
        /// so that the code emulates key repeats for the given key code.
        /// </summary> ************************************************
        public void EnableRepetition(int keyCode, bool includeSiblings) {
            // Only keys with children are affected. A second call on an enabled key returns early,
            // so its children's counts are not raised twice.
            if (_ixlerio.HasChildren(keyCode)) {
                if (_modifiers[keyCode].RepeatEnabled)
                    return;

                _modifiers[keyCode].RepeatEnabled = true;
                RefreshKey(keyCode);

                int level = _ixlerio.GetLevel(keyCode);
                int i = 0;

                // The subtree ends at the first later key whose level is not deeper than this
                // key's.
                for (int key = keyCode + 1; key < _ixlerio.KeyCount; key++) {
                    if (_ixlerio.GetLevel(key) <= level)
                        break;

                    // ParentCount counts enabled ancestors, so nested enabled keys stack and a
                    // child stays covered until all of them are disabled.
                    _modifiers[key].ParentCount++;

                    // Only a key that has just gained its first enabled ancestor is scheduled.
                    // With includeSiblings the i-th such key gets position i, so later keys wait
                    // longer; otherwise it is refreshed at once.
                    if (_modifiers[key].ParentCount == 1)
                        SetRepeat(key, includeSiblings ? i++ : 0);
                }
            }
        }

        /// ************************************************
        /// <summary>
        /// Disables key repetition for the given key.
        /// </summary> ************************************************
        public void DisableRepetition(int keyCode, bool includeSiblings) {
            _modifiers[keyCode].RepeatEnabled = false;
            RefreshKey(keyCode);

            int level = _ixlerio.GetLevel(keyCode);
            int i = 0;
            // The walk stops at the end of the subtree or at the first key with no enabled ancestor.
            for (int key = keyCode + 1; key < _modifiers.Count; key++) {
                if (_ixlerio.GetLevel(key) <= level || _modifiers[key].ParentCount == 0)
                    break;

                _modifiers[key].ParentCount--;

                // A key is rescheduled only when its last enabled ancestor goes away.
                if (_modifiers[key].ParentCount == 0)
                    SetRepeat(key, includeSiblings ? i++ : 0);
            }
        }

        /// ************************************************
        /// <summary>
        /// Checks whether the key should we treated as a 'modifier',
        /// i.e. it's a key that is has Key Repetition enabled, or one
        /// of its parents has repetition enabled.
        /// </summary> ************************************************
        public bool IsModifier(int keyCode) {
            // Codes at or past the end give false instead of throwing.
            if (keyCode >= _modifiers.Count)
                return false;

            return _modifiers[keyCode].RepeatEnabled;
        }

        /// ************************************************
        /// <summary>
        /// Returns the end of the range that _keyCode_ is in. The range covers all
        /// the given parent key's children.
        /// </summary> ************************************************
        public int GetRangeEnd(int keyCode) {
            // Gives keyCode itself when the next key has no enabled ancestor. For example, if keys
            // 4 to 6 have a count above zero and key 7 has none, GetRangeEnd(3) is 6.
            int result = keyCode;
            for (int key = keyCode + 1; key < _modifiers.Count; key++) {
                if (_modifiers[key].ParentCount == 0)
                    break;

                result = key;
            }

            return result;
        }

        /// ************************************************
        /// <summary>
        /// Checks if the given key is 'pressed', or equivalently for keys with repetition
        /// enabled, if it's being automatically repeated. A timer tick implementation is
        /// used to do automatic key repetition.
        /// </summary> ************************************************
        public bool IsPressed(int keyCode, bool handlingTimerTick) {
            if (keyCode >= _modifiers.Count)
                return false;

            bool result = _modifiers[keyCode].ParentCount > 0;
            // During a timer tick the result flips while the key's next repeat is still ahead.
            if (handlingTimerTick && _modifiers[keyCode].NextRepeat > DateTime.UtcNow) {
                result = !result;
            }

            return result;
        }

        private void OnKeysInserted(object sender, KeyArgs args) {
            int keyCode = args.Index;

            for (int i = 0; i < args.Count; i++) {
                // Inserting at the same index each time puts args.Count fresh entries in front of
                // the entry that was there.
                _modifiers.Insert(keyCode, new ModifierData());
            }
        }

        private void OnKeyChanged(object sender, KeyArgs args) {
            int keyCode = args.Index;

            // if a parent key is pressed, we need to disable it's children
            // as they all used to be pressed
            if (IsPressed(keyCode, false)) {
                // Scans upward and disables only the nearest enabled key that is not itself
                // pressed, then stops.
                for (int key = keyCode - 1; key >= 0; key--) {
                    // might be on a sibling
                    if (IsModifier(key) && !IsPressed(key, false)) {
                        DisableRepetition(key, false);
                        return;
                    }
                }
            }
        }

        private void OnKeysRemoved(object sender, KeyArgs args) {
            // All scheduled repeats are dropped, since the key codes after a removal shift.
            _repeatingKeys.Clear();

            _modifiers.RemoveRange(args.Index, args.Count);
        }

        private void OnKeyRemoving(object sender, KeyArgs args) {
            // The bounds check comes first so the next entry is never read past the end of the
            // list.
            bool nextKeyIsChild = args.Index < _modifiers.Count - 1 && _modifiers[args.Index + 1].ParentCount > 0;

            // if we removed a parent, remove modifiers from its children
            if (_modifiers[args.Index].RepeatEnabled) {
                // Repetition stays on only if the removed key has children and the next key is
                // still covered.
                if (!_ixlerio.HasChildren(args.Index) || !nextKeyIsChild)
                    DisableRepetition(args.Index, false);
            }
        }

        /// <summary>
        /// True if a descendant of keyCode lies within low..high inclusive.
        /// </summary>
        internal bool HasChildInRange(int keyCode, int low, int high) {
            int level = _ixlerio.GetLevel(keyCode);

            for (int key = keyCode + 1; key < _ixlerio.KeyCount; key++) {
                if (_ixlerio.GetLevel(key) <= level)
                    break;

                if (key >= low && key <= high)
                    return true;
            }

            return false;
        }

        private class ModifierData {
            public bool RepeatEnabled = false;
            public int ParentCount = 0;
            /// <summary>
            /// Defaults to DateTime.MinValue until SetRepeat sets it.
            /// </summary>
            public DateTime NextRepeat;
        }
    }
}
