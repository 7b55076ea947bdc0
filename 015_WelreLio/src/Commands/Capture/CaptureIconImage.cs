/*
 * Captures part of the screen as an image and hands the file path to a callback, which here either
 * loads it into an open icon editor or sets it as the icon of the active node. StartCapture picks
 * one of two paths. On one, an external process runs on a background thread and writes a temporary
 * file, which is passed back on the UI thread and then deleted. On the other, a full-screen
 * overlay window with a capture canvas is opened on every screen. EndCapture closes those overlays
 * and shows hidden windows again, and the shared overlay arrays and main-window flag link the two
 * calls.
 */
using OpenAI;
using OpenAI.Images;
using System;
using System.Diagnostics;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Sys;
using WelreLio.Client.Utilities;
using WelreLio.Logging;
using WelreLio.Operations;
using WelreLio.Shared;
using Xwt.Drawing;
using SkiaSharp;
using WelreLioCore.Utilities;
using WelreLio.Core.Utilities;
using static Xwt.CursorType;
using System.Runtime.CompilerServices;
using WelreLio.Core;

namespace WelreLio.Commands.Capture{
	[BuildSuperClassFor( "Icon.CaptureIconImage" )]
	public class CaptureIconImage : CommandBase{

		#region Fields

		/// <summary>
		/// True while StartCapture or the Tab key handler has the main window hidden; the Tab
		/// handler reads it to toggle the window back.
		/// </summary>
		private bool mainWindowHidden;
		
		/// <summary>
		/// Indexed in the same order as Desktop.Screens and filled only on the overlay path;
		/// EndCapture and RedrawCanvases skip null entries.
		/// </summary>
		private OverlayWindow [] overlayWindows;
		private CaptureCanvas [] captureCanvases;

		private static readonly ILogger logger = LogManager.GetLogger( Decode( "D\u007F{g^RS/f\u000B3.\u000F\u001F\u001D\t®ÄáøñÂÄÕË\u0091\u0085¬¤¯\u0097\u009B\u0095¾\u009Dic]vCNUtQ(!24\u0005", "Ó*,åå@0\u00A0:µªä,@" ) );

		#endregion

		#region Methods
		/// <summary>
		/// Enabled only when the command is visible and the brain can be edited.
		/// </summary>
		public override bool IsEnabled( CommandContext context ){
			return IsVisible( context) 
				&& CommandBase.CanEditBrain;
		}

		/// <summary>
		/// Visible only with an active brain whose active item is a Main, Popup or Caption node.
		/// </summary>
		public override bool IsVisible( CommandContext context ){
			return CommandBase.HasActiveBrain &&
				( CommandBase.ActiveItem != null &&
				 (CommandBase.ActiveItem.Kind == ThoughtView.NodeKind.Main ||
				  CommandBase.ActiveItem.Kind == ThoughtView.NodeKind.Popup ||
				  CommandBase.ActiveItem.Kind == ThoughtView.NodeKind.Caption));
		}

		protected override void Execute( CommandContext context ){
			// The node is read now, so the callback applies the icon to the node that was active
			// when capture began, not when it ended.
			ThoughtView.Node activeNode = CommandBase.ActiveItem as ThoughtView.Node;
			StartCapture(s => {
				if (IconEditorWindow.Instance != null){
					IconEditorWindow.Instance.LoadImageFile(s);
					return;
				}
				((ThoughtOperations)CommandBase.Operations).SetIconFromFile( activeNode.Id,s);
			} );
		} 
		public void StartCapture( Action<string> onCaptured ){
			if (IconEditorWindow.Instance != null){
				IconEditorWindow.Instance.IsCapturing = true;
			}
			// Hiding the main window also takes it off the taskbar, so neither covers the area
			// being captured.
			if ( PlatformFeatures.HideMainWindowDuringCapture){
				CommandBase.MainWindow.Hide();
				mainWindowHidden = true;
				Platform.Windowing.SetShowInTaskbar(CommandBase.MainWindow,false);
			}
			if (IconEditorWindow.Instance != null){
				IconEditorWindow.Instance.Hide();
			}
			if ( PlatformFeatures.UseSystemScreenCapture){
				// Runs on the thread pool because reading the process output blocks until the
				// process closes its output.
				Task.Run(()=>{
					try{
						Process captureProcess = new Process(){ StartInfo = new ProcessStartInfo() { UseShellExecute = false, RedirectStandardOutput = true, FileName = Decode("çøÐÌÕÙÝ¤¼§¯\u0093\u008D", "\u0003\u009A9½LQO") } };
						string imagePath = Platform.Files.GetTempFilePath(  Decode("", "»ÉÏT\u007F:") );
						captureProcess.StartInfo.Arguments = Decode("±Ê\u008A\u0093", "NÕ\u0015cý|]")+imagePath+Decode("¢", "");					
	
						captureProcess.Start();
						// Lines are read and thrown away; draining the redirected output keeps the
						// process from stalling on a full pipe.
						while (!captureProcess.StandardOutput.EndOfStream){
							string line = captureProcess.StandardOutput.ReadLine();
						}
						// The callback and the icon editor restore run only if the process wrote
						// the file.
						if (File.Exists(imagePath)){
							// Marshalled to the UI thread; the file is deleted right after the
							// callback returns, so the callback must read or copy it at once.
							Application.ExecuteOnApplicationThread(()=>{
								onCaptured.Invoke(imagePath);
								if (IconEditorWindow.Instance != null){
									IconEditorWindow.Instance.Show(); 
									IconEditorWindow.Instance.IsCapturing = false;
								}
								File.Delete( imagePath);
							},true);
						}
	
					}catch (Exception exception) {
						logger.Log( LogFormatter.Format( Decode("", "Éî5Ú\u0090;\u0001<¼VÌ")+ $"{exception}" ), 80 );
					}
				});
			} else{

				// One slot per screen, e.g. two monitors give overlays and canvases at indexes 0
				// and 1.
				this.overlayWindows = new OverlayWindow[Desktop.Screens.Count];
				this.captureCanvases = new CaptureCanvas[Desktop.Screens.Count];
				int screenIndex = 0;
				foreach (Screen screen in Desktop.Screens){
					Rectangle bounds = screen.Bounds;
					string deviceName = screen.DeviceName;
					var window = new OverlayWindow() {
						Decorated = false,
						X=bounds.X,
						Y=bounds.Y,
						Width = bounds.Width,
						Height=bounds.Height,
					};
					this.overlayWindows[screenIndex] = window;
					CaptureCanvas canvas = new CaptureCanvas(screen,window, this, onCaptured);
					this.captureCanvases[screenIndex] = canvas;

					window.Content = canvas;
					window.Padding = 0;
					Platform.Windowing.SetShowInTaskbar(window,false);
	
					Platform.Windowing.MakeFullScreen(window);
					window.Show();
	
					Platform.Windowing.Focus( canvas );

					// Escape closes every overlay and restores the windows; Tab shows or hides the
					// main window. Returning true marks the key as handled.
					window.KeyPress += key => {
						if ( KeyHelper.IsEscape( key )){  
							EndCapture(true,true);
							return true;
						}
						if (key.ConsoleKey == System.ConsoleKey.Tab){
							if (this.mainWindowHidden){
								CommandBase.MainWindow.Show(); 
								Platform.Windowing.SetShowInTaskbar(CommandBase.MainWindow,true);
								mainWindowHidden = false;
	
								// After the main window reappears, each overlay is shown and
								// presented again.
								foreach (OverlayWindow overlayWindow in overlayWindows ){
									OverlayWindow frame = overlayWindow;
									frame.Show(); 
									frame.Present();
								}
							}else{
								CommandBase.MainWindow.Hide(); 
								Platform.Windowing.SetShowInTaskbar(CommandBase.MainWindow,false);
								mainWindowHidden = true;
							}
							
							return true;
						}
						return false;
					};
					screenIndex++;
				}
			}
		}

		/// <summary>
		/// The flags let a caller keep the overlays or skip the restore; canvas resources are
		/// released only when windows are restored.
		/// </summary>
		public void EndCapture(bool closeOverlays = true,bool restoreWindows = true){
			if (closeOverlays){
				foreach (OverlayWindow overlayWindow in this.overlayWindows){
					if (overlayWindow != null) {
						overlayWindow.Dispose();
					}
				}
			}

			if (restoreWindows){
				BrainWindow hiddenWindow = null;
				// Only the first invisible BrainWindow found is shown again.
				foreach (BrainWindow brainWindow in BrainWindow.OpenWindows){
					if (brainWindow.Visible == false){
						hiddenWindow = brainWindow;
						break;
					}
				}
				if ( hiddenWindow != null) {
					hiddenWindow.Show();
					Platform.Windowing.SetShowInTaskbar( hiddenWindow,true);
				}
				if (IconEditorWindow.Instance != null){
					IconEditorWindow.Instance.Show(); 
					IconEditorWindow.Instance.IsCapturing = false;
				}

				CaptureCanvas.ReleaseResources(); 
			}
		}

		/// <summary>
		/// Sums the first four key characters into a seed, then XORs each character with (seed +
		/// index * 7) % 255, so the mask steps by 7 per position.
		/// </summary>
		private static string Decode( string text, string key ) {
			char seed = ( char )( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
			char[] chars = text.ToCharArray();
			for( int index = 0; index < chars.Length; index++ ) {
				chars[ index ] = ( char )( chars[ index ] ^ ( seed + index * 7 ) % 255 );
			}
			return new string( chars );
		}
		/// <summary>
		/// Queues a redraw on each canvas that exists.
		/// </summary>
		public void RedrawCanvases(){
			foreach (CaptureCanvas canvas in captureCanvases) {
				if (canvas!=null) {
					canvas.QueueDraw();
				}
			}
		}
		#endregion
	}
}
