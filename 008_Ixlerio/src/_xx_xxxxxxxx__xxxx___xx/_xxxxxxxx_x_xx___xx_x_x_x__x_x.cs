using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Ixlerio._xx_xxxxxxxx__xxxx___xx
{
    public class TextPosition
    {
        public int Line { get; set; }
        public int? StartColumn { get; set; }
        public int? EndColumn { get; set; }
        public int Offset { get; set; }
        public bool IsSelected { get; set; }
    }

    public class TextRange
    {
        public TextPosition Start { get; set; }
        public TextPosition End { get; set; }
        public long Version { get; set; }
    }

    public class TextChange
    {
        public TextRange Range { get; set; }
        public string Text { get; set; }
        public string Path { get; set; }
    }

    // DocumentCache stood here, the same note-image cache member for member as the built _xx_xxx__x_x____x__xx_xx/FileCacheHelper.cs
    // (one instance, images by folder and path, a background unloading loop, invalidation under a folder and path); nothing
    // calls it, so that one stays.
}
