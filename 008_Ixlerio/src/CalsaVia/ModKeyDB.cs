/*
 * Keeps a per-modifier-key count of presses minus releases, so a key reads as pressed only while
 * that count is above zero.
 */
using System.Collections.Generic;
using Ixlerio.Wrapper;

namespace CalsaVia {
    public class ModKeyDB {
        private Dictionary<ModKey, int> _pressCounts = new Dictionary<ModKey, int>();

        public void Update(IxlerioKeyArgs args) {
            if (!_pressCounts.ContainsKey(args.ModKey))
                _pressCounts[args.ModKey] = 0;

            // A release before any press drives the count negative, and a later press then only
            // brings it back to zero.
            _pressCounts[args.ModKey] += args.Pressed ? 1 : -1;
        }

        public bool IsPressed(ModKey key) {
            return _pressCounts.ContainsKey(key) && _pressCounts[key] > 0;
        }

        public void Clear()
        {
            _pressCounts.Clear();
        }
    }
}
