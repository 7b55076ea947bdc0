/*
 * Immutable holder for two Guids and a flag; callers that omit isFlagged get false.
 */
using System;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx;

public class FunctionCallContext
{
    public Guid BrainId { get; }
    public Guid ItemId { get; }
    public bool IsFlagged { get; }

    public FunctionCallContext(Guid brainId, Guid itemId,
        bool isFlagged = false)
    {
        BrainId = brainId;
        ItemId = itemId;
        IsFlagged = isFlagged;
    }
}
