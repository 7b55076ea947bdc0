/*
 * Keeps one entry per model item, recording whether the item is marked, how many marked items
 * before it cover it, and when its delayed update is due. Marking or unmarking an item walks
 * forward over the following items at a deeper level and adjusts their counters. When a counter
 * crosses between zero and one, that item is updated through the model at once or queued with a
 * delay. A handler given to the view runs the queued updates once they are due. Four model event
 * handlers keep the entries aligned with inserts and removals and drop marks that no longer apply.
 */
namespace Ixlerio.__xxxx__xx__x_xxxxxx___;

public class _x_xxxx_x___x_xxx_xxx__
{
    private __xxx_x__xx_x__xx_xx__x_ __x_x_xxxx_x__xx_xxx_xxx;
    private Ixlerio._x____x_x_xx_xxxx__xxxx.IIxlerioWrapperView ___x__xx_x___x___xxxxxx_;

    private const float __xx_xx_xx___xxxx__xxx_x = 0.6f;

    /// <summary>
    /// Hands the tick handler to the view; the finalizer passes the same handler to the view's
    /// other method.
    /// </summary>
    private void _x_x_xxx_____x___x__x___()
    {
        ___x__xx_x___x___xxxxxx_._xx_xxxx_xx__xx____x___x(_xxxx_x__xx__xx__x__xxx_);
    }

    /// <summary>
    /// Every queued index whose due time has passed gets its update call and then leaves the queue.
    /// </summary>
    private void _xxxx_x__xx__xx__x__xxx_(object ____x__x__xxx_x_x_x__xx,
        System.EventArgs _x__x__x__x_x_xxx_x___x_)
    {
        if (_xx__xx_xx_x___xx_.Count == 0)
            return;
        
        
        // Due indices are collected and removed after the loop, because changing a HashSet while
        // enumerating it throws InvalidOperationException.
        System.Collections.Generic.List<int> _xxx__x____x_xx_x_xx____ = 
            new System.Collections.Generic.List<int>();
        
        foreach (int __x_xxx_x_x_xxxxx______ in _xx__xx_xx_x___xx_)
            if (_xx_____xx___x_x__x_xxx[__x_xxx_x_x_xxxxx______]._xx_xx__xx____x___xx_x_ < System.DateTime.UtcNow)
            {
                _xxx__x____x_xx_x_xx____.Add(__x_xxx_x_x_xxxxx______);
                _____x_xx_xx_x_xxxxxx__x(__x_xxx_x_x_xxxxx______);
            }

        foreach (int __x_xxx_x_x_xxxxx______ in _xxx__x____x_xx_x_xx____)
            /* удаление уже удалённых элементов не вызывает ошибок */
            _xx__xx_xx_x___xx_.Remove(__x_xxx_x_x_xxxxx______);
    }

    /// <summary>
    /// A rank of 0 updates the item now and, if it was queued, dequeues it and resets its due time
    /// to default. Any other rank queues it for 33 ms times the bucket from the step function. For
    /// example, rank 3 gives bucket 3 and a due time 99 ms from now.
    /// </summary>
    private void __________x__xx__x__x(int __x_xxx_x_x_xxxxx______, int __xxxxxx____x__xx___x__)
    {
        if (__xxxxxx____x__xx___x__ == 0)
        {
            _____x_xx_xx_x_xxxxxx__x(__x_xxx_x_x_xxxxx______);
            if (_xx__xx_xx_x___xx_.Contains(__x_xxx_x_x_xxxxx______))
            {
                _xx__xx_xx_x___xx_.Remove(__x_xxx_x_x_xxxxx______);
                _xx_____xx___x_x__x_xxx[__x_xxx_x_x_xxxxx______]._xx_xx__xx____x___xx_x_ = default(System.DateTime);
            }

            return;
        }

        int _xx___x_x_xx__x_xx_xx___ = __x___xxx___xx_xxxxxxxx_(__xxxxxx____x__xx___x__);
        _xx_____xx___x_x__x_xxx[__x_xxx_x_x_xxxxx______]._xx_xx__xx____x___xx_x_ = System.DateTime.UtcNow +
            System.TimeSpan.FromMilliseconds(33 * _xx___x_x_xx__x_xx_xx___);
        
        // A re-queued index stays in the set once, but its due time is replaced by the newer one.
        if (!_xx__xx_xx_x___xx_.Contains(__x_xxx_x_x_xxxxx______))
            _xx__xx_xx_x___xx_.Add(__x_xxx_x_x_xxxxx______);
    }

    /// <summary>
    /// Buckets follow thresholds that double from 1.2: rank 1 or less gives 1, 2 gives 2, 3 and 4
    /// give 3, 5 to 9 give 4, and so on up to 154 and above, which give 9.
    /// </summary>
    private int __x___xxx___xx_xxxxxxxx_(int ___xx_x__x_x___xxxx_)
    {
        if (___xx_x__x_x___xxxx_ < 1.2f)
            return 1;
        if (___xx_x__x_x___xxxx_ < 2.4f)
            return 2;
        if (___xx_x__x_x___xxxx_ < 4.8f)
            return 3;
        if (___xx_x__x_x___xxxx_ < 9.6f)
            return 4;
        if (___xx_x__x_x___xxxx_ < 19.2f)
            return 5;
        if (___xx_x__x_x___xxxx_ < 38.4f)
            return 6;
        if (___xx_x__x_x___xxxx_ < 76.8f)
            return 7;
        if (___xx_x__x_x___xxxx_ < 153.6f)
            return 8;
        return 9;
    }
    ~_x_xxxx_x___x_xxx_xxx__()
    {
        ___x__xx_x___x___xxxxxx_._____xx___xxxxxx_xx___x(_xxxx_x__xx__xx__x__xxx_);
    }

    /// <summary>
    /// Entry i always describes model item i, so every model index doubles as an index here.
    /// </summary>
    private System.Collections.Generic.List<__xxxx_____xx_xxx_x____x> _xx_____xx___x_x__x_xxx =
        new System.Collections.Generic.List<__xxxx_____xx_xxx_x____x>();
    /// <summary>
    /// Indices waiting for a delayed update; the tick handler drains it.
    /// </summary>
    private System.Collections.Generic.HashSet<int> _xx__xx_xx_x___xx_ = new System.Collections.Generic.HashSet<int>();

    public _x_xxxx_x___x_xxx_xxx__(__xxx_x__xx_x__xx_xx__x_ _xxxx__xx_x___xxxx__xx,
        Ixlerio._x____x_x_xx_xxxx__xxxx.IIxlerioWrapperView ___x____xx__x__xxxx__x)
    {
        __x_x_xxxx_x__xx_xxx_xxx = _xxxx__xx_x___xxxx__xx;
        ___x__xx_x___x___xxxxxx_ = ___x____xx__x__xxxx__x;

        __x_x_xxxx_x__xx_xxx_xxx._x_x_xxx_x_x_x_xx_xxx___ += _x__xxx_x_x__xx______;
        __x_x_xxxx_x__xx_xxx_xxx.__x____x_xx_xx___x_xx_ += __x____xx_xxxx__xxx_xx__;
        __x_x_xxxx_x__xx_xxx_xxx._________xxxx______x__x_ += _x_xxx_xxx__x_x__x__x;
        __x_x_xxxx_x__xx_xxx_xxx.____xx_xx_x___xx_x_xxx += __xxxx_x_x____x__x_xxxx_;

        // The entries are built before the tick is registered, so the list already matches the
        // model's count.
        ___xxxx__xx__x____x_xxxx();

        _x_x_xxx_____x___x__x___();
    }

    /// <summary>
    /// Drops every mark, counter, due time and queued update and creates one fresh entry per model
    /// item.
    /// </summary>
    public void ___xxxx__xx__x____x_xxxx()
    {
        _xx_____xx___x_x__x_xxx.Clear();
        _xx__xx_xx_x___xx_.Clear();
        for (int __x_xxx_x_x_xxxxx______ = 0;
            __x_xxx_x_x_xxxxx______ < __x_x_xxxx_x__xx_xxx_xxx.__xxx_xx_x_x_x___xxxxxx_;
            __x_xxx_x_x_xxxxx______++)
            _xx_____xx___x_x__x_xxx.Add(new __xxxx_____xx_xxx_x____x());
    }

    public void ___xx_xx__xx__x___xx_xxx()
    {
        int __x_xxx_x_x_xxxxx______ = 0;
        foreach (__xxxx_____xx_xxx_x____x _x_x_x_xx_x__xx__xxx_x_x__x in 
            _xx_____xx___x_x__x_xxx)
        {
            _ = _x_x_x_xx_x__xx__xxx_x_x__x.___x___xxx___xx___xx___x;

            __x_xxx_x_x_xxxxx______++;
        }
    }

    /// <summary>
    /// An index at or past the model's count makes no call.
    /// </summary>
    private void _____x_xx_xx_x_xxxxxx__x(int _x_x____x_xxxxxxx____x_x)
    {
        if (_x_x____x_xxxxxxx____x_x <
            __x_x_xxxx_x__xx_xxx_xxx.__xxx_xx_x_x_x___xxxxxx_)
        {
            __x_x_xxxx_x__xx_xxx_xxx._xxxx___xx__x_xxxx_x_x__(_x_x____x_xxxxxxx____x_x,
                _x_xx__xxxx_x__xx____xxx.___xxxxx_xx_xxx___x_x_,
                new _xx___x___xxx_xx_xx_xx_(new ContainerBoxState()));
        }
    }
    
    /// <summary>
    /// The first mark at an index that passes the model's check updates that item. It then raises
    /// the counter of each following item at a deeper level, stopping at the first one that is not
    /// deeper.
    /// </summary>
    public void _x__xx_____xx____x_x__xx(int ________xxx_x__x___x__xx, bool _x_x____x_x__xx_x___xx_x)
    {
        if (__x_x_xxxx_x__xx_xxx_xxx.____xxx___x_xxx___x_(________xxx_x__x___x__xx))
        {
            // ignores multiple events at the same character

            if (_xx_____xx___x_x__x_xxx[________xxx_x__x___x__xx].___x__xx_xx___xxx__x__)
                return;

            _xx_____xx___x_x__x_xxx[________xxx_x__x___x__xx].___x__xx_xx___xxx__x__ =
                true;
            
            _____x_xx_xx_x_xxxxxx__x(________xxx_x__x___x__xx);

            int _x_x_x_x_xx__x_xxx_x_ =
                __x_x_xxxx_x__xx_xxx_xxx._xx_xx_xx_x__xx_x_xx_xx_(
                    ________xxx_x__x___x__xx);

            int __x___xx_xx__x_xx__xxxx = 0;

            for (int _xx_x_x_x_xxxxxx_xx_xx__ = ________xxx_x__x___x__xx + 1;
                _xx_x_x_x_xxxxxx_xx_xx__ <
                __x_x_xxxx_x__xx_xxx_xxx.__xxx_xx_x_x_x___xxxxxx_;
                _xx_x_x_x_xxxxxx_xx_xx__++)
            {
                if (__x_x_xxxx_x__xx_xxx_xxx._xx_xx_xx_x__xx_x_xx_xx_(
                        _xx_x_x_x_xxxxxx_xx_xx__) <= _x_x_x_x_xx__x_xxx_x_)
                    break;

                _xx_____xx___x_x__x_xxx[_xx_x_x_x_xxxxxx_xx_xx__].___x___xxx___xx___xx___x++;

                // Only an item whose counter goes from 0 to 1 is scheduled. With the stagger flag
                // set, each such item takes the next rank, so the delays run 0, 33, 66, 99, 99 ms
                // and so on. Items that were already covered use up no rank.
                if (_xx_____xx___x_x__x_xxx[_xx_x_x_x_xxxxxx_xx_xx__]
                        .___x___xxx___xx___xx___x == 1)
                    __________x__xx__x__x(_xx_x_x_x_xxxxxx_xx_xx__,
                        _x_x____x_x__xx_x___xx_x
                            ? __x___xx_xx__x_xx__xxxx++
                            : 0);
            }
        }
    }

    /// <summary>
    /// The index must be below the entry count or the list indexer throws. The walk stops at the
    /// first counter already at zero or at the first position whose level is not deeper than the
    /// unmarked position's.
    /// </summary>
    public void _xxxxxx_x__x_x____xxxx__(int _____x__xx__xx__xx_xxxx, bool _xx_x_xxx_x_xxxx____x)
    {
        // Unlike marking, no model check or already-marked test is made here, so the flag is
        // cleared and the item updated either way.
        _xx_____xx___x_x__x_xxx[_____x__xx__xx__xx_xxxx]
            .___x__xx_xx___xxx__x__ = false;
        
        _____x_xx_xx_x_xxxxxx__x(_____x__xx__xx__xx_xxxx);

        int _x_x_x_x_xx__x_xxx_x_ =
            __x_x_xxxx_x__xx_xxx_xxx._xx_xx_xx_x__xx_x_xx_xx_(
                _____x__xx__xx__xx_xxxx);

        int __x___xx_xx__x_xx__xxxx = 0;

        for (int _xx_x_x_x_xxxxxx_xx_xx__ = _____x__xx__xx__xx_xxxx + 1;
            _xx_x_x_x_xxxxxx_xx_xx__ <
            _xx_____xx___x_x__x_xxx.Count;
            _xx_x_x_x_xxxxxx_xx_xx__++)
        {
            if (_xx_____xx___x_x__x_xxx[_xx_x_x_x_xxxxxx_xx_xx__]
                    .___x___xxx___xx___xx___x == 0 ||
                __x_x_xxxx_x__xx_xxx_xxx._xx_xx_xx_x__xx_x_xx_xx_(
                    _xx_x_x_x_xxxxxx_xx_xx__) <= _x_x_x_x_xx__x_xxx_x_)
                break;

            _xx_____xx___x_x__x_xxx[_xx_x_x_x_xxxxxx_xx_xx__].___x___xxx___xx___xx___x--;

            // Only an item whose counter falls to zero is scheduled, taking staggered ranks the
            // same way as marking.
            if (_xx_____xx___x_x__x_xxx[_xx_x_x_x_xxxxxx_xx_xx__]
                    .___x___xxx___xx___xx___x == 0)
                __________x__xx__x__x(_xx_x_x_x_xxxxxx_xx_xx__,
                    _xx_x_xxx_x_xxxx____x
                        ? __x___xx_xx__x_xx__xxxx++
                        : 0);
        }
    }

    /// <summary>
    /// Returns false for an index past the list; a negative index makes the list indexer throw.
    /// </summary>
    public bool __x_x_x_______xx_x_xxxx(int __x_xx__x_x_xxx_xxx__x_)
    {
        if (__x_xx__x_x_xxx_xxx__x_ >=
            _xx_____xx___x_x__x_xxx.Count)
            return false;
        return _xx_____xx___x_x__x_xxx[__x_xx__x_x_xxx_xxx__x_]
            .___x__xx_xx___xxx__x__;
    }

    /// <summary>
    /// Returns the last index of the unbroken run of non-zero counters after the given index. If
    /// the next counter is zero or absent, it returns the given index. For example, counters 2, 1,
    /// 0 after index 4 give 6.
    /// </summary>
    public int _x_x___x_xxxxx____x__x__(int _x_x___xx__x_x___xxx_x_x)
    {
        int _xxxxx__x_xx_xxx_x___x = _x_x___xx__x_x___xxx_x_x;
        
        for (int _xx_x_x_x_xxxxxx_xx_xx__ = _x_x___xx__x_x___xxx_x_x + 1;
            _xx_x_x_x_xxxxxx_xx_xx__ <
            _xx_____xx___x_x__x_xxx.Count;
            _xx_x_x_x_xxxxxx_xx_xx__++)
        {
            if (_xx_____xx___x_x__x_xxx[_xx_x_x_x_xxxxxx_xx_xx__]
                    .___x___xxx___xx___xx___x == 0)
                break;
            _xxxxx__x_xx_xxx_x___x = _xx_x_x_x_xxxxxx_xx_xx__;
        }

        return _xxxxx__x_xx_xxx_x___x;
    }

    /// <summary>
    /// With the flag set and a due time still ahead, the result is flipped, so it reports the
    /// covered state from before the last delayed change. For example, an item just raised from 0
    /// to 1 with a queued update reads as uncovered until its due time passes.
    /// </summary>
    public bool _____x_xx_x___x__xx__xx(int _xx___xxxxx_xxxx__x_xxxx,
        bool __xx__x__x____xx_xx_xx__)
    {
        if (_xx___xxxxx_xxxx__x_xxxx >=
            _xx_____xx___x_x__x_xxx.Count)
            return false;
        var _xx___xxxxxxxxx__xxxx_ =
            _xx_____xx___x_x__x_xxx[_xx___xxxxx_xxxx__x_xxxx]
                .___x___xxx___xx___xx___x > 0;
        if (__xx__x__x____xx_xx_xx__ &&
            _xx_____xx___x_x__x_xxx[_xx___xxxxx_xxxx__x_xxxx]._xx_xx__xx____x___xx_x_ >
            System.DateTime.UtcNow)
            _xx___xxxxxxxxx__xxxx_ = !_xx___xxxxxxxxx__xxxx_;
        return _xx___xxxxxxxxx__xxxx_;
    }


    /// <summary>
    /// Inserts the event's count of fresh entries at its start index; since all the new entries are
    /// identical, inserting each at the same spot gives the same result.
    /// </summary>
    private void _x__xxx_x_x__xx______(object _xxxxx___xxxxxxxxx__,
        _xx_x__xxx___x_x_x__x _x_xx__x___xx_x___x_xx_x)
    {
        int _x_x__xx_xx_xx_____xx_x__ = _x_xx__x___xx_x___x_xx_x._xxx_x__xx_xx___xxx_x___;
        for (int _xx_x_x_x_xxxxxx_xx_xx__ = 0;
            _xx_x_x_x_xxxxxx_xx_xx__ < _x_xx__x___xx_x___x_xx_x
                ._xx__x___xx_xx___xx__x_;
            _xx_x_x_x_xxxxxx_xx_xx__++)
            _xx_____xx___x_x__x_xxx.Insert(
                _x_x__xx_xx_xx_____xx_x__,
                new __xxxx_____xx_xxx_x____x());
    }

    /// <summary>
    /// When the item at the event's index is covered, judged by its raw counter, this walks back to
    /// the nearest marked item that is not itself covered and unmarks it without stagger. Only that
    /// one item is unmarked.
    /// </summary>
    private void __x____xx_xxxx__xxx_xx__(object _xx_xx__x_x__x____xx_xx,
        _xx_x__xxx___x_x_x__x __xxx_______x_x_xxxxx_)
    {
        int _x__x_xx_xx__xxxx__x_x_ = __xxx_______x_x_xxxxx_._xxx_x__xx_xx___xxx_x___;
        if (_____x_xx_x___x__xx__xx(_x__x_xx_xx__xxxx__x_x_, false))
        {
            for (int _xx_x_x_x_xxxxxx_xx_xx__ = _x__x_xx_xx__xxxx__x_x_ - 1;
                _xx_x_x_x_xxxxxx_xx_xx__ >= 0;
                _xx_x_x_x_xxxxxx_xx_xx__--)
                if (__x_x_x_______xx_x_xxxx(_xx_x_x_x_xxxxxx_xx_xx__) &&
                    !_____x_xx_x___x__xx__xx(_xx_x_x_x_xxxxxx_xx_xx__, false))
                {
                    _xxxxxx_x__x_x____xxxx__(_xx_x_x_x_xxxxxx_xx_xx__, false);
                    return;
                }
        }
    }

    /// <summary>
    /// The queue is cleared before the removal because its indices would point at shifted or
    /// missing entries; due times on the remaining entries are left as they are.
    /// </summary>
    private void _x_xxx_xxx__x_x__x__x(object _xxxxxx_____xxx_xx_xxxx,
        _xx_x__xxx___x_x_x__x
            _x___xxx_xxx_x__x_xxxx_)
    {
        _xx__xx_xx_x___xx_.Clear();

        _xx_____xx___x_x__x_xxx.RemoveRange(
            _x___xxx_xxx_x__x_xxxx_._xxx_x__xx_xx___xxx_x___,
            _x___xxx_xxx_x__x_xxxx_._xx__x___xx_xx___xx__x_);
    }

    /// <summary>
    /// Drops the mark at the event's index when the model's check now rejects it or the next item
    /// is not covered; a marked last item is therefore always unmarked here.
    /// </summary>
    private void __xxxx_x_x____x__x_xxxx_(object _xxx__x_xx__x__xxx_x_x_x,
        _xx_x__xxx___x_x_x__x __x__x_____x_x____x_xx_)
    {
        bool _x__x______x_xx_x___x = 
            __x__x_____x_x____x_xx_._xxx_x__xx_xx___xxx_x___ < 
            _xx_____xx___x_x__x_xxx.Count - 1 &&
            _xx_____xx___x_x__x_xxx[__x__x_____x_x____x_xx_._xxx_x__xx_xx___xxx_x___ + 1]
                .___x___xxx___xx___xx___x > 0;
        
        if (_xx_____xx___x_x__x_xxx[__x__x_____x_x____x_xx_._xxx_x__xx_xx___xxx_x___]
                .___x__xx_xx___xxx__x__)
            if (!__x_x_xxxx_x__xx_xxx_xxx.____xxx___x_xxx___x_(__x__x_____x_x____x_xx_._xxx_x__xx_xx___xxx_x___)
                || !_x__x______x_xx_x___x)
                _xxxxxx_x__x_x____xxxx__(__x__x_____x_x____x_xx_._xxx_x__xx_xx___xxx_x___, false);
    }

    /// <summary>
    /// Reports whether any item in the deeper run right after the first index lies between the two
    /// bounds, inclusive. For example, with levels 1, 2, 3, 1 from the first index and bounds at
    /// offsets 2 to 5, the item at offset 2 matches and the result is true.
    /// </summary>
    internal bool _x__x__xxxxx___xxx__xx_x(int ___x_x_xxx_x____xx__xx_x,
        int _xx__x___x___x__x_xxx__,
        int __x_x__x_x___x_xxxx_xx_x)
    {
        int _x_x__xx_xx_xx_____xx_x__ = 
            __x_x_xxxx_x__xx_xxx_xxx._xx_xx_xx_x__xx_x_xx_xx_(___x_x_xxx_x____xx__xx_x);
        
        for (int _xx_x_x_x_xxxxxx_xx_xx__ = 
                ___x_x_xxx_x____xx__xx_x + 1;
            _xx_x_x_x_xxxxxx_xx_xx__ <
            __x_x_xxxx_x__xx_xxx_xxx.__xxx_xx_x_x_x___xxxxxx_;
            _xx_x_x_x_xxxxxx_xx_xx__++)
        {
            if (__x_x_xxxx_x__xx_xxx_xxx
                    ._xx_xx_xx_x__xx_x_xx_xx_(_xx_x_x_x_xxxxxx_xx_xx__) <= _x_x__xx_xx_xx_____xx_x__)
            {
                return false;
            }

            if (
                _xx_x_x_x_xxxxxx_xx_xx__ >= _xx__x___x___x__x_xxx__ &&
                _xx_x_x_x_xxxxxx_xx_xx__ <= __x_x__x_x___x_xxxx_xx_x)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Per-item state: the marked flag, the number of marked items before it that currently cover
    /// it, and the due time of its queued update.
    /// </summary>
    private class __xxxx_____xx_xxx_x____x
    {
        public bool ___x__xx_xx___xxx__x__;
        public int ___x___xxx___xx___xx___x;
        public System.DateTime _xx_xx__xx____x___xx_x_;
    }
}
