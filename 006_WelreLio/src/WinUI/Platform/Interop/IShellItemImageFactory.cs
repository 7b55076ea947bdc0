/*
 * Declares the COM interfaces a host uses to drive a shell preview handler. The host first
 * initializes the handler with a file path or an IStream, then gives it a window and rectangle,
 * and can show, refocus or unload the preview. All three interfaces are IUnknown-based, so their
 * methods are called by vtable slot in declaration order.
 */
using System;
using System.Runtime.InteropServices;
using WelreLio.WinDesktop.Preview;

namespace WelreLio.WinUI.Platform.Interop
{
	[ComImport,
       InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
       Guid("b7d14566-0509-4cce-a71f-0a554233bd9b")]
    public interface IInitializeWithFile
    {
        void Initialize([MarshalAs(UnmanagedType.LPWStr)] string filePath,
            uint mode);
    }

    [ComImport]
    [Guid("b824b49d-22ac-4161-ac8a-9916e8fa3f7f")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInitializeWithStream
    {
        void Initialize(System.Runtime.InteropServices.ComTypes.IStream stream, uint mode);
    }

	[ComImport,
		Guid("8895b1c6-b41f-4c1c-a562-0d564250836f"),
		InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IPreviewHandler
	{
		void SetWindow(IntPtr windowHandle,
			ref NativeRect rect);

		void SetRect(ref NativeRect rect);

		void DoPreview();
		void Unload();
		void SetFocus();

		void QueryFocus(out IntPtr windowHandle);

		/// <summary>
		/// PreserveSig hands back the raw HRESULT as a uint, whereas the other methods here turn a
		/// failure into an exception.
		/// </summary>
		[PreserveSig]
		uint TranslateAccelerator(ref NativeMessage message);
	}
}
