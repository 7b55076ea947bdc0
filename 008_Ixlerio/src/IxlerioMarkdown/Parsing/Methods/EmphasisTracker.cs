/*
 * Tracks nested emphasis per type by counting the entries fed to ApplyEmphasis. A type is active
 * while its count is above zero, and ResetState clears all counts.
 */
using System.Collections.Generic;
namespace Ixlerio.IxlerioMarkdown.Parsing.Methods {
    public class EmphasisTracker {
        private Dictionary<EmphasisEntryType, int> _scopeDepths = new Dictionary<EmphasisEntryType, int>();
        public EmphasisTracker() {
            /* Nothing. */
        }
        public void ApplyEmphasis(InlineEmphasisEntry _emphasisEntry) {
            if(!_scopeDepths.ContainsKey(_emphasisEntry.Type)) {
                _scopeDepths[_emphasisEntry.Type] = 0;
            }
            // An unmatched closing entry pushes the count below zero. For example, a close
            // followed by an open leaves 0, so the type stays inactive.
            _scopeDepths[_emphasisEntry.Type] += _emphasisEntry.IsApplyingEmphasis ? 1 : -1;
        }
        public bool IsEmphasisActive(EmphasisEntryType _emphasisTypeToCheck) {
            return _scopeDepths.ContainsKey(_emphasisTypeToCheck) && _scopeDepths[_emphasisTypeToCheck] > 0;
        }
        public void ResetState() {
            _scopeDepths.Clear();
        }
    }
}
