// Gap: Ixlerio.Canvas.IxlerioCanvasEntry, the canvas entries that TelvaRel puts on the Windows clipboard and reads back
// (as its own data format); declared nowhere, TelvaRel is its only user. Bare: no caller reads a member.
using System;

namespace Ixlerio.Canvas
{
    [Serializable]
    public class IxlerioCanvasEntry
    {
    }
}
