/*
 * Hosts an attachments panel for one attachment source in a child window of the main window. The
 * constructor stores the source both in a shared static field and in this window's own field, then
 * builds a 500 by 400 layout around the panel. The panel is given a callback that disposes the
 * window. Dispose clears the static only if it still refers to this window's source.
 */
using WelreLio._Search.__x_x___x;
using WelreLio._Search._xx__;
using WelreLio.garvabex;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using WelreLio._____xxxx._xx_xxxx__xxx___x_;
using WelreLio.___xx__xxx____xx_xxx___;
using WelreLio._xxx_x_x_____xx____x__x.___xxx_xx__x_xxxxx_;
using Xwt;

namespace WelreLio._xxx_x_x_____xx____x__x
{
       public class AttachmentsWindow : ChildWindow
    {
       public static IAttachmentSource CurrentSource;
       /// <summary>
       /// Lets Dispose tell whether a later window has since replaced the static.
       /// </summary>
       IAttachmentSource ownSource;
       Desktop desktop;      
       AttachmentsPanel attachmentsPanel;
       MainWindow mainWindow;

       public AttachmentsBarNotebook Notebook; 		
		public AttachmentsWindow(
		    IAttachmentSource source,
		    Desktop desktop,
		    MainWindow mainWindow,
		    bool showAll)
			: base(mainWindow)
		{
           // Must be set before BuildContent runs, because the panel loads from this static and
           // not from the constructor argument.
           CurrentSource = source;
           ownSource = source;
          this.desktop = desktop;
          this.mainWindow = mainWindow;
			BuildContent(showAll);
		}
		
		void BuildContent(bool showAll)
		{
			Height = 400;
			Width = 500;			 
			var box = new HBox { Margin = 10 };

 				attachmentsPanel = new AttachmentsPanel(desktop, mainWindow, delegate { Dispose(); });
                AttachmentsPanel.Initialize();

 				attachmentsPanel.Load(CurrentSource, showAll);
 				// Only meaningful after Load.
 				Notebook = attachmentsPanel.Notebook;
				box.PackStart(attachmentsPanel, true, true);			
		  
		
			Content = box;
			
  
		}
		
		protected override void Dispose(bool disposing)
		{
		    // Clears the shared static source, if it still holds this window's, on any dispose,
		    // including the one the panel triggers through its close callback.
		    if (object.ReferenceEquals(CurrentSource, ownSource))
		        CurrentSource = null;		    
			base.Dispose(disposing);
		}
    }
}
