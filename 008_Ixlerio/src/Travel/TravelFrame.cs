using System;
using System.Collections.Generic;

namespace Ixlerio.Travel
{
    /// <summary>
    /// Travel frame
    /// </summary>
    public class TravelFrame
    {
        /// <summary>
        /// Index of line in controller
        /// </summary>
        public readonly int LineIndex;
        /// <summary>
        /// Index of frame in line
        /// </summary>
        public readonly int FrameIndex;
        /// <summary>
        /// Relay data of this frame
        /// </summary>
        public readonly object Relays;
        /// <summary>
        /// Room ID
        /// </summary>
        public readonly string RoomId;
        /// <summary>
        /// Relay windows
        /// </summary>
        public readonly List<Tuple<int, RelayWindow>> RelayWindows;

        /// <summary>
        /// Indices are stored unchecked, so negative or out-of-range values are accepted. Every
        /// field is readonly and is fixed once the constructor returns.
        /// </summary>
        public TravelFrame(int lineIndex, int frameIndex, object relays, string roomId, List<Tuple<int, RelayWindow>> relayWindows)
        {
            this.LineIndex = lineIndex;
            this.FrameIndex = frameIndex;
            this.Relays = relays;
            this.RoomId = roomId;
            // The field keeps the caller's list reference, so later adds or removes on that list
            // show through this frame even though the field is readonly.
            this.RelayWindows = relayWindows;
        }
    }
}
