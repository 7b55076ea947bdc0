/*
 * Lets the user pick an image file through the open-file prompt of the first image virtual folder,
 * loads that file through the shared resize helper, and puts the loaded image on the system
 * clipboard.
 */
using System;
using Xwt;
using CalsaVia.IxlerioHelper;
using Xwt.Drawing;
using WelreLio;
using WelreLio.BrainHelper;
using WelreLio.Logger.V3;

namespace WelreLio
{
    [IxlerioProductAction("Edit.CaptureImageToClipboard")]
    public class CaptureImageToClipboard : BrainMenuAction
    {
        private static readonly ILogger _Logger = LogManager.CreateLogger("CaptureImageToClipboard");

        protected override void OnPerformTodoAction(TodoEntry todo)
        {
            VirtualFolders.GetFirstFolder<BrainImage>().GetOpenFileName(new Action<string>((file) =>
            {
                ProcessImage(file);
            }));            
        }

        private void ProcessImage(string file)
        {
            // The image is disposed as soon as SetImage returns, so the clipboard call has to stay
            // inside this block.
            using (var img = WelreLioExtensions.ResizeImage(file, -1, -1))
            {
                Clipboard.SetImage(img);
            }
        }
    }
}
