/*
 * Loads images on a background work queue, caches them in an ImageDeck keyed by source path, and
 * raises an event when a requested image is ready. LoadImage adds the id to a locked pending list
 * and queues it. The queue calls _OnResumed, which gets a cached or freshly loaded image through
 * _OnResume, shrinks it to the size the id asks for, raises ImageStatusChanged and clears the
 * pending entry. Subclasses supply decoding, resizing and pixel-format conversion for the concrete
 * Image type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Sys;
using WelreLio.Sys.Logs;
using T = CoreFx.System.Drawing.Size;
using PackageType = WelreLio.Resources.ResourceInfo.PackageType;

namespace WelreLio.Core.Imaging
{
    /// <summary>
    /// 图片统一管理器
    /// </summary>
    public abstract class IImageManager<Image> : IImageManager
    {
        /// <summary>
        /// 图片加载队列
        /// </summary>
        private readonly WorkQueue<IImageResID> _loader;
        /// <summary>
        /// 图片缓存池
        /// </summary>
        private readonly ImageDeck<Image> _deck = new();
        /// <summary>
        /// 加载中的图片列表
        /// </summary>
        private readonly List<IImageResID> _loadings = new();
        #region 构造函数
        public IImageManager()
        {
            // Each queued id is handed to _OnResumed, so all loading work for this manager runs
            // through that one method.
            _loader = new WorkQueue<IImageResID>(2, new Action<IImageResID>(_OnResumed));
        }
        #endregion
        /// <summary>
        /// 图片从加载状态进入正常状态
        /// </summary>
        public event EventHandler<ImageEventArgs> ImageStatusChanged;
        private void RaiseImageStatusChanged(Guid id)
        {
            // The handler is checked first so the call does not throw when there are no
            // subscribers; the argument carries only the Guid of the id, not the image.
            if (ImageStatusChanged != null)
            {
                ImageStatusChanged(this, new ImageEventArgs { ImageID = id });
            }
        }
        /// <summary>
        /// 检查指定图片是否已加载
        /// </summary>
        public bool IsLoaded(IImageResID id)
        {
            return _deck.ContainsKey(id);
        }
        /// <summary>
        /// 获取指定图片
        /// </summary>
        public Image GetImage(IImageResID id)
        {
            return _deck.GetImage(id);
        }
        public T GetSize(IImageResID id)
        {
            return _deck.GetSize(id);
        }
        /// <summary>
        /// 设置当前图片管理器模式
        /// </summary>
        public void SetMode(string path)
        {
            _deck.SetMode(path);
        }
        /// <summary>
        /// 加载指定图片
        /// </summary>
        public void LoadImage(IImageResID id)
        {
            lock (_loadings)
            {
                // The lock and Contains check drop a request for an id that is already pending, so
                // an image is queued at most once until its entry is removed after it finishes
                // loading.
                if (!_loadings.Contains(id))
                {
                    _loadings.Add(id);
                    this._loader.RequestCache(id);
                }
            }
        }
        public void _OnResumed(IImageResID id)
        {
            ImageData<Image> img = _OnResume(id);

            if (img == null)
            {
                return;
            }
            // The target size is computed from OriginalSize, not from the cached size, so every
            // request for the same source is measured against the same raw dimensions.
            T size = ImageSizeHelper.GetFilteredSize(img.OriginalSize, id.SizeMode, id.Filter, false);

            // The deck may hold a larger image than this id needs, because a bigger earlier
            // request is reused for smaller ones; in that case a resized copy is built and added
            // under the same path.
            if (img.Size != size)
            {
                plog.PostLog(DecodeText("\\poJPXVXf$9:\u0005\u000CP\u0011\u000Cêá³á\u0091Õ\u008FÂÒä°ã¤ÀÏ\u0095Ç\u0081-", "g!\u0012s$\u001D").FormatWith(img.Size, size, id.Source.Path), 74);
                ImageData<Image> newImgData = new ImageData<Image>(_Resize(img.Content, size), size, img.OriginalSize, img.ModifiedTime);
                _deck.Add(id.Source.Path, newImgData);
            }

            // The event is raised before the id leaves the pending list, so a handler that calls
            // LoadImage again for the same id sees it as still pending.
            this.RaiseImageStatusChanged(id.ID);

            lock (_loadings)
            {
                _loadings.Remove(id);
            }
        }
        /// <summary>
        /// 加载指定图像
        /// </summary>
        private ImageData<Image> _OnResume(IImageResID id)
        {
            bool resumed = false;
            // A reload happens when nothing is cached, or when the requested area is larger than
            // the cached one. For example, a cached 800x600 (480000) entry with a request for
            // 1024x768 (786432) reloads; a request for 400x300 reuses the cache.
            ImageData<Image> cacheItem = _deck.GetImageCache(id);
            if (cacheItem == null)
                resumed = true;
            else
            {
                T size = ImageSizeHelper.GetFilteredSize(cacheItem.OriginalSize, id.SizeMode, id.Filter, false);

                if (size.Area > cacheItem.Size.Area) { resumed = true; }
            }
            if (resumed)
            {
                ImageLoadResult<Image> result;
                Image image;
                T imgSize;
                T formatFilterSize, withoutFormatFilterSize;
                if (id.Source.PackageType == PackageType.LocalFile)
                {
                    result = _FromDisk(id.Source.Path);
                }
                else if (id.Source.PackageType == PackageType.EmbeddedFile)
                {
                    // The path is used as a manifest resource name in the assembly that declares
                    // IImageManager. The stream is disposed when _FromStream returns, so that
                    // method must finish reading before then.
                    using (Stream fs = typeof(IImageManager).Assembly.GetManifestResourceStream(id.Source.Path))
                    {
                        result = _FromStream(fs);
                    }
                }
                else if (id.Source.PackageType == PackageType.Http)
                {
                    result = _FromHttp(id.Source.Path);
                }
                else
                {
                    throw new Exception("pak类型" + "PackageType" + DecodeText("ë½·À", ";'E$s\u0006÷2\u0094þº!") + "Source");
                }
                if (!result.Succeed)
                {
                    plog.PostLog(DecodeText("ãÍÚÖ¤¬ï¢²Ä\u0087\u009D\u0098e(f{|CN\u0012Bp:", "ÐòÏ\u0012SØK³d\u008E").FormatWith(id.Source.Path), 132);
                    return null;
                }
                image = result.Value;
                imgSize = result.Size;

                formatFilterSize = ImageSizeHelper.GetFilteredSize(result.Size, id.SizeMode, id.Filter, false);
                withoutFormatFilterSize = ImageSizeHelper.Limit(result.Size, 20000);

                // The raw image is kept unless both sizes differ from it; otherwise the larger of
                // the two is used. For example, filtered 1000x750 and limited 2000x1500 give
                // 2000x1500.
                if (formatFilterSize != result.Size && withoutFormatFilterSize != result.Size)
                {
                    if (withoutFormatFilterSize.Area > formatFilterSize.Area)
                    {
                        imgSize = withoutFormatFilterSize;
                    }
                    else
                    {
                        imgSize = formatFilterSize;
                    }
                    image = _Resize(result.Value, imgSize);
                    (result.Value as IDisposable)?.Dispose();
                }
                // Only images whose format has fewer than 64 bits per pixel are converted to the
                // default format.
                if (id.Source.ConvertFormat)
                {
                    if (GetFormat(image).BitsPerPixel < 64)
                    {
                        image = _ConvertFormat(image, ImageFormatInfo.Default);
                    }
                }
                // The entry keeps both the stored size and the raw size, so later requests can
                // compute their target size from the raw dimensions.
                cacheItem = new ImageData<Image>(image, imgSize, result.Size, result.ModifiedTime);
                _deck.Add(id.Source.Path, cacheItem);
            }
            return cacheItem;
        }
        public abstract ImageFormatInfo GetFormat(IImageResID id);
        public abstract ImageFormatInfo GetFormat(Image image);
        protected abstract Image _ConvertFormat(Image image, ImageFormatInfo format);
        protected abstract Image _Resize(Image source, T size);
        /// <summary>
        /// 从文件流加载图片
        /// </summary>
        protected abstract ImageLoadResult<Image> _FromStream(Stream stream);
        /// <summary>
        /// 从文件位置相关的路径加载图片
        /// </summary>
        protected abstract ImageLoadResult<Image> _FromDisk(string path);
        protected abstract ImageLoadResult<Image> _FromHttp(string path);
        private static string DecodeText(string text, string key)
        {
            // The seed is the sum of the first four key characters, so the key needs at least
            // four. Each character is XORed with (seed + 7*i) % 255; for example, a seed of 400
            // gives 145 at index 0 and 152 at index 1.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        private static readonly WelreLio.Sys.Logs.ILogger plog = WelreLio.Sys.Logs.LogUtil.GetLog("");
    }
}
