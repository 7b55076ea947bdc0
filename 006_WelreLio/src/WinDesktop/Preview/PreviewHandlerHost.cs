/*
 * Hosts Windows shell preview handlers inside a WPF layout slot. LoadHandlers reads the registry
 * to map file extensions to handler CLSIDs and publishes them as SupportedExtensions; until it
 * runs, every LoadPreviewAsync call returns false. LoadPreviewAsync releases any previous handler
 * and creates the COM handler on a worker thread under a time limit. It then initializes the
 * handler from a file path or an opened stream and attaches it to the owner window at this
 * element's bounds. OnRenderSizeChanged keeps those bounds in sync, and Unload releases the
 * handler and the stream.
 */
namespace WelreLio.WinDesktop.Preview
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Interop;
    using WelreLio.Desktop;
    using WelreLio.Common;
    using WelreLio.Common.Logging;
    using WelreLio.WinUI.Platform.Interop;

    public partial class PreviewHandlerHost : FrameworkElement, IInteractiveFilePreview
    {
        /// <summary>
        /// Milliseconds LoadPreviewAsync waits for the handler object to be created before
        /// abandoning it.
        /// </summary>
        private const int ActivationTimeout = 1500;

        /// <summary>
        /// Read once in the constructor; WindowInteropHelper yields IntPtr.Zero when the window has
        /// no native handle yet, and this readonly field keeps that value.
        /// </summary>
        private readonly IntPtr _ownerHandle;

        private readonly Window _ownerWindow;

        private static readonly ILogger Logger = LogManager.GetLogger(PreviewHandlerHost.Decrypt("6\u0001\u00155\u000Cäåý´öÁÁÒÒ³¸ü\u0098\u0090\u0097À³\u0095hnBkEQGPKm\u000C84:6\u001F\u0011\rëìçÔñËØÁÕ\u00AD", ""));

        private static readonly Point Origin = new Point(0, 0);

        /// <summary>
        /// Maps a lower-cased extension, leading dot included, to its handler CLSID; filled only by
        /// LoadHandlers and shared by all instances.
        /// </summary>
        private static readonly Dictionary<string, Guid> HandlerClsids = new Dictionary<string, Guid>();

        /// <summary>
        /// Stays open for as long as a stream-initialized handler is loaded, and is closed in
        /// Unload.
        /// </summary>
        private System.IO.FileStream _stream;

        private IPreviewHandler _previewHandler;

        public static IReadOnlyCollection<string> SupportedExtensions
        {
            get;
            private set;
        }

        public PreviewHandlerHost(Window ownerWindow)
        {
            this._ownerWindow = ownerWindow;
            this._ownerHandle = new WindowInteropHelper(ownerWindow).Handle;
        }

        /// <summary>
        /// Maps this element's top-left corner into owner-window coordinates, adds the render size
        /// and truncates to ints; an element at (10.7, 20.2) sized 100×50 gives (10, 20, 110, 70).
        /// </summary>
        private NativeRect GetBounds()
        {
            Point point = this.TransformToAncestor(this._ownerWindow).Transform(Origin);
            return new NativeRect((int)point.X, (int)point.Y, (int)(point.X + this.RenderSize.Width), (int)(point.Y + this.RenderSize.Height));
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            // There is nothing to resize until a handler is loaded; a failing SetRect is logged
            // instead of escaping from layout.
            if (this._previewHandler != null)
            {
                NativeRect bounds = this.GetBounds();
                try
                {
                    this._previewHandler.SetRect(ref bounds);
                }
                catch (Exception ex)
                {
                    PreviewHandlerHost.Logger.Error(LogText.Format(PreviewHandlerHost.Decrypt("àÔÐß±¼¦¹³Ä\u0088\u0093\u008Cf`{6jLB^\\`3<,5\r\rQ\u000C\u0010¦ÞñïðÌÓÃ\u0084å·ã§", "m¼\u001B`¶Ð"), new object[]
                    {
                        ex
                    }), 60);
                }
            }
        }

        /// <summary>
        /// Unloads and force-releases the COM handler before the stream it was initialized with is
        /// closed, then nulls both fields. Failures are logged, not thrown.
        /// </summary>
        public void Unload()
        {
            try
            {
                if (this._previewHandler != null)
                {
                    this._previewHandler.Unload();
                    Marshal.FinalReleaseComObject(this._previewHandler);
                    this._previewHandler = null;
                }
                if (this._stream != null)
                {
                    this._stream.Dispose();
                    this._stream = null;
                }
            }
            catch (Exception ex)
            {
                PreviewHandlerHost.Logger.Error(LogText.Format(PreviewHandlerHost.Decrypt("#\u0015\u0017\u001Eòýùøð\u0085ÏÒÏ¦\u00A0»öª\u008C\u0082\u009E\u009C!|}otJL\u0012M/g\u001B;0\u000C\u000B\u0015B_ý½é", ""), new object[]
                {
                    ex
                }), 77);
            }
        }

        public async Task<bool> LoadPreviewAsync(string filePath)
        {
            Type handlerType;
            bool abandoned;
            // Lower-cased to match the keys written by LoadHandlers.
            string extension = Path.GetExtension(filePath).ToLower();
            try
            {
                // The previous preview is torn down first, even when the new extension turns out
                // to be unsupported.
                this.Unload();
                if (!PreviewHandlerHost.HandlerClsids.ContainsKey(extension))
                {
                    return false;
                }
                handlerType = Type.GetTypeFromCLSID(PreviewHandlerHost.HandlerClsids[extension]);
                // Captured by the worker lambda; once the wait times out this is set, and a
                // handler created after that point is released there.
                abandoned = false;
                Task<IPreviewHandler> creationTask = Task.Run(delegate
                {
                    string requestedExtension = extension;
                    try
                    {
                        IPreviewHandler previewHandler = (IPreviewHandler)Activator.CreateInstance(handlerType);
                        if (abandoned && previewHandler != null)
                        {
                            Marshal.FinalReleaseComObject(previewHandler);
                        }
                        return previewHandler;
                    }
                    catch (Exception eh)
                    {
                        PreviewHandlerHost.Logger.Error(LogText.Format(PreviewHandlerHost.Decrypt("Òô\u0081Í×ÕØ´¿»¶\u008EÇ\u0081\u0096\u009Fqy`|D\u0007Y]U//q11\u0015\u0019\u0015\u0015öàñã÷ËË\u0093Ê³\u00AD¹¿¸\u0093Ë\u009A\u0098olcso\u0004M]K`<~(fC\u0011@\u0005", "?B¼U"), new object[]
                        {
                            requestedExtension,
                            eh
                        }), 114);
                        throw;
                    }
                });
                Task task = creationTask;
                // WhenAny completes with whichever task finishes first; if that is the delay,
                // creation is abandoned and the load fails.
                if (task != await Task.WhenAny(creationTask, Task.Delay(ActivationTimeout)))
                {
                    abandoned = true;
                    PreviewHandlerHost.Logger.Error(LogText.Format(PreviewHandlerHost.Decrypt("", ""), new object[]
                    {
                        extension
                    }), 123);
                    return false;
                }
                else
                {
                    // The exception was already logged and rethrown inside the lambda, so a
                    // faulted task just yields false.
                    if (creationTask.IsFaulted)
                    {
                        return false;
                    }
                    this._previewHandler = creationTask.Result;
                    // File-path initialization is tried first. A handler that accepts only a
                    // stream gets the file opened for reading and wrapped in ComStreamAdapter, and
                    // a handler that accepts neither is rejected. The 0 flag is STGM_READ.
                    if (this._previewHandler as IInitializeWithFile != null)
                    {
                        (this._previewHandler as IInitializeWithFile).Initialize(filePath, 0U);
                    }
                    else
                    {
                        if (!(this._previewHandler as IInitializeWithStream != null))
                        {
                            return false;
                        }
                        this._stream = File.OpenRead(filePath);
                        (this._previewHandler as IInitializeWithStream).Initialize(new ComStreamAdapter(this._stream), 0U);
                    }
                    // The handler is parented to the owner window at this element's bounds before
                    // DoPreview renders, and SetRect is sent again afterwards.
                    NativeRect bounds = this.GetBounds();
                    this._previewHandler.SetWindow(this._ownerHandle, ref bounds);
                    this._previewHandler.DoPreview();
                    this._previewHandler.SetRect(ref bounds);
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any other failure, including one from the handler's own calls, is logged and
                // reported as false.
                PreviewHandlerHost.Logger.Error(LogText.Format(PreviewHandlerHost.Decrypt("\u0093¥\u0087\u008E\u0082\u008Dhga6~E^UQ4g* .\n\u0004\u0016X3éìð»ÍÏ\u0090Ñ×©©óª\u0093\u008D\u0099\u009F\u0098r,{{OLCSOd-=+@\u001C^\u0008F£ñ\u00A0å", ""), new object[]
                {
                    extension,
                    ex
                }), 161);
                return false;
            }
        }

        /// <summary>
        /// Scans HKCR subkeys whose names start with '.', reading a CLSID string from a key path
        /// built from the extension. When that value is absent, another value read for the
        /// extension builds a second key path, and the CLSID is read from there. Values that are
        /// missing or do not parse as a GUID are skipped. Any exception stops the scan and is
        /// logged, leaving SupportedExtensions as it was, which is null before the first successful
        /// run.
        /// </summary>
        public static void LoadHandlers()
        {
            try
            {
                foreach (string text in from keyName in Microsoft.Win32.Registry.ClassesRoot.GetSubKeyNames()
                                        where keyName[0] == '.'
                                        select keyName)
                {
                    string value = Microsoft.Win32.Registry.GetValue(string.Format(PreviewHandlerHost.Decrypt("", "S0Y¬[\u0013Ø¼¸Z"), text), null, null) as string;
                    if (value == null)
                    {
                        string progId = Microsoft.Win32.Registry.GetValue(string.Format(PreviewHandlerHost.Decrypt("", "a=eè°8UR\u0081\u0097"), text), null, null) as string;
                        value = Microsoft.Win32.Registry.GetValue(string.Format(PreviewHandlerHost.Decrypt("µNIJEbdnen\u0001\u0018\r\u000B/(:)\u0007³÷ÍË÷ÃÁØþº\u0095«¬æÝÕÆ\u00983j&:|\u0011\u001DU\u0017u+~5p\u0005^DK\u00AD·ê\u00A0ª\u0097\u0098\u0084\u0088\u0087õû²¦\u009F", "=\u001B\u0004¡rIc8\u0015M¢Z\u0007"), progId), null, null) as string;
                    }
                    Guid clsid;
                    if (Guid.TryParse(value, out clsid))
                    {
                        PreviewHandlerHost.HandlerClsids.Add(text.ToLower(), clsid);
                    }
                }
                // Built after the scan, so it lists exactly the extensions that received a CLSID.
                PreviewHandlerHost.SupportedExtensions = (from entry in PreviewHandlerHost.HandlerClsids
                                                          select entry.Key).ToList().AsReadOnly();
            }
            catch (Exception ex)
            {
                PreviewHandlerHost.Logger.Error(LogText.Format(PreviewHandlerHost.Decrypt("kM_&:%10\u0008M\u0017\u001A÷îøã¾ÒÄÚÖ¤è«¿®\u0087\u0084\u0084\u009Csaaq=BB^\\`7<0*\n\u000F\u0006X\u0017çãð÷ÇÛ\u0090ÅÛ¢¥\u00A0®\u0093\u0089\u009B\u009F\u0092k\u007F):Z\u0018R", "ýMíôÎº¯"), new object[]
                {
                    ex
                }), 193);
            }
        }

        /// <summary>
        /// Same XOR transform as WindowsUpdateLogic.Decrypt: the seed is the sum of the first four
        /// key characters, and character i is XORed with (seed + 7·i) mod 255.
        /// </summary>
        private static string Decrypt(string cipherText, string key)
        {
            if (key.Length < 4) return cipherText;
            char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = cipherText.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ (int)((c + (char)(i * 7)) % 'ÿ'));
            }
            return new string(array);
        }
    }
}
