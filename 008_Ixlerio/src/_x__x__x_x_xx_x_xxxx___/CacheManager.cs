using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___;

public class FactoryCode
{
    public ImageSize Size { get; set; }

    public string SourceCode { get; set; }

    public string ResolvedCode { get; set; }
}

// CacheManager is not declared here: it is the built _xx_xxx__x_x____x__xx_xx/FileCacheHelper.cs: the same note-image cache member
// for member (one instance, images by folder and path, a background unloading loop, invalidation under a folder and path);
// nothing here calls it.
