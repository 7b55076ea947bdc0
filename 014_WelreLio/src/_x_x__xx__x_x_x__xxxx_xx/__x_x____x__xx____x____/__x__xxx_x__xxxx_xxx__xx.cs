/*
 * Loads, sizes, caches and announces images of a concrete type that subclasses supply through
 * abstract loaders, a resize method and a format converter. A request enters through the enqueue
 * method, which drops duplicates by checking the pending list before handing the request to the
 * work queue. The queue is built with the processing method as its callback, so that method later
 * fetches or loads the cached entry, resizes it if needed, raises the ready event and then removes
 * the request from the pending list. Entries are read from and written to the cache by the
 * request's source string.
 */
using System.IO;
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using ImageSourceKind = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xx___x_xx_x_xx_x;

namespace WelreLio._x_x__xx__x_x_x__xxxx_xx.__x_x____x__xx____x____ {
  public abstract class __x__xxx_x__xxxx_xxx__xx<TImage> : IImageManager {
    /// <summary>
    /// Built in the constructor with the processing method as its callback, so queued requests run
    /// through that method.
    /// </summary>
    private readonly _x_x_x___x_xxxxxx_xx_xxx<_______x__x__x_xxxxxxx_> workQueue;
    /// <summary>
    /// Three loaders, one for each source kind handled in GetOrLoadEntry: a resource stream, a
    /// source string and a path.
    /// </summary>
    protected abstract ______xxxx_x___xxxx_xx<TImage> _xxxxxxxx__x_x__x__xx_x(Stream stream);
    protected abstract ______xxxx_x___xxxx_xx<TImage> __xx____x_____xxx_x_x__(String source);
    protected abstract ______xxxx_x___xxxx_xx<TImage> _x_x_x_xx__xx_xx_____x(String path);
    protected abstract TImage _x__xxxxx__x_x_x____x_x(TImage image, _x_x___xxxxx__x___xxxx size);
    protected abstract TImage _xx_x_________x__xx_x(TImage image, ___x__xx_xxxx___x_xx___ format);
    public abstract ___x__xx_xxxx___x_xx___ ___x_xx___xxx___xxxxxx_(_______x__x__x_xxxxxxx_ request);
    public abstract ___x__xx_xxxx___x_xx___ ___x_xx___xxx___xxxxxx_(TImage image);

    /// <summary>
    /// Raised by OnImageReady with the request's identifier once processing succeeds.
    /// </summary>
    public event EventHandler<___x_x_____x__xx__x__x__> _x_xxxxxxxx__xx_x_x_x_;
    private readonly _xxx______xx_xx_x_x_x<TImage> cache = new _xxx______xx_xx_x_x_x<TImage>();
    /// <summary>
    /// Requests that are queued but not finished, used to skip duplicates; every access is locked
    /// on the list itself.
    /// </summary>
    private readonly List<_______x__x__x_xxxxxxx_> pendingRequests = new List<_______x__x__x_xxxxxxx_>();

    public __x__xxx_x__xxxx_xxx__xx() {
      this.workQueue = new _x_x_x___x_xxxxxx_xx_xxx<_______x__x__x_xxxxxxx_>(2, _x____x__x___x_xx_____);
    }

    /// <summary>
    /// Copying the handler to a local first means a listener that unsubscribes between the null
    /// check and the call cannot cause a null reference.
    /// </summary>
    private void OnImageReady(Guid id) {
      var handler = this._x_xxxxxxxx__xx_x_x_x_;
      if(handler != null) {
        handler(this, new ___x_x_____x__xx__x__x__() {
          ___x_x____xx_x_xxxx____ = id
        });
      }
    }

    public Boolean __x___xx_x_x_x_xx______x(_______x__x__x_xxxxxxx_ request) {
      return this.cache._xxx__x_x__xx__x_xxxxx__(request);
    }

    public TImage _xx___x_xx_x__xx_x___x(_______x__x__x_xxxxxxx_ request) {
      return this.cache._x_x__x_xx____xxxx_xxx__(request);
    }

    /// <summary>
    /// XORs each character with (seed + index * 7) % 255, where the seed is the sum of the key's
    /// first four characters cast to Char, so the key needs at least four characters. Index 0 uses
    /// seed % 255 and index 1 uses (seed + 7) % 255.
    /// </summary>
    private static String DecryptString(String text, String key) {
      var seed = (Char)(key[0] + key[1] + key[2] + key[3]);
      var chars = text.ToCharArray();
      for(var index = 0; index < chars.Length; index++) {
        chars[index] = (Char)(chars[index] ^ (seed + index * 7) % 255);
      }

      return new String(chars);
    }

    public _x_x___xxxxx__x___xxxx _xxxxxxx_xx__x_xx(_______x__x__x_xxxxxxx_ request) {
      return this.cache._xxx_x__xxxxxx_________x(request);
    }

    public void __xxx__x__x__x_xx__xx_x(String key) {
      this.cache.__xxx_x___xxxx_x__xxx_x_(key);
    }

    /// <summary>
    /// Contains uses the request type's equality, so an equal request already pending is not queued
    /// a second time.
    /// </summary>
    public void ___x__xx__x_x___xxxxx_(_______x__x__x_xxxxxxx_ request) {
      lock(this.pendingRequests) {
        if(!this.pendingRequests.Contains(request)) {
          this.pendingRequests.Add(request);
          this.workQueue._xx_x_xx___x_xxx___x__x(request);
        }
      }
    }

    /// <summary>
    /// A null entry means the load failed and was logged, so no event is raised.
    /// </summary>
    public void _x____x__x___x_xx_____(_______x__x__x_xxxxxxx_ request) {
      var entry = this.GetOrLoadEntry(request);
      if(entry == null) {
        return;
      }

      // The size this request wants is worked out from a size the entry holds plus two sizing
      // values on the request.
      var requestedSize = _xx__x_xxxxxxx__xxx__x_x._xx_xx__x_x_x_____xxxx(entry._xxxxxx_xx__x_xx_x_____, request.___x__xx__x_xx___x__x_xx, request._xxxxx_x___xx__x____xxx_, false);
      // When the cached size differs from the wanted one, the image is resized and the new entry
      // replaces the old one under the same source key.
      if(entry._xx___xx____xxxx___xx__ != requestedSize) {
        Logger._xx__x__x__xx_xx_xxxx_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__x__xxx_x__xxxx_xxx__xx<TImage>.DecryptString("(äûæìôÊÌ\u0092Ð\u00AD¦©°ü\u0085\u0098\u009E\u0095 |>h<WE\u0011C\u000E;m| P\u0014Y", "6ü\u009E¨D\u009D"), new object[] { entry._xx___xx____xxxx___xx__, requestedSize, request.___x__x_x_xx____x_______.__xxx_____x_xxxx_x_x_xx_ }), 84);
        var resizedEntry = new _x_x_x__x_____x_xxx_xx_<TImage>(this._x__xxxxx__x_x_x____x_x(entry._x____x____xxxxxxx____x, requestedSize), requestedSize, entry._xxxxxx_xx__x_xx_x_____, entry.__xxxx__x__xxxx_x_x_x_x);
        this.cache._xx_xx_x__xx_xx____xx__(request.___x__x_x_xx____x_______.__xxx_____x_xxxx_x_x_xx_, resizedEntry);
      }
      this.OnImageReady(request._x_x__xxxxx_x__xx_xxxx_x);
      lock(this.pendingRequests) {
        this.pendingRequests.Remove(request);
      }
    }

    /// <summary>
    /// Loads the image when nothing is cached, or when the wanted size is larger on the compared
    /// dimension than the cached one. A cached copy that is equal or larger is returned as it is.
    /// </summary>
    private _x_x_x__x_____x_xxx_xx_<TImage> GetOrLoadEntry(_______x__x__x_xxxxxxx_ request) {
      var needsLoad = false;
      var entry = this.cache.__x___xxxxx_x_x_x___xxxx(request);
      if(entry == null) {
        needsLoad = true;
      }
      else {
        var requestedSize = _xx__x_xxxxxxx__xxx__x_x._xx_xx__x_x_x_____xxxx(entry._xxxxxx_xx__x_xx_x_____, request.___x__xx__x_xx___x__x_xx, request._xxxxx_x___xx__x____xxx_, false);

        if(requestedSize.___x_x_xxxxx__x_x_______ > entry._xx___xx____xxxx___xx__.___x_x_xxxxx__x_x_______) {
          needsLoad = true;
        }
      }

      if(needsLoad) {
        ______xxxx_x___xxxx_xx<TImage> loadResult;
        if(request.___x__x_x_xx____x_______._xx_x_x__x_xx__x___x_xx == ImageSourceKind._x_xx_xx___x____xx_x_xx_) {
          loadResult = this._x_x_x_xx__xx_xx_____x(request.___x__x_x_xx____x_______.__xxx_____x_xxxx_x_x_xx_);
        }
        else if(request.___x__x_x_xx____x_______._xx_x_x__x_xx__x___x_xx == ImageSourceKind._______x__xx__x__x_) {
          // The resource is read from the assembly that declares IImageManager, and the using
          // block closes the stream once the loader returns.
          using(var stream = typeof(IImageManager).Assembly.GetManifestResourceStream(request.___x__x_x_xx____x_______.__xxx_____x_xxxx_x_x_xx_)) {
            loadResult = this._xxxxxxxx__x_x__x__xx_x(stream);
          }
        }
        else if(request.___x__x_x_xx____x_______._xx_x_x__x_xx__x___x_xx == ImageSourceKind._x___xx_x_x___xx__xxx_) {
          loadResult = this.__xx____x_____xxx_x_x__(request.___x__x_x_xx____x_______.__xxx_____x_xxxx_x_x_xx_);
        }
        else {
          // Any source kind other than the three above throws instead of loading.
          throw new Exception(__x__xxx_x__xxxx_xxx__xx<TImage>.DecryptString("ÏÏÀÎØÙ¨®¶ù", "¡\u0005Ð#LsñÄ\u001AâO®") + "_xx_x_x__x_xx__x___x_xx" + __x__xxx_x__xxxx_xxx__xx<TImage>.DecryptString("ý\u008B\u0085Ò", "÷ÆÑM`Óf") + "___x__x_x_xx____x_______");
        }

        // A failed load is logged and returns null without adding anything to the cache.
        if(!loadResult._xx__xxx__x__xx__xx_____) {
          Logger._xx__x__x__xx_xx_xxxx_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__x__xxx_x__xxxx_xxx__xx<TImage>.DecryptString("©\u0097\u0094iiw:UG\u000FZR%/r0\r\u0006\t\u0010\\øºì", "\u00A03LÏ?\u008C\u009Ctå"), new object[] { request.___x__x_x_xx____x_______.__xxx_____x_xxxx_x_x_xx_ }), 142);
          return null;
        }

        var image = loadResult.__xx__xxx____x__x_xxxxxx;
        var targetSize = loadResult.___xx_x_xxxxx__x__xx_xx;
        var fittedSize = _xx__x_xxxxxxx__xxx__x_x._xx_xx__x_x_x_____xxxx(loadResult.___xx_x_xxxxx__x__xx_xx, request.___x__xx__x_xx___x__x_xx, request._xxxxx_x___xx__x____xxx_, false);
        // The loaded size is also passed through a second calculation with a limit of 20000.
        var cappedSize = _xx__x_xxxxxxx__xxx__x_x._x_xx__xxxx_x_xxx_x_x_xx(loadResult.___xx_x_xxxxx__x__xx_xx, 20000);
        // The image is resized only when both sizes differ from the loaded size. The larger of the
        // two on the compared dimension wins: for 1200 against 800, 1200 is used.
        if(fittedSize != loadResult.___xx_x_xxxxx__x__xx_xx && cappedSize != loadResult.___xx_x_xxxxx__x__xx_xx) {
          if(cappedSize.___x_x_xxxxx__x_x_______ > fittedSize.___x_x_xxxxx__x_x_______) {
            targetSize = cappedSize;
          }
          else {
            targetSize = fittedSize;
          }

          image = this._x__xxxxx__x_x_x____x_x(loadResult.__xx__xxx____x__x_xxxxxx, targetSize);
          (loadResult.__xx__xxx____x__x_xxxxxx as IDisposable)?.Dispose();
        }

        // When the source sets this flag and the image's format value is below 64, the image is
        // converted to the given format before caching.
        if(request.___x__x_x_xx____x_______._x___xxx_x__x_x_x_xx_xx) {
          if(this.___x_xx___xxx___xxxxxx_(image).___x_______x__x__xx__ < 64) {
            image = this._xx_x_________x__xx_x(image, ___x__xx_xxxx___x_xx___.___x_x_x_x_x____xxxx_x);
          }
        }

        // The entry keeps the final image and target size together with the size and extra value
        // from the load result.
        entry = new _x_x_x__x_____x_xxx_xx_<TImage>(image, targetSize, loadResult.___xx_x_xxxxx__x__xx_xx, loadResult.___xxxxxxx_xx_xx_xx_);
        this.cache._xx_xx_x__xx_xx____xx__(request.___x__x_x_xx____x_______.__xxx_____x_xxxx_x_x_xx_, entry);
      }

      return entry;
    }

    /// <summary>
    /// Static fields are separate for each closed generic type, so every TImage gets its own
    /// Logger.
    /// </summary>
    private static readonly ILogger Logger = __xx_xxxx_xxxxxx_x_x_x_.GetLogger(__x__xxx_x__xxxx_xxx__xx<TImage>.DecryptString("6\u0001\u00155\u000Cäåý´æÚÎÆÕ\u00AD¨¡÷©\u008A\u008F\u0092\u0095jl<PMFIPq\"$0?:\u0014", ""));
  }
}
