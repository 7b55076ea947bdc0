/*
 * Implements IIxlerioWrapperView with fixed or minimal behavior. The constructor creates the
 * organizer, passing this instance, and the private setter keeps that object for the instance's
 * lifetime. Most members throw NotImplementedException, so any caller reaching them fails at run
 * time. The rest do one of these: return constants (1, false, null, SKRect.Empty), run a passed
 * action at once, set a one-way flag, scale a value by a shared constant, or raise the size event.
 * The only state is the organizer, that flag, a settable boolean and the event handlers.
 */
namespace Ixlerio._x___x_x____x___x____x__
{
    using System;
    using System.Collections.Generic;
    using Ixlerio._x_x_xx__x__x_xxxxx___;
    using SkiaSharp;

    public class _x_x__x_x_xxxx_xxxxxx : IIxlerioWrapperView
    {
        // Methods
        public _x_x__x_x_xxxx_xxxxxx()
        {
            // This is passed before construction ends, so the organizer's constructor sees the
            // flag and the settable boolean still at their false defaults.
            this._xxx_x__x____xxxx_xx_xx_ = new _xx_x____x_x____x__xxxx_(this);
        }

        public void _x____x_xx_x__xx__xxx_x_(IIxlerioCanvasView canvasView, SKRect bounds)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Empty body: calling it has no effect and cannot fail, like the other empty methods here.
        /// </summary>
        public void _xxx_x_x__x___x__xxx__x()
        {
        }

        // Properties
        public IIxlerioOrganizer _xxx_x__x____xxxx_xx_xx_ { get; private set; }

        /// <summary>
        /// Both accessors throw, so even reading this property fails; the same holds for every
        /// getter below that throws.
        /// </summary>
        public float __x__x_xx_____x_xx_x_xxx
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public float _xxxx_x_xx______xx___xx
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool __x___xx___x_x_xxx___
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool ___xxx_x__x___x_x__xx_x_
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public float ___x__xxx_xxxxx_____xx_x
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        // Events
        public event EventHandler<_x__xxx__xxxx___xxx__x> ___x_x_xx_x_xxx_xxx_;

        /// <summary>
        /// Starts false and is set only by __xx___x_xxx_xxx__x_xxx, always to true. No member of
        /// this class clears it, and the private setter keeps outside code from changing it.
        /// </summary>
        public bool ____xxx_____xxx_xxxx__x { get; private set; }

        public void _x_xx_xx_xx___x_x___(SKRect area)
        {
        }

        /// <summary>
        /// Repeated calls are harmless; the flag simply stays true.
        /// </summary>
        public void __xx___x_xxx_xxx__x_xxx()
        {
            this.____xxx_____xxx_xxxx__x = true;
        }
        public IIxlerioCanvasView ____x___xxx__x____x(IIxlerioSheet sheet) => throw new NotImplementedException();

        public void _xxx___x_x_xxx__x_x()
        {
            throw new NotImplementedException();
        }

        public void ________xxx_x___x___x_x_()
        {
        }

        /// <summary>
        /// Always 1f; nothing in this class changes it.
        /// </summary>
        public float ___x___xx_x__x______x_x
        {
            get
            {
                return 1f;
            }
        }

        /// <summary>
        /// Plain stored value with default false; setting it triggers nothing else.
        /// </summary>
        public bool _xx_xx_xxx_xx_xxx__xx_x_ { get; set; }

        public ClickHandler __x_xx__xxx___x_____xx_x
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public void _x__xx_xx__xx__x_____x_()
        {
            throw new NotImplementedException();
        }

        public ClickHandler _xxxx_xxxx_xx_xxxx__x_x
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// These three flags are fixed at false, so callers branching on them always take the false
        /// path.
        /// </summary>
        public bool ___x____xx__xx_xxxx__xxx
        {
            get
            {
                return false;
            }
        }

        public bool _xxxx__x__x_x__x__xx_
        {
            get
            {
                return false;
            }
        }

        public bool __x___xxx_x_x_x_x__x_x__
        {
            get
            {
                return false;
            }
        }

        public float _x_x_xxxx__xxxxxx_x_xx_
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Always returns null, so callers must handle a missing spell checker before dereferencing
        /// the result.
        /// </summary>
        public PlatformSpellChecker _xxxxx___xxx_xxx_x_x_xxx()
        {
            return null;
        }

        /// <summary>
        /// Always SKRect.Empty, whatever the state of the instance.
        /// </summary>
        public SKRect _xx__x_x_x_x_x_xx__x__()
        {
            return SKRect.Empty;
        }

        public float __x___x___x_xxxx__x__
        {
            get
            {
                return 1;
            }
        }
        /// <summary>
        /// Runs the action synchronously on the calling thread before returning, with no queuing; a
        /// null action throws NullReferenceException. __xxxx_x__xxx_x_xxxx_ below behaves the same.
        /// </summary>
        public void __x___xx_xx_x___x___x_(Action action)
        {
            action();
        }

        public void __xxxx_x__xxx_x_xxxx_(Action action)
        {
            action();
        }

        public bool _xx____xx____xxx____x_xx(string text, float x, float y, _xx___x_xx_x_x__xxxxxxx mode, bool flag)
        {
            throw new NotImplementedException();
        }

        public void __xx_x_xx___xxx__x__xxx(IIxlerioCanvasView canvasView)
        {
            throw new NotImplementedException();
        }

        public void _xxx_x__x____xxx___xx__x(__xx_xx_xx_______xx___x item)
        {
            throw new NotImplementedException();
        }

        public void _____x_x__x_____xx_x(__xx_xx_xx_______xx___x item)
        {
            throw new NotImplementedException();
        }

        public void __xxxx___xxxx_xx__xxxx(Single size)
        {
            // The ?. skips the call when no handler is attached. Otherwise the event carries 0
            // first and the given size second, so size 12 sends (0, 12).
            this.___x_x_xx_x_xxx_xxx_?.Invoke(this, new _x__xxx__xxxx___xxx__x(0f, size));
        }

        public void _xx__x_x_x_x_____xx_xxx_(Single x, Single y, _xx___x_xx_x_x__xxxxxxx mode, _xx_x____x__xx___xxx__ options, string text)
        {
            throw new NotImplementedException();
        }

        public void _xx___x__x_x_____xx___x_(Single x, Single y, _xx___x_xx_x_x__xxxxxxx mode)
        {
            throw new NotImplementedException();
        }

        public void __x__xxxxx_x_____x_x_(_x__xx_x__xxxx_x__xxx___ request)
        {
            throw new NotImplementedException();
        }

        // Events
        public event EventHandler<____x__x_x_x__xx_xxxx_x_> ___x__x______x_xx_xxxxxx;
        public event EventHandler<____x__x_x_x__xx_xxxx_x_> ______x_xx_xxx_xxx___x__;
        public event EventHandler<____x__x_x_x__xx_xxxx_x_> _x_xxx___xx__x_______;
        public event EventHandler<__xxxx_xxx____xxx_xx__x_> _xx_xx_xx__xxx_xxx____xx;
        public event EventHandler<__x_x_______x___x_x___> __x_x__xxxx_____xxxx_x_x;
        public event EventHandler<_x_x____x_______x____x__> _xx_x__x___x___x_x__xx_;
        public event EventHandler<_xxxx_x__x_x_xxx_xxx_xxx> __xx__xxx__x___x__xx__xx;
        public event EventHandler<_xx___xxxx__x____x__> __x_xxxxx_x_xxx_x__x_x__;

        public bool _x__x_xx__x__xxx__x()
        {
            throw new NotImplementedException();
        }
        public bool _xx__x_x_xxxxx__x_xx_xx(_x_xx____x_x_xx_xxx__x_ value)
        {
            throw new NotImplementedException();
        }

        public void ___x__xx_xxxxxx___xxxx(bool first, bool second)
        {
            throw new NotImplementedException();
        }

        public void _xx_xx_x_xxxx__x__xx__(EventHandler handler)
        {
        }

        public void _xx_xx__x___x___xxx_x___(EventHandler handler)
        {
        }

        /// <summary>
        /// Scales value linearly by the constant from _x_x_____xx__xx_x____x_x, so value 3 gives
        /// three times that constant.
        /// </summary>
        public float ___xx__xx____xxx_xxx_x(Single value, Int32 index)
        {
            return value * _x_x_____xx__xx_x____x_x._x___xxxx_____x___x__x_x;
        }

        public void _x_x_x_x_x_x_____xx_xx_x(String text)
        {
            throw new NotImplementedException();
        }

        public Boolean ___xx_x___xx_x__xxx__x_(String text, Single x, Single y, _xx___x_xx_x_x__xxxxxxx mode, Int32 count)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// This method and the ones after it that take an Object or return text, bitmaps or
        /// EditorClipboardItem lists all throw, so none of them can supply data here.
        /// </summary>
        public Boolean _xxx_xxxxx___x_x_xxx(Object data)
        {
            throw new NotImplementedException();
        }

        public SKBitmap _____x___xxxxxxx__x_x_x(Object data)
        {
            throw new NotImplementedException();
        }

        public Boolean ___xxxx_xxx____x______x(Object data)
        {
            throw new NotImplementedException();
        }

        public String[] _x___xx_xxx_x_xxx____x__(Object data, out Boolean flag)
        {
            throw new NotImplementedException();
        }

        public Boolean _xx_xx___x__xx_xxx__xx(Object data)
        {
            throw new NotImplementedException();
        }

        public String ____x_x___x_x_x_x_x__(Object data)
        {
            throw new NotImplementedException();
        }

        public List<EditorClipboardItem> _x_xxx_xx_x__xxxx_x_x_()
        {
            throw new NotImplementedException();
        }

        public String __xx_x__x___xxx___xxxxx_()
        {
            throw new NotImplementedException();
        }

        public String _xx_x__x__xx___x__x__xxx()
        {
            throw new NotImplementedException();
        }

        public String[] __x_xxx__x___xxxx_x_xxx()
        {
            throw new NotImplementedException();
        }

        public SKBitmap __x_xxx_x_x___x__xxx_xx_()
        {
            throw new NotImplementedException();
        }

        public Boolean __xx_x__xxx_x_xx_x_x_xx_()
        {
            throw new NotImplementedException();
        }

        public Boolean __xx_x_xx___xxxx__x_____()
        {
            throw new NotImplementedException();
        }

        public Boolean _xx__x____x_xxx_xxxxxx_()
        {
            throw new NotImplementedException();
        }

        public Boolean _xxxx_x_x_x_xxx__x_x()
        {
            throw new NotImplementedException();
        }

        public Boolean __x___x__x_x___xxx_x_xxx()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws before touching any argument, so the passed list, strings and bitmap stay as they
        /// were.
        /// </summary>
        public void ______x___x__xxxxxx___xx(List<EditorClipboardItem> items, String first, String second, String third, SKBitmap bitmap)
        {
            throw new NotImplementedException();
        }

        public void _x_xxxx__xx_________x(String text)
        {
            throw new NotImplementedException();
        }

        public String _xx____x_x__xx__xx___x_()
        {
            throw new NotImplementedException();
        }
    }
}
