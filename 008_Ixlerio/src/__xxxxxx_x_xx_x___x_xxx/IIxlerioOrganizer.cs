/*
 * Declares a contract with no implementation: read-only and read-write properties, eight events,
 * settable delegate slots, and many methods. Their parameters mix SkiaSharp geometry, color and
 * image types with project types. Only signatures appear here, so all behavior comes from whatever
 * class implements the interface. The interface fixes each member's shape, return type, out
 * parameters and optional-argument defaults. Any member added here must also be added to every
 * implementing class.
 */
using System;
using System.Collections.Generic;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using Ixlerio.Views;
using SkiaSharp;

namespace Ixlerio.__xxxxxx_x_xx_x___x_xxx
{
    public interface IIxlerioOrganizer
    {
        _xx__xxxxxx___x_x_x_xxx ___x_x_x_x_x_xxx__xxx_xx { get; }
        ___x_x_x_x_____xx___xxx_ ___xx_xxx_xx__x__xxxxxx_ { get; }
        __x_____x___xx__xx__xx__ __xxx____x______x___x__x { get; }
        _xx___xxx__xx____xxxxxx_ _xxxxxxx_x___x__xx__x_ { get; set; }
        _x__xxxxxx__xx_x_x__x _x__x_xxx__xxx__x___x_x_ { get; }
        ______xx____x___xxx____x _x_xx__x_xx__xx_x_xx_xx_ { get; set; }
        event EventHandler<__xx_xxx_x__x__xx__xx_x_> _xx_xx_x__x_____x_____;
        event EventHandler __xx_x___x__x__xx___x_x;
        event EventHandler __x__x____x_x___xxx_;
        event EventHandler<_xxxx___x_xx_xx___xxx> __xxx__x__x_xx__xx__x_;
        event EventHandler<__x__xxxx___x___x__x_xxx> _x_x_xx_x_xx_x__xxx_____;
        event EventHandler<_xx___x____x__x__xx_x> ___x______xx_x___xxx___x;
        event EventHandler _x__x_x_x___x__xx____xx;
        event EventHandler __x_x_xxxx_xx_x_x___x_;
        /// <summary>
        /// A string-to-string function that callers assign from outside; like every delegate-typed
        /// property here, it holds null until something is assigned.
        /// </summary>
        Func<string, string> _____________x_xxx___x { get; set; }
        void ___xx_xx_x_xx_xx_xx___x(int x, int y);
        void ____xx__xx_x_____xx_____(int x, int y);
        Func<string, string> _xx_x_x____xx_xx_xxxxx_ { get; set; }
        DragFeedbackHandler __x____xxx_x__x_xx_x_ { get; set; }
        Func<object, bool> __xx_xx__x__xxxx__xxx { get; set; }
        GetLinkPreviewHandler __xxxxxx_xx__x_x_xxx_x_x { get; set; }
        Action<float, float, __x_xx_xx_x_x__x_xxx_x> __x_____xx_xx_xxxxx_xx__ { get; set; }
        Action<float, float, __x_xx_xx_x_x__x_xxx_x> _x____xx_xxxx_xxx_xxxxx_ { get; set; }
        /// <summary>
        /// A settable function that maps a byte array to an array of strings.
        /// </summary>
        Func<byte[], string[]> ________x__x_xxxx___x_ { get; set; }
        Action<long> _x__xxxx__xx__xxx_____x_ { get; set; }
        bool ___xx____x___x_xx_x__x__ { get; set; }
        bool _x_xx_xxx_x___xxxxx_x_ { get; set; }
        bool _xx____xxx___x_x_xxx_xxx { get; set; }
        string _x__x_xxxxx__xxx { get; set; }
        bool _x_____x____x_____x_ { get; set; }
        int _x_____x___x____x_xx_x { get; set; }
        float _x__x_x_xx__xxxxxx_____x { get; set; }
        float ___x_xxx_x_xxxx__xxx_xxx { get; set; }
        bool _xxx__x_xxxxxx__x_xxx__ { get; set; }
        int _____x___xxx_____xxx_xxx { get; }
        int __xx_x______xxxx_xxx____ { get; }
        float _xx___xxx___xx_x___x__xx { get; }
        bool _xxxxx_xx_xx__x_x___x__x { get; set; }
        bool _xx_xx_x_______x___xx_xx { get; set; }
        bool ____x_____xxxxx_______ { get; set; }
        /// <summary>
        /// Takes four ints named as a position plus a width and height, and returns nothing.
        /// </summary>
        void _x_xxx__x_x_x__x___x(int x, int y, int width, int height);
        void __xxxxxxx___x_xx__xx_xxx(__x_____x___xx__xx__xx__ offset, bool flag);
        void __x_xxxx_x_xxx__xxx_xx__();
        string __x_x___xxx__xx__x_xxx { get; set; }
        bool _xxx__x_xx_xxxx____x_xx { get; }
        bool ___xx_xxxx______x_xx___ { get; }
        bool _______xx_____xxx_xx_xx { get; set; }
        bool _xxx_x_x___xx____xxx_xxx { get; set; }
        bool _xxxx_____x_x__xxxx_x_x { get; set; }
        bool ___x___xxx_xxxx__xxx___x { get; set; }
        void ___x__xxxx____xxx___x___();
        /// <summary>
        /// The out bool means every implementation must assign result on every path before
        /// returning, as the language requires, even when the five bool flags or the SKPoint decide
        /// an early exit.
        /// </summary>
        void _x_xx__xxxxx__x_x_x_xxxx(float x, float y, int firstValue, int secondValue, bool flag1, bool flag2, bool flag3, bool flag4, bool flag5, SKPoint point, out bool result);
        void _xx____x_xxx__x__x_x_x_x(float x, float y);
        void _x_xx__xxx__x__x(float x, float y, bool flag1, bool flag2, bool flag3, bool flag4, bool flag5);
        void __xx_xxx_x_x__x__xxx___(float x, float y);
        void _x__x___xx___xxx___xx_x_();
        bool ___xx_xx_xxxx_x_xxxx_x_x();
        void _x___x______x_xx___x(float x, float y);
        __x_x_xxxx___x_xx____xxx ___x_xxxx__xx_xx_xxx_x { get; }
        bool ____xxx__xx___x_x__xxx { get; set; }
        string __x_______xx_x__xx_x_x_x();
        bool _x__x__xx__xx_xx_x__xx(__x_x_xxxx___x_xx____xxx style);
        void ______xx_xx_x___x_(CaretDirection view, bool flag1, bool flag2);
        void ______xx_xx_x___x_(__xx_x____xxxxxx_xx___x_ element, bool flag1, bool flag2);
        void _x_x__x_xxx_x_x___x__xxx(float value);
        void _xx__xxx__x_x_xxxxxx_xxx(string text);
        /// <summary>
        /// Takes a CaretDirection and an element and returns a value of the same element type.
        /// </summary>
        __xx_x____xxxxxx_xx___x_ _xxxx___x____x___x_____(CaretDirection view, __xx_x____xxxxxx_xx___x_ element);
        bool ___xx____________xx__(__xx_x____xxxxxx_xx___x_ element, CaretDirection view);
        bool _____x__x_x____x_x_xxx(__xx_x____xxxxxx_xx___x_ element, CaretDirection view);
        /// <summary>
        /// Returns two element values through out parameters instead of a return value; an
        /// implementation must assign both.
        /// </summary>
        void _xx_xxx__xx_xx__x__xxxx(__xx_x____xxxxxx_xx___x_ element, CaretDirection view, out __xx_x____xxxxxx_xx___x_ firstElement, out __xx_x____xxxxxx_xx___x_ secondElement);
        void ______xxxx___xx_____xx__();
        SKRect _____x_xxx_xx_xxx_xx(__xx_x____xxxxxx_xx___x_ element);
        List<SKRect> _xxxx_x_x_xx_xxx_____xx_(__xx_x____xxxxxx_xx___x_ firstElement, __xx_x____xxxxxx_xx___x_ secondElement);
        void _x__xx____x_x_(bool flag1, bool flag2);
        void _xx_x_x__x_x_x_____x_x_();
        void _xx_xxxx_x_xx_________xx();
        void _xxx____x_xx_x____x_xx_();
        void _x_x_____xxx__xxx____x(float x);
        SKColor __xx__xx_x_xxx_x__xx__xx(__xx_x____xxxxxx_xx___x_ element);
        SKColor _x__x_xxxxxx_xx_x_xx_(__xx_x____xxxxxx_xx___x_ element);
        string _____x_x___x_____x__xx(__xx_x____xxxxxx_xx___x_ element);
        float ___x___xxx___x_x___x__xx(__xx_x____xxxxxx_xx___x_ element);
        __xx_x_x_x_x__x_xxxx_xx_ ___xx_x_xxx___x_xx_x_(__xx_x____xxxxxx_xx___x_ element);
        /// <summary>
        /// Returns a string and also reports through the out bool whether something changed.
        /// </summary>
        string __xx_xxxx__xx_______x___(string text, out bool changed);
        /// <summary>
        /// The default for flag is compiled into each call site. A call made through this interface
        /// uses the default written here, even when the implementing class declares a different
        /// one.
        /// </summary>
        void _x__x_xxx_x__x___x_x_x_x(string text, out bool changed, bool flag = false);
        void ___x_xxx____xxx_xx_xxxxx(string text, __xx_x____xxxxxx_xx___x_ firstElement, __xx_x____xxxxxx_xx___x_ secondElement, out bool changed, bool flag = false);
        /// <summary>
        /// Returns a string and also yields two separate bools through out parameters.
        /// </summary>
        string _xxx_x_____xxx__xx__x_(string text, __x_x_xxxx___x_xx____xxx style, out bool firstResult, out bool secondResult);
        void ___x__xx______xx_x_x(_xxxx_x__x_x__x_x_x_xx settings);
        void __xx__x_xx_x___x_x___(SKColor color);
        void _x__xx_xxxx____xxx_x___(SKColor color);
        void __x_xx__xxxx_x_xxxxx_xxx(string text);
        void __x____x__x___xx__xxx___(string text);
        void __x_x__xxx_x____x__xxxx_();
        void __x__xx__x__x_xx_x__x_x_();
        void _xxx___xxx_______();
        void _x____x_x__xxx_____x__xx();
        void _x_xxx__xx__x_x_x_xxx_x_(_x_xxxxx__x_x__x_xx_x__x request);
        void __xx___xxx__x_x___xxx__();
        /// <summary>
        /// Only flag3 is optional (default false); flag1 and flag2 must always be given.
        /// </summary>
        void _x__x__xxxxxx_xxxx__x__(bool flag1, bool flag2, bool flag3 = false);
        void _xxxx_xxxx_xx__xx_xxxxxx(bool flag);
        void _xx__xx_xx__x___x__x_xx_();
        void __xxxx___x___x_x___x(_x__x__xxxxxx_x__xxxx___ action);
        bool _x_x_xx_x___x___xx_(string text);
        void _x___x__xx_x_x_x__x__x_(__x____xxx_x_x_xx___xxx kind);
        void __xx___x______x_xxx__x__(string path, bool flag);
        void __xx___x______x_xxx__x__(SKBitmap bitmap);
        void __xx__xx_xxx_xx__x_x_xx(string text, bool flag);
        void __xxxx_xx__x_____x_x_xx_(string text, bool flag);
        void _x____xx__xx_x__xx__xx_x(List<___valleren_x> entries);
        string _x__xx_xxxx__x__xxxxx___(string text);
        void ___x_x_xxxx__x___x_xx_x_();
        void _x___xxxx_____xx_xx_xxx_();
        void _x__xx_x_xx_xxxxxxxx_x_();
        void _______xx_x_x_x___x__xx(_xxxx___x_xx_x__x_xxx_ target, __x_x_xxxx___x_xx____xxx style, bool flag);
        void _xx_xxx__xxx_x__x__x_x(_xxxx___x_xx_x__x_xxx_ target, SKRect bounds);
        void _xx_xxx__xxx_x__x__x_x();
        void _x___xxx__xx__x_xx__x_xx();
        SKRect _x_______xxx_xxxx_xx_x_(__xx_x____xxxxxx_xx___x_ element);
        void _xx__x_____xx_x_xxxx__xx(__xx_x____xxxxxx_xx___x_ firstElement, __xx_x____xxxxxx_xx___x_ secondElement);
        void _x_xxx__xxx__xx__xxxx_x(__xx_x____xxxxxx_xx___x_ firstElement, __xx_x____xxxxxx_xx___x_ secondElement, bool flag);
        void ___x_x_x_x___x__xxxx_xx_(Guid id);
        void __x_xxxxxx__x____x_();
        void ____x__x_x______xx__x__(__x_x_xxxx___x_xx____xxx style, bool flag);
        void __x_xx_xx__xx_xxxxxxx();
        /// <summary>
        /// The optional flag defaults to true here, unlike the optional flags elsewhere in the
        /// interface, which default to false.
        /// </summary>
        __xx_x____xxxxxx_xx___x_ _xxx_xx_xxx_xxxxxxx_x__(SKPoint point, bool flag = true);
        void __x__xx____xx_xxx___x__x(SKPoint point);
        void _xxxx_xx__xxx___xx__xx_x();
        bool _xxx______x__xxxxx_x__xx(string text, float x, float y, __xx_x____xxxxxx_xx___x_ element);
        bool _x_xx_xx_xxxx___x__xxxxx(string text, float x, float y, __xx_x____xxxxxx_xx___x_ element, int index);
        /// <summary>
        /// Takes one element and returns five results through out parameters (two strings, two
        /// elements and a bool); every implementation must assign all five.
        /// </summary>
        void ___x___xx___xx_xxx____xx(__xx_x____xxxxxx_xx___x_ element, out string firstText, out string secondText, out __xx_x____xxxxxx_xx___x_ firstElement, out __xx_x____xxxxxx_xx___x_ secondElement, out bool flag);
        void ____xxx_xx_x___xx__xx_x(__xx_x____xxxxxx_xx___x_ element, string firstText, string secondText);
        bool _xx__x___xxxx___xx_xx__(__xx_x____xxxxxx_xx___x_ firstElement, __xx_x____xxxxxx_xx___x_ secondElement);
        void __xxxxxxxxxx__xxxx_xx_(__xx_x____xxxxxx_xx___x_ firstElement, __xx_x____xxxxxx_xx___x_ secondElement, string firstText, string secondText);
        List<SKRect> _xx_xx__xxxx__xx_x___xx_();
        void _xx__x_xx_xxx_xxx__x_xx_(string text, bool flag1, bool flag2, bool flag3);
        void _x_xx_xxx_xxx_xxx__x__x(string text, bool flag1, bool flag2);
        void ___x__xx__xx_xxx_xxx___x(__x_xxx_x___xxx_xx_xx_xx options);
        void __x__x__x_____x_xx_____x(string text);
        void ___x_xxx_xx_xx____xxxx__(string text);
        void __xx______xxxx__xxxx_x();
        int _____xxx_x_x__xx_x_xx___ { get; }
        bool _xx__x_x_xxxx___x___xx__ { get; }
        bool _x____xxx__x___x___xxx { get; }
        _xxx_x___xxxx__xxxx__x_x _x__xx_xx_x____x__x_x_xx(_x_xxxxx__x_x__x_xx_x__x request);
        _x__x__xxxxxx_x__xxxx___ ___xxxx_____xxxx__x(_x_xxxxx__x_x__x_xx_x__x request);
        _x__x__xxxxxx_x__xxxx___ __x__xx_x_x_xx_x_x_____x(__xx_x____xxxxxx_xx___x_ element);
        void __x_xxx_xxxxx_xx_x_xxx_();
        void ___x____x_xx_x____xx_x__(int index);
        void __x__x_x__x_x_x__x_____x(int index);
        void _x_xxxx__xx_xxx__x___xxx(string text);
        bool _x___xxx__x__xxxx__x_(string text);
        void _x_____x__xx_xx__xxxx(int index, bool flag);
        void ___x____xx____xxx_x___x_(int firstIndex, int secondIndex);
        void _xx_x_x___x____x_xxx_(Guid id);
        void _x_xx__x____xxxxxx_____x(Guid id);
        void __x_xxx_x_x__xxxxx___x__(int index);
        void ___xx____xx_xx__xxx_xx__(int index);
        /// <summary>
        /// The optional flag defaults to false and the method returns a bool.
        /// </summary>
        bool _xxxxxxx__xx_xx__x___xx_(int index, bool flag = false);
        bool _x__x__x_x_xx__x__x__x_x(int index);
        int __xxxxxx___xx_xx__xx____(int index);
        void _xx_xxxxxx_xxxxx__x____x();
        /// <summary>
        /// Only the element, mode and flag1 are required; flags 2 to 4 default to false.
        /// </summary>
        __xx_x____xxxxxx_xx___x_ ___xx_x__xxxx__xxxx____(__xx_x____xxxxxx_xx___x_ element, SnapMode mode, bool flag1, bool flag2 = false, bool flag3 = false, bool flag4 = false);
        /// <summary>
        /// The default SnapMode member is compiled into each caller, so changing it here only
        /// affects callers once they are recompiled.
        /// </summary>
        void _x_xxx_xxxx___xxx___x_xx(SnapMode mode = SnapMode.__x____x____xx__x__x_x__);
        _x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_> _x_x__xx_xxx____x_xxxx_x(string firstText, string secondText, string thirdText, int value1, int value2, int value3, int value4, _x__x__xxxxxx_x__xxxx___ action, bool flag, int value5);
        void ___xx__x_x__x____x_x_x_(_xx_____xxxx_xx__x_x__ media);
        void ______xxxx____x_xxxx_xxx(__xx_x____xxxxxx_xx___x_ element, _xx_____xxxx_xx__x_x__ media);
        void __x___x___xxxx___xx_xx_x(__xx_x____xxxxxx_xx___x_ element, _xx_____xxxx_xx__x_x__ media);
        /// <summary>
        /// Takes an SKImage, two SKRect values and a float, and returns nothing.
        /// </summary>
        void __x_xxxxxxx____xx_xx_x(SKImage image, SKRect source, SKRect destination, float value);
        void _xxx________xxx_x__x_xxx(__xx_x____xxxxxx_xx___x_ element);
        void __xxx___xxxxxx_xxx_xx__x(__xx_x____xxxxxx_xx___x_ element);
        void ____x_xx____x_xxx__x_(__xx_x____xxxxxx_xx___x_ element);
        void ___xxx_xxxxx__x__xx_(__xx_x____xxxxxx_xx___x_ element);
        void __xx_x_xx_x_x_x____xx_(__xx_x____xxxxxx_xx___x_ element);
        void __xx_x__x_____x_______x_(__xx_x____xxxxxx_xx___x_ element);
        void __xx_xxxxx_xx_x_x_x_xxx_(__xx_x____xxxxxx_xx___x_ element);
        void _xxxx___xxx___x______x_x(__xx_x____xxxxxx_xx___x_ element);
        void __xxx_xxxxx_x_x_xx_x___(__xx_x____xxxxxx_xx___x_ element);
        void _x_____x__________xx_x(__xx_x____xxxxxx_xx___x_ element);
        void ___xxxx_xx__x__x___xx(__xx_x____xxxxxx_xx___x_ element);
        void _x_x___xx_xxxx__x___x_x_(__xx_x____xxxxxx_xx___x_ element);
        void ___xxxx__x_xxx_xxxx_xx_(__xx_x____xxxxxx_xx___x_ element);
        void ___xx_xxxx______x_xxx_x(__xx_x____xxxxxx_xx___x_ element);
        void __xxx__xxx_____x___xxx_(__xx_x____xxxxxx_xx___x_ element, _x__x__xxxxxx_x__xxxx___ action);
        void _xx____xxxx_x_x_x_x___x_(__xx_x____xxxxxx_xx___x_ element, _x__x__xxxxxx_x__xxxx___ action);
        void ____x__xx_____xxxx_____x(__xx_x____xxxxxx_xx___x_ element, _x__x__xxxxxx_x__xxxx___ action);
        void _xxx_xxxx__xx_xx_xx__x__(__xx_x____xxxxxx_xx___x_ element);
        /// <summary>
        /// Returns a bool and fills two lists of ints through out parameters; implementations must
        /// assign both lists.
        /// </summary>
        bool __x__xxx__xx__xx____xxxx(out List<int> firstList, out List<int> secondList);
        void __xxx__x__xxxxx_x__xxxx();
        bool _x__x____xx_xxx_xxx__xx_(int index);
        /// <summary>
        /// Maps an int index to a project value.
        /// </summary>
        _x_x_x_____xx_x_x_x__x _x_xx_x___x_____x__x__xx(int index);
        /// <summary>
        /// Takes two elements and returns four ints through out parameters, all of which must be
        /// assigned.
        /// </summary>
        void _xx___x_xx_xxxx__xxxx_x(__xx_x____xxxxxx_xx___x_ firstElement, __xx_x____xxxxxx_xx___x_ secondElement, out int value1, out int value2, out int value3, out int value4);
        void _x__xx_xx_xxxxx_xx_xxxxx();
        /// <summary>
        /// Takes one bool and returns nothing.
        /// </summary>
        void _xx_xxx___x_x____x__x_x_(bool flag);
    }
}
