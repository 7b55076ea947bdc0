using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using SkiaSharp;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using WelreLio.__x__x___x___x_xxxx;
using WelreLio.__xxxxx___xx_x________;
using static WelreLio.____x_xx__x____xx_xxx_.__x__xx_xxx__x_x;
using WelreLio.__xx_x__xx____x_______xx;
using Newtonsoft.Json;
using SkiaSharp.Extended.Svg;
using Ixlerio._x___x_x____x___x____x__;
using WelreLio.__xxxx_xxx_x_x_x___x_x;
using WelreLio.__x_x__xxx___xx_x_x____.__x_xx_xx_x___x_xx_x__x_;
using static Ixlerio.__xxx__x_xxx_x__xx_x___x.__x_x__xx_xx___xx_x;

namespace Ixlerio._x___x_x____x___x____x__
{
	/// <summary>
	/// Handles creation and management of multiple canvas views for optimal scrolling performance.
	/// </summary>
	public class ____xxx_xxx_xx_x__xxx_xx : __x_xx_xxxxxxxx_xxxxxxx
	{
        // List of all available canvas views
        // Only the images that are visible or will soon be visible are kept for each canvas,
        // in order to reduce memory use and improve performance.
        private _xxxxxxx__xxx_x_x_xx_xx[] _canvases;

        // Index of the canvas that is currently addressed
        private int _canvasIndex;

        // Image cache for each canvas, with tile positions as keys
        private ConcurrentDictionary<int, IIxlerioCanvasView>[] _tileCaches;

        // Horizontal offset of the canvases
        private int _canvasOffset;

        // Height of small canvases
        private int _smallHeight;

        // Lagging base value of small height
        private int _laggingHeight;

        // Target value of the small height
        private int _targetHeight;

        // Start of the shrink/grow animation
        private DateTime _delayStart;

        // End of the shrink/grow animation
        private DateTime _delayEnd;

        // Number of active canvases
        public int _x______x_____xxxx__xx;

        // Last time the canvases set was changed
        private DateTime _lastCanvasChange;

        // True when the zoom has been set and the canvases still must be adapted
        protected bool ____xxxx_x_x_x___xxx_x_;

        // Value required for multithreaded synchonisation when adding canvases
        private readonly object _canvasLock = new object();

        // Maximum number of canvases
        private readonly int _maxCanvases = 10;

        // True only when the view is being created
        private bool _isCreating = true;

        // Reference canvas view (always the first in the array)
        protected override _xxxxxxx__xxx_x_x_xx_xx __xx_xxxx_x_xxx_x_x_x_x_ =>
            _canvases == null ? null : _canvases[0];

        // Reference to current canvas
        protected override _xxxxxxx__xxx_x_x_xx_xx _xx_xxx_xxx_x____xxx_xx_ => _canvases[_canvasIndex];

        // Get channel width from the parent layout
        protected int __xxxxxx_xxxx_xx_____x => _x_x_____xx__xx_x____x_x.__x_x_x_xx__xx____xxxx_x;

        // --- Getters / Setters ---

        // Height difference between this and the next higher canvas's top edges
        private int TopHeightStep { get; set; }

        // --- Constructor ---

        public ____xxx_xxx_xx_x__xxx_xx(IIxlerioWrapperView wrapperView)
            : base(wrapperView)
        {
            // Both arrays are sized to the fixed maximum. Caches exist for every slot from the
            // start, while canvases are created only when needed.
            _canvases = new _xxxxxxx__xxx_x_x_xx_xx[_maxCanvases];
            _tileCaches = new ConcurrentDictionary<int, IIxlerioCanvasView>[_maxCanvases];
            for (int i = 0; i < _maxCanvases; i++)
            {
                _tileCaches[i] = new ConcurrentDictionary<int, IIxlerioCanvasView>();
            }
        }

        // --- Zoom and Lifespan ---

        // Changing the channel height makes smaller canvases appear or disappear
        public override void _____xx___x_xxxxx___x(int scaleHeight, int topHeight)
        {
            // Keep old scale for zoom drag
            ___xxxx_x_xx_x_xxxxxxx = scaleHeight;

            // New scale is also used directly right now
            _xx___xxxx_x__xx_x_x____ = topHeight;

            // For now it is the start of a new channel, until a channel change will re-draw it again
            ____xxxx_x_x_x___xxx_x_ = true;

            // Used in animation: don't check canvases too soon
            _lastCanvasChange = DateTime.UtcNow;

            // Ensure that all canvases are rendered smooth, even if they are inactive
            if (___xxxx_x_xx_x_xxxxxxx < __xxxxxx_xxxx_xx_____x)
            {
                // Below one channel width, the scale factor and canvas count are recalculated
                // immediately instead of waiting for the timer.
                _xx_x_xxx_xx____xxx__x_();
            }

            // At program start the scroll view has zero length
            if (TopHeightStep == 0)
            {
                // The step stays 0 until a real top height arrives, and canvas offsets are
                // multiples of it.
                TopHeightStep = _xx___xxxx_x__xx_x_x____;
            }

            // The first call builds the canvases right away. Later calls leave the count change to
            // the timed check.
            if (_isCreating)
            {
                // Create a full set of canvases immediately
                // Also avoids crashes at program start when smaller widths can cause index of -1
                _isCreating = false;

                // One canvas per channel width that fits into the scale height, and at least one.
                // For example, 2500 / 800 gives 3.
                int canvasCount = Math.Max(1, ___xxxx_x_xx_x_xxxxxxx / __xxxxxx_xxxx_xx_____x);
                _xx__xx_x_xx__xx__x__(canvasCount, 0);
                _xxx_xx___xxxx__xx_xx_x(canvasCount);
                _x__xxxxx_____xx_xx_x();
                return;
            }

            // Speed up subsequent zoom changes; only the visible images will be updated
            _x_x_xxx_xxxxx_x_xx_x__();
        }
        // Change the lag values (called also when the zoom is changed)
        private void SetLagValues(int height, int delay)
        {
            // First test the delay, which you can also use to disable the shrinking effect completely
            if (delay == 0)
            {
                // A delay of 0 jumps straight to the target; the lagging value and the timing
                // fields are left untouched.
                _smallHeight = _targetHeight = height;
                return;
            }

            // Shift the current value to the lagging one
            _laggingHeight = _smallHeight;
            _targetHeight = height;

            {
                // Create new delay values
                TimeSpan duration = TimeSpan.FromMilliseconds(delay);
                _delayStart = DateTime.UtcNow;
                _delayEnd = _delayStart + duration;
            }
        }

        // Set the number of active canvases
        protected void _xxx_xx___xxxx__xx_xx_x(int count)
        {
            // Adding and removing canvases both take this lock, so the array is not changed by
            // both at once.
            lock (_canvasLock)
            {
                for (int i = 0; i < _maxCanvases; i++)
                {
                    if (i < count)
                    {
                        if (_canvases[i] == null)
                        {
                            // An empty slot below the count gets a new canvas.
                            AddCanvas(i);
                        }
                        else if (_canvases[i]._xx__xxx_xxxx__x___x____)
                        {
                            // An existing canvas that was marked inactive is reactivated instead
                            // of recreated.
                            _canvases[i]._xx_xxxx___x__xx(_xx_____x_x__x_x_xxx___x.__x_x__xx_x__xxxxxx_x__);
                        }
                    }
                    else if (_canvases[i] != null)
                    {
                        // Canvases above the count are only marked here; the visible-change
                        // handler disposes of them later.
                        _canvases[i]._x___xx__xx_______x___xx(_xx_____x_x__x_x_xxx___x.____xxx__x_xx_x___x_xx_x);
                    }
                }
                _x______x_____xxxx__xx = count;
            }
        }

        // Changing the channel height makes smaller canvases appear or disappear
        public override void _x_x_x_xxxx_x_x_x_xx_xx(int height, int topHeight)
        {
            _xxxx_x_xx_xx_xxx_x___x_._xxx___x_x_xxx__x_x();

            // Repositioning is only needed when the step actually changes.
            if (TopHeightStep != topHeight)
            {
                TopHeightStep = topHeight;
                _x__xxxxx_____xx_xx_x();
            }
        }

        // A method to add one canvas that will later display a channel
        private _xxxxxxx__xxx_x_x_xx_xx AddCanvas(int index)
        {
            // Create the component
            _xxxxxxx__xxx_x_x_xx_xx canvas = new _xxxxxxx__xxx_x_x_xx_xx(this, _xxxx_x_xx_xx_xxx_x___x_, __x___garvabex_x,
                _xxxx_x_xx_xx_xxx_x___x_._xxxxx___xxx_xxx_x_x_xxx(), ___x___xxxxx____xx_x_xx_, index == 0);
            // For index 0 the reference canvas is still null here, so only later canvases copy the
            // shared settings from the first one.
            if (__xx_xxxx_x_xxx_x_x_x_x_ != null)
            {
                // Store common properties in the newly created canvas
                canvas.__x_xxx_x___xx___x__xx_ = __xx_xxxx_x_xxx_x_x_x_x_.__x_xxx_x___xx___x__xx_;
                canvas.__xxxxx_xx_xxxxx____x_x = __xx_xxxx_x_xxx_x_x_x_x_.__xxxxx_xx_xxxxx____x_x;
                canvas._xx__xx_x_x__xx_x____ = __xx_xxxx_x_xxx_x_x_x_x_._xx__xx_x_x__xx_x____;
            }
            _canvases[index] = canvas;
            // Only non-base canvases get the first canvas as their reference.
            if (index > 0)
            {
                // Setting the reference for non-base views
                canvas._xx__xx_______xxxx_xxx(__xx_xxxx_x_xxx_x_x_x_x_);
            }
            canvas._x__x___x__x_x___x_xxx__ = _xxxxxx____xx_x_xxxx_x__;

            // This might change the canvas positions
            _x__xxxxx_____xx_xx_x();

            canvas.__x___x___x_xxx___x__x__();
            canvas._xx_xxxx___x__xx(index == 0 ? _xx_____x_x__x_x_xxx___x._xx_x_xx__x_x_x_x_xxx_xx :
                _xx_____x_x__x_x_xxx___x.__x_x__xx_x__xxxxxx_x__);

            return canvas;
        }

        // Redraw all channels
        public override void _x______xxx___xxxxxxx___()
        {
            _x_x_xxx_xxxxx_x_xx_x__();

            for (int i = 0; i < _maxCanvases; i++)
            {
                // All caches are created in the constructor, so this break only triggers if a slot
                // was nulled elsewhere.
                if (_tileCaches[i] == null)
                {
                    break;
                }
                ConcurrentDictionary<int, IIxlerioCanvasView> tiles =
                    _tileCaches[i];

                foreach (int tileTop in tiles.Keys)
                {
                    SKRect tileRect = new SKRect(0, tileTop, __xxxxxx_xxxx_xx_____x, tileTop + _xx_____x_x__x_x_xxx___x._xxxx_x_x__xx_x_xxxx_x_x);
                    // The rect is moved back into the tile's own coordinates, so it always spans 0
                    // to the tile height.
                    tileRect.Top -= tileTop;
                    tileRect.Bottom -= tileTop;

                    tiles[tileTop]._xx_x___x_xx_xxxxxx_xxx_(tileRect);
                }
            }
        }

        // Method to set Color for channels in blackScreen-Mode 
        public override void _x___x__xx____xx_xx___x_()
        {
            foreach (_xxxxxxx__xxx_x_x_xx_xx canvas in _canvases)
            {
                if (canvas != null)
                {
                    canvas.___x__xxx__xxx___xxx_();
                }
            }
        }

        // Updates the visible images on the main thread and optionally redraws the channel
        protected override void _xx____xxx__x__x__x__(bool redraw)
        {
            _xxxx_x_xx_xx_xxx_x___x_.__xxxx_x__xxx_x_xxxx_(() =>
            {
                _x_x_xxx_xxxxx_x_xx_x__();
                if (redraw)
                {
                    _xx_xxx_xxx_x____xxx_xx_._____x__x__xxx__x_xxxxx();
                    _x______xxx___xxxxxxx___();
                }
            });
        }

        // Method for recalculating canvas sizes
        // To be called when canvasNumber changes, its index, or the overall scale or height of the channel changes
        protected void _x__xxxxx_____xx_xx_x()
        {
            for (int i = 0; i < _canvases.Length; i++)
            {
                _xxxxxxx__xxx_x_x_xx_xx canvas =
                    _canvases[i];
                if (canvas != null)
                {
                    canvas.__x__xxx_xxxxxxxx____x_ = i * -(TopHeightStep / _xxxxxx____xx_x_xxxx_x__);
                    canvas.___________x___xx_x_____(__xxxxxx_xxxx_xx_____x);
                }
            }

            // This avoids gaps and overlaps
            _x_x_xxx_xxxxx_x_xx_x__();
        }

        private void RemoveCanvas(int index)
        {
            _canvases[index].Dispose();
            _canvases[index] = null;
            // Walk back to the nearest slot that still holds a canvas, so the current index never
            // points at a removed one. Removals only ever start from index 1 (see the removal
            // handler), so slot 0 stays filled and the loop ends there at the latest.
            while (_canvases[_canvasIndex] == null)
            {
                _canvasIndex--;
            }
            // Index lowering requires a repositioning and height adaptation
            _x__xxxxx_____xx_xx_x();
        }

        // Main method for adding images, also used for ClearAndRedraw
        // To be called whenever the visible images might have changed
        protected void _x_x_xxx_xxxxx_x_xx_x__()
        {
            _xxxx_x_xx_xx_xxx_x___x_._xxx___x_x_xxx__x_x();
            SKRect visible = _xxxx_x_xx_xx_xxx_x___x_._xx__x_x_x_x_x_xx__x__();
            // Convert the visible area to unscaled coordinates
            visible = WelreLio.__xxxx_xxx_x_x_x___x_x._xxx_____xx_x_xxx_x___.Scale(visible, 1f / _xxxxxx____xx_x_xxxx_x__);
            // The visible range is widened by a margin on both sides so tiles exist just before
            // they scroll into view. Top is clamped at 0 because no tile lies above the canvas
            // start.
            int top = (int)Math.Max(0, visible.Top - _xx_____x_x__x_x_xxx___x
                .__xxx__xx____x_x__x__x__);
            int bottom = (int)visible.Bottom +
                                    _xx_____x_x__x_x_xxx___x.__xxx__xx____x_x__x__x__;

            // _canvasOffset always equals _smallHeight, so code using either one gets the same
            // horizontal shift.
            int baseOffset = 0;

            // Offset based on the small height
            _canvasOffset = baseOffset + _smallHeight;

            // Iterate over all possible canvases
            for (int index = 0; index < _canvases.Length; index++)
            {
                if (_canvases[index] != null)
                {
                    // Offset of the canvas itself
                    float OffsetY = index * -TopHeightStep;
                    ConcurrentDictionary<int, IIxlerioCanvasView> tiles =
                        _tileCaches[index];

                    // First visible tile
                    int first = (top - (int)OffsetY) / _xx_____x_x__x_x_xxx___x
                                                   ._xxxx_x_x__xx_x_xxxx_x_x * _xx_____x_x__x_x_xxx___x._xxxx_x_x__xx_x_xxxx_x_x;

                    // Last visible tile
                    int last = (bottom - (int)OffsetY +
                                             _xx_____x_x__x_x_xxx___x._xxxx_x_x__xx_x_xxxx_x_x - 1) /
                                            _xx_____x_x__x_x_xxx___x._xxxx_x_x__xx_x_xxxx_x_x *
                                            _xx_____x_x__x_x_xxx___x._xxxx_x_x__xx_x_xxxx_x_x;

                    int tileTop = first;
                    // Only missing tiles are created; existing ones are just given their new
                    // target rectangle.
                    while (tileTop < last)
                    {
                        if (!tiles.ContainsKey(tileTop))
                        {
                            // First create the matching image
                            tiles[tileTop] = _xxxx_x_xx_xx_xxx_x___x_
                                .____x___xxx__x____x(_canvases[index]);
                            SKRect tileRect =
                                new SKRect(0, 0, __xxxxxx_xxxx_xx_____x, _xx_____x_x__x_x_xxx___x
                                    ._xxxx_x_x__xx_x_xxxx_x_x);
                            // Setting size of the new image
                            tiles[tileTop]._xx_x___x_xx_xxxxxx_xxx_(
                                tileRect);
                        }

                        // Tiles are placed side by side horizontally, one channel width per canvas
                        // index, shifted by _canvasOffset. Vertically they are shifted by the
                        // canvas's own offset.
                        SKRect target = new SKRect(
                            index * __xxxxxx_xxxx_xx_____x + _canvasOffset,
                            tileTop + OffsetY,
                            index * __xxxxxx_xxxx_xx_____x + _canvasOffset +
                            __xxxxxx_xxxx_xx_____x, tileTop + OffsetY +
                                                    _xx_____x_x__x_x_xxx___x.
                                                    _xxxx_x_x__xx_x_xxxx_x_x);
                        // The placement is worked out unscaled and scaled back here, matching the
                        // inverse scaling of the visible area above.
                        target = WelreLio.__xxxx_xxx_x_x_x___x_x._xxx_____xx_x_xxx_x___.Scale(
                            target, _xxxxxx____xx_x_xxxx_x__);
                        _xxxx_x_xx_xx_xxx_x___x_._x____x_xx_x__xx__xxx_x_(tiles[tileTop], target);
                        tileTop += _xx_____x_x__x_x_xxx___x._xxxx_x_x__xx_x_xxxx_x_x;
                    }
                }
            }

            // Iterate over all possible canvases
            for (int index = 0; index < _canvases.Length; index++)
            {
                if (_canvases[index] != null)
                {
                    // Keys are gathered first and removed after the loop, so the dictionary is not
                    // changed while its keys are being enumerated.
                    List<int> removed = new List<int>();

                    // Offset of the canvas itself
                    float OffsetY = index * -TopHeightStep;
                    ConcurrentDictionary<int, IIxlerioCanvasView> tiles =
                        _tileCaches[index];

                    // First visible tile
                    int first = (top - (int)OffsetY) / _xx_____x_x__x_x_xxx___x
                        ._xxxx_x_x__xx_x_xxxx_x_x * _xx_____x_x__x_x_xxx___x._xxxx_x_x__xx_x_xxxx_x_x;

                    // Last visible tile
                    int last = (bottom - (int)OffsetY +
                                             _xx_____x_x__x_x_xxx___x._xxxx_x_x__xx_x_xxxx_x_x - 1) /
                                            _xx_____x_x__x_x_xxx___x._xxxx_x_x__xx_x_xxxx_x_x *
                                            _xx_____x_x__x_x_xxx___x._xxxx_x_x__xx_x_xxxx_x_x;
                    // Iterate over all remaining images
                    foreach (int tileTop in tiles.Keys)
                    {
                        // Remove all tiles that are out of view
                        if (tileTop < first || tileTop >= last)
                        {
                            _xxxx_x_xx_xx_xxx_x___x_.__xx_x_xx___xxx__x__xxx(
                                tiles[tileTop]);
                            removed.Add(tileTop);
                        }
                    }
                    foreach (int key in removed)
                    {
                        IIxlerioCanvasView removedView = null;
                        tiles.TryRemove(key, out removedView);
                    }
                }
            }

            // Iterate over all possible canvases
            for (int index = 0; index < _canvases.Length; index++)
            {
                // Slots emptied by RemoveCanvas still have their cache; its images are released
                // here and the cache is emptied for reuse.
                if (_canvases[index] == null)
                {
                    // Delete any remaining images
                    ConcurrentDictionary<int, IIxlerioCanvasView> tiles =
                        _tileCaches[index];
                    foreach (int tileTop in tiles.Keys)
                    {
                        _xxxx_x_xx_xx_xxx_x___x_.__xx_x_xx___xxx__x__xxx(
                            tiles[tileTop]);
                    }
                    tiles.Clear();
                }
            }
        }

        // Store the visible rectangles
        // Needed for pointer grabbing and testing for pointerentered canvases
        // Does not return canvases that are currently inactive
        public override List<SKRect> __x_x_xxxx____x_xxx_xx_()
        {
            List<SKRect> rects = new List<SKRect>();

            for (int index = 0; index < _canvases.Length; index++)
            {
                // Inactive canvases are left out, so pointer tests only hit canvases that are
                // still in use.
                if (_canvases[index] != null && !_canvases[index]
                        ._xx__xxx_xxxx__x___x____)
                {
                    float OffsetY = index * -TopHeightStep;
                    SKRect rect = new SKRect(
                        index * __xxxxxx_xxxx_xx_____x + _canvasOffset, OffsetY,
                        index * __xxxxxx_xxxx_xx_____x + _canvasOffset +
                        __xxxxxx_xxxx_xx_____x, OffsetY + __xx_xxxx_x_xxx_x_x_x_x_.____x___xxx___xx_x____x);
                    rects.Add(rect);
                }
            }
            return rects;
        }

        // Setter for ReferenceIndex
        protected override void _x_xx_xxx___x_xx_xx__(int value)
        {
            foreach (_xxxxxxx__xxx_x_x_xx_xx canvas in _canvases)
            {
                if (canvas != null)
                {
                    canvas.__x_xxx_x___xx___x__xx_ = value;
                }
            }
        }

        // Setter for BlackScreen
        protected override void ___x___x__x__x___x_____(bool value)
        {
            foreach (_xxxxxxx__xxx_x_x_xx_xx canvas in _canvases)
            {
                if (canvas != null)
                {
                    canvas.__xxxxx_xx_xxxxx____x_x = value;
                }
            }
        }

        // Setter for ParentLayout
        protected override void ___xxx____x__xx_x_x____x(___x___xx____xxx_x__xx_x value)
        {
            // This setter can run from the base constructor before the array exists.
            if (_canvases == null)
            {
                return;
            }
            foreach (_xxxxxxx__xxx_x_x_xx_xx canvas in _canvases)
            {
                if (canvas != null)
                {
                    canvas._x__x__xxxx_xxxxx_xxx_xx = value;
                }
            }
        }

        // Setter for DisplayColor
        protected override void ____x_xxxxx_x_xx__xx__x_(bool value)
        {
            foreach (_xxxxxxx__xxx_x_x_xx_xx canvas in _canvases)
            {
                if (canvas != null)
                {
                    canvas._xx__xx_x_x__xx_x____ = value;
                }
            }
        }

        // Setter for ScrollValue. Only to be used in animation
        protected override void _xxx_xxxxxx____xxxx__x_x(float value)
        {
            foreach (_xxxxxxx__xxx_x_x_xx_xx canvas in _canvases)
            {
                if (canvas != null)
                {
                    canvas._x__x___x__x_x___x_xxx__ = value;
                }
            }

            // This avoids gaps and overlaps
            _x__xxxxx_____xx_xx_x();
        }

        // Method for applying new values for the first views
        public override void _xx_x_xxx_x_x_xxxx__x___(_x_xxx___x___x_x_x_xx_x_ item,
            bool firstFlag, bool secondFlag)
        {
            base._xx_x_xxx_x_x_xxxx__x___(item, firstFlag, secondFlag);

            // At index 0 there is no lower canvas to step back to.
            if (_canvasIndex > 0) // If not, no views would be present
            {
                // Step back when the current canvas is scrolled off
                if (_xx_xxx_xxx_x____xxx_xx_.
                        _x___xxxx__x__xx_xxx___(_xx_xxx_xxx_x____xxx_xx_.
                            _xxx_xxxx_xx__x_x__x_xx_._xxx__x_xx__xx______x_x).MidY +
                    _xx_xxx_xxx_x____xxx_xx_.__x__xxx_xxxxxxxx____x_ < 0)
                {
                    // When the current canvas's area midpoint plus its vertical offset goes above
                    // 0, addressing moves one canvas down.
                    _canvasIndex--;
                    _xx_xxx_xxx_x____xxx_xx_.__xx_x________xxx_xx_x();
                }
            }
        }

        // Method for handling a pointer on one view
        // Calls the same in the parent
        // The coordinates are converted as each lowering of the index changes the position
        public override void _xxxx______xx__x__xx__(float x, float y, int pointerId,
            int pointerType, bool isDown, bool isUp, bool isMove,
            bool isCancel, bool isWheel, SKPoint location, out bool handled)
        {
            // New canvasIndex possibly based on the new first position
            _canvasIndex = GetCanvasIndex(x);

            // Non-TopIndex values might be unused and be null, especially at program start
            base._xxxx______xx__x__xx__(ToCanvasX(x, _canvasIndex),
                ToCanvasY(y, _canvasIndex), pointerId,
                pointerType, isDown, isUp, isMove,
                isCancel, isWheel, location, out handled);
        }

        // Testing subscribed DisplayAreas for intersection
        public override Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx _xxxxx_x_x_x_x_x___x_(SKPoint point, bool exact)
        {
            _canvasIndex = GetCanvasIndex(point.X);
            return base._xxxxx_x_x_x_x_x___x_(point, exact);
        }

        // The result does not contain the vertical offset at this stage
        private float ToCanvasX(float x, int index)
        {
            // Unscale first, then remove the horizontal slot of the canvas and the shared offset.
            x /= _xxxxxx____xx_x_xxxx_x__;
            return x - index * __xxxxxx_xxxx_xx_____x -
                   _canvasOffset;
        }

        // The result contains the vertical offset
        private float ToCanvasY(float y, int index)
        {
            y /= _xxxxxx____xx_x_xxxx_x__;
            // Canvas index times the top step is added back, scaled the same way, to undo the
            // upward shift of higher canvases.
            return y + index * TopHeightStep /
                   _xxxxxx____xx_x_xxxx_x__;
        }

        // This must again omit the vertical offset
        private int GetCanvasIndex(float x)
        {
            x /= _xxxxxx____xx_x_xxxx_x__;
            // Clamped to 0..max-1, so a pointer left of the first or right of the last canvas
            // still maps to a valid slot.
            int index = Math.Max(0,
                (int)Math.Min((x - _smallHeight) / __xxxxxx_xxxx_xx_____x,
                    _maxCanvases - 1));
            // If the computed slot is empty, the nearest lower existing canvas is used; slot 0
            // exists once the view is created.
            while (_canvases[index] == null)
            {
                index--;
            }

            return index;
        }

        // This is the opposite of GetDisplayArea
        public override SKRect _x_xxxx_x__x_xx_x_xx_xxx(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx area)
        {
            SKRect rect = _xx_xxx_xxx_x____xxx_xx_._x___xxxx__x__xx_xxx___(area);
            // The inverse of ToCanvasX/ToCanvasY, without the scale step.
            rect.Offset(_canvasIndex * __xxxxxx_xxxx_xx_____x + _smallHeight, -_canvasIndex * TopHeightStep);
            return rect;
        }

        // Passes a gesture on to the canvas below the given position
        public override void _x__xx__x__xx_x__xx_xx_x(float x, float y, bool isTap,
            bool isDoubleTap, bool isLongPress, bool isDragGesture, bool isFinal)
        {
            int globalIndex = GetCanvasIndex(x);
            SKPoint point = new SKPoint(x, y);

            // The gesture goes to the canvas under x, which may differ from the currently
            // addressed one.
            _canvases[globalIndex]._x__xx_x__xx_xxx_xx_xx_(
                ToCanvasX(x, globalIndex),
                ToCanvasY(y, globalIndex), point,
                _xx_xxx_xxx_x____xxx_xx_._x_x_______x__x__x__xxx,
                _xx_xxx_xxx_x____xxx_xx_.____xx__xxxx__xxxxxx__x,
                _xx_xxx_xxx_x____xxx_xx_._x__xx_x_xxxx_xxxxxxxx,
                isTap, isDoubleTap, isLongPress,
                isDragGesture, isFinal);
        }

        public override void _xx_xx___x_xx_xxx______(float x, float y)
        {
            _x_x_xxx_xxxxx_x_xx_x__();
            // Tiles are refreshed first, then the position is sent as a final gesture with no tap
            // flags.
            _x__xx__x__xx_x__xx_xx_x(x, y, false, false, false, false, true);
        }

        // This method is called just before some canvases are drawn, to translate the channel graphics
        public override void ______x_xx______x_xx_x_(float x, float y)
        {
            base.______x_xx______x_xx_x_(ToCanvasX(x, _canvasIndex),
                ToCanvasY(y, _canvasIndex));
        }

        // Event called when an image is being rendered
        // It is not being tested that these events are for these images!
        public override void ___xxx_x___xxxx__xxxx__x(_xxxxxxx__xxx_x_x_xx_xx source, Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ item,
            bool flag)
        {
            base.___xxx_x___xxxx__xxxx__x(source, item, flag);

            // Pass on to all other canvases
            foreach (_xxxxxxx__xxx_x_x_xx_xx canvas in _canvases)
            {
                // The source has already handled the event in the base call.
                if (canvas != null && canvas != source)
                {
                    canvas._xxxxx_xxx_x_xx____x_x(item, flag);
                }
            }
        }

        // Event called when a visible canvas changes; removes canvases that are ready for removal
        protected override void ___x_xxxx__xx_x_xx____x(object sender, EventArgs e)
        {
            base.___x_xxxx__xx_x_xx____x(sender, e);

            // Without a reference canvas, or before it has any height, no removal takes place.
            if (__xx_xxxx_x_xxx_x_x_x_x_ == null || __xx_xxxx_x_xxx_x_x_x_x_.____x___xxx___xx_x____x == 0f)
            {
                return;
            }

            lock (_canvasLock)
            {
                // The loop starts at 1, so the first canvas is never removed.
                for (int index = 1; index < _maxCanvases; index++)
                {
                    if (_canvases[index] != null &&
                        _canvases[index].__xx__x_x__xx___xx___x_x)
                    {
                        // A per-iteration copy keeps the closure from seeing a later index.
                        int removeIndex = index;
                        // Disposal is queued to the main thread instead of happening inside the
                        // lock.
                        _xxxx_x_xx_xx_xxx_x___x_.__xxxx_x__xxx_x_xxxx_(() =>
                        {
                            // The slot is checked again on the main thread, since an earlier
                            // queued removal or a reactivation may have changed it meanwhile.
                            lock (_canvasLock)
                            {
                                if (_canvases[removeIndex] != null &&
                                    _canvases[removeIndex]._xx__xxx_xxxx__x___x____ &&
                                    _canvases[removeIndex].__xx__x_x__xx___xx___x_x)
                                {
                                    RemoveCanvas(removeIndex);
                                }
                            }
                        });
                    }
                }
            }
        }

        // Animates the small height towards its target
        // and adapts the canvases some time after the zoom was set
        protected override void ___xxxxx_xx_xx__xx____(object sender, EventArgs e)
        {
            base.___xxxxx_xx_xx__xx____(sender, e);
            if (_smallHeight != _targetHeight)
            {
                // The fraction elapsed / duration keeps growing past 1 after the end time, until
                // the height reaches its target.
                float duration = (float)(_delayEnd - _delayStart).TotalMilliseconds;
                float elapsed = (float)(DateTime.UtcNow - _delayStart).TotalMilliseconds;

                _smallHeight = (int)RectOperations.EaseInOutQuad(_laggingHeight,
                    _targetHeight, elapsed / duration);

                // Tile placement is queued because _canvasOffset follows the small height.
                _xxxx_x_xx_xx_xxx_x___x_.__x___xx_xx_x___x___x_(_x_x_xxx_xxxxx_x_xx_x__);
            }
            // Repositioning of silenced canvases
            if ((DateTime.UtcNow - _lastCanvasChange).TotalMilliseconds >
                _xx_____x_x__x_x_xxx___x.___x_xxxx__xx___x___xx_x && ____xxxx_x_x_x___xxx_x_)
            {
                _xxxx_x_xx_xx_xxx_x___x_.__x___xx_xx_x___x___x_(_xx_x_xxx_xx____xxx__x_);
            }
        }

        // Recalculates the scale and the number of canvases
        protected virtual void _xx_x_xxx_xx____xxx__x_()
        {
            if (___xxxx_x_xx_x_xxxxxxx >= __xxxxxx_xxxx_xx_____x)
            {
                // Heights of at least one channel width are drawn unscaled; smaller ones scale
                // down. For example, 400 / 800 gives 0.5.
                _xxxxxx____xx_x_xxxx_x__ = 1f;
            }
            else
            {
                _xxxxxx____xx_x_xxxx_x__ = (float)___xxxx_x_xx_x_xxxxxxx / __xxxxxx_xxxx_xx_____x;
            }
            // A max function avoids crashes at low sizes

            // Get the number of canvases
            int canvasCount = Math.Max(1,
                (int)(___xxxx_x_xx_x_xxxxxxx / _xxxxxx____xx_x_xxxx_x__) / __xxxxxx_xxxx_xx_____x);

            // Changed values require a canvas recreation
            if (canvasCount != _x______x_____xxxx__xx)
            {
                _xxx_xx___xxxx__xx_xx_x(canvasCount);
                _x__xxxxx_____xx_xx_x();

                // A count change applies the new offset after a delay, letting the canvas set
                // settle first.
                MarkdownEditorCore.__xxx_xxxx_xxxxx_xx__(_xx_____x_x__x_x_xxx___x.__xx_xx__xx_xx__xx_x__x, () =>
                {
                    _xx__xx_x_xx__xx__x__(canvasCount, _xx_____x_x__x_x_xxx___x.___xx_xx_xxx_x__x_x_xx);
                });
            }
            else
            {
                _xx__xx_x_xx__xx__x__(_x______x_____xxxx__xx, _xx_____x_x__x_x_xxx___x.____xx_x_____x__x___xxx_);
            }

            // Clearing the flag stops the timer from repeating this until the next zoom.
            ____xxxx_x_x_x___xxx_x_ = false;
        }

        // Wrapper for recalculating the small height
        protected void _xx__xx_x_xx__xx__x__(int count, int delay)
        {
            // At program start, no inner canvases are available
            if (__xx_xxxx_x_xxx_x_x_x_x_ == null)
            {
                return;
            }
            // Guard against sizes of 0 or less, which caused errors
            float center = Math.Max((float)(-__xx_xxxx_x_xxx_x_x_x_x_.___x__xx__x_______xxxxx / 2),
                ___xxxx_x_xx_x_xxxxxxx / _xxxxxx____xx_x_xxxx_x__ / 2f - __xxxxxx_xxxx_xx_____x / 2);
            // The group of count canvases is centred. With width 800, count 3 and center 1000, the
            // height is -800 + 1000 = 200.
            int height = (int)(-__xxxxxx_xxxx_xx_____x * (count - 1) / 2 + center);

            // Restarting the lag only on a real change keeps a running animation from restarting
            // at the same target.
            if (height != _targetHeight)
            {
                SetLagValues(height, delay);
            }
        }

        // Small canvases usually must know their index
        private int IndexOfCanvas(_xxxxxxx__xxx_x_x_xx_xx canvas)
        {
            for (int index = 0; index < _canvases.Length; index++)
            {
                if (_canvases[index] == canvas)
                {
                    return index;
                }
            }
            // -1 means the canvas is not in the array; callers then ignore the request.
            return -1;
        }

        public override void _x______xxx___xxxxxxx___(_xxxxxxx__xxx_x_x_xx_xx canvas, SKRect area)
        {
            // Find out the index
            int localIndex = IndexOfCanvas(canvas);
            if (localIndex == -1)
            {
                return;
            }
            // Get the images dictionary
            ConcurrentDictionary<int, IIxlerioCanvasView> tiles =
                _tileCaches[localIndex];

            // Redraw only those images that intersect with the given rectangle
            foreach (int tileTop in tiles.Keys)
            {
                SKRect tileRect = new SKRect(0, tileTop, __xxxxxx_xxxx_xx_____x,
                    tileTop + _xx_____x_x__x_x_xxx___x._xxxx_x_x__xx_x_xxxx_x_x);
                // The area is in canvas coordinates, so tiles are tested at their top position
                // before moving to local coordinates.
                if (tileRect.IntersectsWith(area))
                {
                    // Move the target into the image's own coordinates
                    SKRect localArea = new SKRect(
                        area.Left, area.Top - tileTop,
                        area.Right, area.Bottom - tileTop);
                    // Rerender
                    tiles[tileTop]._xx_x___x_xx_xxxxxx_xxx_(localArea);
                }
            }
        }
    }
}
