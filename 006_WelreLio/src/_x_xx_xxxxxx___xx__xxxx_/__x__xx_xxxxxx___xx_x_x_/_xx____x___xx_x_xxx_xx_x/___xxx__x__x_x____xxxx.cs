/*
 * Hosts a shell preview handler inside a WPF element so that a file can be previewed in place. A
 * static registry scan fills an extension-to-CLSID map and publishes its keys. Loading a file
 * first unloads any earlier preview, then looks up the extension and creates the COM object on a
 * thread pool task under a timeout. The handler is initialized from the file path or from a stream
 * wrapper, then given the owner window handle and the element's bounds. Size changes resend the
 * bounds, and unload releases the handler and closes the stream. The scan must run before any
 * load, or every extension is rejected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using Microsoft.Win32;

namespace WelreLio._x_xx_xxxxxx___xx__xxxx_.__x__xx_xxxxxx___xx_x_x_._xx____x___xx_x_xxx_xx_x
{
    /// <summary>
    /// previewHandler and fileStream hold at most one loaded preview per instance, because every
    /// load begins by calling the unload method.
    /// </summary>
    public class ___xxx__x__x_x_x____xxxx : FrameworkElement, WelreLio.__x_x__xxx_x_______xxx_.IInteractiveFilePreview
    {
        /// <summary>
        /// Assigned only by the registry scan, so it is null until that scan finishes without an
        /// exception.
        /// </summary>
        public static IReadOnlyCollection<string> __x___xxxx_x_____xx___x { get; private set; }

        /// <summary>
        /// Upper limit on how long a load waits for the COM object to be created before it gives up
        /// and returns false.
        /// </summary>
        private const int CreateHandlerTimeoutMilliseconds = 1500;
        static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger Logger = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(DecodeString("WbtZmGDZ\u0015\u0015 >31\u0012\u001F];ñø¡ÐôÈÎâË¥±§°«Í¬\u0098\u0094eW|pjJOF{P(9&4\u000E", "xÔ8}5!"));
        static readonly Point Origin = new Point(0, 0);
        /// <summary>
        /// Static, so every instance shares one map, filled by the scan with lowercased extensions
        /// as keys.
        /// </summary>
        static readonly Dictionary<string, Guid> HandlerClsidsByExtension = new Dictionary<string, Guid>();
        readonly IntPtr ownerHandle;
        readonly Window ownerWindow;
        /// <summary>
        /// Set only when the handler accepts a stream, and kept here so that unload can dispose it
        /// together with the handler.
        /// </summary>
        private FileStream fileStream;
        private IPreviewHandler previewHandler;

        /// <summary>
        /// Sums the first four key characters into a seed and XORs each character with (seed +
        /// index * 7) % 255; for example, a seed of 400 gives masks 145 and 152 at indexes 0 and 1.
        /// The mask is at most 254, so only the low byte of each character changes, characters
        /// after the fourth key character have no effect, and applying the same key twice gives
        /// back the input.
        /// </summary>
        private static String DecodeString(String encoded, String key)
        {
            Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
            Char[] chars = encoded.ToCharArray();
            for (Int32 index = 0; index < chars.Length; index++)
            {
                chars[index] = (Char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new String(chars);
        }

        /// <summary>
        /// WindowInteropHelper.Handle is zero until the window's native window exists, so the owner
        /// should already have a handle when this runs.
        /// </summary>
        public ___xxx__x__x_x_x____xxxx(Window owner)
        {
            ownerWindow = owner;
            ownerHandle = new WindowInteropHelper(owner).Handle;
        }

        /// <summary>
        /// Returns true only when a handler for the extension was created within the timeout,
        /// accepted the file through one of the two initializer interfaces, and received its
        /// bounds. Every other path returns false, and exceptions are logged instead of being
        /// thrown.
        /// </summary>
        public async Task<Boolean> _____x_x______xxxxx_x_xx(String filePath)
        {
            String extension = System.IO.Path.GetExtension(filePath).ToLower();
            try
            {
                // Releases the previous handler and stream first, so that a failed load leaves no
                // earlier preview attached.
                _x_xxx____x_x_____xxx__();
                if (!HandlerClsidsByExtension.ContainsKey(extension))
                {
                    return false;
                }
                // The extension is known to be a key here, so the indexer cannot throw.
                Type handlerType = Type.GetTypeFromCLSID(HandlerClsidsByExtension[extension]);
                // Captured by the lambda below and set by this method on timeout, so that a
                // handler finishing late can release itself.
                Boolean abandoned = false;
                Task<IPreviewHandler> createTask = Task.Run(() =>
                                                            {
                                                                var requestedExtension = extension;
                                                                try
                                                                {
                                                                    // Runs on a thread pool thread, so a slow handler
                                                                    // factory cannot block the caller beyond the
                                                                    // timeout.
                                                                    IPreviewHandler handler = (IPreviewHandler)Activator.CreateInstance(handlerType);
                                                                    if (abandoned && handler != null)
                                                                    {
                                                                        Marshal.FinalReleaseComObject(handler);
                                                                    }
                                                                    return handler;
                                                                }
                                                                catch (System.Exception createException)
                                                                {
                                                                    Logger.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(DecodeString("ó×à¢¶¶¹\u0093\u009E\u0098\u0097n'av\u007FVXC][f:<2\u000E\u000CP\u001E\u0010öøòôÕÁÎÂÔª¬ò©\u0092\u0082\u0098\u009C\u0099s+zxNCBPNc,>*\u007F\u001D]\tA¢ò¡ê", "ePs\u0089xøªá;"), new object[] { requestedExtension, createException }), 124);
                                                                    // Rethrowing after logging makes the task faulted,
                                                                    // which the IsFaulted check below turns into a false
                                                                    // result.
                                                                    throw;
                                                                }
                                                            });
                // WhenAny returns the delay task when creation takes longer than 1500 ms. In that
                // case the creation keeps running, and the abandoned flag is what lets it release
                // its result.
                if (createTask != await System.Threading.Tasks.Task.WhenAny(createTask, System.Threading.Tasks.Task.Delay(CreateHandlerTimeoutMilliseconds)))
                {
                    abandoned = true;
                    Logger.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(DecodeString("", ""), new object[] { extension }), 133);
                    return false;
                }
                if (createTask.IsFaulted)
                {
                    return false;
                }
                // Result does not block here, because WhenAny has already shown that the task
                // completed without faulting.
                previewHandler = createTask.Result;
                // File path initialization is tried first, and the stream wrapper is used only
                // when the handler lacks it. A handler with neither interface is left assigned and
                // returns false.
                if (previewHandler is IInitializeWithFile fileInitializer)
                {
                    fileInitializer.___x______xx_____xxx____(filePath, 0);
                }
                else if (previewHandler is IInitializeWithStream streamInitializer)
                {
                    // The stream opens read-only and stays open in the field after this method
                    // returns.
                    fileStream = File.OpenRead(filePath);
                    streamInitializer._xxxx_xx_x__x____xxxx(new ____x__x_x____xxxx_x_xx_(fileStream), 0);
                }
                else
                {
                    return false;
                }
                // The handler first receives the owner window handle and the bounds. Then comes
                // the parameterless call, and then the same bounds are passed again.
                var bounds = GetPreviewBounds();
                previewHandler._xxxx__xx___x_xxx_xx___x(ownerHandle, ref bounds);
                previewHandler._x___xxxxxxxxxxxx__xxx_();
                previewHandler.__x__x_________xx_x___x_(ref bounds);
                return true;
            }
            catch (System.Exception loadException)
            {
                // Catches failures from any step, including a file that cannot be opened or an
                // initializer that throws.
                Logger.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(DecodeString("Ãõ÷þÒÝÙØÐå¯²¯\u0086\u0080\u009BÖ\u0099p~ztF\u0008cY\\ k=?@\u0001\u0007\u0019\u0019£úãýéÏÈÃ\u009Bª¨¾³²\u0080\u009EÓ\u009Cm{0l.X\u0016\u0013Ap5", ">Æ×©"), new object[] { extension, loadException }), 171);
                return false;
            }
        }

        /// <summary>
        /// Maps the element's top-left corner into owner window coordinates and adds the render
        /// size. For example, an element at (10, 20) sized 300 by 200 gives left 10, top 20, right
        /// 310 and bottom 220, with fractions truncated by the int casts.
        /// </summary>
        private _xxxx_xx__x__x____xxx__x GetPreviewBounds()
        {
            Point topLeft = TransformToAncestor(ownerWindow).Transform(Origin);
            return new _xxxx_xx__x__x____xxx__x((int)topLeft.X, (int)topLeft.Y, (int)(topLeft.X + RenderSize.Width), (int)(topLeft.Y + RenderSize.Height));
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            // Only a loaded handler is resized, and errors are logged, so layout changes never
            // throw out of this override.
            if (previewHandler != null)
            {
                var bounds = GetPreviewBounds();
                try
                {
                    previewHandler.__x__x_________xx_x___x_(ref bounds);
                }
                catch (System.Exception resizeException)
                {
                    Logger.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(DecodeString("SeGNBM)( u?\u0002\u001F\u0016\u0010\u000B¦úüòÎÌ\u0090ÃÌ¼¥½½Á\u009C\u0080Ö®`xA\u007FB\\\u0015\u0016Ft6", "oö\r¢G§TûªwJ"), new object[] { resizeException }), 70);
                }
            }
        }

        /// <summary>
        /// Releases the handler and then closes the stream, clearing each field so that repeated
        /// calls do nothing. An exception from the handler skips the stream disposal and goes to
        /// the log.
        /// </summary>
        public void _x_xxx____x_x_____xxx__()
        {
            try
            {
                if (previewHandler != null)
                {
                    previewHandler._______xxxxxxx_x_____x__();
                    // FinalReleaseComObject drops every runtime-callable-wrapper reference at
                    // once, so the field must be cleared and never used again.
                    Marshal.FinalReleaseComObject(previewHandler);
                    previewHandler = null;
                }
                if (fileStream != null)
                {
                    fileStream.Dispose();
                    fileStream = null;
                }
            }
            catch (System.Exception unloadException)
            {
                Logger.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(DecodeString("", ""), new object[] { unloadException }), 87);
            }
        }

        /// <summary>
        /// Reads each extension's CLSID from the registry and adds the ones that parse as a GUID to
        /// the shared map. It then publishes the map's keys as a read-only list.
        /// </summary>
        public static void _xx_xx___________xxxx_x_()
        {
            try
            {
                // Only class root subkeys whose names begin with a dot are treated as extensions.
                foreach (var extension in Microsoft.Win32.Registry.ClassesRoot.GetSubKeyNames().Where(keyName => keyName[0] == '.'))
                {
                    var clsidText = Microsoft.Win32.Registry.GetValue(string.Format(DecodeString("\u007Fu\0\u0015\u000C\u0019-)<%8×ÔÀÖïóòÎ\u008C¾\u0096\u0082°º\u008A\u0081±\u0083_qj '\u001F\u0018V\n!\u007F}5jT\n^Nâ¹ì»ü\u0091\u009D\u0080\u0094ð£ûãèÑßÁÀ31hha", ""), extension), null, null) as string;
                    if (clsidText == null)
                    {
                        // If no CLSID is found under the extension's own key, the value read into
                        // progId is formatted into a second lookup path.
                        var progId = Microsoft.Win32.Registry.GetValue(string.Format(DecodeString("§½¸\\SPV`{|sn\u001B\u0019\u001D\u00164;\u0015E\u0001", "¿ß\u008EÁç.ú"), extension), null, null) as string;
                        clsidText = Microsoft.Win32.Registry.GetValue(string.Format(DecodeString("\u009C\u0090§°¯´²G^G^qvbxq\u0011\u0010(j\u001C4<\u001E\u0018èç×áüÜÕ\u008D\u0084úÿ³é¼ÐÀ\u0096Ï2l<,|\u0017N\u0019Zw\u007Fbzn\u0001YEN³½¿®®\u0092ÍÏÄ", ""), progId), null, null) as string;
                    }
                    // Entries whose value is missing or is not a valid GUID are skipped silently.
                    if (clsidText != null && Guid.TryParse(clsidText, out var clsid))
                    {
                        // Add throws if a key is already present, which sends control to the catch
                        // below and skips the publication step.
                        HandlerClsidsByExtension.Add(extension.ToLower(), clsid);
                    }
                }
                // The list is a snapshot, so later changes to the map do not show in it until the
                // scan publishes again.
                __x___xxxx_x_____xx___x = HandlerClsidsByExtension.Select(entry => entry.Key).ToList().AsReadOnly();
            }
            catch (System.Exception registryException)
            {
                Logger.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(DecodeString("", ""), new object[] { registryException }), 203);
            }
        }
    }

    public struct _x_x_xxx_x__x_x__x___
    {
        public IntPtr _xxxx___x_xx_x_x__xx_xx_ { get; set; }
        public IntPtr _x____xxxxx__x__x_xxxx { get; set; }
        public int __xx_x_x__x_xx__xxx_xxx { get; set; }
        public IntPtr _xx_x_______xxxxxx_x___x { get; set; }
        public IntPtr _xx_x__x_xx____x__xxxx { get; set; }
    }

    /// <summary>
    /// Exposes a managed Stream through the COM IStream interface. Only Read and Seek are
    /// implemented, and every other member throws a COMException carrying E_NOTIMPL.
    /// </summary>
    public class ____x__x_x____xxxx_x_xx_ : IStream
    {
        /// <summary>
        /// E_NOTIMPL is the standard HRESULT for an unimplemented member, so callers see that
        /// failure instead of a generic error.
        /// </summary>
        private const int E_NOTIMPL = unchecked((int)0x80004001);

        /// <summary>
        /// The source stream is not disposed here; the previewing control that opened it closes it.
        /// </summary>
        private Stream stream;

        public ____x__x_x____xxxx_x_xx_(Stream source)
        {
            stream = source;
        }
        [WelreLio._x__x_xx___x___xxx__xxx_.UmbraPreserve]
        public void Clone(out IStream clone)
        {
            throw new COMException(null, E_NOTIMPL);
        }
        [WelreLio._x__x_xx___x___xxx__xxx_.UmbraPreserve]
        public void Commit(int commitFlags)
        {
            throw new COMException(null, E_NOTIMPL);
        }
        [WelreLio._x__x_xx___x___xxx__xxx_.UmbraPreserve]
        public void CopyTo(IStream target, long count, IntPtr bytesReadPointer, IntPtr bytesWrittenPointer)
        {
            throw new COMException(null, E_NOTIMPL);
        }
        [WelreLio._x__x_xx___x___xxx__xxx_.UmbraPreserve]
        public void LockRegion(long offset, long count, int lockType)
        {
            throw new COMException(null, E_NOTIMPL);
        }
        [WelreLio._x__x_xx___x___xxx__xxx_.UmbraPreserve]
        public void Read(byte[] buffer, int count, IntPtr bytesReadPointer)
        {
            // Always fills the buffer from offset 0 and reports the real count read, which can be
            // below count or zero at end of stream. The count is written only when the caller
            // supplied a pointer.
            int bytesRead = stream.Read(buffer, 0, count);
            if (bytesReadPointer != IntPtr.Zero)
            {
                Marshal.WriteInt32(bytesReadPointer, bytesRead);
            }
        }
        [WelreLio._x__x_xx___x___xxx__xxx_.UmbraPreserve]
        public void Revert()
        {
            throw new COMException(null, E_NOTIMPL);
        }
        [WelreLio._x__x_xx___x___xxx__xxx_.UmbraPreserve]
        public void Seek(long offset, int origin, IntPtr newPositionPointer)
        {
            // The IStream seek origins 0, 1 and 2 match SeekOrigin Begin, Current and End, so a
            // plain cast maps them. The new position is written as a 64-bit value only when a
            // pointer was supplied.
            var newPosition = stream.Seek(offset, (SeekOrigin)origin);
            if (newPositionPointer != IntPtr.Zero)
            {
                Marshal.WriteInt64(newPositionPointer, newPosition);
            }
        }
        [WelreLio._x__x_xx___x___xxx__xxx_.UmbraPreserve]
        public void SetSize(long newSize)
        {
            throw new COMException(null, E_NOTIMPL);
        }
        [WelreLio._x__x_xx___x___xxx__xxx_.UmbraPreserve]
        public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG statistics, int statFlags)
        {
            throw new COMException(null, E_NOTIMPL);
        }
        [WelreLio._x__x_xx___x___xxx__xxx_.UmbraPreserve]
        public void UnlockRegion(long offset, long count, int lockType)
        {
            throw new COMException(null, E_NOTIMPL);
        }
        [WelreLio._x__x_xx___x___xxx__xxx_.UmbraPreserve]
        public void Write(byte[] buffer, int count, IntPtr bytesWrittenPointer)
        {
            throw new COMException(null, E_NOTIMPL);
        }
    }

    /// <summary>
    /// Holds left, top, right and bottom edges as ints, in that constructor order, as built by the
    /// control's bounds method.
    /// </summary>
    public struct _xxxx_xx__x__x____xxx__x
    {
        public _xxxx_xx__x__x____xxx__x(int left, int top, int right, int bottom)
        {
            // Assigning a default value to this first lets the property setters run, because a
            // struct constructor must fully assign the instance before it can use its members.
            this = new _xxxx_xx__x__x____xxx__x();
            _x_xx_x___x_xxx__xx_xx_ = left;
            __xxxxxxx_xx__xx_xxx_xxx = top;
            ____x_x_xxx_xx__xxx = right;
            ____x__xx___xxxxxxxx_x = bottom;
        }
        public int _x_xx_x___x_xxx__xx_xx_ { get; set; }
        public int __xxxxxxx_xx__xx_xxx_xxx { get; set; }
        public int ____x_x_xxx_xx__xxx { get; set; }
        public int ____x__xx___xxxxxxxx_x { get; set; }
    }
}
