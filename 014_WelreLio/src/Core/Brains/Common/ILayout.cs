/*
 * Reads and writes per-thought layout data, keyed by thought id: a layout string, a position and
 * an index, plus a set of layout modes.
 */
using shortGuid = System.Guid;

namespace WelreLio.Core.Brains.Common
{
    public interface ILayout
    {
        string GetLayout(shortGuid thoughtId);

        /// <summary>
        /// Unlike the other members, this takes a LayoutItem rather than a thought id.
        /// </summary>
        void SetLayout(LayoutItem item, string layout);

        int GetPosition(shortGuid thoughtId);

        void SetPosition(shortGuid thoughtId, int position);

        void SetIndex(shortGuid thoughtId, int index);
    }

    public enum LayoutMode
    {
        Default,
        Compact,
        Expanded
    }
}
